/*
 * Exposes one XML element, carried by the Altova node base class, as a typed record with six
 * attributes: Command, Arguments and WorkingDirectory as strings, SuccessCode and SuccessMask as
 * integers, and WaitForExit as a boolean. Every accessor reads or writes the no-namespace
 * attribute of that name through the base class's DOM helpers, so the DOM node is the only place
 * values are stored. Each attribute also has a collection and enumerator pair that walks its
 * occurrences by index. The enumerator calls back into the count and GetXAt methods, and only
 * works once every constructor has run SetCollectionParents to point each collection at this
 * instance.
 */
namespace BelviFen
{
	/// <summary>
	/// Each attribute follows the same pattern: fixed min and max counts, a live count, an
	/// existence test, indexed and cursor-based reads, and remove, add, insert and replace methods
	/// that pass the value as text.
	/// </summary>
	public class RunType : Altova.Xml.Node
	{
		/// <summary>
		/// Lets foreach run over Command values. It holds no data and only forwards its parent to a
		/// new enumerator, so it reflects the DOM at the moment of iteration.
		/// </summary>
		public class CommandCollection : System.Collections.IEnumerable
		{
			/// <summary>
			/// Write-only back reference, assigned in SetCollectionParents. If it stays null, the
			/// enumerator's first MoveNext throws a NullReferenceException when it reads
			/// CommandCount.
			/// </summary>
			RunType parent;
			public RunType Parent
			{
				set { parent = value; }
			}

			/// <summary>
			/// A new enumerator is created on every call, so two nested or parallel foreach loops
			/// over the same collection keep separate positions.
			/// </summary>
			public CommandEnumerator GetEnumerator()
			{
				return new CommandEnumerator(parent);
			}

			/// <summary>
			/// The non-generic IEnumerable form delegates to the typed method, so both forms of
			/// iteration share one enumerator type.
			/// </summary>
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	
		/// <summary>
		/// Index-based cursor over Command attributes. It stores no snapshot, so each step asks the
		/// parent again for the count and the value.
		/// </summary>
		public class CommandEnumerator : System.Collections.IEnumerator
		{
			public CommandEnumerator(RunType par)
			{
				parent = par;
				// Starting before the first item means the first MoveNext lands on index 0, as
				// IEnumerator requires.
				nIndex = -1;
			}

			public void Reset()
			{
				nIndex = -1;
			}
		
			/// <summary>
			/// The count is read anew on each call. If occurrences are removed during iteration,
			/// the loop ends early instead of failing on a stale bound.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				// Worked example with one Command attribute: the first call gives 0 < 1, which is
				// true; the second gives 1 < 1, which is false and ends the loop.
				return nIndex < this.parent.CommandCount;
			}

			/// <summary>
			/// Reading this before MoveNext or after it returns false passes -1, or the count, to
			/// GetCommandAt. What then happens depends on the base class's GetDomChildAt.
			/// </summary>
			public Altova.Types.SchemaString Current
			{
				get
				{
					return parent.GetCommandAt(nIndex);
				}
			}

			/// <summary>
			/// The non-generic Current returns the same typed SchemaString as an object.
			/// </summary>
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			RunType parent;
			int nIndex;
		}


		/// <summary>
		/// Public field created inline, so it exists before any constructor body runs and
		/// SetCollectionParents can set its parent.
		/// </summary>
		public CommandCollection MyCommands = new CommandCollection();


		/// <summary>
		/// Same forwarding pattern as CommandCollection, here for the Arguments attribute.
		/// </summary>
		public class ArgumentsCollection : System.Collections.IEnumerable
		{
			RunType parent;
			public RunType Parent
			{
				set { parent = value; }
			}

