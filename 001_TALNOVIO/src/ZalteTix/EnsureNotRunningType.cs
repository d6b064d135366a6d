using System;
using System.Xml;
using System.Xml.Schema;
using Altova.Types;

namespace ZalteTix
{
    ///
    /// The EnsureNotRunning element
    ///
    public class EnsureNotRunningType : Altova.Xml.Node
    {
        #region Constructors and destructors
        ///
        /// Initialize EnsureNotRunning
        ///
        public EnsureNotRunningType()
        {
            // Links MyPrompts and MyMutexs to this instance. Their enumerators dereference this
            // parent.
            SetCollectionParents();
        }

        ///
        /// Create an instance of EnsureNotRunning and initialize it using the data in a DOM node
        ///
        public EnsureNotRunningType(XmlDocument doc) : base(doc)
        {
            // Wraps a document and links the collections.
            SetCollectionParents();
        }

        ///
        /// Create an instance of EnsureNotRunning and initialize it using the data in a DOM node
        ///
        public EnsureNotRunningType(XmlNode node) : base(node)
        {
            // Wraps an EnsureNotRunning node and links the collections to this wrapper.
            SetCollectionParents();
        }

        ///
        /// Create an instance of EnsureNotRunning and initialize it using data from an existing instance
        ///
        public EnsureNotRunningType(Altova.Xml.Node node) : base(node)
        {
            // Builds on another wrapper's node. The collection links are still set per instance.
            SetCollectionParents();
        }

        //<summary>
        // Tells all data in the node to adjust its prefix using the current set of prefix-to-namespace mappings
        //</summary>
        public override void AdjustPrefix()
        {
            // Prompt is an attribute, so it is adjusted alone with false.
            for (int i = 0; i < this.DomChildCount(NodeType.Attribute, "", "Prompt"); ++i)
            {
                XmlNode DOMNode = this.GetDomChildAt(NodeType.Attribute, "", "Prompt", i);
                Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
            }
            // Mutex entries are child elements, unlike every other entry in these types. They are
            // found with NodeType.Element.
            for (int i = 0; i < this.DomChildCount(NodeType.Element, "", "Mutex"); ++i)
            {
                XmlNode DOMNode = this.GetDomChildAt(NodeType.Element, "", "Mutex", i);
                // Passes true because, unlike an attribute, an element has content of its own.
                Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                // Wraps the same DOM node so MutexType can adjust its own children. Only the
                // wrapper is new; the node is the one in this tree.
                MutexType domExistingMutex = new MutexType(DOMNode);
                // The recursion reaches everything below each Mutex. Dropping it would leave
                // nested content with the old prefixes.
                domExistingMutex.AdjustPrefix();
            }
        }

        #endregion // Constructors and destructors

        #region Accessor methods for Prompt property

        //<summary>
        // Gets the minimum number of Prompt
        //</summary>
        //<returns>
        // The minimum number of occurences of the Prompt element
        //</returns>
        public int GetPromptMinCount()
        {
            // This element has a fixed number of occurences.
            return 0;
        }

        //<summary>
        // Gets the minimum number of Prompt
        //</summary>
        //<returns>
        // The minimum number of occurences of the Prompt element
        //</returns>
        public int PromptMinCount
        {
            // Returns 0 because Prompt is optional. Check HasPrompt before reading it.
            get { return this.GetPromptMinCount(); }
        }

        //<summary>
        // Gets the maximum number of Prompt
        //</summary>
        //<returns>
        // The maximum number of occurences of the Prompt element
        //</returns>
        public int GetPromptMaxCount()
        {
            // This element has a fixed number of occurences.
            return 1;
        }

        //<summary>
        // Gets the maximum number of Prompt
        //</summary>
        //<returns>
        // The maximum number of occurences of the Prompt element
        //</returns>
        public int PromptMaxCount
        {
            // At most one Prompt per instruction.
            get { return this.GetPromptMaxCount(); }
        }

        //<summary>
        // Gets how many occurences exist of the Prompt element
        //</summary>
        //<returns>
        // The current number of occurences of the Prompt element
        //</returns>
        public int GetPromptCount()
        {
            // Live count of Prompt attributes.
            return this.DomChildCount(NodeType.Attribute, "", "Prompt");
        }

