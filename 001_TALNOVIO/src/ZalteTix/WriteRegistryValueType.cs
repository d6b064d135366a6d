/*
 * Wraps one XML element with four string attributes, RootKey, SubKey, ValueName and ValueToWrite,
 * and reads and edits them through the DOM helpers inherited from Altova.Xml.Node. Each attribute
 * has the same set of members: constant min and max counts of one, a live count taken from the
 * DOM, indexed get, insert, replace and remove, a cursor walk, and an enumerable collection.
 * Values are wrapped in SchemaString when read and turned back into text with ToString when
 * written. The four collection fields store no values of their own. Every constructor calls
 * SetCollectionParents, so their enumerators read back through this node each time.
 */
namespace ZalteTix
{

  /// <summary>
  /// All attribute access goes through base-class helpers keyed by node type, an empty namespace
  /// and the attribute name, so the four names used here must match the attribute names in the XML
  /// exactly.
  /// </summary>
  public class WriteRegistryValueType : Altova.Xml.Node
  {
    /// <summary>
    /// C# runs these field initializers before any constructor body, so all four collections
    /// already exist when the constructors call SetCollectionParents. The fields are public and can
    /// be reassigned; a replacement collection has no parent until its Parent is set.
    /// </summary>
    public WriteRegistryValueType.RootKeyCollection MyRootKeys = new WriteRegistryValueType.RootKeyCollection();
    public WriteRegistryValueType.SubKeyCollection MySubKeys = new WriteRegistryValueType.SubKeyCollection();
    public WriteRegistryValueType.ValueNameCollection MyValueNames = new WriteRegistryValueType.ValueNameCollection();
    public WriteRegistryValueType.ValueToWriteCollection MyValueToWrites = new WriteRegistryValueType.ValueToWriteCollection();


    // Default constructor
    public WriteRegistryValueType() : base()
    {
      // Without this call each collection would pass a null parent to its enumerator, and the
      // first MoveNext would throw a NullReferenceException when it reads the parent's count.
      SetCollectionParents();
    }

    // Node constructor
    public WriteRegistryValueType(System.Xml.XmlDocument doc) : base(doc)
    {
      SetCollectionParents();
    }

    // Node constructor
    public WriteRegistryValueType(System.Xml.XmlNode node) : base(node)
    {
      SetCollectionParents();
    }

    // Node constructor
    public WriteRegistryValueType(Altova.Xml.Node node) : base(node)
    {
      SetCollectionParents();
    }

    /// <summary>
    /// Walks each of the four attribute names in the empty namespace and passes every matching DOM
    /// attribute to the base InternalAdjustPrefix. An XML element cannot carry two attributes with
    /// the same name, so each loop runs zero or one time.
    /// </summary>
    public override void AdjustPrefix()
    {
      int nCount;

      // nCount is reused for every attribute name; each loop reads it again before iterating.
      nCount = DomChildCount(NodeType.Attribute, "", "RootKey");
      for (int i = 0; i < nCount; i++)
      {
        System.Xml.XmlNode DOMNode = GetDomChildAt( NodeType.Attribute, "", "RootKey", i );
        InternalAdjustPrefix(DOMNode, false);
      }
      nCount = DomChildCount(NodeType.Attribute, "", "SubKey");
      for (int i = 0; i < nCount; i++)
      {
        System.Xml.XmlNode DOMNode = GetDomChildAt( NodeType.Attribute, "", "SubKey", i );
        InternalAdjustPrefix(DOMNode, false);
      }
      nCount = DomChildCount(NodeType.Attribute, "", "ValueName");
      for (int i = 0; i < nCount; i++)
      {
        System.Xml.XmlNode DOMNode = GetDomChildAt( NodeType.Attribute, "", "ValueName", i );
        InternalAdjustPrefix(DOMNode, false);
      }
      nCount = DomChildCount(NodeType.Attribute, "", "ValueToWrite");
      for (int i = 0; i < nCount; i++)
      {
        System.Xml.XmlNode DOMNode = GetDomChildAt( NodeType.Attribute, "", "ValueToWrite", i );
        InternalAdjustPrefix(DOMNode, false);
      }
    }

