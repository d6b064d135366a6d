// Stand-in for the Altova XML data-binding runtime (outside code that no package registry serves):
// only the members this project calls, written from its callers (ZalteTix, BelviFen, Patcher), over System.Xml.
using System.Xml;

namespace Altova.Xml
{
	/// <summary>
	/// Base of every generated binding class: wraps one live DOM element and reads and writes its
	/// attributes and children by name. Reads that find nothing give null.
	/// </summary>
	public abstract class Node
	{
		public enum NodeType { Attribute, Element, Text, CData, Comment, ProcessingInstruction }

		protected XmlNode domNode;

		/// <summary>A new element of its own, in a new document, to be filled and then added or saved.</summary>
		protected Node()
		{
			XmlDocument doc = new XmlDocument();
			domNode = doc.AppendChild(doc.CreateElement(GetType().Name));
		}

		protected Node(XmlDocument doc)
		{
			domNode = doc.DocumentElement;
		}

		protected Node(XmlNode node)
		{
			domNode = node;
		}

		protected Node(Node node)
		{
			domNode = node.domNode;
		}

		public XmlNode getDOMNode()
		{
			return domNode;
		}

		public virtual void AdjustPrefix()
		{
		}

		/// <summary>The documents use no namespaces, so there is no prefix to adjust.</summary>
		protected static void InternalAdjustPrefix(XmlNode node, bool isElement)
		{
		}

		protected static string GetDomNodeValue(XmlNode node)
		{
			if (node == null)
				return null;
			if (node.NodeType == XmlNodeType.Element)
				return node.InnerText;
			return node.Value;
		}

		static bool Matches(XmlNode node, NodeType type, string namespaceURI, string name)
		{
			switch (type)
			{
				case NodeType.Element:
					return node.NodeType == XmlNodeType.Element && node.LocalName == name && node.NamespaceURI == (namespaceURI ?? "");
				case NodeType.Text:
					return node.NodeType == XmlNodeType.Text;
				case NodeType.CData:
					return node.NodeType == XmlNodeType.CDATA;
				case NodeType.Comment:
					return node.NodeType == XmlNodeType.Comment;
				case NodeType.ProcessingInstruction:
					return node.NodeType == XmlNodeType.ProcessingInstruction && node.Name == name;
			}
			return false;
		}

		XmlElement Element
		{
			get { return (XmlElement)domNode; }
		}

		XmlDocument Owner
		{
			get { return domNode as XmlDocument ?? domNode.OwnerDocument; }
		}

		protected int DomChildCount(NodeType type, string namespaceURI, string name)
		{
			if (type == NodeType.Attribute)
				return Element.GetAttributeNode(name, namespaceURI ?? "") != null ? 1 : 0;
			int count = 0;
			foreach (XmlNode child in domNode.ChildNodes)
				if (Matches(child, type, namespaceURI, name))
					count++;
			return count;
		}

		protected bool HasDomChild(NodeType type, string namespaceURI, string name)
		{
			return GetDomFirstChild(type, namespaceURI, name) != null;
		}

		/// <summary>The index counts only the children of that type and name; a miss gives null.</summary>
		protected XmlNode GetDomChildAt(NodeType type, string namespaceURI, string name, int index)
		{
			if (type == NodeType.Attribute)
				return index == 0 ? Element.GetAttributeNode(name, namespaceURI ?? "") : null;
			foreach (XmlNode child in domNode.ChildNodes)
				if (Matches(child, type, namespaceURI, name) && index-- == 0)
					return child;
			return null;
		}

		protected XmlNode GetDomFirstChild(NodeType type, string namespaceURI, string name)
		{
			return GetDomChildAt(type, namespaceURI, name, 0);
		}

		protected XmlNode GetDomNextChild(NodeType type, string namespaceURI, string name, XmlNode curNode)
		{
			if (type == NodeType.Attribute)
				return null;
			for (XmlNode next = curNode.NextSibling; next != null; next = next.NextSibling)
				if (Matches(next, type, namespaceURI, name))
					return next;
			return null;
		}

