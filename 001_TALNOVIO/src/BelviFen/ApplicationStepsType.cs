/*
 * Wraps an XML element that holds seven kinds of step children (CopyFile, DeleteFile, Run,
 * ApplyFileGroup, UnApplyFileGroup, WriteIniValue and WriteRegistryValue) and gives typed read,
 * write and enumeration access to each kind. Every accessor finds children in the wrapped DOM by
 * element name with an empty namespace string, so counts and indexes are worked out again on each
 * call and nothing is cached. Each kind has a small collection class whose enumerator reads back
 * through this object. Every constructor links those collections to the instance. AdjustPrefix
 * walks the seven kinds in a fixed order and hands each child to its typed wrapper.
 */
using System.Xml;
using Altova.Xml;

namespace BelviFen
{
	/// <summary>
	/// Holds no step data of its own: apart from the seven public collection fields, all state
	/// lives in the wrapped XML node. Each accessor group below follows the same pattern for one
	/// element name.
	/// </summary>
	public class ApplicationStepsType : Altova.Xml.Node
	{
		#region Constructors and Init
		/// <summary>
		/// This constructor and the three wrapping constructors all end with SetCollectionParents.
		/// A new constructor that skipped it would leave the seven collections with a null parent,
		/// and their enumerators would throw a NullReferenceException on the first MoveNext.
		/// </summary>
		public ApplicationStepsType() 
		{
			SetCollectionParents();
		}
		/// <summary>
		/// Wraps an existing XmlDocument through the base constructor. The collection fields
		/// already exist from their initializers when this body runs, so only their parent links
		/// are set here.
		/// </summary>
		public ApplicationStepsType(XmlDocument doc) : base(doc) 
		{
			SetCollectionParents();
		}
		/// <summary>
		/// Wraps a raw XmlNode. AdjustPrefix builds its typed child wrappers through constructors
		/// of this same form.
		/// </summary>
		public ApplicationStepsType(XmlNode node) : base(node) 
		{
			SetCollectionParents();
		}
		/// <summary>
		/// Accepts another node wrapper as the base, then links the collections to this new
		/// instance rather than to the wrapper passed in.
		/// </summary>
		public ApplicationStepsType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}
	
		/// <summary>
		/// Handles the seven element names in turn. Each matching child first has its own prefix
		/// adjusted by InternalAdjustPrefix, then is wrapped in its typed class so that type's
		/// AdjustPrefix processes the child's contents. The loop test reads the count again on
		/// every pass, so a step that changed the number of matching children would shift which
		/// nodes are visited.
		/// </summary>
		public override void AdjustPrefix() 
		{
			// One counter serves all seven loops, and each loop resets it to zero.
			int i;

			for (i = 0; i < DomChildCount(NodeType.Element, "", "CopyFile"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "CopyFile", i);
				InternalAdjustPrefix(curNode, true);
				// The wrapper is only a temporary handle around curNode and is dropped after its
				// AdjustPrefix call returns.
				CopyFileType tmp = new CopyFileType(curNode);
				tmp.AdjustPrefix();
			}
			for (i = 0; i < DomChildCount(NodeType.Element, "", "DeleteFile"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "DeleteFile", i);
				InternalAdjustPrefix(curNode, true);
				DeleteFileType tmp = new DeleteFileType(curNode);
				tmp.AdjustPrefix();
			}
			for (i = 0; i < DomChildCount(NodeType.Element, "", "Run"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "Run", i);
				InternalAdjustPrefix(curNode, true);
				RunType tmp = new RunType(curNode);
				tmp.AdjustPrefix();
			}
			for (i = 0; i < DomChildCount(NodeType.Element, "", "ApplyFileGroup"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "ApplyFileGroup", i);
				InternalAdjustPrefix(curNode, true);
				// ApplyFileGroup and UnApplyFileGroup children share the FileGroupOperationType2
				// wrapper, so both kinds are adjusted by the same rules.
				FileGroupOperationType2 tmp = new FileGroupOperationType2(curNode);
				tmp.AdjustPrefix();
			}
			for (i = 0; i < DomChildCount(NodeType.Element, "", "UnApplyFileGroup"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "UnApplyFileGroup", i);
				InternalAdjustPrefix(curNode, true);
				FileGroupOperationType2 tmp = new FileGroupOperationType2(curNode);
				tmp.AdjustPrefix();
			}
			for (i = 0; i < DomChildCount(NodeType.Element, "", "WriteIniValue"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "WriteIniValue", i);
				InternalAdjustPrefix(curNode, true);
				WriteIniValueType tmp = new WriteIniValueType(curNode);
				tmp.AdjustPrefix();
			}
			for (i = 0; i < DomChildCount(NodeType.Element, "", "WriteRegistryValue"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Element, "", "WriteRegistryValue", i);
				InternalAdjustPrefix(curNode, true);
				WriteRegistryValueType tmp = new WriteRegistryValueType(curNode);
				tmp.AdjustPrefix();
			}
		}
		#endregion // Constructors and Init

