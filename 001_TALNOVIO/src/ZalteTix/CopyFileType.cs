using System;
using System.Xml;
using System.Xml.Schema;
using Altova.Types;

namespace ZalteTix
{
	///
	/// The CopyFile element
	///
	public class CopyFileType : Altova.Xml.Node
	{
		#region Constructors and destructors

		///
		/// Initialize CopyFile
		///
		public CopyFileType()
		{
			// Every constructor must end with SetCollectionParents. The collection fields below
			// are created by their initializers with no parent, and their enumerators read counts
			// and values through that parent.
			SetCollectionParents();
		}
		
		///
		/// Create an instance of CopyFile and initialize it using the data in a DOM node
		///
		public CopyFileType(XmlDocument doc) : base(doc)
		{
			// Wraps the given document and then links the collections back to this instance, as in
			// the parameterless constructor.
			SetCollectionParents();
		}

		///
		/// Create an instance of CopyFile and initialize it using the data in a DOM node
		///
		public CopyFileType(XmlNode node) : base(node)
		{
			// Wraps an existing DOM node such as a CopyFile element read from the manifest.
			// Linking the collections here keeps foreach over MySourcePaths, MyDestPaths and
			// MyForces working on that node.
			SetCollectionParents();
		}

		///
		/// Create an instance of CopyFile and initialize it using data from an existing instance
		///
		public CopyFileType(Altova.Xml.Node node) : base(node)
		{
			// Builds on the node held by another wrapper. The collections still need this instance
			// as their parent because they are per-instance fields.
			SetCollectionParents();
		}

		//<summary>
		// Tells all data in the node to adjust its prefix using the current set of prefix-to-namespace mappings
		//</summary>
		public override void AdjustPrefix()
		{
			// SourcePath, DestPath and Force are unqualified attributes, so the namespace argument
			// is empty. Each match is passed with false because an attribute has no children to
			// descend into.
			for (int i = 0; i < this.DomChildCount(NodeType.Attribute, "", "SourcePath"); ++i)
			{
				// The count is read again on every pass, so it reflects the DOM as it stands at
				// each step.
				XmlNode DOMNode = this.GetDomChildAt(NodeType.Attribute, "", "SourcePath", i);
				Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
			}
			// Same treatment for DestPath, which is also held as an attribute.
			for (int i = 0; i < this.DomChildCount(NodeType.Attribute, "", "DestPath"); ++i)
			{
				XmlNode DOMNode = this.GetDomChildAt(NodeType.Attribute, "", "DestPath", i);
				Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
			}
			// Force is optional, so this loop may run zero times.
			for (int i = 0; i < this.DomChildCount(NodeType.Attribute, "", "Force"); ++i)
			{
				XmlNode DOMNode = this.GetDomChildAt(NodeType.Attribute, "", "Force", i);
				Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
			}
		}

		#endregion // Constructors and destructors

		#region Accessor methods for SourcePath property

		//<summary>
		// Gets the minimum number of SourcePath
		//</summary>
		//<returns>
		// The minimum number of occurences of the SourcePath element
		//</returns>
		public int GetSourcePathMinCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the minimum number of SourcePath
		//</summary>
		//<returns>
		// The minimum number of occurences of the SourcePath element
		//</returns>
		public int SourcePathMinCount
		{
			// Fixed at 1: SourcePath is required on every CopyFile instruction.
			get {return this.GetSourcePathMinCount();}
		}

		//<summary>
		// Gets the maximum number of SourcePath
		//</summary>
		//<returns>
		// The maximum number of occurences of the SourcePath element
		//</returns>
		public int GetSourcePathMaxCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the maximum number of SourcePath
		//</summary>
		//<returns>
		// The maximum number of occurences of the SourcePath element
		//</returns>
		public int SourcePathMaxCount
		{
			// Fixed at 1, together with the minimum of 1: exactly one SourcePath is expected.
			// Nothing in the Add or Insert methods checks this limit.
			get {return this.GetSourcePathMaxCount();}
		}

		//<summary>
		// Gets how many occurences exist of the SourcePath element
		//</summary>
		//<returns>
		// The current number of occurences of the SourcePath element
		//</returns>
		public int GetSourcePathCount() 
		{
			// A live count of SourcePath attributes on the DOM node, not a cached value. It can be
			// 0 on a node built from incomplete input even though the minimum is 1.
			return this.DomChildCount(NodeType.Attribute, "", "SourcePath");
		}
		
