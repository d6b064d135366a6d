/*
 * Gives typed access to an XML element whose children are EnsureNotRunning and VersionCompare
 * elements, working directly on the DOM held by the Altova.Xml.Node base. Every accessor looks
 * children up by element name with an empty namespace on each call, so counts and indexes always
 * reflect the DOM as it is now rather than a cached list. Each child kind has its own set of
 * count, index, cursor, insert, replace and remove methods. Two nested collection classes let
 * callers use foreach over each kind; each needs a back-reference to its owner, which every
 * constructor sets through SetCollectionParents. AdjustPrefix walks both kinds of child and
 * recurses into their own wrapper types.
 */
using System.Collections;
using System.Xml;
using Altova.Xml;
using Altova.Types;

namespace ZalteTix
{
	public class RequirementsType : Altova.Xml.Node
	{
		#region Constructors
		/// <summary>
		/// Field initializers run before this body, so both collection objects already exist here
		/// and only their parent links need setting; without that call, enumerating a collection
		/// would dereference a null parent in MoveNext.
		/// </summary>
		public RequirementsType() : base()
		{
			this.SetCollectionParents();
		}

		public RequirementsType(XmlDocument doc) : base(doc)
		{
			this.SetCollectionParents();
		}

		public RequirementsType(XmlNode node) : base(node)
		{
			this.SetCollectionParents();
		}

		public RequirementsType(Altova.Xml.Node node) : base(node)
		{
			this.SetCollectionParents();
		}
		#endregion // Constructors

		#region AdjustPrefix
		public override void AdjustPrefix() 
		{

			// The child count is evaluated again on every pass of the loop condition, so the bound
			// is the live number of EnsureNotRunning children.
			for (int EnsureNotRunningIndex = 0; EnsureNotRunningIndex < this.DomChildCount(NodeType.Element, "", "EnsureNotRunning"); EnsureNotRunningIndex++)
			{
				XmlNode DomNode = this.GetDomChildAt(NodeType.Element, "", "EnsureNotRunning", EnsureNotRunningIndex);
				// Each child's prefix is adjusted first, then a short-lived wrapper is built only
				// to run that child's own AdjustPrefix, which carries the pass down into its
				// descendants.
				Altova.Xml.Node.InternalAdjustPrefix(DomNode, true);
				EnsureNotRunningType TempNodeObject = new EnsureNotRunningType(DomNode);
				TempNodeObject.AdjustPrefix();
			}

			for (int VersionCompareIndex = 0; VersionCompareIndex < this.DomChildCount(NodeType.Element, "", "VersionCompare"); VersionCompareIndex++)
			{
				XmlNode DomNode = this.GetDomChildAt(NodeType.Element, "", "VersionCompare", VersionCompareIndex);
				Altova.Xml.Node.InternalAdjustPrefix(DomNode, true);
				VersionCompareType TempNodeObject = new VersionCompareType(DomNode);
				TempNodeObject.AdjustPrefix();
			}
		}
		#endregion // AdjustPrefix

		#region EnsureNotRunning Accessor methods
		/// <summary>
		/// These minimum and maximum values are fixed constants; none of the add, insert or remove
		/// methods below consult them.
		/// </summary>
		public int GetEnsureNotRunningMinCount()
		{
			return 1;
		}

		public int EnsureNotRunningMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetEnsureNotRunningMaxCount()
		{
			return 1;
		}

		public int EnsureNotRunningMaxCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Counts only element children named EnsureNotRunning, so text, comment or CDATA children
		/// added through the methods at the end do not change it.
		/// </summary>
		public int GetEnsureNotRunningCount()
		{
			return this.DomChildCount(NodeType.Element, "", "EnsureNotRunning");
		}

		public int EnsureNotRunningCount
		{
			get
			{
				return this.DomChildCount(NodeType.Element, "", "EnsureNotRunning");
			}
		}

		public bool HasEnsureNotRunning()
		{
			return this.HasDomChild(NodeType.Element, "", "EnsureNotRunning");
		}

		/// <summary>
		/// Each call wraps the DOM node found at that position in a new EnsureNotRunningType; the
		/// wrapper is not cached.
		/// </summary>
		public EnsureNotRunningType GetEnsureNotRunningAt(int index)
		{
			return new EnsureNotRunningType(this.GetDomChildAt(NodeType.Element, "", "EnsureNotRunning", index));
		}

		/// <summary>
		/// Cursor walking starts here, moves forward with GetAdvancedEnsureNotRunningCursor, and
		/// reads each node with GetEnsureNotRunningValueAtCursor.
		/// </summary>
		public XmlNode GetStartingEnsureNotRunningCursor()
		{
			return this.GetDomFirstChild(NodeType.Element, "", "EnsureNotRunning" );
		}

