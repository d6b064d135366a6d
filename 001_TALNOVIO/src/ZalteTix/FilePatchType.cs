/*
 * Wraps an XML element with five attributes, Path, Length, Hash, LengthPostPatch and
 * HashPostPatch, and reads and writes them as typed values through the DOM helpers of the
 * Altova.Xml.Node base class. Path, Hash and HashPostPatch are handled as SchemaString, and the
 * two length attributes as SchemaLong. Each attribute gets the same set of members: count,
 * presence test, indexed read, cursor walk, and remove, add, insert and replace. Five nested
 * collection and enumerator pairs let callers use foreach over each attribute. Every constructor
 * calls SetCollectionParents so the public collection fields point back at this instance. No value
 * is cached, so every read goes back to the DOM and a change made through one member shows up at
 * once in the others.
 */
using System;
using System.Xml;
using System.Collections;
using Altova;
using Altova.Xml;
using Altova.Types;

namespace ZalteTix
{
	#region FilePatchType Class
	/// <summary>
	/// Every member below names its attribute as NodeType.Attribute with an empty namespace
	/// argument and a fixed local name. Renaming an attribute means changing that literal in every
	/// member of its group and in AdjustPrefix.
	/// </summary>
	public class FilePatchType : Altova.Xml.Node
	{
		#region Forward constructors

		/// <summary>
		/// Each constructor forwards to the matching base constructor and then links the five
		/// collection fields to this instance. Without that call their enumerators would hold a
		/// null parent, and the first MoveNext would throw a NullReferenceException.
		/// </summary>
		public FilePatchType() : base()
		{
			SetCollectionParents();
		}
		
		public FilePatchType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}
		
		public FilePatchType(XmlNode node) : base(node)
		{
			SetCollectionParents();
		}
		
