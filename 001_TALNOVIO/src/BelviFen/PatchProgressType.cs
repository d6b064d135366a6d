/*
 * Gives typed access to a PatchProgress XML element by wrapping a DOM node through the
 * Altova.Xml.Node base class. The element carries three attributes (Version, ManifestPath,
 * PatchName) and three child elements (Starting, ExecutingSteps, Finishing). Each of the six has
 * the same set of members: count, index read, cursor walk, add, insert, replace and remove. Each
 * member calls base-class DOM helpers with a node type, an empty namespace string and the local
 * name. Six nested collection and enumerator pairs let callers use foreach over each name; every
 * constructor must call SetCollectionParents first so those collections have a node to read.
 * ExecutingSteps items come back as ExecutingStepsType wrappers and all others as SchemaString
 * values.
 */
namespace BelviFen{using System;
using System.Collections;
using System.Xml;
using Altova.Xml;
using Altova.Types;

/// <summary>PatchProgressType implements the PatchProgress element</summary>
public class PatchProgressType : Altova.Xml.Node
{
    //  Child collections*********************************************//
    public VersionCollection MyVersions = new VersionCollection();
    /// <summary>
    /// Holds no items of its own: enumeration goes back to the parent node each time, so results
    /// always match the current DOM rather than a snapshot taken when the collection was built.
    /// </summary>
    public class VersionCollection : System.Collections.IEnumerable
    {
        /// <summary>
        /// Set only through the Parent setter, which every PatchProgressType constructor reaches
        /// through SetCollectionParents; an enumerator built before that would carry a null parent.
        /// </summary>
        private PatchProgressType parent;
        public PatchProgressType Parent { set { parent = value; } }
        /// <summary>
        /// Returns a new enumerator on each call, so two foreach loops over the same collection
        /// keep separate positions.
        /// </summary>
        public VersionEnumerator GetEnumerator() { return new VersionEnumerator(parent); }
        /// <summary>
        /// The explicit non-generic form forwards to the typed method, so foreach still picks up
        /// the SchemaString-typed Current.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class VersionEnumerator : System.Collections.IEnumerator
    {
        /// <summary>
        /// Starts at -1 so the first MoveNext lands on index 0, as the IEnumerator contract
        /// expects.
        /// </summary>
        private int nIndex;
        private PatchProgressType parent;
        public VersionEnumerator(PatchProgressType par) { parent = par; nIndex = -1; }
        public void Reset() { nIndex = -1; }
        /// <summary>
        /// The count is re-read on every step, so items added or removed during the loop change
        /// where it stops. With one Version attribute, the first call moves to 0 and 0 &lt; 1
        /// returns true; the second moves to 1 and returns false.
        /// </summary>
        public bool MoveNext() { nIndex++; return nIndex < parent.VersionCount; }
        /// <summary>
        /// Builds a new SchemaString from the attribute value on every read instead of caching the
        /// value from MoveNext.
        /// </summary>
        public SchemaString Current { get { return (parent.GetVersionAt(nIndex)); } }
        object System.Collections.IEnumerator.Current { get { return (Current); } }
    }
    public ManifestPathCollection MyManifestPaths = new ManifestPathCollection();
    /// <summary>
    /// Works like VersionCollection but reads ManifestPath attributes.
    /// </summary>
    public class ManifestPathCollection : System.Collections.IEnumerable
    {
        private PatchProgressType parent;
        public PatchProgressType Parent { set { parent = value; } }
        public ManifestPathEnumerator GetEnumerator() { return new ManifestPathEnumerator(parent); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class ManifestPathEnumerator : System.Collections.IEnumerator
    {
        private int nIndex;
        private PatchProgressType parent;
        public ManifestPathEnumerator(PatchProgressType par) { parent = par; nIndex = -1; }
        public void Reset() { nIndex = -1; }
        /// <summary>
        /// Stops once the index reaches the live ManifestPath attribute count.
        /// </summary>
        public bool MoveNext() { nIndex++; return nIndex < parent.ManifestPathCount; }
        public SchemaString Current { get { return (parent.GetManifestPathAt(nIndex)); } }
        object System.Collections.IEnumerator.Current { get { return (Current); } }
    }
    public PatchNameCollection MyPatchNames = new PatchNameCollection();
    /// <summary>
    /// Works like VersionCollection but reads PatchName attributes.
    /// </summary>
    public class PatchNameCollection : System.Collections.IEnumerable
    {
        private PatchProgressType parent;
        public PatchProgressType Parent { set { parent = value; } }
        public PatchNameEnumerator GetEnumerator() { return new PatchNameEnumerator(parent); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class PatchNameEnumerator : System.Collections.IEnumerator
    {
        private int nIndex;
        private PatchProgressType parent;
        public PatchNameEnumerator(PatchProgressType par) { parent = par; nIndex = -1; }
        public void Reset() { nIndex = -1; }
        public bool MoveNext() { nIndex++; return nIndex < parent.PatchNameCount; }
        public SchemaString Current { get { return (parent.GetPatchNameAt(nIndex)); } }
        object System.Collections.IEnumerator.Current { get { return (Current); } }
    }
    public StartingCollection MyStartings = new StartingCollection();
    /// <summary>
    /// Works like VersionCollection but walks Starting child elements rather than attributes.
    /// </summary>
    public class StartingCollection : System.Collections.IEnumerable
    {
        private PatchProgressType parent;
        public PatchProgressType Parent { set { parent = value; } }
        public StartingEnumerator GetEnumerator() { return new StartingEnumerator(parent); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class StartingEnumerator : System.Collections.IEnumerator
    {
        private int nIndex;
        private PatchProgressType parent;
        public StartingEnumerator(PatchProgressType par) { parent = par; nIndex = -1; }
        public void Reset() { nIndex = -1; }
        public bool MoveNext() { nIndex++; return nIndex < parent.StartingCount; }
        public SchemaString Current { get { return (parent.GetStartingAt(nIndex)); } }
        object System.Collections.IEnumerator.Current { get { return (Current); } }
    }
    public ExecutingStepsCollection MyExecutingStepss = new ExecutingStepsCollection();
    /// <summary>
    /// Works like the others, but its enumerator yields ExecutingStepsType wrappers instead of
    /// strings.
    /// </summary>
    public class ExecutingStepsCollection : System.Collections.IEnumerable
    {
        private PatchProgressType parent;
        public PatchProgressType Parent { set { parent = value; } }
        public ExecutingStepsEnumerator GetEnumerator() { return new ExecutingStepsEnumerator(parent); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class ExecutingStepsEnumerator : System.Collections.IEnumerator
    {
        private int nIndex;
        private PatchProgressType parent;
        public ExecutingStepsEnumerator(PatchProgressType par) { parent = par; nIndex = -1; }
        public void Reset() { nIndex = -1; }
        public bool MoveNext() { nIndex++; return nIndex < parent.ExecutingStepsCount; }
        /// <summary>
        /// Wraps the child element found at nIndex in a new ExecutingStepsType, so callers can
        /// reach its own content through that type.
        /// </summary>
        public ExecutingStepsType Current { get { return (parent.GetExecutingStepsAt(nIndex)); } }
        object System.Collections.IEnumerator.Current { get { return (Current); } }
    }
    public FinishingCollection MyFinishings = new FinishingCollection();
    /// <summary>
    /// Works like VersionCollection but walks Finishing child elements as SchemaString text.
    /// </summary>
    public class FinishingCollection : System.Collections.IEnumerable
    {
        private PatchProgressType parent;
        public PatchProgressType Parent { set { parent = value; } }
        public FinishingEnumerator GetEnumerator() { return new FinishingEnumerator(parent); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class FinishingEnumerator : System.Collections.IEnumerator
    {
        private int nIndex;
        private PatchProgressType parent;
        public FinishingEnumerator(PatchProgressType par) { parent = par; nIndex = -1; }
        public void Reset() { nIndex = -1; }
        public bool MoveNext() { nIndex++; return nIndex < parent.FinishingCount; }
        public SchemaString Current { get { return (parent.GetFinishingAt(nIndex)); } }
        object System.Collections.IEnumerator.Current { get { return (Current); } }
    }
    /// <summary>
    /// Every constructor finishes by linking the six collections to this instance, whichever way
    /// the base node was created.
    /// </summary>
    public PatchProgressType() : base() {SetCollectionParents();}
    public PatchProgressType(XmlDocument doc) : base(doc) {SetCollectionParents();}
    public PatchProgressType(XmlNode node) : base(node) {SetCollectionParents();}
    public PatchProgressType(Altova.Xml.Node node) : base(node) {SetCollectionParents();}
    /// <summary>
    /// Passes each attribute and child element under the six names to InternalAdjustPrefix.
    /// Attributes are passed false and elements true.
    /// </summary>
    public  override void AdjustPrefix()
    {
        // Re-reads the count on each pass; the loop body only adjusts the node and does not add or
        // remove any, so the count stays stable.
        for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "Version"); ++i)
        {
            XmlNode DOMAnyAttribute = GetDomChildAt(NodeType.Attribute, "", "Version", i);
            InternalAdjustPrefix(DOMAnyAttribute, false);
        }
        for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "ManifestPath"); ++i)
        {
            XmlNode DOMAnyAttribute = GetDomChildAt(NodeType.Attribute, "", "ManifestPath", i);
            InternalAdjustPrefix(DOMAnyAttribute, false);
        }
        for (int i = 0; i < DomChildCount(NodeType.Attribute, "", "PatchName"); ++i)
        {
            XmlNode DOMAnyAttribute = GetDomChildAt(NodeType.Attribute, "", "PatchName", i);
            InternalAdjustPrefix(DOMAnyAttribute, false);
        }
        // Starting and Finishing hold text only, so the single InternalAdjustPrefix call is all
        // each of them gets.
        for (int i = 0; i < DomChildCount(NodeType.Element, "", "Starting"); ++i)
        {
            XmlNode DOMAnyElement = GetDomChildAt(NodeType.Element, "", "Starting", i);
            InternalAdjustPrefix(DOMAnyElement, true);
        }
        for (int i = 0; i < DomChildCount(NodeType.Element, "", "ExecutingSteps"); ++i)
        {
            XmlNode DOMAnyElement = GetDomChildAt(NodeType.Element, "", "ExecutingSteps", i);
            InternalAdjustPrefix(DOMAnyElement, true);
            // ExecutingSteps has its own structure, so each child is also wrapped and its
            // AdjustPrefix is called to reach the nodes below it.
            ExecutingStepsType tmpExecutingSteps = new ExecutingStepsType(DOMAnyElement);
            tmpExecutingSteps.AdjustPrefix();
        }
        for (int i = 0; i < DomChildCount(NodeType.Element, "", "Finishing"); ++i)
        {
            XmlNode DOMAnyElement = GetDomChildAt(NodeType.Element, "", "Finishing", i);
            InternalAdjustPrefix(DOMAnyElement, true);
        }
    }
    // Methods for attribute Version
    public int GetVersionMinCount() { return 1; }
    /// <summary>
    /// Min and max counts are fixed constants of 1; the add and insert methods below do not check
    /// them against the live count.
    /// </summary>
    public int VersionMinCount { get { return 1; } }
    public int GetVersionMaxCount() { return 1; }
    public int VersionMaxCount { get { return 1; } }
    /// <summary>
    /// Counts matching attributes on the node each time it is called; nothing is cached.
    /// </summary>
    public int GetVersionCount() { return DomChildCount(NodeType.Attribute, "", "Version"); }
    public int VersionCount { get { return DomChildCount(NodeType.Attribute, "", "Version"); } }
    /// <summary>
    /// Gives callers a way to test for presence before Version or GetVersionAt(0), which read index
    /// 0 directly.
    /// </summary>
    public bool HasVersion() { return HasDomChild(NodeType.Attribute, "", "Version"); }
    public SchemaString GetVersionAt(int index)
    {
        // Finds the attribute at the index and wraps its value read through GetDomNodeValue.
        return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "Version", index)));
    }
    /// <summary>
    /// Starts a cursor walk. Pass the result to GetAdvancedVersionCursor to step, and stop when the
    /// cursor is null.
    /// </summary>
    public XmlNode GetStartingVersionCursor()
    {
        return GetDomFirstChild(NodeType.Attribute, "", "Version");
    }
    public XmlNode GetAdvancedVersionCursor(XmlNode curNode)
    {
        return GetDomNextChild(NodeType.Attribute, "", "Version", curNode);
    }
    /// <summary>
    /// Throws "Out of range" on a null cursor, which is what the advance call gives at the end.
    /// Attributes read the XmlNode.Value of the node.
    /// </summary>
    public SchemaString GetVersionValueAtCursor(XmlNode curNode)
    {
        if (curNode == null)
            throw new Altova.Xml.XmlException("Out of range");
        return new SchemaString(curNode.Value);
    }
    /// <summary>
    /// Reads index 0 only, matching the max count of 1.
    /// </summary>
    public SchemaString GetVersion()
    {
        return GetVersionAt(0);
    }
    public SchemaString Version { get { return GetVersionAt(0); } }
    public void RemoveVersionAt(int index)
    {
        RemoveDomChildAt(NodeType.Attribute, "", "Version", index);
    }
    public void RemoveVersion()
    {
        // Always removes index 0, because each removal shifts the remaining matches down. The loop
        // ends when HasVersion reports none left.
        while (HasVersion())
            RemoveVersionAt(0);
    }
    public void AddVersion(SchemaString newValue)
    {
        // Stores the SchemaString as its ToString text, so the value is kept as plain attribute
        // text.
        AppendDomChild(NodeType.Attribute, "", "Version", newValue.ToString());
    }
    public void InsertVersionAt(SchemaString newValue, int index)
    {
        // Same text conversion as AddVersion, but placed at the given position among Version
        // attributes.
        InsertDomChildAt(NodeType.Attribute, "", "Version", index, newValue.ToString());
    }
    public void ReplaceVersionAt(SchemaString newValue, int index)
    {
        // Overwrites the value at the index with the text form of newValue.
        ReplaceDomChildAt(NodeType.Attribute, "", "Version", index, newValue.ToString());
    }

    // Methods for attribute ManifestPath
    public int GetManifestPathMinCount() { return 1; }
    public int ManifestPathMinCount { get { return 1; } }
    public int GetManifestPathMaxCount() { return 1; }
    public int ManifestPathMaxCount { get { return 1; } }
    /// <summary>
    /// ManifestPath members repeat the Version pattern, keyed on the ManifestPath attribute name.
    /// </summary>
    public int GetManifestPathCount() { return DomChildCount(NodeType.Attribute, "", "ManifestPath"); }
    public int ManifestPathCount { get { return DomChildCount(NodeType.Attribute, "", "ManifestPath"); } }
    public bool HasManifestPath() { return HasDomChild(NodeType.Attribute, "", "ManifestPath"); }
    public SchemaString GetManifestPathAt(int index)
    {
        return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ManifestPath", index)));
    }
    public XmlNode GetStartingManifestPathCursor()
    {
        return GetDomFirstChild(NodeType.Attribute, "", "ManifestPath");
    }
    public XmlNode GetAdvancedManifestPathCursor(XmlNode curNode)
    {
        return GetDomNextChild(NodeType.Attribute, "", "ManifestPath", curNode);
    }
    /// <summary>
    /// A null cursor throws "Out of range"; otherwise the attribute Value is wrapped.
    /// </summary>
    public SchemaString GetManifestPathValueAtCursor(XmlNode curNode)
    {
        if (curNode == null)
            throw new Altova.Xml.XmlException("Out of range");
        return new SchemaString(curNode.Value);
    }
    public SchemaString GetManifestPath()
    {
        return GetManifestPathAt(0);
    }
    public SchemaString ManifestPath { get { return GetManifestPathAt(0); } }
    public void RemoveManifestPathAt(int index)
    {
        RemoveDomChildAt(NodeType.Attribute, "", "ManifestPath", index);
    }
    public void RemoveManifestPath()
    {
        // Removes index 0 until none remain, for the same index-shift reason as RemoveVersion.
        while (HasManifestPath())
            RemoveManifestPathAt(0);
    }
    public void AddManifestPath(SchemaString newValue)
    {
        AppendDomChild(NodeType.Attribute, "", "ManifestPath", newValue.ToString());
    }
    public void InsertManifestPathAt(SchemaString newValue, int index)
    {
        InsertDomChildAt(NodeType.Attribute, "", "ManifestPath", index, newValue.ToString());
    }
    public void ReplaceManifestPathAt(SchemaString newValue, int index)
    {
        ReplaceDomChildAt(NodeType.Attribute, "", "ManifestPath", index, newValue.ToString());
    }

    // Methods for attribute PatchName
    public int GetPatchNameMinCount() { return 1; }
    public int PatchNameMinCount { get { return 1; } }
    public int GetPatchNameMaxCount() { return 1; }
    public int PatchNameMaxCount { get { return 1; } }
    /// <summary>
    /// PatchName members repeat the Version pattern, keyed on the PatchName attribute name.
    /// </summary>
    public int GetPatchNameCount() { return DomChildCount(NodeType.Attribute, "", "PatchName"); }
    public int PatchNameCount { get { return DomChildCount(NodeType.Attribute, "", "PatchName"); } }
    public bool HasPatchName() { return HasDomChild(NodeType.Attribute, "", "PatchName"); }
    public SchemaString GetPatchNameAt(int index)
    {
        return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "PatchName", index)));
    }
    public XmlNode GetStartingPatchNameCursor()
    {
        return GetDomFirstChild(NodeType.Attribute, "", "PatchName");
    }
    public XmlNode GetAdvancedPatchNameCursor(XmlNode curNode)
    {
        return GetDomNextChild(NodeType.Attribute, "", "PatchName", curNode);
    }
    /// <summary>
    /// Guards against reading past the end of a cursor walk by throwing on null.
    /// </summary>
    public SchemaString GetPatchNameValueAtCursor(XmlNode curNode)
    {
        if (curNode == null)
            throw new Altova.Xml.XmlException("Out of range");
        return new SchemaString(curNode.Value);
    }
    public SchemaString GetPatchName()
    {
        return GetPatchNameAt(0);
    }
    public SchemaString PatchName { get { return GetPatchNameAt(0); } }
    public void RemovePatchNameAt(int index)
    {
        RemoveDomChildAt(NodeType.Attribute, "", "PatchName", index);
    }
    public void RemovePatchName()
    {
        // Empties every PatchName attribute; on a node with none it returns at once.
        while (HasPatchName())
            RemovePatchNameAt(0);
    }
    public void AddPatchName(SchemaString newValue)
    {
        AppendDomChild(NodeType.Attribute, "", "PatchName", newValue.ToString());
    }
    public void InsertPatchNameAt(SchemaString newValue, int index)
    {
        InsertDomChildAt(NodeType.Attribute, "", "PatchName", index, newValue.ToString());
    }
    public void ReplacePatchNameAt(SchemaString newValue, int index)
    {
        ReplaceDomChildAt(NodeType.Attribute, "", "PatchName", index, newValue.ToString());
    }

