// Stand-in for the Altova XML data-binding runtime (outside code that no package registry serves).
// The bindings import these namespaces (using Altova.Xsd; aliases SchemaType and SchemaValidator in
// ZalteTix/ApplicationStepsType.cs) but take nothing from them; each holds one empty marker so it exists.
namespace Altova.Xsd
{
	public static class NamespaceDoc { }
}

namespace Altova.Xml.SchemaType
{
	public static class NamespaceDoc { }
}

namespace Altova.Xml.SchemaValidator
{
	public static class NamespaceDoc { }
}