			public ArgumentsEnumerator GetEnumerator()
			{
				return new ArgumentsEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	
		/// <summary>
		/// Index-based enumerator over Arguments. It checks ArgumentsCount on every step and reads
		/// each value through GetArgumentsAt.
		/// </summary>
		public class ArgumentsEnumerator : System.Collections.IEnumerator
		{
			public ArgumentsEnumerator(RunType par)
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
				return nIndex < this.parent.ArgumentsCount;
			}

			public Altova.Types.SchemaString Current
			{
				get
				{
					return parent.GetArgumentsAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			RunType parent;
			int nIndex;
		}


		/// <summary>
		/// Iteration entry point for Arguments. Its parent is set by SetCollectionParents.
		/// </summary>
		public ArgumentsCollection MyArgumentss = new ArgumentsCollection();


		/// <summary>
		/// Enumerable view over the optional WorkingDirectory attribute. It yields nothing when the
		/// attribute is absent, because the count is then 0.
		/// </summary>
		public class WorkingDirectoryCollection : System.Collections.IEnumerable
		{
			RunType parent;
			public RunType Parent
			{
				set { parent = value; }
			}

			public WorkingDirectoryEnumerator GetEnumerator()
			{
				return new WorkingDirectoryEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	
		/// <summary>
		/// With no WorkingDirectory present, the first MoveNext compares 0 &lt; 0 and returns false
		/// immediately.
		/// </summary>
		public class WorkingDirectoryEnumerator : System.Collections.IEnumerator
		{
			public WorkingDirectoryEnumerator(RunType par)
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
				return nIndex < this.parent.WorkingDirectoryCount;
			}

			public Altova.Types.SchemaString Current
			{
				get
				{
					return parent.GetWorkingDirectoryAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			RunType parent;
			int nIndex;
		}


		public WorkingDirectoryCollection MyWorkingDirectorys = new WorkingDirectoryCollection();


		/// <summary>
		/// Enumerable view over SuccessCode, whose values are typed as SchemaInt rather than
		/// strings.
		/// </summary>
		public class SuccessCodeCollection : System.Collections.IEnumerable
		{
			RunType parent;
			public RunType Parent
			{
				set { parent = value; }
			}

			public SuccessCodeEnumerator GetEnumerator()
			{
				return new SuccessCodeEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	
		/// <summary>
		/// Each Current call parses the attribute text again through GetSuccessCodeAt. The values
		/// are not cached between steps.
		/// </summary>
		public class SuccessCodeEnumerator : System.Collections.IEnumerator
		{
			public SuccessCodeEnumerator(RunType par)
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
				return nIndex < this.parent.SuccessCodeCount;
			}

			public Altova.Types.SchemaInt Current
			{
				get
				{
					return parent.GetSuccessCodeAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			RunType parent;
			int nIndex;
		}


		public SuccessCodeCollection MySuccessCodes = new SuccessCodeCollection();


		/// <summary>
		/// Enumerable view over SuccessMask. It works the same way as the SuccessCode collection
		/// and also yields SchemaInt values.
		/// </summary>
		public class SuccessMaskCollection : System.Collections.IEnumerable
		{
			RunType parent;
			public RunType Parent
			{
				set { parent = value; }
			}

			public SuccessMaskEnumerator GetEnumerator()
			{
				return new SuccessMaskEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	
		public class SuccessMaskEnumerator : System.Collections.IEnumerator
		{
			public SuccessMaskEnumerator(RunType par)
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
				return nIndex < this.parent.SuccessMaskCount;
			}

			public Altova.Types.SchemaInt Current
			{
				get
				{
					return parent.GetSuccessMaskAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			RunType parent;
			int nIndex;
		}


		public SuccessMaskCollection MySuccessMasks = new SuccessMaskCollection();


		/// <summary>
		/// Enumerable view over WaitForExit, yielding SchemaBoolean values.
		/// </summary>
		public class WaitForExitCollection : System.Collections.IEnumerable
		{
			RunType parent;
			public RunType Parent
			{
				set { parent = value; }
			}

			public WaitForExitEnumerator GetEnumerator()
			{
				return new WaitForExitEnumerator(parent);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	
		/// <summary>
		/// Index walk over WaitForExit. The bound comes from WaitForExitCount on each MoveNext.
		/// </summary>
		public class WaitForExitEnumerator : System.Collections.IEnumerator
		{
			public WaitForExitEnumerator(RunType par)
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
				return nIndex < this.parent.WaitForExitCount;
			}

			public Altova.Types.SchemaBoolean Current
			{
				get
				{
					return parent.GetWaitForExitAt(nIndex);
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			RunType parent;
			int nIndex;
		}


		public WaitForExitCollection MyWaitForExits = new WaitForExitCollection();


		/// <summary>
		/// All four constructors end with SetCollectionParents. A new constructor must do the same,
		/// or foreach over any My collection fails.
		/// </summary>
		public RunType()
		{
			SetCollectionParents();
		}

		/// <summary>
		/// Passes the document to the base class before the collections are wired.
		/// </summary>
		public RunType(System.Xml.XmlDocument doc) : base(doc)
		{
			SetCollectionParents();
		}

		/// <summary>
		/// Wraps an existing DOM node, so the accessors below read and change that node's
		/// attributes in place.
		/// </summary>
		public RunType(System.Xml.XmlNode node) : base(node)
		{
			SetCollectionParents();
		}

		/// <summary>
		/// Builds on another Altova node given to the base class. The collection parents are then
		/// set to this new wrapper.
		/// </summary>
		public RunType(Altova.Xml.Node node) : base(node)
		{
			SetCollectionParents();
		}
		
				
		/// <summary>
		/// Walks the six attributes in a fixed order and passes every occurrence of each to
		/// InternalAdjustPrefix with false as the second argument. Absent attributes give a count
		/// of 0, so their loop does not run.
		/// </summary>
		public override void AdjustPrefix()
		{
			int nCount;

			// The count is taken once before the loop. Lookups use index i inside it, so the loop
			// relies on InternalAdjustPrefix not adding or removing Command attributes.
			nCount = DomChildCount(NodeType.Attribute, "", "Command");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Command", i);
				InternalAdjustPrefix(domNode, false);
			}
		
			nCount = DomChildCount(NodeType.Attribute, "", "Arguments");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "Arguments", i);
				InternalAdjustPrefix(domNode, false);
			}
		
			nCount = DomChildCount(NodeType.Attribute, "", "WorkingDirectory");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "WorkingDirectory", i);
				InternalAdjustPrefix(domNode, false);
			}
		
			nCount = DomChildCount(NodeType.Attribute, "", "SuccessCode");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "SuccessCode", i);
				InternalAdjustPrefix(domNode, false);
			}
		
			nCount = DomChildCount(NodeType.Attribute, "", "SuccessMask");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "SuccessMask", i);
				InternalAdjustPrefix(domNode, false);
			}
		
			nCount = DomChildCount(NodeType.Attribute, "", "WaitForExit");
			for (int i = 0; i < nCount; i++)
			{
				System.Xml.XmlNode domNode = GetDomChildAt(NodeType.Attribute, "", "WaitForExit", i);
				InternalAdjustPrefix(domNode, false);
			}
		}
		
		
		// get the minimum number of occurences of the Command property
		public int GetCommandMinCount()
		{
			return 1;
		}

		/// <summary>
		/// Property twin of GetCommandMinCount with the same constant. A minimum of 1 marks Command
		/// as required, but nothing in this class checks it.
		/// </summary>
		public int CommandMinCount
		{
			get
			{
				return 1;
			}
		}
		
		// get the maximum number of occurences of the Command property
		public int GetCommandMaxCount()
		{
			return 1;
		}
		
		/// <summary>
		/// The maximum of 1 is only reported. AddCommand and InsertCommandAt append or insert
		/// without comparing against it.
		/// </summary>
		public int CommandMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		// Check existence	
		public int GetCommandCount()
		{
			// The count is computed from the DOM on every call, not stored, so it reflects changes
			// made through any path.
			return DomChildCount(NodeType.Attribute, "", "Command");
		}
		
		public int CommandCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Command");
			}
		}

		/// <summary>
		/// Existence test used as the stop condition in RemoveCommand.
		/// </summary>
		public bool HasCommand()
		{
			return HasDomChild(NodeType.Attribute, "", "Command");
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString GetCommandAt(int index)
		{	
			// Finds the indexed Command attribute, reads its text through the base class, and
			// wraps the text in a SchemaString.
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Command", index)));
		}

		/// <summary>
		/// Cursor-style access: take the first node here, read it with GetCommandValueAtCursor, and
		/// move on with GetAdvancedCommandCursor until the cursor is null.
		/// </summary>
		public System.Xml.XmlNode GetStartingCommandCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Command");
		}
				
		/// <summary>
		/// The next matching sibling is found relative to curNode, so the node passed in must come
		/// from the starting or an earlier advanced cursor.
		/// </summary>
		public System.Xml.XmlNode GetAdvancedCommandCursor (System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Command", curNode);
		}
				
		/// <summary>
		/// Reads curNode.Value directly instead of going through GetDomNodeValue as the indexed
		/// getter does.
		/// </summary>
		public Altova.Types.SchemaString GetCommandValueAtCursor(System.Xml.XmlNode curNode)
		{
			// A null cursor, meaning no attribute or past the last one, is reported as an Altova
			// XmlException, not a NullReferenceException.
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			
			return new Altova.Types.SchemaString(curNode.Value);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString GetCommand()
		{	
			// Shorthand for the first occurrence, which is the only one the maximum count of 1
			// allows.
			return GetCommandAt(0);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString Command
		{	
			get
			{
				return GetCommandAt(0);
			}
		}

		public void RemoveCommandAt(int index)
		{	
			RemoveDomChildAt(NodeType.Attribute, "", "Command", index);
		}

		/// <summary>
		/// Removing index 0 again and again while any Command remains clears every occurrence.
		/// Index 0 stays valid as the list shrinks, which a rising index would not.
		/// </summary>
		public void RemoveCommand()
		{	
			while (HasCommand())
				RemoveCommandAt(0);
		}
		
		/// <summary>
		/// The value is stored as its ToString text, so the DOM keeps only the string form.
		/// </summary>
		public void AddCommand(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Command", newValue.ToString());
		}		
		
		/// <summary>
		/// Same text conversion as AddCommand, placed at the given position among the Command
		/// occurrences.
		/// </summary>
		public void InsertCommandAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Command", index, newValue.ToString());
		}
		
		/// <summary>
		/// Overwrites the text at index with the new value's string form.
		/// </summary>
		public void ReplaceCommandAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Command", index, newValue.ToString());
		}
		// get the minimum number of occurences of the Arguments property
		public int GetArgumentsMinCount()
		{
			// Arguments is also required, with min and max both 1, and this too is only reported.
			return 1;
		}

		public int ArgumentsMinCount
		{
			get
			{
				return 1;
			}
		}
		
		// get the maximum number of occurences of the Arguments property
		public int GetArgumentsMaxCount()
		{
			return 1;
		}
		
		public int ArgumentsMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		// Check existence	
		public int GetArgumentsCount()
		{
			return DomChildCount(NodeType.Attribute, "", "Arguments");
		}
		
		public int ArgumentsCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "Arguments");
			}
		}

