/*
 * Gives typed access to one XML node: two boolean attributes, Atomic and GenerateRollbackPatch,
 * and six child elements, settings, PrePatch, ApplicationRequirements, RollbackRequirements,
 * PatchNotes and Steps, all looked up with an empty namespace. Each accessor calls straight into
 * the Altova.Xml.Node base on every use, so counts, reads and edits reflect the tree as it is at
 * that moment. Attribute text is parsed into SchemaBoolean, and child elements come back wrapped
 * in their typed classes. For each member there are count bounds, indexed get, insert, replace and
 * remove, a cursor walk, and a nested collection and enumerator pair that reads back through this
 * object. Each constructor links those collections to the instance, and AdjustPrefix walks the
 * same members and recurses into the element wrappers.
 */
using System;
namespace ZalteTix
{
    /// <summary>
    /// The eight collection fields are the only state this class adds. Every value comes from the
    /// node handed to the base constructor, so two wrappers built over the same node see the same
    /// attributes and children.
    /// </summary>
    public class PatchApplicationType : Altova.Xml.Node
    {
        /// <summary>
        /// Field initializers run before any constructor body, so all eight collections exist by
        /// the time SetCollectionParents assigns their Parent. If a collection were left without a
        /// parent, its enumerator would hold null, and MoveNext would throw a
        /// NullReferenceException when it reads the parent's count.
        /// </summary>
        public PatchApplicationType.AtomicCollection MyAtomics = new PatchApplicationType.AtomicCollection();
        /// <summary>
        /// Enumerating this yields GenerateRollbackPatch attribute values as SchemaBoolean, read
        /// live from the parent.
        /// </summary>
        public PatchApplicationType.GenerateRollbackPatchCollection MyGenerateRollbackPatchs = new PatchApplicationType.GenerateRollbackPatchCollection();
        /// <summary>
        /// The field and its type keep the lowercase element name "settings" exactly as the lookups
        /// use it; items come out as SettingsType.
        /// </summary>
        public PatchApplicationType.settingsCollection Mysettingss = new PatchApplicationType.settingsCollection();
        public PatchApplicationType.PrePatchCollection MyPrePatchs = new PatchApplicationType.PrePatchCollection();
        /// <summary>
        /// ApplicationRequirements and RollbackRequirements are separate element names but share
        /// the RequirementsType wrapper, so the two collections differ only in which name they
        /// count and fetch.
        /// </summary>
        public PatchApplicationType.ApplicationRequirementsCollection MyApplicationRequirementss = new PatchApplicationType.ApplicationRequirementsCollection();
        public PatchApplicationType.RollbackRequirementsCollection MyRollbackRequirementss = new PatchApplicationType.RollbackRequirementsCollection();
        public PatchApplicationType.PatchNotesCollection MyPatchNotess = new PatchApplicationType.PatchNotesCollection();
        /// <summary>
        /// Steps items come out as ApplicationStepsType; it is the only member whose reported
        /// minimum count is 1 rather than 0.
        /// </summary>
        public PatchApplicationType.StepsCollection MyStepss = new PatchApplicationType.StepsCollection();

        /// <summary>
        /// Every constructor ends with SetCollectionParents. A constructor added later must do the
        /// same, or a foreach over any of the My… fields fails on its first MoveNext.
        /// </summary>
        public PatchApplicationType() : 
                base()
        {
            SetCollectionParents();
        }
        /// <summary>
        /// Passes the document to the base and then wires the collections, the same two steps as
        /// each other overload.
        /// </summary>
        public PatchApplicationType(System.Xml.XmlDocument doc) : 
                base(doc)
        {
            SetCollectionParents();
        }

        /// <summary>
        /// Wraps an existing DOM node, which is how the element getters below build their typed
        /// children.
        /// </summary>
        public PatchApplicationType(System.Xml.XmlNode node) : 
                base(node)
        {
            SetCollectionParents();
        }

        /// <summary>
        /// Accepts another Altova node; the collections still point at this new wrapper, not at the
        /// wrapper passed in.
        /// </summary>
        public PatchApplicationType(Altova.Xml.Node node) : 
                base(node)
        {
            SetCollectionParents();
        }

