/*
 * Gives typed access to an XML element's GroupName and TargetDirectory attributes, plus calls that
 * append text, CDATA, comment and processing-instruction children, all by forwarding to the
 * Altova.Xml.Node base helpers with an empty namespace and the attribute name. Each attribute has
 * the same group of members: fixed min and max counts, a live count, indexed get, insert, replace
 * and remove, cursor-style walking, and an enumerable collection. Every constructor calls
 * SetCollectionParents, so the two public collection fields can enumerate only once construction
 * has finished.
 */
using System;
using System.Xml;
using System.Collections;
using System.Runtime.InteropServices;
using Altova;
using Altova.Xml;
using Altova.Types;

namespace ZalteTix
{
	public class FileGroupOperationType2 : Altova.Xml.Node
	{
		#region Forward constructors
		public FileGroupOperationType2() : base()
		{
			SetCollectionParents();
		}
		public FileGroupOperationType2(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}
		public FileGroupOperationType2(XmlNode node) : base(node)
		{
			SetCollectionParents();
		}
		public FileGroupOperationType2(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}
		#endregion // Forward constructors

	    /// <summary>
	    /// Visits every GroupName attribute and then every TargetDirectory attribute, passing each
	    /// DOM node to InternalAdjustPrefix with false. The count is read once per attribute name
	    /// before its loop, so the loop bound stays fixed while it runs.
	    /// </summary>
	    public override void AdjustPrefix()
        {
            int nCount;

            nCount = DomChildCount(NodeType.Attribute, "", "GroupName");
            for (int i = 0; i < nCount; i++)
            {
                XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "GroupName", i);
                InternalAdjustPrefix(DOMNode, false);
            }
            nCount = DomChildCount(NodeType.Attribute, "", "TargetDirectory");
            for (int i = 0; i < nCount; i++)
            {
                XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", i);
                InternalAdjustPrefix(DOMNode, false);
            }
        }

		#region GroupName accessor methods
		/// <summary>
		/// The schema bounds for GroupName are constants. Both the property and the method form
		/// return 1, for the minimum and for the maximum.
		/// </summary>
		public int GroupNameMinCount 
		{
			get
			{
				 return 1;
			}
		}

		public int GetGroupNameMinCount()
		{
				 return 1;
		}

		public int GroupNameMaxCount 
		{
			get
			{
				 return 1;
			}
		}

		public int GetGroupNameMaxCount()
		{
				 return 1;
		}

		/// <summary>
		/// Asks the base class for the live number of GroupName attributes rather than relying on
		/// the constant bounds above.
		/// </summary>
		public int GroupNameCount 
		{
			get
			{
				 return DomChildCount(NodeType.Attribute, "", "GroupName");
			}
		}

		public int GetGroupNameCount()
		{
				 return DomChildCount(NodeType.Attribute, "", "GroupName");
		}

		public bool HasGroupName()
		{
				 return HasDomChild(NodeType.Attribute, "", "GroupName");
		}