		//<summary>
		// Gets how many occurences exist of the SourcePath element
		//</summary>
		//<returns>
		// The current number of occurences of the SourcePath element
		//</returns>
		public int SourcePathCount
		{
			get {return this.GetSourcePathCount();}
		}

		//<summary>
		// Checks if this element exists at least one time
		//</summary>
		//<returns>
		// True if this element exists, false if the element does not exist
		//</returns>
		public bool HasSourcePath() 
		{
			// Check this before reading SourcePath when the node may come from an incomplete
			// manifest, since the indexed getters assume an entry exists.
			return this.HasDomChild(NodeType.Attribute, "", "SourcePath");
		}

		#region GetSourcePathAt

		//<summary>
		// Returns the value of the SourcePath element at specified index
		//</summary>
		//<param name="index">
		// Zero-based index of the element to fetch
		//</param>
		//<returns>
		// The value of the element at the specified index
		//</returns>
		//<remarks>
		// Use GetSourcePathCount to find the number of SourcePath elements.
		//</remarks>
		public SchemaString GetSourcePathAt(int index) 
		{
			// Each call builds a new SchemaString from the attribute text. Changing the returned
			// value does not write back to the XML; use ReplaceSourcePathAt for that.
			return new SchemaString(Altova.Xml.Node.GetDomNodeValue(this.GetDomChildAt(NodeType.Attribute, "", "SourcePath", index)));
		}
		#endregion // GetSourcePathAt

		#region cursor-based access method: GetStartingSourcePathCursor
		//<summary>
		// Begins enumeration using a cursor over all SourcePath elements
		//</summary>
		//<returns>
		// Returns a cursor positioned at the first SourcePath element
		//</returns>
		public System.Xml.XmlNode GetStartingSourcePathCursor()
		{
			 // The cursor is the DOM attribute node itself. Pass it to GetAdvancedSourcePathCursor
			 // and GetSourcePathValueAtCursor.
			 return this.GetDomFirstChild(NodeType.Attribute, "", "SourcePath");
		}
		#endregion // GetStartingSourcePathCursor

		#region cursor-based access method: GetAdvancedSourcePathCursor
		//<summary>
		// Advances collection using a cursor
		//</summary>
		//<returns>
		// Advances the cursor position over SourcePath element
		//</returns>
		public System.Xml.XmlNode GetAdvancedSourcePathCursor(System.Xml.XmlNode curNode)
		{
			// Steps from curNode to the next SourcePath attribute on this node.
			return this.GetDomNextChild(NodeType.Attribute, "", "SourcePath", curNode);
		}
		#endregion // GetAdvancedSourcePathCursor

		#region cursor-based access method: GetSourcePathValueAtCursor
		//<summary>
		// Returns the value of the SourcePath element at cursor
		//</summary>
		//<param name="curNode">
		// cursor (node pointer) location
		//</param>
		//<returns>
		// The value of the element at the specified cursor
		//</returns>
		//<remarks>
		// Use GetStartingSourcePathCursor to create cursor for enumeration.
		//</remarks>
		public SchemaString GetSourcePathValueAtCursor(System.Xml.XmlNode curNode) 
		{
			// A null cursor is rejected with "Out of range" instead of failing when its Value is
			// read.
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			// Reads the raw attribute text directly from the cursor node, without looking it up
			// again by index.
			return new SchemaString(curNode.Value);
		}
		#endregion // GetSourcePathValueAtCursor

		#region GetSourcePath
		//<summary>
		// Returns the value of the SourcePath element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the SourcePath element at index 0.
		// Use GetSourcePathCount to find the number of SourcePath elements.
		//</remarks>
		public SchemaString GetSourcePath() 
		{
			// Always index 0, which matches the single allowed occurrence.
			return this.GetSourcePathAt(0);
		}
		#endregion // GetSourcePath

		//<summary>
		// Returns the value of the SourcePath element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the element at index 0.
		// Use GetSourcePathCount to find the number of SourcePath elements.
		//</remarks>
		public SchemaString SourcePath
		{
			// Property form of GetSourcePath. It goes through the same index-0 lookup, so the same
			// presence rule applies.
			get {return this.GetSourcePathAt(0);}
		}
		#endregion
		#region Accessor methods for DestPath property

