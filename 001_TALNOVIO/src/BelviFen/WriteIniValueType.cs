/*
 * Wraps one XML element and exposes its four attributes (Filename, Section, Key and ValueToWrite)
 * as SchemaString values, with the same set of members repeated for each name. Each accessor reads
 * or changes the underlying DOM directly through the Altova.Xml.Node base methods and caches
 * nothing, so every read sees the current document. Values can be read three ways: by index, by an
 * XmlNode cursor that is started and then advanced, or by foreach over the public collection
 * fields. Each collection reaches the element through a parent reference that every constructor
 * sets, so enumeration works only on collections that got their parent that way.
 */
using System;
using System.Xml;

namespace BelviFen
{

public class WriteIniValueType : Altova.Xml.Node
{
	/// <summary>
	/// Every constructor ends with SetCollectionParents, so the four collection fields point back
	/// at this instance whatever source the node was built from.
	/// </summary>
	public WriteIniValueType() : base()
	{
		SetCollectionParents();
	}

	public WriteIniValueType(XmlDocument doc) : base(doc)
	{
		SetCollectionParents();
	}

	public WriteIniValueType(XmlNode node) : base(node)
	{
		SetCollectionParents();
	}
	
	public WriteIniValueType(Altova.Xml.Node node) : base(node)
	{
		SetCollectionParents();
	}
	
	/// <summary>
	/// Runs InternalAdjustPrefix on every node matching each of the four attribute names in turn,
	/// always passing false; the names are looked up with an empty namespace.
	/// </summary>
	public override void AdjustPrefix()
	{
		int nCount;
		
		// The count is taken once before the loop, so the loop runs exactly that many times and
		// indexes 0 to nCount-1.
		nCount = DomChildCount(NodeType.Attribute, "", "Filename");
		for (int i = 0; i < nCount; i++)
		{
			XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Filename", i);
			InternalAdjustPrefix(DOMNode, false);
		}

		nCount = DomChildCount(NodeType.Attribute, "", "Section");
		for (int i = 0; i < nCount; i++)
		{
			XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Section", i);
			InternalAdjustPrefix(DOMNode, false);
		}

		nCount = DomChildCount(NodeType.Attribute, "", "Key");
		for (int i = 0; i < nCount; i++)
		{
			XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Key", i);
			InternalAdjustPrefix(DOMNode, false);
		}

		nCount = DomChildCount(NodeType.Attribute, "", "ValueToWrite");
		for (int i = 0; i < nCount; i++)
		{
			XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", i);
			InternalAdjustPrefix(DOMNode, false);
		}

	}

	// 
	// Filename accessor methods
	//
	public int GetFilenameMinCount()
	{
		// Declared bounds only: with min and max both 1, one occurrence is expected, but the Add
		// and Insert methods below never check these numbers.
		return 1;
	}

	public int FilenameMinCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetFilenameMaxCount()
	{
		return 1;
	}

	public int FilenameMaxCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetFilenameCount()
	{
		// Counts live DOM attributes named "Filename" with an empty namespace, so the result
		// changes as soon as attributes are added or removed.
		return DomChildCount(NodeType.Attribute, "", "Filename");
	}
	
	public int FilenameCount
	{
		get
		{
			return DomChildCount(NodeType.Attribute, "", "Filename");
		}
	}
	
	public bool HasFilename()
	{
		return HasDomChild(NodeType.Attribute, "", "Filename");
	}
	
	public Altova.Types.SchemaString GetFilenameAt(int index)
	{
		// Converts the raw text of the attribute found at index into a SchemaString; this file
		// does not check index, so what happens when it is out of range depends on GetDomChildAt.
		return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Filename", index)));
	}

	/// <summary>
	/// Starts a cursor walk; keep passing the returned node to GetAdvancedFilenameCursor and read
	/// each one with GetFilenameValueAtCursor.
	/// </summary>
	public XmlNode GetStartingFilenameCursor()
	{
		return GetDomFirstChild(NodeType.Attribute, "", "Filename" );
	}

	public XmlNode GetAdvancedFilenameCursor(XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Attribute, "", "Filename", curNode );
	}

	public Altova.Types.SchemaString GetFilenameValueAtCursor(XmlNode curNode)
	{
		// A null cursor is how a finished walk shows up, so reading one throws "Out of range"
		// rather than returning an empty value.
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");

		// Reads curNode.Value directly, unlike GetFilenameAt, which goes through GetDomNodeValue.
		return new Altova.Types.SchemaString(curNode.Value);
	}
		
	public Altova.Types.SchemaString GetFilename()
	{
		// Shortcut for index 0, the single occurrence the bounds above expect.
		return GetFilenameAt(0);
	}
	
