/*
 * Wraps XML nodes as two typed views on Altova.Xml.Node: FileDeleteType with Path, Length and Hash
 * attributes, and FileGroupOperationType with GroupName and TargetDirectory attributes. Each
 * attribute gets the same set of accessors: a count, a presence test, an indexed read wrapped as
 * SchemaString or SchemaLong, a cursor walk, and add, insert, replace and remove methods that
 * write the value's string form. Every constructor links the nested collection objects back to the
 * owning node, so foreach over MyPaths and the others pulls values through the enumerators.
 * Nothing is cached, so each read goes back through the DOM helpers.
 */
namespace ZalteTix
{
	using System;
	using System.Collections;
	using Altova.Types;

	public class FileDeleteType : Altova.Xml.Node 
	{
		/// <summary>
		/// Every constructor ends with SetCollectionParents. A new constructor must do the same, or
		/// foreach over MyPaths, MyLengths or MyHashs would build enumerators with a null parent
		/// and throw on the first MoveNext.
		/// </summary>
		public FileDeleteType()
		{
			this.SetCollectionParents();
		}

		public FileDeleteType(System.Xml.XmlDocument doc) : base(doc)
		{
			this.SetCollectionParents();
		}

		public FileDeleteType(System.Xml.XmlNode node) : base(node) 
		{
			this.SetCollectionParents();
		}

		public FileDeleteType(Altova.Xml.Node node) : base(node) 
		{
			this.SetCollectionParents();
		}

		/// <summary>
		/// Calls InternalAdjustPrefix with false on each Path, then each Length, then each Hash
		/// attribute. The loop bound is re-read through DomChildCount on every pass.
		/// </summary>
		public override void AdjustPrefix() 
		{
			for (int i = 0; i != DomChildCount(NodeType.Attribute, "", "Path"); ++i)
			{
				System.Xml.XmlNode DOMPathAttr = GetDomChildAt(NodeType.Attribute, "", "Path", i);
				InternalAdjustPrefix(DOMPathAttr, false);
			}
			for (int i = 0; i != DomChildCount(NodeType.Attribute, "", "Length"); ++i)
			{
				System.Xml.XmlNode DOMLengthAttr = GetDomChildAt(NodeType.Attribute, "", "Length", i);
				InternalAdjustPrefix(DOMLengthAttr, false);
			}
			for (int i = 0; i != DomChildCount(NodeType.Attribute, "", "Hash"); ++i)
			{
				System.Xml.XmlNode DOMHashAttr = GetDomChildAt(NodeType.Attribute, "", "Hash", i);
				InternalAdjustPrefix(DOMHashAttr, false);
			}
		}

