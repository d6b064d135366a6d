/*
 * Wraps three XML element shapes as typed node classes on the Altova runtime. Each class reads and
 * writes a fixed set of attributes on its DOM node: a single directory attribute, a
 * FileToExtract/TargetPath pair, or a Path/Length/Hash triple. Every attribute gets the same set
 * of members: constant schema bounds, a live count, indexed get, insert, replace and remove, a
 * cursor walk, and a nested enumerator plus collection for foreach. No attribute value is kept in
 * a field; each call goes through base-class DOM helpers and sees the node as it is at that
 * moment. Each constructor calls SetCollectionParents so the public collection fields point back
 * at the owning node before anyone enumerates them.
 */
namespace ZalteTix {
    using System;  // for Int32 etc.
    using System.Globalization;  // for CultureInfo
    using System.Collections;  // for IEnumerator
    using System.Text;  // for StringBuilder
    using System.Xml;  // for XmlElement and XmlNode
    using Altova.Xml;  // Altova runtime namespace
    using Altova.Types;  // Altova type library
    
    
    #region ExtractAllType
    /// <summary>
    /// Typed view over an XML node that carries a TargetDirectory attribute. The four constructors
    /// differ only in what they hand to the Altova base class, and all of them then bind
    /// MyTargetDirectorys to this instance.
    /// </summary>
    public class ExtractAllType : Altova.Xml.Node {
        #region Constructors
        public ExtractAllType() : base() {
            // C# runs field initializers before the base constructor, so MyTargetDirectorys
            // already exists here and only its back reference needs setting.
            SetCollectionParents();
        }
        public ExtractAllType(XmlDocument doc) : base(doc) {
            SetCollectionParents();
        }
        /// <summary>
        /// Wraps an existing DOM node, so values are read from whatever attributes that node
        /// already holds.
        /// </summary>
        public ExtractAllType(XmlNode node) : base(node) {
            SetCollectionParents();
        }
        public ExtractAllType(Altova.Xml.Node node) : base(node) {
            SetCollectionParents();
        }
        /// <summary>
        /// Takes each TargetDirectory attribute by index and passes it to the base class's prefix
        /// adjustment with false. DomChildCount is re-read on every check of the loop condition.
        /// </summary>
        public override void AdjustPrefix() {
            for (int i_TargetDirectory = 0; i_TargetDirectory < DomChildCount(NodeType.Attribute, "", "TargetDirectory"); ++i_TargetDirectory) {
                XmlNode DOMNode_TargetDirectory = GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", i_TargetDirectory);
                InternalAdjustPrefix(DOMNode_TargetDirectory, false);
                    
            }
        }
        #endregion // Constructors


        #region TargetDirectory accessor methods

        /// <summary>
        /// MinCount and MaxCount are both the constant 1, so exactly one TargetDirectory is
        /// expected. None of the add, insert or remove members here compares against them, so
        /// callers that must keep the node within these bounds check TargetDirectoryCount
        /// themselves.
        /// </summary>
        public int GetTargetDirectoryMinCount() {
            return 1;
        }
        public int TargetDirectoryMinCount { 
            get {
                return 1;
            } 
        }

        
        public int GetTargetDirectoryMaxCount() { return 1; }
        public int TargetDirectoryMaxCount { get { return 1; } }

        /// <summary>
        /// The count comes from the DOM rather than a field, and the enumerator's MoveNext reads it
        /// again on every step.
        /// </summary>
        public int GetTargetDirectoryCount() {
            return DomChildCount(NodeType.Attribute, "", "TargetDirectory");
        }
        public int TargetDirectoryCount { 
            get {
                return DomChildCount(NodeType.Attribute, "", "TargetDirectory");
            } 
        }

        public bool HasTargetDirectory() {
            return HasDomChild(NodeType.Attribute, "", "TargetDirectory");
        }
        
        /// <summary>
        /// Fetches the index-th TargetDirectory attribute, reads its text through GetDomNodeValue,
        /// and wraps the text in a new SchemaString. Index 0 is the only position a node within the
        /// schema bounds has.
        /// </summary>
        public SchemaString GetTargetDirectoryAt(int index)  {
            return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", index)));
        }
        /// <summary>
        /// For a cursor walk, start here, pass each node back to GetAdvancedTargetDirectoryCursor
        /// to get the next one, and read each node with GetTargetDirectoryValueAtCursor. Stop when
        /// the cursor is null.
        /// </summary>
        public XmlNode GetStartingTargetDirectoryCursor() {
            return GetDomFirstChild(NodeType.Attribute, "", "TargetDirectory");
        }
        public XmlNode GetAdvancedTargetDirectoryCursor(XmlNode curNode) {
            return GetDomNextChild(NodeType.Attribute, "", "TargetDirectory", curNode);
        }
        
