/*
 * Wraps an XML element that carries four string attributes, Filename, Section, Key and
 * ValueToWrite, and gives each the same set of count, read, cursor, add, insert, replace and
 * remove methods. Each of those methods calls an inherited DOM helper with the attribute node
 * kind, an empty namespace and the attribute name. Four nested collection and enumerator pairs let
 * callers walk each attribute with foreach. Every constructor calls SetCollectionParents so the
 * collections point back at this node. Enumerators read the live count and value from the node at
 * each step and keep no copy of the data.
 */
namespace ZalteTix {
using System;
using System.Collections;
using System.Xml;
using Altova.Xml;
using Altova.Types;

/// <summary>
/// Declares a minimum and maximum of one for each attribute, but Add, Insert and Replace do not
/// check those limits, so the declared counts are only information for callers.
/// </summary>
public class WriteIniValueType : Altova.Xml.Node
{
	#region Forward constructors

	/// <summary>
	/// The collection fields are built by their initializers before any constructor body runs and
	/// start with no parent. Each constructor must end with SetCollectionParents, or the
	/// enumerators would dereference a null parent on their first MoveNext.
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

	#endregion // Forward constructors

	/// <summary>
	/// Visits every node of each of the four attribute names in turn and hands each node to
	/// InternalAdjustPrefix with false. The loop re-reads the count on every pass instead of
	/// caching it.
	/// </summary>
	public override void AdjustPrefix()
	{
		for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Filename"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Filename", i);
				InternalAdjustPrefix(DOMNode, false);
			}