		//<summary>
		// Gets the minimum number of DestPath
		//</summary>
		//<returns>
		// The minimum number of occurences of the DestPath element
		//</returns>
		public int GetDestPathMinCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the minimum number of DestPath
		//</summary>
		//<returns>
		// The minimum number of occurences of the DestPath element
		//</returns>
		public int DestPathMinCount
		{
			// Fixed at 1: DestPath is required, like SourcePath.
			get {return this.GetDestPathMinCount();}
		}

		//<summary>
		// Gets the maximum number of DestPath
		//</summary>
		//<returns>
		// The maximum number of occurences of the DestPath element
		//</returns>
		public int GetDestPathMaxCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the maximum number of DestPath
		//</summary>
		//<returns>
		// The maximum number of occurences of the DestPath element
		//</returns>
		public int DestPathMaxCount
		{
			// At most one DestPath, so one CopyFile instruction names exactly one destination.
			get {return this.GetDestPathMaxCount();}
		}

		//<summary>
		// Gets how many occurences exist of the DestPath element
		//</summary>
		//<returns>
		// The current number of occurences of the DestPath element
		//</returns>
		public int GetDestPathCount() 
		{
			// Live count of DestPath attributes. A consumer should not assume it is 1 without
			// checking.
			return this.DomChildCount(NodeType.Attribute, "", "DestPath");
		}
		
		//<summary>
		// Gets how many occurences exist of the DestPath element
		//</summary>
		//<returns>
		// The current number of occurences of the DestPath element
		//</returns>
		public int DestPathCount
		{
			get {return this.GetDestPathCount();}
		}

		//<summary>
		// Checks if this element exists at least one time
		//</summary>
		//<returns>
		// True if this element exists, false if the element does not exist
		//</returns>
		public bool HasDestPath() 
		{
			// Use this to tell a missing destination apart from an empty one before reading
			// DestPath.
			return this.HasDomChild(NodeType.Attribute, "", "DestPath");
		}

		#region GetDestPathAt

		//<summary>
		// Returns the value of the DestPath element at specified index
		//</summary>
		//<param name="index">
		// Zero-based index of the element to fetch
		//</param>
		//<returns>
		// The value of the element at the specified index
		//</returns>
		//<remarks>
		// Use GetDestPathCount to find the number of DestPath elements.
		//</remarks>
		public SchemaString GetDestPathAt(int index) 
		{
			// Returns a fresh SchemaString built from the attribute text on each call.
			return new SchemaString(Altova.Xml.Node.GetDomNodeValue(this.GetDomChildAt(NodeType.Attribute, "", "DestPath", index)));
		}
		#endregion // GetDestPathAt

		#region cursor-based access method: GetStartingDestPathCursor
		//<summary>
		// Begins enumeration using a cursor over all DestPath elements
		//</summary>
		//<returns>
		// Returns a cursor positioned at the first DestPath element
		//</returns>
		public System.Xml.XmlNode GetStartingDestPathCursor()
		{
			 // Starting cursor over DestPath attributes. The cursor is the attribute node itself.
			 return this.GetDomFirstChild(NodeType.Attribute, "", "DestPath");
		}
		#endregion // GetStartingDestPathCursor

		#region cursor-based access method: GetAdvancedDestPathCursor
		//<summary>
		// Advances collection using a cursor
		//</summary>
		//<returns>
		// Advances the cursor position over DestPath element
		//</returns>
		public System.Xml.XmlNode GetAdvancedDestPathCursor(System.Xml.XmlNode curNode)
		{
			// Advances from curNode to the next DestPath attribute.
			return this.GetDomNextChild(NodeType.Attribute, "", "DestPath", curNode);
		}
		#endregion // GetAdvancedDestPathCursor

		#region cursor-based access method: GetDestPathValueAtCursor
		//<summary>
		// Returns the value of the DestPath element at cursor
		//</summary>
		//<param name="curNode">
		// cursor (node pointer) location
		//</param>
		//<returns>
		// The value of the element at the specified cursor
		//</returns>
		//<remarks>
		// Use GetStartingDestPathCursor to create cursor for enumeration.
		//</remarks>
		public SchemaString GetDestPathValueAtCursor(System.Xml.XmlNode curNode) 
		{
			// A null cursor throws "Out of range".
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			// Reads the text straight from the cursor node.
			return new SchemaString(curNode.Value);
		}
		#endregion // GetDestPathValueAtCursor

