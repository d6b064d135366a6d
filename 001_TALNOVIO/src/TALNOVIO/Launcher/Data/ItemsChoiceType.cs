using System;
using System.Xml.Serialization;

namespace TALNOVIO.Launcher.Data
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
	public enum ItemsChoiceType {
		
		/// <remarks/>
		FileMustExist,
		
		/// <remarks/>
		FileMustNotExist,
	}
}
