/*
 * Typed wrappers over two XML element kinds whose data sits entirely in attributes: a rename entry
 * (Path, NewPath, Length, Hash) and an unchanged entry (Path, Length, Hash). Each attribute gets
 * the same accessor set: min/max/count queries, indexed get/insert/replace/remove, cursor walking,
 * and an enumerable collection. Reads and writes go straight through to the underlying DOM on each
 * call, so nothing is cached. The nested collection objects only work after the owning node has
 * handed them a back-reference, which every constructor does before returning.
 */
using System;
using System.IO;
using System.Xml;
using Altova;
using Altova.Xml;
using Altova.Types;

namespace ZalteTix
{
	/// <summary>
	/// Rename entry: Path and NewPath are read and written as strings, Length as a SchemaLong and
	/// Hash as a string, all as attributes with an empty namespace URI.
	/// </summary>
	public class FileRenameType : Altova.Xml.Node
	{
		// Constructors
		public FileRenameType() : base()
		{
			// Field initializers have already created the four collections by the time this body
			// runs, so they can be given their parent here; without this call their enumerators
			// would hold a null parent and MoveNext would throw NullReferenceException.
			this.SetCollectionParents();
		}

		/// <summary>
		/// Same wiring as the parameterless constructor, only the base node is built from the given
		/// document instead.
		/// </summary>
		public FileRenameType(XmlDocument doc) : base(doc)
		{
			this.SetCollectionParents();
		}

		/// <summary>
		/// Wraps an existing DOM node, so attribute values already present on it are visible
		/// through the accessors at once.
		/// </summary>
		public FileRenameType(XmlNode node) : base(node)
		{
			this.SetCollectionParents();
		}

		public FileRenameType(Altova.Xml.Node node) : base(node)
		{
			this.SetCollectionParents();
		}

		// XmlAttribute adjustments
		public override void AdjustPrefix() 
		{
			// Walks the attributes one name at a time and hands each matching DOM node to the base
			// prefix adjustment; a name that is absent has a count of 0 and its loop does nothing.
			int nCount;
		
			nCount = DomChildCount(NodeType.Attribute, "", "Path");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Path", i);
				// Every attribute here is passed false as the second argument; the other attribute
				// loops below follow the same pattern.
				InternalAdjustPrefix(domNode, false);
			}
	
