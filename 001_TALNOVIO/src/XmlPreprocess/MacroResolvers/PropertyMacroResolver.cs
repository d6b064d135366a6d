using System;

namespace XmlPreprocess.MacroResolvers
{
    /// <summary>
    /// Resolves a macro by the property of that name; an undefined one is handled as
    /// error_handling says.
    /// </summary>
    class PropertyMacroResolver : BaseMacroResolver
    {
        public override string Resolve(string macro, PropertyBag properties, XmlPreprocessor.ResolveErrorHandling error_handling, out ResolveResult resolveResult)
        {
            string value = properties.GetValue(macro);
            if (value != null)
            {
                resolveResult = ResolveResult.Success;
                return value;
            }

            resolveResult = ResolveResult.Failure;
            return GetErrorText(macro, error_handling);
        }
    }
}