		#region GetDestPath
		//<summary>
		// Returns the value of the DestPath element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the DestPath element at index 0.
		// Use GetDestPathCount to find the number of DestPath elements.
		//</remarks>
		public SchemaString GetDestPath() 
		{
			// Reads the first and only DestPath.
			return this.GetDestPathAt(0);
		}
		#endregion // GetDestPath

		//<summary>
		// Returns the value of the DestPath element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the element at index 0.
		// Use GetDestPathCount to find the number of DestPath elements.
		//</remarks>
		public SchemaString DestPath
		{
			// Same index-0 read as GetDestPath.
			get {return this.GetDestPathAt(0);}
		}
		#endregion
		#region Accessor methods for Force property

		//<summary>
		// Gets the minimum number of Force
		//</summary>
		//<returns>
		// The minimum number of occurences of the Force element
		//</returns>
		public int GetForceMinCount() 
		{
			// This element has a fixed number of occurences.
			return 0;
		}
		
		//<summary>
		// Gets the minimum number of Force
		//</summary>
		//<returns>
		// The minimum number of occurences of the Force element
		//</returns>
		public int ForceMinCount
		{
			// Returns 0 because Force is optional. An instruction without it carries no force flag
			// at all, so read HasForce before Force.
			get {return this.GetForceMinCount();}
		}

		//<summary>
		// Gets the maximum number of Force
		//</summary>
		//<returns>
		// The maximum number of occurences of the Force element
		//</returns>
		public int GetForceMaxCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the maximum number of Force
		//</summary>
		//<returns>
		// The maximum number of occurences of the Force element
		//</returns>
		public int ForceMaxCount
		{
			// At most one Force flag per CopyFile.
			get {return this.GetForceMaxCount();}
		}

		//<summary>
		// Gets how many occurences exist of the Force element
		//</summary>
		//<returns>
		// The current number of occurences of the Force element
		//</returns>
		public int GetForceCount() 
		{
			// 0 when the flag is absent, 1 when it is present.
			return this.DomChildCount(NodeType.Attribute, "", "Force");
		}
		
		//<summary>
		// Gets how many occurences exist of the Force element
		//</summary>
		//<returns>
		// The current number of occurences of the Force element
		//</returns>
		public int ForceCount
		{
			get {return this.GetForceCount();}
		}

		//<summary>
		// Checks if this element exists at least one time
		//</summary>
		//<returns>
		// True if this element exists, false if the element does not exist
		//</returns>
		public bool HasForce() 
		{
			// Gate for reading Force, because the minimum count is 0.
			return this.HasDomChild(NodeType.Attribute, "", "Force");
		}

		#region GetForceAt

		//<summary>
		// Returns the value of the Force element at specified index
		//</summary>
		//<param name="index">
		// Zero-based index of the element to fetch
		//</param>
		//<returns>
		// The value of the element at the specified index
		//</returns>
		//<remarks>
		// Use GetForceCount to find the number of Force elements.
		//</remarks>
		public SchemaBoolean GetForceAt(int index) 
		{
			// The attribute text is parsed as a SchemaBoolean on every call.
			return new SchemaBoolean(Altova.Xml.Node.GetDomNodeValue(this.GetDomChildAt(NodeType.Attribute, "", "Force", index)));
		}
		#endregion // GetForceAt

		#region cursor-based access method: GetStartingForceCursor
		//<summary>
		// Begins enumeration using a cursor over all Force elements
		//</summary>
		//<returns>
		// Returns a cursor positioned at the first Force element
		//</returns>
		public System.Xml.XmlNode GetStartingForceCursor()
		{
			 // Starting cursor over Force attributes. Because Force is optional, there may be no
			 // Force attribute to start from.
			 return this.GetDomFirstChild(NodeType.Attribute, "", "Force");
		}
		#endregion // GetStartingForceCursor

