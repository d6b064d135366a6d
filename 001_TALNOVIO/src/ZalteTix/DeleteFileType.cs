using System;
using System.Xml;
using System.Xml.Schema;
using Altova.Types;

namespace ZalteTix
{
	///
	/// The DeleteFile element
	///
	public class DeleteFileType : Altova.Xml.Node
	{
		#region Constructors and destructors

		///
		/// Initialize DeleteFile
		///
		public DeleteFileType()
		{
			// Links the collections to this instance. Without this, foreach over MyFileToDeletes
			// or MyForces reads through a null parent.
			SetCollectionParents();
		}
		
		///
		/// Create an instance of DeleteFile and initialize it using the data in a DOM node
		///
		public DeleteFileType(XmlDocument doc) : base(doc)
		{
			// Wraps a document and links the collections.
			SetCollectionParents();
		}

		///
		/// Create an instance of DeleteFile and initialize it using the data in a DOM node
		///
		public DeleteFileType(XmlNode node) : base(node)
		{
			// Wraps a DeleteFile node from the manifest and links the collections to this wrapper.
			SetCollectionParents();
		}

		///
		/// Create an instance of DeleteFile and initialize it using data from an existing instance
		///
		public DeleteFileType(Altova.Xml.Node node) : base(node)
		{
			// Builds on the node held by another wrapper. The collections are per-instance, so
			// they still need this instance as their parent.
			SetCollectionParents();
		}

		//<summary>
		// Tells all data in the node to adjust its prefix using the current set of prefix-to-namespace mappings
		//</summary>
		public override void AdjustPrefix()
		{
			// FileToDelete is an unqualified attribute, so it is passed with false and nothing
			// below it is visited.
			for (int i = 0; i < this.DomChildCount(NodeType.Attribute, "", "FileToDelete"); ++i)
			{
				// The count is evaluated on each pass of the loop.
				XmlNode DOMNode = this.GetDomChildAt(NodeType.Attribute, "", "FileToDelete", i);
				Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
			}
			// Force is optional here as well, so this loop may not run.
			for (int i = 0; i < this.DomChildCount(NodeType.Attribute, "", "Force"); ++i)
			{
				XmlNode DOMNode = this.GetDomChildAt(NodeType.Attribute, "", "Force", i);
				Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
			}
		}

		#endregion // Constructors and destructors

		#region Accessor methods for FileToDelete property

		//<summary>
		// Gets the minimum number of FileToDelete
		//</summary>
		//<returns>
		// The minimum number of occurences of the FileToDelete element
		//</returns>
		public int GetFileToDeleteMinCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the minimum number of FileToDelete
		//</summary>
		//<returns>
		// The minimum number of occurences of the FileToDelete element
		//</returns>
		public int FileToDeleteMinCount
		{
			// Fixed at 1: every DeleteFile instruction names a file.
			get {return this.GetFileToDeleteMinCount();}
		}

		//<summary>
		// Gets the maximum number of FileToDelete
		//</summary>
		//<returns>
		// The maximum number of occurences of the FileToDelete element
		//</returns>
		public int GetFileToDeleteMaxCount() 
		{
			// This element has a fixed number of occurences.
			return 1;
		}
		
		//<summary>
		// Gets the maximum number of FileToDelete
		//</summary>
		//<returns>
		// The maximum number of occurences of the FileToDelete element
		//</returns>
		public int FileToDeleteMaxCount
		{
			// At most one file per DeleteFile instruction.
			get {return this.GetFileToDeleteMaxCount();}
		}

		//<summary>
		// Gets how many occurences exist of the FileToDelete element
		//</summary>
		//<returns>
		// The current number of occurences of the FileToDelete element
		//</returns>
		public int GetFileToDeleteCount() 
		{
			// Live attribute count, not checked against the minimum or maximum.
			return this.DomChildCount(NodeType.Attribute, "", "FileToDelete");
		}
		
		//<summary>
		// Gets how many occurences exist of the FileToDelete element
		//</summary>
		//<returns>
		// The current number of occurences of the FileToDelete element
		//</returns>
		public int FileToDeleteCount
		{
			get {return this.GetFileToDeleteCount();}
		}

		//<summary>
		// Checks if this element exists at least one time
		//</summary>
		//<returns>
		// True if this element exists, false if the element does not exist
		//</returns>
		public bool HasFileToDelete() 
		{
			// Check this before reading FileToDelete on a node that may be incomplete.
			return this.HasDomChild(NodeType.Attribute, "", "FileToDelete");
		}

		#region GetFileToDeleteAt

