/*
 * Wraps XML elements as typed nodes over the Altova.Xml base. FileGroupOperationType and
 * FileGroupOperationType2 each expose two attributes, GroupName and TargetDirectory, through the
 * same set of accessors, and BelviFenDoc is the document class. Every read goes back to the DOM
 * through base-class helpers keyed by node type, an empty namespace and the attribute name, so
 * counts and values reflect the element as it is now rather than a cached copy. Each attribute can
 * be read by index, by a cursor walk over XmlNode objects, or by foreach through a nested
 * collection whose enumerator calls back into the owning node. Every constructor links those
 * collections to their node.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace BelviFen
{
	/// <summary>
	/// Implementierungsklasse für den Schematyp FileGroupOperationType
	/// </summary>
	public class FileGroupOperationType : Altova.Xml.Node
	{

#region Attribut GroupName
		/// <summary>
		/// Created by a field initializer, so it exists before any constructor body runs; its
		/// parent is assigned afterwards by SetCollectionParents, and until then enumerating it
		/// would dereference a null parent and throw NullReferenceException.
		/// </summary>
		public GroupNameCollection MyGroupNames = new GroupNameCollection();
		/// <summary>
		/// Holds only a back-reference to the owning node; each foreach gets a fresh
		/// GroupNameEnumerator, so two loops over the same collection never share a position.
		/// </summary>
		public class GroupNameCollection : System.Collections.IEnumerable
		{
			private FileGroupOperationType parent;
			/// <summary>
			/// Write-only: the parent can be assigned but not read back through this property.
			/// </summary>
			public FileGroupOperationType Parent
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
		/// Walks GroupName values by position; nIndex starts at -1, so Current is only meaningful
		/// after a MoveNext that returned true.
		/// </summary>
		public class GroupNameEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private FileGroupOperationType parent;
			
			public GroupNameEnumerator (FileGroupOperationType par)
			{
				parent = par;
				nIndex = -1;
			}
			
			public void Reset()
			{
				nIndex = -1;
			}
			
			/// <summary>
			/// Advances first and then tests against the live count from the DOM. With one
			/// GroupName attribute the first call gives 0 &lt; 1, true, and the second gives 1 &lt;
			/// 1, false; adding or removing attributes during a loop changes the bound it sees.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.GroupNameCount);
			}
			
			public Altova.Types.SchemaString Current
			{
				get
				{
					// Reads the value anew from the DOM on each access instead of keeping what was
					// there when MoveNext ran.
					return(parent.GetGroupNameAt(nIndex));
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

		/// <summary>
		/// The schema bounds are fixed: both the minimum and the maximum here are 1, and neither
		/// looks at how many GroupName attributes the element really has.
		/// </summary>
		public int GetGroupNameMinCount()
		{
			return(1);
		}
		
		public int GroupNameMinCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetGroupNameMaxCount()
		{
			return(1);
		}
		
		public int GroupNameMaxCount
		{
			get
			{
				return(1);
			}
		}
		
	
		/// <summary>
		/// Counts attributes named GroupName in the empty namespace; this method and the property
		/// below compute the same value the same way, each time from the DOM.
		/// </summary>
		public int GetGroupNameCount()
		{
			return(DomChildCount(NodeType.Attribute, "", "GroupName"));
		}
		
		public int GroupNameCount
		{
			get
			{
				return(DomChildCount(NodeType.Attribute, "", "GroupName"));
			}
		}
		
		public bool HasGroupName()
		{
			return(HasDomChild(NodeType.Attribute, "", "GroupName"));
		}
		
		/// <summary>
		/// Locates the index-th matching attribute via the base class and wraps its text in a
		/// SchemaString; what happens for an index past the count is left to the base-class
		/// helpers.
		/// </summary>
		public Altova.Types.SchemaString GetGroupNameAt(int index)
		{
			return(new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "GroupName", index))));
		}
		
		/// <summary>
		/// Cursor walk: start with this node, move on with GetAdvancedGroupNameCursor, and stop
		/// when the cursor is null, because GetGroupNameValueAtCursor rejects null.
		/// </summary>
		public System.Xml.XmlNode GetStartingGroupNameCursor()
		{
			return(GetDomFirstChild(NodeType.Attribute, "", "GroupName"));
		}
		
		public System.Xml.XmlNode GetAdvancedGroupNameCursor(System.Xml.XmlNode curNode)
		{
			return(GetDomNextChild(NodeType.Attribute, "", "GroupName", curNode));
		}
		
		public Altova.Types.SchemaString GetGroupNameValueAtCursor(System.Xml.XmlNode curNode)
		{
		    // A null cursor means the walk has gone past the last attribute, so it is reported as
		    // an XmlException with the message Out of range rather than a NullReferenceException.
		    if (curNode == null)
		    {
		        throw new Altova.Xml.XmlException("Out of range");
		    }
			// Reads the value straight from the XmlNode, not through GetDomNodeValue as the
			// index-based getter does.
			return(new Altova.Types.SchemaString(curNode.Value));
		}
		
		// Syntaktischer Zucker
		public Altova.Types.SchemaString GetGroupName()
		{
			// Shorthand for index 0, the only position allowed when the maximum count is 1.
			return(GetGroupNameAt(0));			
		}

		/// <summary>
		/// Getter method for the value of the Attribut
		/// </summary>
		public Altova.Types.SchemaString GroupName
		{
			get
			{
				return(GetGroupNameAt(0));
			}
		}

		
		public void RemoveGroupNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "GroupName", index);
		}
		
		// Syntaktischer Zucker
		public void RemoveGroupName()
		{
		  	// Re-checks presence on each pass and always removes index 0, so it clears any number
		  	// of GroupName attributes; with none present the loop body never runs.
		  	while (HasGroupName())
		  	{
		  	    RemoveGroupNameAt(0);
		  	}
		}
		
		/// <summary>
		/// Converts the value to text with ToString before handing it to the base class, which
		/// appends it as a GroupName attribute.
		/// </summary>
		public void AddGroupName(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "GroupName", newValue.ToString());
		}
		
		/// <summary>
		/// Insert and Replace pass the index straight to the base class and do no range check of
		/// their own.
		/// </summary>
		public void InsertGroupNameAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "GroupName", index, newValue.ToString());
		}

	    public void ReplaceGroupNameAt(Altova.Types.SchemaString newValue, int index)
		{
	        ReplaceDomChildAt( NodeType.Attribute, "", "GroupName", index, newValue.ToString() );
		}
		
#endregion // Attribut GroupName

#region Attribut TargetDirectory
		/// <summary>
		/// Same pattern as MyGroupNames: created here, parent assigned in each constructor.
		/// </summary>
		public TargetDirectoryCollection MyTargetDirectorys = new TargetDirectoryCollection();
		public class TargetDirectoryCollection : System.Collections.IEnumerable
		{
			private FileGroupOperationType parent;
			public FileGroupOperationType Parent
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
		public class TargetDirectoryEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private FileGroupOperationType parent;
			
			public TargetDirectoryEnumerator (FileGroupOperationType par)
			{
				parent = par;
				nIndex = -1;
			}
			
			public void Reset()
			{
				nIndex = -1;
			}
			
			/// <summary>
			/// Same bound logic as GroupNameEnumerator.MoveNext, but against TargetDirectoryCount.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.TargetDirectoryCount);
			}
			
			public Altova.Types.SchemaString Current
			{
				get
				{
					return(parent.GetTargetDirectoryAt(nIndex));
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

		/// <summary>
		/// As with GroupName, both limits for TargetDirectory are the constant 1.
		/// </summary>
		public int GetTargetDirectoryMinCount()
		{
			return(1);
		}
		
		public int TargetDirectoryMinCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetTargetDirectoryMaxCount()
		{
			return(1);
		}
		
		public int TargetDirectoryMaxCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetTargetDirectoryCount()
		{
			// Counts TargetDirectory attributes in the empty namespace, read from the DOM on every
			// call.
			return(DomChildCount(NodeType.Attribute, "", "TargetDirectory"));
		}
		
		public int TargetDirectoryCount
		{
			get
			{
				return(DomChildCount(NodeType.Attribute, "", "TargetDirectory"));
			}
		}
		
		public bool HasTargetDirectory()
		{
			return(HasDomChild(NodeType.Attribute, "", "TargetDirectory"));
		}
		
		public Altova.Types.SchemaString GetTargetDirectoryAt(int index)
		{
			return(new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", index))));
		}
		
		public System.Xml.XmlNode GetStartingTargetDirectoryCursor()
		{
			return(GetDomFirstChild(NodeType.Attribute, "", "TargetDirectory"));
		}
		
		public System.Xml.XmlNode GetAdvancedTargetDirectoryCursor(System.Xml.XmlNode curNode)
		{
			return(GetDomNextChild(NodeType.Attribute, "", "TargetDirectory", curNode));
		}
		
		/// <summary>
		/// A null cursor throws the same Out of range XmlException as the GroupName cursor reader.
		/// </summary>
		public Altova.Types.SchemaString GetTargetDirectoryValueAtCursor(System.Xml.XmlNode curNode)
		{
		    if (curNode == null)
		    {
		        throw new Altova.Xml.XmlException("Out of range");
		    }
			return(new Altova.Types.SchemaString(curNode.Value));
		}
		
		// Syntaktischer Zucker
		public Altova.Types.SchemaString GetTargetDirectory()
		{
			return(GetTargetDirectoryAt(0));			
		}

		/// <summary>
		/// Getter method for the value of the Attribut
		/// </summary>
		public Altova.Types.SchemaString TargetDirectory
		{
			get
			{
				return(GetTargetDirectoryAt(0));
			}
		}

		
		public void RemoveTargetDirectoryAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "TargetDirectory", index);
		}
		
		// Syntaktischer Zucker
		public void RemoveTargetDirectory()
		{
		  	// Clears every TargetDirectory attribute by removing index 0 until none remain.
		  	while (HasTargetDirectory())
		  	{
		  	    RemoveTargetDirectoryAt(0);
		  	}
		}
		
		public void AddTargetDirectory(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "TargetDirectory", newValue.ToString());
		}
		
		public void InsertTargetDirectoryAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
		}

	    public void ReplaceTargetDirectoryAt(Altova.Types.SchemaString newValue, int index)
		{
	        ReplaceDomChildAt( NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString() );
		}
		
#endregion // Attribut TargetDirectory

	    /// <summary>
	    /// Each of the four constructors chains to the matching base constructor and then calls
	    /// SetCollectionParents; a constructor that skipped that call would leave foreach over
	    /// MyGroupNames and MyTargetDirectorys failing on a null parent.
	    /// </summary>
	    public FileGroupOperationType() : base()
		{
		    SetCollectionParents();
		}

	    public FileGroupOperationType(System.Xml.XmlDocument doc) : base(doc)
		{
		    SetCollectionParents();
		}
	    
	    public FileGroupOperationType(System.Xml.XmlNode node) : base(node)
		{
		    SetCollectionParents();
		}
	    
	    public FileGroupOperationType(Altova.Xml.Node node) : base(node)
		{
		    SetCollectionParents();
		}

	    /// <summary>
	    /// Passes each GroupName attribute and then each TargetDirectory attribute to
	    /// InternalAdjustPrefix with false; the loop bound is re-evaluated from the DOM on every
	    /// iteration.
	    /// </summary>
	    public override void AdjustPrefix()
		{
            for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "GroupName"); i++)
			{
			    System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "GroupName", i);
				InternalAdjustPrefix(DOMNode, false);
			}
            for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "TargetDirectory"); i++)
			{
			    System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", i);
				InternalAdjustPrefix(DOMNode, false);
			}
		}
		
	    /// <summary>
	    /// These four helpers append non-attribute children (text, processing instruction, CDATA
	    /// and comment) with the same AppendDomChild call and a different node type; only the
	    /// processing instruction uses a name, taken from its first argument.
	    /// </summary>
	    public void AddTextNode(Altova.Types.SchemaString newValue)
		{
		    AppendDomChild(NodeType.Text, "", "", newValue.ToString());
		}
	    
	    public void AddProcessingInstruction(Altova.Types.SchemaString name, Altova.Types.SchemaString newValue)
		{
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
	    

     	/// <summary>
     	/// Points both nested collections at this instance; it can run in the constructors because
     	/// field initializers have already created the collections.
     	/// </summary>
     	private void SetCollectionParents()
		{
			MyGroupNames.Parent = this;
			MyTargetDirectorys.Parent = this;
		}
	} // FileGroupOperationType

	/// <summary>
	/// Implementierungsklasse für den Schematyp FileGroupOperationType2
	/// </summary>
	public class FileGroupOperationType2 : Altova.Xml.Node
	{

#region Attribut GroupName
		/// <summary>
		/// FileGroupOperationType2 repeats FileGroupOperationType member for member, with its
		/// nested collection and enumerator types and their parent references typed to
		/// FileGroupOperationType2, so the two classes share no nested types.
		/// </summary>
		public GroupNameCollection MyGroupNames = new GroupNameCollection();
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
		public class GroupNameEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private FileGroupOperationType2 parent;
			
			public GroupNameEnumerator (FileGroupOperationType2 par)
			{
				parent = par;
				nIndex = -1;
			}
			
			public void Reset()
			{
				nIndex = -1;
			}
			
			/// <summary>
			/// Bound test against the live GroupName count of this node, advancing before testing
			/// as in the first class.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.GroupNameCount);
			}
			
			public Altova.Types.SchemaString Current
			{
				get
				{
					return(parent.GetGroupNameAt(nIndex));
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

		/// <summary>
		/// Constant limits of 1, independent of the element's content.
		/// </summary>
		public int GetGroupNameMinCount()
		{
			return(1);
		}
		
		public int GroupNameMinCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetGroupNameMaxCount()
		{
			return(1);
		}
		
		public int GroupNameMaxCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetGroupNameCount()
		{
			return(DomChildCount(NodeType.Attribute, "", "GroupName"));
		}
		
		public int GroupNameCount
		{
			get
			{
				return(DomChildCount(NodeType.Attribute, "", "GroupName"));
			}
		}
		
		public bool HasGroupName()
		{
			return(HasDomChild(NodeType.Attribute, "", "GroupName"));
		}
		
		public Altova.Types.SchemaString GetGroupNameAt(int index)
		{
			return(new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "GroupName", index))));
		}
		
		public System.Xml.XmlNode GetStartingGroupNameCursor()
		{
			return(GetDomFirstChild(NodeType.Attribute, "", "GroupName"));
		}
		
		public System.Xml.XmlNode GetAdvancedGroupNameCursor(System.Xml.XmlNode curNode)
		{
			return(GetDomNextChild(NodeType.Attribute, "", "GroupName", curNode));
		}
		
		/// <summary>
		/// Throws Out of range for a null cursor, which is how a finished cursor walk ends.
		/// </summary>
		public Altova.Types.SchemaString GetGroupNameValueAtCursor(System.Xml.XmlNode curNode)
		{
		    if (curNode == null)
		    {
		        throw new Altova.Xml.XmlException("Out of range");
		    }
			return(new Altova.Types.SchemaString(curNode.Value));
		}
		
		// Syntaktischer Zucker
		public Altova.Types.SchemaString GetGroupName()
		{
			return(GetGroupNameAt(0));			
		}

		/// <summary>
		/// Getter method for the value of the Attribut
		/// </summary>
		public Altova.Types.SchemaString GroupName
		{
			get
			{
				return(GetGroupNameAt(0));
			}
		}

		
		public void RemoveGroupNameAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "GroupName", index);
		}
		
		// Syntaktischer Zucker
		public void RemoveGroupName()
		{
		  	// Removes index 0 repeatedly until HasGroupName reports none left.
		  	while (HasGroupName())
		  	{
		  	    RemoveGroupNameAt(0);
		  	}
		}
		
		public void AddGroupName(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "GroupName", newValue.ToString());
		}
		
		public void InsertGroupNameAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "GroupName", index, newValue.ToString());
		}

	    public void ReplaceGroupNameAt(Altova.Types.SchemaString newValue, int index)
		{
	        ReplaceDomChildAt( NodeType.Attribute, "", "GroupName", index, newValue.ToString() );
		}
		
#endregion // Attribut GroupName

#region Attribut TargetDirectory
		public TargetDirectoryCollection MyTargetDirectorys = new TargetDirectoryCollection();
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
		public class TargetDirectoryEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private FileGroupOperationType2 parent;
			
			public TargetDirectoryEnumerator (FileGroupOperationType2 par)
			{
				parent = par;
				nIndex = -1;
			}
			
			public void Reset()
			{
				nIndex = -1;
			}
			
			/// <summary>
			/// Advances, then compares with TargetDirectoryCount; with no TargetDirectory attribute
			/// the first call already returns false.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.TargetDirectoryCount);
			}
			
			public Altova.Types.SchemaString Current
			{
				get
				{
					return(parent.GetTargetDirectoryAt(nIndex));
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

		public int GetTargetDirectoryMinCount()
		{
			return(1);
		}
		
		public int TargetDirectoryMinCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetTargetDirectoryMaxCount()
		{
			return(1);
		}
		
		public int TargetDirectoryMaxCount
		{
			get
			{
				return(1);
			}
		}
		
	
		public int GetTargetDirectoryCount()
		{
			return(DomChildCount(NodeType.Attribute, "", "TargetDirectory"));
		}
		
		public int TargetDirectoryCount
		{
			get
			{
				return(DomChildCount(NodeType.Attribute, "", "TargetDirectory"));
			}
		}
		
		public bool HasTargetDirectory()
		{
			return(HasDomChild(NodeType.Attribute, "", "TargetDirectory"));
		}
		
		public Altova.Types.SchemaString GetTargetDirectoryAt(int index)
		{
			return(new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", index))));
		}
		
		public System.Xml.XmlNode GetStartingTargetDirectoryCursor()
		{
			return(GetDomFirstChild(NodeType.Attribute, "", "TargetDirectory"));
		}
		
		public System.Xml.XmlNode GetAdvancedTargetDirectoryCursor(System.Xml.XmlNode curNode)
		{
			return(GetDomNextChild(NodeType.Attribute, "", "TargetDirectory", curNode));
		}
		
		/// <summary>
		/// Same null check as the GroupName cursor reader: a null cursor is an Out of range
		/// XmlException.
		/// </summary>
		public Altova.Types.SchemaString GetTargetDirectoryValueAtCursor(System.Xml.XmlNode curNode)
		{
		    if (curNode == null)
		    {
		        throw new Altova.Xml.XmlException("Out of range");
		    }
			return(new Altova.Types.SchemaString(curNode.Value));
		}
		
		// Syntaktischer Zucker
		public Altova.Types.SchemaString GetTargetDirectory()
		{
			return(GetTargetDirectoryAt(0));			
		}

		/// <summary>
		/// Getter method for the value of the Attribut
		/// </summary>
		public Altova.Types.SchemaString TargetDirectory
		{
			get
			{
				return(GetTargetDirectoryAt(0));
			}
		}

		
		public void RemoveTargetDirectoryAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "TargetDirectory", index);
		}
		
		// Syntaktischer Zucker
		public void RemoveTargetDirectory()
		{
		  	// Empties all TargetDirectory attributes one by one from the front.
		  	while (HasTargetDirectory())
		  	{
		  	    RemoveTargetDirectoryAt(0);
		  	}
		}
		
		public void AddTargetDirectory(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "TargetDirectory", newValue.ToString());
		}
		
		public void InsertTargetDirectoryAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString());
		}

	    public void ReplaceTargetDirectoryAt(Altova.Types.SchemaString newValue, int index)
		{
	        ReplaceDomChildAt( NodeType.Attribute, "", "TargetDirectory", index, newValue.ToString() );
		}
		
#endregion // Attribut TargetDirectory

	    /// <summary>
	    /// As in the first class, every constructor finishes with SetCollectionParents so the
	    /// nested collections can be enumerated.
	    /// </summary>
	    public FileGroupOperationType2() : base()
		{
		    SetCollectionParents();
		}

	    public FileGroupOperationType2(System.Xml.XmlDocument doc) : base(doc)
		{
		    SetCollectionParents();
		}
	    
	    public FileGroupOperationType2(System.Xml.XmlNode node) : base(node)
		{
		    SetCollectionParents();
		}
	    
	    public FileGroupOperationType2(Altova.Xml.Node node) : base(node)
		{
		    SetCollectionParents();
		}

	    /// <summary>
	    /// Adjusts prefixes on GroupName attributes first, then on TargetDirectory attributes, each
	    /// passed to InternalAdjustPrefix with false.
	    /// </summary>
	    public override void AdjustPrefix()
		{
            for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "GroupName"); i++)
			{
			    System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "GroupName", i);
				InternalAdjustPrefix(DOMNode, false);
			}
            for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "TargetDirectory"); i++)
			{
			    System.Xml.XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "TargetDirectory", i);
				InternalAdjustPrefix(DOMNode, false);
			}
		}
		
	    public void AddTextNode(Altova.Types.SchemaString newValue)
		{
		    AppendDomChild(NodeType.Text, "", "", newValue.ToString());
		}
	    
	    public void AddProcessingInstruction(Altova.Types.SchemaString name, Altova.Types.SchemaString newValue)
		{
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
	    

     	/// <summary>
     	/// Links both collections to this FileGroupOperationType2 instance.
     	/// </summary>
     	private void SetCollectionParents()
		{
			MyGroupNames.Parent = this;
			MyTargetDirectorys.Parent = this;
		}
	} // FileGroupOperationType2

	/// <summary>
	/// Implementierungsklasse für das Ausgangsdokument BelviFen.xml
	/// </summary>
	public class BelviFenDoc : Altova.Xml.Document 
	{
		/// <summary>
		/// Parameterless constructor with an empty body; all setup is left to the
		/// Altova.Xml.Document base.
		/// </summary>
		public BelviFenDoc()
		{}

		/// <summary>
		/// Overrides the base hook with an empty body, so this document class declares no
		/// namespaces on the node it is given.
		/// </summary>
		protected override void DeclareNamespaces(Altova.Xml.Node node)
		{
		}

	} // BelviFenDoc

} // Namespace BelviFen