        //<summary>
        // Gets how many occurences exist of the Prompt element
        //</summary>
        //<returns>
        // The current number of occurences of the Prompt element
        //</returns>
        public int PromptCount
        {
            // Property form of GetPromptCount.
            get { return this.GetPromptCount(); }
        }

        //<summary>
        // Checks if this element exists at least one time
        //</summary>
        //<returns>
        // True if this element exists, false if the element does not exist
        //</returns>
        public bool HasPrompt()
        {
            // Gate for reading Prompt.
            return this.HasDomChild(NodeType.Attribute, "", "Prompt");
        }

        #region GetPromptAt

        //<summary>
        // Returns the value of the Prompt element at specified index
        //</summary>
        //<param name="index">
        // Zero-based index of the element to fetch
        //</param>
        //<returns>
        // The value of the element at the specified index
        //</returns>
        //<remarks>
        // Use GetPromptCount to find the number of Prompt elements.
        //</remarks>
        public SchemaString GetPromptAt(int index)
        {
            // Builds a new SchemaString from the attribute text on each call.
            return new SchemaString(Altova.Xml.Node.GetDomNodeValue(this.GetDomChildAt(NodeType.Attribute, "", "Prompt", index)));
        }
        #endregion // GetPromptAt

        #region cursor-based access method: GetStartingPromptCursor
        //<summary>
        // Begins enumeration using a cursor over all Prompt elements
        //</summary>
        //<returns>
        // Returns a cursor positioned at the first Prompt element
        //</returns>
        public System.Xml.XmlNode GetStartingPromptCursor()
        {
            // Starting cursor over Prompt attributes. There may be none to start from.
            return this.GetDomFirstChild(NodeType.Attribute, "", "Prompt");
        }
        #endregion // GetStartingPromptCursor

        #region cursor-based access method: GetAdvancedPromptCursor
        //<summary>
        // Advances collection using a cursor
        //</summary>
        //<returns>
        // Advances the cursor position over Prompt element
        //</returns>
        public System.Xml.XmlNode GetAdvancedPromptCursor(System.Xml.XmlNode curNode)
        {
            // Moves to the next Prompt attribute after curNode.
            return this.GetDomNextChild(NodeType.Attribute, "", "Prompt", curNode);
        }
        #endregion // GetAdvancedPromptCursor

        #region cursor-based access method: GetPromptValueAtCursor
        //<summary>
        // Returns the value of the Prompt element at cursor
        //</summary>
        //<param name="curNode">
        // cursor (node pointer) location
        //</param>
        //<returns>
        // The value of the element at the specified cursor
        //</returns>
        //<remarks>
        // Use GetStartingPromptCursor to create cursor for enumeration.
        //</remarks>
        public SchemaString GetPromptValueAtCursor(System.Xml.XmlNode curNode)
        {
            // A null cursor throws "Out of range".
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            // Reads the cursor node's text.
            return new SchemaString(curNode.Value);
        }
        #endregion // GetPromptValueAtCursor

        #region GetPrompt
        //<summary>
        // Returns the value of the Prompt element
        //</summary>
        //<returns>
        // The value of the element
        //</returns>
        //<remarks>
        // This method retrieves the value of the Prompt element at index 0.
        // Use GetPromptCount to find the number of Prompt elements.
        //</remarks>
        public SchemaString GetPrompt()
        {
            // Index 0. Valid only when HasPrompt is true.
            return this.GetPromptAt(0);
        }
        #endregion // GetPrompt

        //<summary>
        // Returns the value of the Prompt element
        //</summary>
        //<returns>
        // The value of the element
        //</returns>
        //<remarks>
        // This method retrieves the value of the element at index 0.
        // Use GetPromptCount to find the number of Prompt elements.
        //</remarks>
        public SchemaString Prompt
        {
            // Property form of GetPrompt, with the same presence requirement.
            get { return this.GetPromptAt(0); }
        }
        #endregion
        #region Accessor methods for Mutex property