		public bool HasArguments()
		{
			return HasDomChild(NodeType.Attribute, "", "Arguments");
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString GetArgumentsAt(int index)
		{	
			// Same read path as GetCommandAt: indexed attribute, text through the base class, then
			// wrapped as SchemaString.
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Arguments", index)));
		}

		public System.Xml.XmlNode GetStartingArgumentsCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "Arguments");
		}
				
		public System.Xml.XmlNode GetAdvancedArgumentsCursor (System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "Arguments", curNode);
		}
				
		public Altova.Types.SchemaString GetArgumentsValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			
			return new Altova.Types.SchemaString(curNode.Value);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString GetArguments()
		{	
			return GetArgumentsAt(0);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString Arguments
		{	
			get
			{
				return GetArgumentsAt(0);
			}
		}

		public void RemoveArgumentsAt(int index)
		{	
			RemoveDomChildAt(NodeType.Attribute, "", "Arguments", index);
		}

		/// <summary>
		/// Clears all Arguments occurrences by removing index 0 until HasArguments is false.
		/// </summary>
		public void RemoveArguments()
		{	
			while (HasArguments())
				RemoveArgumentsAt(0);
		}
		
		public void AddArguments(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "Arguments", newValue.ToString());
		}		
		
		public void InsertArgumentsAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "Arguments", index, newValue.ToString());
		}
		
		public void ReplaceArgumentsAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "Arguments", index, newValue.ToString());
		}
		// get the minimum number of occurences of the WorkingDirectory property
		public int GetWorkingDirectoryMinCount()
		{
			// A minimum of 0 makes WorkingDirectory optional, so callers should test
			// HasWorkingDirectory before calling GetWorkingDirectory.
			return 0;
		}

		public int WorkingDirectoryMinCount
		{
			get
			{
				return 0;
			}
		}
		
		// get the maximum number of occurences of the WorkingDirectory property
		public int GetWorkingDirectoryMaxCount()
		{
			return 1;
		}
		
		public int WorkingDirectoryMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		// Check existence	
		public int GetWorkingDirectoryCount()
		{
			return DomChildCount(NodeType.Attribute, "", "WorkingDirectory");
		}
		
		public int WorkingDirectoryCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "WorkingDirectory");
			}
		}

		public bool HasWorkingDirectory()
		{
			return HasDomChild(NodeType.Attribute, "", "WorkingDirectory");
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString GetWorkingDirectoryAt(int index)
		{	
			// Wraps the attribute text of the occurrence at index as a SchemaString.
			return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index)));
		}

		public System.Xml.XmlNode GetStartingWorkingDirectoryCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "WorkingDirectory");
		}
				
		public System.Xml.XmlNode GetAdvancedWorkingDirectoryCursor (System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "WorkingDirectory", curNode);
		}
				
		public Altova.Types.SchemaString GetWorkingDirectoryValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			
			return new Altova.Types.SchemaString(curNode.Value);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString GetWorkingDirectory()
		{	
			// First-occurrence shortcut. It only gives a value when the attribute exists, because
			// the count may be 0.
			return GetWorkingDirectoryAt(0);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaString WorkingDirectory
		{	
			get
			{
				return GetWorkingDirectoryAt(0);
			}
		}

		public void RemoveWorkingDirectoryAt(int index)
		{	
			RemoveDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index);
		}

		public void RemoveWorkingDirectory()
		{	
			while (HasWorkingDirectory())
				RemoveWorkingDirectoryAt(0);
		}
		
		public void AddWorkingDirectory(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "WorkingDirectory", newValue.ToString());
		}		
		
		public void InsertWorkingDirectoryAt(Altova.Types.SchemaString newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index, newValue.ToString());
		}
		
		public void ReplaceWorkingDirectoryAt(Altova.Types.SchemaString newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index, newValue.ToString());
		}
		// get the minimum number of occurences of the SuccessCode property
		public int GetSuccessCodeMinCount()
		{
			// SuccessCode is optional, with min 0 and max 1.
			return 0;
		}

		public int SuccessCodeMinCount
		{
			get
			{
				return 0;
			}
		}
		
		// get the maximum number of occurences of the SuccessCode property
		public int GetSuccessCodeMaxCount()
		{
			return 1;
		}
		
		public int SuccessCodeMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		// Check existence	
		public int GetSuccessCodeCount()
		{
			return DomChildCount(NodeType.Attribute, "", "SuccessCode");
		}
		
		public int SuccessCodeCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "SuccessCode");
			}
		}

		public bool HasSuccessCode()
		{
			return HasDomChild(NodeType.Attribute, "", "SuccessCode");
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaInt GetSuccessCodeAt(int index)
		{	
			// The attribute text is handed to the SchemaInt constructor, so any parsing or
			// conversion error comes from that type.
			return new Altova.Types.SchemaInt(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SuccessCode", index)));
		}

		public System.Xml.XmlNode GetStartingSuccessCodeCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "SuccessCode");
		}
				
		public System.Xml.XmlNode GetAdvancedSuccessCodeCursor (System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "SuccessCode", curNode);
		}
				
		public Altova.Types.SchemaInt GetSuccessCodeValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			
			// The cursor variant parses curNode.Value into a SchemaInt in the same way.
			return new Altova.Types.SchemaInt(curNode.Value);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaInt GetSuccessCode()
		{	
			return GetSuccessCodeAt(0);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaInt SuccessCode
		{	
			get
			{
				return GetSuccessCodeAt(0);
			}
		}

		public void RemoveSuccessCodeAt(int index)
		{	
			RemoveDomChildAt(NodeType.Attribute, "", "SuccessCode", index);
		}

		public void RemoveSuccessCode()
		{	
			while (HasSuccessCode())
				RemoveSuccessCodeAt(0);
		}
		
		public void AddSuccessCode(Altova.Types.SchemaInt newValue)
		{
			// Writes the integer as its ToString text. Reading it back parses that text through
			// SchemaInt again.
			AppendDomChild(NodeType.Attribute, "", "SuccessCode", newValue.ToString());
		}		
		
		public void InsertSuccessCodeAt(Altova.Types.SchemaInt newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "SuccessCode", index, newValue.ToString());
		}
		
		public void ReplaceSuccessCodeAt(Altova.Types.SchemaInt newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "SuccessCode", index, newValue.ToString());
		}
		// get the minimum number of occurences of the SuccessMask property
		public int GetSuccessMaskMinCount()
		{
			// SuccessMask is optional, with min 0 and max 1, like SuccessCode.
			return 0;
		}

		public int SuccessMaskMinCount
		{
			get
			{
				return 0;
			}
		}
		
		// get the maximum number of occurences of the SuccessMask property
		public int GetSuccessMaskMaxCount()
		{
			return 1;
		}
		
		public int SuccessMaskMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		// Check existence	
		public int GetSuccessMaskCount()
		{
			return DomChildCount(NodeType.Attribute, "", "SuccessMask");
		}
		
		public int SuccessMaskCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "SuccessMask");
			}
		}

		public bool HasSuccessMask()
		{
			return HasDomChild(NodeType.Attribute, "", "SuccessMask");
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaInt GetSuccessMaskAt(int index)
		{	
			// Builds a SchemaInt from the indexed SuccessMask attribute text.
			return new Altova.Types.SchemaInt(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SuccessMask", index)));
		}

		public System.Xml.XmlNode GetStartingSuccessMaskCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "SuccessMask");
		}
				
		public System.Xml.XmlNode GetAdvancedSuccessMaskCursor (System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "SuccessMask", curNode);
		}
				
		public Altova.Types.SchemaInt GetSuccessMaskValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			
			return new Altova.Types.SchemaInt(curNode.Value);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaInt GetSuccessMask()
		{	
			return GetSuccessMaskAt(0);
		}
		
		// Get element or attribute value
		// Returns string, integer or double
		public Altova.Types.SchemaInt SuccessMask
		{	
			get
			{
				return GetSuccessMaskAt(0);
			}
		}

		public void RemoveSuccessMaskAt(int index)
		{	
			RemoveDomChildAt(NodeType.Attribute, "", "SuccessMask", index);
		}

		public void RemoveSuccessMask()
		{	
			// Removes every SuccessMask by deleting index 0 until none is left.
			while (HasSuccessMask())
				RemoveSuccessMaskAt(0);
		}
		
		public void AddSuccessMask(Altova.Types.SchemaInt newValue)
		{
			AppendDomChild(NodeType.Attribute, "", "SuccessMask", newValue.ToString());
		}		
		
		public void InsertSuccessMaskAt(Altova.Types.SchemaInt newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "SuccessMask", index, newValue.ToString());
		}
		
		public void ReplaceSuccessMaskAt(Altova.Types.SchemaInt newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "SuccessMask", index, newValue.ToString());
		}
		// get the minimum number of occurences of the WaitForExit property
		public int GetWaitForExitMinCount()
		{
			// WaitForExit is optional, with min 0 and max 1.
			return 0;
		}

		public int WaitForExitMinCount
		{
			get
			{
				return 0;
			}
		}
		
		// get the maximum number of occurences of the WaitForExit property
		public int GetWaitForExitMaxCount()
		{
			return 1;
		}
		
		public int WaitForExitMaxCount
		{
			get
			{
				return 1;
			}
		}
		
		// Check existence	
		public int GetWaitForExitCount()
		{
			return DomChildCount(NodeType.Attribute, "", "WaitForExit");
		}
		
		public int WaitForExitCount
		{
			get
			{
				return DomChildCount(NodeType.Attribute, "", "WaitForExit");
			}
		}

		public bool HasWaitForExit()
		{
			return HasDomChild(NodeType.Attribute, "", "WaitForExit");
		}
		
		// Get element or attribute value
		public Altova.Types.SchemaBoolean GetWaitForExitAt(int index)
		{	
			// Text conversion to a boolean is left to the SchemaBoolean constructor.
			return new Altova.Types.SchemaBoolean(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "WaitForExit", index)));
		}

		public System.Xml.XmlNode GetStartingWaitForExitCursor()
		{
			return GetDomFirstChild(NodeType.Attribute, "", "WaitForExit");
		}
				
		public System.Xml.XmlNode GetAdvancedWaitForExitCursor (System.Xml.XmlNode curNode)
		{
			return GetDomNextChild(NodeType.Attribute, "", "WaitForExit", curNode);
		}
				
		public Altova.Types.SchemaBoolean GetWaitForExitValueAtCursor(System.Xml.XmlNode curNode)
		{
			if (curNode == null)
				throw new Altova.Xml.XmlException("Out of range");
			
			// The cursor read builds a SchemaBoolean from the raw node value and throws on a null
			// cursor, as the other cursor readers do.
			return new Altova.Types.SchemaBoolean(curNode.Value);
		}
		
		// Get element or attribute value
		public Altova.Types.SchemaBoolean GetWaitForExit()
		{	
			return GetWaitForExitAt(0);
		}
		
		// Get element or attribute value
		public Altova.Types.SchemaBoolean WaitForExit
		{	
			get
			{
				return GetWaitForExitAt(0);
			}
		}

		public void RemoveWaitForExitAt(int index)
		{	
			RemoveDomChildAt(NodeType.Attribute, "", "WaitForExit", index);
		}

		public void RemoveWaitForExit()
		{	
			// Clears all WaitForExit attributes by repeated removal at index 0.
			while (HasWaitForExit())
				RemoveWaitForExitAt(0);
		}
		
		public void AddWaitForExit(Altova.Types.SchemaBoolean newValue)
		{
			// Stores the boolean's ToString text, which is the text GetWaitForExitAt later turns
			// back into a SchemaBoolean.
			AppendDomChild(NodeType.Attribute, "", "WaitForExit", newValue.ToString());
		}		
		
		public void InsertWaitForExitAt(Altova.Types.SchemaBoolean newValue, int index)
		{
			InsertDomChildAt(NodeType.Attribute, "", "WaitForExit", index, newValue.ToString());
		}
		
		public void ReplaceWaitForExitAt(Altova.Types.SchemaBoolean newValue, int index)
		{
			ReplaceDomChildAt(NodeType.Attribute, "", "WaitForExit", index, newValue.ToString());
		}
		

		/// <summary>
		/// Appends a text child rather than an attribute. The empty namespace and name are passed
		/// because text nodes have neither.
		/// </summary>
		public void AddTextNode(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Text, "", "", newValue.ToString());
		}
		
		/// <summary>
		/// The name argument goes in as the node name of the appended processing instruction, and
		/// newValue becomes its content.
		/// </summary>
		public void AddProcessingInstruction(Altova.Types.SchemaString name, Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.ProcessingInstruction, "", name.ToString(), newValue.ToString());
		}

		/// <summary>
		/// Appends a CDATA section child built from the value's text.
		/// </summary>
		public void AddCDataNode(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.CData, "", "", newValue.ToString());
		}
		
		/// <summary>
		/// Appends an XML comment child built from the value's text.
		/// </summary>
		public void AddComment(Altova.Types.SchemaString newValue)
		{
			AppendDomChild(NodeType.Comment, "", "", newValue.ToString());
		}

		/// <summary>
		/// Gives all six enumerable fields their back reference to this instance. Every constructor
		/// calls it, because the enumerators read counts and values through that parent.
		/// </summary>
		private void SetCollectionParents()
		{
			MyCommands.Parent = this;
			MyArgumentss.Parent = this;
			MyWorkingDirectorys.Parent = this;
			MySuccessCodes.Parent = this;
			MySuccessMasks.Parent = this;
			MyWaitForExits.Parent = this;
		}

	}
}
