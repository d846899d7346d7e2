/*
 * Reads and writes attributes on XML elements with typed conversions and defaults, tests for
 * attributes and child nodes, and merges a standard XML tree with a custom one. The merge methods
 * copy the standard node into the target document and let the custom node's attributes overwrite
 * or extend the copy. Then, for each custom child, they either append a copy or merge it
 * recursively with the matching child and put the result in that child's place. Matching is by
 * name or, through MultipleRule entries keyed on the parent's name, by a unique attribute value.
 * MergeXmlNodeList runs the same recursion over two node lists.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace UFIDA.Retail.Utility
{
    /// <summary>
    /// Summary description for XmlLibrary.
    /// </summary>
    public class XmlLibrary
    {
        /// <summary>
        /// 判断一个节点是否有某属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attributeName">属性名称</param>
        /// <returns>布尔值</returns>
        public static bool NodeHasAttribute(XmlNode node, string attributeName)
        {
            // A null node or an empty name gives false instead of throwing. The node must have an
            // attribute collection, such as an element has, because Attributes is enumerated
            // below; a text node has none.
            if (node == null || string.IsNullOrEmpty(attributeName)) {
                return false;
            }
            foreach (XmlAttribute att in node.Attributes) {
                // The comparison is case-sensitive and uses the full qualified name, so "id" does
                // not match "ID" and a prefixed attribute matches only with its prefix.
                if (string.Compare(att.Name, attributeName, false) == 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 取XMLElement的字符型属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attributeName">属性名</param>
        /// <returns>属性的值（字符串）</returns>
        public static string GetStringAttribute(XmlElement node, string attributeName)
        {
            return GetStringAttribute(node, attributeName, string.Empty);
        }

        /// <summary>
        /// 取XMLElement的字符型属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attributeName">属性名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>属性的值（字符串）</returns>
        public static string GetStringAttribute(XmlElement node, string attributeName, string defaultValue)
        {
            // Only a missing attribute yields defaultValue; an attribute that is present but empty
            // returns the empty string.
            if (node.HasAttribute(attributeName)) {
                return node.Attributes[attributeName].Value;
            }
            else {
                return defaultValue;
            }
        }

        /// <summary>
        /// 取XMLElement的布尔型属性
        /// </summary>
        public static bool GetBooleanAttribute(XmlElement node, string attribute)
        {
            return GetBooleanAttribute(node, attribute, false);
        }

        /// <summary>
        /// 取XMLElement的布尔型属性
        /// </summary>
        public static bool GetBooleanAttribute(XmlElement node, string attribute, bool defaultValue)
        {
            if (node.HasAttribute(attribute)) {
                //取属性值
                string attributeValue = node.GetAttribute(attribute).Trim().ToUpper();
                // Trimming and upper-casing make the test case-insensitive, so " yes " or "True"
                // give true. Any other present value, including "0", "false" or an unknown word,
                // gives false rather than defaultValue.
                return (attributeValue == "1" || attributeValue == "-1" || attributeValue == "TRUE" || attributeValue == "YES");
            }
            else {
                return defaultValue;
            }
        }

		/// <summary>
		/// 取XMLElement的整数型属性
		/// </summary>
		/// <param name="node">节点</param>
		/// <param name="attribute">属性名</param>
		/// <returns>Int型的属性值</returns>
		public static int GetIntegerAttribute(XmlElement node, string attribute)
		{
			return GetIntegerAttribute(node, attribute, 0);
		}

		/// <summary>
		/// 取XMLElement的整数型属性
		/// </summary>
		/// <param name="node">节点</param>
		/// <param name="attribute">属性名</param>
		/// <param name="defaultValue">缺省值</param>
		/// <returns>Int型的属性值</returns>
		public static int GetIntegerAttribute(XmlElement node, string attribute, int defaultValue)
		{
			if (node.HasAttribute(attribute))
			{
				string attributeValue = node.GetAttribute(attribute);
				// A present attribute reaches int.Parse only after GeneralLibrary.IsInteger
				// accepts its text; otherwise defaultValue is returned, just as for a missing
				// attribute.
				if (GeneralLibrary.IsInteger(attributeValue))
				{
					return int.Parse(attributeValue);
				}
				else
				{
					return defaultValue;
				}
			}
			else
			{
				return defaultValue;
			}
		}

        /// <summary>
        /// 取XMLElement的浮点数属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attribute">属性名</param>
        /// <returns>double型的属性值</returns>
        public static double GetDoubleAttribute(XmlElement node, string attribute)
        {
            return GetDoubleAttribute(node, attribute, 0);
        }

        /// <summary>
        /// 取XMLElement的浮点数属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attribute">属性名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>double型的属性值</returns>
        public static double GetDoubleAttribute(XmlElement node, string attribute, double defaultValue)
        {
            if (node.HasAttribute(attribute)) {
                string attributeValue = node.GetAttribute(attribute);
                // As with integers, text that GeneralLibrary.IsNumeric rejects yields
                // defaultValue, and accepted text goes to double.Parse, which reads it with the
                // current culture.
                if (GeneralLibrary.IsNumeric(attributeValue)) {
                    return double.Parse(attributeValue);
                }
                else {
                    return defaultValue;
                }
            }
            else {
                return defaultValue;
            }
        }

        /// <summary>
        /// 取XMLElement的日期型属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attribute">属性名</param>
        /// <returns>DateTime型的属性值</returns>
        public static System.DateTime GetDateTimeAttribute(XmlElement node, string attribute)
        {
            // The fallback is DateTime.Now evaluated at each call, so a missing or rejected date
            // reads as the current time.
            return GetDateTimeAttribute(node, attribute, System.DateTime.Now);
        }

        /// <summary>
        /// 取XMLElement的日期型属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="attribute">属性名</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>DateTime型的属性值</returns>
        public static System.DateTime GetDateTimeAttribute(XmlElement node, string attribute, System.DateTime defaultValue)
        {
            if (node.HasAttribute(attribute)) {
                string attributeValue = node.GetAttribute(attribute);
                if (GeneralLibrary.IsDateTime(attributeValue)) {
                    return System.DateTime.Parse(attributeValue);
                }
                else {
                    return defaultValue;
                }
            }
            else {
                return defaultValue;
            }
        }

		/// <summary>
		/// 设置节点属性的值
		/// </summary>
		/// <param name="node">节点</param>
		/// <param name="attributeName">属性名</param>
		/// <param name="attributeValue">属性值</param>
		public static void SetAttribute(XmlElement node, string attributeName, string attributeValue)
		{
			// An existing attribute keeps its place and only its value changes. A new one is
			// created by the element's owner document, as Append requires, and added after the
			// existing attributes.
			if (node.HasAttribute(attributeName))
			{
				//属性已存在
				node.Attributes[attributeName].Value = attributeValue;
			}
			else
			{
				//属性尚不存在
				XmlAttribute attribute = node.OwnerDocument.CreateAttribute(attributeName);
				attribute.Value = attributeValue;
				node.Attributes.Append(attribute);
			}
        }

        /// <summary>
        /// Only direct children are checked, by case-sensitive name. Text children have the name
        /// "#text", so passing that name detects text content.
        /// </summary>
        public static bool NodeHasSubNode(XmlNode parent, string childName)
        {
            if (parent == null || string.IsNullOrEmpty(childName)) {
                return false;
            }
            foreach (XmlNode subNode in parent.ChildNodes) {
                if (string.Compare(subNode.Name, childName, false) == 0) {
                    return true;
                }
            }
            return false;
        }

        public static bool NodeHasSubNode(XmlNode parent, XmlNode childNode, List<MultipleRule> multipleRule)
        {
            return FindSubNode(parent, childNode, multipleRule) != null;
        }

        /// <summary>
        /// 取与childNode对应的子节点，匹配规则同NodeHasSubNode；没有则返回null
        /// </summary>
        private static XmlNode FindSubNode(XmlNode parent, XmlNode childNode, List<MultipleRule> multipleRule)
        {
            if (parent == null || childNode == null) {
                return null;
            }
            // The first rule whose NodeName equals the parent's name is used. multipleRule must
            // not be null, because it is enumerated even when empty.
            MultipleRule rule = null;
            foreach (MultipleRule theRule in multipleRule) {
                if (theRule.NodeName == parent.Name) {
                    rule = theRule;
                    break;
                }
            }
            if (rule != null) {
                foreach (XmlNode subNode in parent.ChildNodes) {
                    // With a rule, children are matched by the value of the unique attribute
                    // alone, whatever their element names. Every child of parent, and childNode
                    // itself, must be an element carrying that attribute, since Value is read
                    // without a check.
                    if (subNode.Attributes[rule.UniqueAttribute].Value == childNode.Attributes[rule.UniqueAttribute].Value) {
                        return subNode;
                    }
                }
            }
            else {
                foreach (XmlNode subNode in parent.ChildNodes) {
                    // Without a rule, the first child whose name equals childNode's name, compared
                    // case-sensitively, is returned, so later children with that name are never
                    // found.
                    if (string.Compare(subNode.Name, childNode.Name, false) == 0) {
                        return subNode;
                    }
                }
            }
            return null;
        }

        public static string GetChildNodeValue(XmlElement parent, string childName)
        {
            if (parent == null) {
                return "";
            }
            // childName is evaluated as an XPath expression relative to parent, and the first
            // match must be an element; for example "Price" reads <Price Value="5"/> and yields
            // "5".
            XmlElement node = (XmlElement)(parent.SelectSingleNode(childName));
            if (node == null) {
                return "";
            }
            // The result comes from the child's Value attribute, not its text, and is "" when that
            // attribute is missing; GetChildNodeInnerText reads the text instead.
            return GetStringAttribute(node, "Value");
        }

        public static string GetChildNodeValue(XmlNode parent, string childName)
        {
            // A null parent passes through the cast and yields "", while a non-null parent that is
            // not an element makes the cast throw.
            return GetChildNodeValue((XmlElement)parent, childName);
        }

        public static string GetChildNodeInnerText(XmlElement parent, string childName)
        {
            if (parent == null) {
                return "";
            }
            XmlElement node = (XmlElement)(parent.SelectSingleNode(childName));
            if (node == null) {
                return "";
            }
            return node.InnerText;
        }

        public static string GetChildNodeInnerText(XmlNode parent, string childName)
        {
            return GetChildNodeInnerText((XmlElement)parent, childName);
        }

        public static XmlNode AddSubNode(XmlNode parentNode, string nodeName)
        {
            // The element is created by the parent's owner document, because a node can only be
            // appended within its own document, and is added as the last child.
            XmlNode newElement = parentNode.OwnerDocument.CreateElement(nodeName);
            parentNode.AppendChild(newElement);
            return newElement;
        }

        public static XmlNode AddSubNode(XmlNode parentNode, XmlNode node)
        {
            return AddSubNode(parentNode, node, true);
        }

        public static XmlNode AddSubNode(XmlNode parentNode, XmlNode node, bool deep)
        {
            // ImportNode makes a copy owned by the parent's document, so the source node stays in
            // its own tree. With deep set, the whole subtree is copied; with it cleared, an
            // element is copied with its attributes only.
            XmlNode newElement = parentNode.OwnerDocument.ImportNode(node, deep);
            parentNode.AppendChild(newElement);
            return newElement;
        }

        public static void SaveXmlFile(string strXml, string path)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(strXml);
            SaveXmlFile(xd, path);
        }

        public static void SaveXmlFile(XmlDocument xmlDoc, string path)
        {
            // A read-only file has its attributes set to Normal so Save can overwrite it, and the
            // original attributes are put back afterwards.
            if (File.Exists(path)) {
                FileAttributes atts = File.GetAttributes(path);
                if ((atts & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                    File.SetAttributes(path, FileAttributes.Normal);
                }
                xmlDoc.Save(path);
                File.SetAttributes(path, atts);
            }
            else {
                xmlDoc.Save(path);
            }
        }
        /// <summary>
        /// 融合节点和它的属性，到target文档
        /// </summary>
        public static XmlNode MergeXmlNodeAttributes(XmlDocument xd, XmlNode standardNode, XmlNode customNode)
        {
            if (xd == null || (standardNode == null && customNode == null)) {
                return null;
            }
            XmlNode result = null;
            if (standardNode != null)
            {
                // The import is shallow, so the result has the standard node's attributes but no
                // children. For example, standard <A x="1" y="2"/> and custom <A y="3" z="4"/>
                // give <A x="1" y="3" z="4"/>; the custom node's name is not checked.
                result = xd.ImportNode(standardNode, false);
            }
            else {
                result = xd.ImportNode(customNode, false);
            }
            if (standardNode != null && customNode != null)
            {
                foreach (XmlAttribute customAttr in customNode.Attributes) {
                    if (!NodeHasAttribute(result, customAttr.Name)) {
                        XmlAttribute newAttr = xd.CreateAttribute(customAttr.Name);
                        newAttr.Value = customAttr.Value;
                        result.Attributes.Append(newAttr);
                    }
                    else {
                        result.Attributes[customAttr.Name].Value = customAttr.Value;
                    }
                }
            }
            return result;
        }

        public static XmlNode MergeXmlNode(XmlDocument xd, XmlNode standardNode, XmlNode customNode)
        {
            if (xd == null || (standardNode == null && customNode == null)) {
                return null;
            }
            XmlNode result = null;
            if (standardNode != null) {
                // The deep copy becomes the result, so every change below affects the copy and
                // leaves the standard tree as it was.
                result = xd.ImportNode(standardNode, true);
            }
            else {
                result = xd.ImportNode(customNode, true);
            }
            if (standardNode != null && customNode != null) {
                // Text has no attributes or children: the custom text wins.
                if (customNode.Attributes == null) {
                    result.Value = customNode.Value;
                    return result;
                }
                // Custom attributes win: an existing one is overwritten, and a new one is appended
                // after the standard ones.
                foreach (XmlAttribute customAttr in customNode.Attributes) {
                    if (!NodeHasAttribute(result, customAttr.Name)) {
                        XmlAttribute newAttr = xd.CreateAttribute(customAttr.Name);
                        newAttr.Value = customAttr.Value;
                        result.Attributes.Append(newAttr);
                    }
                    else {
                        result.Attributes[customAttr.Name].Value = customAttr.Value;
                    }
                }
                // Custom children are visited in order, and each is matched by name only, so a
                // custom child whose name the result lacks is appended after all existing
                // children.
                foreach (XmlNode sub in customNode.ChildNodes) {
                    if (!NodeHasSubNode(result, sub.Name)) {
                        XmlNode newNode = xd.ImportNode(sub, true);
                        result.AppendChild(newNode);
                    }
                    else {
                        // The first child of that name; unlike the indexer this also finds text.
                        XmlNode oldNode = FindSubNode(result, sub, new List<MultipleRule>());
                        // The merged copy is inserted right after the old child before the old one
                        // is removed, so it keeps the old position: children A, B, C merged with a
                        // custom B give A, B', C.
                        XmlNode newNode = MergeXmlNode(xd, oldNode, sub);
                        if (newNode != null) {
                            result.InsertAfter(newNode, oldNode);
                        }
                        // Several custom children with one name all merge into the same child in
                        // turn, so standard <B x="1"/> with custom <B y="2"/><B y="3"/> ends as
                        // one <B x="1" y="3"/>.
                        result.RemoveChild(oldNode);
                    }
                }
            }
            return result;
        }

        public static XmlNode MergeXmlNode(XmlDocument xd, XmlNode standardNode, XmlNode customNode, List<MultipleRule> multipleRule)
        {
            if (xd == null || (standardNode == null && customNode == null))
            {
                return null;
            }
            XmlNode result = null;
            if (standardNode != null)
            {
                result = xd.ImportNode(standardNode, true);
            }
            else
            {
                result = xd.ImportNode(customNode, true);
            }
            if (standardNode != null && customNode != null)
            {
                // Text has no attributes or children: the custom text wins.
                if (customNode.Attributes == null)
                {
                    result.Value = customNode.Value;
                    return result;
                }
                foreach (XmlAttribute customAttr in customNode.Attributes)
                {
                    if (!NodeHasAttribute(result, customAttr.Name))
                    {
                        XmlAttribute newAttr = xd.CreateAttribute(customAttr.Name);
                        newAttr.Value = customAttr.Value;
                        result.Attributes.Append(newAttr);
                    }
                    else
                    {
                        result.Attributes[customAttr.Name].Value = customAttr.Value;
                    }
                }
                foreach (XmlNode sub in customNode.ChildNodes)
                {
                    // Take a rule such as ("Items", "Id"). A custom <Item Id="2"/> under <Items>,
                    // whose copy holds only <Item Id="1"/>, is appended and both items stay, while
                    // a custom <Item Id="1"/> is merged into the existing one.
                    if (!NodeHasSubNode(result, sub, multipleRule))
                    {
                        XmlNode newNode = xd.ImportNode(sub, true);
                        result.AppendChild(newNode);
                    }
                    else
                    {
                        // The child whose unique attribute matched, or without a rule the first
                        // child with the same name.
                        XmlNode oldNode = FindSubNode(result, sub, multipleRule);
                        // The rule list is passed down, so matching by unique attribute also
                        // applies at every deeper level whose parent name has a rule.
                        XmlNode newNode = MergeXmlNode(xd, oldNode, sub, multipleRule);
                        if (newNode != null)
                        {
                            result.InsertAfter(newNode, oldNode);
                        }
                        result.RemoveChild(oldNode);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 融合两组节点：同名的节点按MergeXmlNode融合，其余custom节点追加在后
        /// </summary>
        public static XmlNodeList MergeXmlNodeList(XmlNodeList standardNodes, XmlNodeList customNodes)
        {
            // Null is returned only when both lists are null; a single null list is treated as
            // empty.
            if (standardNodes == null && customNodes == null) {
                return null;
            }
            // The fresh document is used only when neither list has a node. Otherwise the wrappers
            // and the result are created in the owner document of the first node found.
            XmlDocument xd = new XmlDocument();
            if (standardNodes != null && standardNodes.Count > 0) {
                xd = standardNodes[0].OwnerDocument;
            }
            else if (customNodes != null && customNodes.Count > 0) {
                xd = customNodes[0].OwnerDocument;
            }
            // Each list is laid under a parent of its own, so MergeXmlNode merges them as children.
            XmlNode standardParent = xd.CreateElement("Nodes");
            XmlNode customParent = xd.CreateElement("Nodes");
            if (standardNodes != null) {
                foreach (XmlNode node in standardNodes) {
                    // AddSubNode imports deep copies, so the nodes of the given lists are not
                    // moved or changed.
                    AddSubNode(standardParent, node);
                }
            }
            if (customNodes != null) {
                foreach (XmlNode node in customNodes) {
                    AddSubNode(customParent, node);
                }
            }
            // The result is the child list of a "Nodes" element that is not attached to any
            // document tree. Standard nodes keep their order, matched custom nodes are merged into
            // them by name, and the other custom nodes follow at the end.
            return MergeXmlNode(xd, standardParent, customParent).ChildNodes;
        }
    }

    /// <summary>
    /// Pairs a parent element name with the attribute whose value identifies that parent's
    /// children. FindSubNode selects a rule by an exact, case-sensitive comparison of NodeName with
    /// the parent's name.
    /// </summary>
    public class MultipleRule
    {
        string _NodeName;
        string _UniqueAttribute;

        public MultipleRule(string nodeName, string uniqueAttr) {
            NodeName = nodeName;
            UniqueAttribute = uniqueAttr;
        }

        public string NodeName {
            get { return _NodeName; }
            set { _NodeName = value; }
        }

        public string UniqueAttribute {
            get { return _UniqueAttribute; }
            set { _UniqueAttribute = value; }
        }
    }
}