		public XmlNode GetAdvancedEnsureNotRunningCursor(XmlNode curNode)
		{
			return this.GetDomNextChild(NodeType.Element, "", "EnsureNotRunning", curNode );
		}

		public EnsureNotRunningType GetEnsureNotRunningValueAtCursor(XmlNode curNode)
		{
			// A null cursor is turned into an XmlException instead of producing a wrapper around
			// null.
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			else
				return new EnsureNotRunningType(curNode);
		}


		/// <summary>
		/// The method and the property both read index 0, the first EnsureNotRunning child.
		/// </summary>
		public EnsureNotRunningType GetEnsureNotRunning()
		{
			return this.GetEnsureNotRunningAt(0);
		}

		public EnsureNotRunningType EnsureNotRunning
		{
			get
			{
				return this.GetEnsureNotRunningAt(0);
			}
		}


		public void RemoveEnsureNotRunningAt(int index)
		{
			this.RemoveDomChildAt(NodeType.Element, "", "EnsureNotRunning", index);
		}

		public void RemoveEnsureNotRunning()
		{
			// Always removing index 0 avoids the index shifts that removing by rising index would
			// cause; for example, with three children the loop runs three times and ends with the
			// count at zero.
			while (this.HasEnsureNotRunning())
				this.RemoveEnsureNotRunningAt(0);
		}

		/// <summary>
		/// Appends the new element after any existing children; Insert and Replace below act at the
		/// given index instead.
		/// </summary>
		public void AddEnsureNotRunning(EnsureNotRunningType newValue)
		{
			this.AppendDomElement("", "EnsureNotRunning", newValue);
		}

		public void InsertEnsureNotRunningAt(EnsureNotRunningType newValue, int index)
		{
			this.InsertDomElementAt("", "EnsureNotRunning", index, newValue);
		}

		public void ReplaceEnsureNotRunningAt(EnsureNotRunningType newValue, int index)
		{
			this.ReplaceDomElementAt("", "EnsureNotRunning", index, newValue);
		}

		#endregion // EnsureNotRunning Accessor methods

		#region VersionCompare Accessor methods
		/// <summary>
		/// The VersionCompare section mirrors the EnsureNotRunning one, with fixed bounds of 1 and
		/// live lookups by the name VersionCompare.
		/// </summary>
		public int GetVersionCompareMinCount()
		{
			return 1;
		}

		public int VersionCompareMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetVersionCompareMaxCount()
		{
			return 1;
		}

		public int VersionCompareMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetVersionCompareCount()
		{
			return this.DomChildCount(NodeType.Element, "", "VersionCompare");
		}

		public int VersionCompareCount
		{
			get
			{
				return this.DomChildCount(NodeType.Element, "", "VersionCompare");
			}
		}

		public bool HasVersionCompare()
		{
			return this.HasDomChild(NodeType.Element, "", "VersionCompare");
		}

		public VersionCompareType GetVersionCompareAt(int index)
		{
			return new VersionCompareType(this.GetDomChildAt(NodeType.Element, "", "VersionCompare", index));
		}

		public XmlNode GetStartingVersionCompareCursor()
		{
			return this.GetDomFirstChild(NodeType.Element, "", "VersionCompare" );
		}

		public XmlNode GetAdvancedVersionCompareCursor(XmlNode curNode)
		{
			return this.GetDomNextChild(NodeType.Element, "", "VersionCompare", curNode );
		}

		public VersionCompareType GetVersionCompareValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			else
				return new VersionCompareType(curNode);
		}


		public VersionCompareType GetVersionCompare()
		{
			return this.GetVersionCompareAt(0);
		}

		public VersionCompareType VersionCompare
		{
			get
			{
				return this.GetVersionCompareAt(0);
			}
		}


		public void RemoveVersionCompareAt(int index)
		{
			this.RemoveDomChildAt(NodeType.Element, "", "VersionCompare", index);
		}

		public void RemoveVersionCompare()
		{
			// Clears every VersionCompare child by removing the first one until none are left.
			while (this.HasVersionCompare())
				this.RemoveVersionCompareAt(0);
		}

		public void AddVersionCompare(VersionCompareType newValue)
		{
			this.AppendDomElement("", "VersionCompare", newValue);
		}

		public void InsertVersionCompareAt(VersionCompareType newValue, int index)
		{
			this.InsertDomElementAt("", "VersionCompare", index, newValue);
		}