	public Altova.Types.SchemaString Filename
	{
		get
		{
			return GetFilenameAt(0);
		}
	}
	
	
	public void RemoveFilenameAt(int index)
	{
		RemoveDomChildAt(NodeType.Attribute, "", "Filename", index);
	}

	public void RemoveFilename()
	{
		// Removes index 0 again and again until HasFilename is false, so it clears every match;
		// with no matches the loop body never runs.
		while (HasFilename())
			RemoveFilenameAt(0);
	}
	
	
	public void AddFilename(Altova.Types.SchemaString newValue)
	{
		// Stores the value's ToString text; the new attribute is appended with no check against
		// the existing count.
		AppendDomChild(NodeType.Attribute, "", "Filename", newValue.ToString());
	}

	public void InsertFilenameAt(Altova.Types.SchemaString newValue, int index)
	{
		// Same as AddFilename but inserts at index, which is passed straight through to
		// InsertDomChildAt.
		InsertDomChildAt(NodeType.Attribute, "", "Filename", index, newValue.ToString());
	}
	
	public void ReplaceFilenameAt(Altova.Types.SchemaString newValue, int index)
	{
		// Overwrites the value at index; the count stays unchanged.
		ReplaceDomChildAt(NodeType.Attribute, "", "Filename", index, newValue.ToString());
	}
	// 
	// Section accessor methods
	//
	public int GetSectionMinCount()
	{
		return 1;
	}

	public int SectionMinCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetSectionMaxCount()
	{
		return 1;
	}

	public int SectionMaxCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetSectionCount()
	{
		return DomChildCount(NodeType.Attribute, "", "Section");
	}
	
	public int SectionCount
	{
		get
		{
			return DomChildCount(NodeType.Attribute, "", "Section");
		}
	}
	
	/// <summary>
	/// The Section members mirror the Filename ones, differing only in the attribute name passed to
	/// the DOM helpers.
	/// </summary>
	public bool HasSection()
	{
		return HasDomChild(NodeType.Attribute, "", "Section");
	}
	
	public Altova.Types.SchemaString GetSectionAt(int index)
	{
		return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Section", index)));
	}

	public XmlNode GetStartingSectionCursor()
	{
		return GetDomFirstChild(NodeType.Attribute, "", "Section" );
	}

