namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegionBasedValue {
        
        private RegionBasedValueValue[] valueField;
        
        private string defaultValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Value")]
        public RegionBasedValueValue[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }
        
        /// <summary>
        /// The text for a region: the last Value whose Regions list (names split by spaces or
        /// commas) holds the region, or the culture's name, wins; otherwise DefaultValue.
        /// </summary>
        public string ResolvedValue(string region, System.Globalization.CultureInfo culture) {
            string result = this.DefaultValue;
            if (this.Value != null) {
                foreach (RegionBasedValueValue value in this.Value) {
                    if (value.Regions == null) {
                        continue;
                    }
                    foreach (string name in value.Regions.Split(new char[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries)) {
                        if (name == region || (culture != null && name == culture.Name)) {
                            result = value.DefaultValue;
                        }
                    }
                }
            }
            return result;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class RegionBasedValueValue {
        
        private string regionsField;
        
        private string defaultValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }
    }
}