		//<summary>
		// Returns the value of the FileToDelete element at specified index
		//</summary>
		//<param name="index">
		// Zero-based index of the element to fetch
		//</param>
		//<returns>
		// The value of the element at the specified index
		//</returns>
		//<remarks>
		// Use GetFileToDeleteCount to find the number of FileToDelete elements.
		//</remarks>
		public SchemaString GetFileToDeleteAt(int index) 
		{
			// Builds a new SchemaString from the attribute text. Editing the result does not
			// change the XML.
			return new SchemaString(Altova.Xml.Node.GetDomNodeValue(this.GetDomChildAt(NodeType.Attribute, "", "FileToDelete", index)));
		}
		#endregion // GetFileToDeleteAt

		#region cursor-based access method: GetStartingFileToDeleteCursor
		//<summary>
		// Begins enumeration using a cursor over all FileToDelete elements
		//</summary>
		//<returns>
		// Returns a cursor positioned at the first FileToDelete element
		//</returns>
		public System.Xml.XmlNode GetStartingFileToDeleteCursor()
		{
			 // Starting cursor over FileToDelete attributes. The cursor is the attribute node
			 // itself.
			 return this.GetDomFirstChild(NodeType.Attribute, "", "FileToDelete");
		}
		#endregion // GetStartingFileToDeleteCursor

		#region cursor-based access method: GetAdvancedFileToDeleteCursor
		//<summary>
		// Advances collection using a cursor
		//</summary>
		//<returns>
		// Advances the cursor position over FileToDelete element
		//</returns>
		public System.Xml.XmlNode GetAdvancedFileToDeleteCursor(System.Xml.XmlNode curNode)
		{
			// Moves to the next FileToDelete attribute after curNode.
			return this.GetDomNextChild(NodeType.Attribute, "", "FileToDelete", curNode);
		}
		#endregion // GetAdvancedFileToDeleteCursor

		#region cursor-based access method: GetFileToDeleteValueAtCursor
		//<summary>
		// Returns the value of the FileToDelete element at cursor
		//</summary>
		//<param name="curNode">
		// cursor (node pointer) location
		//</param>
		//<returns>
		// The value of the element at the specified cursor
		//</returns>
		//<remarks>
		// Use GetStartingFileToDeleteCursor to create cursor for enumeration.
		//</remarks>
		public SchemaString GetFileToDeleteValueAtCursor(System.Xml.XmlNode curNode) 
		{
			// A null cursor throws "Out of range".
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			// Reads the raw text of the cursor node.
			return new SchemaString(curNode.Value);
		}
		#endregion // GetFileToDeleteValueAtCursor

		#region GetFileToDelete
		//<summary>
		// Returns the value of the FileToDelete element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the FileToDelete element at index 0.
		// Use GetFileToDeleteCount to find the number of FileToDelete elements.
		//</remarks>
		public SchemaString GetFileToDelete() 
		{
			// Index 0, the single allowed occurrence.
			return this.GetFileToDeleteAt(0);
		}
		#endregion // GetFileToDelete

		//<summary>
		// Returns the value of the FileToDelete element
		//</summary>
		//<returns>
		// The value of the element
		//</returns>
		//<remarks>
		// This method retrieves the value of the element at index 0.
		// Use GetFileToDeleteCount to find the number of FileToDelete elements.
		//</remarks>
		public SchemaString FileToDelete
		{
			// Same index-0 read as GetFileToDelete.
			get {return this.GetFileToDeleteAt(0);}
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
			// Returns 0 because Force is optional. Check HasForce before reading it.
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
			// At most one Force flag.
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
			// Gate for reading Force.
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
			// Parses the attribute text as a SchemaBoolean on each call.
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
			 // Starting cursor over Force attributes. There may be none to start from.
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
			// Moves to the next Force attribute after curNode.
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
			// A null cursor throws "Out of range".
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
			// Index 0. Valid only when HasForce is true.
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
		#region Setter methods for FileToDelete maxOccurs="1" element


		#region RemoveFileToDeleteAt
		//<summary>
		// Removes an instance of the FileToDelete element with specified index
		//</summary>
		//<param name="index">
		// Zero-based index of element to remove
		//</param>
		public void RemoveFileToDeleteAt(int index) 
		{
			// Removes the FileToDelete attribute at the given index.
			this.RemoveDomChildAt(NodeType.Attribute, "", "FileToDelete", index);
		}
		#endregion // RemoveFileToDeleteAt

		#region RemoveFileToDelete
		//<summary>
		// Removes all instances of the FileToDelete element
		//</summary>
		public void RemoveFileToDelete() 
		{
			// Repeatedly removes index 0 while the list shrinks. Does nothing when no entry
			// exists.
			while (HasFileToDelete())
				 this.RemoveFileToDeleteAt(0);
		} // RemoveFileToDelete
		#endregion

		#region AddFileToDelete

		//<summary>
		// Adds the value of the FileToDelete element
		//</summary>
		//<param name="newValue">
		// The given value that to add as a last child
		//</param>
		//<remarks>
		// If the given value is not valid, DOMException is thrown.
		// To check validity, use the check methods.
		//</remarks>
		public void AddFileToDelete(SchemaString newValue) 
		{ 
			// Appends the ToString text. The maximum of one is not checked, and a null value fails
			// at ToString.
			this.AppendDomChild(NodeType.Attribute, "", "FileToDelete", newValue.ToString()); 
		}
		#endregion // AddFileToDelete

		#region InsertFileToDeleteAt

		//<summary>
		// Adds the value of the FileToDelete element at given index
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
		public void InsertFileToDeleteAt(SchemaString newValue, int index) 
		{
			// Inserts the FileToDelete text at the given index.
			this.InsertDomChildAt(NodeType.Attribute, "", "FileToDelete", index, newValue.ToString());
		}
		#endregion // InsertFileToDeleteAt

		#region ReplaceFileToDeleteAt

		//<summary>
		// Replaces the value of the FileToDelete element at index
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
		public void ReplaceFileToDeleteAt(SchemaString newValue, int index) 
		{
			// Replaces the entry in place, keeping the count unchanged.
			this.ReplaceDomChildAt(NodeType.Attribute, "", "FileToDelete", index, newValue.ToString());
		}
		#endregion // SetFileToDeleteAt

		#endregion // FileToDelete setter methods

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
			// Clears the force flag completely. The result is still valid because the minimum is
			// 0.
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
			// Inserts the Force text at the given index.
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
			// Changes the flag in place.
			this.ReplaceDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}
		#endregion // SetForceAt