	public XmlNode GetAdvancedSectionCursor(XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Attribute, "", "Section", curNode );
	}

	public Altova.Types.SchemaString GetSectionValueAtCursor(XmlNode curNode)
	{
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");

		return new Altova.Types.SchemaString(curNode.Value);
	}
		
	public Altova.Types.SchemaString GetSection()
	{
		return GetSectionAt(0);
	}
	
	public Altova.Types.SchemaString Section
	{
		get
		{
			return GetSectionAt(0);
		}
	}
	
	
	public void RemoveSectionAt(int index)
	{
		RemoveDomChildAt(NodeType.Attribute, "", "Section", index);
	}

	public void RemoveSection()
	{
		// Clears all Section attributes by deleting index 0 until none remain.
		while (HasSection())
			RemoveSectionAt(0);
	}
	
	
	public void AddSection(Altova.Types.SchemaString newValue)
	{
		// Appends the ToString text of newValue as a Section attribute.
		AppendDomChild(NodeType.Attribute, "", "Section", newValue.ToString());
	}

	public void InsertSectionAt(Altova.Types.SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "Section", index, newValue.ToString());
	}
	
	public void ReplaceSectionAt(Altova.Types.SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "Section", index, newValue.ToString());
	}
	// 
	// Key accessor methods
	//
	public int GetKeyMinCount()
	{
		return 1;
	}

	public int KeyMinCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetKeyMaxCount()
	{
		return 1;
	}

	public int KeyMaxCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetKeyCount()
	{
		return DomChildCount(NodeType.Attribute, "", "Key");
	}
	
	public int KeyCount
	{
		get
		{
			return DomChildCount(NodeType.Attribute, "", "Key");
		}
	}
	
	public bool HasKey()
	{
		return HasDomChild(NodeType.Attribute, "", "Key");
	}
	
	public Altova.Types.SchemaString GetKeyAt(int index)
	{
		// Indexed read of a Key attribute; GetKey and the Key property both call this with index
		// 0.
		return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Key", index)));
	}

	public XmlNode GetStartingKeyCursor()
	{
		return GetDomFirstChild(NodeType.Attribute, "", "Key" );
	}

	public XmlNode GetAdvancedKeyCursor(XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Attribute, "", "Key", curNode );
	}

	public Altova.Types.SchemaString GetKeyValueAtCursor(XmlNode curNode)
	{
		// Throws on a null cursor, which is what the advance call yields after the last Key node.
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");

		return new Altova.Types.SchemaString(curNode.Value);
	}
		
	public Altova.Types.SchemaString GetKey()
	{
		return GetKeyAt(0);
	}
	
	public Altova.Types.SchemaString Key
	{
		get
		{
			return GetKeyAt(0);
		}
	}
	
	
	public void RemoveKeyAt(int index)
	{
		RemoveDomChildAt(NodeType.Attribute, "", "Key", index);
	}

	public void RemoveKey()
	{
		// Deletes index 0 repeatedly, so every Key attribute goes, not just the first.
		while (HasKey())
			RemoveKeyAt(0);
	}
	
	
	public void AddKey(Altova.Types.SchemaString newValue)
	{
		// Appends without looking at KeyMaxCount.
		AppendDomChild(NodeType.Attribute, "", "Key", newValue.ToString());
	}

	public void InsertKeyAt(Altova.Types.SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "Key", index, newValue.ToString());
	}
	
	public void ReplaceKeyAt(Altova.Types.SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "Key", index, newValue.ToString());
	}
	// 
	// ValueToWrite accessor methods
	//
	public int GetValueToWriteMinCount()
	{
		return 1;
	}

	public int ValueToWriteMinCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetValueToWriteMaxCount()
	{
		return 1;
	}

	public int ValueToWriteMaxCount
	{
		get
		{
			return 1;
		}
	}
	
	public int GetValueToWriteCount()
	{
		return DomChildCount(NodeType.Attribute, "", "ValueToWrite");
	}
	
	public int ValueToWriteCount
	{
		get
		{
			return DomChildCount(NodeType.Attribute, "", "ValueToWrite");
		}
	}
	
	public bool HasValueToWrite()
	{
		return HasDomChild(NodeType.Attribute, "", "ValueToWrite");
	}
	
	public Altova.Types.SchemaString GetValueToWriteAt(int index)
	{
		// Wraps the text of the ValueToWrite attribute at index in a SchemaString.
		return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", index)));
	}

	public XmlNode GetStartingValueToWriteCursor()
	{
		return GetDomFirstChild(NodeType.Attribute, "", "ValueToWrite" );
	}

	public XmlNode GetAdvancedValueToWriteCursor(XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Attribute, "", "ValueToWrite", curNode );
	}

	public Altova.Types.SchemaString GetValueToWriteValueAtCursor(XmlNode curNode)
	{
		// A null cursor signals the end of a ValueToWrite walk and is rejected here with "Out of
		// range".
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");

		return new Altova.Types.SchemaString(curNode.Value);
	}
		
	public Altova.Types.SchemaString GetValueToWrite()
	{
		return GetValueToWriteAt(0);
	}
	
	public Altova.Types.SchemaString ValueToWrite
	{
		get
		{
			return GetValueToWriteAt(0);
		}
	}
	
	
	public void RemoveValueToWriteAt(int index)
	{
		RemoveDomChildAt(NodeType.Attribute, "", "ValueToWrite", index);
	}

	public void RemoveValueToWrite()
	{
		// Loops on HasValueToWrite, so after it returns ValueToWriteCount is 0.
		while (HasValueToWrite())
			RemoveValueToWriteAt(0);
	}
	
	
	public void AddValueToWrite(Altova.Types.SchemaString newValue)
	{
		// Writes newValue.ToString() as a new ValueToWrite attribute.
		AppendDomChild(NodeType.Attribute, "", "ValueToWrite", newValue.ToString());
	}

	public void InsertValueToWriteAt(Altova.Types.SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString());
	}
	
	public void ReplaceValueToWriteAt(Altova.Types.SchemaString newValue, int index)
	{
		// Index-based overwrite; the count stays unchanged.
		ReplaceDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString());
	}
	
	private void SetCollectionParents()
	{
		// The collection fields are initialised before any constructor body runs, so they already
		// exist here and only need their parent set.
		MyFilenames.Parent = this;
		MySections.Parent = this;
		MyKeys.Parent = this;
		MyValueToWrites.Parent = this;
	}

	/// <summary>
	/// Public and writable; a collection put here later has no parent until its Parent setter is
	/// called.
	/// </summary>
	public FilenameCollection MyFilenames = new FilenameCollection();
	public SectionCollection MySections = new SectionCollection();
	public KeyCollection MyKeys = new KeyCollection();
	public ValueToWriteCollection MyValueToWrites = new ValueToWriteCollection();
	
	/// <summary>
	/// Holds only the parent reference; each GetEnumerator call gives a fresh enumerator over the
	/// parent's live Filename attributes.
	/// </summary>
	public class FilenameCollection : System.Collections.IEnumerable
	{
		private WriteIniValueType parent;
			
		public WriteIniValueType Parent
		{
			set
			{
				parent = value;
			}
		}
		
		public FilenameEnumerator GetEnumerator()
		{
			return new FilenameEnumerator(parent);
		}
		
		/// <summary>
		/// Explicit IEnumerable implementation that forwards to the typed GetEnumerator, so
		/// non-generic callers get the same enumerator.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
	
	public class FilenameEnumerator : System.Collections.IEnumerator
	{
		private int nIndex;
		private WriteIniValueType parent;
				
		public FilenameEnumerator(WriteIniValueType par)
		{
			parent = par;
			// Starting at -1 means the first MoveNext moves to index 0; Current is meaningful only
			// after MoveNext has returned true.
			nIndex = -1;
		}
		
		public void Reset()
		{
			nIndex = -1;
		}
		
		public bool MoveNext()
		{
			nIndex++;
			// Compares against the live count on each call. For example, with one Filename
			// attribute the first call gives index 0 < 1, true, and the second gives 1 < 1, false.
			return(nIndex < parent.FilenameCount);
		}
		
		public Altova.Types.SchemaString Current
		{
			get
			{
				// Reads through parent.GetFilenameAt, so the value reflects the DOM at the time
				// Current is read, not when MoveNext ran.
				return(parent.GetFilenameAt(nIndex));
			}
		}

		/// <summary>
		/// The untyped Current required by IEnumerator returns the same SchemaString as the typed
		/// one.
		/// </summary>
		object System.Collections.IEnumerator.Current
		{
			get
			{
				return(Current);
			}
		}
	}

	/// <summary>
	/// Same pattern as FilenameCollection, over Section attributes.
	/// </summary>
	public class SectionCollection : System.Collections.IEnumerable
	{
		private WriteIniValueType parent;
			
		public WriteIniValueType Parent
		{
			set
			{
				parent = value;
			}
		}
		
		public SectionEnumerator GetEnumerator()
		{
			return new SectionEnumerator(parent);
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
	
	public class SectionEnumerator : System.Collections.IEnumerator
	{
		private int nIndex;
		private WriteIniValueType parent;
				
		public SectionEnumerator(WriteIniValueType par)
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
			// Stops once nIndex reaches SectionCount; removing attributes during a walk shrinks
			// that count at the next step.
			return(nIndex < parent.SectionCount);
		}
		
		public Altova.Types.SchemaString Current
		{
			get
			{
				return(parent.GetSectionAt(nIndex));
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

	/// <summary>
	/// Enumerable view of the Key attributes; it depends on the parent set by SetCollectionParents.
	/// </summary>
	public class KeyCollection : System.Collections.IEnumerable
	{
		private WriteIniValueType parent;
			
		public WriteIniValueType Parent
		{
			set
			{
				parent = value;
			}
		}
		
		public KeyEnumerator GetEnumerator()
		{
			return new KeyEnumerator(parent);
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
	
	public class KeyEnumerator : System.Collections.IEnumerator
	{
		private int nIndex;
		private WriteIniValueType parent;
				
		public KeyEnumerator(WriteIniValueType par)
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
			// With no Key attributes the first call compares 0 < 0 and returns false, so foreach
			// does nothing.
			return(nIndex < parent.KeyCount);
		}
		
		public Altova.Types.SchemaString Current
		{
			get
			{
				return(parent.GetKeyAt(nIndex));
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

	/// <summary>
	/// Enumerable view of the ValueToWrite attributes through the shared parent reference.
	/// </summary>
	public class ValueToWriteCollection : System.Collections.IEnumerable
	{
		private WriteIniValueType parent;
			
		public WriteIniValueType Parent
		{
			set
			{
				parent = value;
			}
		}
		
		public ValueToWriteEnumerator GetEnumerator()
		{
			return new ValueToWriteEnumerator(parent);
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
	
	public class ValueToWriteEnumerator : System.Collections.IEnumerator
	{
		private int nIndex;
		private WriteIniValueType parent;
				
		public ValueToWriteEnumerator(WriteIniValueType par)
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
			// Re-reads ValueToWriteCount on every step rather than caching it.
			return(nIndex < parent.ValueToWriteCount);
		}
		
		public Altova.Types.SchemaString Current
		{
			get
			{
				// Delegates to GetValueToWriteAt with the current index.
				return(parent.GetValueToWriteAt(nIndex));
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
}
}
