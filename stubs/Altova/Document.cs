// Stand-in for the Altova XML data-binding runtime (outside code that no package registry serves):
// only the members this project calls, written from its callers (ZalteTix, BelviFen, Patcher), over System.Xml.
using System.Xml;

namespace Altova.Xml
{
	/// <summary>
	/// Base of the generated document classes: writes a tree of nodes out as a whole document under
	/// the root element name and encoding set on it.
	/// </summary>
	public abstract class Document
	{
		string rootNamespaceURI;
		string rootElementName;
		string encoding = "UTF-8";

		protected abstract void DeclareNamespaces(Node node);

		public void SetRootElementName(string namespaceURI, string name)
		{
			rootNamespaceURI = namespaceURI;
			rootElementName = name;
		}

		public void SetEncoding(string encoding)
		{
			this.encoding = encoding;
		}

		/// <summary>
		/// Writes a copy of root as the document element, named as set by SetRootElementName, or by
		/// root's own name when none was set. root itself stays where it is.
		/// </summary>
		public void Save(XmlTextWriter writer, Node root)
		{
			XmlNode source = root.getDOMNode();
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", encoding, null));
			XmlElement element = rootElementName != null
				? Node.CopyInto(doc, rootNamespaceURI, rootElementName, source)
				: Node.CopyInto(doc, source.NamespaceURI, source.LocalName, source);
			doc.AppendChild(element);
			DeclareNamespaces(new DocumentNode(element));
			doc.Save(writer);
		}

		sealed class DocumentNode : Node
		{
			public DocumentNode(XmlNode node) : base(node) { }
		}
	}

	public class XmlException : System.Exception
	{
		public XmlException(string message) : base(message) { }
	}
}
