/*
 * Wraps one XML element and gives typed access to its seven kinds of step children: CopyFile,
 * DeleteFile, Run, ApplyFileGroup, UnApplyFileGroup, WriteIniValue and WriteRegistryValue. Each
 * kind gets the same set of members. These are fixed minimum and maximum counts, a live count,
 * index and cursor reads that wrap the found XmlNode in a typed object, and add, insert, replace
 * and remove calls that go straight to the base class's DOM helpers. Nested collection and
 * enumerator classes let callers use foreach over one kind, and every constructor links those
 * collection fields back to this instance. AdjustPrefix walks the children kind by kind and hands
 * each one to its own wrapper.
 */
using System.Xml;
using Altova.Xml;
using SchemaValidator = Altova.Xml.SchemaValidator;
using SchemaType = Altova.Xml.SchemaType;
using System.Collections;
using Altova.Types;

namespace ZalteTix
{
    /// <summary>
    /// Keeps no data of its own besides the seven collection fields. Every read and write of step
    /// children goes through the base class's DOM helpers with an element name, so the counts and
    /// items seen here are those of the DOM at the moment of the call.
    /// </summary>
    public class ApplicationStepsType : Altova.Xml.Node
    {
        #region Constructor


        /// <summary>
        /// All four constructors end by calling SetCollectionParents. Field initializers have
        /// already created the collection objects by then, so the call only has to point them at
        /// this instance. A constructor added later must make the same call, or a foreach over the
        /// My collections would start with no parent.
        /// </summary>
        public ApplicationStepsType() {SetCollectionParents();}
        public ApplicationStepsType(XmlDocument doc) : base(doc) {SetCollectionParents();}
        public ApplicationStepsType(XmlNode node) : base(node) {SetCollectionParents();}
        public ApplicationStepsType(Altova.Xml.Node node) : base(node) {SetCollectionParents();}
		#endregion // Constructor

