using System;
using System.Xml.Serialization;

namespace TALNOVIO.Patcher.Data.Client
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public enum SettingsTypeScope {
		
		/// <remarks/>
		Global,
		
		/// <remarks/>
		Local,
	}
}