    // attribute RootKey
    // Min / max count
    public int GetRootKeyMinCount()
    {
      // These limits are fixed constants and do not depend on the document. The count members
      // below read the DOM instead, so they can report 0 when the attribute is missing.
      return 1;
    }
    public int RootKeyMinCount
    {
      get { 
        return 1;
      }
    }

    public int GetRootKeyMaxCount()
    {
      return 1;
    }
    public int RootKeyMaxCount
    {
      get { 
        return 1;
      }
    }

    public int GetRootKeyCount()
    {
      // This count is taken from the DOM on every call and is either 0 or 1, because attribute
      // names are unique within an element.
      return DomChildCount(NodeType.Attribute, "", "RootKey");
    }
    public int RootKeyCount
    {
      get { 
        return DomChildCount(NodeType.Attribute, "", "RootKey");
      }
    }

    public bool HasRootKey()
    {
      return HasDomChild(NodeType.Attribute, "", "RootKey");
    }



    /// <summary>
    /// Finds the attribute with this name at the given index, reads its text with GetDomNodeValue
    /// and wraps that text in a new SchemaString; what happens for a bad index is left to the base
    /// helpers.
    /// </summary>
    public Altova.Types.SchemaString GetRootKeyAt(int index)
    {
      return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "RootKey", index)));
    }

    /// <summary>
    /// A cursor walk starts here and continues with GetAdvancedRootKeyCursor. The value reader
    /// below throws on a null cursor, so callers should test each cursor for null before reading
    /// it.
    /// </summary>
    public System.Xml.XmlNode GetStartingRootKeyCursor()
    {
      return GetDomFirstChild(NodeType.Attribute, "", "RootKey" );
    }

    public System.Xml.XmlNode GetAdvancedRootKeyCursor(System.Xml.XmlNode curNode)
    {
      return GetDomNextChild(NodeType.Attribute, "", "RootKey", curNode );
    }

    public Altova.Types.SchemaString GetRootKeyValueAtCursor(System.Xml.XmlNode curNode)
    {
      // A null cursor is turned into an XmlException carrying "Out of range". Otherwise the value
      // comes straight from XmlNode.Value, not from GetDomNodeValue.
      if (curNode == null)
        throw new Altova.Xml.XmlException("Out of range");

      return new Altova.Types.SchemaString(curNode.Value);
    }



    /// <summary>
    /// Shorthand for index 0, the only position the schema allows.
    /// </summary>
    public Altova.Types.SchemaString GetRootKey()
    {
      return GetRootKeyAt(0);
    }

    public Altova.Types.SchemaString RootKey
    {
      get { 
        return GetRootKeyAt(0);
      }
    }

    public void RemoveRootKeyAt(int index)
    {
      RemoveDomChildAt(NodeType.Attribute, "", "RootKey", index);
    }

    /// <summary>
    /// Always removes index 0, because each removal moves the next match to the front. Example:
    /// with one RootKey the loop removes it on the first pass, HasRootKey then returns false, and
    /// the loop ends; with none it never runs.
    /// </summary>
    public void RemoveRootKey()
    {
      while (this.HasRootKey()) 
      {
        this.RemoveRootKeyAt(0);
      }
    }

    public void AddRootKey(Altova.Types.SchemaString newValue)
    {
      // newValue.ToString() runs before the append, so passing a null newValue throws a
      // NullReferenceException and leaves the DOM unchanged.
      AppendDomChild(NodeType.Attribute, "", "RootKey", newValue.ToString());
    }

    public void InsertRootKeyAt(Altova.Types.SchemaString newValue, int index)
    {
      // The index counts only RootKey attributes, as in GetRootKeyAt.
      InsertDomChildAt(NodeType.Attribute, "", "RootKey", index, newValue.ToString());
    }

    public void ReplaceRootKeyAt(Altova.Types.SchemaString newValue, int index)
    {
      // Puts the new text in the RootKey at this index; like Add, a null newValue fails on
      // ToString before the DOM is touched.
      ReplaceDomChildAt(NodeType.Attribute, "", "RootKey", index, newValue.ToString());
    }

    // attribute SubKey
    // Min / max count
    public int GetSubKeyMinCount()
    {
      return 1;
    }
    public int SubKeyMinCount
    {
      get { 
        return 1;
      }
    }

    public int GetSubKeyMaxCount()
    {
      return 1;
    }
    public int SubKeyMaxCount
    {
      get { 
        return 1;
      }
    }

    public int GetSubKeyCount()
    {
      // Same live DOM count as for RootKey, so it is always 0 or 1.
      return DomChildCount(NodeType.Attribute, "", "SubKey");
    }
    public int SubKeyCount
    {
      get { 
        return DomChildCount(NodeType.Attribute, "", "SubKey");
      }
    }

    public bool HasSubKey()
    {
      return HasDomChild(NodeType.Attribute, "", "SubKey");
    }



    /// <summary>
    /// The SubKey members below follow the RootKey pattern and differ only in the attribute name
    /// they pass to the base helpers.
    /// </summary>
    public Altova.Types.SchemaString GetSubKeyAt(int index)
    {
      return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "SubKey", index)));
    }

    public System.Xml.XmlNode GetStartingSubKeyCursor()
    {
      return GetDomFirstChild(NodeType.Attribute, "", "SubKey" );
    }

    public System.Xml.XmlNode GetAdvancedSubKeyCursor(System.Xml.XmlNode curNode)
    {
      return GetDomNextChild(NodeType.Attribute, "", "SubKey", curNode );
    }

    public Altova.Types.SchemaString GetSubKeyValueAtCursor(System.Xml.XmlNode curNode)
    {
      // Same null-cursor rule as for RootKey: a null cursor throws XmlException and no DOM lookup
      // is made.
      if (curNode == null)
        throw new Altova.Xml.XmlException("Out of range");

      return new Altova.Types.SchemaString(curNode.Value);
    }



    public Altova.Types.SchemaString GetSubKey()
    {
      return GetSubKeyAt(0);
    }

    public Altova.Types.SchemaString SubKey
    {
      get { 
        return GetSubKeyAt(0);
      }
    }

    public void RemoveSubKeyAt(int index)
    {
      RemoveDomChildAt(NodeType.Attribute, "", "SubKey", index);
    }

    public void RemoveSubKey()
    {
      // Removes from the front until none are left, as RemoveRootKey does.
      while (this.HasSubKey()) 
      {
        this.RemoveSubKeyAt(0);
      }
    }

    public void AddSubKey(Altova.Types.SchemaString newValue)
    {
      // Calls ToString on newValue before the append, so a null argument throws before anything is
      // written.
      AppendDomChild(NodeType.Attribute, "", "SubKey", newValue.ToString());
    }

    public void InsertSubKeyAt(Altova.Types.SchemaString newValue, int index)
    {
      InsertDomChildAt(NodeType.Attribute, "", "SubKey", index, newValue.ToString());
    }

    public void ReplaceSubKeyAt(Altova.Types.SchemaString newValue, int index)
    {
      ReplaceDomChildAt(NodeType.Attribute, "", "SubKey", index, newValue.ToString());
    }

    // attribute ValueName
    // Min / max count
    public int GetValueNameMinCount()
    {
      return 1;
    }
    public int ValueNameMinCount
    {
      get { 
        return 1;
      }
    }

    public int GetValueNameMaxCount()
    {
      return 1;
    }
    public int ValueNameMaxCount
    {
      get { 
        return 1;
      }
    }

    public int GetValueNameCount()
    {
      return DomChildCount(NodeType.Attribute, "", "ValueName");
    }
    public int ValueNameCount
    {
      get { 
        return DomChildCount(NodeType.Attribute, "", "ValueName");
      }
    }

    public bool HasValueName()
    {
      return HasDomChild(NodeType.Attribute, "", "ValueName");
    }



    /// <summary>
    /// The ValueName members below use the same lookup pattern, keyed by "ValueName" in the empty
    /// namespace.
    /// </summary>
    public Altova.Types.SchemaString GetValueNameAt(int index)
    {
      return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ValueName", index)));
    }

    public System.Xml.XmlNode GetStartingValueNameCursor()
    {
      return GetDomFirstChild(NodeType.Attribute, "", "ValueName" );
    }

    public System.Xml.XmlNode GetAdvancedValueNameCursor(System.Xml.XmlNode curNode)
    {
      return GetDomNextChild(NodeType.Attribute, "", "ValueName", curNode );
    }

    public Altova.Types.SchemaString GetValueNameValueAtCursor(System.Xml.XmlNode curNode)
    {
      // Same null-cursor guard as the other readers.
      if (curNode == null)
        throw new Altova.Xml.XmlException("Out of range");

      return new Altova.Types.SchemaString(curNode.Value);
    }



    public Altova.Types.SchemaString GetValueName()
    {
      return GetValueNameAt(0);
    }

    public Altova.Types.SchemaString ValueName
    {
      get { 
        return GetValueNameAt(0);
      }
    }

    public void RemoveValueNameAt(int index)
    {
      RemoveDomChildAt(NodeType.Attribute, "", "ValueName", index);
    }

    public void RemoveValueName()
    {
      // Removes from the front until HasValueName returns false.
      while (this.HasValueName()) 
      {
        this.RemoveValueNameAt(0);
      }
    }

    public void AddValueName(Altova.Types.SchemaString newValue)
    {
      // Calls ToString on newValue before appending, so a null argument throws before anything is
      // written.
      AppendDomChild(NodeType.Attribute, "", "ValueName", newValue.ToString());
    }

    public void InsertValueNameAt(Altova.Types.SchemaString newValue, int index)
    {
      InsertDomChildAt(NodeType.Attribute, "", "ValueName", index, newValue.ToString());
    }

    public void ReplaceValueNameAt(Altova.Types.SchemaString newValue, int index)
    {
      ReplaceDomChildAt(NodeType.Attribute, "", "ValueName", index, newValue.ToString());
    }

    // attribute ValueToWrite
    // Min / max count
    public int GetValueToWriteMinCount()
    {
      return 1;
    }
    public int ValueToWriteMinCount
    {
      get { 
        return 1;
      }
    }

    public int GetValueToWriteMaxCount()
    {
      return 1;
    }
    public int ValueToWriteMaxCount
    {
      get { 
        return 1;
      }
    }

    public int GetValueToWriteCount()
    {
      return DomChildCount(NodeType.Attribute, "", "ValueToWrite");
    }
    public int ValueToWriteCount
    {
      get { 
        return DomChildCount(NodeType.Attribute, "", "ValueToWrite");
      }
    }

    public bool HasValueToWrite()
    {
      return HasDomChild(NodeType.Attribute, "", "ValueToWrite");
    }



    /// <summary>
    /// The ValueToWrite members below use the same lookup pattern, keyed by "ValueToWrite".
    /// </summary>
    public Altova.Types.SchemaString GetValueToWriteAt(int index)
    {
      return new Altova.Types.SchemaString(GetDomNodeValue(GetDomChildAt(NodeType.Attribute, "", "ValueToWrite", index)));
    }

    public System.Xml.XmlNode GetStartingValueToWriteCursor()
    {
      return GetDomFirstChild(NodeType.Attribute, "", "ValueToWrite" );
    }

    public System.Xml.XmlNode GetAdvancedValueToWriteCursor(System.Xml.XmlNode curNode)
    {
      return GetDomNextChild(NodeType.Attribute, "", "ValueToWrite", curNode );
    }

    public Altova.Types.SchemaString GetValueToWriteValueAtCursor(System.Xml.XmlNode curNode)
    {
      // Same null-cursor guard as the other readers.
      if (curNode == null)
        throw new Altova.Xml.XmlException("Out of range");

      return new Altova.Types.SchemaString(curNode.Value);
    }



    public Altova.Types.SchemaString GetValueToWrite()
    {
      return GetValueToWriteAt(0);
    }

    public Altova.Types.SchemaString ValueToWrite
    {
      get { 
        return GetValueToWriteAt(0);
      }
    }

    public void RemoveValueToWriteAt(int index)
    {
      RemoveDomChildAt(NodeType.Attribute, "", "ValueToWrite", index);
    }

    public void RemoveValueToWrite()
    {
      // Removes from the front until HasValueToWrite returns false.
      while (this.HasValueToWrite()) 
      {
        this.RemoveValueToWriteAt(0);
      }
    }

    public void AddValueToWrite(Altova.Types.SchemaString newValue)
    {
      // Calls ToString on newValue before appending, so a null argument throws before anything is
      // written.
      AppendDomChild(NodeType.Attribute, "", "ValueToWrite", newValue.ToString());
    }

    public void InsertValueToWriteAt(Altova.Types.SchemaString newValue, int index)
    {
      InsertDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString());
    }

    public void ReplaceValueToWriteAt(Altova.Types.SchemaString newValue, int index)
    {
      ReplaceDomChildAt(NodeType.Attribute, "", "ValueToWrite", index, newValue.ToString());
    }






    /// <summary>
    /// Lets callers write foreach over the RootKey values. The collection holds only a
    /// back-reference to its owner and creates a new enumerator on every GetEnumerator call.
    /// </summary>
    public class RootKeyCollection : System.Collections.IEnumerable
    {
      // owner node
      private WriteRegistryValueType parent;
      /// <summary>
      /// Write-only; set from SetCollectionParents and not readable from outside.
      /// </summary>
      public WriteRegistryValueType Parent
      {
        set
        {
          parent = value;
        }
      }

      /// <summary>
      /// The typed GetEnumerator lets foreach use RootKeyEnumerator directly, so Current comes back
      /// as SchemaString.
      /// </summary>
      public RootKeyEnumerator GetEnumerator()
      {
        return new RootKeyEnumerator(parent);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
      {
        // The non-generic IEnumerable route returns the same enumerator, seen through the
        // IEnumerator interface.
        return (System.Collections.IEnumerator) GetEnumerator();
      }
    }

    /// <summary>
    /// Works by index, not by holding DOM nodes: every step asks the owner for the current count
    /// and the value at that position.
    /// </summary>
    public class RootKeyEnumerator : System.Collections.IEnumerator
    {
      int nIndex;
      WriteRegistryValueType parent;
      public RootKeyEnumerator(WriteRegistryValueType par)
      {
        parent = par;
        // Starts one before the first item, so the first MoveNext moves to index 0.
        nIndex = -1;
      }

      public void Reset()
      {
        nIndex = -1;
      }

      public bool MoveNext()
      {
        nIndex++;
        // The count is read again on every call, so attributes added or removed during iteration
        // change where the walk stops. Example: with one RootKey, the first call gives index 0 <
        // 1, true; the second gives 1 < 1, false.
        return(nIndex < parent.RootKeyCount);
      }

      public Altova.Types.SchemaString Current
      {
        get
        {
          // Reads the DOM at the moment of access instead of returning a stored copy.
          return(parent.GetRootKeyAt(nIndex));
        }
      }

      object System.Collections.IEnumerator.Current
      {
        get
        {
          // Forwards to the typed Current, so both views return the same SchemaString value.
          return(Current);
        }
      }

    }
    /// <summary>
    /// Same design as RootKeyCollection, bound to the SubKey attribute.
    /// </summary>
    public class SubKeyCollection : System.Collections.IEnumerable
    {
      // owner node
      private WriteRegistryValueType parent;
      public WriteRegistryValueType Parent
      {
        set
        {
          parent = value;
        }
      }

      public SubKeyEnumerator GetEnumerator()
      {
        return new SubKeyEnumerator(parent);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
      {
        return (System.Collections.IEnumerator) GetEnumerator();
      }
    }

    /// <summary>
    /// Same index-based walk as RootKeyEnumerator; MoveNext re-reads SubKeyCount on every step.
    /// </summary>
    public class SubKeyEnumerator : System.Collections.IEnumerator
    {
      int nIndex;
      WriteRegistryValueType parent;
      public SubKeyEnumerator(WriteRegistryValueType par)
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
        // Example: with one SubKey, index 0 passes and index 1 ends the walk.
        return(nIndex < parent.SubKeyCount);
      }

      public Altova.Types.SchemaString Current
      {
        get
        {
          return(parent.GetSubKeyAt(nIndex));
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
    /// <summary>
    /// Same design as RootKeyCollection, bound to the ValueName attribute.
    /// </summary>
    public class ValueNameCollection : System.Collections.IEnumerable
    {
      // owner node
      private WriteRegistryValueType parent;
      public WriteRegistryValueType Parent
      {
        set
        {
          parent = value;
        }
      }

      public ValueNameEnumerator GetEnumerator()
      {
        return new ValueNameEnumerator(parent);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
      {
        return (System.Collections.IEnumerator) GetEnumerator();
      }
    }

    /// <summary>
    /// Same index-based walk; MoveNext re-reads ValueNameCount on every step.
    /// </summary>
    public class ValueNameEnumerator : System.Collections.IEnumerator
    {
      int nIndex;
      WriteRegistryValueType parent;
      public ValueNameEnumerator(WriteRegistryValueType par)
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
        return(nIndex < parent.ValueNameCount);
      }

      public Altova.Types.SchemaString Current
      {
        get
        {
          return(parent.GetValueNameAt(nIndex));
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
    /// <summary>
    /// Same design as RootKeyCollection, bound to the ValueToWrite attribute.
    /// </summary>
    public class ValueToWriteCollection : System.Collections.IEnumerable
    {
      // owner node
      private WriteRegistryValueType parent;
      public WriteRegistryValueType Parent
      {
        set
        {
          parent = value;
        }
      }

      public ValueToWriteEnumerator GetEnumerator()
      {
        return new ValueToWriteEnumerator(parent);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
      {
        return (System.Collections.IEnumerator) GetEnumerator();
      }
    }

    /// <summary>
    /// Same index-based walk; MoveNext re-reads ValueToWriteCount on every step.
    /// </summary>
    public class ValueToWriteEnumerator : System.Collections.IEnumerator
    {
      int nIndex;
      WriteRegistryValueType parent;
      public ValueToWriteEnumerator(WriteRegistryValueType par)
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
        return(nIndex < parent.ValueToWriteCount);
      }

      /// <summary>
      /// Like the other Current properties, this reads the DOM on each access, so it reflects edits
      /// made since MoveNext.
      /// </summary>
      public Altova.Types.SchemaString Current
      {
        get
        {
          return(parent.GetValueToWriteAt(nIndex));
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

    /// <summary>
    /// Gives each collection a link back to this node so its enumerators can reach the count and
    /// get-at members. Every constructor calls it, and it must run before any collection is
    /// enumerated.
    /// </summary>
    private void SetCollectionParents()
    {
      MyRootKeys.Parent = this;
      MySubKeys.Parent = this;
      MyValueNames.Parent = this;
      MyValueToWrites.Parent = this;
    }
  }


} // namespace ZalteTix
