/*
 * Wraps one XML element node as a typed object with three attributes, MutexName, FriendlyName and
 * Prompt, each reached through the base Node's DOM helpers with an empty namespace and the
 * attribute's local name. Every attribute gets the same set of members: fixed minimum and maximum
 * counts, a live count, indexed read, cursor traversal, and remove, add, insert and replace. Reads
 * wrap the attribute text in a SchemaString, and writes store newValue.ToString(). Each attribute
 * also has a nested collection class that holds a back-reference to the owning MutexType, which
 * every constructor sets through SetCollectionParents. ZalteTixDoc is a Document subclass whose
 * namespace-declaration hook adds nothing.
 */
using System;
using System.Collections;
using System.Xml;
using Altova.Xml;
using Altova.Types;

namespace ZalteTix
{
	#region MutexType Class
	public class MutexType : Altova.Xml.Node
	{
		#region Constructors
		/// <summary>
		/// All four constructors hand their argument to the matching base constructor and then link
		/// the three member collections to this instance, so enumerating MyMutexNames,
		/// MyFriendlyNames or MyPrompts works right after construction.
		/// </summary>
		public MutexType() : base()
		{
			SetCollectionParents();
		}

		public MutexType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public MutexType(XmlNode node) : base(node)
		{
			SetCollectionParents();
		}

		public MutexType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}
		#endregion //Constructors

