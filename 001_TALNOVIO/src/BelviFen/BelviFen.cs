/*
 * Wraps DOM nodes of a file-operation and step-tracking XML layout in three typed classes built on
 * Altova.Xml.Node. CopyFileType reads and writes the SourcePath, DestPath and Force attributes,
 * and DeleteFileType the FileToDelete and Force attributes. ExecutingStepsType handles the
 * Completed and InProgress child elements, each exposed as an ApplicationStepsType wrapper. No
 * values are cached: every getter, setter, count and cursor call goes straight to the base class's
 * DOM helpers, turning attribute text into SchemaString or SchemaBoolean on read and back with
 * ToString on write. Each constructor calls SetCollectionParents so the nested collection objects
 * can enumerate through their owner.
 */
using System;
using System.Xml;
using System.Collections;
using Altova.Xml;
using Altova.Types;

namespace BelviFen
{
	#region CopyFileType Class
	/// <summary>
	/// Holds no values of its own besides the three collection fields. Every accessor goes through
	/// the base class on each call, so nothing here can go stale between calls.
	/// </summary>
	public class CopyFileType : Altova.Xml.Node
	{
		#region Constructors

		/// <summary>
		/// Every constructor overload ends by calling SetCollectionParents. The collection fields
		/// are created by their inline initializers before this body runs, so they already exist
		/// when their Parent is assigned.
		/// </summary>
		public CopyFileType() : base()
		{
			SetCollectionParents();
		}

		public CopyFileType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public CopyFileType(XmlNode node) : base(node)
		{
			SetCollectionParents();
		}

		public CopyFileType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}

		#endregion // Constructors

		#region AdjustPrefix

