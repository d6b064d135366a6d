using System;
using System.Xml.Serialization;

namespace Microsoft.Xml.Serialization.GeneratedAssembly
{
	/// <summary>
	/// Hands out the XmlSerializer for a data class (the pre-generated serializer assembly's entry
	/// point); here each one is built by XmlSerializer itself.
	/// </summary>
	public class XmlSerializerContract
	{
		public XmlSerializer GetSerializer(Type type)
		{
			return new XmlSerializer(type);
		}
	}
}