		XmlNode CreateDomChild(NodeType type, string namespaceURI, string name, string value)
		{
			XmlDocument doc = Owner;
			switch (type)
			{
				case NodeType.Element:
					XmlElement element = doc.CreateElement(name, namespaceURI ?? "");
					element.InnerText = value ?? "";
					return element;
				case NodeType.Text:
					return doc.CreateTextNode(value);
				case NodeType.CData:
					return doc.CreateCDataSection(value);
				case NodeType.Comment:
					return doc.CreateComment(value);
				default:
					return doc.CreateProcessingInstruction(name, value);
			}
		}

		protected XmlNode AppendDomChild(NodeType type, string namespaceURI, string name, string value)
		{
			if (type == NodeType.Attribute)
				return SetAttribute(namespaceURI, name, value);
			return domNode.AppendChild(CreateDomChild(type, namespaceURI, name, value));
		}

		protected XmlNode InsertDomChildAt(NodeType type, string namespaceURI, string name, int index, string value)
		{
			if (type == NodeType.Attribute)
				return SetAttribute(namespaceURI, name, value);
			return Insert(GetDomChildAt(type, namespaceURI, name, index), CreateDomChild(type, namespaceURI, name, value));
		}

		protected XmlNode ReplaceDomChildAt(NodeType type, string namespaceURI, string name, int index, string value)
		{
			if (type == NodeType.Attribute)
				return SetAttribute(namespaceURI, name, value);
			return Replace(GetDomChildAt(type, namespaceURI, name, index), CreateDomChild(type, namespaceURI, name, value));
		}

		protected XmlNode RemoveDomChildAt(NodeType type, string namespaceURI, string name, int index)
		{
			XmlNode node = GetDomChildAt(type, namespaceURI, name, index);
			if (node == null)
				return null;
			if (type == NodeType.Attribute)
				return Element.RemoveAttributeNode((XmlAttribute)node);
			return domNode.RemoveChild(node);
		}

		/// <summary>
		/// Adds a copy of child's element under this one, named name: the child keeps its own place
		/// (it may sit in another document) and its element name is not carried over.
		/// </summary>
		protected XmlNode AppendDomElement(string namespaceURI, string name, Node child)
		{
			return domNode.AppendChild(CopyAs(namespaceURI, name, child));
		}

		protected XmlNode InsertDomElementAt(string namespaceURI, string name, int index, Node child)
		{
			return Insert(GetDomChildAt(NodeType.Element, namespaceURI, name, index), CopyAs(namespaceURI, name, child));
		}

		protected XmlNode ReplaceDomElementAt(string namespaceURI, string name, int index, Node child)
		{
			return Replace(GetDomChildAt(NodeType.Element, namespaceURI, name, index), CopyAs(namespaceURI, name, child));
		}

		XmlAttribute SetAttribute(string namespaceURI, string name, string value)
		{
			XmlAttribute attribute = Element.GetAttributeNode(name, namespaceURI ?? "");
			if (attribute == null)
				attribute = Element.SetAttributeNode(name, namespaceURI ?? "");
			attribute.Value = value ?? "";
			return attribute;
		}

		XmlNode Insert(XmlNode before, XmlNode node)
		{
			if (before == null)
				return domNode.AppendChild(node);
			return domNode.InsertBefore(node, before);
		}

		XmlNode Replace(XmlNode old, XmlNode node)
		{
			if (old == null)
				return domNode.AppendChild(node);
			domNode.ReplaceChild(node, old);
			return node;
		}

		internal static XmlElement CopyInto(XmlDocument doc, string namespaceURI, string name, XmlNode source)
		{
			XmlElement copy = doc.CreateElement(name, namespaceURI ?? "");
			foreach (XmlAttribute attribute in source.Attributes)
				copy.Attributes.Append((XmlAttribute)doc.ImportNode(attribute, true));
			foreach (XmlNode child in source.ChildNodes)
				copy.AppendChild(doc.ImportNode(child, true));
			return copy;
		}

		XmlElement CopyAs(string namespaceURI, string name, Node child)
		{
			return CopyInto(Owner, namespaceURI, name, child.domNode);
		}
	}
}