		/// <summary>
		/// Passes each SourcePath, then each DestPath, then each Force attribute node to
		/// InternalAdjustPrefix with false, the flag this file uses for attributes;
		/// ExecutingStepsType passes true for its elements. Each count is read once before its
		/// loop, so the loop relies on no attributes of that name being added or removed while it
		/// runs.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;
			XmlNode curNode;
			nCount = DomChildCount(NodeType.Attribute, "", "SourcePath");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Attribute, "", "SourcePath", i);
				InternalAdjustPrefix(curNode, false);
			}
			nCount = DomChildCount(NodeType.Attribute, "", "DestPath");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Attribute, "", "DestPath", i);
				InternalAdjustPrefix(curNode, false);
			}
			nCount = DomChildCount(NodeType.Attribute, "", "Force");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Attribute, "", "Force", i);
				InternalAdjustPrefix(curNode, false);
			}
		}

		#endregion // AdjustPrefix

		#region SourcePath Accessor methods

		/// <summary>
		/// Fixed bound of one required SourcePath. The Add and Insert methods below append without
		/// reading it, so a caller that enforces the bound compares against SourcePathCount itself.
		/// </summary>
		public int GetSourcePathMinCount()
		{
			return 1;
		}

		public int SourcePathMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetSourcePathMaxCount()
		{
			return 1;
		}

		public int SourcePathMaxCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Asks the base class on every call rather than caching, so the result follows edits made
		/// through any of the methods below.
		/// </summary>
		public int GetSourcePathCount()
		{
			return DomChildCount(NodeType.Attribute, "", "SourcePath");
		}

		public int SourcePathCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "SourcePath");
			}
		}

		public bool HasSourcePath()
		{
			return HasDomChild(NodeType.Attribute, "", "SourcePath");
		}

		/// <summary>
		/// Looks up the index-th SourcePath attribute and wraps its text in a new SchemaString.
		/// Each call builds a fresh wrapper, so two calls return separate objects holding the same
		/// text.
		/// </summary>
		public SchemaString GetSourcePathAt(int index)
		{
			return new SchemaString(Node.GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SourcePath", index)));
		}

		/// <summary>
		/// Starts a cursor walk. Pass each returned node to GetAdvancedSourcePathCursor to move on.
		/// GetSourcePathValueAtCursor treats a null cursor as out of range, so test for null before
		/// reading.
		/// </summary>
		public XmlNode GetStartingSourcePathCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "SourcePath");
		}

		public XmlNode GetAdvancedSourcePathCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "SourcePath", curNode);
		}

		/// <summary>
		/// Reads curNode.Value directly instead of going through GetDomNodeValue. Throws the Altova
		/// XmlException with the message Out of range when the cursor is null.
		/// </summary>
		public SchemaString GetSourcePathValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		/// <summary>
		/// Shortcut for index 0, the only slot the bound of one allows. The SourcePath property
		/// below routes to the same call.
		/// </summary>
		public SchemaString GetSourcePath()
		{
			return GetSourcePathAt(0);
		}

		public SchemaString SourcePath
		{
			get
			{
				return GetSourcePathAt(0);
			}
		}

		public void RemoveSourcePathAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "SourcePath", index);
		}

		/// <summary>
		/// Removes every SourcePath by deleting index 0 until HasSourcePath reports none. Deleting
		/// from the front avoids index shifts: two matches take two passes, and zero matches do
		/// nothing.
		/// </summary>
		public void RemoveSourcePath()
		{
			while (HasSourcePath())
				RemoveSourcePathAt(0);
		}

		/// <summary>
		/// Stores newValue.ToString() as the attribute text, so whatever string form SchemaString
		/// produces is what later reads get back.
		/// </summary>
		public void AddSourcePath(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "SourcePath", newValue.ToString());
		}

		public void InsertSourcePathAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "SourcePath", index, newValue.ToString());
		}

		public void ReplaceSourcePathAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "SourcePath", index, newValue.ToString());
		}

		/// <summary>
		/// Lets foreach run over the SourcePath values of the owning CopyFileType. It keeps only
		/// the owner reference, and GetEnumerator hands that reference to a new
		/// SourcePathEnumerator on each call.
		/// </summary>
		public class SourcePathCollection : IEnumerable
		{
			/// <summary>
			/// Write-only. Assigned from SetCollectionParents during construction.
			/// </summary>
			public CopyFileType Parent
			{
				set
				{
					parent = value;
				}
			}

			private CopyFileType parent;

			public SourcePathCollection()
			{
			}

			public SourcePathEnumerator GetEnumerator()
			{
				return new SourcePathEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Index-based enumerator over live DOM state. nIndex starts at -1 so the first MoveNext
		/// lands on 0, and each step rereads SourcePathCount instead of a snapshot. With one
		/// attribute, MoveNext gives true at index 0 and false at index 1.
		/// </summary>
		public class SourcePathEnumerator : IEnumerator
		{
			public SourcePathEnumerator(CopyFileType par)
			{
				parent = par;
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}

			/// <summary>
			/// Incrementing before comparing means index 0 is checked on the first call. If the
			/// count shrinks mid-loop, the next MoveNext returns false early.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return (nIndex < parent.SourcePathCount);
			}

			/// <summary>
			/// Fetches the value again through GetSourcePathAt on each read, so Current only refers
			/// to an existing attribute after MoveNext has returned true.
			/// </summary>
			public SchemaString Current
			{
				get
				{
					return (parent.GetSourcePathAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private CopyFileType parent;
		}

		/// <summary>
		/// Public field created inline. Its Parent is filled in by SetCollectionParents from each
		/// constructor; with no owner set, the enumerator's MoveNext would throw a
		/// NullReferenceException.
		/// </summary>
		public SourcePathCollection MySourcePaths = new SourcePathCollection();

		#endregion // SourcePath Accessor methods

		#region DestPath Accessor methods

		/// <summary>
		/// Same fixed bound of one as SourcePath. The DestPath accessors mirror the SourcePath
		/// ones, differing only in the attribute name.
		/// </summary>
		public int GetDestPathMinCount()
		{
			return 1;
		}

		public int DestPathMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetDestPathMaxCount()
		{
			return 1;
		}

		public int DestPathMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetDestPathCount()
		{
			return DomChildCount(NodeType.Attribute, "", "DestPath");
		}

		public int DestPathCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "DestPath");
			}
		}

		public bool HasDestPath()
		{
			return HasDomChild(NodeType.Attribute, "", "DestPath");
		}

		/// <summary>
		/// Wraps the text of the index-th DestPath attribute in a new SchemaString. GetDestPath and
		/// the DestPath property both route here with index 0.
		/// </summary>
		public SchemaString GetDestPathAt(int index)
		{
			return new SchemaString(Node.GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "DestPath", index)));
		}

		public XmlNode GetStartingDestPathCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "DestPath");
		}

		public XmlNode GetAdvancedDestPathCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "DestPath", curNode);
		}

		/// <summary>
		/// A null cursor raises the Altova XmlException. Otherwise the attribute's Value is read
		/// without further checks.
		/// </summary>
		public SchemaString GetDestPathValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetDestPath()
		{
			return GetDestPathAt(0);
		}

		public SchemaString DestPath
		{
			get
			{
				return GetDestPathAt(0);
			}
		}

		public void RemoveDestPathAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "DestPath", index);
		}

		/// <summary>
		/// Front-deleting loop that clears every DestPath attribute, ending when HasDestPath turns
		/// false.
		/// </summary>
		public void RemoveDestPath()
		{
			while (HasDestPath())
				RemoveDestPathAt(0);
		}

		public void AddDestPath(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "DestPath", newValue.ToString());
		}

		public void InsertDestPathAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "DestPath", index, newValue.ToString());
		}

		/// <summary>
		/// Overwrites the index-th DestPath with newValue's string form through the base
		/// ReplaceDomChildAt.
		/// </summary>
		public void ReplaceDestPathAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "DestPath", index, newValue.ToString());
		}

		public class DestPathCollection : IEnumerable
		{
			public CopyFileType Parent
			{
				set
				{
					parent = value;
				}
			}

			private CopyFileType parent;

			public DestPathCollection()
			{
			}

			public DestPathEnumerator GetEnumerator()
			{
				return new DestPathEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Starts at -1 and compares against the live DestPathCount on every MoveNext. Reset
		/// returns to -1 so the walk can start over.
		/// </summary>
		public class DestPathEnumerator : IEnumerator
		{
			public DestPathEnumerator(CopyFileType par)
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
				return (nIndex < parent.DestPathCount);
			}

			public SchemaString Current
			{
				get
				{
					return (parent.GetDestPathAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private CopyFileType parent;
		}

		/// <summary>
		/// Owner reference is set by SetCollectionParents, alongside the other two collections.
		/// </summary>
		public DestPathCollection MyDestPaths = new DestPathCollection();

		#endregion // DestPath Accessor methods

		#region Force Accessor methods

		/// <summary>
		/// Zero minimum: unlike the two path attributes, Force may be absent. Callers check
		/// HasForce before GetForce or the Force property, both of which read index 0.
		/// </summary>
		public int GetForceMinCount()
		{
			return 0;
		}

		public int ForceMinCount
		{
			get
			{
				return 0;
			}
		}

		public int GetForceMaxCount()
		{
			return 1;
		}

		public int ForceMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetForceCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Force");
		}

		public int ForceCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Force");
			}
		}

		public bool HasForce()
		{
			return HasDomChild(NodeType.Attribute, "", "Force");
		}

		/// <summary>
		/// Parses the attribute text into a SchemaBoolean through its string constructor. The
		/// writers below store newValue.ToString(), so a value written through them reads back
		/// through this same conversion.
		/// </summary>
		public SchemaBoolean GetForceAt(int index)
		{
			return new SchemaBoolean(Node.GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Force", index)));
		}

		public XmlNode GetStartingForceCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "Force");
		}

		public XmlNode GetAdvancedForceCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "Force", curNode);
		}

		public SchemaBoolean GetForceValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaBoolean(curNode.Value);
		}

		public SchemaBoolean GetForce()
		{
			return GetForceAt(0);
		}

		public SchemaBoolean Force
		{
			get
			{
				return GetForceAt(0);
			}
		}

		public void RemoveForceAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Force", index);
		}

		/// <summary>
		/// Clears Force entirely. When no Force attribute exists, the loop body never runs.
		/// </summary>
		public void RemoveForce()
		{
			while (HasForce())
				RemoveForceAt(0);
		}

		public void AddForce(SchemaBoolean newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Force", newValue.ToString());
		}

		public void InsertForceAt(SchemaBoolean newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}

		public void ReplaceForceAt(SchemaBoolean newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}

		public class ForceCollection : IEnumerable
		{
			public CopyFileType Parent
			{
				set
				{
					parent = value;
				}
			}

			private CopyFileType parent;

			public ForceCollection()
			{
			}

			public ForceEnumerator GetEnumerator()
			{
				return new ForceEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Yields SchemaBoolean values, following the same -1 start and live-count rule as the path
		/// enumerators.
		/// </summary>
		public class ForceEnumerator : IEnumerator
		{
			public ForceEnumerator(CopyFileType par)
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
				return (nIndex < parent.ForceCount);
			}

			public SchemaBoolean Current
			{
				get
				{
					return (parent.GetForceAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private CopyFileType parent;
		}

		public ForceCollection MyForces = new ForceCollection();

		#endregion // Force Accessor methods

		/// <summary>
		/// Ties each collection to this instance. Every constructor calls it last, and the
		/// collections' enumerators cannot reach any values until it has run.
		/// </summary>
		private void SetCollectionParents()
		{
			MySourcePaths.Parent = this;
			MyDestPaths.Parent = this;
			MyForces.Parent = this;
		}
	}
	#endregion // CopyFileType Class

	#region DeleteFileType Class
	/// <summary>
	/// Same pattern as CopyFileType, but with two attributes: a required FileToDelete string and an
	/// optional Force boolean.
	/// </summary>
	public class DeleteFileType : Altova.Xml.Node
	{
		#region Constructors

		public DeleteFileType() : base()
		{
			SetCollectionParents();
		}

		public DeleteFileType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public DeleteFileType(XmlNode node) : base(node)
		{
			SetCollectionParents();
		}

		public DeleteFileType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}

		#endregion // Constructors

		#region AdjustPrefix

		/// <summary>
		/// Adjusts the prefix of every FileToDelete attribute and then every Force attribute, both
		/// with the attribute flag false.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;
			XmlNode curNode;
			nCount = DomChildCount(NodeType.Attribute, "", "FileToDelete");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Attribute, "", "FileToDelete", i);
				InternalAdjustPrefix(curNode, false);
			}
			nCount = DomChildCount(NodeType.Attribute, "", "Force");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Attribute, "", "Force", i);
				InternalAdjustPrefix(curNode, false);
			}
		}

		#endregion // AdjustPrefix

		#region FileToDelete Accessor methods

		/// <summary>
		/// Fixed bound of one required FileToDelete.
		/// </summary>
		public int GetFileToDeleteMinCount()
		{
			return 1;
		}

		public int FileToDeleteMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetFileToDeleteMaxCount()
		{
			return 1;
		}

		public int FileToDeleteMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetFileToDeleteCount()
		{
			return DomChildCount(NodeType.Attribute, "", "FileToDelete");
		}

		public int FileToDeleteCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "FileToDelete");
			}
		}

		public bool HasFileToDelete()
		{
			return HasDomChild(NodeType.Attribute, "", "FileToDelete");
		}

		/// <summary>
		/// Builds a fresh SchemaString from the index-th FileToDelete attribute's text on each
		/// call.
		/// </summary>
		public SchemaString GetFileToDeleteAt(int index)
		{
			return new SchemaString(Node.GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "FileToDelete", index)));
		}

		public XmlNode GetStartingFileToDeleteCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "FileToDelete");
		}

		public XmlNode GetAdvancedFileToDeleteCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "FileToDelete", curNode);
		}

		/// <summary>
		/// Throws the Altova XmlException for a null cursor; otherwise wraps the node's Value.
		/// </summary>
		public SchemaString GetFileToDeleteValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaString(curNode.Value);
		}

		public SchemaString GetFileToDelete()
		{
			return GetFileToDeleteAt(0);
		}

		public SchemaString FileToDelete
		{
			get
			{
				return GetFileToDeleteAt(0);
			}
		}

		public void RemoveFileToDeleteAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "FileToDelete", index);
		}

		/// <summary>
		/// Deletes at index 0 until none remain. When the attribute is absent, the loop body never
		/// runs.
		/// </summary>
		public void RemoveFileToDelete()
		{
			while (HasFileToDelete())
				RemoveFileToDeleteAt(0);
		}

		public void AddFileToDelete(SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "FileToDelete", newValue.ToString());
		}

		public void InsertFileToDeleteAt(SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "FileToDelete", index, newValue.ToString());
		}

		public void ReplaceFileToDeleteAt(SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "FileToDelete", index, newValue.ToString());
		}

		public class FileToDeleteCollection : IEnumerable
		{
			public DeleteFileType Parent
			{
				set
				{
					parent = value;
				}
			}

			private DeleteFileType parent;

			public FileToDeleteCollection()
			{
			}

			public FileToDeleteEnumerator GetEnumerator()
			{
				return new FileToDeleteEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Rereads FileToDeleteCount on each MoveNext, and Current calls GetFileToDeleteAt with the
		/// current index.
		/// </summary>
		public class FileToDeleteEnumerator : IEnumerator
		{
			public FileToDeleteEnumerator(DeleteFileType par)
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
				return (nIndex < parent.FileToDeleteCount);
			}

			public SchemaString Current
			{
				get
				{
					return (parent.GetFileToDeleteAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private DeleteFileType parent;
		}

		public FileToDeleteCollection MyFileToDeletes = new FileToDeleteCollection();

		#endregion // FileToDelete Accessor methods

		#region Force Accessor methods

		/// <summary>
		/// Optional here, as in CopyFileType: minimum zero, maximum one.
		/// </summary>
		public int GetForceMinCount()
		{
			return 0;
		}

		public int ForceMinCount
		{
			get
			{
				return 0;
			}
		}

		public int GetForceMaxCount()
		{
			return 1;
		}

		public int ForceMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetForceCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Force");
		}

		public int ForceCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Force");
			}
		}

		public bool HasForce()
		{
			return HasDomChild(NodeType.Attribute, "", "Force");
		}

		/// <summary>
		/// Converts the index-th Force attribute's text to a SchemaBoolean. These Force accessors
		/// are a separate copy from CopyFileType's and share no code with them.
		/// </summary>
		public SchemaBoolean GetForceAt(int index)
		{
			return new SchemaBoolean(Node.GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Force", index)));
		}

		public XmlNode GetStartingForceCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "Force");
		}

		public XmlNode GetAdvancedForceCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "Force", curNode);
		}

		public SchemaBoolean GetForceValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new SchemaBoolean(curNode.Value);
		}

		public SchemaBoolean GetForce()
		{
			return GetForceAt(0);
		}

		public SchemaBoolean Force
		{
			get
			{
				return GetForceAt(0);
			}
		}

		public void RemoveForceAt(int index)
		{
			RemoveDomChildAt(NodeType.Attribute, "", "Force", index);
		}

		public void RemoveForce()
		{
			while (HasForce())
				RemoveForceAt(0);
		}

		public void AddForce(SchemaBoolean newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Force", newValue.ToString());
		}

		public void InsertForceAt(SchemaBoolean newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}

		public void ReplaceForceAt(SchemaBoolean newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Force", index, newValue.ToString());
		}

		public class ForceCollection : IEnumerable
		{
			public DeleteFileType Parent
			{
				set
				{
					parent = value;
				}
			}

			private DeleteFileType parent;

			public ForceCollection()
			{
			}

			public ForceEnumerator GetEnumerator()
			{
				return new ForceEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Nested type distinct from CopyFileType.ForceEnumerator despite the same name; its owner
		/// is a DeleteFileType.
		/// </summary>
		public class ForceEnumerator : IEnumerator
		{
			public ForceEnumerator(DeleteFileType par)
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
				return (nIndex < parent.ForceCount);
			}

			public SchemaBoolean Current
			{
				get
				{
					return (parent.GetForceAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private DeleteFileType parent;
		}

		public ForceCollection MyForces = new ForceCollection();

		#endregion // Force Accessor methods

		/// <summary>
		/// Connects the two collections to this instance. Called from each of the four
		/// constructors.
		/// </summary>
		private void SetCollectionParents()
		{
			MyFileToDeletes.Parent = this;
			MyForces.Parent = this;
		}
	}
	#endregion // DeleteFileType Class

	#region ExecutingStepsType Class
	/// <summary>
	/// Wraps a node whose Completed and InProgress child elements are exposed as
	/// ApplicationStepsType. Unlike the attribute classes, the values here are wrappers built
	/// around child element nodes rather than values converted from text.
	/// </summary>
	public class ExecutingStepsType : Altova.Xml.Node
	{
		#region Constructors

		public ExecutingStepsType() : base()
		{
			SetCollectionParents();
		}

		public ExecutingStepsType(XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		public ExecutingStepsType(XmlNode node) : base(node)
		{
			SetCollectionParents();
		}

		public ExecutingStepsType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}

		#endregion // Constructors

		#region AdjustPrefix

		/// <summary>
		/// For elements, the flag passed to InternalAdjustPrefix is true. Each child is then
		/// wrapped in a temporary ApplicationStepsType whose own AdjustPrefix is called, so the
		/// adjustment descends into the Completed and InProgress subtrees.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;
			XmlNode curNode;
			nCount = DomChildCount(NodeType.Element, "", "Completed");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Element, "", "Completed", i);
				InternalAdjustPrefix(curNode, true);
				ApplicationStepsType tempApplicationStepsType = new ApplicationStepsType(curNode);
				tempApplicationStepsType.AdjustPrefix();
			}
			nCount = DomChildCount(NodeType.Element, "", "InProgress");
			for (int i = 0; i < nCount; i++)
			{
				curNode = GetDomChildAt(NodeType.Element, "", "InProgress", i);
				InternalAdjustPrefix(curNode, true);
				ApplicationStepsType tempApplicationStepsType = new ApplicationStepsType(curNode);
				tempApplicationStepsType.AdjustPrefix();
			}
		}

		#endregion // AdjustPrefix

		#region Completed Accessor methods

		/// <summary>
		/// Fixed bound: exactly one Completed element expected.
		/// </summary>
		public int GetCompletedMinCount()
		{
			return 1;
		}

		public int CompletedMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetCompletedMaxCount()
		{
			return 1;
		}

		public int CompletedMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetCompletedCount()
		{
			return DomChildCount(NodeType.Element, "", "Completed");
		}

		public int CompletedCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "Completed");
			}
		}

		public bool HasCompleted()
		{
			return HasDomChild(NodeType.Element, "", "Completed");
		}

		/// <summary>
		/// Wraps the index-th Completed element node in an ApplicationStepsType. A new wrapper is
		/// created on each call.
		/// </summary>
		public ApplicationStepsType GetCompletedAt(int index)
		{
			return new ApplicationStepsType(GetDomChildAt(NodeType.Element, "", "Completed", index));
		}

		public XmlNode GetStartingCompletedCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "Completed");
		}

		public XmlNode GetAdvancedCompletedCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "Completed", curNode);
		}

		/// <summary>
		/// A null cursor throws the Altova XmlException. Otherwise the node itself is wrapped, not
		/// its Value as in the attribute classes.
		/// </summary>
		public ApplicationStepsType GetCompletedValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new ApplicationStepsType(curNode);
		}

		public ApplicationStepsType GetCompleted()
		{
			return GetCompletedAt(0);
		}

		public ApplicationStepsType Completed
		{
			get
			{
				return GetCompletedAt(0);
			}
		}

		public void RemoveCompletedAt(int index)
		{
			RemoveDomChildAt(NodeType.Element, "", "Completed", index);
		}

		/// <summary>
		/// Removes every Completed element by deleting index 0 until none is left.
		/// </summary>
		public void RemoveCompleted()
		{
			while (HasCompleted())
				RemoveCompletedAt(0);
		}

		/// <summary>
		/// Element writers pass the ApplicationStepsType wrapper itself to AppendDomElement, unlike
		/// the attribute Add methods, which pass a string.
		/// </summary>
		public void AddCompleted(ApplicationStepsType newValue)
		{
			AppendDomElement("", "Completed", newValue);
		}

		public void InsertCompletedAt(ApplicationStepsType newValue, int index)
		{
			InsertDomElementAt("", "Completed", index, newValue);
		}

		public void ReplaceCompletedAt(ApplicationStepsType newValue, int index)
		{
			ReplaceDomElementAt("", "Completed", index, newValue);
		}

		public class CompletedCollection : IEnumerable
		{
			public ExecutingStepsType Parent
			{
				set
				{
					parent = value;
				}
			}

			private ExecutingStepsType parent;

			public CompletedCollection()
			{
			}

			public CompletedEnumerator GetEnumerator()
			{
				return new CompletedEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Index walk from -1 against the live CompletedCount. Each read of Current yields a fresh
		/// ApplicationStepsType over the element at nIndex.
		/// </summary>
		public class CompletedEnumerator : IEnumerator
		{
			public CompletedEnumerator(ExecutingStepsType par)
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
				return (nIndex < parent.CompletedCount);
			}

			public ApplicationStepsType Current
			{
				get
				{
					return (parent.GetCompletedAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private ExecutingStepsType parent;
		}

		public CompletedCollection MyCompleteds = new CompletedCollection();

		#endregion // Completed Accessor methods

		#region InProgress Accessor methods

		/// <summary>
		/// Fixed bound of one for InProgress as well.
		/// </summary>
		public int GetInProgressMinCount()
		{
			return 1;
		}

		public int InProgressMinCount
		{
			get
			{
				return 1;
			}
		}

		public int GetInProgressMaxCount()
		{
			return 1;
		}

		public int InProgressMaxCount
		{
			get
			{
				return 1;
			}
		}

		public int GetInProgressCount()
		{
			return DomChildCount(NodeType.Element, "", "InProgress");
		}

		public int InProgressCount
		{
			get
			{
				return DomChildCount(NodeType.Element, "", "InProgress");
			}
		}

		public bool HasInProgress()
		{
			return HasDomChild(NodeType.Element, "", "InProgress");
		}

		/// <summary>
		/// Same element wrapping as GetCompletedAt, applied to the index-th InProgress child.
		/// </summary>
		public ApplicationStepsType GetInProgressAt(int index)
		{
			return new ApplicationStepsType(GetDomChildAt(NodeType.Element, "", "InProgress", index));
		}

		public XmlNode GetStartingInProgressCursor()
		{
			return GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "InProgress");
		}

		public XmlNode GetAdvancedInProgressCursor(XmlNode curNode)
		{
			return GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "InProgress", curNode);
		}

		public ApplicationStepsType GetInProgressValueAtCursor(XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");

			return new ApplicationStepsType(curNode);
		}

		public ApplicationStepsType GetInProgress()
		{
			return GetInProgressAt(0);
		}

		public ApplicationStepsType InProgress
		{
			get
			{
				return GetInProgressAt(0);
			}
		}

		public void RemoveInProgressAt(int index)
		{
			RemoveDomChildAt(NodeType.Element, "", "InProgress", index);
		}

		/// <summary>
		/// Front-deleting loop over InProgress children. Does nothing when none exist.
		/// </summary>
		public void RemoveInProgress()
		{
			while (HasInProgress())
				RemoveInProgressAt(0);
		}

		public void AddInProgress(ApplicationStepsType newValue)
		{
			AppendDomElement("", "InProgress", newValue);
		}

		public void InsertInProgressAt(ApplicationStepsType newValue, int index)
		{
			InsertDomElementAt("", "InProgress", index, newValue);
		}

		/// <summary>
		/// Replaces the index-th InProgress element with the supplied wrapper through
		/// ReplaceDomElementAt.
		/// </summary>
		public void ReplaceInProgressAt(ApplicationStepsType newValue, int index)
		{
			ReplaceDomElementAt("", "InProgress", index, newValue);
		}

		public class InProgressCollection : IEnumerable
		{
			public ExecutingStepsType Parent
			{
				set
				{
					parent = value;
				}
			}

			private ExecutingStepsType parent;

			public InProgressCollection()
			{
			}

			public InProgressEnumerator GetEnumerator()
			{
				return new InProgressEnumerator(parent);
			}

			IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Rereads InProgressCount on every MoveNext, so removing elements during a foreach ends
		/// the loop sooner.
		/// </summary>
		public class InProgressEnumerator : IEnumerator
		{
			public InProgressEnumerator(ExecutingStepsType par)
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
				return (nIndex < parent.InProgressCount);
			}

			public ApplicationStepsType Current
			{
				get
				{
					return (parent.GetInProgressAt(nIndex));
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return (Current);
				}
			}

			private int nIndex;
			private ExecutingStepsType parent;
		}

		/// <summary>
		/// Wired to this instance by SetCollectionParents. Enumerates the InProgress children as
		/// ApplicationStepsType.
		/// </summary>
		public InProgressCollection MyInProgresss = new InProgressCollection();

		#endregion // InProgress Accessor methods

		/// <summary>
		/// Sets the owner of both element collections. Each constructor calls it after base
		/// construction.
		/// </summary>
		private void SetCollectionParents()
		{
			MyCompleteds.Parent = this;
			MyInProgresss.Parent = this;
		}
	}
	#endregion // ExecutingStepsType Class
}