		#region Base Methods
		/// <summary>
		/// Passes every MutexName, FriendlyName and Prompt attribute node, found by empty namespace
		/// and local name, to InternalAdjustPrefix with false. The loop bound is recomputed on each
		/// pass.
		/// </summary>
		public override void AdjustPrefix()
		{
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "MutexName"); ++i)
			{
				XmlNode cur = GetDomChildAt(NodeType.Attribute, "", "MutexName", i);
				InternalAdjustPrefix(cur, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "FriendlyName"); ++i)
			{
				XmlNode cur = GetDomChildAt(NodeType.Attribute, "", "FriendlyName", i);
				InternalAdjustPrefix(cur, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Prompt"); ++i)
			{
				XmlNode cur = GetDomChildAt(NodeType.Attribute, "", "Prompt", i);
				InternalAdjustPrefix(cur, false);
			}
		}
		#endregion //Base Methods

		#region MutexName accessor methods
		/// <summary>
		/// Fixed schema bounds for MutexName, one minimum and one maximum, exposed both as a method
		/// and as a property. The add, insert and replace methods below do not read them.
		/// </summary>
		public int GetMutexNameMinCount()
		{
			return 1;
		}

		public int MutexNameMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetMutexNameMaxCount()
		{
			return 1;
		}

		public int MutexNameMaxCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Counts the matching attributes currently on the node, so the value follows any earlier
		/// add or remove.
		/// </summary>
		public int GetMutexNameCount()
		{
			return DomChildCount(NodeType.Attribute, "", "MutexName");
		}

		public int MutexNameCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "MutexName");
			}
		}

		public bool HasMutexName()
		{
			return HasDomChild(NodeType.Attribute, "", "MutexName");
		}

		/// <summary>
		/// Reads the text of the index-th MutexName attribute node and wraps it in a SchemaString.
		/// What happens for an index with no match depends on the base helpers.
		/// </summary>
		public SchemaString GetMutexNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "MutexName", index)));
		}

		/// <summary>
		/// Cursor walk: start with this node, pass each node to GetAdvancedMutexNameCursor to get
		/// the next one, and stop when a null comes back.
		/// </summary>
		public XmlNode GetStartingMutexNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "MutexName");
		}

		public XmlNode GetAdvancedMutexNameCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "MutexName", curNode);
		}

		/// <summary>
		/// A null cursor, meaning the walk has ended or never started, throws "Out of range"
		/// instead of returning an empty value. Callers should test for null before reading.
		/// </summary>
		public SchemaString GetMutexNameValueAtCursor(XmlNode curNode)
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		/// <summary>
		/// Both this method and the MutexName property always read index 0, the single allowed
		/// occurrence.
		/// </summary>
		public SchemaString GetMutexName()
		{
			return GetMutexNameAt(0);
		}

		public SchemaString MutexName
		{
			get
			{
				return GetMutexNameAt(0);
			}
		}

		public void RemoveMutexNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "MutexName", index);
		}

		/// <summary>
		/// Removes at index 0 until none remain, so the loop is correct whatever the count is.
		/// Afterwards HasMutexName returns false.
		/// </summary>
		public void RemoveMutexName()
		{
			while(HasMutexName())
				RemoveMutexNameAt(0);
		}

		/// <summary>
		/// Stores the value's ToString() text. Passing a null newValue throws a
		/// NullReferenceException before the DOM is touched.
		/// </summary>
		public void AddMutexName(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "MutexName", newValue.ToString());
		}

		public void InsertMutexNameAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "MutexName", index, newValue.ToString());
		}

		public void ReplaceMutexNameAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "MutexName", index, newValue.ToString());
		}
		#endregion //MutexName accessor methods

		#region MutexName collection class
		/// <summary>
		/// Parent can only be set, not read. It is null until SetCollectionParents runs, and
		/// enumerating before that would dereference null in MoveNext.
		/// </summary>
		public class MutexNameCollection : IEnumerable
		{
			#region Private data
			private MutexType parent;
			#endregion //Private data
			public MutexType Parent
			{
				set
				{
					parent = value;
				}
			}
			public MutexNameEnumerator GetEnumerator() 
			{
				return new MutexNameEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
		#endregion //MutexName collection class

		#region MutexName enumerator class
		/// <summary>
		/// Reads through the parent on every call and keeps no copy, so changes to the DOM during
		/// enumeration show up at once.
		/// </summary>
		public class MutexNameEnumerator : IEnumerator
		{
			#region Private data
			private int nIndex;
			private MutexType parent;
			#endregion //Private data
			public MutexNameEnumerator(MutexType par)
			{
				parent = par;
				// Starts before the first item, so the first MoveNext moves to index 0.
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Moves first, then compares with the live count. With one MutexName, the first call
			/// gives 0 &lt; 1, true, and the second gives 1 &lt; 1, false.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.MutexNameCount);
			}

			public SchemaString Current 
			{
				get
				{
					return(parent.GetMutexNameAt(nIndex));
				}
			}

			/// <summary>
			/// Non-generic view that returns the typed Current as an object, used by foreach over
			/// IEnumerable.
			/// </summary>
			object IEnumerator.Current 
			{
				get
				{
					return(Current);
				}
			}
		}
		#endregion //MutexName enumerator class

		#region FriendlyName accessor methods
		/// <summary>
		/// FriendlyName bounds, fixed at a minimum and maximum of one, the same as MutexName.
		/// </summary>
		public int GetFriendlyNameMinCount()
		{
			return 1;
		}

		public int FriendlyNameMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetFriendlyNameMaxCount()
		{
			return 1;
		}

		public int FriendlyNameMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetFriendlyNameCount()
		{
			return DomChildCount(NodeType.Attribute, "", "FriendlyName");
		}

		public int FriendlyNameCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "FriendlyName");
			}
		}

		public bool HasFriendlyName()
		{
			return HasDomChild(NodeType.Attribute, "", "FriendlyName");
		}

		public SchemaString GetFriendlyNameAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "FriendlyName", index)));
		}

		public XmlNode GetStartingFriendlyNameCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "FriendlyName");
		}

		public XmlNode GetAdvancedFriendlyNameCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "FriendlyName", curNode);
		}

		/// <summary>
		/// Throws "Out of range" for a null cursor, the same rule as the MutexName cursor read.
		/// </summary>
		public SchemaString GetFriendlyNameValueAtCursor(XmlNode curNode)
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetFriendlyName()
		{
			return GetFriendlyNameAt(0);
		}

		public SchemaString FriendlyName
		{
			get
			{
				return GetFriendlyNameAt(0);
			}
		}

		public void RemoveFriendlyNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "FriendlyName", index);
		}

		/// <summary>
		/// Clears every FriendlyName attribute by removing index 0 until HasFriendlyName is false.
		/// </summary>
		public void RemoveFriendlyName()
		{
			while(HasFriendlyName())
				RemoveFriendlyNameAt(0);
		}

		public void AddFriendlyName(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "FriendlyName", newValue.ToString());
		}

		public void InsertFriendlyNameAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "FriendlyName", index, newValue.ToString());
		}

		public void ReplaceFriendlyNameAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "FriendlyName", index, newValue.ToString());
		}
		#endregion //FriendlyName accessor methods

		#region FriendlyName collection class
		/// <summary>
		/// Parent must be assigned before enumerating; SetCollectionParents does this for
		/// MyFriendlyNames.
		/// </summary>
		public class FriendlyNameCollection : IEnumerable
		{
			#region Private data
			private MutexType parent;
			#endregion //Private data
			public MutexType Parent
			{
				set
				{
					parent = value;
				}
			}
			public FriendlyNameEnumerator GetEnumerator() 
			{
				return new FriendlyNameEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
		#endregion //FriendlyName collection class

		#region FriendlyName enumerator class
		public class FriendlyNameEnumerator : IEnumerator
		{
			#region Private data
			private int nIndex;
			private MutexType parent;
			#endregion //Private data
			public FriendlyNameEnumerator(MutexType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Moves first, then checks against the live FriendlyNameCount, the same pattern as the
			/// MutexName enumerator.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.FriendlyNameCount);
			}

			public SchemaString Current 
			{
				get
				{
					return(parent.GetFriendlyNameAt(nIndex));
				}
			}

			object IEnumerator.Current 
			{
				get
				{
					return(Current);
				}
			}
		}
		#endregion //FriendlyName enumerator class

		#region Prompt accessor methods
		/// <summary>
		/// Prompt is optional: its minimum is zero and its maximum is one, unlike the two name
		/// attributes.
		/// </summary>
		public int GetPromptMinCount()
		{
			return 0;
		}

		public int PromptMinCount
		{
			get
			{
				return 0;
			}
		}

		public int GetPromptMaxCount()
		{
			return 1;
		}

		public int PromptMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetPromptCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Prompt");
		}

		public int PromptCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Prompt");
			}
		}

		public bool HasPrompt()
		{
			return HasDomChild(NodeType.Attribute, "", "Prompt");
		}

		public SchemaString GetPromptAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Prompt", index)));
		}

		public XmlNode GetStartingPromptCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Prompt");
		}

		public XmlNode GetAdvancedPromptCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Prompt", curNode);
		}

		public SchemaString GetPromptValueAtCursor(XmlNode curNode)
		{
			if (curNode == null) 
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		/// <summary>
		/// Reads index 0 even when HasPrompt is false, so callers of this optional attribute should
		/// check HasPrompt first.
		/// </summary>
		public SchemaString GetPrompt()
		{
			return GetPromptAt(0);
		}

		public SchemaString Prompt
		{
			get
			{
				return GetPromptAt(0);
			}
		}

		public void RemovePromptAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Prompt", index);
		}

		/// <summary>
		/// Removing index 0 repeatedly clears every Prompt. When there is none, the loop body never
		/// runs.
		/// </summary>
		public void RemovePrompt()
		{
			while(HasPrompt())
				RemovePromptAt(0);
		}

		public void AddPrompt(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Prompt", newValue.ToString());
		}

		public void InsertPromptAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Prompt", index, newValue.ToString());
		}

		public void ReplacePromptAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Prompt", index, newValue.ToString());
		}
		#endregion //Prompt accessor methods

		#region Prompt collection class
		public class PromptCollection : IEnumerable
		{
			#region Private data
			private MutexType parent;
			#endregion //Private data
			public MutexType Parent
			{
				set
				{
					parent = value;
				}
			}
			public PromptEnumerator GetEnumerator() 
			{
				return new PromptEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
		#endregion //Prompt collection class

		#region Prompt enumerator class
		public class PromptEnumerator : IEnumerator
		{
			#region Private data
			private int nIndex;
			private MutexType parent;
			#endregion //Private data
			public PromptEnumerator(MutexType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Moves first, then compares with the live PromptCount. When no Prompt exists, the
			/// first call returns false.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.PromptCount);
			}

			public SchemaString Current 
			{
				get
				{
					return(parent.GetPromptAt(nIndex));
				}
			}

			object IEnumerator.Current 
			{
				get
				{
					return(Current);
				}
			}
		}
		#endregion //Prompt enumerator class

		#region Member collection creation methods
		/// <summary>
		/// Points each member collection's Parent at this instance. Every constructor calls it, so
		/// the collections always refer to the object that created them.
		/// </summary>
		private void SetCollectionParents()
		{
			MyMutexNames.Parent = this;
			MyFriendlyNames.Parent = this;
			MyPrompts.Parent = this;
		}
		#endregion //Member collection creation methods

		#region Member Collections
		/// <summary>
		/// Field initializers run before any constructor body, so these collections already exist
		/// when SetCollectionParents assigns their parents.
		/// </summary>
		public MutexNameCollection MyMutexNames = new MutexNameCollection();
		public FriendlyNameCollection MyFriendlyNames = new FriendlyNameCollection();
		public PromptCollection MyPrompts = new PromptCollection();
		#endregion//Member Collections
	}
	#endregion //MutexType Class

	#region class ZalteTixDoc...
	public class ZalteTixDoc : Document
	{
		/// <summary>
		/// Empty override: the base Document calls this hook with a node, and this class adds no
		/// namespace declarations to it.
		/// </summary>
		protected override void DeclareNamespaces(Node node)
		{
		}
	}
	#endregion  // ZalteTixDoc
}
