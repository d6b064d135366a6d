/*
 * Wraps an XML DOM node for a settings element that has an optional Scope attribute and any number
 * of property child elements. For each of them it gives typed reads, cursor walks, enumeration,
 * insert, replace and remove. Nothing is cached: every accessor asks the base node for the current
 * DOM children by kind and name, so results follow edits made elsewhere on the same node. The
 * nested collection and enumerator classes reach that data only through a parent reference that
 * each constructor sets.
 */
using System;
using System.Xml;

namespace ZalteTix
{
	// SettingsType
	public class SettingsType : Altova.Xml.Node
	{
		/// <summary>
		/// Every constructor ends with SetCollectionParents. A new constructor that skips it leaves
		/// MyScopes and Mypropertys without a parent, and enumerating either one then throws a
		/// NullReferenceException in MoveNext.
		/// </summary>
		public SettingsType() : base()
		{
			SetCollectionParents();
		}

		public SettingsType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public SettingsType(XmlNode node) : base (node)
		{
			SetCollectionParents();
		}

		public SettingsType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}

		/// <summary>
		/// Attributes are adjusted with false and property elements with true. Each property
		/// element is then wrapped in a new PropertyType over the same DOM node, so its own
		/// AdjustPrefix runs too and the adjustment recurses down the tree.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;
			nCount = DomChildCount(NodeType.Attribute, "", "Scope");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Attribute, "", "Scope", i);
				InternalAdjustPrefix(DOMNode, false);
			}

			nCount = DomChildCount(NodeType.Element, "", "property");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode DOMNode = GetDomChildAt(NodeType.Element, "", "property", i);
				InternalAdjustPrefix(DOMNode, true);
				PropertyType tmp = new PropertyType(DOMNode);
				tmp.AdjustPrefix();
			}

		}

		// Scope collection
		public ScopeCollection MyScopes = new ScopeCollection();

		/// <summary>
		/// Enumerable view over the Scope attributes. It holds only the parent reference, set
		/// through the write-only Parent property, and each foreach gets a fresh enumerator.
		/// </summary>
		public class ScopeCollection : System.Collections.IEnumerable
		{
			public ScopeEnumerator GetEnumerator() 
			{
				return new ScopeEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			public ScopeCollection()
			{
			}
	
			SettingsType parent;
			public SettingsType Parent
			{
				set
				{
					parent = value;
				}
			}
		}

		public class ScopeEnumerator : System.Collections.IEnumerator
		{
			public void Reset()
			{
				nIndex = -1;
			}

			public ScopeEnumerator(SettingsType par)
			{
				parent = par;
				nIndex = -1;
			}

			/// <summary>
			/// The index starts at -1 and the count is re-read on every call. With one Scope
			/// attribute, the first call moves to 0 and returns true (0 &lt; 1), and the second
			/// moves to 1 and returns false. Removing attributes during a loop changes that count,
			/// so later indices shift.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.ScopeCount);
			}

			public ScopeType Current
			{
				get 
				{
					// Each read builds a new ScopeType from the attribute text at nIndex rather
					// than returning a stored object.
					return(parent.GetScopeAt(nIndex));
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get 
				{
					return(Current);
				}
			}

			SettingsType parent;
			int nIndex;
		}

		/// <summary>
		/// The occurrence bounds are fixed constants here (zero or one Scope attribute), not values
		/// measured from the document; the count methods below do the measuring.
		/// </summary>
		public int GetScopeMinCount()
		{
			return 0;
		}

		public int ScopeMinCount
		{
			get
			{
				return 0;
			}
		}

		public int GetScopeMaxCount()
		{
			return 1;
		}

		public int ScopeMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetScopeCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Scope");
		}

		public int ScopeCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Scope");
			}
		}

		public bool HasScope()
		{
			return HasDomChild(NodeType.Attribute, "", "Scope");
		}

		public ScopeType GetScopeAt(int index)
		{
			// Reads the attribute's text and parses it into a ScopeType. The add, insert and
			// replace methods go the other way through ToString, so the attribute holds the string
			// form.
			return new ScopeType(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Scope", index)));
		}

		/// <summary>
		/// Cursor access walks the Scope attributes without indices: start with this node, read it
		/// with GetScopeValueAtCursor and step with GetAdvancedScopeCursor. A null cursor passed to
		/// the reader raises Out of range.
		/// </summary>
		public System.Xml.XmlNode GetStartingScopeCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Scope" );
		}

		public System.Xml.XmlNode GetAdvancedScopeCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild( NodeType.Attribute, "", "Scope", curNode );
		}

		public ScopeType GetScopeValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new ScopeType(curNode.Value);
		}

		public ScopeType GetScope()
		{
			return GetScopeAt(0);
		}

		/// <summary>
		/// Both this property and GetScope read index 0, the single Scope that ScopeMaxCount
		/// allows.
		/// </summary>
		public ScopeType Scope
		{
			get
			{
				return GetScopeAt(0);
			}
		}

		public void RemoveScopeAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Scope", index);
		}

		public void RemoveScope()
		{
			// Removes index 0 until none remain, so it clears every Scope attribute whatever their
			// number, and does nothing when there is none.
			while (HasScope())
				RemoveScopeAt(0);
		}

		public void AddScope(ScopeType newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Scope", newValue.ToString());
		}

		public void InsertScopeAt(ScopeType newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Scope", index, newValue.ToString());
		}

		public void ReplaceScopeAt(ScopeType newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Scope", index, newValue.ToString());
		}

		// property collection
		public propertyCollection Mypropertys = new propertyCollection();

		public class propertyCollection : System.Collections.IEnumerable
		{
			public propertyEnumerator GetEnumerator() 
			{
				return new propertyEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			public propertyCollection()
			{
			}
	
			SettingsType parent;
			public SettingsType Parent
			{
				set
				{
					parent = value;
				}
			}
		}

		public class propertyEnumerator : System.Collections.IEnumerator
		{
			public void Reset()
			{
				nIndex = -1;
			}

			public propertyEnumerator(SettingsType par)
			{
				parent = par;
				nIndex = -1;
			}

			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.propertyCount);
			}

			public PropertyType Current
			{
				get 
				{
					return(parent.GetpropertyAt(nIndex));
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get 
				{
					return(Current);
				}
			}

			SettingsType parent;
			int nIndex;
		}

		public int GetpropertyMinCount()
		{
			return 0;
		}

		public int propertyMinCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// The property element may repeat without a real limit, which int.MaxValue signals.
		/// </summary>
		public int GetpropertyMaxCount()
		{
			return int.MaxValue;
		}

		public int propertyMaxCount
		{
			get
			{
				return int.MaxValue;
			}
		}

		public int GetpropertyCount()
		{
			return DomChildCount(NodeType.Element, "", "property");
		}

		public int propertyCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "property");
			}
		}

		public bool Hasproperty()
		{
			return HasDomChild(NodeType.Element, "", "property");
		}

		public PropertyType GetpropertyAt(int index)
		{
			// Passes the element node itself to PropertyType, whereas the Scope reader passes only
			// a text value.
			return new PropertyType(GetDomChildAt(NodeType.Element, "", "property", index));
		}

		public System.Xml.XmlNode GetStartingpropertyCursor()
		{
			return GetDomFirstChild(NodeType.Element, "", "property" );
		}

		public System.Xml.XmlNode GetAdvancedpropertyCursor(System.Xml.XmlNode curNode)
		{
			return GetDomNextChild( NodeType.Element, "", "property", curNode );
		}

		public PropertyType GetpropertyValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			return new PropertyType(curNode);
		}

		public PropertyType Getproperty()
		{
			return GetpropertyAt(0);
		}

		public PropertyType property
		{
			get
			{
				return GetpropertyAt(0);
			}
		}

		public void RemovepropertyAt(int index)
		{
			RemoveDomChildAt(NodeType.Element, "", "property", index);
		}

		public void Removeproperty()
		{
			while (Hasproperty())
				RemovepropertyAt(0);
		}

		public void Addproperty(PropertyType newValue)
		{
			// Elements are added from a PropertyType through the element helpers, while Scope
			// writes pass a string value.
			AppendDomElement("", "property", newValue);
		}

		public void InsertpropertyAt(PropertyType newValue, int index)
		{
			InsertDomElementAt("", "property", index, newValue);
		}

		public void ReplacepropertyAt(PropertyType newValue, int index)
		{
			ReplaceDomElementAt("", "property", index, newValue);
		}

		public void AddTextNode(Altova.Types.SchemaString newValue)
		{
			// These methods append raw text, processing-instruction, CDATA and comment children.
			// Only the processing instruction uses a name; the others pass an empty namespace and
			// an empty name.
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
		/// Gives both collections their owning node; until this runs, their parent field is null.
		/// </summary>
		private void SetCollectionParents()
		{
			this.MyScopes.Parent = this;
			this.Mypropertys.Parent = this;
		}
	} // End of SettingsType
}