		#region CopyFile accessor methods
		/// <summary>
		/// For every step kind, both the minimum and the maximum are the constant 1, while the real
		/// count comes from the DOM. The Add, Insert and Replace methods in this class never
		/// compare against these values, so a caller that needs the bounds must check
		/// GetCopyFileCount itself.
		/// </summary>
		public int GetCopyFileMinCount() {
			return 1;
		}
		public int CopyFileMinCount {
			get {
				return 1;
			}
		}

		public int GetCopyFileMaxCount() {
			return 1;
		}
		public int CopyFileMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Counts matching element children on every call, so the result reflects any insert or
		/// remove made since the last call. The enumerator's MoveNext depends on this.
		/// </summary>
		public int GetCopyFileCount() {
			return DomChildCount(NodeType.Element, "", "CopyFile");
		}
		public int CopyFileCount {
			get {
				return DomChildCount(NodeType.Element, "", "CopyFile");
			}
		}

		/// <summary>
		/// Lets callers test for presence before GetCopyFile, which always asks for index 0.
		/// </summary>
		public bool HasCopyFile() {
			return HasDomChild(NodeType.Element, "", "CopyFile");
		}

		/// <summary>
		/// The index is zero-based among CopyFile children only, matching how DomChildCount and the
		/// AdjustPrefix loop count them. For example, with children Run, CopyFile, CopyFile, index
		/// 1 picks the second CopyFile.
		/// </summary>
		public CopyFileType GetCopyFileAt(int index) {
			return new CopyFileType(GetDomChildAt(NodeType.Element, "", "CopyFile", index));
		}
		/// <summary>
		/// Starts cursor-style iteration. Advance with GetAdvancedCopyFileCursor and read each
		/// position with GetCopyFileValueAtCursor; the cursor is the raw XmlNode, not an index.
		/// </summary>
		public XmlNode GetStartingCopyFileCursor() {
			return GetDomFirstChild(NodeType.Element, "", "CopyFile");
		}
		public XmlNode GetAdvancedCopyFileCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "CopyFile", curNode);
		}

		/// <summary>
		/// A null cursor is rejected with an Out of range exception instead of being wrapped.
		/// Callers should stop advancing once the cursor is null and read only non-null positions.
		/// </summary>
		public CopyFileType GetCopyFileValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new CopyFileType(curNode);
		}


		/// <summary>
		/// Shorthand for index 0, in line with the maximum count of 1. It does not check
		/// HasCopyFile first.
		/// </summary>
		public CopyFileType GetCopyFile() {
			return GetCopyFileAt(0);
		}
		public CopyFileType CopyFile {
			get {
				return GetCopyFileAt(0);
			}
		}

		/// <summary>
		/// Uses the same index meaning as GetCopyFileAt: position among CopyFile children, not
		/// among all children.
		/// </summary>
		public void RemoveCopyFileAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "CopyFile", index);
		}
		/// <summary>
		/// Removes every CopyFile child by taking index 0 until HasCopyFile is false. With three
		/// children it removes index 0 three times; with none the loop body never runs. Always
		/// removing at 0 avoids skipping items as the rest move down.
		/// </summary>
		public void RemoveCopyFile() {
			while (HasCopyFile())
				RemoveCopyFileAt(0);
		}

		/// <summary>
		/// Add, Insert and Replace are the only write paths for this kind, and none of them checks
		/// CopyFileMaxCount.
		/// </summary>
		public void AddCopyFile(CopyFileType newValue) {
			AppendDomElement("", "CopyFile", newValue);
		}
		public void InsertCopyFileAt(CopyFileType newValue, int index) {
			InsertDomElementAt("", "CopyFile", index, newValue);
		}
		public void ReplaceCopyFileAt(CopyFileType newValue, int index) {
			ReplaceDomElementAt("", "CopyFile", index, newValue);
		}
		#endregion // CopyFile accessor methods

		#region CopyFile collection enumerator class
		/// <summary>
		/// Lets foreach run over the CopyFile children. It holds only the parent link set by
		/// SetCollectionParents, so each enumeration reads the children as they are at that moment.
		/// </summary>
		public class CopyFileCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			/// <summary>
			/// Write-only. The link can be set but not read back, and within this class
			/// SetCollectionParents is its only writer.
			/// </summary>
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			/// <summary>
			/// The strongly typed GetEnumerator lets foreach yield CopyFileType without casts. The
			/// explicit interface version below forwards here.
			/// </summary>
			public CopyFileEnumerator GetEnumerator() {
				return new CopyFileEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // CopyFile collection enumerator class

		#region CopyFile enumerator
		/// <summary>
		/// Index-based enumerator over the parent's CopyFile children. It starts before the first
		/// item at -1. Because MoveNext reads CopyFileCount afresh each time, children added or
		/// removed during iteration move the stopping point instead of raising an error.
		/// </summary>
		public class CopyFileEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
			public CopyFileEnumerator(ApplicationStepsType par) 
			{
				parent = par;
				nIndex = -1;
			}
			/// <summary>
			/// Returns to the position before the first item, so the next MoveNext moves to index
			/// 0.
			/// </summary>
			public void Reset() 
			{
				nIndex = -1;
			}
			/// <summary>
			/// Advances first, then tests. With two CopyFile children, successive calls give true
			/// at 0, true at 1, then false at 2.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.CopyFileCount );
			}
			/// <summary>
			/// Builds a new wrapper on each read. Reading before the first MoveNext passes index -1
			/// to GetCopyFileAt.
			/// </summary>
			public CopyFileType Current 
			{
				get 
				{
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
		#endregion // CopyFile enumerator

		#region DeleteFile accessor methods
		/// <summary>
		/// Same fixed bounds of 1 as every other kind; only GetDeleteFileCount reflects what the
		/// DOM actually holds.
		/// </summary>
		public int GetDeleteFileMinCount() {
			return 1;
		}
		public int DeleteFileMinCount {
			get {
				return 1;
			}
		}

		public int GetDeleteFileMaxCount() {
			return 1;
		}
		public int DeleteFileMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Counted live on each call, like CopyFileCount.
		/// </summary>
		public int GetDeleteFileCount() {
			return DomChildCount(NodeType.Element, "", "DeleteFile");
		}
		public int DeleteFileCount {
			get {
				return DomChildCount(NodeType.Element, "", "DeleteFile");
			}
		}

		public bool HasDeleteFile() {
			return HasDomChild(NodeType.Element, "", "DeleteFile");
		}

		/// <summary>
		/// The index counts DeleteFile children only, so steps of other kinds in between do not
		/// shift it.
		/// </summary>
		public DeleteFileType GetDeleteFileAt(int index) {
			return new DeleteFileType(GetDomChildAt(NodeType.Element, "", "DeleteFile", index));
		}
		public XmlNode GetStartingDeleteFileCursor() {
			return GetDomFirstChild(NodeType.Element, "", "DeleteFile");
		}
		public XmlNode GetAdvancedDeleteFileCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "DeleteFile", curNode);
		}

		/// <summary>
		/// A null cursor raises Out of range; iterate with the starting and advanced cursor methods
		/// until the cursor is null.
		/// </summary>
		public DeleteFileType GetDeleteFileValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new DeleteFileType(curNode);
		}


		/// <summary>
		/// Always index 0, without a presence check; use HasDeleteFile first when the child may be
		/// absent.
		/// </summary>
		public DeleteFileType GetDeleteFile() {
			return GetDeleteFileAt(0);
		}
		public DeleteFileType DeleteFile {
			get {
				return GetDeleteFileAt(0);
			}
		}

		public void RemoveDeleteFileAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "DeleteFile", index);
		}
		/// <summary>
		/// Removes from the front until none remain. With none present it does nothing.
		/// </summary>
		public void RemoveDeleteFile() {
			while (HasDeleteFile())
				RemoveDeleteFileAt(0);
		}

		public void AddDeleteFile(DeleteFileType newValue) {
			AppendDomElement("", "DeleteFile", newValue);
		}
		public void InsertDeleteFileAt(DeleteFileType newValue, int index) {
			InsertDomElementAt("", "DeleteFile", index, newValue);
		}
		public void ReplaceDeleteFileAt(DeleteFileType newValue, int index) {
			ReplaceDomElementAt("", "DeleteFile", index, newValue);
		}
		#endregion // DeleteFile accessor methods

		#region DeleteFile collection enumerator class
		/// <summary>
		/// foreach source for DeleteFile children, reached through the parent link that
		/// SetCollectionParents assigns.
		/// </summary>
		public class DeleteFileCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			public DeleteFileEnumerator GetEnumerator() {
				return new DeleteFileEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // DeleteFile collection enumerator class

		#region DeleteFile enumerator
		public class DeleteFileEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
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
			/// The count is read again on each call, so iteration follows the live children; with
			/// none present the first call returns false.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.DeleteFileCount );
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
		#endregion // DeleteFile enumerator

		#region Run accessor methods
		/// <summary>
		/// Run children have the same fixed bounds of 1, and nothing in this class enforces them.
		/// </summary>
		public int GetRunMinCount() {
			return 1;
		}
		public int RunMinCount {
			get {
				return 1;
			}
		}

		public int GetRunMaxCount() {
			return 1;
		}
		public int RunMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Counted from the DOM on every call rather than stored.
		/// </summary>
		public int GetRunCount() {
			return DomChildCount(NodeType.Element, "", "Run");
		}
		public int RunCount {
			get {
				return DomChildCount(NodeType.Element, "", "Run");
			}
		}

		public bool HasRun() {
			return HasDomChild(NodeType.Element, "", "Run");
		}

		/// <summary>
		/// Position among Run children only, counted from 0.
		/// </summary>
		public RunType GetRunAt(int index) {
			return new RunType(GetDomChildAt(NodeType.Element, "", "Run", index));
		}
		public XmlNode GetStartingRunCursor() {
			return GetDomFirstChild(NodeType.Element, "", "Run");
		}
		public XmlNode GetAdvancedRunCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "Run", curNode);
		}

		/// <summary>
		/// Rejects a null cursor with Out of range rather than wrapping it.
		/// </summary>
		public RunType GetRunValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new RunType(curNode);
		}


		/// <summary>
		/// Reads index 0 without first checking HasRun.
		/// </summary>
		public RunType GetRun() {
			return GetRunAt(0);
		}
		public RunType Run {
			get {
				return GetRunAt(0);
			}
		}

		public void RemoveRunAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "Run", index);
		}
		/// <summary>
		/// Repeats removal at index 0 until HasRun is false, so the remaining Run children never
		/// shift past the loop.
		/// </summary>
		public void RemoveRun() {
			while (HasRun())
				RemoveRunAt(0);
		}

		public void AddRun(RunType newValue) {
			AppendDomElement("", "Run", newValue);
		}
		public void InsertRunAt(RunType newValue, int index) {
			InsertDomElementAt("", "Run", index, newValue);
		}
		public void ReplaceRunAt(RunType newValue, int index) {
			ReplaceDomElementAt("", "Run", index, newValue);
		}
		#endregion // Run accessor methods

		#region Run collection enumerator class
		/// <summary>
		/// Enumerates Run children of whichever instance last set Parent, which is normally the
		/// owning object through SetCollectionParents.
		/// </summary>
		public class RunCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			public RunEnumerator GetEnumerator() {
				return new RunEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // Run collection enumerator class

		#region Run enumerator
		public class RunEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
			public RunEnumerator(ApplicationStepsType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			/// <summary>
			/// Increments before comparing with the live RunCount; with one Run child it returns
			/// true once, then false.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.RunCount );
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
		#endregion // Run enumerator

		#region ApplyFileGroup accessor methods
		/// <summary>
		/// ApplyFileGroup and UnApplyFileGroup both expose FileGroupOperationType2 and differ only
		/// in the element name they match.
		/// </summary>
		public int GetApplyFileGroupMinCount() {
			return 1;
		}
		public int ApplyFileGroupMinCount {
			get {
				return 1;
			}
		}

		public int GetApplyFileGroupMaxCount() {
			return 1;
		}
		public int ApplyFileGroupMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Counts ApplyFileGroup elements only; UnApplyFileGroup children are not included.
		/// </summary>
		public int GetApplyFileGroupCount() {
			return DomChildCount(NodeType.Element, "", "ApplyFileGroup");
		}
		public int ApplyFileGroupCount {
			get {
				return DomChildCount(NodeType.Element, "", "ApplyFileGroup");
			}
		}

		public bool HasApplyFileGroup() {
			return HasDomChild(NodeType.Element, "", "ApplyFileGroup");
		}

		/// <summary>
		/// The index is counted among ApplyFileGroup children, so with children UnApplyFileGroup,
		/// ApplyFileGroup, index 0 selects the second child.
		/// </summary>
		public FileGroupOperationType2 GetApplyFileGroupAt(int index) {
			return new FileGroupOperationType2(GetDomChildAt(NodeType.Element, "", "ApplyFileGroup", index));
		}
		public XmlNode GetStartingApplyFileGroupCursor() {
			return GetDomFirstChild(NodeType.Element, "", "ApplyFileGroup");
		}
		public XmlNode GetAdvancedApplyFileGroupCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "ApplyFileGroup", curNode);
		}

		/// <summary>
		/// Null cursor leads to an Out of range exception, as for every other kind.
		/// </summary>
		public FileGroupOperationType2 GetApplyFileGroupValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new FileGroupOperationType2(curNode);
		}


		public FileGroupOperationType2 GetApplyFileGroup() {
			return GetApplyFileGroupAt(0);
		}
		public FileGroupOperationType2 ApplyFileGroup {
			get {
				return GetApplyFileGroupAt(0);
			}
		}

		public void RemoveApplyFileGroupAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "ApplyFileGroup", index);
		}
		/// <summary>
		/// Clears all ApplyFileGroup children by removing index 0 while any remain;
		/// UnApplyFileGroup children are left alone.
		/// </summary>
		public void RemoveApplyFileGroup() {
			while (HasApplyFileGroup())
				RemoveApplyFileGroupAt(0);
		}

		public void AddApplyFileGroup(FileGroupOperationType2 newValue) {
			AppendDomElement("", "ApplyFileGroup", newValue);
		}
		public void InsertApplyFileGroupAt(FileGroupOperationType2 newValue, int index) {
			InsertDomElementAt("", "ApplyFileGroup", index, newValue);
		}
		public void ReplaceApplyFileGroupAt(FileGroupOperationType2 newValue, int index) {
			ReplaceDomElementAt("", "ApplyFileGroup", index, newValue);
		}
		#endregion // ApplyFileGroup accessor methods

		#region ApplyFileGroup collection enumerator class
		public class ApplyFileGroupCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			public ApplyFileGroupEnumerator GetEnumerator() {
				return new ApplyFileGroupEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // ApplyFileGroup collection enumerator class

		#region ApplyFileGroup enumerator
		public class ApplyFileGroupEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
			public ApplyFileGroupEnumerator(ApplicationStepsType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			/// <summary>
			/// Reads ApplyFileGroupCount live on each step, so removing items while enumerating
			/// ends iteration early rather than failing.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.ApplyFileGroupCount );
			}
			public FileGroupOperationType2 Current 
			{
				get 
				{
					return(parent.GetApplyFileGroupAt(nIndex));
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
		#endregion // ApplyFileGroup enumerator

		#region UnApplyFileGroup accessor methods
		/// <summary>
		/// Same constant bounds of 1 as the other kinds.
		/// </summary>
		public int GetUnApplyFileGroupMinCount() {
			return 1;
		}
		public int UnApplyFileGroupMinCount {
			get {
				return 1;
			}
		}

		public int GetUnApplyFileGroupMaxCount() {
			return 1;
		}
		public int UnApplyFileGroupMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Matches UnApplyFileGroup elements only, even though they share a wrapper type with
		/// ApplyFileGroup.
		/// </summary>
		public int GetUnApplyFileGroupCount() {
			return DomChildCount(NodeType.Element, "", "UnApplyFileGroup");
		}
		public int UnApplyFileGroupCount {
			get {
				return DomChildCount(NodeType.Element, "", "UnApplyFileGroup");
			}
		}

		public bool HasUnApplyFileGroup() {
			return HasDomChild(NodeType.Element, "", "UnApplyFileGroup");
		}

		/// <summary>
		/// Looks up UnApplyFileGroup elements only; an ApplyFileGroup child never appears here,
		/// although both map to FileGroupOperationType2.
		/// </summary>
		public FileGroupOperationType2 GetUnApplyFileGroupAt(int index) {
			return new FileGroupOperationType2(GetDomChildAt(NodeType.Element, "", "UnApplyFileGroup", index));
		}
		public XmlNode GetStartingUnApplyFileGroupCursor() {
			return GetDomFirstChild(NodeType.Element, "", "UnApplyFileGroup");
		}
		public XmlNode GetAdvancedUnApplyFileGroupCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "UnApplyFileGroup", curNode);
		}

		/// <summary>
		/// A null cursor is rejected with Out of range.
		/// </summary>
		public FileGroupOperationType2 GetUnApplyFileGroupValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new FileGroupOperationType2(curNode);
		}


		public FileGroupOperationType2 GetUnApplyFileGroup() {
			return GetUnApplyFileGroupAt(0);
		}
		public FileGroupOperationType2 UnApplyFileGroup {
			get {
				return GetUnApplyFileGroupAt(0);
			}
		}

		public void RemoveUnApplyFileGroupAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "UnApplyFileGroup", index);
		}
		/// <summary>
		/// Removes UnApplyFileGroup children one at a time from the front until none remain.
		/// </summary>
		public void RemoveUnApplyFileGroup() {
			while (HasUnApplyFileGroup())
				RemoveUnApplyFileGroupAt(0);
		}

		/// <summary>
		/// Writes the element under the UnApplyFileGroup name; the same FileGroupOperationType2
		/// value added through AddApplyFileGroup would be stored under the other name instead.
		/// </summary>
		public void AddUnApplyFileGroup(FileGroupOperationType2 newValue) {
			AppendDomElement("", "UnApplyFileGroup", newValue);
		}
		public void InsertUnApplyFileGroupAt(FileGroupOperationType2 newValue, int index) {
			InsertDomElementAt("", "UnApplyFileGroup", index, newValue);
		}
		public void ReplaceUnApplyFileGroupAt(FileGroupOperationType2 newValue, int index) {
			ReplaceDomElementAt("", "UnApplyFileGroup", index, newValue);
		}
		#endregion // UnApplyFileGroup accessor methods

		#region UnApplyFileGroup collection enumerator class
		public class UnApplyFileGroupCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			public UnApplyFileGroupEnumerator GetEnumerator() {
				return new UnApplyFileGroupEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // UnApplyFileGroup collection enumerator class

		#region UnApplyFileGroup enumerator
		public class UnApplyFileGroupEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
			public UnApplyFileGroupEnumerator(ApplicationStepsType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			/// <summary>
			/// Advances, then compares with the live UnApplyFileGroupCount.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.UnApplyFileGroupCount );
			}
			public FileGroupOperationType2 Current 
			{
				get 
				{
					return(parent.GetUnApplyFileGroupAt(nIndex));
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
		#endregion // UnApplyFileGroup enumerator

		#region WriteIniValue accessor methods
		/// <summary>
		/// Fixed bounds of 1, not checked by the write methods below.
		/// </summary>
		public int GetWriteIniValueMinCount() {
			return 1;
		}
		public int WriteIniValueMinCount {
			get {
				return 1;
			}
		}

		public int GetWriteIniValueMaxCount() {
			return 1;
		}
		public int WriteIniValueMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Counted again from the DOM on each call.
		/// </summary>
		public int GetWriteIniValueCount() {
			return DomChildCount(NodeType.Element, "", "WriteIniValue");
		}
		public int WriteIniValueCount {
			get {
				return DomChildCount(NodeType.Element, "", "WriteIniValue");
			}
		}

		public bool HasWriteIniValue() {
			return HasDomChild(NodeType.Element, "", "WriteIniValue");
		}

		/// <summary>
		/// The index is among WriteIniValue children only, counted from 0.
		/// </summary>
		public WriteIniValueType GetWriteIniValueAt(int index) {
			return new WriteIniValueType(GetDomChildAt(NodeType.Element, "", "WriteIniValue", index));
		}
		public XmlNode GetStartingWriteIniValueCursor() {
			return GetDomFirstChild(NodeType.Element, "", "WriteIniValue");
		}
		public XmlNode GetAdvancedWriteIniValueCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "WriteIniValue", curNode);
		}

		/// <summary>
		/// Null cursor leads to an Out of range exception.
		/// </summary>
		public WriteIniValueType GetWriteIniValueValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new WriteIniValueType(curNode);
		}


		public WriteIniValueType GetWriteIniValue() {
			return GetWriteIniValueAt(0);
		}
		public WriteIniValueType WriteIniValue {
			get {
				return GetWriteIniValueAt(0);
			}
		}

		public void RemoveWriteIniValueAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "WriteIniValue", index);
		}
		/// <summary>
		/// Removal from index 0 until HasWriteIniValue is false; with none present nothing happens.
		/// </summary>
		public void RemoveWriteIniValue() {
			while (HasWriteIniValue())
				RemoveWriteIniValueAt(0);
		}

		public void AddWriteIniValue(WriteIniValueType newValue) {
			AppendDomElement("", "WriteIniValue", newValue);
		}
		public void InsertWriteIniValueAt(WriteIniValueType newValue, int index) {
			InsertDomElementAt("", "WriteIniValue", index, newValue);
		}
		public void ReplaceWriteIniValueAt(WriteIniValueType newValue, int index) {
			ReplaceDomElementAt("", "WriteIniValue", index, newValue);
		}
		#endregion // WriteIniValue accessor methods

		#region WriteIniValue collection enumerator class
		/// <summary>
		/// foreach source for WriteIniValue children, using the parent link that
		/// SetCollectionParents assigns.
		/// </summary>
		public class WriteIniValueCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			public WriteIniValueEnumerator GetEnumerator() {
				return new WriteIniValueEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // WriteIniValue collection enumerator class

		#region WriteIniValue enumerator
		public class WriteIniValueEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
			public WriteIniValueEnumerator(ApplicationStepsType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			/// <summary>
			/// Increments, then tests against the live WriteIniValueCount, so changes made during
			/// enumeration move the end point.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.WriteIniValueCount );
			}
			public WriteIniValueType Current 
			{
				get 
				{
					return(parent.GetWriteIniValueAt(nIndex));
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
		#endregion // WriteIniValue enumerator

		#region WriteRegistryValue accessor methods
		/// <summary>
		/// Same constant bounds of 1 as the other six kinds.
		/// </summary>
		public int GetWriteRegistryValueMinCount() {
			return 1;
		}
		public int WriteRegistryValueMinCount {
			get {
				return 1;
			}
		}

		public int GetWriteRegistryValueMaxCount() {
			return 1;
		}
		public int WriteRegistryValueMaxCount {
			get {
				return 1;
			}
		}

		/// <summary>
		/// Counted live from the DOM.
		/// </summary>
		public int GetWriteRegistryValueCount() {
			return DomChildCount(NodeType.Element, "", "WriteRegistryValue");
		}
		public int WriteRegistryValueCount {
			get {
				return DomChildCount(NodeType.Element, "", "WriteRegistryValue");
			}
		}

		public bool HasWriteRegistryValue() {
			return HasDomChild(NodeType.Element, "", "WriteRegistryValue");
		}

		/// <summary>
		/// The index is among WriteRegistryValue children only.
		/// </summary>
		public WriteRegistryValueType GetWriteRegistryValueAt(int index) {
			return new WriteRegistryValueType(GetDomChildAt(NodeType.Element, "", "WriteRegistryValue", index));
		}
		public XmlNode GetStartingWriteRegistryValueCursor() {
			return GetDomFirstChild(NodeType.Element, "", "WriteRegistryValue");
		}
		public XmlNode GetAdvancedWriteRegistryValueCursor(XmlNode curNode) {
			return GetDomNextChild(NodeType.Element, "", "WriteRegistryValue", curNode);
		}

		/// <summary>
		/// Rejects a null cursor with Out of range.
		/// </summary>
		public WriteRegistryValueType GetWriteRegistryValueValueAtCursor(XmlNode curNode) {
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new WriteRegistryValueType(curNode);
		}


		/// <summary>
		/// Index 0 without a presence check.
		/// </summary>
		public WriteRegistryValueType GetWriteRegistryValue() {
			return GetWriteRegistryValueAt(0);
		}
		public WriteRegistryValueType WriteRegistryValue {
			get {
				return GetWriteRegistryValueAt(0);
			}
		}

		public void RemoveWriteRegistryValueAt(int index) {
			RemoveDomChildAt(NodeType.Element, "", "WriteRegistryValue", index);
		}
		/// <summary>
		/// Removes index 0 repeatedly until no WriteRegistryValue child remains.
		/// </summary>
		public void RemoveWriteRegistryValue() {
			while (HasWriteRegistryValue())
				RemoveWriteRegistryValueAt(0);
		}

		public void AddWriteRegistryValue(WriteRegistryValueType newValue) {
			AppendDomElement("", "WriteRegistryValue", newValue);
		}
		public void InsertWriteRegistryValueAt(WriteRegistryValueType newValue, int index) {
			InsertDomElementAt("", "WriteRegistryValue", index, newValue);
		}
		public void ReplaceWriteRegistryValueAt(WriteRegistryValueType newValue, int index) {
			ReplaceDomElementAt("", "WriteRegistryValue", index, newValue);
		}
		#endregion // WriteRegistryValue accessor methods

		#region WriteRegistryValue collection enumerator class
		/// <summary>
		/// foreach source for WriteRegistryValue children.
		/// </summary>
		public class WriteRegistryValueCollection : System.Collections.IEnumerable
		{
			private ApplicationStepsType parent;
			public ApplicationStepsType Parent {
				set { this.parent = value; }
			}
			public WriteRegistryValueEnumerator GetEnumerator() {
				return new WriteRegistryValueEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
		#endregion // WriteRegistryValue collection enumerator class

		#region WriteRegistryValue enumerator
		public class WriteRegistryValueEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private ApplicationStepsType parent;
			public WriteRegistryValueEnumerator(ApplicationStepsType par) 
			{
				parent = par;
				nIndex = -1;
			}
			public void Reset() 
			{
				nIndex = -1;
			}
			/// <summary>
			/// Pre-increments from -1 and compares with the live count: with zero children the
			/// first call already returns false.
			/// </summary>
			public bool MoveNext() 
			{
				nIndex++;
				return(nIndex < parent.WriteRegistryValueCount );
			}
			public WriteRegistryValueType Current 
			{
				get 
				{
					return(parent.GetWriteRegistryValueAt(nIndex));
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
		#endregion // WriteRegistryValue enumerator


		#region Collection members and init
		/// <summary>
		/// Each field is built by its initializer before any constructor body runs, but its parent
		/// stays null until SetCollectionParents assigns this instance. The fields are public, so
		/// reassigning one replaces the linked collection.
		/// </summary>
		public CopyFileCollection	MyCopyFiles = new CopyFileCollection();
		public DeleteFileCollection	MyDeleteFiles = new DeleteFileCollection();
		public RunCollection	MyRuns = new RunCollection();
		public ApplyFileGroupCollection	MyApplyFileGroups = new ApplyFileGroupCollection();
		public UnApplyFileGroupCollection	MyUnApplyFileGroups = new UnApplyFileGroupCollection();
		public WriteIniValueCollection	MyWriteIniValues = new WriteIniValueCollection();
		public WriteRegistryValueCollection	MyWriteRegistryValues = new WriteRegistryValueCollection();

		/// <summary>
		/// Links all seven collections to this instance, and every constructor calls it last. It
		/// must run before any collection is enumerated, since each enumerator reads counts and
		/// items through that parent.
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
		#endregion // Collection members and init
	} // ApplicationStepsType 
} // BelviFen