		#region cursor-based access method: GetAdvancedForceCursor
		//<summary>
		// Advances collection using a cursor
		//</summary>
		//<returns>
		// Advances the cursor position over Force element
		//</returns>
		public System.Xml.XmlNode GetAdvancedForceCursor(System.Xml.XmlNode curNode)
		{
			// Moves from curNode to the next Force attribute.
			return this.GetDomNextChild(NodeType.Attribute, "", "Force", curNode);
		}
		#endregion // GetAdvancedForceCursor

		#region cursor-based access method: GetForceValueAtCursor
		//<summary>
		// Returns the value of the Force element at cursor
		//</summary>
		//<param name="curNode">
		// cursor (node pointer) location
		//</param>
		//<returns>
		// The value of the element at the specified cursor
		//</returns>
		//<remarks>
		// Use GetStartingForceCursor to create cursor for enumeration.
		//</remarks>
		public SchemaBoolean GetForceValueAtCursor(System.Xml.XmlNode curNode) 
		{
			// A null cursor, which covers the case of no Force attribute, throws "Out of range".
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			// Parses the cursor node's text as a SchemaBoolean.
			return new SchemaBoolean(curNode.Value);
		}
		#endregion // GetForceValueAtCursor

		#region GetForce
		//<summary>
		// Returns the value of the Force element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the Force element at index 0.
		// Use GetForceCount to find the number of Force elements.
		//</remarks>
		public SchemaBoolean GetForce() 
		{
			// Index 0. Only meaningful when HasForce is true.
			return this.GetForceAt(0);
		}
		#endregion // GetForce

		//<summary>
		// Returns the value of the Force element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the element at index 0.
		// Use GetForceCount to find the number of Force elements.
		//</remarks>
		public SchemaBoolean Force
		{
			// Property form of GetForce, with the same presence requirement.
			get {return this.GetForceAt(0);}
		}
		#endregion
		#region Setter methods for SourcePath maxOccurs="1" element


		#region RemoveSourcePathAt
		//<summary>
		// Removes an instance of the SourcePath element with specified index
		//</summary>
		//<param name="index">
		// Zero-based index of element to remove
		//</param>
		public void RemoveSourcePathAt(int index) 
		{
			// Removes the SourcePath attribute at the given zero-based position.
			this.RemoveDomChildAt(NodeType.Attribute, "", "SourcePath", index);
		}
		#endregion // RemoveSourcePathAt

		#region RemoveSourcePath
		//<summary>
		// Removes all instances of the SourcePath element
		//</summary>
		public void RemoveSourcePath() 
		{
			// Always removes index 0, because the remaining entries shift down after each removal.
			// The loop stops once HasSourcePath reports none left, so on an empty node it does
			// nothing.
			while (HasSourcePath())
				 this.RemoveSourcePathAt(0);
		} // RemoveSourcePath
		#endregion

		#region AddSourcePath

		//<summary>
		// Adds the value of the SourcePath element
		//</summary>
		//<param name="newValue">
		// The given value that to add as a last child
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void AddSourcePath(SchemaString newValue) 
		{ 
			// Appends the value's ToString text as an attribute. A null newValue fails at ToString
			// before the DOM is touched. The maximum of one is not checked here.
			this.AppendDomChild(NodeType.Attribute, "", "SourcePath", newValue.ToString()); 
		}
		#endregion // AddSourcePath

		#region InsertSourcePathAt

		//<summary>
		// Adds the value of the SourcePath element at given index
		//</summary>
		//<param name="newValue">
		// The given value to insert
		//</param>
		//<param name="index">
		// Zero-based index element at which the new value must be inserted
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void InsertSourcePathAt(SchemaString newValue, int index) 
		{
			// Inserts the text at the given index. The value is converted with ToString first, so
			// a null value fails before any insert.
			this.InsertDomChildAt(NodeType.Attribute, "", "SourcePath", index, newValue.ToString());
		}
		#endregion // InsertSourcePathAt

		#region ReplaceSourcePathAt

		//<summary>
		// Replaces the value of the SourcePath element at index
		//</summary>
		//<param name="newValue">
		// The new value of the element
		//</param>
		//<param name="index">
		// Index the at which the value must be replaced
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void ReplaceSourcePathAt(SchemaString newValue, int index) 
		{
			// Overwrites the entry at the given index with the new text instead of adding another
			// one, so the count stays the same.
			this.ReplaceDomChildAt(NodeType.Attribute, "", "SourcePath", index, newValue.ToString());
		}
		#endregion // SetSourcePathAt