        //<summary>
        // Gets the minimum number of Mutex
        //</summary>
        //<returns>
        // The minimum number of occurences of the Mutex element
        //</returns>
        public int GetMutexMinCount()
        {
            // This element has a fixed number of occurences.
            return 1;
        }

        //<summary>
        // Gets the minimum number of Mutex
        //</summary>
        //<returns>
        // The minimum number of occurences of the Mutex element
        //</returns>
        public int MutexMinCount
        {
            // At least one Mutex is required, so an instruction always names something to check.
            get { return this.GetMutexMinCount(); }
        }

        //<summary>
        // Gets the maximum number of Mutex
        //</summary>
        //<returns>
        // The maximum number of occurences of the Mutex element
        //</returns>
        public int GetMutexMaxCount()
        {
            // This element can occur an unbounded number of times.
            return int.MaxValue; ;
        }

        //<summary>
        // Gets the maximum number of Mutex
        //</summary>
        //<returns>
        // The maximum number of occurences of the Mutex element
        //</returns>
        public int MutexMaxCount
        {
            // int.MaxValue stands for no upper limit, because any number of Mutex elements may
            // follow.
            get { return this.GetMutexMaxCount(); }
        }

        //<summary>
        // Gets how many occurences exist of the Mutex element
        //</summary>
        //<returns>
        // The current number of occurences of the Mutex element
        //</returns>
        public int GetMutexCount()
        {
            // Counts child elements, not attributes, with the live DOM value on each call.
            return this.DomChildCount(NodeType.Element, "", "Mutex");
        }

        //<summary>
        // Gets how many occurences exist of the Mutex element
        //</summary>
        //<returns>
        // The current number of occurences of the Mutex element
        //</returns>
        public int MutexCount
        {
            // Property form of GetMutexCount.
            get { return this.GetMutexCount(); }
        }

        //<summary>
        // Checks if this element exists at least one time
        //</summary>
        //<returns>
        // True if this element exists, false if the element does not exist
        //</returns>
        public bool HasMutex()
        {
            // True once at least one Mutex child element exists.
            return this.HasDomChild(NodeType.Element, "", "Mutex");
        }

        #region GetMutexAt

        //<summary>
        // Returns the value of the Mutex element at specified index
        //</summary>
        //<param name="index">
        // Zero-based index of the element to fetch
        //</param>
        //<returns>
        // The value of the element at the specified index
        //</returns>
        //<remarks>
        // Use GetMutexCount to find the number of Mutex elements.
        //</remarks>
        public MutexType GetMutexAt(int index)
        {
            // Returns a new MutexType wrapper around the existing child element at the given
            // index.
            return new MutexType(this.GetDomChildAt(NodeType.Element, "", "Mutex", index));
        }
        #endregion // GetMutexAt

        #region cursor-based access method: GetStartingMutexCursor
        //<summary>
        // Begins enumeration using a cursor over all Mutex elements
        //</summary>
        //<returns>
        // Returns a cursor positioned at the first Mutex element
        //</returns>
        public System.Xml.XmlNode GetStartingMutexCursor()
        {
            // Starting cursor over Mutex child elements. The cursor is the element node itself.
            return this.GetDomFirstChild(NodeType.Element, "", "Mutex");
        }
        #endregion // GetStartingMutexCursor

        #region cursor-based access method: GetAdvancedMutexCursor
        //<summary>
        // Advances collection using a cursor
        //</summary>
        //<returns>
        // Advances the cursor position over Mutex element
        //</returns>
        public System.Xml.XmlNode GetAdvancedMutexCursor(System.Xml.XmlNode curNode)
        {
            // Moves to the next Mutex element after curNode.
            return this.GetDomNextChild(NodeType.Element, "", "Mutex", curNode);
        }
        #endregion // GetAdvancedMutexCursor

