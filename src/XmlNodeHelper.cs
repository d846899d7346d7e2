/*
 * Wraps XmlNode attribute and child-element access with null checks and typed defaults. The write
 * side creates attributes and elements through the node's OwnerDocument and appends them. The read
 * side returns a caller's default when the node, its attribute collection or the named attribute
 * is missing. Bool and int readers also fall back to that default when conversion throws.
 */
using System;
using System.Xml;

namespace UFIDA.Retail.Utility
{
    public class XmlNodeHelper
    {
        public static void AddAttribute(XmlNode node, string attributeName, string attributeValue)
        {
            // A null node is silently skipped, unlike AddChildNode, which throws.
            if (node == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException(UFIDA_Retail_Utility.RES_STR_INFO_0030);
            }

            XmlAttribute attribute = node.OwnerDocument.CreateAttribute(attributeName);
            attribute.Value = attributeValue;
            // XmlAttributeCollection.Append replaces any existing attribute of the same name, so
            // calling this again overwrites the value.
            node.Attributes.Append(attribute);
        }

        public static void AddAttribute(XmlNode node, string attributeName, bool attributeValue)
        {
            // bool.ToString writes "True" or "False". GetBoolAttribute lowercases before
            // comparing, so these values read back correctly.
            AddAttribute(node, attributeName, attributeValue.ToString());
        }

        public static XmlNode AddChildNode(XmlNode node, string childNodeName)
        {
            if (node == null)
            { 
                throw new ArgumentNullException();
            }
            
            if (string.IsNullOrEmpty(childNodeName))
            {
                throw new ArgumentNullException();
            }

            XmlNode childNode = node.OwnerDocument.CreateElement(childNodeName);
            // Returns the appended element so callers can chain further additions onto it.
            return node.AppendChild(childNode);
        }

        public static string GetAttribute(XmlNode node, string attributeName, string defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }
            
            // Non-element nodes, such as text nodes, have a null attribute collection.
            if (node.Attributes == null)
            {
                return defaultValue;
            }

            if (node.Attributes[attributeName] == null)
            {
                return defaultValue;
            }

            // An attribute that is present but empty returns "", not defaultValue.
            string retvalue = node.Attributes[attributeName].Value;
            return retvalue;
        }

        public static string GetAttribute(XmlNode node, string attributeName)
        {
            return GetAttribute(node, attributeName, string.Empty);
        }

        public static bool GetBoolAttribute(XmlNode node, string attributeName, bool defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }
            
            if (node.Attributes == null)
            {
                return defaultValue;
            }

            if (node.Attributes[attributeName] == null)
            {
                return defaultValue;
            }

            try
            {
                string value = node.Attributes[attributeName].Value.ToLower();
                // Matches "1" or "true" in any letter case. Any other present value, such as
                // "yes", gives false rather than defaultValue.
                return value == "1" || value == "true";
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static bool GetBoolAttribute(XmlNode node, string attributeName)
        {
            return GetBoolAttribute(node, attributeName, false);
        }

        public static int GetIntAttribute(XmlNode node, string attributeName, int defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }

            if (node.Attributes == null)
            {
                return defaultValue;
            }

            if (node.Attributes[attributeName] == null)
            {
                return defaultValue;
            }

            try
            {
                // Values that are not whole numbers, such as "3.5", "abc" or "", and values beyond
                // the int range throw here and so return defaultValue.
                int retvalue = Convert.ToInt32(node.Attributes[attributeName].Value);
                return retvalue;
            }
            catch (Exception)
            {
                return defaultValue;
            }

        }

        public static int GetIntAttribute(XmlNode node, string attributeName)
        {
            return GetIntAttribute(node, attributeName, 0);
        }
    }
}