        /// <summary>
        /// The cursor walk signals its end with null, so reading a null node raises "Out of range".
        /// For any other node, the attribute's own XmlNode.Value is wrapped, not GetDomNodeValue.
        /// </summary>
        public SchemaString GetTargetDirectoryValueAtCursor(XmlNode curNode) {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");

            return new SchemaString(curNode.Value);
        }

        /// <summary>
        /// Shortcut for index 0, the single value the bounds allow. The TargetDirectory property
        /// below does the same.
        /// </summary>
        public SchemaString GetTargetDirectory() {
            return GetTargetDirectoryAt(0);
        }
        public SchemaString TargetDirectory { 
            get {
                return GetTargetDirectoryAt(0);
            } 
        }
        public void RemoveTargetDirectoryAt(int index) {
            RemoveDomChildAt(NodeType.Attribute, "", "TargetDirectory", index);
        }
        /// <summary>
        /// Always removes index 0 until HasTargetDirectory is false, so no attribute is skipped as
        /// later ones shift down. On a node without the attribute, the loop body never runs.
        /// </summary>
        public void RemoveTargetDirectory() {
            while (HasTargetDirectory())
                RemoveTargetDirectoryAt(0);
        }
        /// <summary>
        /// Stores the value's ToString text as a new TargetDirectory attribute. This method does
        /// not check TargetDirectoryMaxCount.
        /// </summary>
        public void AddTargetDirectory(SchemaString newValue) {
            AppendDomChild(NodeType.Attribute, "", "TargetDirectory", newValue.ToString());
        }
        /// <summary>
        /// Takes the value first and the index second, the reverse of the order InsertDomChildAt
        /// receives them.
        /// </summary>
        public void InsertTargetDirectoryAt(SchemaString newValue, int index) {
            InsertDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
        }

        /// <summary>
        /// Overwrites the index-th attribute with the value's ToString text. The argument order
        /// matches InsertTargetDirectoryAt.
        /// </summary>
        public void ReplaceTargetDirectoryAt(SchemaString newValue, int index) {
            ReplaceDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
        }

        #endregion

        /// <summary>
        /// Index-based enumerator holding only the parent node and a position. Every step reads the
        /// DOM afresh, so attributes added or removed during a foreach change the steps that
        /// remain.
        /// </summary>
        public class TargetDirectoryEnumerator : IEnumerator
        {
            int nIndex;
            ExtractAllType parent;
            public TargetDirectoryEnumerator(ExtractAllType par)
            {
                parent = par;
                // Starting at -1 puts the position before the first item, so the first MoveNext
                // lands on index 0.
                nIndex = -1;
            }
            public void Reset()
            {
                nIndex = -1;
            }
            public bool MoveNext()
            {
                // Increments first, then compares with the live count. With one attribute, the
                // first call gives 0 < 1 (true) and the second gives 1 < 1 (false).
                nIndex++;
                return(nIndex < parent.TargetDirectoryCount);
            }
            public SchemaString Current
            {
                get 
				{
                    // Meaningful only after MoveNext has returned true. The value is fetched from
                    // the parent on each read rather than stored.
                    return( parent.GetTargetDirectoryAt(nIndex) );
				}
            }

            /// <summary>
            /// Non-generic view of the same item, returning the typed Current as object.
            /// </summary>
            object IEnumerator.Current
            {
                get 
				{
                    return Current;
				}
            }

        }


        /// <summary>
        /// Lets foreach run over a node's TargetDirectory values. GetEnumerator creates a new
        /// enumerator on each call, tied to the parent last assigned.
        /// </summary>
        public class TargetDirectoryCollection : IEnumerable {            
            ExtractAllType parent;
            
            /// <summary>
            /// Write-only property; SetCollectionParents is where the node's constructors assign
            /// it.
            /// </summary>
            public ExtractAllType Parent
            {
                set 
				{
                    parent = value;
				}
            }