		#endregion // SourcePath setter methods

		#region Setter methods for DestPath maxOccurs="1" element


		#region RemoveDestPathAt
		//<summary>
		// Removes an instance of the DestPath element with specified index
		//</summary>
		//<param name="index">
		// Zero-based index of element to remove
		//</param>
		public void RemoveDestPathAt(int index) 
		{
			// Removes the DestPath attribute at the given index.
			this.RemoveDomChildAt(NodeType.Attribute, "", "DestPath", index);
		}
		#endregion // RemoveDestPathAt

		#region RemoveDestPath
		//<summary>
		// Removes all instances of the DestPath element
		//</summary>
		public void RemoveDestPath() 
		{
			// Removes from index 0 until none remain. Removing from index 0 keeps each step valid
			// while the list shrinks.
			while (HasDestPath())
				 this.RemoveDestPathAt(0);
		} // RemoveDestPath
		#endregion

		#region AddDestPath

		//<summary>
		// Adds the value of the DestPath element
		//</summary>
		//<param name="newValue">
		// The given value that to add as a last child
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void AddDestPath(SchemaString newValue) 
		{ 
			// Appends DestPath text. As with SourcePath, nothing here stops a second occurrence.
			this.AppendDomChild(NodeType.Attribute, "", "DestPath", newValue.ToString()); 
		}
		#endregion // AddDestPath

		#region InsertDestPathAt

		//<summary>
		// Adds the value of the DestPath element at given index
		//</summary>
		//<param name="newValue">
		// The given value to insert
		//</param>
		//<param name="index">
		// Zero-based index element at which the new value must be inserted
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void InsertDestPathAt(SchemaString newValue, int index) 
		{
			// Inserts the DestPath text at the given index. The value is converted with ToString
			// first.
			this.InsertDomChildAt(NodeType.Attribute, "", "DestPath", index, newValue.ToString());
		}
		#endregion // InsertDestPathAt

		#region ReplaceDestPathAt

		//<summary>
		// Replaces the value of the DestPath element at index
		//</summary>
		//<param name="newValue">
		// The new value of the element
		//</param>
		//<param name="index">
		// Index the at which the value must be replaced
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void ReplaceDestPathAt(SchemaString newValue, int index) 
		{
			// Replaces the DestPath at the given index, keeping the count unchanged.
			this.ReplaceDomChildAt(NodeType.Attribute, "", "DestPath", index, newValue.ToString());
		}
		#endregion // SetDestPathAt

		#endregion // DestPath setter methods

		#region Setter methods for Force minOccurs="0" element


		#region RemoveForceAt
		//<summary>
		// Removes an instance of the Force element with specified index
		//</summary>
		//<param name="index">
		// Zero-based index of element to remove
		//</param>
		public void RemoveForceAt(int index) 
		{
			// Removes the Force attribute at the given index.
			this.RemoveDomChildAt(NodeType.Attribute, "", "Force", index);
		}
		#endregion // RemoveForceAt

		#region RemoveForce
		//<summary>
		// Removes all instances of the Force element
		//</summary>
		public void RemoveForce() 
		{
			// Clears every Force entry, which leaves the instruction with no force flag. An
			// instance without Force is still within its minimum of 0.
			while (HasForce())
				 this.RemoveForceAt(0);
		} // RemoveForce
		#endregion

		#region AddForce

		//<summary>
		// Adds the value of the Force element
		//</summary>
		//<param name="newValue">
		// The given value that to add as a last child
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void AddForce(SchemaBoolean newValue) 
		{ 
			// Stores the SchemaBoolean as its ToString text.
			this.AppendDomChild(NodeType.Attribute, "", "Force", newValue.ToString()); 
		}
		#endregion // AddForce

		#region InsertForceAt

		//<summary>
		// Adds the value of the Force element at given index
		//</summary>
		//<param name="newValue">
		// The given value to insert
		//</param>
		//<param name="index">
		// Zero-based index element at which the new value must be inserted
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void InsertForceAt(SchemaBoolean newValue, int index) 
		{
			// Inserts the Force text at the given index. A null value fails at ToString.
			this.InsertDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}
		#endregion // InsertForceAt

