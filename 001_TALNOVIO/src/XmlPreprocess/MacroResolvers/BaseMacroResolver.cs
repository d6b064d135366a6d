/*
 * Base for macro resolvers. Subclasses implement Resolve and report the outcome through the out
 * ResolveResult. StripPrefix drops a leading "name:" part, and GetErrorText picks the text an
 * unresolved macro becomes under the chosen error handling.
 */
using System;

namespace XmlPreprocess.MacroResolvers
{
    abstract class BaseMacroResolver
    {

        #region public enum ResolveResult
        public enum ResolveResult
        {
            Success,
            Failure
        };
        #endregion
        public abstract string Resolve(string macro, PropertyBag properties, XmlPreprocessor.ResolveErrorHandling error_handling, out ResolveResult resolveResult);

        protected static string StripPrefix(string macro)
        {
            int colon = macro.IndexOf(':');

            // With no colon, IndexOf gives -1, so the whole macro is kept. "env:PATH" gives
            // "PATH", and "env:" gives "".
            if (colon + 1 < macro.Length)
            {
                return macro.Substring(colon + 1);
            }

            return "";
        }

        protected static string GetErrorText(string macro, XmlPreprocessor.ResolveErrorHandling error_handling)
        {
            // Ignore yields empty text and SubstErrorString yields an XML comment. Exception and
            // any unlisted value throw instead of returning.
            switch (error_handling)
            {
                case XmlPreprocessor.ResolveErrorHandling.Ignore:
                    return "";
                case XmlPreprocessor.ResolveErrorHandling.Exception:
                    throw new XmlPreprocessException("Can't resolve property: " + macro);
                case XmlPreprocessor.ResolveErrorHandling.SubstErrorString:
                    return "<!-- property not defined -->";
                default:
                    throw new XmlPreprocessException("Unrecognized error handling");
            }
        }
    }
}