		public void ReplaceVersionCompareAt(VersionCompareType newValue, int index)
		{
			this.ReplaceDomElementAt("", "VersionCompare", index, newValue);
		}

		#endregion // VersionCompare Accessor methods


		/// <summary>
		/// These methods append non-element children, converting each SchemaString argument with
		/// ToString; they do not affect the element counts.
		/// </summary>
		public void AddTextNode(SchemaString newValue)
		{
			this.AppendDomChild(NodeType.Text, "", "", newValue.ToString());
		}

		public void AddProcessingInstruction(SchemaString name, SchemaString newValue)
		{
			this.AppendDomChild(NodeType.ProcessingInstruction, "", name.ToString(), newValue.ToString());
		}

		public void AddCDataNode(SchemaString newValue)
		{
			this.AppendDomChild(NodeType.CData, "", "", newValue.ToString());
		}

		public void AddComment(SchemaString newValue)
		{
			this.AppendDomChild(NodeType.Comment, "", "", newValue.ToString());
		}

		/// <summary>
		/// Holds only a reference to the owning node, and that setter has no getter; enumeration
		/// always reads the parent's DOM at the time it runs.
		/// </summary>
		public class EnsureNotRunningCollection : System.Collections.IEnumerable
		{
			private RequirementsType parent;

			public RequirementsType Parent { set { this.parent = value; } }

			public EnsureNotRunningEnumerator GetEnumerator()
			{
				return new EnsureNotRunningEnumerator(this.parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		/// <summary>
		/// The index starts at -1, so the first MoveNext lands on 0; with two children, MoveNext
		/// returns true, true, then false.
		/// </summary>
		public class EnsureNotRunningEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RequirementsType parent;

			public EnsureNotRunningEnumerator(RequirementsType par)
			{
				this.parent = par; 
				nIndex = -1;
			}

			public void Reset() 
			{
				nIndex = -1;
			}

			public bool MoveNext() 
			{
				nIndex++;
				// The comparison uses the live count, so children added or removed during a
				// foreach change how far the walk goes.
				return (nIndex < this.parent.EnsureNotRunningCount);
			}

			public EnsureNotRunningType Current 
			{
				get
				{
					// Builds a fresh wrapper for the current index each time it is read.
					return (this.parent.GetEnsureNotRunningAt(nIndex));
				}
			}

			// Implement the explicit (type-unsafe) implementation of the 'Current'
			// property as the result of calling over strongly-typed implementation:
			object System.Collections.IEnumerator.Current 
			{
				get { return Current; }
			}
		}

		public class VersionCompareCollection : System.Collections.IEnumerable
		{
			private RequirementsType parent;

			public RequirementsType Parent { set { this.parent = value; } }

			public VersionCompareEnumerator GetEnumerator()
			{
				return new VersionCompareEnumerator(this.parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		/// <summary>
		/// Works the same way as EnsureNotRunningEnumerator, but over the VersionCompare children.
		/// </summary>
		public class VersionCompareEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RequirementsType parent;

			public VersionCompareEnumerator(RequirementsType par)
			{
				this.parent = par; 
				nIndex = -1;
			}

			public void Reset() 
			{
				nIndex = -1;
			}

			public bool MoveNext() 
			{
				nIndex++;
				return (nIndex < this.parent.VersionCompareCount);
			}

			public VersionCompareType Current 
			{
				get
				{
					return (this.parent.GetVersionCompareAt(nIndex));
				}
			}

			// Implement the explicit (type-unsafe) implementation of the 'Current'
			// property as the result of calling over strongly-typed implementation:
			object System.Collections.IEnumerator.Current 
			{
				get { return Current; }
			}
		}

		/// <summary>
		/// Links both collections to this instance; every constructor calls it after the base
		/// constructor has run.
		/// </summary>
		private void SetCollectionParents()
		{
			this.MyEnsureNotRunnings.Parent = this;	
			this.MyVersionCompares.Parent = this;	
		}

		#region MyEnsureNotRunnings Data member
		/// <summary>
		/// This collection is created when the instance is built; its parent is set later, in the
		/// constructor, through SetCollectionParents.
		/// </summary>
		public RequirementsType.EnsureNotRunningCollection MyEnsureNotRunnings = new RequirementsType.EnsureNotRunningCollection();
		#endregion // MyEnsureNotRunnings Data member

		#region MyVersionCompares Data member
		public RequirementsType.VersionCompareCollection MyVersionCompares = new RequirementsType.VersionCompareCollection();
		#endregion // MyVersionCompares Data member

	} // END class RequirementsType
} // END namespace ZalteTix
