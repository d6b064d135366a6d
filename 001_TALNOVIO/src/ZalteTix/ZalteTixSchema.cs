/*
 * Gives typed access to XML elements that are held in a DOM: PrePatchType reads and edits five
 * kinds of child elements (CopyFile, DeleteFile, Run, ExtractFile and ExtractAll), and
 * PropertyType does the same for a "name" attribute. None of the accessors keep data of their own.
 * Each call goes through the Altova.Xml.Node base helpers to the live DOM and finds children by
 * local name with an empty namespace string. Each child kind has a nested collection and
 * enumerator pair, kept in a public field. Every constructor points that field at its owning
 * wrapper, so a foreach walks the children that exist at that moment by index. AdjustPrefix goes
 * down through the typed children, so a call on the top wrapper reaches the whole subtree.
 */
namespace ZalteTix{

/// <summary>
/// Wraps one element node. Every member below reads or changes that node's DOM children directly
/// instead of a cached copy, so edits made through other wrappers of the same node show up here
/// too.
/// </summary>
public class PrePatchType : Altova.Xml.Node
{
	/// <summary>
	/// These collection fields hold only a back reference to this wrapper, set in
	/// SetCollectionParents. They are views over the current DOM children, not lists of stored
	/// items.
	/// </summary>
	public CopyFileCollection MyCopyFiles = new CopyFileCollection();
	public DeleteFileCollection MyDeleteFiles = new DeleteFileCollection();
	public RunCollection MyRuns = new RunCollection();
	public ExtractFileCollection MyExtractFiles = new ExtractFileCollection();
	public ExtractAllCollection MyExtractAlls = new ExtractAllCollection();