        #region cursor-based access method: GetMutexValueAtCursor
        //<summary>
        // Returns the value of the Mutex element at cursor
        //</summary>
        //<param name="curNode">
        // cursor (node pointer) location
        //</param>
        //<returns>
        // The value of the element at the specified cursor
        //</returns>
        //<remarks>
        // Use GetStartingMutexCursor to create cursor for enumeration.
        //</remarks>
        public MutexType GetMutexValueAtCursor(System.Xml.XmlNode curNode)
        {
            // A null cursor throws "Out of range" before it can be wrapped.
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            // Wraps the cursor element in a MutexType instead of reading its text, because a Mutex
            // is a structured element.
            return new MutexType(curNode);
        }
        #endregion // GetMutexValueAtCursor

        #region GetMutex
        //<summary>
        // Returns the value of the Mutex element
        //</summary>
        //<returns>
        // The value of the element
        //</returns>
        //<remarks>
        // This method retrieves the value of the Mutex element at index 0.
        // Use GetMutexCount to find the number of Mutex elements.
        //</remarks>
        public MutexType GetMutex()
        {
            // Returns only the first Mutex. Use MyMutexs or GetMutexAt to reach the others.
            return this.GetMutexAt(0);
        }
        #endregion // GetMutex

        //<summary>
        // Returns the value of the Mutex element
        //</summary>
        //<returns>
        // The value of the element
        //</returns>
        //<remarks>
        // This method retrieves the value of the element at index 0.
        // Use GetMutexCount to find the number of Mutex elements.
        //</remarks>
        public MutexType Mutex
        {
            // Same as GetMutex: index 0 only.
            get { return this.GetMutexAt(0); }
        }
        #endregion
        #region Setter methods for Prompt minOccurs="0" element


        #region RemovePromptAt
        //<summary>
        // Removes an instance of the Prompt element with specified index
        //</summary>
        //<param name="index">
        // Zero-based index of element to remove
        //</param>
        public void RemovePromptAt(int index)
        {
            // Removes the Prompt attribute at the given index.
            this.RemoveDomChildAt(NodeType.Attribute, "", "Prompt", index);
        }
        #endregion // RemovePromptAt

        #region RemovePrompt
        //<summary>
        // Removes all instances of the Prompt element
        //</summary>
        public void RemovePrompt()
        {
            // Removes from index 0 until none remain. The instruction is then left without a
            // prompt.
            while (HasPrompt())
                this.RemovePromptAt(0);
        } // RemovePrompt
        #endregion

        #region AddPrompt

        //<summary>
        // Adds the value of the Prompt element
        //</summary>
        //<param name="newValue">
        // The given value that to add as a last child
        //</param>
        //<remarks>
        // If the given value is not valid, DOMException is thrown.
        // To check validity, use the check methods.
        //</remarks>
        public void AddPrompt(SchemaString newValue)
        {
            // Appends the ToString text. The maximum of one is not checked.
            this.AppendDomChild(NodeType.Attribute, "", "Prompt", newValue.ToString());
        }
        #endregion // AddPrompt

        #region InsertPromptAt

        //<summary>
        // Adds the value of the Prompt element at given index
        //</summary>
        //<param name="newValue">
        // The given value to insert
        //</param>
        //<param name="index">
        // Zero-based index element at which the new value must be inserted
        //</param>
        //<remarks>
        // If the given value is not valid, DOMException is thrown.
        // To check validity, use the check methods.
        //</remarks>
        public void InsertPromptAt(SchemaString newValue, int index)
        {
            // Inserts the Prompt text at the given index.
            this.InsertDomChildAt(NodeType.Attribute, "", "Prompt", index, newValue.ToString());
        }
        #endregion // InsertPromptAt

        #region ReplacePromptAt

        //<summary>
        // Replaces the value of the Prompt element at index
        //</summary>
        //<param name="newValue">
        // The new value of the element
        //</param>
        //<param name="index">
        // Index the at which the value must be replaced
        //</param>
        //<remarks>
        // If the given value is not valid, DOMException is thrown.
        // To check validity, use the check methods.
        //</remarks>
        public void ReplacePromptAt(SchemaString newValue, int index)
        {
            // Replaces the prompt text in place, keeping the count unchanged.
            this.ReplaceDomChildAt(NodeType.Attribute, "", "Prompt", index, newValue.ToString());
        }
        #endregion // SetPromptAt

        #endregion // Prompt setter methods