		#endregion // Force setter methods

		#region Collections

		/// <summary>
		/// Created empty and linked by SetCollectionParents. They read from the DOM rather than
		/// storing data.
		/// </summary>
		public FileToDeleteCollection MyFileToDeletes = new FileToDeleteCollection();
		public ForceCollection MyForces = new ForceCollection();

		// Set the parent for all collections
		void SetCollectionParents()
		{
			// Both collections must be linked to this instance.
			MyFileToDeletes.Parent = this;			MyForces.Parent = this;		}

		//<summary>
		// FileToDelete collection. Objects of this type are returned by DeleteFile.FileToDeletes property.
		//</summary>
		public class FileToDeleteCollection : System.Collections.IEnumerable
		{
			/// <summary>
			/// Parent link, assigned by SetCollectionParents.
			/// </summary>
			private DeleteFileType parent;
			//<summary>
			// Setter for parent property.
			//</summary>
			public DeleteFileType Parent 
			{
				// Write-only.
				set { this.parent = value; }
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			public FileToDeleteEnumerator GetEnumerator() 
			{
				 // Returns a new enumerator positioned before the first entry.
				 return new FileToDeleteEnumerator(parent);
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
		// An enumerator for FileToDeleteCollection that allow for using of the foreach statement
		//</summary>
		public class FileToDeleteEnumerator : System.Collections.IEnumerator
		{
			/// <summary>
			/// -1 means before the first entry.
			/// </summary>
			private int nIndex;
			private DeleteFileType parent;
			//<summary>
			// Constructor
			//</summary>
			public FileToDeleteEnumerator(DeleteFileType par) 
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
				 // Advances and then compares against the live count. With one FileToDelete, the
				 // loop visits only index 0.
				 return this.nIndex < this.parent.FileToDeleteCount;
			}
			//<summary>
			// Standard IEnumerator::Current. Gets the current element in the collection.
			//</summary>
			public SchemaString Current 
			{
				// Reads the DOM again on each access.
				get { return parent.GetFileToDeleteAt(nIndex); }
			}
			//<summary>
			// Returns the current element in the enumerator.
			//</summary>
			object System.Collections.IEnumerator.Current
			{
				// Non-generic Current.
				get { return this.Current; }
			}
		}

		//<summary>
		// Force collection. Objects of this type are returned by DeleteFile.Forces property.
		//</summary>
		public class ForceCollection : System.Collections.IEnumerable
		{
			/// <summary>
			/// Parent link for the Force collection.
			/// </summary>
			private DeleteFileType parent;
			//<summary>
			// Setter for parent property.
			//</summary>
			public DeleteFileType Parent 
			{
				// Assigned by SetCollectionParents.
				set { this.parent = value; }
			}
			//<summary>
			// Returns an enumerator for use in a foreach loop.
			//</summary>
			public ForceEnumerator GetEnumerator() 
			{
				 // Returns a new enumerator for each foreach.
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
			private DeleteFileType parent;
			//<summary>
			// Constructor
			//</summary>
			public ForceEnumerator(DeleteFileType par) 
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
				 // A count of 0 when Force is absent means the loop body never runs.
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
				// Non-generic Current.
				get { return this.Current; }
			}
		}
		#endregion // Collections
	}
}