    // Methods for element Starting
    public int GetStartingMinCount() { return 1; }
    public int StartingMinCount { get { return 1; } }
    public int GetStartingMaxCount() { return 1; }
    public int StartingMaxCount { get { return 1; } }
    /// <summary>
    /// Starting is a child element, so the count and lookups below pass NodeType.Element instead of
    /// Attribute.
    /// </summary>
    public int GetStartingCount() { return DomChildCount(NodeType.Element, "", "Starting"); }
    public int StartingCount { get { return DomChildCount(NodeType.Element, "", "Starting"); } }
    public bool HasStarting() { return HasDomChild(NodeType.Element, "", "Starting"); }
    public SchemaString GetStartingAt(int index)
    {
        // Reads the element's text through the same GetDomNodeValue helper the attribute getters
        // use.
        return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Element, "", "Starting", index)));
    }
    public XmlNode GetStartingStartingCursor()
    {
        return GetDomFirstChild(NodeType.Element, "", "Starting");
    }
    public XmlNode GetAdvancedStartingCursor(XmlNode curNode)
    {
        return GetDomNextChild(NodeType.Element, "", "Starting", curNode);
    }
    public SchemaString GetStartingValueAtCursor(XmlNode curNode)
    {
        if (curNode == null)
            throw new Altova.Xml.XmlException("Out of range");
        // Uses InnerText here rather than Value, because System.Xml gives null for the Value of an
        // element node.
        return new SchemaString(curNode.InnerText);
    }
    public SchemaString GetStarting()
    {
        return GetStartingAt(0);
    }
    public SchemaString Starting { get { return GetStartingAt(0); } }
    public void RemoveStartingAt(int index)
    {
        RemoveDomChildAt(NodeType.Element, "", "Starting", index);
    }
    public void RemoveStarting()
    {
        // Each call removes the first Starting element until HasStarting is false.
        while (HasStarting())
            RemoveStartingAt(0);
    }
    public void AddStarting(SchemaString newValue)
    {
        // Appends a Starting element whose content is the text form of newValue.
        AppendDomChild(NodeType.Element, "", "Starting", newValue.ToString());
    }
    public void InsertStartingAt(SchemaString newValue, int index)
    {
        InsertDomChildAt(NodeType.Element, "", "Starting", index, newValue.ToString());
    }
    public void ReplaceStartingAt(SchemaString newValue, int index)
    {
        ReplaceDomChildAt(NodeType.Element, "", "Starting", index, newValue.ToString());
    }

    // Methods for element ExecutingSteps
    public int GetExecutingStepsMinCount() { return 1; }
    public int ExecutingStepsMinCount { get { return 1; } }
    public int GetExecutingStepsMaxCount() { return 1; }
    public int ExecutingStepsMaxCount { get { return 1; } }
    public int GetExecutingStepsCount() { return DomChildCount(NodeType.Element, "", "ExecutingSteps"); }
    public int ExecutingStepsCount { get { return DomChildCount(NodeType.Element, "", "ExecutingSteps"); } }
    public bool HasExecutingSteps() { return HasDomChild(NodeType.Element, "", "ExecutingSteps"); }
    public ExecutingStepsType GetExecutingStepsAt(int index)
    {
        // Wraps the child element at the index in a new ExecutingStepsType rather than reading a
        // string value.
        return new ExecutingStepsType(GetDomChildAt(NodeType.Element, "", "ExecutingSteps", index));
    }
    public XmlNode GetStartingExecutingStepsCursor()
    {
        return GetDomFirstChild(NodeType.Element, "", "ExecutingSteps");
    }
    public XmlNode GetAdvancedExecutingStepsCursor(XmlNode curNode)
    {
        return GetDomNextChild(NodeType.Element, "", "ExecutingSteps", curNode);
    }
    public ExecutingStepsType GetExecutingStepsValueAtCursor(XmlNode curNode)
    {
        if (curNode == null)
            throw new Altova.Xml.XmlException("Out of range");
        // A null cursor throws "Out of range"; otherwise the cursor node itself is wrapped as
        // ExecutingStepsType.
        return new ExecutingStepsType(curNode);
    }
    public ExecutingStepsType GetExecutingSteps()
    {
        return GetExecutingStepsAt(0);
    }
    public ExecutingStepsType ExecutingSteps { get { return GetExecutingStepsAt(0); } }
    public void RemoveExecutingStepsAt(int index)
    {
        RemoveDomChildAt(NodeType.Element, "", "ExecutingSteps", index);
    }
    public void RemoveExecutingSteps()
    {
        // Removes index 0 repeatedly until no ExecutingSteps element is left.
        while (HasExecutingSteps())
            RemoveExecutingStepsAt(0);
    }
    public void AddExecutingSteps(ExecutingStepsType newValue)
    {
        // Uses the element-based append with the ExecutingStepsType node itself, not a string,
        // since this child has structure.
        AppendDomElement("", "ExecutingSteps", newValue);
    }
    public void InsertExecutingStepsAt(ExecutingStepsType newValue, int index)
    {
        // Inserts the given ExecutingStepsType at the index among ExecutingSteps elements.
        InsertDomElementAt("", "ExecutingSteps", index, newValue);
    }
    public void ReplaceExecutingStepsAt(ExecutingStepsType newValue, int index)
    {
        // Puts newValue in place of the ExecutingSteps element at the index.
        ReplaceDomElementAt("", "ExecutingSteps", index, newValue);
    }

    // Methods for element Finishing
    public int GetFinishingMinCount() { return 1; }
    public int FinishingMinCount { get { return 1; } }
    public int GetFinishingMaxCount() { return 1; }
    public int FinishingMaxCount { get { return 1; } }
    public int GetFinishingCount() { return DomChildCount(NodeType.Element, "", "Finishing"); }
    /// <summary>
    /// Finishing follows the same element pattern as Starting.
    /// </summary>
    public int FinishingCount { get { return DomChildCount(NodeType.Element, "", "Finishing"); } }
    public bool HasFinishing() { return HasDomChild(NodeType.Element, "", "Finishing"); }
    public SchemaString GetFinishingAt(int index)
    {
        return new SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Element, "", "Finishing", index)));
    }
    public XmlNode GetStartingFinishingCursor()
    {
        return GetDomFirstChild(NodeType.Element, "", "Finishing");
    }
    public XmlNode GetAdvancedFinishingCursor(XmlNode curNode)
    {
        // Returns the next Finishing element after curNode; null ends the walk.
        return GetDomNextChild(NodeType.Element, "", "Finishing", curNode);
    }
    public SchemaString GetFinishingValueAtCursor(XmlNode curNode)
    {
        if (curNode == null)
            throw new Altova.Xml.XmlException("Out of range");
        // Uses InnerText, since an element's Value is null in System.Xml.
        return new SchemaString(curNode.InnerText);
    }
    public SchemaString GetFinishing()
    {
        return GetFinishingAt(0);
    }
    public SchemaString Finishing { get { return GetFinishingAt(0); } }
    public void RemoveFinishingAt(int index)
    {
        RemoveDomChildAt(NodeType.Element, "", "Finishing", index);
    }
    public void RemoveFinishing()
    {
        // Removes the first Finishing element until none remain.
        while (HasFinishing())
            RemoveFinishingAt(0);
    }
    public void AddFinishing(SchemaString newValue)
    {
        // Appends a Finishing element with the text form of newValue.
        AppendDomChild(NodeType.Element, "", "Finishing", newValue.ToString());
    }
    public void InsertFinishingAt(SchemaString newValue, int index)
    {
        InsertDomChildAt(NodeType.Element, "", "Finishing", index, newValue.ToString());
    }
    public void ReplaceFinishingAt(SchemaString newValue, int index)
    {
        ReplaceDomChildAt(NodeType.Element, "", "Finishing", index, newValue.ToString());
    }

    /// <summary>
    /// Points each of the six collections back at this instance. Without this call, GetEnumerator
    /// would hand enumerators a null parent and MoveNext would fail on first use.
    /// </summary>
    private void SetCollectionParents()
    {
        MyVersions.Parent = this;
        MyManifestPaths.Parent = this;
        MyPatchNames.Parent = this;
        MyStartings.Parent = this;
        MyExecutingStepss.Parent = this;
        MyFinishings.Parent = this;
    }}
}
