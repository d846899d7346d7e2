/*
 * Merges a custom XML settings file over a standard one and saves the result. The first two paths
 * are loaded and checked, and any later arguments become MultipleRule entries.
 * XmlLibrary.MergeXmlNode builds the merged root inside a fresh document, which is saved to the
 * third path. Exit code 2 means too few arguments, 1 means an input was rejected as malformed, and
 * 0 means success, after which the saved file is echoed to standard output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UFIDA.Retail.Utility;

namespace MergeSettings
{
    /// <summary>
    /// 将custom配置文件融合到standard配置文件上
    /// </summary>
    public class Program
    {
        /// <summary>
        /// 参数：standard文件 custom文件 输出文件 [NodeName:UniqueAttribute ...]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3) {
                Console.Error.WriteLine("usage: MergeSettings.exe standard.xml custom.xml output.xml [NodeName:UniqueAttribute ...]");
                return 2;
            }
            List<MultipleRule> rules = new List<MultipleRule>();
            // Each argument after the three paths is split at ':' into a node name and a unique
            // attribute, as in Items:Id.
            for (int i = 3; i < args.Length; i++) {
                string[] parts = args[i].Split(':');
                rules.Add(new MultipleRule(parts[0], parts[1]));
            }
            // Both files are loaded before either result is checked, so both get a stderr message
            // when both are malformed.
            XmlDocument standard = Load(args[0]);
            XmlDocument custom = Load(args[1]);
            if (standard == null || custom == null) {
                return 1;
            }

            XmlDocument result = new XmlDocument();
            // AppendChild only accepts a node owned by result, so the merge is given result as the
            // document to build in.
            result.AppendChild(XmlLibrary.MergeXmlNode(result, standard.DocumentElement, custom.DocumentElement, rules));
            XmlLibrary.SaveXmlFile(result, args[2]);
            Tracer.WriteLine("merged " + args[1] + " over " + args[0] + " into " + args[2]);
            // Re-reading the file shows exactly what SaveXmlFile wrote, not the in-memory
            // document.
            Console.WriteLine(File.ReadAllText(args[2]));
            return 0;
        }

        /// <summary>
        /// 读取XML文件，格式不正确时返回null
        /// </summary>
        private static XmlDocument Load(string path)
        {
            string text = File.ReadAllText(path);
            // Checking first turns malformed text into a stderr message and a null return instead
            // of an exception from LoadXml.
            if (!TMPublic.CheckXML(text)) {
                Console.Error.WriteLine("not well-formed XML: " + path);
                return null;
            }
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(text);
            return xd;
        }
    }
}