		#region Path accessor methods
		/// <summary>
		/// Fixed bounds of one Path entry. They are reported values only: AddPath and InsertPathAt
		/// do not consult them.
		/// </summary>
		public int GetPathMinCount() 
		{
			return 1;
		}
		public int PathMinCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetPathMaxCount() 
		{
			return 1;
		}
		public int PathMaxCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		/// <summary>
		/// Method and property return the same count. PathEnumerator.MoveNext reads PathCount, so
		/// this count decides where a foreach over MyPaths stops.
		/// </summary>
		public int GetPathCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "Path");
		}
		public int PathCount 
		{ 
			get 
			{
				 return DomChildCount(NodeType.Attribute, "", "Path");
			}
		}

		public bool HasPath() 
		{
			return HasDomChild(NodeType.Attribute, "", "Path");
		}

		/// <summary>
		/// The index goes straight to GetDomChildAt, and that node's value is read through
		/// GetDomNodeValue. Each call wraps the text in a new SchemaString.
		/// </summary>
		public SchemaString GetPathAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Path", index)));
		}

		/// <summary>
		/// Cursor walk: start with this node, then pass each node to GetAdvancedPathCursor for the
		/// next Path attribute, and read each one with GetPathValueAtCursor.
		/// </summary>
		public System.Xml.XmlNode GetStartingPathCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Path");
		}

		public System.Xml.XmlNode GetAdvancedPathCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Path", curNode);
		}


		/// <summary>
		/// Reads curNode.Value directly rather than through GetDomNodeValue. A null cursor is
		/// rejected with XmlException instead of being wrapped.
		/// </summary>
		public SchemaString GetPathValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		/// <summary>
		/// GetPath and the Path property both read index 0, the single entry the fixed bounds
		/// describe.
		/// </summary>
		public SchemaString GetPath()
		{
			return GetPathAt(0);
		}

		public SchemaString Path 
		{
			get
			{
				return GetPathAt(0);
			}
		}

		public void RemovePathAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Path", index);
		}

		/// <summary>
		/// Always removes at index 0 until HasPath is false. With two entries, the first pass
		/// removes index 0, the former index 1 moves to 0, and the second pass removes it.
		/// </summary>
		public void RemovePath()
		{
			while (HasPath())
				RemovePathAt(0);
		}

		/// <summary>
		/// Add, Insert and Replace all pass newValue.ToString() to the matching DOM helper, so the
		/// stored text is whatever SchemaString renders.
		/// </summary>
		public void AddPath(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Path", newValue.ToString());
		}

		public void InsertPathAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
		}

		public void ReplacePathAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
		}

		#endregion	// Path accessor methods

		#region Length accessor methods
		/// <summary>
		/// Same layout as the Path accessors, but Length values are read and written as SchemaLong.
		/// </summary>
		public int GetLengthMinCount() 
		{
			return 1;
		}
		public int LengthMinCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetLengthMaxCount() 
		{
			return 1;
		}
		public int LengthMaxCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetLengthCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "Length");
		}
		public int LengthCount 
		{ 
			get 
			{
				 return DomChildCount(NodeType.Attribute, "", "Length");
			}
		}

		public bool HasLength() 
		{
			return HasDomChild(NodeType.Attribute, "", "Length");
		}

		/// <summary>
		/// The attribute text is parsed by the SchemaLong constructor, so handling of non-numeric
		/// text rests with that type.
		/// </summary>
		public SchemaLong GetLengthAt(int index)
		{
			return new SchemaLong(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Length", index)));
		}

		public System.Xml.XmlNode GetStartingLengthCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Length");
		}

		public System.Xml.XmlNode GetAdvancedLengthCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Length", curNode);
		}


		public SchemaLong GetLengthValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaLong(curNode.Value);
		}

		public SchemaLong GetLength()
		{
			return GetLengthAt(0);
		}

		public SchemaLong Length 
		{
			get
			{
				return GetLengthAt(0);
			}
		}

		public void RemoveLengthAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Length", index);
		}

		public void RemoveLength()
		{
			while (HasLength())
				RemoveLengthAt(0);
		}

		/// <summary>
		/// Stores the SchemaLong's string form. A later GetLengthAt parses that text back.
		/// </summary>
		public void AddLength(SchemaLong newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Length", newValue.ToString());
		}

		public void InsertLengthAt(SchemaLong newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Length", index, newValue.ToString());
		}

		public void ReplaceLengthAt(SchemaLong newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Length", index, newValue.ToString());
		}

		#endregion	// Length accessor methods

		#region Hash accessor methods
		/// <summary>
		/// Same layout as the Path accessors. Hash values are read and written as SchemaString.
		/// </summary>
		public int GetHashMinCount() 
		{
			return 1;
		}
		public int HashMinCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetHashMaxCount() 
		{
			return 1;
		}
		public int HashMaxCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetHashCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "Hash");
		}
		public int HashCount 
		{ 
			get 
			{
				 return DomChildCount(NodeType.Attribute, "", "Hash");
			}
		}

		public bool HasHash() 
		{
			return HasDomChild(NodeType.Attribute, "", "Hash");
		}

		public SchemaString GetHashAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Hash", index)));
		}

		public System.Xml.XmlNode GetStartingHashCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Hash");
		}

		public System.Xml.XmlNode GetAdvancedHashCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Hash", curNode);
		}


		public SchemaString GetHashValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetHash()
		{
			return GetHashAt(0);
		}

		public SchemaString Hash 
		{
			get
			{
				return GetHashAt(0);
			}
		}

		public void RemoveHashAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Hash", index);
		}

		/// <summary>
		/// Same index-0 loop as RemovePath. It ends only once HasHash reports no Hash attribute.
		/// </summary>
		public void RemoveHash()
		{
			while (HasHash())
				RemoveHashAt(0);
		}

		public void AddHash(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Hash", newValue.ToString());
		}

		public void InsertHashAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Hash", index, newValue.ToString());
		}

		public void ReplaceHashAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Hash", index, newValue.ToString());
		}

		#endregion	// Hash accessor methods



		/// <summary>
		/// Built by field initialisers and bound to this node by SetCollectionParents. They hold no
		/// values themselves, only the link used to create enumerators.
		/// </summary>
		public PathCollection MyPaths = new PathCollection();
		public LengthCollection MyLengths = new LengthCollection();
		public HashCollection MyHashs = new HashCollection();
		private void SetCollectionParents()
		{
			MyPaths.Parent = this;
			MyLengths.Parent = this;
			MyHashs.Parent = this;
		}

		/// <summary>
		/// The typed GetEnumerator lets foreach yield SchemaString without a cast. The explicit
		/// IEnumerable version returns the same enumerator to non-generic callers. Parent can only
		/// be set, never read.
		/// </summary>
		public class PathCollection : System.Collections.IEnumerable
		{
			private FileDeleteType parent;
			public FileDeleteType Parent { set { parent = value; } }

			public PathEnumerator GetEnumerator()
			{
				return new PathEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Holds only a position and the owning node, so every step reads live data from the
		/// parent.
		/// </summary>
		public class PathEnumerator : System.Collections.IEnumerator
		{
			public PathEnumerator(FileDeleteType par)
			{
				parent = par;
				nIndex = -1;
			}

			/// <summary>
			/// Returns to -1 so the next MoveNext lands on index 0 again.
			/// </summary>
			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Increments first, then compares. Starting from -1, the first call tests index 0.
			/// With two Path entries, the calls return true, true, false, and with none the first
			/// call returns false. PathCount is re-read each time, so removing entries during a
			/// loop shortens the walk.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return (nIndex < parent.PathCount);
			}

			/// <summary>
			/// Calls GetPathAt with the current index on every access. Before the first MoveNext,
			/// that index is -1.
			/// </summary>
			public SchemaString Current
			{
				get 
				{
					return parent.GetPathAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current 
			{					
				get 
				{
					return Current;					
				}				
			}

			private int nIndex;
			private FileDeleteType parent;

		}


		/// <summary>
		/// Mirrors PathCollection, but its enumerator yields SchemaLong values from the Length
		/// attributes.
		/// </summary>
		public class LengthCollection : System.Collections.IEnumerable
		{
			private FileDeleteType parent;
			public FileDeleteType Parent { set { parent = value; } }

			public LengthEnumerator GetEnumerator()
			{
				return new LengthEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		public class LengthEnumerator : System.Collections.IEnumerator
		{
			public LengthEnumerator(FileDeleteType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Same pre-increment pattern as PathEnumerator, bounded by the live LengthCount.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return (nIndex < parent.LengthCount);
			}

			/// <summary>
			/// Each access re-parses through GetLengthAt, so the value reflects the current DOM
			/// text.
			/// </summary>
			public SchemaLong Current
			{
				get 
				{
					return parent.GetLengthAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current 
			{					
				get 
				{
					return Current;					
				}				
			}

			private int nIndex;
			private FileDeleteType parent;

		}


		/// <summary>
		/// Mirrors PathCollection for Hash attributes.
		/// </summary>
		public class HashCollection : System.Collections.IEnumerable
		{
			private FileDeleteType parent;
			public FileDeleteType Parent { set { parent = value; } }

			public HashEnumerator GetEnumerator()
			{
				return new HashEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		public class HashEnumerator : System.Collections.IEnumerator
		{
			public HashEnumerator(FileDeleteType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Same pre-increment pattern, bounded by the live HashCount.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return (nIndex < parent.HashCount);
			}

			public SchemaString Current
			{
				get 
				{
					return parent.GetHashAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current 
			{					
				get 
				{
					return Current;					
				}				
			}

			private int nIndex;
			private FileDeleteType parent;

		}


	}
}
namespace ZalteTix
{
	using System;
	using System.Collections;
	using Altova.Types;

	/// <summary>
	/// Same accessor pattern as FileDeleteType, for GroupName and TargetDirectory attributes, plus
	/// methods that append text, CDATA, comment and processing-instruction children.
	/// </summary>
	public class FileGroupOperationType : Altova.Xml.Node 
	{
		/// <summary>
		/// As in FileDeleteType, each constructor must call SetCollectionParents, or the
		/// MyGroupNames and MyTargetDirectorys enumerators are left with no parent.
		/// </summary>
		public FileGroupOperationType()
		{
			this.SetCollectionParents();
		}

		public FileGroupOperationType(System.Xml.XmlDocument doc) : base(doc)
		{
			this.SetCollectionParents();
		}

		public FileGroupOperationType(System.Xml.XmlNode node) : base(node) 
		{
			this.SetCollectionParents();
		}

		public FileGroupOperationType(Altova.Xml.Node node) : base(node) 
		{
			this.SetCollectionParents();
		}

		/// <summary>
		/// Covers only the GroupName and TargetDirectory attributes. The text, CDATA, comment and
		/// processing-instruction children added below are not visited.
		/// </summary>
		public override void AdjustPrefix() 
		{
			for (int i = 0; i != DomChildCount(NodeType.Attribute, "", "GroupName"); ++i)
			{
				System.Xml.XmlNode DOMGroupNameAttr = GetDomChildAt(NodeType.Attribute, "", "GroupName", i);
				InternalAdjustPrefix(DOMGroupNameAttr, false);
			}
			for (int i = 0; i != DomChildCount(NodeType.Attribute, "", "TargetDirectory"); ++i)
			{
				System.Xml.XmlNode DOMTargetDirectoryAttr = GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", i);
				InternalAdjustPrefix(DOMTargetDirectoryAttr, false);
			}
		}

		#region GroupName accessor methods
		/// <summary>
		/// Fixed bounds of one GroupName. AddGroupName and InsertGroupNameAt do not check them.
		/// </summary>
		public int GetGroupNameMinCount() 
		{
			return 1;
		}
		public int GroupNameMinCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetGroupNameMaxCount() 
		{
			return 1;
		}
		public int GroupNameMaxCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetGroupNameCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "GroupName");
		}
		public int GroupNameCount 
		{ 
			get 
			{
				 return DomChildCount(NodeType.Attribute, "", "GroupName");
			}
		}

		public bool HasGroupName() 
		{
			return HasDomChild(NodeType.Attribute, "", "GroupName");
		}

		/// <summary>
		/// Reads the indexed attribute through GetDomNodeValue and wraps it in a new SchemaString
		/// on each call.
		/// </summary>
		public SchemaString GetGroupNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "GroupName", index)));
		}

		public System.Xml.XmlNode GetStartingGroupNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "GroupName");
		}

		public System.Xml.XmlNode GetAdvancedGroupNameCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "GroupName", curNode);
		}


		/// <summary>
		/// A null cursor is rejected with XmlException. Otherwise the node's Value is read
		/// directly.
		/// </summary>
		public SchemaString GetGroupNameValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetGroupName()
		{
			return GetGroupNameAt(0);
		}

		public SchemaString GroupName 
		{
			get
			{
				return GetGroupNameAt(0);
			}
		}

		public void RemoveGroupNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "GroupName", index);
		}

		/// <summary>
		/// Removes at index 0 repeatedly, because each removal moves the next entry down to index
		/// 0.
		/// </summary>
		public void RemoveGroupName()
		{
			while (HasGroupName())
				RemoveGroupNameAt(0);
		}

		public void AddGroupName(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "GroupName", newValue.ToString());
		}

		public void InsertGroupNameAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "GroupName", index, newValue.ToString());
		}

		public void ReplaceGroupNameAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "GroupName", index, newValue.ToString());
		}

		#endregion	// GroupName accessor methods

		#region TargetDirectory accessor methods
		/// <summary>
		/// Same layout as the GroupName accessors, for the TargetDirectory attribute.
		/// </summary>
		public int GetTargetDirectoryMinCount() 
		{
			return 1;
		}
		public int TargetDirectoryMinCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetTargetDirectoryMaxCount() 
		{
			return 1;
		}
		public int TargetDirectoryMaxCount 
		{ 
			get 
			{
				 return 1;
			}
		}

		public int GetTargetDirectoryCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "TargetDirectory");
		}
		public int TargetDirectoryCount 
		{ 
			get 
			{
				 return DomChildCount(NodeType.Attribute, "", "TargetDirectory");
			}
		}

		public bool HasTargetDirectory() 
		{
			return HasDomChild(NodeType.Attribute, "", "TargetDirectory");
		}

		public SchemaString GetTargetDirectoryAt(int index)
		{
			// Like GetGroupNameAt, this reads through GetDomNodeValue, while
			// GetTargetDirectoryValueAtCursor reads Value directly from the cursor node.
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", index)));
		}

		public System.Xml.XmlNode GetStartingTargetDirectoryCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "TargetDirectory");
		}

		public System.Xml.XmlNode GetAdvancedTargetDirectoryCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "TargetDirectory", curNode);
		}


		public SchemaString GetTargetDirectoryValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetTargetDirectory()
		{
			return GetTargetDirectoryAt(0);
		}

		public SchemaString TargetDirectory 
		{
			get
			{
				return GetTargetDirectoryAt(0);
			}
		}

		public void RemoveTargetDirectoryAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "TargetDirectory", index);
		}

		public void RemoveTargetDirectory()
		{
			// Loops on HasTargetDirectory and always removes index 0, so every TargetDirectory
			// attribute is gone when it returns.
			while (HasTargetDirectory())
				RemoveTargetDirectoryAt(0);
		}

		public void AddTargetDirectory(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "TargetDirectory", newValue.ToString());
		}

		public void InsertTargetDirectoryAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
		}

		public void ReplaceTargetDirectoryAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
		}

		#endregion	// TargetDirectory accessor methods

		/// <summary>
		/// These adders target NodeType.Text, ProcessingInstruction, CData and Comment rather than
		/// Attribute, so none of them changes the counts or enumerators above.
		/// </summary>
		public void AddTextNode(SchemaString newValue)
		{
			AppendDomChild(NodeType.Text, "", "", newValue.ToString());
		}

		/// <summary>
		/// The processing instruction's name goes in the node-name argument that the attribute
		/// methods use for the attribute name. newValue supplies the instruction's data.
		/// </summary>
		public void AddProcessingInstruction(SchemaString name, SchemaString newValue)
		{
			AppendDomChild(NodeType.ProcessingInstruction, "", name.ToString(), newValue.ToString());
		}

		public void AddCDataNode(SchemaString newValue)
		{
			AppendDomChild(NodeType.CData, "", "", newValue.ToString());
		}

		public void AddComment(SchemaString newValue)
		{
			AppendDomChild(NodeType.Comment, "", "", newValue.ToString());
		}

		/// <summary>
		/// Bound to this node by SetCollectionParents in every constructor. Each foreach over them
		/// creates a fresh enumerator.
		/// </summary>
		public GroupNameCollection MyGroupNames = new GroupNameCollection();
		public TargetDirectoryCollection MyTargetDirectorys = new TargetDirectoryCollection();
		private void SetCollectionParents()
		{
			MyGroupNames.Parent = this;
			MyTargetDirectorys.Parent = this;
		}

		/// <summary>
		/// Typed GetEnumerator for foreach over SchemaString values. The explicit interface method
		/// returns the same enumerator.
		/// </summary>
		public class GroupNameCollection : System.Collections.IEnumerable
		{
			private FileGroupOperationType parent;
			public FileGroupOperationType Parent { set { parent = value; } }

			public GroupNameEnumerator GetEnumerator()
			{
				return new GroupNameEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		public class GroupNameEnumerator : System.Collections.IEnumerator
		{
			public GroupNameEnumerator(FileGroupOperationType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Starts from -1, so the first call checks index 0 against the live GroupNameCount.
			/// With one GroupName, the calls return true, then false.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return (nIndex < parent.GroupNameCount);
			}

			/// <summary>
			/// Reads through GetGroupNameAt on every access rather than keeping a copy.
			/// </summary>
			public SchemaString Current
			{
				get 
				{
					return parent.GetGroupNameAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current 
			{					
				get 
				{
					return Current;					
				}				
			}

			private int nIndex;
			private FileGroupOperationType parent;

		}


		/// <summary>
		/// Mirrors GroupNameCollection for the TargetDirectory attributes.
		/// </summary>
		public class TargetDirectoryCollection : System.Collections.IEnumerable
		{
			private FileGroupOperationType parent;
			public FileGroupOperationType Parent { set { parent = value; } }

			public TargetDirectoryEnumerator GetEnumerator()
			{
				return new TargetDirectoryEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		public class TargetDirectoryEnumerator : System.Collections.IEnumerator
		{
			public TargetDirectoryEnumerator(FileGroupOperationType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Pre-increments, then compares with TargetDirectoryCount read fresh each call, so
			/// entries added or removed mid-walk change where it stops.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return (nIndex < parent.TargetDirectoryCount);
			}

			/// <summary>
			/// Each access calls GetTargetDirectoryAt with the current index, building a new
			/// SchemaString.
			/// </summary>
			public SchemaString Current
			{
				get 
				{
					return parent.GetTargetDirectoryAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current 
			{					
				get 
				{
					return Current;					
				}				
			}

			private int nIndex;
			private FileGroupOperationType parent;

		}


	}
}
