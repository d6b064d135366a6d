using System;
using System.Xml;
using System.Collections;
using Altova.Types;


namespace ZalteTix
{
	/// <summary>
	/// Represents the &lt;PatchFileGroup&gt; element: a named group of file instructions
	/// (FilePatch, FileRename, FileUnchanged, FileAdd, FileDelete child elements).
	/// </summary>
	public class PatchFileGroupType : Altova.Xml.Node
	{
		#region Forward constructors

		/// <summary>
		/// Every constructor wires the collections to this instance. Without that, enumerating
		/// MyFileUnchangeds or MyFileAdds would start from a null parent.
		/// </summary>
		public PatchFileGroupType() 
			: base()
		{
			SetCollectionParents();
		}

		public PatchFileGroupType(XmlDocument doc) 
			: base(doc)
		{
			SetCollectionParents();
		}
		
		public PatchFileGroupType(XmlNode node) 
			: base(node)
		{ 
			SetCollectionParents();
		}

		public PatchFileGroupType(Altova.Xml.Node node)
			: base(node)
		{ 
			SetCollectionParents();
		}
		#endregion // Forward constructors


		#region AdjustPrefix

		public override void AdjustPrefix()
		{
			// Name is an attribute, so false is passed. The child elements below pass true.
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "Name"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Name", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "FilePatch"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "FilePatch", i);
				InternalAdjustPrefix(DOMNode, true);
				// Each child is wrapped and adjusted in turn, so prefixes inside nested elements
				// are adjusted too.
				new FilePatchType(DOMNode).AdjustPrefix();
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "FileRename"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "FileRename", i);
				InternalAdjustPrefix(DOMNode, true);
				new FileRenameType(DOMNode).AdjustPrefix();
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "FileUnchanged"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "FileUnchanged", i);
				InternalAdjustPrefix(DOMNode, true);
				new FileUnchangedType(DOMNode).AdjustPrefix();
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "FileAdd"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "FileAdd", i);
				InternalAdjustPrefix(DOMNode, true);
				new FileAddType(DOMNode).AdjustPrefix();
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "FileDelete"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "FileDelete", i);
				InternalAdjustPrefix(DOMNode, true);
				new FileDeleteType(DOMNode).AdjustPrefix();
			}
		}
		#endregion // AdjustPrefix



		#region Type metadata


		#region Name

		public SchemaString GetNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Name", index)));
		}

		/// <summary>
		/// This always reads index 0. The class offers no HasName check to call first.
		/// </summary>
		public SchemaString Name
		{
			get { return GetNameAt(0); }
		}

		#endregion // Name



		#region FileUnchanged

		/// <summary>
		/// The count is read from the DOM on every call and never cached.
		/// </summary>
		public int GetFileUnchangedCount()
		{
			return DomChildCount(NodeType.Element, "", "FileUnchanged");
		}

		public int FileUnchangedCount
		{
			get { return GetFileUnchangedCount(); }
		}

		public FileUnchangedType GetFileUnchangedAt(int index)
		{
			// Each call returns a new wrapper object around the child at that index.
			return new FileUnchangedType(GetDomChildAt(NodeType.Element, "", "FileUnchanged", index));
		}

		public class FileUnchangedCollection : IEnumerable 
		{
			private PatchFileGroupType parent;
			public PatchFileGroupType Parent { set { parent = value; } }
		
			public FileUnchangedEnumerator GetEnumerator() 
			{ 
				return new FileUnchangedEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class FileUnchangedEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchFileGroupType parent;
			
			public FileUnchangedEnumerator(PatchFileGroupType par) 
			{ 
				parent=par; nIndex = -1;	
			}
			
			public void Reset() 
			{ 
				nIndex = -1;
			}
			
			/// <summary>
			/// The count is reread on every step, so children added or removed during enumeration
			/// move the stopping point. Reading Current before the first MoveNext uses index -1.
			/// </summary>
			public bool MoveNext() 
			{ 
				nIndex++; 
				return(nIndex < parent.FileUnchangedCount);
			}
			
			public FileUnchangedType Current { get { return parent.GetFileUnchangedAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		public FileUnchangedCollection MyFileUnchangeds = new FileUnchangedCollection();
		
		#endregion // FileUnchanged



		#region FileAdd

		public int GetFileAddCount()
		{
			return DomChildCount(NodeType.Element, "", "FileAdd");
		}

		public int FileAddCount
		{
			get { return GetFileAddCount(); }
		}

		public FileAddType GetFileAddAt(int index)
		{
			return new FileAddType(GetDomChildAt(NodeType.Element, "", "FileAdd", index));
		}

		public class FileAddCollection : IEnumerable 
		{
			private PatchFileGroupType parent;
			public PatchFileGroupType Parent { set { parent = value; } }
		
			public FileAddEnumerator GetEnumerator() 
			{ 
				return new FileAddEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class FileAddEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchFileGroupType parent;
			
			public FileAddEnumerator(PatchFileGroupType par) 
			{ 
				parent=par; nIndex = -1;	
			}
			
			public void Reset() 
			{ 
				nIndex = -1;
			}
			
			public bool MoveNext() 
			{ 
				nIndex++; 
				return(nIndex < parent.FileAddCount);
			}
			
			public FileAddType Current { get { return parent.GetFileAddAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		public FileAddCollection MyFileAdds = new FileAddCollection();
		
		#endregion // FileAdd

		/// <summary>
		/// Field initializers run before any constructor body, so both collections already exist
		/// when their Parent is set.
		/// </summary>
		private void SetCollectionParents()
		{
			MyFileUnchangeds.Parent = this;
			MyFileAdds.Parent = this;
		}

		#endregion // Type Metadata
	}
}
