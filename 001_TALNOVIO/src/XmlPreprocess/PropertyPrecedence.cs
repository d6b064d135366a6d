namespace XmlPreprocess
{
    /// <summary>
    /// Which value wins when a property is given more than once: properties files add at Lowest,
    /// callers that must win add at Highest.
    /// </summary>
    public enum PropertyPrecedence
    {
        Lowest,
        Highest
    }
}
