/*
 * Wraps a patch XML element so callers can read and edit its seven attributes and two child
 * elements through typed accessors instead of raw DOM calls. Every accessor passes an empty
 * namespace and a fixed local name to the inherited DOM helpers, so values are read from or
 * written to the underlying node at call time and are not cached. Attribute text is converted to
 * and from SchemaString or SchemaBoolean, while PatchApplication and PatchFileGroup children come
 * back as newly built PatchApplicationType and PatchFileGroupType wrappers. Each constructor links
 * the nested enumerable collections back to this instance so foreach loops can walk the values.
 * AdjustPrefix visits the attributes, then the child elements, and recurses into each child
 * wrapper.
 */
using System;
using System.Xml;
using System.Collections;
using Altova.Types;


namespace ZalteTix
{
	/// <summary>
	/// Represents the &lt;PatchType&gt; element.
	/// </summary>
	public class PatchType : Altova.Xml.Node
	{
		#region Forward constructors
	
		/// <summary>
		/// Each of the four constructors forwards its argument to the matching base constructor and
		/// then calls SetCollectionParents. The collection fields are created by their inline
		/// initializers before any constructor body runs, so they already exist when their parents
		/// are assigned.
		/// </summary>
		public PatchType() 
			: base()
		{
			// Without this call every collection's parent stays null, and the first MoveNext on
			// any of their enumerators would throw a NullReferenceException when it reads the
			// count.
			SetCollectionParents();
		}

		/// <summary>
		/// Takes an XmlDocument and hands it unchanged to the base constructor, then sets the
		/// collection parents as the other overloads do.
		/// </summary>
		public PatchType(XmlDocument doc) 
			: base(doc)
		{
			SetCollectionParents();
		}
		
		/// <summary>
		/// Overload for a raw DOM node, which is the form the cursor methods of a parent element
		/// hand out.
		/// </summary>
		public PatchType(XmlNode node) 
			: base(node)
		{ 
			SetCollectionParents();
		}

		/// <summary>
		/// Accepts another wrapper node; as in the other overloads, the parent links are set only
		/// after the base constructor returns.
		/// </summary>
		public PatchType(Altova.Xml.Node node)
			: base(node)
		{ 
			SetCollectionParents();
		}
		#endregion // Forward constructors


		#region AdjustPrefix

