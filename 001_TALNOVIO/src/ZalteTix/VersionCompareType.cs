/*
 * Wraps an XML DOM node for a version-comparison element that holds two string attributes,
 * CurrentVersion and ReferenceVersion, each declared as required and single. For each attribute it
 * offers counts, indexed and cursor reads, enumeration, and append, insert, replace and remove.
 * All of these ask the base node for the matching DOM children on each call, with nothing cached.
 * Values go in and out as SchemaString and are turned into text with ToString on write. The nested
 * collections reach the data through a parent reference that every constructor sets.
 */
using System;
using System.Xml;

namespace ZalteTix
{
	// VersionCompareType
	public class VersionCompareType : Altova.Xml.Node
	{
		/// <summary>
		/// Each constructor calls SetCollectionParents last. Without it, MyCurrentVersions and
		/// MyReferenceVersions have a null parent, and MoveNext throws a NullReferenceException on
		/// the first foreach.
		/// </summary>
		public VersionCompareType() : base()
		{
			SetCollectionParents();
		}

		public VersionCompareType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public VersionCompareType(XmlNode node) : base (node)
		{
			SetCollectionParents();
		}

		public VersionCompareType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}

		/// <summary>
		/// Both attributes are adjusted with false, the flag the settings wrapper uses for
		/// attributes. There are no child elements here, so nothing recurses into nested wrappers.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;
			nCount = DomChildCount(NodeType.Attribute, "", "CurrentVersion");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "CurrentVersion", i);
				InternalAdjustPrefix(DOMNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "ReferenceVersion");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "ReferenceVersion", i);
				InternalAdjustPrefix(DOMNode, false);
			}

		}

		// CurrentVersion collection
		public CurrentVersionCollection MyCurrentVersions = new CurrentVersionCollection();

		/// <summary>
		/// Holds only the owning node, set through the write-only Parent property; each
		/// GetEnumerator call starts a new walk from index -1.
		/// </summary>
		public class CurrentVersionCollection : System.Collections.IEnumerable
		{
			public CurrentVersionEnumerator GetEnumerator() 
			{
				return new CurrentVersionEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			public CurrentVersionCollection()
			{
			}
	
			VersionCompareType parent;
			public VersionCompareType Parent
			{
				set
				{
					parent = value;
				}
			}
		}

		public class CurrentVersionEnumerator : System.Collections.IEnumerator
		{
			public void Reset()
			{
				nIndex = -1;
			}

			public CurrentVersionEnumerator(VersionCompareType par)
			{
				parent = par;
				nIndex = -1;
			}

			/// <summary>
			/// Increments first, then compares with the live count. With the attribute present the
			/// count is 1, so the first call gives index 0 and true and the second gives 1 and
			/// false. With the attribute absent, the first call already returns false.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.CurrentVersionCount);
			}

			public Altova.Types.SchemaString Current
			{
				get 
				{
					// Each read returns a new SchemaString built from the attribute text, not a
					// cached value.
					return(parent.GetCurrentVersionAt(nIndex));
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get 
				{
					return(Current);
				}
			}

			VersionCompareType parent;
			int nIndex;
		}

		/// <summary>
		/// Fixed schema bounds of exactly one, not measured from the document. A document missing
		/// the attribute still reports 1 here, while CurrentVersionCount reports 0.
		/// </summary>
		public int GetCurrentVersionMinCount()
		{
			return 1;
		}

		public int CurrentVersionMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetCurrentVersionMaxCount()
		{
			return 1;
		}

		public int CurrentVersionMaxCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Counts matching attributes on every call. An element holds at most one attribute of a
		/// given name in a well-formed DOM, so this yields 0 or 1.
		/// </summary>
		public int GetCurrentVersionCount()
		{
			return DomChildCount(NodeType.Attribute, "", "CurrentVersion");
		}

		public int CurrentVersionCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "CurrentVersion");
			}
		}

		public bool HasCurrentVersion()
		{
			return HasDomChild(NodeType.Attribute, "", "CurrentVersion");
		}

		public Altova.Types.SchemaString GetCurrentVersionAt(int index)
		{
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "CurrentVersion", index)));
		}

		/// <summary>
		/// Cursor walk: take this starting node, read it with GetCurrentVersionValueAtCursor, then
		/// step with GetAdvancedCurrentVersionCursor. Handing the reader a null cursor raises Out
		/// of range.
		/// </summary>
		public System.Xml.XmlNode GetStartingCurrentVersionCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "CurrentVersion" );
		}

		public System.Xml.XmlNode GetAdvancedCurrentVersionCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild( NodeType.Attribute, "", "CurrentVersion", curNode );
		}

		public Altova.Types.SchemaString GetCurrentVersionValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new Altova.Types.SchemaString(curNode.Value);
		}

		public Altova.Types.SchemaString GetCurrentVersion()
		{
			return GetCurrentVersionAt(0);
		}

		/// <summary>
		/// Same as GetCurrentVersion: both read index 0, the only position the bounds allow.
		/// </summary>
		public Altova.Types.SchemaString CurrentVersion
		{
			get
			{
				return GetCurrentVersionAt(0);
			}
		}

		public void RemoveCurrentVersionAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "CurrentVersion", index);
		}

		public void RemoveCurrentVersion()
		{
			// Removes index 0 until HasCurrentVersion is false, so it clears the attribute when
			// present and does nothing when it is absent.
			while (HasCurrentVersion())
				RemoveCurrentVersionAt(0);
		}

		/// <summary>
		/// The value is stored as its ToString text; reading it back wraps that text in a new
		/// SchemaString.
		/// </summary>
		public void AddCurrentVersion(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "CurrentVersion", newValue.ToString());
		}

		public void InsertCurrentVersionAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "CurrentVersion", index, newValue.ToString());
		}

		public void ReplaceCurrentVersionAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "CurrentVersion", index, newValue.ToString());
		}

		// ReferenceVersion collection
		public ReferenceVersionCollection MyReferenceVersions = new ReferenceVersionCollection();

		public class ReferenceVersionCollection : System.Collections.IEnumerable
		{
			public ReferenceVersionEnumerator GetEnumerator() 
			{
				return new ReferenceVersionEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			public ReferenceVersionCollection()
			{
			}
	
			VersionCompareType parent;
			public VersionCompareType Parent
			{
				set
				{
					parent = value;
				}
			}
		}

		public class ReferenceVersionEnumerator : System.Collections.IEnumerator
		{
			public void Reset()
			{
				nIndex = -1;
			}

			public ReferenceVersionEnumerator(VersionCompareType par)
			{
				parent = par;
				nIndex = -1;
			}

			/// <summary>
			/// Same live-count loop as the CurrentVersion enumerator, tied to
			/// ReferenceVersionCount. The two enumerators keep separate indices, so both attributes
			/// can be walked independently.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.ReferenceVersionCount);
			}

			public Altova.Types.SchemaString Current
			{
				get 
				{
					return(parent.GetReferenceVersionAt(nIndex));
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get 
				{
					return(Current);
				}
			}

			VersionCompareType parent;
			int nIndex;
		}

		/// <summary>
		/// Required-once bounds, returned as constants like the CurrentVersion ones.
		/// </summary>
		public int GetReferenceVersionMinCount()
		{
			return 1;
		}

		public int ReferenceVersionMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetReferenceVersionMaxCount()
		{
			return 1;
		}

		public int ReferenceVersionMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetReferenceVersionCount()
		{
			return DomChildCount(NodeType.Attribute, "", "ReferenceVersion");
		}

		public int ReferenceVersionCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "ReferenceVersion");
			}
		}

		public bool HasReferenceVersion()
		{
			return HasDomChild(NodeType.Attribute, "", "ReferenceVersion");
		}

		public Altova.Types.SchemaString GetReferenceVersionAt(int index)
		{
			// Reads the attribute's text through GetDomNodeValue and wraps that text, so the
			// SchemaString is built from the value rather than from the node.
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ReferenceVersion", index)));
		}

		public System.Xml.XmlNode GetStartingReferenceVersionCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "ReferenceVersion" );
		}

		public System.Xml.XmlNode GetAdvancedReferenceVersionCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild( NodeType.Attribute, "", "ReferenceVersion", curNode );
		}

		/// <summary>
		/// Unlike the indexed reader, this reads curNode.Value directly, after rejecting a null
		/// cursor.
		/// </summary>
		public Altova.Types.SchemaString GetReferenceVersionValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new Altova.Types.SchemaString(curNode.Value);
		}

		public Altova.Types.SchemaString GetReferenceVersion()
		{
			return GetReferenceVersionAt(0);
		}

		public Altova.Types.SchemaString ReferenceVersion
		{
			get
			{
				return GetReferenceVersionAt(0);
			}
		}

		public void RemoveReferenceVersionAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "ReferenceVersion", index);
		}

		public void RemoveReferenceVersion()
		{
			// Clears the attribute by removing index 0 repeatedly until none is left.
			while (HasReferenceVersion())
				RemoveReferenceVersionAt(0);
		}

		public void AddReferenceVersion(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "ReferenceVersion", newValue.ToString());
		}

		public void InsertReferenceVersionAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "ReferenceVersion", index, newValue.ToString());
		}

		public void ReplaceReferenceVersionAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "ReferenceVersion", index, newValue.ToString());
		}

		/// <summary>
		/// Binds both collections to this node; until then, their parent is null.
		/// </summary>
		private void SetCollectionParents()
		{
			this.MyCurrentVersions.Parent = this;
			this.MyReferenceVersions.Parent = this;
		}
	} // End of VersionCompareType
}
