using Altova.Types;

namespace BelviFen
{

	// WriteRegistryValueType
	public class WriteRegistryValueType : Altova.Xml.Node
	{
		#region Constructors

		/// <summary>
		/// Every constructor must call SetCollectionParents. The four My... collections are built
		/// by field initializers with no parent, and enumerating one before its parent is set fails
		/// on a null reference.
		/// </summary>
		public WriteRegistryValueType() 
		{
			SetCollectionParents();
		}

		public WriteRegistryValueType(System.Xml.XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public WriteRegistryValueType(System.Xml.XmlNode node) : base(node)
		{
			SetCollectionParents();
		}

		public WriteRegistryValueType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}

		/// <summary>
		/// All four attributes sit in the empty namespace. Each copy found is passed to
		/// InternalAdjustPrefix with false, in the fixed order RootKey, SubKey, ValueName,
		/// ValueToWrite.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;

			nCount = DomChildCount(NodeType.Attribute, "", "RootKey");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "RootKey", i);
				InternalAdjustPrefix(DOMNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "SubKey");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "SubKey", i);
				InternalAdjustPrefix(DOMNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "ValueName");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "ValueName", i);
				InternalAdjustPrefix(DOMNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "ValueToWrite");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", i);
				InternalAdjustPrefix(DOMNode, false);
			}

		}
		#endregion // Constructors

		#region Field accessor methods


		/// <summary>
		/// A minimum and maximum of 1 mark RootKey as a required, single attribute. These values
		/// only report that bound; the add and insert methods below never check it.
		/// </summary>
		public int GetRootKeyMinCount() 
		{
			return 1;
		}

		public int RootKeyMinCount
		{
			get
			{
				return 1;
			}
		}


		public int GetRootKeyMaxCount() 
		{
			return 1;
		}

		public int RootKeyMaxCount
		{
			get
			{
				return 1;
			}
		}


		/// <summary>
		/// The count is read from the DOM on every call, so it follows any add or remove made
		/// since. Nothing is cached.
		/// </summary>
		public int GetRootKeyCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "RootKey");
		}

		public int RootKeyCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "RootKey");
			}
		}


		public bool HasRootKey() 
		{
			return HasDomChild(NodeType.Attribute, "", "RootKey");
		}


		/// <summary>
		/// The index goes straight to GetDomChildAt with no range check here, so an out-of-range
		/// index is handled however that method handles it.
		/// </summary>
		public Altova.Types.SchemaString GetRootKeyAt(int index)
		{
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "RootKey", index)));
		}

		/// <summary>
		/// To walk the attribute as a cursor, start here and pass each node to
		/// GetAdvancedRootKeyCursor until it returns null.
		/// </summary>
		public System.Xml.XmlNode GetStartingRootKeyCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "RootKey" );
		}

		public System.Xml.XmlNode GetAdvancedRootKeyCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "RootKey", curNode );
		}

		public Altova.Types.SchemaString GetRootKeyValueAtCursor(System.Xml.XmlNode curNode)
		{
			// A null cursor means the walk has run past the last node, so reading it throws.
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new Altova.Types.SchemaString( curNode.Value );
		}



		/// <summary>
		/// This always reads index 0, so when the attribute is absent it behaves like
		/// GetRootKeyAt(0). Check HasRootKey first if the attribute may be missing.
		/// </summary>
		public Altova.Types.SchemaString GetRootKey()
		{
			return GetRootKeyAt(0);
		}

		public Altova.Types.SchemaString RootKey
		{
			get
			{
				return GetRootKeyAt(0);
			}
		}

		public void RemoveRootKeyAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "RootKey", index);
		}

		public void RemoveRootKey()
		{
			// Index 0 is removed until none remain, so every copy goes. With none present nothing
			// happens.
			while (HasRootKey())
				RemoveRootKeyAt(0);
		}

		public void AddRootKey(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "RootKey", newValue.ToString());
		}

		public void InsertRootKeyAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "RootKey", index, newValue.ToString());
		}

		public void ReplaceRootKeyAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "RootKey", index, newValue.ToString());
		}

		// Collection field RootKey
		public RootKeyCollection MyRootKeys = new RootKeyCollection();

		/// <summary>
		/// The collection holds only a back reference, and enumeration reads the parent's DOM live.
		/// The setter is write-only and is filled by SetCollectionParents.
		/// </summary>
		public class RootKeyCollection : System.Collections.IEnumerable
		{
			private WriteRegistryValueType parent;

			public WriteRegistryValueType Parent 
			{
				set { parent = value; }
			}

			public RootKeyEnumerator GetEnumerator() 
			{
				return new RootKeyEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
			{
				return this.GetEnumerator();
			}

		}

		/// <summary>
		/// The index starts at -1 so the first MoveNext lands on 0. Reset returns it to -1.
		/// </summary>
		public class RootKeyEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private WriteRegistryValueType parent;
		   
			public RootKeyEnumerator(WriteRegistryValueType par) 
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
				// The count is re-read on each step, so removing attributes during a loop ends the
				// loop early.
				return(nIndex < parent.RootKeyCount );
			}

			public Altova.Types.SchemaString Current 
			{
				get 
				{
					// Reading Current before the first MoveNext, or after MoveNext returned false,
					// passes an out-of-range index to GetRootKeyAt.
					return(parent.GetRootKeyAt(nIndex));
				}
			}

	        object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return( Current );
				}
			}
		}

		/// <summary>
		/// The SubKey accessors keep the same rules as RootKey: required, single, and counted live
		/// from the DOM.
		/// </summary>
		public int GetSubKeyMinCount() 
		{
			return 1;
		}

		public int SubKeyMinCount
		{
			get
			{
				return 1;
			}
		}


		public int GetSubKeyMaxCount() 
		{
			return 1;
		}

		public int SubKeyMaxCount
		{
			get
			{
				return 1;
			}
		}


		public int GetSubKeyCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "SubKey");
		}

		public int SubKeyCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "SubKey");
			}
		}


		public bool HasSubKey() 
		{
			return HasDomChild(NodeType.Attribute, "", "SubKey");
		}


		public Altova.Types.SchemaString GetSubKeyAt(int index)
		{
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SubKey", index)));
		}

		public System.Xml.XmlNode GetStartingSubKeyCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "SubKey" );
		}

		public System.Xml.XmlNode GetAdvancedSubKeyCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "SubKey", curNode );
		}

		public Altova.Types.SchemaString GetSubKeyValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new Altova.Types.SchemaString( curNode.Value );
		}



		public Altova.Types.SchemaString GetSubKey()
		{
			return GetSubKeyAt(0);
		}

		public Altova.Types.SchemaString SubKey
		{
			get
			{
				return GetSubKeyAt(0);
			}
		}

		public void RemoveSubKeyAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "SubKey", index);
		}

		public void RemoveSubKey()
		{
			while (HasSubKey())
				RemoveSubKeyAt(0);
		}

		public void AddSubKey(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "SubKey", newValue.ToString());
		}

		public void InsertSubKeyAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "SubKey", index, newValue.ToString());
		}

		public void ReplaceSubKeyAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "SubKey", index, newValue.ToString());
		}

		// Collection field SubKey
		public SubKeyCollection MySubKeys = new SubKeyCollection();

		public class SubKeyCollection : System.Collections.IEnumerable
		{
			private WriteRegistryValueType parent;

			public WriteRegistryValueType Parent 
			{
				set { parent = value; }
			}

			public SubKeyEnumerator GetEnumerator() 
			{
				return new SubKeyEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
			{
				return this.GetEnumerator();
			}

		}

		public class SubKeyEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private WriteRegistryValueType parent;
		   
			public SubKeyEnumerator(WriteRegistryValueType par) 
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
				return(nIndex < parent.SubKeyCount );
			}

			public Altova.Types.SchemaString Current 
			{
				get 
				{
					return(parent.GetSubKeyAt(nIndex));
				}
			}

	        object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return( Current );
				}
			}
		}

		/// <summary>
		/// The ValueName accessors keep the same rules as RootKey: required, single, and counted
		/// live from the DOM.
		/// </summary>
		public int GetValueNameMinCount() 
		{
			return 1;
		}

		public int ValueNameMinCount
		{
			get
			{
				return 1;
			}
		}


		public int GetValueNameMaxCount() 
		{
			return 1;
		}

		public int ValueNameMaxCount
		{
			get
			{
				return 1;
			}
		}


		public int GetValueNameCount() 
		{
			return DomChildCount(NodeType.Attribute, "", "ValueName");
		}

		public int ValueNameCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "ValueName");
			}
		}


		public bool HasValueName() 
		{
			return HasDomChild(NodeType.Attribute, "", "ValueName");
		}


		public Altova.Types.SchemaString GetValueNameAt(int index)
		{
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ValueName", index)));
		}

		public System.Xml.XmlNode GetStartingValueNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "ValueName" );
		}

		public System.Xml.XmlNode GetAdvancedValueNameCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "ValueName", curNode );
		}

		public Altova.Types.SchemaString GetValueNameValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new Altova.Types.SchemaString( curNode.Value );
		}



		public Altova.Types.SchemaString GetValueName()
		{
			return GetValueNameAt(0);
		}

		public Altova.Types.SchemaString ValueName
		{
			get
			{
				return GetValueNameAt(0);
			}
		}

		public void RemoveValueNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "ValueName", index);
		}

		public void RemoveValueName()
		{
			while (HasValueName())
				RemoveValueNameAt(0);
		}

		public void AddValueName(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "ValueName", newValue.ToString());
		}

		public void InsertValueNameAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "ValueName", index, newValue.ToString());
		}

		public void ReplaceValueNameAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "ValueName", index, newValue.ToString());
		}

		// Collection field ValueName
		public ValueNameCollection MyValueNames = new ValueNameCollection();

		public class ValueNameCollection : System.Collections.IEnumerable
		{
			private WriteRegistryValueType parent;

			public WriteRegistryValueType Parent 
			{
				set { parent = value; }
			}

			public ValueNameEnumerator GetEnumerator() 
			{
				return new ValueNameEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
			{
				return this.GetEnumerator();
			}

		}

		public class ValueNameEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private WriteRegistryValueType parent;
		   
			public ValueNameEnumerator(WriteRegistryValueType par) 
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
				return(nIndex < parent.ValueNameCount );
			}

			public Altova.Types.SchemaString Current 
			{
				get 
				{
					return(parent.GetValueNameAt(nIndex));
				}
			}

	        object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return( Current );
				}
			}
		}

		/// <summary>
		/// The ValueToWrite accessors keep the same rules as RootKey: required, single, and counted
		/// live from the DOM.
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


		public Altova.Types.SchemaString GetValueToWriteAt(int index)
		{
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", index)));
		}

		public System.Xml.XmlNode GetStartingValueToWriteCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "ValueToWrite" );
		}

		public System.Xml.XmlNode GetAdvancedValueToWriteCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "ValueToWrite", curNode );
		}

		public Altova.Types.SchemaString GetValueToWriteValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new Altova.Types.SchemaString( curNode.Value );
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
			while (HasValueToWrite())
				RemoveValueToWriteAt(0);
		}

		public void AddValueToWrite(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "ValueToWrite", newValue.ToString());
		}

		public void InsertValueToWriteAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString());
		}

		public void ReplaceValueToWriteAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString());
		}

		// Collection field ValueToWrite
		public ValueToWriteCollection MyValueToWrites = new ValueToWriteCollection();

		public class ValueToWriteCollection : System.Collections.IEnumerable
		{
			private WriteRegistryValueType parent;

			public WriteRegistryValueType Parent 
			{
				set { parent = value; }
			}

			public ValueToWriteEnumerator GetEnumerator() 
			{
				return new ValueToWriteEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
			{
				return this.GetEnumerator();
			}

		}

		public class ValueToWriteEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private WriteRegistryValueType parent;
		   
			public ValueToWriteEnumerator(WriteRegistryValueType par) 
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
				return(nIndex < parent.ValueToWriteCount );
			}

			public Altova.Types.SchemaString Current 
			{
				get 
				{
					return(parent.GetValueToWriteAt(nIndex));
				}
			}

	        object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return( Current );
				}
			}
		}



		#endregion // Field accessor methods

		// Helper methods
		private void SetCollectionParents()
		{
			// This runs from every constructor, and each enumerator later reads the DOM through
			// this reference.
			MyRootKeys.Parent = this;
			MySubKeys.Parent = this;
			MyValueNames.Parent = this;
			MyValueToWrites.Parent = this;
		}
	}
}