		#region ReplaceForceAt

		//<summary>
		// Replaces the value of the Force element at index
		//</summary>
		//<param name="newValue">
		// The new value of the element
		//</param>
		//<param name="index">
		// Index the at which the value must be replaced
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void ReplaceForceAt(SchemaBoolean newValue, int index) 
		{
			// Replaces the Force flag in place, for example to change true to false without
			// removing and re-adding it.
			this.ReplaceDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}
		#endregion // SetForceAt

		#endregion // Force setter methods

		#region Collections

		/// <summary>
		/// Each collection is created empty here and linked to this instance by
		/// SetCollectionParents. They hold no data of their own and read the DOM through the
		/// parent.
		/// </summary>
		public SourcePathCollection MySourcePaths = new SourcePathCollection();
		public DestPathCollection MyDestPaths = new DestPathCollection();
		public ForceCollection MyForces = new ForceCollection();

		// Set the parent for all collections
		void SetCollectionParents()
		{
			// All three collections must be linked. An unlinked collection still compiles, but its
			// enumerator reads counts through a null parent.
			MySourcePaths.Parent = this;			MyDestPaths.Parent = this;			MyForces.Parent = this;		}

		//<summary>
		// SourcePath collection. Objects of this type are returned by CopyFile.SourcePaths property.
		//</summary>
		public class SourcePathCollection : System.Collections.IEnumerable
		{
			/// <summary>
			/// Set only through Parent. There is no getter.
			/// </summary>
			private CopyFileType parent;
			//<summary>
			// Setter for parent property.
			//</summary>
			public CopyFileType Parent 
			{
				// Write-only link, assigned by CopyFileType.SetCollectionParents.
				set { this.parent = value; }
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			public SourcePathEnumerator GetEnumerator() 
			{
				 // Each foreach gets a new enumerator that starts before the first entry.
				 return new SourcePathEnumerator(parent);
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				 // Non-generic path for IEnumerable. It returns the same enumerator type.
				 return GetEnumerator();
			}
		}
		//<summary>
		// An enumerator for SourcePathCollection that allow for using of the foreach statement
		//</summary>
		public class SourcePathEnumerator : System.Collections.IEnumerator
		{
			/// <summary>
			/// -1 means the enumerator is positioned before the first entry.
			/// </summary>
			private int nIndex;
			private CopyFileType parent;
			//<summary>
			// Constructor
			//</summary>
			public SourcePathEnumerator(CopyFileType par) 
			{
				parent = par;
				// Begins at -1, so the first MoveNext moves to index 0.
				nIndex = -1;
			}
			//<summary>
			// Standard IEnumerator::Reset. Sets the enumerator to its initial position, which is before the first element in the collection.
			//</summary>
			public void Reset() 
			{
				// Returns to the position before the first entry, so enumeration can restart.
				this.nIndex = -1;
			}
			//<summary>
			// Standard IEnumerator::MoveNext. Advances the enumerator to the next element of the collection.
			//</summary>
			public bool MoveNext() 
			{
				 // Advances first and then tests. With one SourcePath, the first call moves to
				 // index 0 and returns true, and the second moves to index 1 and returns false.
				 this.nIndex = this.nIndex + 1;
				 // Compares against the live count, so adding or removing attributes during
				 // enumeration changes how far it runs.
				 return this.nIndex < this.parent.SourcePathCount;
			}
			//<summary>
			// Standard IEnumerator::Current. Gets the current element in the collection.
			//</summary>
			public SchemaString Current 
			{
				// Reads the DOM again on each access instead of returning a stored value.
				get { return parent.GetSourcePathAt(nIndex); }
			}
			//<summary>
			// Returns the current element in the enumerator.
			//</summary>
			object System.Collections.IEnumerator.Current
			{
				// Boxes the same SchemaString for non-generic callers.
				get { return this.Current; }
			}
		}

