using System;
using System.Xml;
using Altova.Types;


namespace ZalteTix
{
	/// <summary>
	/// Represents the &lt;PatchNotes&gt; element; its optional URL attribute names the page shown
	/// as the patch notes.
	/// </summary>
	public class PatchNotesType : Altova.Xml.Node
	{
		#region Forward constructors

		public PatchNotesType() 
			: base()
		{
		}

		public PatchNotesType(XmlDocument doc) 
			: base(doc)
		{
		}
		
		public PatchNotesType(XmlNode node) 
			: base(node)
		{ 
		}

		public PatchNotesType(Altova.Xml.Node node)
			: base(node)
		{ 
		}
		#endregion // Forward constructors


		#region AdjustPrefix

		public override void AdjustPrefix()
		{
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "URL"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "URL", i);
				// URL is an attribute, so false is passed rather than true.
				InternalAdjustPrefix(DOMNode, false);
			}
		}
		#endregion // AdjustPrefix


		#region URL

		/// <summary>
		/// URL is optional, and the URL property reads index 0 regardless, so call this first.
		/// </summary>
		public bool HasURL()
		{
			return HasDomChild(NodeType.Attribute, "", "URL");
		}

		public SchemaString GetURLAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "URL", index)));
		}

		public SchemaString URL
		{
			get { return GetURLAt(0); }
		}

		#endregion // URL
	}
}
