/*
 * Covers XmlLibrary's attribute and child readers and writers, its typed reads with fallback
 * defaults, the merge of a custom element over a standard one with and without MultipleRule
 * entries, and saving to disk. Each element comes from Load, which parses it into its own
 * XmlDocument. This lets the import and node-list tests check which document owns the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

namespace UFIDA.Retail.Utility.Tests
{
    public class XmlLibraryTests
    {
        private static XmlElement Load(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);
            return xd.DocumentElement;
        }

        [Fact]
        public void ReadsAndEditsAttributesAndChildren()
        {
            XmlElement root = Load("<Root Name=\"shop\" Open=\" yes \" Closed=\"0\"><Item Value=\"v1\">text</Item></Root>");

            Assert.Equal("shop", XmlLibrary.GetStringAttribute(root, "Name"));
            // A missing attribute reads as an empty string rather than null.
            Assert.Equal("", XmlLibrary.GetStringAttribute(root, "Missing"));
            // Open holds padding spaces yet reads as true, and Closed is 0, which reads as false
            // even with a true default.
            Assert.True(XmlLibrary.GetBooleanAttribute(root, "Open"));
            Assert.False(XmlLibrary.GetBooleanAttribute(root, "Closed", true));
            Assert.True(XmlLibrary.GetBooleanAttribute(root, "Missing", true));

            // Changing an existing attribute keeps its position and changes only its value, while
            // a new one is appended last.
            XmlLibrary.SetAttribute(root, "Name", "store");
            XmlLibrary.SetAttribute(root, "City", "Beijing");
            Assert.Equal("Name", root.Attributes[0].Name);
            Assert.Equal("store", root.GetAttribute("Name"));
            Assert.Equal("City", root.Attributes[root.Attributes.Count - 1].Name);
            // Attribute and child lookups are case-sensitive.
            Assert.True(XmlLibrary.NodeHasAttribute(root, "City"));
            Assert.False(XmlLibrary.NodeHasAttribute(root, "city"));

            Assert.True(XmlLibrary.NodeHasSubNode(root, "Item"));
            Assert.False(XmlLibrary.NodeHasSubNode(root, "item"));
            // GetChildNodeValue reads the child's Value attribute, while GetChildNodeInnerText
            // returns its text.
            Assert.Equal("v1", XmlLibrary.GetChildNodeValue(root, "Item"));
            Assert.Equal("text", XmlLibrary.GetChildNodeInnerText(root, "Item"));
            Assert.Equal("", XmlLibrary.GetChildNodeValue(root, "None"));

            XmlLibrary.AddSubNode(root, "New");
            XmlElement other = Load("<Imported><Deep/></Imported>");
            // An element from another document is imported as a copy: the result belongs to root's
            // document and other keeps its Deep child.
            XmlNode imported = XmlLibrary.AddSubNode(root, other);
            Assert.Same(root.OwnerDocument, imported.OwnerDocument);
            Assert.Equal("<Item Value=\"v1\">text</Item><New /><Imported><Deep /></Imported>", root.InnerXml);
            Assert.Equal("<Imported><Deep /></Imported>", other.OuterXml);
        }

        [Fact]
        public void TypedReadsFallBackToDefaultForMalformedOrMissingValues()
        {
            XmlElement node = Load("<N Int=\"42\" BadInt=\"12.5\" Dbl=\"12.5\" BadDbl=\"abc\" Date=\"2008-06-26\" BadDate=\"2008-13-45\"/>");
            DateTime fallback = new DateTime(2000, 1, 1);

            Assert.Equal(42, XmlLibrary.GetIntegerAttribute(node, "Int", -1));
            // 12.5 is not an integer, so the default comes back rather than a truncated 12.
            Assert.Equal(-1, XmlLibrary.GetIntegerAttribute(node, "BadInt", -1));
            Assert.Equal(-1, XmlLibrary.GetIntegerAttribute(node, "Missing", -1));

            Assert.Equal(12.5, XmlLibrary.GetDoubleAttribute(node, "Dbl", -1));
            Assert.Equal(-1, XmlLibrary.GetDoubleAttribute(node, "BadDbl", -1));
            Assert.Equal(-1, XmlLibrary.GetDoubleAttribute(node, "Missing", -1));

            Assert.Equal(new DateTime(2008, 6, 26), XmlLibrary.GetDateTimeAttribute(node, "Date", fallback));
            // Month 13 makes BadDate unparsable, so the fallback is returned.
            Assert.Equal(fallback, XmlLibrary.GetDateTimeAttribute(node, "BadDate", fallback));
            Assert.Equal(fallback, XmlLibrary.GetDateTimeAttribute(node, "Missing", fallback));
        }

        [Fact]
        public void MergeLaysCustomOverStandard()
        {
            XmlDocument xd = new XmlDocument();
            XmlElement standard = Load("<Root a=\"1\" b=\"1\"><X p=\"1\"/><Y/></Root>");
            XmlElement custom = Load("<Root b=\"2\" c=\"3\"><X q=\"2\"/><Z/></Root>");

            // Attribute merge: standard supplies a, custom overrides b with 2 and adds c, and no
            // children are copied.
            Assert.Equal("<Root a=\"1\" b=\"2\" c=\"3\" />", XmlLibrary.MergeXmlNodeAttributes(xd, standard, custom).OuterXml);
            // Full merge: X exists in both, so its attributes combine into p=1 q=2. Y is kept from
            // standard, and Z, found only in custom, is appended after it.
            Assert.Equal("<Root a=\"1\" b=\"2\" c=\"3\"><X p=\"1\" q=\"2\" /><Y /><Z /></Root>", XmlLibrary.MergeXmlNode(xd, standard, custom).OuterXml);
            // A null custom yields a copy of standard, and two nulls yield null.
            Assert.Equal("<Root a=\"1\" b=\"1\"><X p=\"1\" /><Y /></Root>", XmlLibrary.MergeXmlNode(xd, standard, null).OuterXml);
            Assert.Null(XmlLibrary.MergeXmlNode(xd, null, null));

            XmlElement standardText = Load("<Root><Footer>Thanks</Footer><Y/></Root>");
            XmlElement customText = Load("<Root><Footer>Welcome</Footer></Root>");
            // For leaf text custom wins, so Footer's Welcome replaces Thanks.
            Assert.Equal("<Root><Footer>Welcome</Footer><Y /></Root>", XmlLibrary.MergeXmlNode(xd, standardText, customText).OuterXml);
            // An empty rule list gives the same result as the overload without rules.
            Assert.Equal("<Root><Footer>Welcome</Footer><Y /></Root>", XmlLibrary.MergeXmlNode(xd, standardText, customText, new List<MultipleRule>()).OuterXml);
        }

        [Fact]
        public void MergeWithRuleMergesIntoTheEntryWithTheSameUniqueAttribute()
        {
            XmlDocument xd = new XmlDocument();
            XmlElement standard = Load("<Items><Item Id=\"1\" a=\"x\"/><Item Id=\"2\" a=\"y\"/></Items>");
            XmlElement custom = Load("<Items><Item Id=\"2\" a=\"z\"/><Item Id=\"3\" a=\"w\"/></Items>");
            List<MultipleRule> rules = new List<MultipleRule>();
            // The rule names the parent element Items and the attribute Id that identifies its
            // children.
            rules.Add(new MultipleRule("Items", "Id"));

            XmlNode merged = XmlLibrary.MergeXmlNode(xd, standard, custom, rules);

            // Custom Item Id 2 merges into standard Id 2 and takes a=z. Id 3 has no match, so it
            // is appended after Ids 1 and 2.
            Assert.Equal("<Items><Item Id=\"1\" a=\"x\" /><Item Id=\"2\" a=\"z\" /><Item Id=\"3\" a=\"w\" /></Items>", merged.OuterXml);
        }

        [Fact]
        public void MergeXmlNodeListMergesSameNamedNodesAndAppendsTheRest()
        {
            XmlElement standard = Load("<S><a x=\"1\"/><b y=\"1\"/></S>");
            XmlElement custom = Load("<C><b y=\"2\" z=\"3\"/><c/></C>");

            // b matches by name, merging y=2 over y=1 and adding z=3. a is kept, c is appended,
            // and the results belong to standard's document.
            XmlNodeList merged = XmlLibrary.MergeXmlNodeList(standard.ChildNodes, custom.ChildNodes);

            Assert.Equal(3, merged.Count);
            Assert.Equal("<a x=\"1\" />", merged[0].OuterXml);
            Assert.Equal("<b y=\"2\" z=\"3\" />", merged[1].OuterXml);
            Assert.Equal("<c />", merged[2].OuterXml);
            Assert.Same(standard.OwnerDocument, merged[0].OwnerDocument);
            Assert.Null(XmlLibrary.MergeXmlNodeList(null, null));
        }

        [Fact]
        public void SaveXmlFileWritesNewAndReadOnlyFiles()
        {
            // A GUID file name in the temp folder keeps runs from clashing.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try {
                XmlLibrary.SaveXmlFile("<Root a=\"1\"/>", path);
                Assert.Equal("1", Load(File.ReadAllText(path)).GetAttribute("a"));

                // The read-only flag checks that saving still overwrites the file and leaves the
                // flag set afterwards.
                File.SetAttributes(path, FileAttributes.ReadOnly);
                XmlLibrary.SaveXmlFile(Load("<Root a=\"2\"/>").OwnerDocument, path);
                Assert.Equal("2", Load(File.ReadAllText(path)).GetAttribute("a"));
                Assert.Equal(FileAttributes.ReadOnly, File.GetAttributes(path) & FileAttributes.ReadOnly);
            }
            finally {
                // The flag is cleared first because File.Delete can fail on a read-only file.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }
    }
}
