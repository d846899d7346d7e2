/*
 * Appends messages to a trace file when the traceEnabled app setting is true. That setting is read
 * once, when the class is first used, while the file path is read from traceFilePath on every
 * write and falls back to a fixed default. Both write methods take a lock on the Tracer type, open
 * the file for appending as UTF-8 on each call and discard any exception raised inside. WriteLine
 * adds a bracketed timestamp line and creates a missing directory; Write does neither.
 */
using System;
using System.IO;
using System.Configuration;
using System.Text;

namespace UFIDA.Retail.Utility
{
    /// <summary>
    /// Tracer
    /// </summary>
    public class Tracer
    {
        private static readonly string defaultTraceFilePath = @"c:\trace.txt";
        /// <summary>
        /// Convert.ToBoolean turns a missing setting into false, so tracing stays off unless the
        /// value parses as true.
        /// </summary>
        private static readonly bool traceEnabled = Convert.ToBoolean(ConfigurationManager.AppSettings["traceEnabled"]);

        private static string TraceFilePath
        {
            get
            {
                string traceFilePath = ConfigurationManager.AppSettings["traceFilePath"];
                if (traceFilePath == null)
                {
                    traceFilePath = defaultTraceFilePath;
                }
                return traceFilePath;
            }
        }

        public static void WriteLine(string message)
        {
            if (!traceEnabled) return;
            lock (typeof(Tracer))
            {
                try
                {
                    // A bare file name gives an empty directory: the file goes in the current one.
                    string path = Path.GetDirectoryName(TraceFilePath);
                    if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    using (StreamWriter writer = new StreamWriter(TraceFilePath, true, Encoding.UTF8))
                    {
                        writer.WriteLine("[" + DateTime.Now.ToString() + "]");
                        writer.WriteLine(message);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public static void Write(string message)
        {
            if (!traceEnabled) return;
            lock (typeof(Tracer))
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(TraceFilePath, true, Encoding.UTF8))
                    {
                        writer.Write(message);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
