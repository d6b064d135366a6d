/*
 * Wraps one XML element whose attributes describe a command to run (command text, arguments,
 * working directory, success code, success mask and a wait-for-exit flag) as typed accessors over
 * the underlying DOM node, and defines a string type limited to two scope values. Every accessor
 * group reads or writes an unqualified attribute through the Altova.Xml.Node helpers. On read it
 * wraps the text in SchemaString, SchemaInt or SchemaBoolean, and on write it stores the value's
 * ToString(). Each nested collection and enumerator pair walks one attribute by index against the
 * live DOM count. That walk depends on the collection's Parent, which every RunType constructor
 * sets through SetCollectionParents. ScopeType checks its text against sEnumValues whenever it is
 * built from a value.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Runtime.CompilerServices;
using Altova.Xml;
using Altova.Xsd;
using Altova.Types;

using System.Resources;

namespace ZalteTix
{
	/// <summary>
	/// Attribute values live only in the DOM node held by the base class. This class keeps no
	/// copies of them, just six collection objects that point back at this instance.
	/// </summary>
	public class RunType : Altova.Xml.Node
	{
		/// <summary>
		/// Each public collection field enumerates one attribute of this node. The field
		/// initializers run before the constructor bodies, so the objects already exist when
		/// SetCollectionParents wires them.
		/// </summary>
		public RunType.CommandCollection MyCommands = new RunType.CommandCollection();
		public RunType.ArgumentsCollection MyArgumentss = new RunType.ArgumentsCollection();
		public RunType.WorkingDirectoryCollection MyWorkingDirectorys = new RunType.WorkingDirectoryCollection();
		public RunType.SuccessCodeCollection MySuccessCodes = new RunType.SuccessCodeCollection();
		public RunType.SuccessMaskCollection MySuccessMasks = new RunType.SuccessMaskCollection();
		public RunType.WaitForExitCollection MyWaitForExits = new RunType.WaitForExitCollection();

		#region Constructors
		/// <summary>
		/// Each constructor ends by wiring the collections to this instance. Without that step
		/// their enumerators would hold a null parent, and the first MoveNext would throw a
		/// NullReferenceException.
		/// </summary>
		public RunType() {SetCollectionParents();}
		public RunType(System.Xml.XmlDocument doc) : base(doc) {SetCollectionParents();}
		public RunType(System.Xml.XmlNode node) : base(node) {SetCollectionParents();}
		public RunType(Altova.Xml.Node node) : base(node) {SetCollectionParents();}
		#endregion // Constructors

		/// <summary>
		/// Passes every attribute node of the six known names to InternalAdjustPrefix with false.
		/// An attribute added to this type but left out here would be skipped.
		/// </summary>
		public override void AdjustPrefix()
		{
			// The count is re-read on each pass. The loop removes nothing, so indices stay stable
			// while it runs.
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Command"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Attribute, "", "Command", i);
				InternalAdjustPrefix(curNode, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Arguments"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Attribute, "", "Arguments", i);
				InternalAdjustPrefix(curNode, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "WorkingDirectory"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Attribute, "", "WorkingDirectory", i);
				InternalAdjustPrefix(curNode, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "SuccessCode"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Attribute, "", "SuccessCode", i);
				InternalAdjustPrefix(curNode, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "SuccessMask"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Attribute, "", "SuccessMask", i);
				InternalAdjustPrefix(curNode, false);
			}
			for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "WaitForExit"); ++i)
			{
				XmlNode curNode = GetDomChildAt(NodeType.Attribute, "", "WaitForExit", i);
				InternalAdjustPrefix(curNode, false);
			}
		}

		#region Command accessor methods
		/// <summary>
		/// The minimum and maximum are hard-coded constants (1 and 1 for Command). The count and
		/// add methods below never consult them.
		/// </summary>
		public int GetCommandMinCount() { return 1; }
		public int CommandMinCount { get { return 1; } }

		public int GetCommandMaxCount() { return 1; }
		public int CommandMaxCount { get { return 1; } }

		/// <summary>
		/// Counts matching attributes straight from the DOM on every call. XML allows one attribute
		/// of a given name per element, so the result is 0 or 1.
		/// </summary>
		public int GetCommandCount() { return DomChildCount(NodeType.Attribute, "", "Command"); }
		public int CommandCount { get { return DomChildCount(NodeType.Attribute, "", "Command"); } }

		public bool HasCommand() { return HasDomChild(NodeType.Attribute, "", "Command"); }

		/// <summary>
		/// Looks up the attribute at index, reads its text through GetDomNodeValue and wraps it as
		/// a SchemaString. With a single allowed occurrence, 0 is the only meaningful index.
		/// </summary>
		public SchemaString GetCommandAt(int index) { return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Command", index))); }
		/// <summary>
		/// Cursor walk: get the first node here, then pass each node to GetAdvancedCommandCursor
		/// for the next one. Read each node's value with GetCommandValueAtCursor.
		/// </summary>
		public XmlNode GetStartingCommandCursor() { return GetDomFirstChild(NodeType.Attribute, "", "Command"); }
		public XmlNode GetAdvancedCommandCursor(XmlNode curNode) { return GetDomNextChild(NodeType.Attribute, "", "Command", curNode); }
		/// <summary>
		/// A null cursor, meaning the walk ran past the last node, raises an Altova XmlException
		/// "Out of range" rather than returning an empty value.
		/// </summary>
		public SchemaString GetCommandValueAtCursor(XmlNode curNode) { if (curNode == null) throw new Altova.Xml.XmlException("Out of range"); return new SchemaString(curNode.Value); }

		/// <summary>
		/// GetCommand and the Command property both read index 0. Command is required by the stated
		/// minimum of 1, but this method does no presence check of its own.
		/// </summary>
		public SchemaString GetCommand() { return GetCommandAt(0); }
		public SchemaString Command { get { return GetCommandAt(0); } }

		public void RemoveCommandAt(int index) { RemoveDomChildAt(NodeType.Attribute, "", "Command", index); }
		/// <summary>
		/// Keeps removing index 0 until HasCommand reports false, which clears every occurrence
		/// rather than only the first.
		/// </summary>
		public void RemoveCommand() { while (HasCommand()) RemoveCommandAt(0); }
		/// <summary>
		/// Add appends. Insert and Replace take the new value first and the index second, and store
		/// newValue.ToString() as the attribute text.
		/// </summary>
		public void AddCommand(SchemaString newValue) { AppendDomChild(NodeType.Attribute, "", "Command", newValue.ToString()); }
		public void InsertCommandAt(SchemaString newValue, int index) { InsertDomChildAt(NodeType.Attribute, "", "Command", index, newValue.ToString()); }
		public void ReplaceCommandAt(SchemaString newValue, int index) { ReplaceDomChildAt(NodeType.Attribute, "", "Command", index, newValue.ToString()); }

		/// <summary>
		/// The Parent setter is write-only, and it is the only way this collection learns which
		/// node to enumerate.
		/// </summary>
		public class CommandCollection : System.Collections.IEnumerable
		{
			private RunType parent;
			public RunType Parent { set { parent = value; } }

			/// <summary>
			/// Returns the typed enumerator, so foreach over MyCommands yields SchemaString without
			/// a cast. Each call creates a fresh enumerator, so separate loops do not share a
			/// position.
			/// </summary>
			public CommandEnumerator GetEnumerator() { return new CommandEnumerator(parent); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		/// <summary>
		/// Holds only a position index and reads the parent's DOM on every step. It is not a
		/// snapshot of the values.
		/// </summary>
		public class CommandEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RunType parent;
			public CommandEnumerator(RunType par)
			{
				parent = par;
				// Starting at -1 means the first MoveNext lands on index 0, as IEnumerator
				// expects.
				nIndex = -1;
			}
			public void Reset() 
			{ 
				nIndex = -1;
			}
			/// <summary>
			/// Increments first, then compares against the live CommandCount. With one Command
			/// attribute, the first call gives 0 &lt; 1 (true) and the second gives 1 &lt; 1
			/// (false). Removing attributes mid-loop changes the count used by later calls.
			/// </summary>
			public bool MoveNext()
			{
				nIndex++;
				return(nIndex < parent.CommandCount);
			}
			/// <summary>
			/// Re-reads the attribute at nIndex on each access. Reading before MoveNext or after it
			/// returns false passes -1 or the count as the index.
			/// </summary>
			public SchemaString Current
			{
				get
				{
					return(parent.GetCommandAt(nIndex));
				}
			}
			/// <summary>
			/// The non-generic Current boxes nothing. It returns the same SchemaString object from
			/// the typed property.
			/// </summary>
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return(Current);
				}
			}
	
		}
		#endregion // Command accessor methods
		#region Arguments accessor methods
		/// <summary>
		/// Arguments follows the Command pattern exactly, with a declared minimum and maximum of 1.
		/// </summary>
		public int GetArgumentsMinCount() { return 1; }
		public int ArgumentsMinCount { get { return 1; } }

		public int GetArgumentsMaxCount() { return 1; }
		public int ArgumentsMaxCount { get { return 1; } }

		public int GetArgumentsCount() { return DomChildCount(NodeType.Attribute, "", "Arguments"); }
		public int ArgumentsCount { get { return DomChildCount(NodeType.Attribute, "", "Arguments"); } }

		public bool HasArguments() { return HasDomChild(NodeType.Attribute, "", "Arguments"); }

		public SchemaString GetArgumentsAt(int index) { return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Arguments", index))); }
		public XmlNode GetStartingArgumentsCursor() { return GetDomFirstChild(NodeType.Attribute, "", "Arguments"); }
		public XmlNode GetAdvancedArgumentsCursor(XmlNode curNode) { return GetDomNextChild(NodeType.Attribute, "", "Arguments", curNode); }
		public SchemaString GetArgumentsValueAtCursor(XmlNode curNode) { if (curNode == null) throw new Altova.Xml.XmlException("Out of range"); return new SchemaString(curNode.Value); }

		public SchemaString GetArguments() { return GetArgumentsAt(0); }
		public SchemaString Arguments { get { return GetArgumentsAt(0); } }

		public void RemoveArgumentsAt(int index) { RemoveDomChildAt(NodeType.Attribute, "", "Arguments", index); }
		/// <summary>
		/// Clears every Arguments attribute by repeatedly removing index 0 until none remains.
		/// </summary>
		public void RemoveArguments() { while (HasArguments()) RemoveArgumentsAt(0); }
		public void AddArguments(SchemaString newValue) { AppendDomChild(NodeType.Attribute, "", "Arguments", newValue.ToString()); }
		public void InsertArgumentsAt(SchemaString newValue, int index) { InsertDomChildAt(NodeType.Attribute, "", "Arguments", index, newValue.ToString()); }
		public void ReplaceArgumentsAt(SchemaString newValue, int index) { ReplaceDomChildAt(NodeType.Attribute, "", "Arguments", index, newValue.ToString()); }

		public class ArgumentsCollection : System.Collections.IEnumerable
		{
			private RunType parent;
			public RunType Parent { set { parent = value; } }

			public ArgumentsEnumerator GetEnumerator() { return new ArgumentsEnumerator(parent); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		/// <summary>
		/// Index-based walk over Arguments with the same -1 start and live-count check as the
		/// Command enumerator.
		/// </summary>
		public class ArgumentsEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RunType parent;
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
				// Compares against the current ArgumentsCount, so the end of the walk tracks the
				// DOM as it is now.
				return(nIndex < parent.ArgumentsCount);
			}
			public SchemaString Current
			{
				get
				{
					return(parent.GetArgumentsAt(nIndex));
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
		#endregion // Arguments accessor methods
		#region WorkingDirectory accessor methods
		/// <summary>
		/// WorkingDirectory is optional (minimum 0). Call HasWorkingDirectory before
		/// GetWorkingDirectory, because the getter asks for index 0 even when no attribute exists.
		/// </summary>
		public int GetWorkingDirectoryMinCount() { return 0; }
		public int WorkingDirectoryMinCount { get { return 0; } }

		public int GetWorkingDirectoryMaxCount() { return 1; }
		public int WorkingDirectoryMaxCount { get { return 1; } }

		public int GetWorkingDirectoryCount() { return DomChildCount(NodeType.Attribute, "", "WorkingDirectory"); }
		public int WorkingDirectoryCount { get { return DomChildCount(NodeType.Attribute, "", "WorkingDirectory"); } }

		public bool HasWorkingDirectory() { return HasDomChild(NodeType.Attribute, "", "WorkingDirectory"); }

		/// <summary>
		/// Returns the working directory text unchanged as a SchemaString. No path check is done
		/// here.
		/// </summary>
		public SchemaString GetWorkingDirectoryAt(int index) { return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index))); }
		public XmlNode GetStartingWorkingDirectoryCursor() { return GetDomFirstChild(NodeType.Attribute, "", "WorkingDirectory"); }
		public XmlNode GetAdvancedWorkingDirectoryCursor(XmlNode curNode) { return GetDomNextChild(NodeType.Attribute, "", "WorkingDirectory", curNode); }
		public SchemaString GetWorkingDirectoryValueAtCursor(XmlNode curNode) { if (curNode == null) throw new Altova.Xml.XmlException("Out of range"); return new SchemaString(curNode.Value); }

		public SchemaString GetWorkingDirectory() { return GetWorkingDirectoryAt(0); }
		public SchemaString WorkingDirectory { get { return GetWorkingDirectoryAt(0); } }

		public void RemoveWorkingDirectoryAt(int index) { RemoveDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index); }
		/// <summary>
		/// Removes every WorkingDirectory attribute, one at a time from index 0.
		/// </summary>
		public void RemoveWorkingDirectory() { while (HasWorkingDirectory()) RemoveWorkingDirectoryAt(0); }
		public void AddWorkingDirectory(SchemaString newValue) { AppendDomChild(NodeType.Attribute, "", "WorkingDirectory", newValue.ToString()); }
		public void InsertWorkingDirectoryAt(SchemaString newValue, int index) { InsertDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index, newValue.ToString()); }
		public void ReplaceWorkingDirectoryAt(SchemaString newValue, int index) { ReplaceDomChildAt(NodeType.Attribute, "", "WorkingDirectory", index, newValue.ToString()); }

		public class WorkingDirectoryCollection : System.Collections.IEnumerable
		{
			private RunType parent;
			public RunType Parent { set { parent = value; } }

			public WorkingDirectoryEnumerator GetEnumerator() { return new WorkingDirectoryEnumerator(parent); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class WorkingDirectoryEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RunType parent;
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
				// Ends the walk as soon as nIndex reaches the live WorkingDirectoryCount.
				return(nIndex < parent.WorkingDirectoryCount);
			}
			public SchemaString Current
			{
				get
				{
					return(parent.GetWorkingDirectoryAt(nIndex));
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
		#endregion // WorkingDirectory accessor methods
		#region SuccessCode accessor methods
		/// <summary>
		/// SuccessCode is optional (minimum 0, maximum 1), so check HasSuccessCode before reading.
		/// </summary>
		public int GetSuccessCodeMinCount() { return 0; }
		public int SuccessCodeMinCount { get { return 0; } }

		public int GetSuccessCodeMaxCount() { return 1; }
		public int SuccessCodeMaxCount { get { return 1; } }

		public int GetSuccessCodeCount() { return DomChildCount(NodeType.Attribute, "", "SuccessCode"); }
		public int SuccessCodeCount { get { return DomChildCount(NodeType.Attribute, "", "SuccessCode"); } }

		public bool HasSuccessCode() { return HasDomChild(NodeType.Attribute, "", "SuccessCode"); }

		/// <summary>
		/// The attribute text becomes a SchemaInt through SchemaInt's string constructor, so
		/// parsing and any parse failure happen there.
		/// </summary>
		public SchemaInt GetSuccessCodeAt(int index) { return new SchemaInt(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SuccessCode", index))); }
		public XmlNode GetStartingSuccessCodeCursor() { return GetDomFirstChild(NodeType.Attribute, "", "SuccessCode"); }
		public XmlNode GetAdvancedSuccessCodeCursor(XmlNode curNode) { return GetDomNextChild(NodeType.Attribute, "", "SuccessCode", curNode); }
		/// <summary>
		/// The cursor variant converts curNode.Value the same way, after the null check that
		/// signals the end of the walk.
		/// </summary>
		public SchemaInt GetSuccessCodeValueAtCursor(XmlNode curNode) { if (curNode == null) throw new Altova.Xml.XmlException("Out of range"); return new SchemaInt(curNode.Value); }

		public SchemaInt GetSuccessCode() { return GetSuccessCodeAt(0); }
		public SchemaInt SuccessCode { get { return GetSuccessCodeAt(0); } }

		public void RemoveSuccessCodeAt(int index) { RemoveDomChildAt(NodeType.Attribute, "", "SuccessCode", index); }
		public void RemoveSuccessCode() { while (HasSuccessCode()) RemoveSuccessCodeAt(0); }
		/// <summary>
		/// Stores SchemaInt.ToString() as the attribute text. Reading it back goes through the
		/// SchemaInt string constructor again.
		/// </summary>
		public void AddSuccessCode(SchemaInt newValue) { AppendDomChild(NodeType.Attribute, "", "SuccessCode", newValue.ToString()); }
		public void InsertSuccessCodeAt(SchemaInt newValue, int index) { InsertDomChildAt(NodeType.Attribute, "", "SuccessCode", index, newValue.ToString()); }
		public void ReplaceSuccessCodeAt(SchemaInt newValue, int index) { ReplaceDomChildAt(NodeType.Attribute, "", "SuccessCode", index, newValue.ToString()); }

		public class SuccessCodeCollection : System.Collections.IEnumerable
		{
			private RunType parent;
			public RunType Parent { set { parent = value; } }

			public SuccessCodeEnumerator GetEnumerator() { return new SuccessCodeEnumerator(parent); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class SuccessCodeEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RunType parent;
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
				// Same live-count check as the other enumerators, here against SuccessCodeCount.
				return(nIndex < parent.SuccessCodeCount);
			}
			public SchemaInt Current
			{
				get
				{
					// Each Current access parses the attribute again, so reading it twice yields
					// two separate SchemaInt objects.
					return(parent.GetSuccessCodeAt(nIndex));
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
		#endregion // SuccessCode accessor methods
		#region SuccessMask accessor methods
		/// <summary>
		/// SuccessMask is another optional integer attribute with limits 0 to 1. Its accessors
		/// mirror SuccessCode.
		/// </summary>
		public int GetSuccessMaskMinCount() { return 0; }
		public int SuccessMaskMinCount { get { return 0; } }

		public int GetSuccessMaskMaxCount() { return 1; }
		public int SuccessMaskMaxCount { get { return 1; } }

		public int GetSuccessMaskCount() { return DomChildCount(NodeType.Attribute, "", "SuccessMask"); }
		public int SuccessMaskCount { get { return DomChildCount(NodeType.Attribute, "", "SuccessMask"); } }

		public bool HasSuccessMask() { return HasDomChild(NodeType.Attribute, "", "SuccessMask"); }

		/// <summary>
		/// Parses the mask text into a SchemaInt in the same way as GetSuccessCodeAt.
		/// </summary>
		public SchemaInt GetSuccessMaskAt(int index) { return new SchemaInt(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SuccessMask", index))); }
		public XmlNode GetStartingSuccessMaskCursor() { return GetDomFirstChild(NodeType.Attribute, "", "SuccessMask"); }
		public XmlNode GetAdvancedSuccessMaskCursor(XmlNode curNode) { return GetDomNextChild(NodeType.Attribute, "", "SuccessMask", curNode); }
		public SchemaInt GetSuccessMaskValueAtCursor(XmlNode curNode) { if (curNode == null) throw new Altova.Xml.XmlException("Out of range"); return new SchemaInt(curNode.Value); }

		public SchemaInt GetSuccessMask() { return GetSuccessMaskAt(0); }
		public SchemaInt SuccessMask { get { return GetSuccessMaskAt(0); } }

		public void RemoveSuccessMaskAt(int index) { RemoveDomChildAt(NodeType.Attribute, "", "SuccessMask", index); }
		/// <summary>
		/// Clears all SuccessMask attributes by removing index 0 while HasSuccessMask is true.
		/// </summary>
		public void RemoveSuccessMask() { while (HasSuccessMask()) RemoveSuccessMaskAt(0); }
		public void AddSuccessMask(SchemaInt newValue) { AppendDomChild(NodeType.Attribute, "", "SuccessMask", newValue.ToString()); }
		public void InsertSuccessMaskAt(SchemaInt newValue, int index) { InsertDomChildAt(NodeType.Attribute, "", "SuccessMask", index, newValue.ToString()); }
		public void ReplaceSuccessMaskAt(SchemaInt newValue, int index) { ReplaceDomChildAt(NodeType.Attribute, "", "SuccessMask", index, newValue.ToString()); }

		public class SuccessMaskCollection : System.Collections.IEnumerable
		{
			private RunType parent;
			public RunType Parent { set { parent = value; } }

			public SuccessMaskEnumerator GetEnumerator() { return new SuccessMaskEnumerator(parent); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class SuccessMaskEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RunType parent;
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
				// The walk stops once nIndex reaches the live SuccessMaskCount.
				return(nIndex < parent.SuccessMaskCount);
			}
			public SchemaInt Current
			{
				get
				{
					return(parent.GetSuccessMaskAt(nIndex));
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
		#endregion // SuccessMask accessor methods
		#region WaitForExit accessor methods
		/// <summary>
		/// WaitForExit is an optional boolean attribute (minimum 0, maximum 1). Check
		/// HasWaitForExit before reading it.
		/// </summary>
		public int GetWaitForExitMinCount() { return 0; }
		public int WaitForExitMinCount { get { return 0; } }

		public int GetWaitForExitMaxCount() { return 1; }
		public int WaitForExitMaxCount { get { return 1; } }

		public int GetWaitForExitCount() { return DomChildCount(NodeType.Attribute, "", "WaitForExit"); }
		public int WaitForExitCount { get { return DomChildCount(NodeType.Attribute, "", "WaitForExit"); } }

		public bool HasWaitForExit() { return HasDomChild(NodeType.Attribute, "", "WaitForExit"); }

		/// <summary>
		/// Converts the attribute text with SchemaBoolean's string constructor, which decides which
		/// spellings count as true or false.
		/// </summary>
		public SchemaBoolean GetWaitForExitAt(int index) { return new SchemaBoolean(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "WaitForExit", index))); }
		public XmlNode GetStartingWaitForExitCursor() { return GetDomFirstChild(NodeType.Attribute, "", "WaitForExit"); }
		public XmlNode GetAdvancedWaitForExitCursor(XmlNode curNode) { return GetDomNextChild(NodeType.Attribute, "", "WaitForExit", curNode); }
		public SchemaBoolean GetWaitForExitValueAtCursor(XmlNode curNode) { if (curNode == null) throw new Altova.Xml.XmlException("Out of range"); return new SchemaBoolean(curNode.Value); }

		public SchemaBoolean GetWaitForExit() { return GetWaitForExitAt(0); }
		public SchemaBoolean WaitForExit { get { return GetWaitForExitAt(0); } }

		public void RemoveWaitForExitAt(int index) { RemoveDomChildAt(NodeType.Attribute, "", "WaitForExit", index); }
		public void RemoveWaitForExit() { while (HasWaitForExit()) RemoveWaitForExitAt(0); }
		/// <summary>
		/// Stores SchemaBoolean.ToString(), so the written form is whatever that type produces.
		/// </summary>
		public void AddWaitForExit(SchemaBoolean newValue) { AppendDomChild(NodeType.Attribute, "", "WaitForExit", newValue.ToString()); }
		public void InsertWaitForExitAt(SchemaBoolean newValue, int index) { InsertDomChildAt(NodeType.Attribute, "", "WaitForExit", index, newValue.ToString()); }
		public void ReplaceWaitForExitAt(SchemaBoolean newValue, int index) { ReplaceDomChildAt(NodeType.Attribute, "", "WaitForExit", index, newValue.ToString()); }

		public class WaitForExitCollection : System.Collections.IEnumerable
		{
			private RunType parent;
			public RunType Parent { set { parent = value; } }

			public WaitForExitEnumerator GetEnumerator() { return new WaitForExitEnumerator(parent); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public class WaitForExitEnumerator : System.Collections.IEnumerator
		{
			private int nIndex;
			private RunType parent;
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
				// Ends the walk at the live WaitForExitCount, with the same -1 start as the other
				// enumerators.
				return(nIndex < parent.WaitForExitCount);
			}
			public SchemaBoolean Current
			{
				get
				{
					return(parent.GetWaitForExitAt(nIndex));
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
		#endregion // WaitForExit accessor methods

		#region Text functions
		/// <summary>
		/// Appends a text child to the element, with an empty namespace and name. The value's
		/// ToString() becomes the node text.
		/// </summary>
		public void AddTextNode(SchemaString newValue) { AppendDomChild(NodeType.Text, "", "", newValue.ToString()); }
		#endregion // Text functions

		#region Processing Instruction functions
		/// <summary>
		/// The name argument's ToString() becomes the processing instruction's target, and newValue
		/// becomes its data.
		/// </summary>
		public void AddProcessingInstruction(SchemaString name, SchemaString newValue) { AppendDomChild(NodeType.ProcessingInstruction, "", name.ToString(), newValue.ToString()); }
		#endregion // Processing Instruction functions

		#region CDATA functions
		/// <summary>
		/// Appends a CDATA section holding newValue's text, again with an empty namespace and name.
		/// </summary>
		public void AddCDataNode(SchemaString newValue) { AppendDomChild(NodeType.CData, "", "", newValue.ToString()); }
		#endregion // CDATA

		#region Comment functions
		/// <summary>
		/// Appends an XML comment node, not an attribute, holding newValue's text.
		/// </summary>
		public void AddComment(SchemaString newValue) { AppendDomChild(NodeType.Comment, "", "", newValue.ToString()); }
		#endregion // Comment functions

		/// <summary>
		/// Gives all six collections this instance as their parent. Every constructor calls it, and
		/// a new attribute collection would need a line here too.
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

namespace ZalteTix
{
	/// <summary>
	/// A SchemaString whose text is checked against the two entries in sEnumValues whenever it is
	/// built from a value.
	/// </summary>
	public class ScopeType : Altova.Types.SchemaString
	{
		/// <summary>
		/// The parameterless constructor skips Validate, so an instance made this way is never
		/// checked here.
		/// </summary>
		public ScopeType()
		{
		}

		/// <summary>
		/// Validates right after the base stores the text. "Local" passes, while "local" or "Both"
		/// throws System.Exception "Invalid value" from the constructor.
		/// </summary>
		public ScopeType(string newValue) : base(newValue)
		{
			Validate();
		}

		/// <summary>
		/// Copies from an existing SchemaString, then validates that copy in the same way as the
		/// string constructor.
		/// </summary>
		public ScopeType(Altova.Types.SchemaString newValue)
			: base(newValue)
		{
			Validate();
		}

		/// <summary>
		/// The enum order matches the sEnumValues positions: eGlobal is 0 and maps to "Global",
		/// eLocal is 1 and maps to "Local". EnumValueCount is 2, the array's length.
		/// </summary>
		public enum EnumValues {
			eGlobal, // Global
			eLocal, // Local
			EnumValueCount // Number of enumeration values
		};

		/// <summary>
		/// Takes the count from the array length, not from EnumValueCount, so the two must be kept
		/// in step by hand.
		/// </summary>
		public static int GetEnumerationCount() { return sEnumValues.Length; }
		/// <summary>
		/// Does no bounds check. An index outside 0 to 1 throws IndexOutOfRangeException from the
		/// array access.
		/// </summary>
		public static string GetEnumerationValue(int index) { return sEnumValues[index]; }

		/// <summary>
		/// The table that both the lookup and the validation read. A new scope value goes here and
		/// in EnumValues at the same position.
		/// </summary>
		public static string[] sEnumValues = {
			"Global",
			"Local"
		};


		/// <summary>
		/// Linear search using string equality, which is ordinal and case-sensitive. A null val
		/// matches no entry and returns false.
		/// </summary>
		public static bool IsValidEnumerationValue(string val)
		{
			foreach (string s in sEnumValues)
				if (val == s) return true;

			return false;
		}
		/// <summary>
		/// Checks the text returned by the base ToString(). Any value outside sEnumValues raises a
		/// plain System.Exception.
		/// </summary>
		public void Validate()
		{
			if (IsValidEnumerationValue(ToString()) == false)
				throw new Exception("Invalid value");
		}
	}
}