            /// <summary>
            /// Returning the concrete enumerator type lets foreach use the typed SchemaString
            /// Current without a cast. The explicit interface method below serves non-generic
            /// callers.
            /// </summary>
            public TargetDirectoryEnumerator GetEnumerator() 
            {
                return new TargetDirectoryEnumerator(parent);
            }

            IEnumerator IEnumerable.GetEnumerator() 
            {
                return GetEnumerator();
            }
        }



		/// <summary>
		/// Public and not readonly. A collection assigned here from outside has no parent until its
		/// Parent is set, and MoveNext on it would throw NullReferenceException when reading the
		/// parent's count.
		/// </summary>
		public TargetDirectoryCollection MyTargetDirectorys = new TargetDirectoryCollection();





        /// <summary>
        /// Called from every constructor so the collection enumerates this node and no other.
        /// </summary>
        private void SetCollectionParents()
        {
            MyTargetDirectorys.Parent = this;

        }




    
    }
    #endregion // ExtractAllType

    #region ExtractFileType
    /// <summary>
    /// Follows the ExtractAllType pattern for two attributes, FileToExtract and TargetPath, each
    /// with its own accessors, enumerator and collection. The two are separate attributes in the
    /// DOM, so nothing here keeps their counts equal or ties one to the other.
    /// </summary>
    public class ExtractFileType : Altova.Xml.Node {
        #region Constructors
        public ExtractFileType() : base() {
            SetCollectionParents();
        }
        /// <summary>
        /// Same as the other constructors: base setup first, then the two collections are bound.
        /// </summary>
        public ExtractFileType(XmlDocument doc) : base(doc) {
            SetCollectionParents();
        }
        public ExtractFileType(XmlNode node) : base(node) {
            SetCollectionParents();
        }
        public ExtractFileType(Altova.Xml.Node node) : base(node) {
            SetCollectionParents();
        }
        /// <summary>
        /// Adjusts every FileToExtract attribute first, then every TargetPath attribute. Each loop
        /// re-reads its own count on each pass.
        /// </summary>
        public override void AdjustPrefix() {
            for (int i_FileToExtract = 0; i_FileToExtract < DomChildCount(NodeType.Attribute, "", "FileToExtract"); ++i_FileToExtract) {
                XmlNode DOMNode_FileToExtract = GetDomChildAt(NodeType.Attribute, "", "FileToExtract", i_FileToExtract);
                InternalAdjustPrefix(DOMNode_FileToExtract, false);
                    
            }
            for (int i_TargetPath = 0; i_TargetPath < DomChildCount(NodeType.Attribute, "", "TargetPath"); ++i_TargetPath) {
                XmlNode DOMNode_TargetPath = GetDomChildAt(NodeType.Attribute, "", "TargetPath", i_TargetPath);
                InternalAdjustPrefix(DOMNode_TargetPath, false);
                    
            }
        }
        #endregion // Constructors


        #region FileToExtract accessor methods

        /// <summary>
        /// Constant bounds of 1 and 1, as for TargetDirectory. Adding a second FileToExtract is not
        /// refused here.
        /// </summary>
        public int GetFileToExtractMinCount() {
            return 1;
        }
        public int FileToExtractMinCount { 
            get {
                return 1;
            } 
        }

        
        public int GetFileToExtractMaxCount() { return 1; }
        public int FileToExtractMaxCount { get { return 1; } }

        /// <summary>
        /// Live DOM count; the method and the property below return the same value.
        /// </summary>
        public int GetFileToExtractCount() {
            return DomChildCount(NodeType.Attribute, "", "FileToExtract");
        }
        public int FileToExtractCount { 
            get {
                return DomChildCount(NodeType.Attribute, "", "FileToExtract");
            } 
        }

        public bool HasFileToExtract() {
            return HasDomChild(NodeType.Attribute, "", "FileToExtract");
        }
        