		/// <summary>
		/// The index goes straight to GetDomChildAt, so index 0 reads the first GroupName.
		/// GetGroupName and the GroupName property both use that index.
		/// </summary>
		public SchemaString GetGroupNameAt(int index)
		{
				 return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "GroupName", index)));
		}

		/// <summary>
		/// A cursor is an XmlNode. Start with this method, pass the current node to
		/// GetAdvancedGroupNameCursor to step forward, and read each node through
		/// GetGroupNameValueAtCursor.
		/// </summary>
		public XmlNode GetStartingGroupNameCursor()
		{
				 return GetDomFirstChild(NodeType.Attribute, "", "GroupName");
		}

		public XmlNode GetAdvancedGroupNameCursor(XmlNode curNode)
		{
				 return GetDomNextChild(NodeType.Attribute, "", "GroupName", curNode);
		}

		/// <summary>
		/// A null cursor raises an exception here instead of yielding an empty value, so callers
		/// must test the cursor before reading it.
		/// </summary>
		public SchemaString GetGroupNameValueAtCursor(XmlNode curNode)
		{
				if (curNode == null) throw new Altova.Xml.XmlException("Out of range");
				return new SchemaString(curNode.Value);
		}

		public SchemaString GetGroupName()
		{
				 return GetGroupNameAt(0);
		}

		public SchemaString GroupName 
		{
			get
			{
				 return GetGroupNameAt(0);
			}
		}

		/// <summary>
		/// Its Parent is set only through the write-only property. If it is not set, the enumerator
		/// gets a null parent and MoveNext fails when it reads GroupNameCount.
		/// </summary>
		public class GroupNameCollection : System.Collections.IEnumerable
		{
			private FileGroupOperationType2 parent;
			public FileGroupOperationType2 Parent
			{
				set
				{
					parent = value;
				}
			}

			public GroupNameEnumerator GetEnumerator()
			{
				 return new GroupNameEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				 return GetEnumerator();
			}
		}

		/// <summary>
		/// Indexes from -1, so the first MoveNext moves to 0. With one GroupName the first MoveNext
		/// returns true (0 &lt; 1) and the second returns false (1 &lt; 1).
		/// </summary>
		public class GroupNameEnumerator : System.Collections.IEnumerator
		{
			int nIndex;
			FileGroupOperationType2 parent;
			public GroupNameEnumerator(FileGroupOperationType2 par)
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
				// The count is read again on every step, so adding or removing GroupName
				// attributes during enumeration changes where the loop stops.
				return (nIndex < parent.GroupNameCount);
			}
			public SchemaString Current
			{
				get
				{
					// Reading Current before the first MoveNext passes index -1 to GetGroupNameAt.
					return(parent.GetGroupNameAt(nIndex));
				}
			}
			System.Object System.Collections.IEnumerator.Current
			{
				get
				{
					return(Current);
				}
			}
		}

		public void RemoveGroupNameAt(int index)
		{
				 RemoveDomChildAt(NodeType.Attribute, "", "GroupName", index);
		}

		/// <summary>
		/// Removes index 0 until none are left, so every occurrence goes. With two attributes the
		/// loop runs twice and then HasGroupName returns false.
		/// </summary>
		public void RemoveGroupName()
		{
				while (HasGroupName()) RemoveGroupNameAt(0);
		}

		/// <summary>
		/// The value is stored as its ToString text, and the new attribute is appended after any
		/// existing ones.
		/// </summary>
		public void AddGroupName(SchemaString newValue)
		{
				 AppendDomChild(NodeType.Attribute, "", "GroupName", newValue.ToString());
		}

		public void InsertGroupNameAt(SchemaString newValue, int index)
		{
				 InsertDomChildAt(NodeType.Attribute, "", "GroupName", index, newValue.ToString());
		}

		public void ReplaceGroupNameAt(SchemaString newValue, int index)
		{
				 ReplaceDomChildAt(NodeType.Attribute, "", "GroupName", index, newValue.ToString());
		}

	   /// <summary>
	   /// This field initializer runs before any constructor body, so the collection already exists
	   /// when SetCollectionParents assigns its parent.
	   /// </summary>
	   public GroupNameCollection MyGroupNames = new GroupNameCollection();
		#endregion // GroupName accessor methods

		#region TargetDirectory accessor methods
		/// <summary>
		/// TargetDirectory has the same constant bounds as GroupName: the property and method forms
		/// all return 1.
		/// </summary>
		public int TargetDirectoryMinCount 
		{
			get
			{
				 return 1;
			}
		}

		public int GetTargetDirectoryMinCount()
		{
				 return 1;
		}

		public int TargetDirectoryMaxCount 
		{
			get
			{
				 return 1;
			}
		}

		public int GetTargetDirectoryMaxCount()
		{
				 return 1;
		}

		/// <summary>
		/// Asks the base class for the live number of TargetDirectory attributes.
		/// </summary>
		public int TargetDirectoryCount 
		{
			get
			{
				 return DomChildCount(NodeType.Attribute, "", "TargetDirectory");
			}
		}

		public int GetTargetDirectoryCount()
		{
				 return DomChildCount(NodeType.Attribute, "", "TargetDirectory");
		}

		public bool HasTargetDirectory()
		{
				 return HasDomChild(NodeType.Attribute, "", "TargetDirectory");
		}

		public SchemaString GetTargetDirectoryAt(int index)
		{
				 return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", index)));
		}

		public XmlNode GetStartingTargetDirectoryCursor()
		{
				 return GetDomFirstChild(NodeType.Attribute, "", "TargetDirectory");
		}

		public XmlNode GetAdvancedTargetDirectoryCursor(XmlNode curNode)
		{
				 return GetDomNextChild(NodeType.Attribute, "", "TargetDirectory", curNode);
		}

		/// <summary>
		/// A null cursor raises an exception, the same as for GroupName.
		/// </summary>
		public SchemaString GetTargetDirectoryValueAtCursor(XmlNode curNode)
		{
				if (curNode == null) throw new Altova.Xml.XmlException("Out of range");
				return new SchemaString(curNode.Value);
		}

		public SchemaString GetTargetDirectory()
		{
				 return GetTargetDirectoryAt(0);
		}

		public SchemaString TargetDirectory 
		{
			get
			{
				 return GetTargetDirectoryAt(0);
			}
		}

		public class TargetDirectoryCollection : System.Collections.IEnumerable
		{
			private FileGroupOperationType2 parent;
			public FileGroupOperationType2 Parent
			{
				set
				{
					parent = value;
				}
			}

			public TargetDirectoryEnumerator GetEnumerator()
			{
				 return new TargetDirectoryEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				 return GetEnumerator();
			}
		}

		/// <summary>
		/// Works like GroupNameEnumerator: it starts at -1 and compares against the live
		/// TargetDirectoryCount on every MoveNext.
		/// </summary>
		public class TargetDirectoryEnumerator : System.Collections.IEnumerator
		{
			int nIndex;
			FileGroupOperationType2 parent;
			public TargetDirectoryEnumerator(FileGroupOperationType2 par)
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
				return (nIndex < parent.TargetDirectoryCount);
			}
			public SchemaString Current
			{
				get
				{
					return(parent.GetTargetDirectoryAt(nIndex));
				}
			}
			System.Object System.Collections.IEnumerator.Current
			{
				get
				{
					return(Current);
				}
			}
		}

		public void RemoveTargetDirectoryAt(int index)
		{
				 RemoveDomChildAt(NodeType.Attribute, "", "TargetDirectory", index);
		}

		/// <summary>
		/// Always removes index 0 until HasTargetDirectory returns false, which clears every
		/// occurrence.
		/// </summary>
		public void RemoveTargetDirectory()
		{
				while (HasTargetDirectory()) RemoveTargetDirectoryAt(0);
		}

		public void AddTargetDirectory(SchemaString newValue)
		{
				 AppendDomChild(NodeType.Attribute, "", "TargetDirectory", newValue.ToString());
		}

		public void InsertTargetDirectoryAt(SchemaString newValue, int index)
		{
				 InsertDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
		}

		public void ReplaceTargetDirectoryAt(SchemaString newValue, int index)
		{
				 ReplaceDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
		}

	   /// <summary>
	   /// Initialized before the constructor body runs, so SetCollectionParents can set its parent.
	   /// </summary>
	   public TargetDirectoryCollection MyTargetDirectorys = new TargetDirectoryCollection();
		#endregion // TargetDirectory accessor methods

		#region Text Nodes accessor methods
		/// <summary>
		/// Passes empty namespace and name strings because a text node has no name. AddCDataNode
		/// and AddComment do the same with their own node types.
		/// </summary>
		public void AddTextNode(SchemaString newValue)
		{
				 AppendDomChild(NodeType.Text, "", "", newValue.ToString());
		}
		#endregion // Text Nodes accessor methods

		#region Processing Instructions accessor methods
		/// <summary>
		/// The instruction's target goes in the name slot, and its data goes in as the value.
		/// </summary>
		public void AddProcessingInstruction(SchemaString name, SchemaString newValue)
		{
				 AppendDomChild(NodeType.ProcessingInstruction, "", name.ToString(), newValue.ToString());
		}
		#endregion // Processing Instructions accessor methods

		#region CData accessor methods
		public void AddCDataNode(SchemaString newValue)
		{
				 AppendDomChild(NodeType.CData, "", "", newValue.ToString());
		}
		#endregion // CData accessor methods

		#region Comment accessor methods
		public void AddComment(SchemaString newValue)
		{
				 AppendDomChild(NodeType.Comment, "", "", newValue.ToString());
		}
		#endregion // Comment accessor methods

		/// <summary>
		/// Links both collection fields back to this node. Every constructor calls it, so
		/// enumeration through MyGroupNames or MyTargetDirectorys always reads this instance.
		/// </summary>
		private void SetCollectionParents()
		{
			MyGroupNames.Parent = this;
			MyTargetDirectorys.Parent = this;
		}
	}
}