        /// <summary>
        /// Visits the members in declaration order: the two attributes first, then the six element
        /// kinds. Attributes get InternalAdjustPrefix with false and are not descended into.
        /// Elements get it with true and are then wrapped in their typed class so that class's own
        /// AdjustPrefix handles what lies beneath them. For example, a node holding one settings
        /// and one Steps element makes two InternalAdjustPrefix calls with true, followed by
        /// SettingsType.AdjustPrefix and ApplicationStepsType.AdjustPrefix on those nodes.
        /// </summary>
        public override void AdjustPrefix()
        {
            {
                // The count is re-read on every pass, and the child is fetched by position, so the
                // loop runs once per Atomic attribute present, normally zero or one time.
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "Atomic"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
                    }
                }
            }
            {
                // Same attribute-only step for GenerateRollbackPatch: adjust each occurrence with
                // false and build no wrapper.
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, false);
                    }
                }
            }
            {
                // From here on each block handles an element kind: adjust the element itself with
                // true, then recurse through its typed wrapper.
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "settings"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "settings", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                        // The wrapper is built only to call its AdjustPrefix; it is discarded when
                        // the iteration ends.
                        SettingsType CurrNode = new SettingsType(DOMNode);
                        CurrNode.AdjustPrefix();
                    }
                }
            }
            {
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PrePatch"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PrePatch", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                        // PrePatch children recurse through PrePatchType.
                        PrePatchType CurrNode = new PrePatchType(DOMNode);
                        CurrNode.AdjustPrefix();
                    }
                }
            }
            {
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                        // ApplicationRequirements children are typed as RequirementsType, the same
                        // class the next block uses for RollbackRequirements.
                        RequirementsType CurrNode = new RequirementsType(DOMNode);
                        CurrNode.AdjustPrefix();
                    }
                }
            }
            {
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                        // RollbackRequirements recurses through RequirementsType exactly as
                        // ApplicationRequirements does, only under a different element name.
                        RequirementsType CurrNode = new RequirementsType(DOMNode);
                        CurrNode.AdjustPrefix();
                    }
                }
            }
            {
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PatchNotes"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PatchNotes", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                        // PatchNotes children recurse through PatchNotesType.
                        PatchNotesType CurrNode = new PatchNotesType(DOMNode);
                        CurrNode.AdjustPrefix();
                    }
                }
            }
            {
                for (int i = 0; i < this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "Steps"); ++i)
                {
                    {
                        System.Xml.XmlNode DOMNode = this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "Steps", i);
                        Altova.Xml.Node.InternalAdjustPrefix(DOMNode, true);
                        // The element is named Steps but is wrapped as ApplicationStepsType,
                        // matching the type GetStepsAt returns.
                        ApplicationStepsType CurrNode = new ApplicationStepsType(DOMNode);
                        CurrNode.AdjustPrefix();
                    }
                }
            }
        }

        /// <summary>
        /// The occurrence bounds are constants, offered both as a method and as a property with the
        /// same value: Atomic may appear zero or one time. AddAtomic and InsertAtomicAt do not read
        /// them, so a caller that must keep to one occurrence checks HasAtomic first.
        /// </summary>
        public int GetAtomicMinCount()
        {
            return 0;
        }

        public int AtomicMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetAtomicMaxCount()
        {
            return 1;
        }

        public int AtomicMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The count comes from the DOM on every call, looking up attributes rather than elements
        /// under the name Atomic.
        /// </summary>
        public int GetAtomicCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "Atomic");
        }

        public int AtomicCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "Atomic");
            }
        }

        /// <summary>
        /// Answers presence only. The property getters read index 0, so this is the way to learn
        /// whether there is a value to read.
        /// </summary>
        public Boolean HasAtomic()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Attribute, "", "Atomic");
        }

        /// <summary>
        /// Fetches the attribute at the index, takes its text through GetDomNodeValue, and parses
        /// that into a new SchemaBoolean on each call.
        /// </summary>
        public Altova.Types.SchemaBoolean GetAtomicAt(int index)
        {
            return new Altova.Types.SchemaBoolean(GetDomNodeValue(this.GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", index)));
        }

        /// <summary>
        /// Cursor walk: start with this method, pass the returned node to GetAdvancedAtomicCursor
        /// to step, and read values with GetAtomicValueAtCursor. Because the reader throws when
        /// handed null, a loop tests the cursor for null before each read.
        /// </summary>
        public System.Xml.XmlNode GetStartingAtomicCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "Atomic");
        }

        public System.Xml.XmlNode GetAdvancedAtomicCursor(System.Xml.XmlNode curNode)
        {
            // Steps relative to the node passed in, not to a stored position, so any Atomic node
            // of this element can serve as a starting point.
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", curNode);
        }

        public Altova.Types.SchemaBoolean GetAtomicValueAtCursor(System.Xml.XmlNode curNode)
        {
            // Turns a null cursor into an XmlException with the text "Out of range", instead of
            // the NullReferenceException that curNode.Value would raise.
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            // Reads the node's Value directly, where GetAtomicAt goes through GetDomNodeValue;
            // both results are parsed into SchemaBoolean.
            return new Altova.Types.SchemaBoolean(curNode.Value);
        }

        /// <summary>
        /// Always reads index 0; with at most one occurrence allowed, this is the single value.
        /// </summary>
        public Altova.Types.SchemaBoolean GetAtomic()
        {
            return this.GetAtomicAt(0);
        }

        public Altova.Types.SchemaBoolean Atomic
        {
            get
            {
                return this.GetAtomicAt(0);
            }
        }

        /// <summary>
        /// Removes one Atomic attribute by its position among the Atomic attributes.
        /// </summary>
        public void RemoveAtomicAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", index);
        }

        /// <summary>
        /// Empties the member by deleting index 0 while any remain. Each removal shifts the rest
        /// down, so with two present, the first pass deletes the first, the second pass deletes the
        /// one that moved to index 0, and HasAtomic then ends the loop. With none present, the loop
        /// body never runs.
        /// </summary>
        public void RemoveAtomic()
        {
            while (this.HasAtomic())
                this.RemoveAtomicAt(0);
        }

        /// <summary>
        /// Stores newValue.ToString() as the attribute text; GetAtomicAt later parses that same
        /// text back into SchemaBoolean.
        /// </summary>
        public void AddAtomic(Altova.Types.SchemaBoolean newValue)
        {
            this.AppendDomChild(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", newValue.ToString());
        }

        /// <summary>
        /// Inserts at the given position among existing Atomic attributes, using the same string
        /// form as AddAtomic.
        /// </summary>
        public void InsertAtomicAt(Altova.Types.SchemaBoolean newValue, int index)
        {
            this.InsertDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", index, newValue.ToString());
        }

        /// <summary>
        /// Overwrites the value at the index with the string form of newValue.
        /// </summary>
        public void ReplaceAtomicAt(Altova.Types.SchemaBoolean newValue, int index)
        {
            this.ReplaceDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "Atomic", index, newValue.ToString());
        }

        /// <summary>
        /// GenerateRollbackPatch has the same reported bounds as Atomic: zero or one occurrence,
        /// with no check made by the add methods.
        /// </summary>
        public int GetGenerateRollbackPatchMinCount()
        {
            return 0;
        }

        public int GenerateRollbackPatchMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetGenerateRollbackPatchMaxCount()
        {
            return 1;
        }

        public int GenerateRollbackPatchMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Counts attribute nodes named GenerateRollbackPatch, read live from the DOM.
        /// </summary>
        public int GetGenerateRollbackPatchCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch");
        }

        public int GenerateRollbackPatchCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch");
            }
        }

        public Boolean HasGenerateRollbackPatch()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch");
        }

        /// <summary>
        /// Parses the current attribute text at the index into a fresh SchemaBoolean, the same way
        /// GetAtomicAt does.
        /// </summary>
        public Altova.Types.SchemaBoolean GetGenerateRollbackPatchAt(int index)
        {
            return new Altova.Types.SchemaBoolean(GetDomNodeValue(this.GetDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", index)));
        }

        /// <summary>
        /// First step of the GenerateRollbackPatch cursor walk; advance with
        /// GetAdvancedGenerateRollbackPatchCursor.
        /// </summary>
        public System.Xml.XmlNode GetStartingGenerateRollbackPatchCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch");
        }

        public System.Xml.XmlNode GetAdvancedGenerateRollbackPatchCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", curNode);
        }

        public Altova.Types.SchemaBoolean GetGenerateRollbackPatchValueAtCursor(System.Xml.XmlNode curNode)
        {
            // A null cursor, such as the one reached after stepping past the last match, is
            // reported as "Out of range".
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new Altova.Types.SchemaBoolean(curNode.Value);
        }

        /// <summary>
        /// The method and the property below both return the value at index 0.
        /// </summary>
        public Altova.Types.SchemaBoolean GetGenerateRollbackPatch()
        {
            return this.GetGenerateRollbackPatchAt(0);
        }

        public Altova.Types.SchemaBoolean GenerateRollbackPatch
        {
            get
            {
                return this.GetGenerateRollbackPatchAt(0);
            }
        }

        public void RemoveGenerateRollbackPatchAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", index);
        }

        /// <summary>
        /// Same repeat-at-index-0 loop as RemoveAtomic, which clears every occurrence whatever
        /// their count.
        /// </summary>
        public void RemoveGenerateRollbackPatch()
        {
            while (this.HasGenerateRollbackPatch())
                this.RemoveGenerateRollbackPatchAt(0);
        }

        /// <summary>
        /// The attribute text is newValue.ToString(); the getters parse it back.
        /// </summary>
        public void AddGenerateRollbackPatch(Altova.Types.SchemaBoolean newValue)
        {
            this.AppendDomChild(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", newValue.ToString());
        }

        public void InsertGenerateRollbackPatchAt(Altova.Types.SchemaBoolean newValue, int index)
        {
            this.InsertDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", index, newValue.ToString());
        }

        public void ReplaceGenerateRollbackPatchAt(Altova.Types.SchemaBoolean newValue, int index)
        {
            this.ReplaceDomChildAt(Altova.Xml.Node.NodeType.Attribute, "", "GenerateRollbackPatch", index, newValue.ToString());
        }

        /// <summary>
        /// From here the member is an element, not an attribute. The lowercase name is kept as is
        /// in every method name, for example Getsettings and Hassettings.
        /// </summary>
        public int GetsettingsMinCount()
        {
            return 0;
        }

        public int settingsMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetsettingsMaxCount()
        {
            return 1;
        }

        public int settingsMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Counts child elements named settings; attributes with that name would not be counted.
        /// </summary>
        public int GetsettingsCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "settings");
        }

        public int settingsCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "settings");
            }
        }

        public Boolean Hassettings()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Element, "", "settings");
        }

        /// <summary>
        /// Returns a new SettingsType built from the DOM node at that index on every call, so two
        /// calls give two separate wrapper objects.
        /// </summary>
        public SettingsType GetsettingsAt(int index)
        {
            return new SettingsType(this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "settings", index));
        }

        public System.Xml.XmlNode GetStartingsettingsCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "settings");
        }

        /// <summary>
        /// The advance step for settings elements; it skips other sibling elements and moves to the
        /// next settings element after curNode.
        /// </summary>
        public System.Xml.XmlNode GetAdvancedsettingsCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "settings", curNode);
        }

        /// <summary>
        /// Wraps the cursor node as SettingsType after the same null check the other cursor readers
        /// use.
        /// </summary>
        public SettingsType GetsettingsValueAtCursor(System.Xml.XmlNode curNode)
        {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new SettingsType(curNode);
        }

        /// <summary>
        /// Reads only the first settings element; Hassettings or settingsCount tell whether one
        /// exists.
        /// </summary>
        public SettingsType Getsettings()
        {
            return this.GetsettingsAt(0);
        }

        public SettingsType settings
        {
            get
            {
                return this.GetsettingsAt(0);
            }
        }

        public void RemovesettingsAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "settings", index);
        }

        /// <summary>
        /// Deletes index 0 until Hassettings is false, so every settings child goes, even more than
        /// the reported maximum of one.
        /// </summary>
        public void Removesettings()
        {
            while (this.Hassettings())
                this.RemovesettingsAt(0);
        }

        /// <summary>
        /// Element adders hand the typed node to AppendDomElement, whereas the attribute adders
        /// pass a string.
        /// </summary>
        public void Addsettings(SettingsType newValue)
        {
            this.AppendDomElement("", "settings", newValue);
        }

        /// <summary>
        /// Inserts the typed node at the given position among settings elements via
        /// InsertDomElementAt.
        /// </summary>
        public void InsertsettingsAt(SettingsType newValue, int index)
        {
            this.InsertDomElementAt("", "settings", index, newValue);
        }

        /// <summary>
        /// Replaces the settings element at the index with the typed node passed in.
        /// </summary>
        public void ReplacesettingsAt(SettingsType newValue, int index)
        {
            this.ReplaceDomElementAt("", "settings", index, newValue);
        }

        /// <summary>
        /// PrePatch is an optional element reported as zero or one occurrence.
        /// </summary>
        public int GetPrePatchMinCount()
        {
            return 0;
        }

        public int PrePatchMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetPrePatchMaxCount()
        {
            return 1;
        }

        public int PrePatchMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Live count of PrePatch child elements.
        /// </summary>
        public int GetPrePatchCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PrePatch");
        }

        public int PrePatchCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PrePatch");
            }
        }

        public Boolean HasPrePatch()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Element, "", "PrePatch");
        }

        /// <summary>
        /// Each call wraps the PrePatch element at the index in a new PrePatchType.
        /// </summary>
        public PrePatchType GetPrePatchAt(int index)
        {
            return new PrePatchType(this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PrePatch", index));
        }

        /// <summary>
        /// PrePatch cursor walk: start here, step with GetAdvancedPrePatchCursor, read with
        /// GetPrePatchValueAtCursor.
        /// </summary>
        public System.Xml.XmlNode GetStartingPrePatchCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "PrePatch");
        }

        public System.Xml.XmlNode GetAdvancedPrePatchCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "PrePatch", curNode);
        }

        public PrePatchType GetPrePatchValueAtCursor(System.Xml.XmlNode curNode)
        {
            // Null means the walk has run out; it is reported as an exception, not returned as
            // null.
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new PrePatchType(curNode);
        }

        public PrePatchType GetPrePatch()
        {
            return this.GetPrePatchAt(0);
        }

        public PrePatchType PrePatch
        {
            get
            {
                return this.GetPrePatchAt(0);
            }
        }

        public void RemovePrePatchAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PrePatch", index);
        }

        /// <summary>
        /// Clears every PrePatch element by removing index 0 repeatedly.
        /// </summary>
        public void RemovePrePatch()
        {
            while (this.HasPrePatch())
                this.RemovePrePatchAt(0);
        }

        /// <summary>
        /// Appends the PrePatch after any existing ones; the reported maximum of one is not
        /// consulted.
        /// </summary>
        public void AddPrePatch(PrePatchType newValue)
        {
            this.AppendDomElement("", "PrePatch", newValue);
        }

        public void InsertPrePatchAt(PrePatchType newValue, int index)
        {
            this.InsertDomElementAt("", "PrePatch", index, newValue);
        }

        public void ReplacePrePatchAt(PrePatchType newValue, int index)
        {
            this.ReplaceDomElementAt("", "PrePatch", index, newValue);
        }

        /// <summary>
        /// ApplicationRequirements bounds: zero or one, both as constant methods and as properties.
        /// </summary>
        public int GetApplicationRequirementsMinCount()
        {
            return 0;
        }

        public int ApplicationRequirementsMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetApplicationRequirementsMaxCount()
        {
            return 1;
        }

        public int ApplicationRequirementsMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Counts only children named ApplicationRequirements; RollbackRequirements elements,
        /// though they share the same wrapper type, are counted separately.
        /// </summary>
        public int GetApplicationRequirementsCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements");
        }

        public int ApplicationRequirementsCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements");
            }
        }

        public Boolean HasApplicationRequirements()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements");
        }

        /// <summary>
        /// Wraps the element at the index as RequirementsType, the same type returned for
        /// RollbackRequirements.
        /// </summary>
        public RequirementsType GetApplicationRequirementsAt(int index)
        {
            return new RequirementsType(this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements", index));
        }

        public System.Xml.XmlNode GetStartingApplicationRequirementsCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements");
        }

        public System.Xml.XmlNode GetAdvancedApplicationRequirementsCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements", curNode);
        }

        /// <summary>
        /// Null check first, then a RequirementsType over the cursor node.
        /// </summary>
        public RequirementsType GetApplicationRequirementsValueAtCursor(System.Xml.XmlNode curNode)
        {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new RequirementsType(curNode);
        }

        public RequirementsType GetApplicationRequirements()
        {
            return this.GetApplicationRequirementsAt(0);
        }

        public RequirementsType ApplicationRequirements
        {
            get
            {
                return this.GetApplicationRequirementsAt(0);
            }
        }

        public void RemoveApplicationRequirementsAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "ApplicationRequirements", index);
        }

        /// <summary>
        /// Removes all ApplicationRequirements elements through the index 0 loop and leaves
        /// RollbackRequirements untouched.
        /// </summary>
        public void RemoveApplicationRequirements()
        {
            while (this.HasApplicationRequirements())
                this.RemoveApplicationRequirementsAt(0);
        }

        /// <summary>
        /// Accepts any RequirementsType and appends it under the ApplicationRequirements name, so a
        /// wrapper read from RollbackRequirements can be passed here as well.
        /// </summary>
        public void AddApplicationRequirements(RequirementsType newValue)
        {
            this.AppendDomElement("", "ApplicationRequirements", newValue);
        }

        public void InsertApplicationRequirementsAt(RequirementsType newValue, int index)
        {
            this.InsertDomElementAt("", "ApplicationRequirements", index, newValue);
        }

        public void ReplaceApplicationRequirementsAt(RequirementsType newValue, int index)
        {
            this.ReplaceDomElementAt("", "ApplicationRequirements", index, newValue);
        }

        /// <summary>
        /// RollbackRequirements bounds mirror ApplicationRequirements: zero or one.
        /// </summary>
        public int GetRollbackRequirementsMinCount()
        {
            return 0;
        }

        public int RollbackRequirementsMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetRollbackRequirementsMaxCount()
        {
            return 1;
        }

        public int RollbackRequirementsMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Counts only elements named RollbackRequirements.
        /// </summary>
        public int GetRollbackRequirementsCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements");
        }

        public int RollbackRequirementsCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements");
            }
        }

        public Boolean HasRollbackRequirements()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements");
        }

        /// <summary>
        /// Each call returns a new RequirementsType over the RollbackRequirements element at that
        /// index.
        /// </summary>
        public RequirementsType GetRollbackRequirementsAt(int index)
        {
            return new RequirementsType(this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements", index));
        }

        public System.Xml.XmlNode GetStartingRollbackRequirementsCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements");
        }

        public System.Xml.XmlNode GetAdvancedRollbackRequirementsCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements", curNode);
        }

        /// <summary>
        /// Raises "Out of range" on a null cursor instead of wrapping it.
        /// </summary>
        public RequirementsType GetRollbackRequirementsValueAtCursor(System.Xml.XmlNode curNode)
        {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new RequirementsType(curNode);
        }

        public RequirementsType GetRollbackRequirements()
        {
            return this.GetRollbackRequirementsAt(0);
        }

        public RequirementsType RollbackRequirements
        {
            get
            {
                return this.GetRollbackRequirementsAt(0);
            }
        }

        public void RemoveRollbackRequirementsAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "RollbackRequirements", index);
        }

        /// <summary>
        /// Clears every RollbackRequirements element by deleting index 0 until none are left.
        /// </summary>
        public void RemoveRollbackRequirements()
        {
            while (this.HasRollbackRequirements())
                this.RemoveRollbackRequirementsAt(0);
        }

        /// <summary>
        /// Appends under the RollbackRequirements name; the element name, not the wrapper type,
        /// decides which member it counts toward.
        /// </summary>
        public void AddRollbackRequirements(RequirementsType newValue)
        {
            this.AppendDomElement("", "RollbackRequirements", newValue);
        }

        public void InsertRollbackRequirementsAt(RequirementsType newValue, int index)
        {
            this.InsertDomElementAt("", "RollbackRequirements", index, newValue);
        }

        public void ReplaceRollbackRequirementsAt(RequirementsType newValue, int index)
        {
            this.ReplaceDomElementAt("", "RollbackRequirements", index, newValue);
        }

        /// <summary>
        /// PatchNotes is optional, reported as zero or one occurrence.
        /// </summary>
        public int GetPatchNotesMinCount()
        {
            return 0;
        }

        public int PatchNotesMinCount
        {
            get
            {
                return 0;
            }
        }

        public int GetPatchNotesMaxCount()
        {
            return 1;
        }

        public int PatchNotesMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Live count of PatchNotes children.
        /// </summary>
        public int GetPatchNotesCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PatchNotes");
        }

        public int PatchNotesCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "PatchNotes");
            }
        }

        public Boolean HasPatchNotes()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Element, "", "PatchNotes");
        }

        /// <summary>
        /// Wraps the PatchNotes element at the index in a new PatchNotesType.
        /// </summary>
        public PatchNotesType GetPatchNotesAt(int index)
        {
            return new PatchNotesType(this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PatchNotes", index));
        }

        public System.Xml.XmlNode GetStartingPatchNotesCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "PatchNotes");
        }

        public System.Xml.XmlNode GetAdvancedPatchNotesCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "PatchNotes", curNode);
        }

        /// <summary>
        /// Same null guard as the other cursor readers, then a PatchNotesType over the node.
        /// </summary>
        public PatchNotesType GetPatchNotesValueAtCursor(System.Xml.XmlNode curNode)
        {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new PatchNotesType(curNode);
        }

        public PatchNotesType GetPatchNotes()
        {
            return this.GetPatchNotesAt(0);
        }

        public PatchNotesType PatchNotes
        {
            get
            {
                return this.GetPatchNotesAt(0);
            }
        }

        public void RemovePatchNotesAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "PatchNotes", index);
        }

        /// <summary>
        /// Removes index 0 until HasPatchNotes is false, which clears the member.
        /// </summary>
        public void RemovePatchNotes()
        {
            while (this.HasPatchNotes())
                this.RemovePatchNotesAt(0);
        }

        /// <summary>
        /// Appends the PatchNotes element without checking PatchNotesCount.
        /// </summary>
        public void AddPatchNotes(PatchNotesType newValue)
        {
            this.AppendDomElement("", "PatchNotes", newValue);
        }

        public void InsertPatchNotesAt(PatchNotesType newValue, int index)
        {
            this.InsertDomElementAt("", "PatchNotes", index, newValue);
        }

        public void ReplacePatchNotesAt(PatchNotesType newValue, int index)
        {
            this.ReplaceDomElementAt("", "PatchNotes", index, newValue);
        }

        /// <summary>
        /// Steps is the only member with a reported minimum of 1. Together with its maximum of 1,
        /// exactly one Steps element is the stated expectation, yet RemoveSteps and the add methods
        /// below still allow any count.
        /// </summary>
        public int GetStepsMinCount()
        {
            return 1;
        }

        public int StepsMinCount
        {
            get
            {
                return 1;
            }
        }

        public int GetStepsMaxCount()
        {
            return 1;
        }

        public int StepsMaxCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Counts Steps children live from the DOM.
        /// </summary>
        public int GetStepsCount()
        {
            return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "Steps");
        }

        public int StepsCount
        {
            get
            {
                return this.DomChildCount(Altova.Xml.Node.NodeType.Element, "", "Steps");
            }
        }

        public Boolean HasSteps()
        {
            return this.HasDomChild(Altova.Xml.Node.NodeType.Element, "", "Steps");
        }

        /// <summary>
        /// Steps elements come back as ApplicationStepsType, the same type AdjustPrefix recurses
        /// through.
        /// </summary>
        public ApplicationStepsType GetStepsAt(int index)
        {
            return new ApplicationStepsType(this.GetDomChildAt(Altova.Xml.Node.NodeType.Element, "", "Steps", index));
        }

        public System.Xml.XmlNode GetStartingStepsCursor()
        {
            return this.GetDomFirstChild(Altova.Xml.Node.NodeType.Element, "", "Steps");
        }

        public System.Xml.XmlNode GetAdvancedStepsCursor(System.Xml.XmlNode curNode)
        {
            return this.GetDomNextChild(Altova.Xml.Node.NodeType.Element, "", "Steps", curNode);
        }

        /// <summary>
        /// A null cursor is reported as "Out of range" before any wrapper is built.
        /// </summary>
        public ApplicationStepsType GetStepsValueAtCursor(System.Xml.XmlNode curNode)
        {
            if (curNode == null)
                throw new Altova.Xml.XmlException("Out of range");
            return new ApplicationStepsType(curNode);
        }

        /// <summary>
        /// Returns the first Steps element, which is also the only one the bounds allow.
        /// </summary>
        public ApplicationStepsType GetSteps()
        {
            return this.GetStepsAt(0);
        }

        public ApplicationStepsType Steps
        {
            get
            {
                return this.GetStepsAt(0);
            }
        }

        public void RemoveStepsAt(int index)
        {
            this.RemoveDomChildAt(Altova.Xml.Node.NodeType.Element, "", "Steps", index);
        }

        /// <summary>
        /// Clears every Steps element, leaving zero, below the reported minimum of one, until
        /// AddSteps is called again.
        /// </summary>
        public void RemoveSteps()
        {
            while (this.HasSteps())
                this.RemoveStepsAt(0);
        }

        /// <summary>
        /// Appends the Steps element after any that already exist.
        /// </summary>
        public void AddSteps(ApplicationStepsType newValue)
        {
            this.AppendDomElement("", "Steps", newValue);
        }

        public void InsertStepsAt(ApplicationStepsType newValue, int index)
        {
            this.InsertDomElementAt("", "Steps", index, newValue);
        }

        public void ReplaceStepsAt(ApplicationStepsType newValue, int index)
        {
            this.ReplaceDomElementAt("", "Steps", index, newValue);
        }

        /// <summary>
        /// Points all eight collections at this instance. It must run in every constructor, because
        /// each enumerator copies this parent reference and reads counts and items through it.
        /// </summary>
        private void SetCollectionParents()
        {
            MyAtomics.Parent = this;
            MyGenerateRollbackPatchs.Parent = this;
            Mysettingss.Parent = this;
            MyPrePatchs.Parent = this;
            MyApplicationRequirementss.Parent = this;
            MyRollbackRequirementss.Parent = this;
            MyPatchNotess.Parent = this;
            MyStepss.Parent = this;
        }

        /// <summary>
        /// A view, not a container: it stores only the parent reference and creates a fresh
        /// enumerator for each foreach, so items are read from the parent's DOM while the
        /// enumeration runs.
        /// </summary>
        public class AtomicCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            /// <summary>
            /// Set-only; SetCollectionParents is the code here that assigns it.
            /// </summary>
            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            /// <summary>
            /// The typed GetEnumerator lets foreach bind to AtomicEnumerator and receive
            /// SchemaBoolean from Current without a cast.
            /// </summary>
            public AtomicEnumerator GetEnumerator()
            {
                return new AtomicEnumerator(parent);
            }

            /// <summary>
            /// Explicit interface member for non-generic IEnumerable callers; it returns the same
            /// typed enumerator.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Walks Atomic values by index through the parent's GetAtomicCount-style count and
        /// GetAtomicAt, keeping only the position.
        /// </summary>
        public class AtomicEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public AtomicEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                // Starts before the first item, so the first MoveNext lands on index 0.
                nIndex = -1;
            }

            public void Reset()
            {
                // Back to -1, the same state a new enumerator has.
                nIndex = -1;
            }

            /// <summary>
            /// Increments, then compares with the parent's live count. With one Atomic present, the
            /// first call gives 0 &lt; 1, true, and the second gives 1 &lt; 1, false. An attribute
            /// added or removed during the loop changes where it stops.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.AtomicCount);
            }

            /// <summary>
            /// Re-reads the parent at the current index on every access, and is meaningful only
            /// after MoveNext has returned true.
            /// </summary>
            public Altova.Types.SchemaBoolean Current
            {
                get
                {
                    return (parent.GetAtomicAt(nIndex));
                }
            }

            /// <summary>
            /// Returns the typed Current as object for IEnumerator callers.
            /// </summary>
            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// Same live view as AtomicCollection, for GenerateRollbackPatch attribute values.
        /// </summary>
        public class GenerateRollbackPatchCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            /// <summary>
            /// Each call gives an independent enumerator starting before the first item.
            /// </summary>
            public GenerateRollbackPatchEnumerator GetEnumerator()
            {
                return new GenerateRollbackPatchEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Index-based walk over GenerateRollbackPatch values, bounded by the parent's count at
        /// each step.
        /// </summary>
        public class GenerateRollbackPatchEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public GenerateRollbackPatchEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// The count is read again on each call, so the stopping point follows the current DOM.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.GenerateRollbackPatchCount);
            }

            /// <summary>
            /// Parses the value at the current index from the parent on each access.
            /// </summary>
            public Altova.Types.SchemaBoolean Current
            {
                get
                {
                    return (parent.GetGenerateRollbackPatchAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// Live view over settings elements; it holds nothing but the parent.
        /// </summary>
        public class settingsCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            public settingsEnumerator GetEnumerator()
            {
                return new settingsEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Walks settings elements by position, building a new SettingsType on each Current access.
        /// </summary>
        public class settingsEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public settingsEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// Moves to the next index and reports whether it is below the parent's current
            /// settingsCount.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.settingsCount);
            }

            /// <summary>
            /// Delegates to GetsettingsAt, so two reads of Current at the same position give two
            /// wrapper objects.
            /// </summary>
            public SettingsType Current
            {
                get
                {
                    return (parent.GetsettingsAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// Enumerable view over PrePatch elements, bound to its parent by SetCollectionParents.
        /// </summary>
        public class PrePatchCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            public PrePatchEnumerator GetEnumerator()
            {
                return new PrePatchEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Index walk over PrePatch children that starts at -1 and reads through the parent.
        /// </summary>
        public class PrePatchEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public PrePatchEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// Returns false once the index reaches the parent's PrePatchCount; with none present,
            /// the first call already returns false.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.PrePatchCount);
            }

            /// <summary>
            /// Wraps the PrePatch element at the current index through GetPrePatchAt.
            /// </summary>
            public PrePatchType Current
            {
                get
                {
                    return (parent.GetPrePatchAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// View over ApplicationRequirements elements; RollbackRequirements has its own collection
        /// even though both yield RequirementsType.
        /// </summary>
        public class ApplicationRequirementsCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            public ApplicationRequirementsEnumerator GetEnumerator()
            {
                return new ApplicationRequirementsEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Position-based walk over ApplicationRequirements children.
        /// </summary>
        public class ApplicationRequirementsEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public ApplicationRequirementsEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// Compares with ApplicationRequirementsCount, so only elements under that name are
            /// visited.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.ApplicationRequirementsCount);
            }

            /// <summary>
            /// Reads the current item through GetApplicationRequirementsAt.
            /// </summary>
            public RequirementsType Current
            {
                get
                {
                    return (parent.GetApplicationRequirementsAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// View over RollbackRequirements elements, yielding RequirementsType like the collection
        /// above.
        /// </summary>
        public class RollbackRequirementsCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            public RollbackRequirementsEnumerator GetEnumerator()
            {
                return new RollbackRequirementsEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Walks RollbackRequirements children by index through the parent.
        /// </summary>
        public class RollbackRequirementsEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public RollbackRequirementsEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// Bounded by RollbackRequirementsCount, re-read on every step.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.RollbackRequirementsCount);
            }

            /// <summary>
            /// Builds the current RequirementsType through GetRollbackRequirementsAt.
            /// </summary>
            public RequirementsType Current
            {
                get
                {
                    return (parent.GetRollbackRequirementsAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// View over PatchNotes elements, holding only the parent reference.
        /// </summary>
        public class PatchNotesCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            public PatchNotesEnumerator GetEnumerator()
            {
                return new PatchNotesEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Index walk over PatchNotes children, started before the first item.
        /// </summary>
        public class PatchNotesEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public PatchNotesEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// Ends when the index is no longer below the parent's PatchNotesCount.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.PatchNotesCount);
            }

            /// <summary>
            /// Returns a new PatchNotesType for the current position on each access.
            /// </summary>
            public PatchNotesType Current
            {
                get
                {
                    return (parent.GetPatchNotesAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }

        /// <summary>
        /// View over Steps elements; items come out as ApplicationStepsType.
        /// </summary>
        public class StepsCollection : System.Collections.IEnumerable
        {
            PatchApplicationType parent;

            public PatchApplicationType Parent
            {
                set
                {
                    this.parent = value;
                }
            }

            public StepsEnumerator GetEnumerator()
            {
                return new StepsEnumerator(parent);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Index walk over Steps children through the parent's count and getter.
        /// </summary>
        public class StepsEnumerator : System.Collections.IEnumerator
        {
            int nIndex;
            PatchApplicationType parent;
            public StepsEnumerator(PatchApplicationType par)
            {
                this.parent = par;
                nIndex = -1;
            }

            public void Reset()
            {
                nIndex = -1;
            }

            /// <summary>
            /// With the expected single Steps element, the first call returns true and the second
            /// returns false.
            /// </summary>
            public bool MoveNext()
            {
                nIndex++;
                return (nIndex < parent.StepsCount);
            }

            /// <summary>
            /// Wraps the Steps element at the current index through GetStepsAt.
            /// </summary>
            public ApplicationStepsType Current
            {
                get
                {
                    return (parent.GetStepsAt(nIndex));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }
        }
    }
}
