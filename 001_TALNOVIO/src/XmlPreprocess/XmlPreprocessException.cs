using System;

namespace XmlPreprocess
{
    /// <summary>
    /// Thrown when preprocessing cannot go on, such as for a property no source defines.
    /// </summary>
    public class XmlPreprocessException : Exception
    {
        public XmlPreprocessException(string message)
            : base(message)
        {
        }
    }
}