			nCount = DomChildCount(NodeType.Attribute, "", "NewPath");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "NewPath", i);
				InternalAdjustPrefix(domNode, false);
			}
	
			nCount = DomChildCount(NodeType.Attribute, "", "Length");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Length", i);
				InternalAdjustPrefix(domNode, false);
			}
	
			nCount = DomChildCount(NodeType.Attribute, "", "Hash");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Hash", i);
				InternalAdjustPrefix(domNode, false);
			}
	
		}


		// Path accessor methods
		public int GetPathMinCount() 
		{
			// Fixed schema bound; nothing in this class compares it with PathCount, so an element
			// missing Path is not rejected here.
			return 1;
		}

		public int PathMinCount 
		{
			get 
			{
				return 1;
			}
		}

		/// <summary>
		/// Also a fixed bound; the Add and Insert methods do not check it before appending.
		/// </summary>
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
		/// Counted from the DOM on every call rather than stored, so it reflects any add or remove
		/// made since the last call.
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

		/// <summary>
		/// Use this before GetPath or the Path property when the attribute may be absent, since
		/// those go straight to index 0.
		/// </summary>
		public bool HasPath() 
		{
			return HasDomChild(NodeType.Attribute, "", "Path");
		}

		public SchemaString GetPathAt(int index) 
		{
			// Looks up the index-th Path attribute node, reads its text and wraps it; out-of-range
			// handling is left to GetDomChildAt.
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Path", index)));
		}

		public XmlNode GetStartingPathCursor() 
		{
			// First step of the cursor protocol: start here, read with GetPathValueAtCursor, then
			// call GetAdvancedPathCursor until it returns null.
			return this.GetDomFirstChild(NodeType.Attribute, "", "Path");
		}

		public XmlNode GetAdvancedPathCursor(XmlNode curNode) 
		{
			// Needs the node returned by the previous cursor call; it looks for the next Path
			// sibling after that node.
			return this.GetDomNextChild(NodeType.Attribute, "", "Path", curNode);
		}

		public SchemaString GetPathValueAtCursor(XmlNode curNode) 
		{
			// A null cursor means the walk has run past the last Path or none existed, so reading
			// it raises "Out of range" instead of a null dereference.
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");
			return new SchemaString(curNode.Value);
		}

		public SchemaString GetPath()
		{
			// Shorthand for the single allowed occurrence, identical to GetPathAt(0).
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

		public void RemovePath() 
		{
			// Always removes index 0 and re-checks, because each removal shifts any later
			// occurrence down to index 0; with no Path attribute the loop body never runs.
			while (HasPath())
				RemovePathAt(0);
		}

		public void AddPath(SchemaString newValue) 
		{
			// The value is stored as its ToString text; reading it back rebuilds a SchemaString
			// from that text.
			AppendDomChild(NodeType.Attribute, "", "Path", newValue.ToString());
		}

		public void InsertPathAt(SchemaString newValue, int index) 
		{
			// Inserts at the given position among existing Path attributes, whereas AddPath always
			// appends.
			InsertDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
		}

		public void ReplacePathAt(SchemaString newValue, int index) 
		{
			// Overwrites the text of the index-th occurrence in place without changing the count.
			ReplaceDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
		}

		// NewPath accessor methods
		public int GetNewPathMinCount() 
		{
			return 1;
		}

		public int NewPathMinCount 
		{
			get 
			{
				return 1;
			}
		}

		public int GetNewPathMaxCount() 
		{
			return 1;
		}

		public int NewPathMaxCount 
		{
			get 
			{
				return 1;
			}
		}

		public int GetNewPathCount() 
		{
			// Live count of NewPath attributes, used by NewPathEnumerator.MoveNext as its stop
			// condition.
			return DomChildCount(NodeType.Attribute, "", "NewPath");
		}

		public int NewPathCount 
		{
			get 
			{
				return DomChildCount(NodeType.Attribute, "", "NewPath");
			}
		}

		public bool HasNewPath() 
		{
			return HasDomChild(NodeType.Attribute, "", "NewPath");
		}

		public SchemaString GetNewPathAt(int index) 
		{
			// Same lookup as GetPathAt, but against the NewPath attribute.
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "NewPath", index)));
		}

		public XmlNode GetStartingNewPathCursor() 
		{
			return this.GetDomFirstChild(NodeType.Attribute, "", "NewPath");
		}

		public XmlNode GetAdvancedNewPathCursor(XmlNode curNode) 
		{
			return this.GetDomNextChild(NodeType.Attribute, "", "NewPath", curNode);
		}

		public SchemaString GetNewPathValueAtCursor(XmlNode curNode) 
		{
			// Same end-of-walk guard as for Path: a null cursor raises "Out of range".
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");
			return new SchemaString(curNode.Value);
		}

		public SchemaString GetNewPath()
		{
			return GetNewPathAt(0);
		}

		public SchemaString NewPath 
		{
			get 
			{
				return GetNewPathAt(0);
			}
		}

		public void RemoveNewPathAt(int index) 
		{
			RemoveDomChildAt(NodeType.Attribute, "", "NewPath", index);
		}

		public void RemoveNewPath() 
		{
			// Clears every NewPath attribute by always taking index 0, as RemovePath does.
			while (HasNewPath())
				RemoveNewPathAt(0);
		}

		public void AddNewPath(SchemaString newValue) 
		{
			AppendDomChild(NodeType.Attribute, "", "NewPath", newValue.ToString());
		}

		public void InsertNewPathAt(SchemaString newValue, int index) 
		{
			InsertDomChildAt(NodeType.Attribute, "", "NewPath", index, newValue.ToString());
		}

		public void ReplaceNewPathAt(SchemaString newValue, int index) 
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "NewPath", index, newValue.ToString());
		}

		// Length accessor methods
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

		public SchemaLong GetLengthAt(int index) 
		{
			// Length is parsed from attribute text into a SchemaLong; text that is not a valid
			// long is handled by the SchemaLong constructor, not here.
			return new SchemaLong(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Length", index)));
		}

		public XmlNode GetStartingLengthCursor() 
		{
			return this.GetDomFirstChild(NodeType.Attribute, "", "Length");
		}

		public XmlNode GetAdvancedLengthCursor(XmlNode curNode) 
		{
			return this.GetDomNextChild(NodeType.Attribute, "", "Length", curNode);
		}

		public SchemaLong GetLengthValueAtCursor(XmlNode curNode) 
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");
			// Cursor read for Length parses the node's raw Value the same way GetLengthAt does.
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

		public void AddLength(SchemaLong newValue) 
		{
			// Written back as the SchemaLong's string form, so reads and writes round-trip through
			// text.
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

		// Hash accessor methods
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
			// Hash is kept as plain text; no format or length check is made on read or write.
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Hash", index)));
		}

		public XmlNode GetStartingHashCursor() 
		{
			return this.GetDomFirstChild(NodeType.Attribute, "", "Hash");
		}

		public XmlNode GetAdvancedHashCursor(XmlNode curNode) 
		{
			return this.GetDomNextChild(NodeType.Attribute, "", "Hash", curNode);
		}

		public SchemaString GetHashValueAtCursor(XmlNode curNode) 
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

		public void RemoveHash() 
		{
			// Removes all Hash attributes one at a time from index 0 until HasHash reports none.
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

		// Construct and initialize child collections
		public PathCollection MyPaths = new PathCollection();

		/// <summary>
		/// Public and assignable; replacing it with a fresh NewPathCollection would leave that
		/// instance without a parent, since SetCollectionParents runs only in constructors.
		/// </summary>
		public NewPathCollection MyNewPaths = new NewPathCollection();

		/// <summary>
		/// Enumerates Length values through LengthEnumerator using the live LengthCount.
		/// </summary>
		public LengthCollection MyLengths = new LengthCollection();

		/// <summary>
		/// Enumerates Hash values; wired to this node by SetCollectionParents like the other three.
		/// </summary>
		public HashCollection MyHashs = new HashCollection();

		// Child collection class definitions:

		public class PathCollection: System.Collections.IEnumerable 
		{
			/// <summary>
			/// Back-reference to the owning node; set only through the Parent setter and read when
			/// an enumerator is built.
			/// </summary>
			private FileRenameType parent;

			public FileRenameType Parent
			{
				// Write-only so outside code can wire it but not read it back;
				// SetCollectionParents is the one caller shown.
				set { parent = value; }
			}
			public PathEnumerator GetEnumerator() 
			{
				// Each call starts a fresh enumerator, so several foreach loops over the same
				// collection do not share position.
				return new PathEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class PathEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileRenameType parent;
			public PathEnumerator(FileRenameType par) 
			{
				parent = par;
				// Starts one before the first item so that the first MoveNext lands on index 0.
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				// Advances first and then compares against PathCount, which is re-read each time;
				// with one Path attribute the calls return true, then false.
				nIndex++;
				return(nIndex < parent.PathCount);
			}
			public SchemaString Current 
			{
				get 
				{
					// Re-reads the attribute on every access instead of caching, so a change
					// between MoveNext and Current is seen.
					return(parent.GetPathAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					// Non-generic IEnumerator view returning the same SchemaString as the typed
					// Current, as object.
					return(Current);
				}
			}
		}

		public class NewPathCollection: System.Collections.IEnumerable 
		{
			private FileRenameType parent;

			public FileRenameType Parent
			{
				set { parent = value; }
			}
			public NewPathEnumerator GetEnumerator() 
			{
				return new NewPathEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class NewPathEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileRenameType parent;
			public NewPathEnumerator(FileRenameType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				nIndex++;
				// Stops once the index reaches the live NewPath count; with no NewPath attribute
				// the first call returns false.
				return(nIndex < parent.NewPathCount);
			}
			public SchemaString Current 
			{
				get 
				{
					// Delegates to GetNewPathAt with the current index.
					return(parent.GetNewPathAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return(Current);
				}
			}
		}

		public class LengthCollection: System.Collections.IEnumerable 
		{
			private FileRenameType parent;

			public FileRenameType Parent
			{
				set { parent = value; }
			}
			public LengthEnumerator GetEnumerator() 
			{
				return new LengthEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class LengthEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileRenameType parent;
			public LengthEnumerator(FileRenameType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				nIndex++;
				// Bounded by the live LengthCount, checked on each advance.
				return(nIndex < parent.LengthCount);
			}
			public SchemaLong Current 
			{
				get 
				{
					// Returns a freshly parsed SchemaLong each time it is read.
					return(parent.GetLengthAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return(Current);
				}
			}
		}

		public class HashCollection: System.Collections.IEnumerable 
		{
			private FileRenameType parent;

			public FileRenameType Parent
			{
				set { parent = value; }
			}
			public HashEnumerator GetEnumerator() 
			{
				// New HashEnumerator per call, positioned before the first Hash.
				return new HashEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class HashEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileRenameType parent;
			public HashEnumerator(FileRenameType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				nIndex++;
				// Hash enumeration ends when the index reaches HashCount.
				return(nIndex < parent.HashCount);
			}
			public SchemaString Current 
			{
				get 
				{
					return(parent.GetHashAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return(Current);
				}
			}
		}

		private void SetCollectionParents() 
		{
			// Hands this node to each collection so its enumerators can call back into the
			// accessors above; all four are set.
			MyPaths.Parent = this;
			MyNewPaths.Parent = this;
			MyLengths.Parent = this;
			MyHashs.Parent = this;
		}
	}

	/// <summary>
	/// Unchanged entry: same accessors as FileRenameType for Path, Length and Hash, with no
	/// NewPath; its nested collection and enumerator types are separate classes from the rename
	/// ones despite sharing names.
	/// </summary>
	public class FileUnchangedType : Altova.Xml.Node
	{
		// Constructors
		public FileUnchangedType() : base()
		{
			// Wires the three collections to this node; every constructor here does the same.
			this.SetCollectionParents();
		}

		public FileUnchangedType(XmlDocument doc) : base(doc)
		{
			this.SetCollectionParents();
		}

		public FileUnchangedType(XmlNode node) : base(node)
		{
			this.SetCollectionParents();
		}

		public FileUnchangedType(Altova.Xml.Node node) : base(node)
		{
			this.SetCollectionParents();
		}

		// XmlAttribute adjustments
		public override void AdjustPrefix() 
		{
			// Same prefix pass as the rename type, over three attribute names instead of four.
			int nCount;
		
			nCount = DomChildCount(NodeType.Attribute, "", "Path");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Path", i);
				InternalAdjustPrefix(domNode, false);
			}
	
			nCount = DomChildCount(NodeType.Attribute, "", "Length");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Length", i);
				InternalAdjustPrefix(domNode, false);
			}
	
			nCount = DomChildCount(NodeType.Attribute, "", "Hash");
			for(int i = 0; i < nCount; i++) 
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Hash", i);
				InternalAdjustPrefix(domNode, false);
			}
	
		}


		// Path accessor methods
		public int GetPathMinCount() 
		{
			// Fixed lower bound of 1, informational only; no method here enforces it.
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

		public int GetPathCount() 
		{
			// Counted live from the DOM on each call.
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

		public SchemaString GetPathAt(int index) 
		{
			// Reads the index-th Path attribute's text into a SchemaString.
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Path", index)));
		}

		public XmlNode GetStartingPathCursor() 
		{
			return this.GetDomFirstChild(NodeType.Attribute, "", "Path");
		}

		public XmlNode GetAdvancedPathCursor(XmlNode curNode) 
		{
			return this.GetDomNextChild(NodeType.Attribute, "", "Path", curNode);
		}

		public SchemaString GetPathValueAtCursor(XmlNode curNode) 
		{
			// Guards the cursor read; a null cursor raises "Out of range".
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");
			return new SchemaString(curNode.Value);
		}

		public SchemaString GetPath()
		{
			// Same as GetPathAt(0); check HasPath first when the attribute may be missing.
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

		public void RemovePath() 
		{
			// Empties all Path attributes by repeatedly removing index 0.
			while (HasPath())
				RemovePathAt(0);
		}

		public void AddPath(SchemaString newValue) 
		{
			// Appends a Path attribute holding the value's string form.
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

		// Length accessor methods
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

		public SchemaLong GetLengthAt(int index) 
		{
			// Parses the Length attribute text into a SchemaLong.
			return new SchemaLong(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Length", index)));
		}

		public XmlNode GetStartingLengthCursor() 
		{
			return this.GetDomFirstChild(NodeType.Attribute, "", "Length");
		}

		public XmlNode GetAdvancedLengthCursor(XmlNode curNode) 
		{
			return this.GetDomNextChild(NodeType.Attribute, "", "Length", curNode);
		}

		public SchemaLong GetLengthValueAtCursor(XmlNode curNode) 
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");
			// Cursor read of Length, parsed the same way as GetLengthAt.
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

		public void AddLength(SchemaLong newValue) 
		{
			// Stores the long as text through ToString.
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

		// Hash accessor methods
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
			// Hash text wrapped as a SchemaString without validation.
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Hash", index)));
		}

		public XmlNode GetStartingHashCursor() 
		{
			return this.GetDomFirstChild(NodeType.Attribute, "", "Hash");
		}

		public XmlNode GetAdvancedHashCursor(XmlNode curNode) 
		{
			return this.GetDomNextChild(NodeType.Attribute, "", "Hash", curNode);
		}

		public SchemaString GetHashValueAtCursor(XmlNode curNode) 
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

		public void RemoveHash() 
		{
			// Removes every Hash attribute, always from index 0.
			while (HasHash())
				RemoveHashAt(0);
		}

		public void AddHash(SchemaString newValue) 
		{
			// Appends a Hash attribute; the Add methods do not check the max count of 1.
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

		// Construct and initialize child collections
		public PathCollection MyPaths = new PathCollection();

		/// <summary>
		/// Only iterates correctly once SetCollectionParents has set its parent.
		/// </summary>
		public LengthCollection MyLengths = new LengthCollection();

		public HashCollection MyHashs = new HashCollection();

		// Child collection class definitions:

		public class PathCollection: System.Collections.IEnumerable 
		{
			/// <summary>
			/// Owning node; needed before any enumerator is created.
			/// </summary>
			private FileUnchangedType parent;

			public FileUnchangedType Parent
			{
				set { parent = value; }
			}
			public PathEnumerator GetEnumerator() 
			{
				// Returns a new enumerator each time, independent of earlier ones.
				return new PathEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class PathEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileUnchangedType parent;
			public PathEnumerator(FileUnchangedType par) 
			{
				parent = par;
				// Index -1 means before the first item; Reset returns here.
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				nIndex++;
				// Recomputes PathCount on every step, so removal during a walk shortens it.
				return(nIndex < parent.PathCount);
			}
			public SchemaString Current 
			{
				get 
				{
					// Current reads through to GetPathAt at the present index.
					return(parent.GetPathAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return(Current);
				}
			}
		}

		public class LengthCollection: System.Collections.IEnumerable 
		{
			private FileUnchangedType parent;

			public FileUnchangedType Parent
			{
				set { parent = value; }
			}
			public LengthEnumerator GetEnumerator() 
			{
				return new LengthEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class LengthEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileUnchangedType parent;
			public LengthEnumerator(FileUnchangedType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.LengthCount);
			}
			public SchemaLong Current 
			{
				get 
				{
					// Parses the Length attribute at the present index on every access.
					return(parent.GetLengthAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return(Current);
				}
			}
		}

		public class HashCollection: System.Collections.IEnumerable 
		{
			private FileUnchangedType parent;

			public FileUnchangedType Parent
			{
				set { parent = value; }
			}
			public HashEnumerator GetEnumerator() 
			{
				// Fresh Hash enumerator per foreach.
				return new HashEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

		}

		public class HashEnumerator: System.Collections.IEnumerator 
		{
			private int nIndex;
			private FileUnchangedType parent;
			public HashEnumerator(FileUnchangedType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			public bool MoveNext() 
			{
				nIndex++;
				// Advance then compare with the live HashCount.
				return(nIndex < parent.HashCount);
			}
			public SchemaString Current 
			{
				get 
				{
					// Current Hash value read straight from the DOM.
					return(parent.GetHashAt(nIndex));
				}
			}
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return(Current);
				}
			}
		}

		private void SetCollectionParents() 
		{
			// Sets the parent on all three collections; a constructor that skipped this would
			// leave them unusable.
			MyPaths.Parent = this;
			MyLengths.Parent = this;
			MyHashs.Parent = this;
		}
	}
}