		public FilePatchType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}
		#endregion // Forward constructors

		/// <summary>
		/// Visits every instance of each of the five attributes in a fixed order and passes each
		/// DOM node to InternalAdjustPrefix with false. The count is read once before each loop, so
		/// the loop relies on InternalAdjustPrefix not adding or removing attributes of that name.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;
					
			nCount = DomChildCount(NodeType.Attribute, "", "Path");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Path", i);
				InternalAdjustPrefix(domNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "Length");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Length", i);
				InternalAdjustPrefix(domNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "Hash");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Hash", i);
				InternalAdjustPrefix(domNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "LengthPostPatch");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "LengthPostPatch", i);
				InternalAdjustPrefix(domNode, false);
			}

			nCount = DomChildCount(NodeType.Attribute, "", "HashPostPatch");
			for (int i = 0; i < nCount; i++)
			{
				XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "HashPostPatch", i);
				InternalAdjustPrefix(domNode, false);
			}

		}

							
		/// <summary>
		/// The MinCount and MaxCount members return constants and never look at the document. The
		/// number of Path attributes actually present comes only from GetPathCount or PathCount.
		/// </summary>
		public int GetPathMinCount()
		{
			return 1;
		}
		
		public int PathMinCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetPathMaxCount()
		{
			return 1;
		}
		
		public int PathMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Counts the live Path attribute nodes on this element. PathEnumerator uses the property
		/// form of this count as its stop test.
		/// </summary>
		public int GetPathCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Path");
		}
		
		public int PathCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Path");
			}
		}
		
		public bool HasPath()
		{
			return HasDomChild(NodeType.Attribute, "", "Path");
		}
		
		/// <summary>
		/// Reads the text of the Path attribute at the given index and wraps it in a SchemaString.
		/// GetPath, the Path property and PathEnumerator.Current all go through here, and the first
		/// two pass index 0.
		/// </summary>
		public SchemaString GetPathAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Path", index)));
		}

		/// <summary>
		/// Cursor walk: start with GetStartingPathCursor, pass each node back to
		/// GetAdvancedPathCursor to get the next one, and read values with GetPathValueAtCursor.
		/// Unlike the indexed reader, the cursor reader takes the value straight from
		/// XmlNode.Value.
		/// </summary>
		public XmlNode GetStartingPathCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Path" );
		}

		public XmlNode GetAdvancedPathCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Path", curNode);
		}
		
		/// <summary>
		/// A null cursor is rejected with an Altova XmlException whose message is Out of range. A
		/// loop over cursors should therefore test for null before calling this.
		/// </summary>
		public SchemaString GetPathValueAtCursor(XmlNode curNode)
		{
			if( curNode == null )
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}
	
		/// <summary>
		/// Both the method and the property read index 0, so they return the first Path attribute.
		/// HasPath tells whether one exists.
		/// </summary>
		public SchemaString GetPath()
		{
			return GetPathAt(0);
		}
		
		public SchemaString Path
		{
			get
			{
				return GetPathAt(0);
			}
		}

		public void RemovePathAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Path", index);
		}
		
		/// <summary>
		/// Removes index 0 over and over until HasPath is false, which clears every Path attribute
		/// whatever their number. Using a fixed index keeps later nodes from shifting out from
		/// under the loop. With two attributes, the first call removes one, the second becomes
		/// index 0, and the next call removes it.
		/// </summary>
		public void RemovePath()
		{
			while (HasPath())
				RemovePathAt(0);
		}

		/// <summary>
		/// Add, Insert and Replace store newValue.ToString() as the attribute text, so the stored
		/// form is whatever SchemaString renders. A null newValue throws on ToString before the DOM
		/// is touched.
		/// </summary>
		public void AddPath(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Path", newValue.ToString());
		}

		public void InsertPathAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
		}
		
		public void ReplacePathAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Path", index, newValue.ToString());
		}


		/// <summary>
		/// The Length group mirrors the Path group member for member, but its values are SchemaLong
		/// instead of SchemaString.
		/// </summary>
		public int GetLengthMinCount()
		{
			return 1;
		}
		
		public int LengthMinCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetLengthMaxCount()
		{
			return 1;
		}
		
		public int LengthMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetLengthCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Length");
		}
		
		public int LengthCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Length");
			}
		}
		
		public bool HasLength()
		{
			return HasDomChild(NodeType.Attribute, "", "Length");
		}
		
		/// <summary>
		/// Wraps the attribute text in a SchemaLong. How text that is not a valid long is handled
		/// is left to the SchemaLong constructor, since this method does no check of its own.
		/// </summary>
		public SchemaLong GetLengthAt(int index)
		{
			return new SchemaLong(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Length", index)));
		}

		public XmlNode GetStartingLengthCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Length" );
		}

		public XmlNode GetAdvancedLengthCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Length", curNode);
		}
		
		/// <summary>
		/// Uses the same null guard as the Path cursor reader, but here curNode.Value is passed to
		/// SchemaLong.
		/// </summary>
		public SchemaLong GetLengthValueAtCursor(XmlNode curNode)
		{
			if( curNode == null )
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaLong(curNode.Value);
		}
	
		public SchemaLong GetLength()
		{
			return GetLengthAt(0);
		}
		
		public SchemaLong Length
		{
			get
			{
				return GetLengthAt(0);
			}
		}

		public void RemoveLengthAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Length", index);
		}
		
		/// <summary>
		/// Uses the same remove-at-0 loop as RemovePath, so it clears every Length attribute.
		/// </summary>
		public void RemoveLength()
		{
			while (HasLength())
				RemoveLengthAt(0);
		}

		/// <summary>
		/// Stores the SchemaLong's ToString form, so a value read back through GetLengthAt is
		/// parsed again from that text.
		/// </summary>
		public void AddLength(SchemaLong newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Length", newValue.ToString());
		}

		public void InsertLengthAt(SchemaLong newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Length", index, newValue.ToString());
		}
		
		public void ReplaceLengthAt(SchemaLong newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Length", index, newValue.ToString());
		}


		/// <summary>
		/// The Hash group repeats the Path pattern with SchemaString values. This class stores and
		/// returns the hash text as it is and does not check its format or length.
		/// </summary>
		public int GetHashMinCount()
		{
			return 1;
		}
		
		public int HashMinCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetHashMaxCount()
		{
			return 1;
		}
		
		public int HashMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetHashCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Hash");
		}
		
		public int HashCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Hash");
			}
		}
		
		public bool HasHash()
		{
			return HasDomChild(NodeType.Attribute, "", "Hash");
		}
		
		public SchemaString GetHashAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Hash", index)));
		}

		public XmlNode GetStartingHashCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Hash" );
		}

		public XmlNode GetAdvancedHashCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Hash", curNode);
		}
		
		public SchemaString GetHashValueAtCursor(XmlNode curNode)
		{
			if( curNode == null )
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}
	
		public SchemaString GetHash()
		{
			return GetHashAt(0);
		}
		
		public SchemaString Hash
		{
			get
			{
				return GetHashAt(0);
			}
		}

		public void RemoveHashAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Hash", index);
		}
		
		/// <summary>
		/// Clears every Hash attribute by removing index 0 until none is left.
		/// </summary>
		public void RemoveHash()
		{
			while (HasHash())
				RemoveHashAt(0);
		}

		public void AddHash(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Hash", newValue.ToString());
		}

		public void InsertHashAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Hash", index, newValue.ToString());
		}
		
		public void ReplaceHashAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Hash", index, newValue.ToString());
		}


		/// <summary>
		/// LengthPostPatch repeats the Length pattern with SchemaLong values. Nothing in this class
		/// relates it to Length, so any comparison of the two is left to callers.
		/// </summary>
		public int GetLengthPostPatchMinCount()
		{
			return 1;
		}
		
		public int LengthPostPatchMinCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetLengthPostPatchMaxCount()
		{
			return 1;
		}
		
		public int LengthPostPatchMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetLengthPostPatchCount()
		{
			return DomChildCount(NodeType.Attribute, "", "LengthPostPatch");
		}
		
		public int LengthPostPatchCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "LengthPostPatch");
			}
		}
		
		public bool HasLengthPostPatch()
		{
			return HasDomChild(NodeType.Attribute, "", "LengthPostPatch");
		}
		
		public SchemaLong GetLengthPostPatchAt(int index)
		{
			return new SchemaLong(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "LengthPostPatch", index)));
		}

		public XmlNode GetStartingLengthPostPatchCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "LengthPostPatch" );
		}

		public XmlNode GetAdvancedLengthPostPatchCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "LengthPostPatch", curNode);
		}
		
		public SchemaLong GetLengthPostPatchValueAtCursor(XmlNode curNode)
		{
			if( curNode == null )
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaLong(curNode.Value);
		}
	
		public SchemaLong GetLengthPostPatch()
		{
			return GetLengthPostPatchAt(0);
		}
		
		public SchemaLong LengthPostPatch
		{
			get
			{
				return GetLengthPostPatchAt(0);
			}
		}

		public void RemoveLengthPostPatchAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "LengthPostPatch", index);
		}
		
		/// <summary>
		/// Clears every LengthPostPatch attribute with the same remove-at-0 loop.
		/// </summary>
		public void RemoveLengthPostPatch()
		{
			while (HasLengthPostPatch())
				RemoveLengthPostPatchAt(0);
		}

		public void AddLengthPostPatch(SchemaLong newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "LengthPostPatch", newValue.ToString());
		}

		public void InsertLengthPostPatchAt(SchemaLong newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "LengthPostPatch", index, newValue.ToString());
		}
		
		public void ReplaceLengthPostPatchAt(SchemaLong newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "LengthPostPatch", index, newValue.ToString());
		}


		/// <summary>
		/// HashPostPatch repeats the Hash pattern and is also stored as plain text. This class does
		/// not link it to Hash or to the length attributes.
		/// </summary>
		public int GetHashPostPatchMinCount()
		{
			return 1;
		}
		
		public int HashPostPatchMinCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetHashPostPatchMaxCount()
		{
			return 1;
		}
		
		public int HashPostPatchMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		public int GetHashPostPatchCount()
		{
			return DomChildCount(NodeType.Attribute, "", "HashPostPatch");
		}
		
		public int HashPostPatchCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "HashPostPatch");
			}
		}
		
		public bool HasHashPostPatch()
		{
			return HasDomChild(NodeType.Attribute, "", "HashPostPatch");
		}
		
		public SchemaString GetHashPostPatchAt(int index)
		{
			return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "HashPostPatch", index)));
		}

		public XmlNode GetStartingHashPostPatchCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "HashPostPatch" );
		}

		public XmlNode GetAdvancedHashPostPatchCursor(XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "HashPostPatch", curNode);
		}
		
		public SchemaString GetHashPostPatchValueAtCursor(XmlNode curNode)
		{
			if( curNode == null )
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}
	
		public SchemaString GetHashPostPatch()
		{
			return GetHashPostPatchAt(0);
		}
		
		public SchemaString HashPostPatch
		{
			get
			{
				return GetHashPostPatchAt(0);
			}
		}

		public void RemoveHashPostPatchAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "HashPostPatch", index);
		}
		
		/// <summary>
		/// Clears every HashPostPatch attribute with the same remove-at-0 loop.
		/// </summary>
		public void RemoveHashPostPatch()
		{
			while (HasHashPostPatch())
				RemoveHashPostPatchAt(0);
		}

		public void AddHashPostPatch(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "HashPostPatch", newValue.ToString());
		}

		public void InsertHashPostPatchAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "HashPostPatch", index, newValue.ToString());
		}
		
		public void ReplaceHashPostPatchAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "HashPostPatch", index, newValue.ToString());
		}


		/// <summary>
		/// Exposes the Path attributes to foreach. It holds only a parent reference, which
		/// SetCollectionParents sets through the write-only Parent property. It builds a new
		/// PathEnumerator for each enumeration, so two loops running at once do not share an index.
		/// </summary>
		public class PathCollection : IEnumerable
		{	
			private FilePatchType parent;
		
			public FilePatchType Parent
			{
				set
				{
					parent = value;
				}
			}

			/// <summary>
			/// The public typed GetEnumerator lets foreach bind here and yield SchemaString items.
			/// The explicit IEnumerable version returns the same enumerator typed as IEnumerator.
			/// </summary>
			public PathEnumerator GetEnumerator()
			{
				return new PathEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Walks the parent's Path attributes by index. Its position starts at -1 so the first
		/// MoveNext lands on 0.
		/// </summary>
		public class PathEnumerator : IEnumerator
		{
			int nIndex;
			FilePatchType parent;
			
			public PathEnumerator(FilePatchType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Advances first and then compares with the live PathCount, so adding or removing
			/// attributes during a loop changes where it stops. With one Path attribute, the first
			/// call returns true at index 0 and the second returns false at index 1.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.PathCount);
			}

			/// <summary>
			/// Valid only after MoveNext has returned true. This getter does no index check of its
			/// own and passes nIndex straight to GetPathAt.
			/// </summary>
			public SchemaString Current
			{
				get
				{
					return(parent.GetPathAt(nIndex));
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

		/// <summary>
		/// Has the same shape as PathCollection, but hands out LengthEnumerator so foreach yields
		/// SchemaLong values.
		/// </summary>
		public class LengthCollection : IEnumerable
		{	
			private FilePatchType parent;
		
			public FilePatchType Parent
			{
				set
				{
					parent = value;
				}
			}

			public LengthEnumerator GetEnumerator()
			{
				return new LengthEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Has the same index-from-minus-one scheme as PathEnumerator, but stops on LengthCount and
		/// reads through GetLengthAt.
		/// </summary>
		public class LengthEnumerator : IEnumerator
		{
			int nIndex;
			FilePatchType parent;
			
			public LengthEnumerator(FilePatchType par)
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
				return(nIndex < parent.LengthCount);
			}

			public SchemaLong Current
			{
				get
				{
					return(parent.GetLengthAt(nIndex));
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

		/// <summary>
		/// Has the same shape as PathCollection, handing out HashEnumerator over the Hash
		/// attributes.
		/// </summary>
		public class HashCollection : IEnumerable
		{	
			private FilePatchType parent;
		
			public FilePatchType Parent
			{
				set
				{
					parent = value;
				}
			}

			public HashEnumerator GetEnumerator()
			{
				return new HashEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Steps through the Hash attributes by index against the live HashCount and reads each
		/// through GetHashAt.
		/// </summary>
		public class HashEnumerator : IEnumerator
		{
			int nIndex;
			FilePatchType parent;
			
			public HashEnumerator(FilePatchType par)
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
				return(nIndex < parent.HashCount);
			}

			public SchemaString Current
			{
				get
				{
					return(parent.GetHashAt(nIndex));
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

		/// <summary>
		/// Has the same shape as LengthCollection, but enumerates the LengthPostPatch attributes.
		/// </summary>
		public class LengthPostPatchCollection : IEnumerable
		{	
			private FilePatchType parent;
		
			public FilePatchType Parent
			{
				set
				{
					parent = value;
				}
			}

			public LengthPostPatchEnumerator GetEnumerator()
			{
				return new LengthPostPatchEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Stops on LengthPostPatchCount and reads each SchemaLong through GetLengthPostPatchAt.
		/// Current is valid only after MoveNext returns true.
		/// </summary>
		public class LengthPostPatchEnumerator : IEnumerator
		{
			int nIndex;
			FilePatchType parent;
			
			public LengthPostPatchEnumerator(FilePatchType par)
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
				return(nIndex < parent.LengthPostPatchCount);
			}

			public SchemaLong Current
			{
				get
				{
					return(parent.GetLengthPostPatchAt(nIndex));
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

		/// <summary>
		/// Has the same shape as HashCollection, but enumerates the HashPostPatch attributes.
		/// </summary>
		public class HashPostPatchCollection : IEnumerable
		{	
			private FilePatchType parent;
		
			public FilePatchType Parent
			{
				set
				{
					parent = value;
				}
			}

			public HashPostPatchEnumerator GetEnumerator()
			{
				return new HashPostPatchEnumerator(parent);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Stops on HashPostPatchCount and reads each SchemaString through GetHashPostPatchAt,
		/// starting at -1 like the other enumerators.
		/// </summary>
		public class HashPostPatchEnumerator : IEnumerator
		{
			int nIndex;
			FilePatchType parent;
			
			public HashPostPatchEnumerator(FilePatchType par)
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
				return(nIndex < parent.HashPostPatchCount);
			}

			public SchemaString Current
			{
				get
				{
					return(parent.GetHashPostPatchAt(nIndex));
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
		/// <summary>
		/// The five collection fields are created by field initializers, which run before any
		/// constructor body, so they already exist when SetCollectionParents assigns their Parent.
		/// They are public and writable, and a collection assigned from outside has a null parent
		/// until its Parent is set.
		/// </summary>
		public PathCollection MyPaths = new PathCollection();
		public LengthCollection MyLengths = new LengthCollection();
		public HashCollection MyHashs = new HashCollection();
		public LengthPostPatchCollection MyLengthPostPatchs = new LengthPostPatchCollection();
		public HashPostPatchCollection MyHashPostPatchs = new HashPostPatchCollection();
		/// <summary>
		/// Points all five collections at this instance. Every constructor calls it, and it must
		/// run before any collection is enumerated.
		/// </summary>
		private void SetCollectionParents()
		{
			MyPaths.Parent = this;
			MyLengths.Parent = this;
			MyHashs.Parent = this;
			MyLengthPostPatchs.Parent = this;
			MyHashPostPatchs.Parent = this;
		}
	}
	#endregion // FilePatchType Class

} // namespace ZalteTix