	/// <summary>
	/// All four constructors end with SetCollectionParents. A new constructor that skipped it would
	/// leave each collection's parent null, and the first MoveNext of a foreach would then throw a
	/// NullReferenceException when it reads the count.
	/// </summary>
	public PrePatchType() : base()
	{
		SetCollectionParents();
	}
	public PrePatchType(System.Xml.XmlDocument doc) : base(doc)
	{
		SetCollectionParents();
	}
	public PrePatchType(System.Xml.XmlNode node) : base(node)
	{
		SetCollectionParents();
	}
	public PrePatchType(Altova.Xml.Node node) : base(node)
	{
		SetCollectionParents();
	}
	/// <summary>
	/// Handles the child kinds one after another in a fixed order. Each child node goes first to
	/// InternalAdjustPrefix with true, then into a typed wrapper whose own AdjustPrefix handles
	/// that child's descendants. The loop bound is re-read on each pass.
	/// </summary>
	public override void AdjustPrefix()
	{
		for (int nCount = 0; nCount < DomChildCount(NodeType.Element, "", "CopyFile"); ++nCount)
		{
			System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Element, "", "CopyFile", nCount);
			InternalAdjustPrefix(DOMNode, true);
			// The temporary wrapper exists only to reach CopyFileType's AdjustPrefix. It is
			// dropped after the call.
			CopyFileType tmpCopyFile = new CopyFileType(DOMNode);
			tmpCopyFile.AdjustPrefix();
		}
		for (int nCount = 0; nCount < DomChildCount(NodeType.Element, "", "DeleteFile"); ++nCount)
		{
			System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Element, "", "DeleteFile", nCount);
			InternalAdjustPrefix(DOMNode, true);
			DeleteFileType tmpDeleteFile = new DeleteFileType(DOMNode);
			tmpDeleteFile.AdjustPrefix();
		}
		for (int nCount = 0; nCount < DomChildCount(NodeType.Element, "", "Run"); ++nCount)
		{
			System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Element, "", "Run", nCount);
			InternalAdjustPrefix(DOMNode, true);
			RunType tmpRun = new RunType(DOMNode);
			tmpRun.AdjustPrefix();
		}
		for (int nCount = 0; nCount < DomChildCount(NodeType.Element, "", "ExtractFile"); ++nCount)
		{
			System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Element, "", "ExtractFile", nCount);
			InternalAdjustPrefix(DOMNode, true);
			ExtractFileType tmpExtractFile = new ExtractFileType(DOMNode);
			tmpExtractFile.AdjustPrefix();
		}
		for (int nCount = 0; nCount < DomChildCount(NodeType.Element, "", "ExtractAll"); ++nCount)
		{
			System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Element, "", "ExtractAll", nCount);
			InternalAdjustPrefix(DOMNode, true);
			ExtractAllType tmpExtractAll = new ExtractAllType(DOMNode);
			tmpExtractAll.AdjustPrefix();
		}
	}

	// methods for local element CopyFile (CopyFileType)
	public int GetCopyFileMinCount()
	{
		// The minimum and maximum of 1 are fixed constants and are only reported. Add and Insert
		// below never check them, so GetCopyFileCount can return 0, or 2 after two AddCopyFile
		// calls.
		return 1;
	}
	public int CopyFileMinCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetCopyFileMaxCount()
	{
		return 1;
	}
	public int CopyFileMaxCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetCopyFileCount()
	{
		// Counts the matching DOM children again on every call, so the value follows any removal
		// or insertion made since the last call.
		return DomChildCount(NodeType.Element, "", "CopyFile");
	}
	public int CopyFileCount
	{
		get
		{
			return DomChildCount(NodeType.Element, "", "CopyFile");
		}
	} 
	public bool HasCopyFile()
	{
		return HasDomChild(NodeType.Element, "", "CopyFile");
	}
	public CopyFileType GetCopyFileAt(int index)
	{
		// Builds a new CopyFileType object around the index-th CopyFile child on each call. What
		// happens for an index past the end is decided by GetDomChildAt.
		return new CopyFileType(GetDomChildAt(NodeType.Element, "", "CopyFile", index));
	}
	/// <summary>
	/// To walk by cursor, start with this node and pass it back to GetAdvancedCopyFileCursor to
	/// step. Read each position with GetCopyFileValueAtCursor, which rejects a null cursor.
	/// </summary>
	public System.Xml.XmlNode GetStartingCopyFileCursor()
	{
		return GetDomFirstChild(NodeType.Element, "", "CopyFile" );
	}
	public System.Xml.XmlNode GetAdvancedCopyFileCursor(System.Xml.XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Element, "", "CopyFile" , curNode);
	}
	public CopyFileType GetCopyFileValueAtCursor(System.Xml.XmlNode curNode)
	{
		// A null cursor ends here with "Out of range" instead of wrapping a null node.
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");
		return new CopyFileType(curNode);
	}
	public CopyFileType GetCopyFile()
	{
		// The single-value form always means index 0. When there is no CopyFile child, the outcome
		// is whatever GetCopyFileAt(0) does.
		return GetCopyFileAt(0);
	}
	public CopyFileType CopyFile
	{
		get
		{
			return GetCopyFileAt(0);
		}
	} 
	public void RemoveCopyFileAt(int index)
	{
		RemoveDomChildAt(NodeType.Element, "", "CopyFile", index);
	}
	public void RemoveCopyFile()
	{
		// Always removes index 0, because each removal shifts the remaining CopyFile children down
		// by one. With no CopyFile child the loop body never runs.
		while (HasCopyFile())
			RemoveCopyFileAt(0);
	}
	public void AddCopyFile(CopyFileType newValue)
	{
		// Appends after any existing CopyFile children and never replaces one. To set a single
		// value, call RemoveCopyFile first.
		AppendDomElement("", "CopyFile", newValue);
	}
	public void InsertCopyFileAt(CopyFileType newValue, int index)
	{
		// The index counts only CopyFile children, not all child nodes of the element.
		InsertDomElementAt("", "CopyFile", index, newValue);
	}
	public void ReplaceCopyFileAt(CopyFileType newValue, int index)
	{
		// Exchanges the index-th CopyFile child for newValue, leaving the count unchanged.
		ReplaceDomElementAt("", "CopyFile", index, newValue);
	}

	// methods for local element DeleteFile (DeleteFileType)
	public int GetDeleteFileMinCount()
	{
		// Fixed at 1, just like CopyFile's bounds, and likewise not checked by AddDeleteFile or
		// InsertDeleteFileAt.
		return 1;
	}
	public int DeleteFileMinCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetDeleteFileMaxCount()
	{
		return 1;
	}
	public int DeleteFileMaxCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetDeleteFileCount()
	{
		// A live count of DeleteFile children. DeleteFileEnumerator re-reads it on every MoveNext.
		return DomChildCount(NodeType.Element, "", "DeleteFile");
	}
	public int DeleteFileCount
	{
		get
		{
			return DomChildCount(NodeType.Element, "", "DeleteFile");
		}
	} 
	public bool HasDeleteFile()
	{
		return HasDomChild(NodeType.Element, "", "DeleteFile");
	}
	public DeleteFileType GetDeleteFileAt(int index)
	{
		return new DeleteFileType(GetDomChildAt(NodeType.Element, "", "DeleteFile", index));
	}
	public System.Xml.XmlNode GetStartingDeleteFileCursor()
	{
		return GetDomFirstChild(NodeType.Element, "", "DeleteFile" );
	}
	public System.Xml.XmlNode GetAdvancedDeleteFileCursor(System.Xml.XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Element, "", "DeleteFile" , curNode);
	}
	public DeleteFileType GetDeleteFileValueAtCursor(System.Xml.XmlNode curNode)
	{
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");
		return new DeleteFileType(curNode);
	}
	public DeleteFileType GetDeleteFile()
	{
		return GetDeleteFileAt(0);
	}
	public DeleteFileType DeleteFile
	{
		get
		{
			return GetDeleteFileAt(0);
		}
	} 
	public void RemoveDeleteFileAt(int index)
	{
		RemoveDomChildAt(NodeType.Element, "", "DeleteFile", index);
	}
	public void RemoveDeleteFile()
	{
		// Removing index 0 over and over clears every DeleteFile child, whatever the count was.
		while (HasDeleteFile())
			RemoveDeleteFileAt(0);
	}
	public void AddDeleteFile(DeleteFileType newValue)
	{
		// Appends, so an element that already has one DeleteFile ends up with two.
		AppendDomElement("", "DeleteFile", newValue);
	}
	public void InsertDeleteFileAt(DeleteFileType newValue, int index)
	{
		InsertDomElementAt("", "DeleteFile", index, newValue);
	}
	public void ReplaceDeleteFileAt(DeleteFileType newValue, int index)
	{
		ReplaceDomElementAt("", "DeleteFile", index, newValue);
	}

	// methods for local element Run (RunType)
	public int GetRunMinCount()
	{
		// Bounds of 1 that are reported only. Run children are not limited by AddRun.
		return 1;
	}
	public int RunMinCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetRunMaxCount()
	{
		return 1;
	}
	public int RunMaxCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetRunCount()
	{
		// Recounted on each call. RunEnumerator reads this value on every step.
		return DomChildCount(NodeType.Element, "", "Run");
	}
	public int RunCount
	{
		get
		{
			return DomChildCount(NodeType.Element, "", "Run");
		}
	} 
	public bool HasRun()
	{
		return HasDomChild(NodeType.Element, "", "Run");
	}
	public RunType GetRunAt(int index)
	{
		return new RunType(GetDomChildAt(NodeType.Element, "", "Run", index));
	}
	public System.Xml.XmlNode GetStartingRunCursor()
	{
		return GetDomFirstChild(NodeType.Element, "", "Run" );
	}
	public System.Xml.XmlNode GetAdvancedRunCursor(System.Xml.XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Element, "", "Run" , curNode);
	}
	public RunType GetRunValueAtCursor(System.Xml.XmlNode curNode)
	{
		// Guards a null cursor, for example one read past the last Run child.
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");
		return new RunType(curNode);
	}
	public RunType GetRun()
	{
		// Index 0 only. Later Run children are reachable only through GetRunAt, the cursor methods
		// or MyRuns.
		return GetRunAt(0);
	}
	public RunType Run
	{
		get
		{
			return GetRunAt(0);
		}
	} 
	public void RemoveRunAt(int index)
	{
		RemoveDomChildAt(NodeType.Element, "", "Run", index);
	}
	public void RemoveRun()
	{
		// Clears all Run children by removing the first one until HasRun is false.
		while (HasRun())
			RemoveRunAt(0);
	}
	public void AddRun(RunType newValue)
	{
		// Appends a new Run element built from newValue after any existing ones.
		AppendDomElement("", "Run", newValue);
	}
	public void InsertRunAt(RunType newValue, int index)
	{
		InsertDomElementAt("", "Run", index, newValue);
	}
	public void ReplaceRunAt(RunType newValue, int index)
	{
		ReplaceDomElementAt("", "Run", index, newValue);
	}

	// methods for local element ExtractFile (ExtractFileType)
	public int GetExtractFileMinCount()
	{
		// Reported bounds of 1. The ExtractFile methods below do not enforce them.
		return 1;
	}
	public int ExtractFileMinCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetExtractFileMaxCount()
	{
		return 1;
	}
	public int ExtractFileMaxCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetExtractFileCount()
	{
		return DomChildCount(NodeType.Element, "", "ExtractFile");
	}
	public int ExtractFileCount
	{
		get
		{
			return DomChildCount(NodeType.Element, "", "ExtractFile");
		}
	} 
	public bool HasExtractFile()
	{
		// True when at least one ExtractFile child exists, which is also when GetExtractFile
		// refers to a real child.
		return HasDomChild(NodeType.Element, "", "ExtractFile");
	}
	public ExtractFileType GetExtractFileAt(int index)
	{
		return new ExtractFileType(GetDomChildAt(NodeType.Element, "", "ExtractFile", index));
	}
	public System.Xml.XmlNode GetStartingExtractFileCursor()
	{
		return GetDomFirstChild(NodeType.Element, "", "ExtractFile" );
	}
	public System.Xml.XmlNode GetAdvancedExtractFileCursor(System.Xml.XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Element, "", "ExtractFile" , curNode);
	}
	public ExtractFileType GetExtractFileValueAtCursor(System.Xml.XmlNode curNode)
	{
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");
		return new ExtractFileType(curNode);
	}
	public ExtractFileType GetExtractFile()
	{
		return GetExtractFileAt(0);
	}
	public ExtractFileType ExtractFile
	{
		get
		{
			return GetExtractFileAt(0);
		}
	} 
	public void RemoveExtractFileAt(int index)
	{
		RemoveDomChildAt(NodeType.Element, "", "ExtractFile", index);
	}
	public void RemoveExtractFile()
	{
		// Empties the ExtractFile children. With none present it does nothing.
		while (HasExtractFile())
			RemoveExtractFileAt(0);
	}
	public void AddExtractFile(ExtractFileType newValue)
	{
		AppendDomElement("", "ExtractFile", newValue);
	}
	public void InsertExtractFileAt(ExtractFileType newValue, int index)
	{
		// As with the other kinds, the index is the position among ExtractFile children only.
		InsertDomElementAt("", "ExtractFile", index, newValue);
	}
	public void ReplaceExtractFileAt(ExtractFileType newValue, int index)
	{
		ReplaceDomElementAt("", "ExtractFile", index, newValue);
	}

	// methods for local element ExtractAll (ExtractAllType)
	public int GetExtractAllMinCount()
	{
		// Reported bounds of 1, not enforced by AddExtractAll or InsertExtractAllAt.
		return 1;
	}
	public int ExtractAllMinCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetExtractAllMaxCount()
	{
		return 1;
	}
	public int ExtractAllMaxCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetExtractAllCount()
	{
		return DomChildCount(NodeType.Element, "", "ExtractAll");
	}
	public int ExtractAllCount
	{
		get
		{
			return DomChildCount(NodeType.Element, "", "ExtractAll");
		}
	} 
	public bool HasExtractAll()
	{
		// Tests for a child without building a wrapper, so it is cheaper than comparing
		// ExtractAllCount with zero.
		return HasDomChild(NodeType.Element, "", "ExtractAll");
	}
	public ExtractAllType GetExtractAllAt(int index)
	{
		return new ExtractAllType(GetDomChildAt(NodeType.Element, "", "ExtractAll", index));
	}
	public System.Xml.XmlNode GetStartingExtractAllCursor()
	{
		return GetDomFirstChild(NodeType.Element, "", "ExtractAll" );
	}
	public System.Xml.XmlNode GetAdvancedExtractAllCursor(System.Xml.XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Element, "", "ExtractAll" , curNode);
	}
	public ExtractAllType GetExtractAllValueAtCursor(System.Xml.XmlNode curNode)
	{
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");
		return new ExtractAllType(curNode);
	}
	public ExtractAllType GetExtractAll()
	{
		return GetExtractAllAt(0);
	}
	public ExtractAllType ExtractAll
	{
		get
		{
			return GetExtractAllAt(0);
		}
	} 
	public void RemoveExtractAllAt(int index)
	{
		RemoveDomChildAt(NodeType.Element, "", "ExtractAll", index);
	}
	public void RemoveExtractAll()
	{
		// Removes every ExtractAll child by deleting position 0 until none remain.
		while (HasExtractAll())
			RemoveExtractAllAt(0);
	}
	public void AddExtractAll(ExtractAllType newValue)
	{
		AppendDomElement("", "ExtractAll", newValue);
	}
	public void InsertExtractAllAt(ExtractAllType newValue, int index)
	{
		InsertDomElementAt("", "ExtractAll", index, newValue);
	}
	public void ReplaceExtractAllAt(ExtractAllType newValue, int index)
	{
		ReplaceDomElementAt("", "ExtractAll", index, newValue);
	}
	/// <summary>
	/// Connects each collection field to this wrapper. It must run in every constructor before any
	/// of the collections is enumerated.
	/// </summary>
	private void SetCollectionParents()
	{
		MyCopyFiles.Parent = this;
		MyDeleteFiles.Parent = this;
		MyRuns.Parent = this;
		MyExtractFiles.Parent = this;
		MyExtractAlls.Parent = this;
	}

	/// <summary>
	/// The public GetEnumerator returns the typed enumerator, so foreach over MyCopyFiles yields
	/// CopyFileType values. The explicit interface member serves code that sees only IEnumerable.
	/// </summary>
	public class CopyFileCollection : System.Collections.IEnumerable
	{
		PrePatchType parent;
		public PrePatchType Parent
		{
			set
			{
				parent = value;
			}
		}
		public CopyFileEnumerator GetEnumerator()
		{
			return new CopyFileEnumerator(parent);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class CopyFileEnumerator : System.Collections.IEnumerator
	{
		int nIndex;
		PrePatchType parent;
		/// <summary>
		/// The index starts at -1 so that the first MoveNext moves to 0. With two CopyFile
		/// children, MoveNext returns true for 0, true for 1 and false for 2.
		/// </summary>
		public CopyFileEnumerator(PrePatchType par)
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
			// The count is read again on each step. Removing a child during a foreach shifts the
			// later children down, so the child after the removed one is skipped.
			return(nIndex < parent.CopyFileCount);
		}
		public CopyFileType Current
		{
			get
			{
				// Builds the wrapper when it is read, by index. Reading Current before the first
				// MoveNext asks for index -1.
				return(parent.GetCopyFileAt(nIndex));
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

	public class DeleteFileCollection : System.Collections.IEnumerable
	{
		PrePatchType parent;
		public PrePatchType Parent
		{
			set
			{
				parent = value;
			}
		}
		public DeleteFileEnumerator GetEnumerator()
		{
			return new DeleteFileEnumerator(parent);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class DeleteFileEnumerator : System.Collections.IEnumerator
	{
		int nIndex;
		PrePatchType parent;
		/// <summary>
		/// Works the same way as CopyFileEnumerator, starting at -1 and checking the live
		/// DeleteFileCount on each step.
		/// </summary>
		public DeleteFileEnumerator(PrePatchType par)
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
			// Adding or removing DeleteFile children during enumeration changes this bound right
			// away.
			return(nIndex < parent.DeleteFileCount);
		}
		public DeleteFileType Current
		{
			get
			{
				return(parent.GetDeleteFileAt(nIndex));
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

	public class RunCollection : System.Collections.IEnumerable
	{
		PrePatchType parent;
		public PrePatchType Parent
		{
			set
			{
				parent = value;
			}
		}
		public RunEnumerator GetEnumerator()
		{
			return new RunEnumerator(parent);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class RunEnumerator : System.Collections.IEnumerator
	{
		int nIndex;
		PrePatchType parent;
		/// <summary>
		/// Index-based like the other enumerators. Reset returns it to -1 so the same enumerator
		/// can walk the Run children again.
		/// </summary>
		public RunEnumerator(PrePatchType par)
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
			return(nIndex < parent.RunCount);
		}
		public RunType Current
		{
			get
			{
				return(parent.GetRunAt(nIndex));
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

	public class ExtractFileCollection : System.Collections.IEnumerable
	{
		PrePatchType parent;
		public PrePatchType Parent
		{
			set
			{
				parent = value;
			}
		}
		public ExtractFileEnumerator GetEnumerator()
		{
			return new ExtractFileEnumerator(parent);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ExtractFileEnumerator : System.Collections.IEnumerator
	{
		int nIndex;
		PrePatchType parent;
		public ExtractFileEnumerator(PrePatchType par)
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
			// Compared against the current ExtractFileCount, never against a count taken when
			// enumeration began.
			return(nIndex < parent.ExtractFileCount);
		}
		public ExtractFileType Current
		{
			get
			{
				return(parent.GetExtractFileAt(nIndex));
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

	public class ExtractAllCollection : System.Collections.IEnumerable
	{
		PrePatchType parent;
		public PrePatchType Parent
		{
			set
			{
				parent = value;
			}
		}
		public ExtractAllEnumerator GetEnumerator()
		{
			return new ExtractAllEnumerator(parent);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ExtractAllEnumerator : System.Collections.IEnumerator
	{
		int nIndex;
		PrePatchType parent;
		public ExtractAllEnumerator(PrePatchType par)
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
			// Stops when the index reaches ExtractAllCount. With zero ExtractAll children, the
			// first MoveNext returns false.
			return(nIndex < parent.ExtractAllCount);
		}
		public ExtractAllType Current
		{
			get
			{
				return(parent.GetExtractAllAt(nIndex));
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


/// <summary>
/// Wraps an element whose only typed member is the "name" attribute. It also has methods that
/// append text, CDATA, comment and processing-instruction children to the element.
/// </summary>
public class PropertyType : Altova.Xml.Node
{
	/// <summary>
	/// A live view over the name attribute, tied to this wrapper in SetCollectionParents.
	/// </summary>
	public nameCollection Mynames = new nameCollection();


	public PropertyType() : base()
	{
		SetCollectionParents();
	}
	public PropertyType(System.Xml.XmlDocument doc) : base(doc)
	{
		SetCollectionParents();
	}
	public PropertyType(System.Xml.XmlNode node) : base(node)
	{
		SetCollectionParents();
	}
	public PropertyType(Altova.Xml.Node node) : base(node)
	{
		SetCollectionParents();
	}
	public override void AdjustPrefix()
	{
		// Handles attribute nodes, so the flag is false and nothing deeper is visited, because the
		// name value is a plain string with no typed wrapper.
		for (int nCount = 0; nCount < DomChildCount(NodeType.Attribute, "", "name"); ++nCount)
		{
			System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "name", nCount);
			InternalAdjustPrefix(DOMNode, false);
		}
	}

	// methods for attribute name (type Altova.Types.SchemaString)
	public int GetnameMinCount()
	{
		// An XML element cannot carry two attributes with the same name, so for a parsed element
		// nameCount is 0 or 1 and never more.
		return 1;
	}
	public int nameMinCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetnameMaxCount()
	{
		return 1;
	}
	public int nameMaxCount
	{
		get
		{
			return 1;
		}
	} 
	public int GetnameCount()
	{
		return DomChildCount(NodeType.Attribute, "", "name");
	}
	public int nameCount
	{
		get
		{
			return DomChildCount(NodeType.Attribute, "", "name");
		}
	} 
	public bool Hasname()
	{
		return HasDomChild(NodeType.Attribute, "", "name");
	}
	public Altova.Types.SchemaString GetnameAt(int index)
	{
		// Reads the attribute's text through GetDomNodeValue and wraps it as a SchemaString. Each
		// call reads the DOM again.
		return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "name", index)));
	}
	public System.Xml.XmlNode GetStartingnameCursor()
	{
		return GetDomFirstChild(NodeType.Attribute, "", "name" );
	}
	public System.Xml.XmlNode GetAdvancednameCursor(System.Xml.XmlNode curNode)
	{
		return GetDomNextChild(NodeType.Attribute, "", "name" , curNode);
	}
	public Altova.Types.SchemaString GetnameValueAtCursor(System.Xml.XmlNode curNode)
	{
		if (curNode == null)
			throw new Altova.Xml.XmlException("Out of range");
		// The cursor form reads curNode.Value directly instead of going through GetDomNodeValue.
		return new Altova.Types.SchemaString(curNode.Value);
	}
	public Altova.Types.SchemaString Getname()
	{
		return GetnameAt(0);
	}
	public Altova.Types.SchemaString name
	{
		get
		{
			return GetnameAt(0);
		}
	} 
	public void RemovenameAt(int index)
	{
		RemoveDomChildAt(NodeType.Attribute, "", "name", index);
	}
	public void Removename()
	{
		// Removes the attribute by index 0 until Hasname is false. With no name attribute it does
		// nothing.
		while (Hasname())
			RemovenameAt(0);
	}
	public void Addname(Altova.Types.SchemaString newValue)
	{
		// Stores the value as text through ToString, so a null newValue throws a
		// NullReferenceException before the DOM is touched.
		AppendDomChild(NodeType.Attribute, "", "name", newValue.ToString());
	}
	public void InsertnameAt(Altova.Types.SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "name", index, newValue.ToString());
	}
	public void ReplacenameAt(Altova.Types.SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "name", index, newValue.ToString());
	}
	public void AddTextNode(Altova.Types.SchemaString newValue)
	{
		// Text, CDATA and comment nodes have no name, so the local name and namespace passed here
		// are empty.
		AppendDomChild(NodeType.Text, "", "", newValue.ToString());
	}
	public void AddProcessingInstruction(Altova.Types.SchemaString name, Altova.Types.SchemaString newValue)
	{
		// The name argument becomes the processing instruction's target and newValue becomes its
		// data. Both are turned into strings first.
		AppendDomChild(NodeType.ProcessingInstruction, "", name.ToString(), newValue.ToString());
	}
	public void AddCDataNode(Altova.Types.SchemaString newValue)
	{
		AppendDomChild(NodeType.CData, "", "", newValue.ToString());
	}
	public void AddComment(Altova.Types.SchemaString newValue)
	{
		AppendDomChild(NodeType.Comment, "", "", newValue.ToString());
	}
	private void SetCollectionParents()
	{
		Mynames.Parent = this;
	}

	/// <summary>
	/// Like the collections in PrePatchType, it only forwards to an enumerator that indexes into
	/// the live name attributes.
	/// </summary>
	public class nameCollection : System.Collections.IEnumerable
	{
		PropertyType parent;
		public PropertyType Parent
		{
			set
			{
				parent = value;
			}
		}
		public nameEnumerator GetEnumerator()
		{
			return new nameEnumerator(parent);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class nameEnumerator : System.Collections.IEnumerator
	{
		int nIndex;
		PropertyType parent;
		/// <summary>
		/// Starts before the first attribute, so the first MoveNext reaches index 0.
		/// </summary>
		public nameEnumerator(PropertyType par)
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
			// Because nameCount is 0 or 1 for a parsed element, a foreach over Mynames runs at
			// most once.
			return(nIndex < parent.nameCount);
		}
		public Altova.Types.SchemaString Current
		{
			get
			{
				// Returns a new SchemaString built from the attribute's current text on every
				// read.
				return(parent.GetnameAt(nIndex));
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