		for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Section"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Section", i);
				InternalAdjustPrefix(DOMNode, false);
			}

		for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Key"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Key", i);
				InternalAdjustPrefix(DOMNode, false);
			}

		for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "ValueToWrite"); ++i)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", i);
				InternalAdjustPrefix(DOMNode, false);
			}
	}

	#region Filename accessor methods

	/// <summary>
	/// Fixed bounds for Filename: at least one and at most one. The getter method and the property
	/// return the same constant.
	/// </summary>
	public int GetFilenameMinCount()
		{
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

	/// <summary>
	/// Counts the attribute nodes named Filename with an empty namespace. Zero means the attribute
	/// is absent.
	/// </summary>
	public int GetFilenameCount()
	{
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

	/// <summary>
	/// Finds the Filename node at the given position and wraps its text in a SchemaString.
	/// Filename, GetFilename and the enumerator all read through this method.
	/// </summary>
	public SchemaString GetFilenameAt(int index)
	{
		return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Filename", index)));
	}

	/// <summary>
	/// Cursor walk: start with this node, pass it to GetAdvancedFilenameCursor to get the next one,
	/// and stop when the result is null.
	/// </summary>
	public XmlNode GetStartingFilenameCursor()
	{
		return GetDomFirstChild( NodeType.Attribute, "", "Filename" );
	}

	public XmlNode GetAdvancedFilenameCursor( XmlNode curNode )
	{
		return GetDomNextChild( NodeType.Attribute, "", "Filename", curNode );
	}

	/// <summary>
	/// A null cursor, which marks the end of a cursor walk, raises XmlException "Out of range"
	/// instead of returning an empty value.
	/// </summary>
	public SchemaString GetFilenameValueAtCursor(XmlNode curNode)
	{
		if (curNode == null){
			throw new Altova.Xml.XmlException("Out of range");
		}
		return new SchemaString(curNode.Value);
	}

	
	/// <summary>
	/// Reads only position 0. Whether an absent attribute throws depends on the inherited lookup.
	/// </summary>
	public SchemaString GetFilename() {
		return GetFilenameAt(0);
	}

	public SchemaString Filename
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

	/// <summary>
	/// Always removes position 0 and then re-checks HasFilename, so the loop never relies on
	/// positions that move after a removal. With two matches, it removes position 0, the second
	/// match becomes position 0, it removes that too, and HasFilename turns false.
	/// </summary>
	public void RemoveFilename()
	{
		while (HasFilename())
			RemoveFilenameAt(0);
	}

	/// <summary>
	/// The value is stored as its ToString text, so a SchemaString round-trips through
	/// GetFilenameAt as plain text.
	/// </summary>
	public void AddFilename(SchemaString newValue)
	{
		AppendDomChild(NodeType.Attribute, "", "Filename", newValue.ToString() );
	}

	public void InsertFilenameAt(SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "Filename", index, newValue.ToString() );
	}

	public void ReplaceFilenameAt(SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "Filename", index, newValue.ToString() );
	}


	#endregion // Filename accessor methods

	#region Section accessor methods

	/// <summary>
	/// Section follows the same pattern as Filename, with a fixed minimum and maximum of one.
	/// </summary>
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

	public bool HasSection()
	{
		return HasDomChild(NodeType.Attribute, "", "Section");
	}

	public SchemaString GetSectionAt(int index)
	{
		return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Section", index)));
	}

	public XmlNode GetStartingSectionCursor()
	{
		return GetDomFirstChild( NodeType.Attribute, "", "Section" );
	}

	public XmlNode GetAdvancedSectionCursor( XmlNode curNode )
	{
		return GetDomNextChild( NodeType.Attribute, "", "Section", curNode );
	}

	/// <summary>
	/// Same end-of-walk rule as the Filename cursor: null throws "Out of range".
	/// </summary>
	public SchemaString GetSectionValueAtCursor(XmlNode curNode)
	{
		if (curNode == null){
			throw new Altova.Xml.XmlException("Out of range");
		}
		return new SchemaString(curNode.Value);
	}

	
	public SchemaString GetSection() {
		return GetSectionAt(0);
	}

	public SchemaString Section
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

	/// <summary>
	/// Removes from position 0 until no Section remains, as RemoveFilename does.
	/// </summary>
	public void RemoveSection()
	{
		while (HasSection())
			RemoveSectionAt(0);
	}

	public void AddSection(SchemaString newValue)
	{
		AppendDomChild(NodeType.Attribute, "", "Section", newValue.ToString() );
	}

	public void InsertSectionAt(SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "Section", index, newValue.ToString() );
	}

	public void ReplaceSectionAt(SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "Section", index, newValue.ToString() );
	}


	#endregion // Section accessor methods

	#region Key accessor methods

	/// <summary>
	/// Key follows the same pattern, with bounds of one and one.
	/// </summary>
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

	public SchemaString GetKeyAt(int index)
	{
		return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Key", index)));
	}

	public XmlNode GetStartingKeyCursor()
	{
		return GetDomFirstChild( NodeType.Attribute, "", "Key" );
	}

	public XmlNode GetAdvancedKeyCursor( XmlNode curNode )
	{
		return GetDomNextChild( NodeType.Attribute, "", "Key", curNode );
	}

	/// <summary>
	/// A null cursor throws instead of reading past the last Key.
	/// </summary>
	public SchemaString GetKeyValueAtCursor(XmlNode curNode)
	{
		if (curNode == null){
			throw new Altova.Xml.XmlException("Out of range");
		}
		return new SchemaString(curNode.Value);
	}

	
	public SchemaString GetKey() {
		return GetKeyAt(0);
	}

	public SchemaString Key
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

	/// <summary>
	/// Repeats the remove-first loop until HasKey is false.
	/// </summary>
	public void RemoveKey()
	{
		while (HasKey())
			RemoveKeyAt(0);
	}

	public void AddKey(SchemaString newValue)
	{
		AppendDomChild(NodeType.Attribute, "", "Key", newValue.ToString() );
	}

	public void InsertKeyAt(SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "Key", index, newValue.ToString() );
	}

	public void ReplaceKeyAt(SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "Key", index, newValue.ToString() );
	}


	#endregion // Key accessor methods

	#region ValueToWrite accessor methods

	/// <summary>
	/// ValueToWrite has the same accessors and bounds of one and one.
	/// </summary>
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

	public SchemaString GetValueToWriteAt(int index)
	{
		return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", index)));
	}

	public XmlNode GetStartingValueToWriteCursor()
	{
		return GetDomFirstChild( NodeType.Attribute, "", "ValueToWrite" );
	}

	public XmlNode GetAdvancedValueToWriteCursor( XmlNode curNode )
	{
		return GetDomNextChild( NodeType.Attribute, "", "ValueToWrite", curNode );
	}

	/// <summary>
	/// Throws "Out of range" on a null cursor, matching the other three attributes.
	/// </summary>
	public SchemaString GetValueToWriteValueAtCursor(XmlNode curNode)
	{
		if (curNode == null){
			throw new Altova.Xml.XmlException("Out of range");
		}
		return new SchemaString(curNode.Value);
	}

	
	public SchemaString GetValueToWrite() {
		return GetValueToWriteAt(0);
	}

	public SchemaString ValueToWrite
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

	/// <summary>
	/// Clears every ValueToWrite node by repeatedly removing position 0.
	/// </summary>
	public void RemoveValueToWrite()
	{
		while (HasValueToWrite())
			RemoveValueToWriteAt(0);
	}

	public void AddValueToWrite(SchemaString newValue)
	{
		AppendDomChild(NodeType.Attribute, "", "ValueToWrite", newValue.ToString() );
	}

	public void InsertValueToWriteAt(SchemaString newValue, int index)
	{
		InsertDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString() );
	}

	public void ReplaceValueToWriteAt(SchemaString newValue, int index)
	{
		ReplaceDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString() );
	}


	#endregion // ValueToWrite accessor methods

	#region Collections

	/// <summary>
	/// One collection per attribute, for foreach use. They get their parent only through
	/// SetCollectionParents.
	/// </summary>
	public FilenameCollection MyFilenames = new FilenameCollection();

	public SectionCollection MySections = new SectionCollection();

	public KeyCollection MyKeys = new KeyCollection();

	public ValueToWriteCollection MyValueToWrites = new ValueToWriteCollection();


	/// <summary>
	/// The typed GetEnumerator lets foreach produce SchemaString items directly. The explicit
	/// IEnumerable version forwards to it for non-generic callers.
	/// </summary>
	public class FilenameCollection : System.Collections.IEnumerable {
		private WriteIniValueType parent;

		public WriteIniValueType Parent {
			set { 
				parent = value;
			}
		}

		public FilenameEnumerator GetEnumerator() {
			return new FilenameEnumerator(parent);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator(){ 
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Starts at -1 so the first MoveNext lands on position 0. With one Filename, MoveNext checks 0
	/// &lt; 1 and returns true, then checks 1 &lt; 1 and returns false.
	/// </summary>
	public class FilenameEnumerator : System.Collections.IEnumerator {
		private int nIndex;
		private WriteIniValueType parent;
		
		public FilenameEnumerator(WriteIniValueType par) {
			parent = par;
			nIndex = -1;
		}

		public void	Reset() {
			nIndex = -1;
		}
		
		public bool MoveNext() {
			nIndex++;
			// Compares against the live count, so adding or removing Filename nodes during a walk
			// changes where the walk ends.
			return(nIndex < parent.FilenameCount);
		}

		/// <summary>
		/// Reads the node again on every access, so Current reflects a Replace made after MoveNext.
		/// Reading it before the first MoveNext asks for position -1.
		/// </summary>
		public SchemaString Current {
			get {
				return(parent.GetFilenameAt(nIndex));
			}
		}

		object System.Collections.IEnumerator.Current {
			get {
				return(Current);
			}
		}
	}

	/// <summary>
	/// Section view for foreach, wired to its parent the same way as FilenameCollection.
	/// </summary>
	public class SectionCollection : System.Collections.IEnumerable {
		private WriteIniValueType parent;

		public WriteIniValueType Parent {
			set { 
				parent = value;
			}
		}

		public SectionEnumerator GetEnumerator() {
			return new SectionEnumerator(parent);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator(){ 
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Same index rules as FilenameEnumerator, bounded by the live SectionCount.
	/// </summary>
	public class SectionEnumerator : System.Collections.IEnumerator {
		private int nIndex;
		private WriteIniValueType parent;
		
		public SectionEnumerator(WriteIniValueType par) {
			parent = par;
			nIndex = -1;
		}

		public void	Reset() {
			nIndex = -1;
		}
		
		public bool MoveNext() {
			nIndex++;
			return(nIndex < parent.SectionCount);
		}

		public SchemaString Current {
			get {
				return(parent.GetSectionAt(nIndex));
			}
		}

		object System.Collections.IEnumerator.Current {
			get {
				return(Current);
			}
		}
	}

	/// <summary>
	/// Key view for foreach, parented by SetCollectionParents.
	/// </summary>
	public class KeyCollection : System.Collections.IEnumerable {
		private WriteIniValueType parent;

		public WriteIniValueType Parent {
			set { 
				parent = value;
			}
		}

		public KeyEnumerator GetEnumerator() {
			return new KeyEnumerator(parent);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator(){ 
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Walks Key positions from 0 up to the live KeyCount.
	/// </summary>
	public class KeyEnumerator : System.Collections.IEnumerator {
		private int nIndex;
		private WriteIniValueType parent;
		
		public KeyEnumerator(WriteIniValueType par) {
			parent = par;
			nIndex = -1;
		}

		public void	Reset() {
			nIndex = -1;
		}
		
		public bool MoveNext() {
			nIndex++;
			return(nIndex < parent.KeyCount);
		}

		public SchemaString Current {
			get {
				return(parent.GetKeyAt(nIndex));
			}
		}

		object System.Collections.IEnumerator.Current {
			get {
				return(Current);
			}
		}
	}

	/// <summary>
	/// ValueToWrite view for foreach, parented like the other three.
	/// </summary>
	public class ValueToWriteCollection : System.Collections.IEnumerable {
		private WriteIniValueType parent;

		public WriteIniValueType Parent {
			set { 
				parent = value;
			}
		}

		public ValueToWriteEnumerator GetEnumerator() {
			return new ValueToWriteEnumerator(parent);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator(){ 
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Walks ValueToWrite positions from 0 up to the live ValueToWriteCount, reading each value
	/// fresh.
	/// </summary>
	public class ValueToWriteEnumerator : System.Collections.IEnumerator {
		private int nIndex;
		private WriteIniValueType parent;
		
		public ValueToWriteEnumerator(WriteIniValueType par) {
			parent = par;
			nIndex = -1;
		}

		public void	Reset() {
			nIndex = -1;
		}
		
		public bool MoveNext() {
			nIndex++;
			return(nIndex < parent.ValueToWriteCount);
		}

		public SchemaString Current {
			get {
				return(parent.GetValueToWriteAt(nIndex));
			}
		}

		object System.Collections.IEnumerator.Current {
			get {
				return(Current);
			}
		}
	}

	#endregion // Collections


	/// <summary>
	/// Links each of the four collections back to this node. Every constructor calls it, and it can
	/// run more than once without harm, since each call only overwrites the same four parent
	/// references.
	/// </summary>
	private void SetCollectionParents()
	{

		this.MyFilenames.Parent = this;

		this.MySections.Parent = this;

		this.MyKeys.Parent = this;

		this.MyValueToWrites.Parent = this;
	}

}
}