		//<summary>
		// DestPath collection. Objects of this type are returned by CopyFile.DestPaths property.
		//</summary>
		public class DestPathCollection : System.Collections.IEnumerable
		{
			/// <summary>
			/// Parent link, assigned by SetCollectionParents.
			/// </summary>
			private CopyFileType parent;
			//<summary>
			// Setter for parent property.
			//</summary>
			public CopyFileType Parent 
			{
				// Write-only, like the SourcePath collection's link.
				set { this.parent = value; }
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			public DestPathEnumerator GetEnumerator() 
			{
				 // Returns a new enumerator positioned before the first DestPath.
				 return new DestPathEnumerator(parent);
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				 // Non-generic form of the same enumerator.
				 return GetEnumerator();
			}
		}
		//<summary>
		// An enumerator for DestPathCollection that allow for using of the foreach statement
		//</summary>
		public class DestPathEnumerator : System.Collections.IEnumerator
		{
			/// <summary>
			/// -1 means before the first entry.
			/// </summary>
			private int nIndex;
			private CopyFileType parent;
			//<summary>
			// Constructor
			//</summary>
			public DestPathEnumerator(CopyFileType par) 
			{
				parent = par;
				// Starts before index 0.
				nIndex = -1;
			}
			//<summary>
			// Standard IEnumerator::Reset. Sets the enumerator to its initial position, which is before the first element in the collection.
			//</summary>
			public void Reset() 
			{
				// Moves back to the position before the first entry.
				this.nIndex = -1;
			}
			//<summary>
			// Standard IEnumerator::MoveNext. Advances the enumerator to the next element of the collection.
			//</summary>
			public bool MoveNext() 
			{
				 this.nIndex = this.nIndex + 1;
				 // Index 0 is valid only when the live DestPath count is at least 1.
				 return this.nIndex < this.parent.DestPathCount;
			}
			//<summary>
			// Standard IEnumerator::Current. Gets the current element in the collection.
			//</summary>
			public SchemaString Current 
			{
				// Looks up the current DestPath again on each access.
				get { return parent.GetDestPathAt(nIndex); }
			}
			//<summary>
			// Returns the current element in the enumerator.
			//</summary>
			object System.Collections.IEnumerator.Current
			{
				// Non-generic Current, returning the same value.
				get { return this.Current; }
			}
		}

		//<summary>
		// Force collection. Objects of this type are returned by CopyFile.Forces property.
		//</summary>
		public class ForceCollection : System.Collections.IEnumerable
		{
			/// <summary>
			/// Parent link for the Force collection.
			/// </summary>
			private CopyFileType parent;
			//<summary>
			// Setter for parent property.
			//</summary>
			public CopyFileType Parent 
			{
				// Assigned by SetCollectionParents.
				set { this.parent = value; }
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			public ForceEnumerator GetEnumerator() 
			{
				 // Returns a new enumerator, so nested or repeated loops do not share position.
				 return new ForceEnumerator(parent);
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				 // Non-generic form of the same enumerator.
				 return GetEnumerator();
			}
		}
		//<summary>
		// An enumerator for ForceCollection that allow for using of the foreach statement
		//</summary>
		public class ForceEnumerator : System.Collections.IEnumerator
		{
			/// <summary>
			/// -1 means before the first entry.
			/// </summary>
			private int nIndex;
			private CopyFileType parent;
			//<summary>
			// Constructor
			//</summary>
			public ForceEnumerator(CopyFileType par) 
			{
				parent = par;
				// Starts before index 0.
				nIndex = -1;
			}
			//<summary>
			// Standard IEnumerator::Reset. Sets the enumerator to its initial position, which is before the first element in the collection.
			//</summary>
			public void Reset() 
			{
				// Moves back to the position before the first entry.
				this.nIndex = -1;
			}
			//<summary>
			// Standard IEnumerator::MoveNext. Advances the enumerator to the next element of the collection.
			//</summary>
			public bool MoveNext() 
			{
				 this.nIndex = this.nIndex + 1;
				 // When Force is absent the count is 0, so the first MoveNext returns false and
				 // the loop body never runs.
				 return this.nIndex < this.parent.ForceCount;
			}
			//<summary>
			// Standard IEnumerator::Current. Gets the current element in the collection.
			//</summary>
			public SchemaBoolean Current 
			{
				// Parses the current Force attribute on each access.
				get { return parent.GetForceAt(nIndex); }
			}
			//<summary>
			// Returns the current element in the enumerator.
			//</summary>
			object System.Collections.IEnumerator.Current
			{
				// Boxes the SchemaBoolean for non-generic callers.
				get { return this.Current; }
			}
		}
		#endregion // Collections
	}
}
