namespace XmlPreprocess
{
    /// <summary>
    /// Some utilities for accessing xml files, even the ones that are comment based and
    /// has to be preprocessed.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    public class NamespaceDoc
    {
    }
}
