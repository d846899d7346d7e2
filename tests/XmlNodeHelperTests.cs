/*
 * Tests how XmlNodeHelper adds attributes and children, reads attributes as strings, booleans and
 * integers with defaults, and treats empty names and null nodes.
 */
using System;
using System.Xml;
using Xunit;

namespace UFIDA.Retail.Utility.Tests
{
    public class XmlNodeHelperTests
    {
        [Fact]
        public void AddsAndReadsAttributesAndChildren()
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml("<Root Count=\"7\" Bad=\"x7\" On=\"TRUE\"/>");
            XmlNode root = xd.DocumentElement;

            XmlNodeHelper.AddAttribute(root, "Name", "shop");
            // A bool value is stored as an attribute that GetBoolAttribute reads back as true.
            XmlNodeHelper.AddAttribute(root, "Open", true);
            XmlNode child = XmlNodeHelper.AddChildNode(root, "Child");

            Assert.Same(root, child.ParentNode);
            Assert.Equal("shop", XmlNodeHelper.GetAttribute(root, "Name"));
            Assert.Equal("none", XmlNodeHelper.GetAttribute(root, "Missing", "none"));
            Assert.True(XmlNodeHelper.GetBoolAttribute(root, "Open"));
            // On is TRUE in capitals, so boolean reading ignores case.
            Assert.True(XmlNodeHelper.GetBoolAttribute(root, "On"));
            Assert.True(XmlNodeHelper.GetBoolAttribute(root, "Missing", true));
            // Bad is x7, which is not a boolean, and reads as false despite the true default,
            // while a missing attribute returns its default.
            Assert.False(XmlNodeHelper.GetBoolAttribute(root, "Bad", true));
            Assert.Equal(7, XmlNodeHelper.GetIntAttribute(root, "Count"));
            Assert.Equal(-1, XmlNodeHelper.GetIntAttribute(root, "Missing", -1));
            // x7 is not an integer, so the default -1 comes back.
            Assert.Equal(-1, XmlNodeHelper.GetIntAttribute(root, "Bad", -1));
        }

        [Fact]
        public void EmptyNamesThrowWhileANullNodeIsLeftAlone()
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml("<Root/>");

            // An empty attribute name throws ArgumentException carrying the message from
            // UFIDA_Retail_Utility.RES_STR_INFO_0030.
            ArgumentException error = Assert.Throws<ArgumentException>(() => XmlNodeHelper.AddAttribute(xd.DocumentElement, "", "v"));
            Assert.Equal("The attribute name must not be empty.", error.Message);
            // AddAttribute returns quietly for a null node, but AddChildNode throws
            // ArgumentNullException both for a null node and for an empty child name.
            XmlNodeHelper.AddAttribute(null, "Name", "v");
            Assert.Throws<ArgumentNullException>(() => XmlNodeHelper.AddChildNode(null, "Child"));
            Assert.Throws<ArgumentNullException>(() => XmlNodeHelper.AddChildNode(xd.DocumentElement, ""));
        }
    }
}
