using System;
using System.Xml.Serialization;

namespace TALNOVIO.Launcher.Data
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public enum GameEntryTypeSystemRequirementsDirectXBaseVersion {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("9.0c")]
		Item90c,
	}
}