        #region Setter methods for Mutex maxOccurs="unbounded" element


        #region RemoveMutexAt
        //<summary>
        // Removes an instance of the Mutex element with specified index
        //</summary>
        //<param name="index">
        // Zero-based index of element to remove
        //</param>
        public void RemoveMutexAt(int index)
        {
            // Removes the Mutex element at the given index. Removing the last one drops the count
            // below the minimum of 1.
            this.RemoveDomChildAt(NodeType.Element, "", "Mutex", index);
        }
        #endregion // RemoveMutexAt

        #region RemoveMutex
        //<summary>
        // Removes all instances of the Mutex element
        //</summary>
        public void RemoveMutex()
        {
            // Clears every Mutex, leaving an instruction that lists nothing.
            while (HasMutex())
                this.RemoveMutexAt(0);
        } // RemoveMutex
        #endregion

        #region AddMutex

        //<summary>
        // Adds the value of the Mutex element
        //</summary>
        //<param name="newValue">
        // The given value that to add as a last child
        //</param>
        //<remarks>
        // If the given value is not valid, DOMException is thrown.
        // To check validity, use the check methods.
        //</remarks>
        public void AddMutex(MutexType newValue)
        {
            // Appends the MutexType as a new Mutex child element, after any existing ones.
            this.AppendDomElement("", "Mutex", newValue);
        }
        #endregion // AddMutex

        #region InsertMutexAt

        //<summary>
        // Adds the value of the Mutex element at given index
        //</summary>
        //<param name="newValue">
        // The given value to insert
        //</param>
        //<param name="index">
        // Zero-based index element at which the new value must be inserted
        //</param>
        //<remarks>
        // If the given value is not valid, DOMException is thrown.
        // To check validity, use the check methods.
        //</remarks>
        public void InsertMutexAt(MutexType newValue, int index)
        {
            // Inserts the Mutex element at the given index. Entries at that index and after it
            // shift up by one.
            this.InsertDomElementAt("", "Mutex", index, newValue);
        }
        #endregion // InsertMutexAt

        #region ReplaceMutexAt

        //<summary>
        // Replaces the value of the Mutex element at index
        //</summary>
        //<param name="newValue">
        // The new value of the element
        //</param>
        //<param name="index">
        // Index the at which the value must be replaced
        //</param>
        //<remarks>
        // If the given value is not valid, DOMException is thrown.
        // To check validity, use the check methods.
        //</remarks>
        public void ReplaceMutexAt(MutexType newValue, int index)
        {
            // Replaces the Mutex element at the given index, keeping the count unchanged.
            this.ReplaceDomElementAt("", "Mutex", index, newValue);
        }
        #endregion // SetMutexAt

        #endregion // Mutex setter methods

        #region Collections

        /// <summary>
        /// Both collections are created empty and linked by SetCollectionParents.
        /// </summary>
        public PromptCollection MyPrompts = new PromptCollection();
        public MutexCollection MyMutexs = new MutexCollection();

        // Set the parent for all collections
        void SetCollectionParents()
        {
            // Both collections must be linked to this instance, or their enumerators read through
            // a null parent.
            MyPrompts.Parent = this; MyMutexs.Parent = this;
        }