        /// <summary>
        /// Reads the index-th FileToExtract through GetDomNodeValue into a new SchemaString. The
        /// value is not cached.
        /// </summary>
        public SchemaString GetFileToExtractAt(int index)  {
            return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "FileToExtract", index)));
        }
        /// <summary>
        /// Starts the same cursor walk as the other attributes. A null result means the node has no
        /// FileToExtract.
        /// </summary>
        public XmlNode GetStartingFileToExtractCursor() {
            return GetDomFirstChild(NodeType.Attribute, "", "FileToExtract");
        }
        public XmlNode GetAdvancedFileToExtractCursor(XmlNode curNode) {
            return GetDomNextChild(NodeType.Attribute, "", "FileToExtract", curNode);
        }
        
        /// <summary>
        /// A null cursor raises "Out of range". Otherwise XmlNode.Value of the attribute node is
        /// wrapped.
        /// </summary>
        public SchemaString GetFileToExtractValueAtCursor(XmlNode curNode) {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");

            return new SchemaString(curNode.Value);
        }

        /// <summary>
        /// Equivalent to GetFileToExtractAt(0), the one value the bounds allow.
        /// </summary>
        public SchemaString GetFileToExtract() {
            return GetFileToExtractAt(0);
        }
        public SchemaString FileToExtract { 
            get {
                return GetFileToExtractAt(0);
            } 
        }
        public void RemoveFileToExtractAt(int index) {
            RemoveDomChildAt(NodeType.Attribute, "", "FileToExtract", index);
        }
        /// <summary>
        /// Removes index 0 repeatedly until none remains, so each call clears all FileToExtract
        /// attributes.
        /// </summary>
        public void RemoveFileToExtract() {
            while (HasFileToExtract())
                RemoveFileToExtractAt(0);
        }
        /// <summary>
        /// Writes the value's ToString text. The TargetPath attribute is left untouched.
        /// </summary>
        public void AddFileToExtract(SchemaString newValue) {
            AppendDomChild(NodeType.Attribute, "", "FileToExtract", newValue.ToString());
        }
        public void InsertFileToExtractAt(SchemaString newValue, int index) {
            InsertDomChildAt(NodeType.Attribute, "", "FileToExtract", index, newValue.ToString());
        }

        /// <summary>
        /// Value comes before index; the replacement text is value.ToString().
        /// </summary>
        public void ReplaceFileToExtractAt(SchemaString newValue, int index) {
            ReplaceDomChildAt(NodeType.Attribute, "", "FileToExtract", index, newValue.ToString());
        }

        #endregion
        #region TargetPath accessor methods

        /// <summary>
        /// TargetPath has its own constant bounds of exactly one, independent of FileToExtract's.
        /// </summary>
        public int GetTargetPathMinCount() {
            return 1;
        }
        public int TargetPathMinCount { 
            get {
                return 1;
            } 
        }

        
        public int GetTargetPathMaxCount() { return 1; }
        public int TargetPathMaxCount { get { return 1; } }

        /// <summary>
        /// Counts TargetPath attributes only, read live from the DOM.
        /// </summary>
        public int GetTargetPathCount() {
            return DomChildCount(NodeType.Attribute, "", "TargetPath");
        }
        public int TargetPathCount { 
            get {
                return DomChildCount(NodeType.Attribute, "", "TargetPath");
            } 
        }

        public bool HasTargetPath() {
            return HasDomChild(NodeType.Attribute, "", "TargetPath");
        }
        
        /// <summary>
        /// Fetches the index-th TargetPath and wraps its text as a SchemaString.
        /// </summary>
        public SchemaString GetTargetPathAt(int index)  {
            return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetPath", index)));
        }
        public XmlNode GetStartingTargetPathCursor() {
            return GetDomFirstChild(NodeType.Attribute, "", "TargetPath");
        }
        public XmlNode GetAdvancedTargetPathCursor(XmlNode curNode) {
            return GetDomNextChild(NodeType.Attribute, "", "TargetPath", curNode);
        }
        
        /// <summary>
        /// Ends a TargetPath cursor walk with "Out of range" on null. Otherwise the attribute's
        /// Value is wrapped.
        /// </summary>
        public SchemaString GetTargetPathValueAtCursor(XmlNode curNode) {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");

            return new SchemaString(curNode.Value);
        }

        /// <summary>
        /// Reads index 0; the TargetPath property below is the same call.
        /// </summary>
        public SchemaString GetTargetPath() {
            return GetTargetPathAt(0);
        }
        public SchemaString TargetPath { 
            get {
                return GetTargetPathAt(0);
            } 
        }
        public void RemoveTargetPathAt(int index) {
            RemoveDomChildAt(NodeType.Attribute, "", "TargetPath", index);
        }
        /// <summary>
        /// Clears all TargetPath attributes by removing index 0 until HasTargetPath is false.
        /// </summary>
        public void RemoveTargetPath() {
            while (HasTargetPath())
                RemoveTargetPathAt(0);
        }
        /// <summary>
        /// Appends the value's ToString text without consulting TargetPathMaxCount.
        /// </summary>
        public void AddTargetPath(SchemaString newValue) {
            AppendDomChild(NodeType.Attribute, "", "TargetPath", newValue.ToString());
        }
        public void InsertTargetPathAt(SchemaString newValue, int index) {
            InsertDomChildAt(NodeType.Attribute, "", "TargetPath", index, newValue.ToString());
        }

        /// <summary>
        /// Replaces the index-th TargetPath text; the value argument comes before the index.
        /// </summary>
        public void ReplaceTargetPathAt(SchemaString newValue, int index) {
            ReplaceDomChildAt(NodeType.Attribute, "", "TargetPath", index, newValue.ToString());
        }

        #endregion

        /// <summary>
        /// Enumerates FileToExtract values by index against the live count, with the same -1 start
        /// as the other enumerators.
        /// </summary>
        public class FileToExtractEnumerator : IEnumerator
        {
            int nIndex;
            ExtractFileType parent;
            public FileToExtractEnumerator(ExtractFileType par)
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
                // The first call moves to 0; this returns false once the index reaches
                // FileToExtractCount.
                return(nIndex < parent.FileToExtractCount);
            }
            public SchemaString Current
            {
                get 
				{
                    // Reads through GetFileToExtractAt, so a removal after MoveNext affects what
                    // is read here.
                    return( parent.GetFileToExtractAt(nIndex) );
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


        /// <summary>
        /// foreach target for FileToExtract; each GetEnumerator call starts a new pass at -1.
        /// </summary>
        public class FileToExtractCollection : IEnumerable {            
            ExtractFileType parent;
            
            public ExtractFileType Parent
            {
                set 
				{
                    parent = value;
				}
            }

            public FileToExtractEnumerator GetEnumerator() 
            {
                return new FileToExtractEnumerator(parent);
            }

            IEnumerator IEnumerable.GetEnumerator() 
            {
                return GetEnumerator();
            }
        }



        /// <summary>
        /// Same index-based walk as FileToExtractEnumerator, but over TargetPath attributes. The
        /// two enumerators advance independently.
        /// </summary>
        public class TargetPathEnumerator : IEnumerator
        {
            int nIndex;
            ExtractFileType parent;
            public TargetPathEnumerator(ExtractFileType par)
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
                // Compares with TargetPathCount, so a foreach over MyTargetPaths stops at the
                // TargetPath count, not at the FileToExtract count.
                return(nIndex < parent.TargetPathCount);
            }
            public SchemaString Current
            {
                get 
				{
                    return( parent.GetTargetPathAt(nIndex) );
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


        /// <summary>
        /// foreach target for TargetPath, bound to its node by SetCollectionParents.
        /// </summary>
        public class TargetPathCollection : IEnumerable {            
            ExtractFileType parent;
            
            public ExtractFileType Parent
            {
                set 
				{
                    parent = value;
				}
            }

            public TargetPathEnumerator GetEnumerator() 
            {
                return new TargetPathEnumerator(parent);
            }

            IEnumerator IEnumerable.GetEnumerator() 
            {
                return GetEnumerator();
            }
        }



		/// <summary>
		/// Both collection fields are created by their initializers before any constructor body
		/// runs.
		/// </summary>
		public FileToExtractCollection MyFileToExtracts = new FileToExtractCollection();
 
		public TargetPathCollection MyTargetPaths = new TargetPathCollection();





        /// <summary>
        /// Binds both collections. Leaving one unbound would make its first MoveNext throw
        /// NullReferenceException on the parent's count.
        /// </summary>
        private void SetCollectionParents()
        {
            MyFileToExtracts.Parent = this;
            MyTargetPaths.Parent = this;

        }




    
    }
    #endregion // ExtractFileType

    #region FileAddType
    /// <summary>
    /// Node with three attributes: Path, Length and Hash. Length is typed SchemaLong while Path and
    /// Hash are SchemaString, and every value sits in the DOM as text.
    /// </summary>
    public class FileAddType : Altova.Xml.Node {
        #region Constructors
        public FileAddType() : base() {
            SetCollectionParents();
        }
        public FileAddType(XmlDocument doc) : base(doc) {
            SetCollectionParents();
        }
        public FileAddType(XmlNode node) : base(node) {
            SetCollectionParents();
        }
        public FileAddType(Altova.Xml.Node node) : base(node) {
            SetCollectionParents();
        }
        /// <summary>
        /// Adjusts Path, then Length, then Hash attributes, each loop by index against its live
        /// count.
        /// </summary>
        public override void AdjustPrefix() {
            for (int i_Path = 0; i_Path < DomChildCount(NodeType.Attribute, "", "Path"); ++i_Path) {
                XmlNode DOMNode_Path = GetDomChildAt(NodeType.Attribute, "", "Path", i_Path);
                InternalAdjustPrefix(DOMNode_Path, false);
                    
            }
            for (int i_Length = 0; i_Length < DomChildCount(NodeType.Attribute, "", "Length"); ++i_Length) {
                XmlNode DOMNode_Length = GetDomChildAt(NodeType.Attribute, "", "Length", i_Length);
                InternalAdjustPrefix(DOMNode_Length, false);
                    
            }
            for (int i_Hash = 0; i_Hash < DomChildCount(NodeType.Attribute, "", "Hash"); ++i_Hash) {
                XmlNode DOMNode_Hash = GetDomChildAt(NodeType.Attribute, "", "Hash", i_Hash);
                InternalAdjustPrefix(DOMNode_Hash, false);
                    
            }
        }
        #endregion // Constructors


        #region Path accessor methods

        /// <summary>
        /// Path bounds are the constant 1 and 1 and are not enforced by the Path mutators.
        /// </summary>
        public int GetPathMinCount() {
            return 1;
        }
        public int PathMinCount { 
            get {
                return 1;
            } 
        }

        
        public int GetPathMaxCount() { return 1; }
        public int PathMaxCount { get { return 1; } }

        public int GetPathCount() {
            return DomChildCount(NodeType.Attribute, "", "Path");
        }
        public int PathCount { 
            get {
                return DomChildCount(NodeType.Attribute, "", "Path");
            } 
        }

        public bool HasPath() {
            return HasDomChild(NodeType.Attribute, "", "Path");
        }
        
        /// <summary>
        /// Reads the index-th Path through GetDomNodeValue into a new SchemaString.
        /// </summary>
        public SchemaString GetPathAt(int index)  {
            return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Path", index)));
        }
        public XmlNode GetStartingPathCursor() {
            return GetDomFirstChild(NodeType.Attribute, "", "Path");
        }
        public XmlNode GetAdvancedPathCursor(XmlNode curNode) {
            return GetDomNextChild(NodeType.Attribute, "", "Path", curNode);
        }
        
        /// <summary>
        /// Null ends the Path cursor walk and raises "Out of range" if read.
        /// </summary>
        public SchemaString GetPathValueAtCursor(XmlNode curNode) {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");

            return new SchemaString(curNode.Value);
        }

        public SchemaString GetPath() {
            return GetPathAt(0);
        }
        public SchemaString Path { 
            get {
                return GetPathAt(0);
            } 
        }
        public void RemovePathAt(int index) {
            RemoveDomChildAt(NodeType.Attribute, "", "Path", index);
        }
        /// <summary>
        /// Removes index 0 repeatedly, so all Path attributes go, and none shift out of reach.
        /// </summary>
        public void RemovePath() {
            while (HasPath())
                RemovePathAt(0);
        }
        public void AddPath(SchemaString newValue) {
            AppendDomChild(NodeType.Attribute, "", "Path", newValue.ToString());
        }
        public void InsertPathAt(SchemaString newValue, int index) {
            InsertDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
        }

        public void ReplacePathAt(SchemaString newValue, int index) {
            ReplaceDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
        }

        #endregion
        #region Length accessor methods

        /// <summary>
        /// Length has the same exactly-one bounds, returned as constants.
        /// </summary>
        public int GetLengthMinCount() {
            return 1;
        }
        public int LengthMinCount { 
            get {
                return 1;
            } 
        }

        
        public int GetLengthMaxCount() { return 1; }
        public int LengthMaxCount { get { return 1; } }

        public int GetLengthCount() {
            return DomChildCount(NodeType.Attribute, "", "Length");
        }
        public int LengthCount { 
            get {
                return DomChildCount(NodeType.Attribute, "", "Length");
            } 
        }

        public bool HasLength() {
            return HasDomChild(NodeType.Attribute, "", "Length");
        }
        
        /// <summary>
        /// The attribute text goes to the SchemaLong string constructor, so text such as 4096 comes
        /// back as a SchemaLong holding that number. What other text does depends on that
        /// constructor.
        /// </summary>
        public SchemaLong GetLengthAt(int index)  {
            return new SchemaLong(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Length", index)));
        }
        public XmlNode GetStartingLengthCursor() {
            return GetDomFirstChild(NodeType.Attribute, "", "Length");
        }
        public XmlNode GetAdvancedLengthCursor(XmlNode curNode) {
            return GetDomNextChild(NodeType.Attribute, "", "Length", curNode);
        }
        
        /// <summary>
        /// Parses XmlNode.Value with the same SchemaLong string constructor; a null node raises
        /// "Out of range" first.
        /// </summary>
        public SchemaLong GetLengthValueAtCursor(XmlNode curNode) {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");

            return new SchemaLong(curNode.Value);
        }

        /// <summary>
        /// Index 0 again; each read parses the attribute text anew.
        /// </summary>
        public SchemaLong GetLength() {
            return GetLengthAt(0);
        }
        public SchemaLong Length { 
            get {
                return GetLengthAt(0);
            } 
        }
        public void RemoveLengthAt(int index) {
            RemoveDomChildAt(NodeType.Attribute, "", "Length", index);
        }
        /// <summary>
        /// Clears all Length attributes by repeatedly removing index 0.
        /// </summary>
        public void RemoveLength() {
            while (HasLength())
                RemoveLengthAt(0);
        }
        /// <summary>
        /// Written as SchemaLong.ToString text, so AddLength followed by GetLength goes number,
        /// text, number.
        /// </summary>
        public void AddLength(SchemaLong newValue) {
            AppendDomChild(NodeType.Attribute, "", "Length", newValue.ToString());
        }
        public void InsertLengthAt(SchemaLong newValue, int index) {
            InsertDomChildAt(NodeType.Attribute, "", "Length", index, newValue.ToString());
        }

        /// <summary>
        /// The replacement text is value.ToString(); the value argument comes before the index, as
        /// in the Insert method.
        /// </summary>
        public void ReplaceLengthAt(SchemaLong newValue, int index) {
            ReplaceDomChildAt(NodeType.Attribute, "", "Length", index, newValue.ToString());
        }

        #endregion
        #region Hash accessor methods

        /// <summary>
        /// Hash bounds are also the constant 1 and 1.
        /// </summary>
        public int GetHashMinCount() {
            return 1;
        }
        public int HashMinCount { 
            get {
                return 1;
            } 
        }

        
        public int GetHashMaxCount() { return 1; }
        public int HashMaxCount { get { return 1; } }

        public int GetHashCount() {
            return DomChildCount(NodeType.Attribute, "", "Hash");
        }
        public int HashCount { 
            get {
                return DomChildCount(NodeType.Attribute, "", "Hash");
            } 
        }

        public bool HasHash() {
            return HasDomChild(NodeType.Attribute, "", "Hash");
        }
        
        /// <summary>
        /// The Hash text is wrapped as a SchemaString as-is; no parsing or checking happens here.
        /// </summary>
        public SchemaString GetHashAt(int index)  {
            return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Hash", index)));
        }
        public XmlNode GetStartingHashCursor() {
            return GetDomFirstChild(NodeType.Attribute, "", "Hash");
        }
        public XmlNode GetAdvancedHashCursor(XmlNode curNode) {
            return GetDomNextChild(NodeType.Attribute, "", "Hash", curNode);
        }
        
        /// <summary>
        /// A null cursor raises "Out of range"; otherwise the Hash attribute's Value is wrapped.
        /// </summary>
        public SchemaString GetHashValueAtCursor(XmlNode curNode) {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");

            return new SchemaString(curNode.Value);
        }

        public SchemaString GetHash() {
            return GetHashAt(0);
        }
        public SchemaString Hash { 
            get {
                return GetHashAt(0);
            } 
        }
        public void RemoveHashAt(int index) {
            RemoveDomChildAt(NodeType.Attribute, "", "Hash", index);
        }
        /// <summary>
        /// Clears every Hash attribute by removing index 0 until HasHash is false.
        /// </summary>
        public void RemoveHash() {
            while (HasHash())
                RemoveHashAt(0);
        }
        /// <summary>
        /// Appends the value's ToString text as a Hash attribute.
        /// </summary>
        public void AddHash(SchemaString newValue) {
            AppendDomChild(NodeType.Attribute, "", "Hash", newValue.ToString());
        }
        public void InsertHashAt(SchemaString newValue, int index) {
            InsertDomChildAt(NodeType.Attribute, "", "Hash", index, newValue.ToString());
        }

        public void ReplaceHashAt(SchemaString newValue, int index) {
            ReplaceDomChildAt(NodeType.Attribute, "", "Hash", index, newValue.ToString());
        }

        #endregion

        /// <summary>
        /// Index-based walk over Path attributes that re-reads PathCount on every MoveNext.
        /// </summary>
        public class PathEnumerator : IEnumerator
        {
            int nIndex;
            FileAddType parent;
            public PathEnumerator(FileAddType par)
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
                // With no Path attribute, the first call compares 0 < 0 and returns false, so
                // foreach runs zero times.
                return(nIndex < parent.PathCount);
            }
            public SchemaString Current
            {
                get 
				{
                    return( parent.GetPathAt(nIndex) );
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


        public class PathCollection : IEnumerable {            
            FileAddType parent;
            
            public FileAddType Parent
            {
                set 
				{
                    parent = value;
				}
            }

            public PathEnumerator GetEnumerator() 
            {
                return new PathEnumerator(parent);
            }

            IEnumerator IEnumerable.GetEnumerator() 
            {
                return GetEnumerator();
            }
        }



        /// <summary>
        /// Walks Length attributes and yields SchemaLong rather than SchemaString.
        /// </summary>
        public class LengthEnumerator : IEnumerator
        {
            int nIndex;
            FileAddType parent;
            public LengthEnumerator(FileAddType par)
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
                // The first call moves from -1 to 0, then compares with the live LengthCount.
                return(nIndex < parent.LengthCount);
            }
            public SchemaLong Current
            {
                get 
				{
                    // Each read parses the attribute text into a new SchemaLong through
                    // GetLengthAt.
                    return( parent.GetLengthAt(nIndex) );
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


        /// <summary>
        /// foreach target whose enumerator yields SchemaLong values.
        /// </summary>
        public class LengthCollection : IEnumerable {            
            FileAddType parent;
            
            public FileAddType Parent
            {
                set 
				{
                    parent = value;
				}
            }

            public LengthEnumerator GetEnumerator() 
            {
                return new LengthEnumerator(parent);
            }

            IEnumerator IEnumerable.GetEnumerator() 
            {
                return GetEnumerator();
            }
        }



        /// <summary>
        /// Same walk over Hash attributes, bound to the FileAddType that created its collection.
        /// </summary>
        public class HashEnumerator : IEnumerator
        {
            int nIndex;
            FileAddType parent;
            public HashEnumerator(FileAddType par)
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
                // Stops once the index reaches HashCount, read fresh on each step.
                return(nIndex < parent.HashCount);
            }
            public SchemaString Current
            {
                get 
				{
                    return( parent.GetHashAt(nIndex) );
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


        /// <summary>
        /// foreach target for Hash, with its parent set by SetCollectionParents.
        /// </summary>
        public class HashCollection : IEnumerable {            
            FileAddType parent;
            
            public FileAddType Parent
            {
                set 
				{
                    parent = value;
				}
            }

            public HashEnumerator GetEnumerator() 
            {
                return new HashEnumerator(parent);
            }

            IEnumerator IEnumerable.GetEnumerator() 
            {
                return GetEnumerator();
            }
        }



		/// <summary>
		/// The three collection fields are created by their initializers and bound to this node in
		/// SetCollectionParents.
		/// </summary>
		public PathCollection MyPaths = new PathCollection();
 
		public LengthCollection MyLengths = new LengthCollection();
 
		public HashCollection MyHashs = new HashCollection();





        /// <summary>
        /// Binds all three collections. Each one reads its own attribute count through this parent
        /// when enumerated.
        /// </summary>
        private void SetCollectionParents()
        {
            MyPaths.Parent = this;
            MyLengths.Parent = this;
            MyHashs.Parent = this;

        }




    
    }
    #endregion // FileAddType
}