		/// <summary>
		/// Visits the children one kind at a time in a fixed order, CopyFile first and
		/// WriteRegistryValue last. For each child it calls the base class's InternalAdjustPrefix
		/// with true and then the AdjustPrefix of the matching wrapper type. ApplyFileGroup and
		/// UnApplyFileGroup children both use the FileGroupOperationType2 wrapper.
		/// </summary>
		public override void AdjustPrefix()
		{
            // The loop condition recounts the CopyFile children on every pass and each child is
            // fetched by index, so the loop follows whatever count the DOM holds at each step.
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "CopyFile"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "CopyFile", i);
				// The node goes through InternalAdjustPrefix before the wrapper is built, so the
				// wrapper's own AdjustPrefix sees the node after this step.
				InternalAdjustPrefix(curNode, true);
				CopyFileType auxCopyFile = new CopyFileType(curNode);
				auxCopyFile.AdjustPrefix();
            }
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "DeleteFile"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "DeleteFile", i);
				InternalAdjustPrefix(curNode, true);
				DeleteFileType auxDeleteFile = new DeleteFileType(curNode);
				auxDeleteFile.AdjustPrefix();
            }
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "Run"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "Run", i);
				InternalAdjustPrefix(curNode, true);
				RunType auxRun = new RunType(curNode);
				auxRun.AdjustPrefix();
            }
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "ApplyFileGroup"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "ApplyFileGroup", i);
				InternalAdjustPrefix(curNode, true);
				// The same wrapper type serves ApplyFileGroup here and UnApplyFileGroup in the
				// next loop. Only the element name being counted and fetched differs.
				FileGroupOperationType2 auxApplyFileGroup = new FileGroupOperationType2(curNode);
				auxApplyFileGroup.AdjustPrefix();
            }
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "UnApplyFileGroup"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "UnApplyFileGroup", i);
				InternalAdjustPrefix(curNode, true);
				FileGroupOperationType2 auxUnApplyFileGroup = new FileGroupOperationType2(curNode);
				auxUnApplyFileGroup.AdjustPrefix();
            }
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "WriteIniValue"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "WriteIniValue", i);
				InternalAdjustPrefix(curNode, true);
				WriteIniValueType auxWriteIniValue = new WriteIniValueType(curNode);
				auxWriteIniValue.AdjustPrefix();
            }
            for (int i = 0; i < DomChildCount(NodeType.Element, "", "WriteRegistryValue"); ++i)
            {
                XmlNode curNode = GetDomChildAt(NodeType.Element, "", "WriteRegistryValue", i);
				InternalAdjustPrefix(curNode, true);
				WriteRegistryValueType auxWriteRegistryValue = new WriteRegistryValueType(curNode);
				auxWriteRegistryValue.AdjustPrefix();
            }
		}

        #region CopyFile Accessor methods

		/// <summary>
		/// The minimum and maximum for CopyFile are both fixed at 1, in property and method form
		/// alike. They are reported values only. AddCopyFile, InsertCopyFileAt and the remove calls
		/// below never read them, so CopyFileCount is not held to this range.
		/// </summary>
		public int CopyFileMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetCopyFileMinCount()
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

		public int GetCopyFileMaxCount()
		{
            return 1;
		}

		/// <summary>
		/// Counts the CopyFile children that exist now, and it returns 0 when there are none. The
		/// property and GetCopyFileCount make the same call. The enumerator below reads this value
		/// afresh on each MoveNext.
		/// </summary>
		public int CopyFileCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "CopyFile");
			}
		}

		public int GetCopyFileCount()
		{
            return DomChildCount(NodeType.Element, "", "CopyFile");
		}

		/// <summary>
		/// Tests for at least one CopyFile child. RemoveCopyFile uses this test as its loop
		/// condition.
		/// </summary>
		public bool HasCopyFile()
		{
			return HasDomChild(NodeType.Element, "", "CopyFile");
		}

		/// <summary>
		/// Looks up the index-th CopyFile child through GetDomChildAt and wraps it in a new
		/// CopyFileType. Each call therefore yields a separate wrapper object, even for the same
		/// index. What an index outside 0 to CopyFileCount - 1 gives is decided by GetDomChildAt.
		/// </summary>
		public CopyFileType GetCopyFileAt(int index)
		{
            return new CopyFileType(GetDomChildAt(NodeType.Element, "", "CopyFile", index));
		}

        /// <summary>
        /// Cursor reads are the alternative to index reads. Start with this node, step on with
        /// GetAdvancedCopyFileCursor, and turn a node into a wrapper with GetCopyFileValueAtCursor.
        /// Each step starts from the node passed in, not from an index.
        /// </summary>
        public XmlNode GetStartingCopyFileCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "CopyFile");
		}

        public XmlNode GetAdvancedCopyFileCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "CopyFile", curNode);
		}

        /// <summary>
        /// A null cursor throws Altova.Xml.XmlException with the text Out of range instead of
        /// building a wrapper over null. A caller walking by cursor therefore tests the node for
        /// null before reading it.
        /// </summary>
        public CopyFileType GetCopyFileValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new CopyFileType(curNode);
		}

        /// <summary>
        /// GetCopyFile and the CopyFile property both read index 0, so with several CopyFile
        /// children they only ever see the first one.
        /// </summary>
        public CopyFileType GetCopyFile() { return GetCopyFileAt(0); }

		public CopyFileType CopyFile
		{
			get
			{
				return GetCopyFileAt(0);
			}
		}

		/// <summary>
		/// Removes by position. After removing index 1 of three CopyFile children, the former index
		/// 2 is found at index 1.
		/// </summary>
		public void RemoveCopyFileAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "CopyFile", index);
		}

        /// <summary>
        /// Deletes index 0 until HasCopyFile reports none, so it always ends with zero CopyFile
        /// children. With none to begin with, it does nothing. For example, three children mean
        /// three removals at index 0. A forward loop over rising indices would instead run into the
        /// shift described above.
        /// </summary>
        public void RemoveCopyFile() 
        {
            while (HasCopyFile())
            {
                RemoveCopyFileAt(0);
            }
        }

        /// <summary>
        /// Appends through AppendDomElement under the name CopyFile. It does not compare
        /// CopyFileCount with CopyFileMaxCount first.
        /// </summary>
        public void AddCopyFile(CopyFileType newValue) {
			AppendDomElement("", "CopyFile", newValue);
		}

		/// <summary>
		/// Inserting and replacing pass the index on unchanged. Any range handling is left to
		/// InsertDomElementAt and ReplaceDomElementAt.
		/// </summary>
		public void InsertCopyFileAt(CopyFileType newValue, int index)
		{
           	InsertDomElementAt("", "CopyFile", index, newValue);
		}

		public void ReplaceCopyFileAt(CopyFileType newValue, int index)
		{
            ReplaceDomElementAt("", "CopyFile", index, newValue);
		}

		/// <summary>
		/// Makes the CopyFile children usable in foreach. It stores only a parent reference, set
		/// through the write-only Parent property by SetCollectionParents. Each GetEnumerator call
		/// creates a new CopyFileEnumerator, so separate or nested loops never share a position.
		/// </summary>
		public class CopyFileCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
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

			/// <summary>
			/// The non-generic interface method forwards to the typed GetEnumerator. A foreach over
			/// the field uses the public typed method and gets CopyFileType items.
			/// </summary>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Walks the CopyFile children by index rather than by cursor. MoveNext reads the count and
		/// Current reads the item from the DOM on each call. Adding or removing CopyFile children
		/// during a loop therefore changes which element a given index names.
		/// </summary>
		public class CopyFileEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public CopyFileEnumerator(ApplicationStepsType par)
			{
				parent = par;
				// Starting at -1 places the enumerator before the first child, so the first
				// MoveNext lands on index 0.
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Increments before comparing. For example, with two CopyFile children, nIndex goes to
			/// 0 and then 1, returning true both times. It then goes to 2, where 2 &lt; 2 is false
			/// and the loop ends. With no children, the first call already returns false.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return nIndex < parent.CopyFileCount;
			}

			public CopyFileType Current
			{
				get
				{
					// Builds a new wrapper on every read of Current, through GetCopyFileAt.
					return (parent.GetCopyFileAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion CopyFile

        #region DeleteFile Accessor methods

		/// <summary>
		/// Like CopyFile, DeleteFile reports 1 as both its minimum and maximum. None of the add,
		/// insert or remove methods for DeleteFile consult these numbers.
		/// </summary>
		public int DeleteFileMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetDeleteFileMinCount()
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

		public int GetDeleteFileMaxCount()
		{
            return 1;
		}

		public int DeleteFileCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "DeleteFile");
			}
		}

		public int GetDeleteFileCount()
		{
            return DomChildCount(NodeType.Element, "", "DeleteFile");
		}

		public bool HasDeleteFile()
		{
			return HasDomChild(NodeType.Element, "", "DeleteFile");
		}

		/// <summary>
		/// Wraps the index-th DeleteFile child in a fresh DeleteFileType. The cursor methods below
		/// give access to the same DeleteFile nodes one step at a time.
		/// </summary>
		public DeleteFileType GetDeleteFileAt(int index)
		{
            return new DeleteFileType(GetDomChildAt(NodeType.Element, "", "DeleteFile", index));
		}

        public XmlNode GetStartingDeleteFileCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "DeleteFile");
		}

        public XmlNode GetAdvancedDeleteFileCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "DeleteFile", curNode);
		}

        /// <summary>
        /// Rejects a null cursor with the same Out of range exception that every cursor reader in
        /// this class throws.
        /// </summary>
        public DeleteFileType GetDeleteFileValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new DeleteFileType(curNode);
		}

        public DeleteFileType GetDeleteFile() { return GetDeleteFileAt(0); }

		public DeleteFileType DeleteFile
		{
			get
			{
				return GetDeleteFileAt(0);
			}
		}

		public void RemoveDeleteFileAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "DeleteFile", index);
		}

        /// <summary>
        /// Clears every DeleteFile child by removing index 0 until none is left. Children of the
        /// other six kinds are untouched.
        /// </summary>
        public void RemoveDeleteFile() 
        {
            while (HasDeleteFile())
            {
                RemoveDeleteFileAt(0);
            }
        }

        public void AddDeleteFile(DeleteFileType newValue) {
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

		/// <summary>
		/// Same shape as CopyFileCollection, but hands out DeleteFileEnumerator objects. If Parent
		/// has not been set, the enumerator's parent is null, and MoveNext throws
		/// NullReferenceException when it reads the count.
		/// </summary>
		public class DeleteFileCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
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

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		public class DeleteFileEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public DeleteFileEnumerator(ApplicationStepsType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// When false is returned, the index has already moved past the end. Reset sets it back
			/// to -1 for another pass.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return nIndex < parent.DeleteFileCount;
			}

			public DeleteFileType Current
			{
				get
				{
					return (parent.GetDeleteFileAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion DeleteFile

        #region Run Accessor methods

		/// <summary>
		/// Run reports 1 as both its minimum and maximum, and like the others these bounds are not
		/// checked when Run children are added.
		/// </summary>
		public int RunMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetRunMinCount()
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

		public int GetRunMaxCount()
		{
            return 1;
		}

		public int RunCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "Run");
			}
		}

		public int GetRunCount()
		{
            return DomChildCount(NodeType.Element, "", "Run");
		}

		public bool HasRun()
		{
			return HasDomChild(NodeType.Element, "", "Run");
		}

		/// <summary>
		/// GetRunAt, GetRun and the Run property all end in GetDomChildAt, and both shortcuts use
		/// index 0.
		/// </summary>
		public RunType GetRunAt(int index)
		{
            return new RunType(GetDomChildAt(NodeType.Element, "", "Run", index));
		}

        public XmlNode GetStartingRunCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "Run");
		}

        public XmlNode GetAdvancedRunCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "Run", curNode);
		}

        /// <summary>
        /// Throws on a null cursor, so a loop over Run children checks the node returned by
        /// GetStartingRunCursor or GetAdvancedRunCursor before passing it here.
        /// </summary>
        public RunType GetRunValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new RunType(curNode);
		}

        public RunType GetRun() { return GetRunAt(0); }

		public RunType Run
		{
			get
			{
				return GetRunAt(0);
			}
		}

		public void RemoveRunAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "Run", index);
		}

        /// <summary>
        /// Removes all Run children one at a time from the front. The loop stops as soon as HasRun
        /// is false.
        /// </summary>
        public void RemoveRun() 
        {
            while (HasRun())
            {
                RemoveRunAt(0);
            }
        }

        public void AddRun(RunType newValue) {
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

		public class RunCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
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

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Same index walk as the other enumerators, with RunCount read live on each MoveNext and
		/// GetRunAt called on each read of Current.
		/// </summary>
		public class RunEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public RunEnumerator(ApplicationStepsType par)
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
				return nIndex < parent.RunCount;
			}

			public RunType Current
			{
				get
				{
					return (parent.GetRunAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion Run

        #region ApplyFileGroup Accessor methods

		/// <summary>
		/// ApplyFileGroup bounds are fixed at 1 as well.
		/// </summary>
		public int ApplyFileGroupMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetApplyFileGroupMinCount()
		{
            return 1;
		}

		public int ApplyFileGroupMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetApplyFileGroupMaxCount()
		{
            return 1;
		}

		public int ApplyFileGroupCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "ApplyFileGroup");
			}
		}

		public int GetApplyFileGroupCount()
		{
            return DomChildCount(NodeType.Element, "", "ApplyFileGroup");
		}

		public bool HasApplyFileGroup()
		{
			return HasDomChild(NodeType.Element, "", "ApplyFileGroup");
		}

		/// <summary>
		/// Returns FileGroupOperationType2, the same wrapper type used for UnApplyFileGroup. A
		/// value of this type is accepted by both AddApplyFileGroup and AddUnApplyFileGroup. Each
		/// method passes its own element name to the DOM helper.
		/// </summary>
		public FileGroupOperationType2 GetApplyFileGroupAt(int index)
		{
            return new FileGroupOperationType2(GetDomChildAt(NodeType.Element, "", "ApplyFileGroup", index));
		}

        public XmlNode GetStartingApplyFileGroupCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "ApplyFileGroup");
		}

        public XmlNode GetAdvancedApplyFileGroupCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "ApplyFileGroup", curNode);
		}

        public FileGroupOperationType2 GetApplyFileGroupValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new FileGroupOperationType2(curNode);
		}

        public FileGroupOperationType2 GetApplyFileGroup() { return GetApplyFileGroupAt(0); }

		public FileGroupOperationType2 ApplyFileGroup
		{
			get
			{
				return GetApplyFileGroupAt(0);
			}
		}

		public void RemoveApplyFileGroupAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "ApplyFileGroup", index);
		}

        public void RemoveApplyFileGroup() 
        {
            while (HasApplyFileGroup())
            {
                RemoveApplyFileGroupAt(0);
            }
        }

        /// <summary>
        /// Appends whatever FileGroupOperationType2 is given, under the element name
        /// ApplyFileGroup.
        /// </summary>
        public void AddApplyFileGroup(FileGroupOperationType2 newValue) {
			AppendDomElement("", "ApplyFileGroup", newValue);
		}

		public void InsertApplyFileGroupAt(FileGroupOperationType2 newValue, int index)
		{
           	InsertDomElementAt("", "ApplyFileGroup", index, newValue);
		}

		public void ReplaceApplyFileGroupAt(FileGroupOperationType2 newValue, int index)
		{
            ReplaceDomElementAt("", "ApplyFileGroup", index, newValue);
		}

		public class ApplyFileGroupCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
			{
				set
				{
					parent = value;
				}
			}

			public ApplyFileGroupEnumerator GetEnumerator()
			{
				return new ApplyFileGroupEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Visits only ApplyFileGroup children. UnApplyFileGroup children share the wrapper type
		/// but are counted under their own name and never appear here.
		/// </summary>
		public class ApplyFileGroupEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public ApplyFileGroupEnumerator(ApplicationStepsType par)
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
				return nIndex < parent.ApplyFileGroupCount;
			}

			public FileGroupOperationType2 Current
			{
				get
				{
					return (parent.GetApplyFileGroupAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion ApplyFileGroup

        #region UnApplyFileGroup Accessor methods

		/// <summary>
		/// UnApplyFileGroup bounds are fixed at 1 as well.
		/// </summary>
		public int UnApplyFileGroupMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetUnApplyFileGroupMinCount()
		{
            return 1;
		}

		public int UnApplyFileGroupMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetUnApplyFileGroupMaxCount()
		{
            return 1;
		}

		public int UnApplyFileGroupCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "UnApplyFileGroup");
			}
		}

		public int GetUnApplyFileGroupCount()
		{
            return DomChildCount(NodeType.Element, "", "UnApplyFileGroup");
		}

		public bool HasUnApplyFileGroup()
		{
			return HasDomChild(NodeType.Element, "", "UnApplyFileGroup");
		}

		/// <summary>
		/// Reads only from UnApplyFileGroup children. An ApplyFileGroup child with the same wrapper
		/// type is never counted or returned here.
		/// </summary>
		public FileGroupOperationType2 GetUnApplyFileGroupAt(int index)
		{
            return new FileGroupOperationType2(GetDomChildAt(NodeType.Element, "", "UnApplyFileGroup", index));
		}

        public XmlNode GetStartingUnApplyFileGroupCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "UnApplyFileGroup");
		}

        public XmlNode GetAdvancedUnApplyFileGroupCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "UnApplyFileGroup", curNode);
		}

        public FileGroupOperationType2 GetUnApplyFileGroupValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new FileGroupOperationType2(curNode);
		}

        public FileGroupOperationType2 GetUnApplyFileGroup() { return GetUnApplyFileGroupAt(0); }

		public FileGroupOperationType2 UnApplyFileGroup
		{
			get
			{
				return GetUnApplyFileGroupAt(0);
			}
		}

		public void RemoveUnApplyFileGroupAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "UnApplyFileGroup", index);
		}

        /// <summary>
        /// Clears UnApplyFileGroup children only. ApplyFileGroup children stay in place.
        /// </summary>
        public void RemoveUnApplyFileGroup() 
        {
            while (HasUnApplyFileGroup())
            {
                RemoveUnApplyFileGroupAt(0);
            }
        }

        public void AddUnApplyFileGroup(FileGroupOperationType2 newValue) {
			AppendDomElement("", "UnApplyFileGroup", newValue);
		}

		public void InsertUnApplyFileGroupAt(FileGroupOperationType2 newValue, int index)
		{
           	InsertDomElementAt("", "UnApplyFileGroup", index, newValue);
		}

		public void ReplaceUnApplyFileGroupAt(FileGroupOperationType2 newValue, int index)
		{
            ReplaceDomElementAt("", "UnApplyFileGroup", index, newValue);
		}

		public class UnApplyFileGroupCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
			{
				set
				{
					parent = value;
				}
			}

			public UnApplyFileGroupEnumerator GetEnumerator()
			{
				return new UnApplyFileGroupEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Its bound is UnApplyFileGroupCount, so iteration covers exactly the UnApplyFileGroup
		/// children present at each MoveNext.
		/// </summary>
		public class UnApplyFileGroupEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public UnApplyFileGroupEnumerator(ApplicationStepsType par)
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
				return nIndex < parent.UnApplyFileGroupCount;
			}

			public FileGroupOperationType2 Current
			{
				get
				{
					return (parent.GetUnApplyFileGroupAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion UnApplyFileGroup

        #region WriteIniValue Accessor methods

		/// <summary>
		/// WriteIniValue reports 1 as both its minimum and maximum.
		/// </summary>
		public int WriteIniValueMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetWriteIniValueMinCount()
		{
            return 1;
		}

		public int WriteIniValueMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetWriteIniValueMaxCount()
		{
            return 1;
		}

		public int WriteIniValueCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "WriteIniValue");
			}
		}

		public int GetWriteIniValueCount()
		{
            return DomChildCount(NodeType.Element, "", "WriteIniValue");
		}

		public bool HasWriteIniValue()
		{
			return HasDomChild(NodeType.Element, "", "WriteIniValue");
		}

		/// <summary>
		/// Wraps the index-th WriteIniValue child in a new WriteIniValueType.
		/// </summary>
		public WriteIniValueType GetWriteIniValueAt(int index)
		{
            return new WriteIniValueType(GetDomChildAt(NodeType.Element, "", "WriteIniValue", index));
		}

        public XmlNode GetStartingWriteIniValueCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "WriteIniValue");
		}

        public XmlNode GetAdvancedWriteIniValueCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "WriteIniValue", curNode);
		}

        public WriteIniValueType GetWriteIniValueValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new WriteIniValueType(curNode);
		}

        public WriteIniValueType GetWriteIniValue() { return GetWriteIniValueAt(0); }

		public WriteIniValueType WriteIniValue
		{
			get
			{
				return GetWriteIniValueAt(0);
			}
		}

		public void RemoveWriteIniValueAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "WriteIniValue", index);
		}

        /// <summary>
        /// Removes every WriteIniValue child by always taking index 0, and does nothing when none
        /// exist.
        /// </summary>
        public void RemoveWriteIniValue() 
        {
            while (HasWriteIniValue())
            {
                RemoveWriteIniValueAt(0);
            }
        }

        public void AddWriteIniValue(WriteIniValueType newValue) {
			AppendDomElement("", "WriteIniValue", newValue);
		}

		public void InsertWriteIniValueAt(WriteIniValueType newValue, int index)
		{
           	InsertDomElementAt("", "WriteIniValue", index, newValue);
		}

		public void ReplaceWriteIniValueAt(WriteIniValueType newValue, int index)
		{
            ReplaceDomElementAt("", "WriteIniValue", index, newValue);
		}

		public class WriteIniValueCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
			{
				set
				{
					parent = value;
				}
			}

			public WriteIniValueEnumerator GetEnumerator()
			{
				return new WriteIniValueEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Index walk over WriteIniValue children, reading the count and the item from the DOM on
		/// every call.
		/// </summary>
		public class WriteIniValueEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public WriteIniValueEnumerator(ApplicationStepsType par)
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
				return nIndex < parent.WriteIniValueCount;
			}

			public WriteIniValueType Current
			{
				get
				{
					return (parent.GetWriteIniValueAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion WriteIniValue

        #region WriteRegistryValue Accessor methods

		/// <summary>
		/// WriteRegistryValue reports 1 as both its minimum and maximum.
		/// </summary>
		public int WriteRegistryValueMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetWriteRegistryValueMinCount()
		{
            return 1;
		}

		public int WriteRegistryValueMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetWriteRegistryValueMaxCount()
		{
            return 1;
		}

		public int WriteRegistryValueCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "WriteRegistryValue");
			}
		}

		public int GetWriteRegistryValueCount()
		{
            return DomChildCount(NodeType.Element, "", "WriteRegistryValue");
		}

		public bool HasWriteRegistryValue()
		{
			return HasDomChild(NodeType.Element, "", "WriteRegistryValue");
		}

		/// <summary>
		/// Wraps the index-th WriteRegistryValue child in a new WriteRegistryValueType.
		/// </summary>
		public WriteRegistryValueType GetWriteRegistryValueAt(int index)
		{
            return new WriteRegistryValueType(GetDomChildAt(NodeType.Element, "", "WriteRegistryValue", index));
		}

        public XmlNode GetStartingWriteRegistryValueCursor()
		{
            return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "WriteRegistryValue");
		}

        public XmlNode GetAdvancedWriteRegistryValueCursor(XmlNode curNode)
		{
            return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "WriteRegistryValue", curNode);
		}

        public WriteRegistryValueType GetWriteRegistryValueValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
			{
				throw new Altova.Xml.XmlException("Out of range");
			}
            return new WriteRegistryValueType(curNode);
		}

        public WriteRegistryValueType GetWriteRegistryValue() { return GetWriteRegistryValueAt(0); }

		public WriteRegistryValueType WriteRegistryValue
		{
			get
			{
				return GetWriteRegistryValueAt(0);
			}
		}

		public void RemoveWriteRegistryValueAt(int index)
		{
			RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "WriteRegistryValue", index);
		}

        /// <summary>
        /// Removes every WriteRegistryValue child by always taking index 0, and does nothing when
        /// none exist.
        /// </summary>
        public void RemoveWriteRegistryValue() 
        {
            while (HasWriteRegistryValue())
            {
                RemoveWriteRegistryValueAt(0);
            }
        }

        public void AddWriteRegistryValue(WriteRegistryValueType newValue) {
			AppendDomElement("", "WriteRegistryValue", newValue);
		}

		public void InsertWriteRegistryValueAt(WriteRegistryValueType newValue, int index)
		{
           	InsertDomElementAt("", "WriteRegistryValue", index, newValue);
		}

		public void ReplaceWriteRegistryValueAt(WriteRegistryValueType newValue, int index)
		{
            ReplaceDomElementAt("", "WriteRegistryValue", index, newValue);
		}

		public class WriteRegistryValueCollection: System.Collections.IEnumerable
		{
			ApplicationStepsType parent;

			public ApplicationStepsType Parent
			{
				set
				{
					parent = value;
				}
			}

			public WriteRegistryValueEnumerator GetEnumerator()
			{
				return new WriteRegistryValueEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Index walk over WriteRegistryValue children, reading the count and the item from the DOM
		/// on every call.
		/// </summary>
		public class WriteRegistryValueEnumerator: IEnumerator
		{
			int nIndex;
			ApplicationStepsType parent;
			public WriteRegistryValueEnumerator(ApplicationStepsType par)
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
				return nIndex < parent.WriteRegistryValueCount;
			}

			public WriteRegistryValueType Current
			{
				get
				{
					return (parent.GetWriteRegistryValueAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

        #endregion WriteRegistryValue

        /// <summary>
        /// One collection per child kind, created by field initializers before any constructor body
        /// runs. The fields are public and writable. A collection assigned to one of them later has
        /// no parent until its Parent is set.
        /// </summary>
        public CopyFileCollection MyCopyFiles = new CopyFileCollection();
        public DeleteFileCollection MyDeleteFiles = new DeleteFileCollection();
        public RunCollection MyRuns = new RunCollection();
        public ApplyFileGroupCollection MyApplyFileGroups = new ApplyFileGroupCollection();
        public UnApplyFileGroupCollection MyUnApplyFileGroups = new UnApplyFileGroupCollection();
        public WriteIniValueCollection MyWriteIniValues = new WriteIniValueCollection();
        public WriteRegistryValueCollection MyWriteRegistryValues = new WriteRegistryValueCollection();

        /// <summary>
        /// Points each of the seven collections back at this instance. This must happen before any
        /// of them is enumerated, which is why every constructor calls it. It sets no other state.
        /// </summary>
        private void SetCollectionParents()
        {
            MyCopyFiles.Parent = this;
            MyDeleteFiles.Parent = this;
            MyRuns.Parent = this;
            MyApplyFileGroups.Parent = this;
            MyUnApplyFileGroups.Parent = this;
            MyWriteIniValues.Parent = this;
            MyWriteRegistryValues.Parent = this;
        }
    }
}