        //<summary>
        // Prompt collection. Objects of this type are returned by EnsureNotRunning.Prompts property.
        //</summary>
        public class PromptCollection : System.Collections.IEnumerable
        {
            /// <summary>
            /// Parent link for the Prompt collection.
            /// </summary>
            private EnsureNotRunningType parent;
            //<summary>
            // Setter for parent property.
            //</summary>
            public EnsureNotRunningType Parent
            {
                // Write-only, assigned by SetCollectionParents.
                set { this.parent = value; }
            }
            //<summary>
            // Returns an enumerator for use in a foreach loop.
            //</summary>
            public PromptEnumerator GetEnumerator()
            {
                // Returns a new enumerator positioned before the first entry.
                return new PromptEnumerator(parent);
            }
            //<summary>
            // Returns an enumerator for use in a foreach loop.
            //</summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // Non-generic form of the same enumerator.
                return GetEnumerator();
            }
        }
        //<summary>
        // An enumerator for PromptCollection that allow for using of the foreach statement
        //</summary>
        public class PromptEnumerator : System.Collections.IEnumerator
        {
            /// <summary>
            /// -1 means before the first entry.
            /// </summary>
            private int nIndex;
            private EnsureNotRunningType parent;
            //<summary>
            // Constructor
            //</summary>
            public PromptEnumerator(EnsureNotRunningType par)
            {
                parent = par;
                // Starts before index 0.
                nIndex = -1;
            }
            //<summary>
            // Standard IEnumerator::Reset. Sets the enumerator to its initial position, which is before the first element in the collection.
            //</summary>
            public void Reset()
            {
                // Moves back to the position before the first entry.
                this.nIndex = -1;
            }
            //<summary>
            // Standard IEnumerator::MoveNext. Advances the enumerator to the next element of the collection.
            //</summary>
            public bool MoveNext()
            {
                this.nIndex = this.nIndex + 1;
                // A count of 0 when no Prompt is present means the loop body never runs.
                return this.nIndex < this.parent.PromptCount;
            }
            //<summary>
            // Standard IEnumerator::Current. Gets the current element in the collection.
            //</summary>
            public SchemaString Current
            {
                // Reads the prompt text again on each access.
                get { return parent.GetPromptAt(nIndex); }
            }
            //<summary>
            // Returns the current element in the enumerator.
            //</summary>
            object System.Collections.IEnumerator.Current
            {
                // Non-generic Current.
                get { return this.Current; }
            }
        }

        //<summary>
        // Mutex collection. Objects of this type are returned by EnsureNotRunning.Mutexs property.
        //</summary>
        public class MutexCollection : System.Collections.IEnumerable
        {
            /// <summary>
            /// Parent link for the Mutex collection.
            /// </summary>
            private EnsureNotRunningType parent;
            //<summary>
            // Setter for parent property.
            //</summary>
            public EnsureNotRunningType Parent
            {
                // Assigned by SetCollectionParents.
                set { this.parent = value; }
            }
            //<summary>
            // Returns an enumerator for use in a foreach loop.
            //</summary>
            public MutexEnumerator GetEnumerator()
            {
                // Returns a new enumerator for each foreach.
                return new MutexEnumerator(parent);
            }
            //<summary>
            // Returns an enumerator for use in a foreach loop.
            //</summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // Non-generic form of the same enumerator.
                return GetEnumerator();
            }
        }
        //<summary>
        // An enumerator for MutexCollection that allow for using of the foreach statement
        //</summary>
        public class MutexEnumerator : System.Collections.IEnumerator
        {
            /// <summary>
            /// -1 means before the first entry.
            /// </summary>
            private int nIndex;
            private EnsureNotRunningType parent;
            //<summary>
            // Constructor
            //</summary>
            public MutexEnumerator(EnsureNotRunningType par)
            {
                parent = par;
                // Starts before index 0.
                nIndex = -1;
            }
            //<summary>
            // Standard IEnumerator::Reset. Sets the enumerator to its initial position, which is before the first element in the collection.
            //</summary>
            public void Reset()
            {
                // Moves back to the position before the first entry.
                this.nIndex = -1;
            }
            //<summary>
            // Standard IEnumerator::MoveNext. Advances the enumerator to the next element of the collection.
            //</summary>
            public bool MoveNext()
            {
                this.nIndex = this.nIndex + 1;
                // Compares against the live element count. With three Mutex elements, the loop
                // visits indexes 0 to 2 and stops when the index reaches 3.
                return this.nIndex < this.parent.MutexCount;
            }
            //<summary>
            // Standard IEnumerator::Current. Gets the current element in the collection.
            //</summary>
            public MutexType Current
            {
                // Each access builds a new MutexType wrapper around the current element.
                get { return parent.GetMutexAt(nIndex); }
            }
            //<summary>
            // Returns the current element in the enumerator.
            //</summary>
            object System.Collections.IEnumerator.Current
            {
                // Non-generic Current, returning the same wrapper.
                get { return this.Current; }
            }
        }
        #endregion // Collections
    }
}