		/// <summary>
		/// Passes each of the seven attributes to InternalAdjustPrefix with false, then each
		/// PatchApplication and PatchFileGroup element with true. Because the element wrappers call
		/// their own AdjustPrefix, one call on the root covers the whole subtree depth first.
		/// </summary>
		public override void AdjustPrefix()
		{
		
			// Each loop walks positions from 0 up to the count returned by DomChildCount, and that
			// count is re-evaluated on every pass. With the usual single attribute the body runs
			// once; with none it is skipped entirely.
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "Version"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Version", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "PatchName"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "PatchName", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "ProductName"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "ProductName", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "SubProductName"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "SubProductName", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "TargetVersion"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "TargetVersion", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "IsRollback"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "IsRollback", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "IsRepair"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "IsRepair", i);
				InternalAdjustPrefix(DOMNode, false);
			}
			// Child elements get the same prefix handling as attributes, but with true as the
			// flag, and are then descended into.
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PatchApplication"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PatchApplication", i);
				InternalAdjustPrefix(DOMNode, true);
				// A new wrapper is built around the same DOM node only to reach its AdjustPrefix;
				// the object is not kept afterwards.
				new PatchApplicationType(DOMNode).AdjustPrefix();
			}
			for (int i = 0; i < DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PatchFileGroup"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PatchFileGroup", i);
				InternalAdjustPrefix(DOMNode, true);
				new PatchFileGroupType(DOMNode).AdjustPrefix();
			}

		}
		#endregion // AdjustPrefix



		#region Type metadata


		#region Version

		/// <summary>
		/// Occurrence bounds for the Version attribute are fixed constants: minimum 1 and maximum
		/// 1, so it is required and single. These values are plain metadata returned for callers;
		/// none of the add, insert or remove methods here reads them.
		/// </summary>
		public int GetVersionMinCount()
		{
			return 1;
		}

		public int VersionMinCount
		{
			get { return GetVersionMinCount(); }
		}

		public int GetVersionMaxCount()
		{
			return 1;
		}

		public int VersionMaxCount
		{
			get { return GetVersionMaxCount(); }
		}

		/// <summary>
		/// Counts the Version attributes present on the node right now. Unlike the bounds above,
		/// this can be 0 when the attribute is absent.
		/// </summary>
		public int GetVersionCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Version");
		}

		public int VersionCount
		{
			get { return GetVersionCount(); }
		}

		public bool HasVersion()
		{
			return HasDomChild(NodeType.Attribute, "", "Version");
		}

		/// <summary>
		/// Finds the attribute at the given position and wraps its text in a SchemaString; callers
		/// normally pass 0 since at most one is expected. Range handling for the index is left to
		/// the inherited helpers.
		/// </summary>
		public SchemaString GetVersionAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Version", index)));
		}

		/// <summary>
		/// Cursor traversal: start with GetStartingVersionCursor, pass each returned node to
		/// GetAdvancedVersionCursor, and stop when the result is null.
		/// </summary>
		public XmlNode GetStartingVersionCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Version");
		}

		public XmlNode GetAdvancedVersionCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Version", curNode);
		}

		/// <summary>
		/// A null cursor is rejected with an XmlException whose message is "Out of range", so a
		/// cursor loop must test for null before reading the value, not after.
		/// </summary>
		public SchemaString GetVersionValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		/// <summary>
		/// Shorthand for the entry at index 0; the Version property below reads the same position.
		/// </summary>
		public SchemaString GetVersion()
		{
			return GetVersionAt(0);
		}

		public SchemaString Version
		{
			get { return GetVersionAt(0); }
		}

		public void RemoveVersionAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Version", index);
		}

		/// <summary>
		/// Always removes index 0 while any entry remains, because each removal shifts later
		/// entries down. With two entries present the loop runs twice, and then HasVersion returns
		/// false and it stops.
		/// </summary>
		public void RemoveVersion()
		{
			while (HasVersion())
				RemoveVersionAt(0);
		}

		/// <summary>
		/// The value is stored as the text from its ToString(). This method removes nothing itself,
		/// so to overwrite an existing Version use ReplaceVersionAt or call RemoveVersion first.
		/// </summary>
		public void AddVersion(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Version", newValue.ToString());
		}

		/// <summary>
		/// Insert and replace take the value first and the position second, the reverse order of
		/// most list APIs.
		/// </summary>
		public void InsertVersionAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Version", index, newValue.ToString());
		}

		public void ReplaceVersionAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Version", index, newValue.ToString());
		}

		/// <summary>
		/// Enumerable view over the Version values that holds only a back-reference to its
		/// PatchType. The set-only Parent is assigned by SetCollectionParents.
		/// </summary>
		public class VersionCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			/// <summary>
			/// Returns a new enumerator on every call, so each foreach starts again from the first
			/// value.
			/// </summary>
			public VersionEnumerator GetEnumerator() 
			{ 
				return new VersionEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		/// <summary>
		/// Walks the values by index through the parent's accessors rather than by cursor node.
		/// </summary>
		public class VersionEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public VersionEnumerator(PatchType par) 
			{ 
				// Starting at -1 means the first MoveNext moves to index 0 before any value is
				// read.
				parent=par; nIndex = -1;	
			}
			
			public void Reset() 
			{ 
				nIndex = -1;
			}
			
			/// <summary>
			/// Increments first, then compares with the live count. With one Version present, the
			/// first call tests 0 &lt; 1 and returns true, and the second tests 1 &lt; 1 and
			/// returns false. The count is read again on each call, so adding or removing entries
			/// during a foreach changes how far it runs.
			/// </summary>
			public bool MoveNext() 
			{ 
				nIndex++; 
				return(nIndex < parent.VersionCount);
			}
			
			/// <summary>
			/// Reads the value at the current index on every access; nothing is cached in the
			/// enumerator.
			/// </summary>
			public SchemaString Current { get { return parent.GetVersionAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Public field created inline; its Parent is filled in by every constructor through
		/// SetCollectionParents.
		/// </summary>
		public VersionCollection MyVersions = new VersionCollection();
		
		#endregion // Version



		#region PatchName

		/// <summary>
		/// PatchName has the same fixed bounds of 1 and 1 as Version, and it uses the same set of
		/// accessors, all keyed by the attribute name "PatchName".
		/// </summary>
		public int GetPatchNameMinCount()
		{
			return 1;
		}

		public int PatchNameMinCount
		{
			get { return GetPatchNameMinCount(); }
		}

		public int GetPatchNameMaxCount()
		{
			return 1;
		}

		public int PatchNameMaxCount
		{
			get { return GetPatchNameMaxCount(); }
		}

		/// <summary>
		/// Live count taken from the DOM; it is 0 when the attribute is absent, whatever the
		/// minimum above says.
		/// </summary>
		public int GetPatchNameCount()
		{
			return DomChildCount(NodeType.Attribute, "", "PatchName");
		}

		public int PatchNameCount
		{
			get { return GetPatchNameCount(); }
		}

		public bool HasPatchName()
		{
			return HasDomChild(NodeType.Attribute, "", "PatchName");
		}

		public SchemaString GetPatchNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "PatchName", index)));
		}

		public XmlNode GetStartingPatchNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "PatchName");
		}

		public XmlNode GetAdvancedPatchNameCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "PatchName", curNode);
		}

		/// <summary>
		/// Throws the same "Out of range" XmlException on a null cursor, which is the end signal
		/// from GetAdvancedPatchNameCursor.
		/// </summary>
		public SchemaString GetPatchNameValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetPatchName()
		{
			return GetPatchNameAt(0);
		}

		public SchemaString PatchName
		{
			get { return GetPatchNameAt(0); }
		}

		public void RemovePatchNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "PatchName", index);
		}

		/// <summary>
		/// Same remove-at-front loop as RemoveVersion; with no PatchName present the body never
		/// runs.
		/// </summary>
		public void RemovePatchName()
		{
			while (HasPatchName())
				RemovePatchNameAt(0);
		}

		public void AddPatchName(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "PatchName", newValue.ToString());
		}

		public void InsertPatchNameAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "PatchName", index, newValue.ToString());
		}

		public void ReplacePatchNameAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "PatchName", index, newValue.ToString());
		}

		/// <summary>
		/// Foreach view over PatchName values; like the other collections it keeps no data of its
		/// own and depends on Parent having been set.
		/// </summary>
		public class PatchNameCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public PatchNameEnumerator GetEnumerator() 
			{ 
				return new PatchNameEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class PatchNameEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public PatchNameEnumerator(PatchType par) 
			{ 
				parent=par; nIndex = -1;	
			}
			
			public void Reset() 
			{ 
				nIndex = -1;
			}
			
			/// <summary>
			/// Re-reads PatchNameCount on each step, so the loop ends as soon as the index reaches
			/// the number of entries present at that moment.
			/// </summary>
			public bool MoveNext() 
			{ 
				nIndex++; 
				return(nIndex < parent.PatchNameCount);
			}
			
			public SchemaString Current { get { return parent.GetPatchNameAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Linked to this instance by SetCollectionParents like the other collection fields.
		/// </summary>
		public PatchNameCollection MyPatchNames = new PatchNameCollection();
		
		#endregion // PatchName



		#region ProductName

		/// <summary>
		/// Required and single, the same as the attributes above; the bounds are returned for
		/// callers to check and are not applied by AddProductName.
		/// </summary>
		public int GetProductNameMinCount()
		{
			return 1;
		}

		public int ProductNameMinCount
		{
			get { return GetProductNameMinCount(); }
		}

		public int GetProductNameMaxCount()
		{
			return 1;
		}

		public int ProductNameMaxCount
		{
			get { return GetProductNameMaxCount(); }
		}

		public int GetProductNameCount()
		{
			return DomChildCount(NodeType.Attribute, "", "ProductName");
		}

		public int ProductNameCount
		{
			get { return GetProductNameCount(); }
		}

		public bool HasProductName()
		{
			return HasDomChild(NodeType.Attribute, "", "ProductName");
		}

		/// <summary>
		/// Passes the given index straight to GetDomChildAt; only the value's text is wrapped, so
		/// the returned SchemaString is separate from later edits to the node.
		/// </summary>
		public SchemaString GetProductNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ProductName", index)));
		}

		public XmlNode GetStartingProductNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "ProductName");
		}

		public XmlNode GetAdvancedProductNameCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "ProductName", curNode);
		}

		public SchemaString GetProductNameValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetProductName()
		{
			return GetProductNameAt(0);
		}

		public SchemaString ProductName
		{
			get { return GetProductNameAt(0); }
		}

		public void RemoveProductNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "ProductName", index);
		}

		/// <summary>
		/// Removes every ProductName by always taking index 0 until HasProductName reports none.
		/// </summary>
		public void RemoveProductName()
		{
			while (HasProductName())
				RemoveProductNameAt(0);
		}

		public void AddProductName(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "ProductName", newValue.ToString());
		}

		public void InsertProductNameAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "ProductName", index, newValue.ToString());
		}

		public void ReplaceProductNameAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "ProductName", index, newValue.ToString());
		}

		public class ProductNameCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public ProductNameEnumerator GetEnumerator() 
			{ 
				return new ProductNameEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class ProductNameEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public ProductNameEnumerator(PatchType par) 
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
				// Compares against the count read at this moment. If a caller removes entries
				// inside a foreach, entries that shift down past the current index are skipped.
				return(nIndex < parent.ProductNameCount);
			}
			
			public SchemaString Current { get { return parent.GetProductNameAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// The enumerator yields SchemaString values read through GetProductNameAt.
		/// </summary>
		public ProductNameCollection MyProductNames = new ProductNameCollection();
		
		#endregion // ProductName



		#region SubProductName

		/// <summary>
		/// SubProductName also has fixed bounds of 1 and 1; its accessors differ from ProductName
		/// only in the attribute name they pass.
		/// </summary>
		public int GetSubProductNameMinCount()
		{
			return 1;
		}

		public int SubProductNameMinCount
		{
			get { return GetSubProductNameMinCount(); }
		}

		public int GetSubProductNameMaxCount()
		{
			return 1;
		}

		public int SubProductNameMaxCount
		{
			get { return GetSubProductNameMaxCount(); }
		}

		public int GetSubProductNameCount()
		{
			return DomChildCount(NodeType.Attribute, "", "SubProductName");
		}

		public int SubProductNameCount
		{
			get { return GetSubProductNameCount(); }
		}

		public bool HasSubProductName()
		{
			return HasDomChild(NodeType.Attribute, "", "SubProductName");
		}

		/// <summary>
		/// Reads the attribute text at the given position and wraps it in a SchemaString.
		/// </summary>
		public SchemaString GetSubProductNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SubProductName", index)));
		}

		public XmlNode GetStartingSubProductNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "SubProductName");
		}

		public XmlNode GetAdvancedSubProductNameCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "SubProductName", curNode);
		}

		public SchemaString GetSubProductNameValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetSubProductName()
		{
			return GetSubProductNameAt(0);
		}

		public SchemaString SubProductName
		{
			get { return GetSubProductNameAt(0); }
		}

		public void RemoveSubProductNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "SubProductName", index);
		}

		/// <summary>
		/// Same front-removal loop: with one SubProductName present, one removal runs and
		/// HasSubProductName then returns false.
		/// </summary>
		public void RemoveSubProductName()
		{
			while (HasSubProductName())
				RemoveSubProductNameAt(0);
		}

		public void AddSubProductName(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "SubProductName", newValue.ToString());
		}

		public void InsertSubProductNameAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "SubProductName", index, newValue.ToString());
		}

		public void ReplaceSubProductNameAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "SubProductName", index, newValue.ToString());
		}

		public class SubProductNameCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public SubProductNameEnumerator GetEnumerator() 
			{ 
				return new SubProductNameEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class SubProductNameEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public SubProductNameEnumerator(PatchType par) 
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
				// First call moves from -1 to 0, so an element with no SubProductName ends the
				// foreach at once.
				return(nIndex < parent.SubProductNameCount);
			}
			
			public SchemaString Current { get { return parent.GetSubProductNameAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Parent is set in every constructor; a collection built outside this class would have no
		/// parent.
		/// </summary>
		public SubProductNameCollection MySubProductNames = new SubProductNameCollection();
		
		#endregion // SubProductName



		#region TargetVersion

		/// <summary>
		/// TargetVersion bounds are both 1, the same as Version, and it is stored as a separate
		/// attribute with its own name.
		/// </summary>
		public int GetTargetVersionMinCount()
		{
			return 1;
		}

		public int TargetVersionMinCount
		{
			get { return GetTargetVersionMinCount(); }
		}

		public int GetTargetVersionMaxCount()
		{
			return 1;
		}

		public int TargetVersionMaxCount
		{
			get { return GetTargetVersionMaxCount(); }
		}

		public int GetTargetVersionCount()
		{
			return DomChildCount(NodeType.Attribute, "", "TargetVersion");
		}

		public int TargetVersionCount
		{
			get { return GetTargetVersionCount(); }
		}

		public bool HasTargetVersion()
		{
			return HasDomChild(NodeType.Attribute, "", "TargetVersion");
		}

		/// <summary>
		/// Always returns a newly built SchemaString from the attribute's current text.
		/// </summary>
		public SchemaString GetTargetVersionAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetVersion", index)));
		}

		/// <summary>
		/// Start of a cursor walk over TargetVersion attributes; the result is null when none
		/// exist.
		/// </summary>
		public XmlNode GetStartingTargetVersionCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "TargetVersion");
		}

		public XmlNode GetAdvancedTargetVersionCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "TargetVersion", curNode);
		}

		public SchemaString GetTargetVersionValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetTargetVersion()
		{
			return GetTargetVersionAt(0);
		}

		public SchemaString TargetVersion
		{
			get { return GetTargetVersionAt(0); }
		}

		public void RemoveTargetVersionAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "TargetVersion", index);
		}

		/// <summary>
		/// Clears all TargetVersion attributes by removing index 0 until none remain.
		/// </summary>
		public void RemoveTargetVersion()
		{
			while (HasTargetVersion())
				RemoveTargetVersionAt(0);
		}

		public void AddTargetVersion(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "TargetVersion", newValue.ToString());
		}

		public void InsertTargetVersionAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "TargetVersion", index, newValue.ToString());
		}

		public void ReplaceTargetVersionAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "TargetVersion", index, newValue.ToString());
		}

		public class TargetVersionCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public TargetVersionEnumerator GetEnumerator() 
			{ 
				return new TargetVersionEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class TargetVersionEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public TargetVersionEnumerator(PatchType par) 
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
				// Bounded by the live TargetVersionCount, so at most one value is normally
				// produced.
				return(nIndex < parent.TargetVersionCount);
			}
			
			public SchemaString Current { get { return parent.GetTargetVersionAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Enumerable over TargetVersion values for foreach use.
		/// </summary>
		public TargetVersionCollection MyTargetVersions = new TargetVersionCollection();
		
		#endregion // TargetVersion



		#region IsRollback

		/// <summary>
		/// Required single attribute whose text is read as a SchemaBoolean instead of a
		/// SchemaString; the conversion happens in the SchemaBoolean constructor on every read.
		/// </summary>
		public int GetIsRollbackMinCount()
		{
			return 1;
		}

		public int IsRollbackMinCount
		{
			get { return GetIsRollbackMinCount(); }
		}

		public int GetIsRollbackMaxCount()
		{
			return 1;
		}

		public int IsRollbackMaxCount
		{
			get { return GetIsRollbackMaxCount(); }
		}

		public int GetIsRollbackCount()
		{
			return DomChildCount(NodeType.Attribute, "", "IsRollback");
		}

		public int IsRollbackCount
		{
			get { return GetIsRollbackCount(); }
		}

		public bool HasIsRollback()
		{
			return HasDomChild(NodeType.Attribute, "", "IsRollback");
		}

		/// <summary>
		/// Each call parses the stored text again, so there is no cached boolean to keep in step.
		/// </summary>
		public SchemaBoolean GetIsRollbackAt(int index)
		{
			return new SchemaBoolean(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "IsRollback", index)));
		}

		public XmlNode GetStartingIsRollbackCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "IsRollback");
		}

		public XmlNode GetAdvancedIsRollbackCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "IsRollback", curNode);
		}

		public SchemaBoolean GetIsRollbackValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			// The cursor form parses curNode.Value directly, after rejecting a null node.
			return new SchemaBoolean(curNode.Value);
		}

		public SchemaBoolean GetIsRollback()
		{
			return GetIsRollbackAt(0);
		}

		public SchemaBoolean IsRollback
		{
			get { return GetIsRollbackAt(0); }
		}

		public void RemoveIsRollbackAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "IsRollback", index);
		}

		public void RemoveIsRollback()
		{
			while (HasIsRollback())
				RemoveIsRollbackAt(0);
		}

		/// <summary>
		/// Written back through SchemaBoolean.ToString(), so the stored text is whatever form that
		/// method produces.
		/// </summary>
		public void AddIsRollback(SchemaBoolean newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "IsRollback", newValue.ToString());
		}

		public void InsertIsRollbackAt(SchemaBoolean newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "IsRollback", index, newValue.ToString());
		}

		public void ReplaceIsRollbackAt(SchemaBoolean newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "IsRollback", index, newValue.ToString());
		}

		public class IsRollbackCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public IsRollbackEnumerator GetEnumerator() 
			{ 
				return new IsRollbackEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class IsRollbackEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public IsRollbackEnumerator(PatchType par) 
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
				// Stops once the index reaches the current IsRollbackCount.
				return(nIndex < parent.IsRollbackCount);
			}
			
			public SchemaBoolean Current { get { return parent.GetIsRollbackAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Yields SchemaBoolean values through GetIsRollbackAt.
		/// </summary>
		public IsRollbackCollection MyIsRollbacks = new IsRollbackCollection();
		
		#endregion // IsRollback



		#region IsRepair

		/// <summary>
		/// The only optional member in the class: its minimum is 0 while the maximum stays 1.
		/// Callers should check HasIsRepair before calling GetIsRepair or reading the IsRepair
		/// property, since both go to index 0.
		/// </summary>
		public int GetIsRepairMinCount()
		{
			return 0;
		}

		public int IsRepairMinCount
		{
			get { return GetIsRepairMinCount(); }
		}

		public int GetIsRepairMaxCount()
		{
			return 1;
		}

		public int IsRepairMaxCount
		{
			get { return GetIsRepairMaxCount(); }
		}

		public int GetIsRepairCount()
		{
			return DomChildCount(NodeType.Attribute, "", "IsRepair");
		}

		public int IsRepairCount
		{
			get { return GetIsRepairCount(); }
		}

		/// <summary>
		/// True when at least one IsRepair attribute exists; this is the guard to use before
		/// reading the value of this optional attribute.
		/// </summary>
		public bool HasIsRepair()
		{
			return HasDomChild(NodeType.Attribute, "", "IsRepair");
		}

		public SchemaBoolean GetIsRepairAt(int index)
		{
			return new SchemaBoolean(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "IsRepair", index)));
		}

		public XmlNode GetStartingIsRepairCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "IsRepair");
		}

		public XmlNode GetAdvancedIsRepairCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "IsRepair", curNode);
		}

		public SchemaBoolean GetIsRepairValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaBoolean(curNode.Value);
		}

		/// <summary>
		/// Reads index 0 without checking presence, so it depends on the attribute being there.
		/// </summary>
		public SchemaBoolean GetIsRepair()
		{
			return GetIsRepairAt(0);
		}

		public SchemaBoolean IsRepair
		{
			get { return GetIsRepairAt(0); }
		}

		public void RemoveIsRepairAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "IsRepair", index);
		}

		/// <summary>
		/// Takes the optional attribute off; calling it when none is present is a no-op, because
		/// the loop condition fails at once.
		/// </summary>
		public void RemoveIsRepair()
		{
			while (HasIsRepair())
				RemoveIsRepairAt(0);
		}

		public void AddIsRepair(SchemaBoolean newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "IsRepair", newValue.ToString());
		}

		public void InsertIsRepairAt(SchemaBoolean newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "IsRepair", index, newValue.ToString());
		}

		public void ReplaceIsRepairAt(SchemaBoolean newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "IsRepair", index, newValue.ToString());
		}

		public class IsRepairCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public IsRepairEnumerator GetEnumerator() 
			{ 
				return new IsRepairEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class IsRepairEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public IsRepairEnumerator(PatchType par) 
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
				// For the optional attribute the count may be 0, in which case the first MoveNext
				// already returns false.
				return(nIndex < parent.IsRepairCount);
			}
			
			public SchemaBoolean Current { get { return parent.GetIsRepairAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Enumerable over IsRepair values, empty when the attribute is absent.
		/// </summary>
		public IsRepairCollection MyIsRepairs = new IsRepairCollection();
		
		#endregion // IsRepair



		#region PatchApplication

		/// <summary>
		/// First of the two child-element members: counted and fetched with NodeType.Element rather
		/// than NodeType.Attribute, and exposed as PatchApplicationType wrappers. The bounds are
		/// again 1 and 1.
		/// </summary>
		public int GetPatchApplicationMinCount()
		{
			return 1;
		}

		public int PatchApplicationMinCount
		{
			get { return GetPatchApplicationMinCount(); }
		}

		public int GetPatchApplicationMaxCount()
		{
			return 1;
		}

		public int PatchApplicationMaxCount
		{
			get { return GetPatchApplicationMaxCount(); }
		}

		public int GetPatchApplicationCount()
		{
			return DomChildCount(NodeType.Element, "", "PatchApplication");
		}

		public int PatchApplicationCount
		{
			get { return GetPatchApplicationCount(); }
		}

		public bool HasPatchApplication()
		{
			return HasDomChild(NodeType.Element, "", "PatchApplication");
		}

		/// <summary>
		/// Builds a new PatchApplicationType around the child node on each call, so two calls give
		/// two distinct wrapper objects for the same node.
		/// </summary>
		public PatchApplicationType GetPatchApplicationAt(int index)
		{
			return new PatchApplicationType(GetDomChildAt(NodeType.Element, "", "PatchApplication", index));
		}

		public XmlNode GetStartingPatchApplicationCursor()
		{
			return GetDomFirstChild(NodeType.Element, "", "PatchApplication");
		}

		public XmlNode GetAdvancedPatchApplicationCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Element, "", "PatchApplication", curNode);
		}

		/// <summary>
		/// Wraps the cursor node itself rather than reading a text value, after the same null check
		/// as the attribute cursors.
		/// </summary>
		public PatchApplicationType GetPatchApplicationValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new PatchApplicationType(curNode);
		}

		public PatchApplicationType GetPatchApplication()
		{
			return GetPatchApplicationAt(0);
		}

		public PatchApplicationType PatchApplication
		{
			get { return GetPatchApplicationAt(0); }
		}

		public void RemovePatchApplicationAt(int index)
		{
			RemoveDomChildAt(NodeType.Element, "", "PatchApplication", index);
		}

		/// <summary>
		/// Removes every PatchApplication child element by repeatedly removing the first one.
		/// </summary>
		public void RemovePatchApplication()
		{
			while (HasPatchApplication())
				RemovePatchApplicationAt(0);
		}

		/// <summary>
		/// Elements are added by handing the wrapper object to AppendDomElement, not its ToString()
		/// text as the attribute adders do.
		/// </summary>
		public void AddPatchApplication(PatchApplicationType newValue)
		{
			AppendDomElement("", "PatchApplication", newValue);
		}

		public void InsertPatchApplicationAt(PatchApplicationType newValue, int index)
		{
			InsertDomElementAt("", "PatchApplication", index, newValue);
		}

		public void ReplacePatchApplicationAt(PatchApplicationType newValue, int index)
		{
			ReplaceDomElementAt("", "PatchApplication", index, newValue);
		}

		public class PatchApplicationCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public PatchApplicationEnumerator GetEnumerator() 
			{ 
				return new PatchApplicationEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class PatchApplicationEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public PatchApplicationEnumerator(PatchType par) 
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
				// Counts PatchApplication elements anew on each step of a foreach.
				return(nIndex < parent.PatchApplicationCount);
			}
			
			public PatchApplicationType Current { get { return parent.GetPatchApplicationAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Enumerable over PatchApplicationType wrappers, one new wrapper per Current access.
		/// </summary>
		public PatchApplicationCollection MyPatchApplications = new PatchApplicationCollection();
		
		#endregion // PatchApplication



		#region PatchFileGroup

		/// <summary>
		/// Second child-element member, also required and single; handled exactly like
		/// PatchApplication but with the element name "PatchFileGroup".
		/// </summary>
		public int GetPatchFileGroupMinCount()
		{
			return 1;
		}

		public int PatchFileGroupMinCount
		{
			get { return GetPatchFileGroupMinCount(); }
		}

		public int GetPatchFileGroupMaxCount()
		{
			return 1;
		}

		public int PatchFileGroupMaxCount
		{
			get { return GetPatchFileGroupMaxCount(); }
		}

		public int GetPatchFileGroupCount()
		{
			return DomChildCount(NodeType.Element, "", "PatchFileGroup");
		}

		public int PatchFileGroupCount
		{
			get { return GetPatchFileGroupCount(); }
		}

		public bool HasPatchFileGroup()
		{
			return HasDomChild(NodeType.Element, "", "PatchFileGroup");
		}

		/// <summary>
		/// Returns a new PatchFileGroupType wrapper around the child node at the given position.
		/// </summary>
		public PatchFileGroupType GetPatchFileGroupAt(int index)
		{
			return new PatchFileGroupType(GetDomChildAt(NodeType.Element, "", "PatchFileGroup", index));
		}

		public XmlNode GetStartingPatchFileGroupCursor()
		{
			return GetDomFirstChild(NodeType.Element, "", "PatchFileGroup");
		}

		public XmlNode GetAdvancedPatchFileGroupCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Element, "", "PatchFileGroup", curNode);
		}

		public PatchFileGroupType GetPatchFileGroupValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new PatchFileGroupType(curNode);
		}

		public PatchFileGroupType GetPatchFileGroup()
		{
			return GetPatchFileGroupAt(0);
		}

		public PatchFileGroupType PatchFileGroup
		{
			get { return GetPatchFileGroupAt(0); }
		}

		public void RemovePatchFileGroupAt(int index)
		{
			RemoveDomChildAt(NodeType.Element, "", "PatchFileGroup", index);
		}

		public void RemovePatchFileGroup()
		{
			while (HasPatchFileGroup())
				RemovePatchFileGroupAt(0);
		}

		/// <summary>
		/// Passes the wrapper object to AppendDomElement under the name "PatchFileGroup"; existing
		/// groups are left in place.
		/// </summary>
		public void AddPatchFileGroup(PatchFileGroupType newValue)
		{
			AppendDomElement("", "PatchFileGroup", newValue);
		}

		public void InsertPatchFileGroupAt(PatchFileGroupType newValue, int index)
		{
			InsertDomElementAt("", "PatchFileGroup", index, newValue);
		}

		public void ReplacePatchFileGroupAt(PatchFileGroupType newValue, int index)
		{
			ReplaceDomElementAt("", "PatchFileGroup", index, newValue);
		}

		public class PatchFileGroupCollection : IEnumerable 
		{
			private PatchType parent;
			public PatchType Parent { set { parent = value; } }
		
			public PatchFileGroupEnumerator GetEnumerator() 
			{ 
				return new PatchFileGroupEnumerator(parent); 
			}

			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class PatchFileGroupEnumerator : IEnumerator 
		{
			private int nIndex;
			private PatchType parent;
			
			public PatchFileGroupEnumerator(PatchType par) 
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
				// Each step re-reads PatchFileGroupCount from the DOM.
				return(nIndex < parent.PatchFileGroupCount);
			}
			
			public PatchFileGroupType Current { get { return parent.GetPatchFileGroupAt(nIndex); } }
			object IEnumerator.Current { get { return Current; } }

		}



		/// <summary>
		/// Enumerable over PatchFileGroupType wrappers for foreach use.
		/// </summary>
		public PatchFileGroupCollection MyPatchFileGroups = new PatchFileGroupCollection();
		
		#endregion // PatchFileGroup

		/// <summary>
		/// Links all nine collections to this instance. It must run in every constructor, and any
		/// new collection field has to be added here as well, or its enumerator will hold a null
		/// parent.
		/// </summary>
		private void SetCollectionParents()
		{
			
			MyVersions.Parent = this;
			MyPatchNames.Parent = this;
			MyProductNames.Parent = this;
			MySubProductNames.Parent = this;
			MyTargetVersions.Parent = this;
			MyIsRollbacks.Parent = this;
			MyIsRepairs.Parent = this;
			MyPatchApplications.Parent = this;
			MyPatchFileGroups.Parent = this;
		}

		#endregion // Type Metadata
	}
}
