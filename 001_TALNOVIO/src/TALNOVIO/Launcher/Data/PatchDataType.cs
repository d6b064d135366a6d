namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GameEntryTypePatchData))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PatchDataType : IPatchDataType {
        
        private string productNameField;
        
        private RegionBasedValue subProductNameField;
        
        private object itemField;
        
        /// <remarks/>
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue SubProductName {
            get {
                return this.subProductNameField;
            }
            set {
                this.subProductNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Inline", typeof(PatchDataTypeInline))]
        [System.Xml.Serialization.XmlElementAttribute("ProductConfigFilename", typeof(string))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ProductConfigFilename {
            get {
                return this.itemField as string;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IPatchDataTypeInline InlinePatchData {
            get {
                return this.itemField as PatchDataTypeInline;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PatchDataTypeInline : IPatchDataTypeInline {
        
        private PatchDataTypeInlineLocalVersion localVersionField;
        
        private PatchDataTypeInlineServers serversField;
        
        private bool supportsRepairField;
        
        private bool supportsInstallField;
        
        private bool supportsPatchField;
        
        /// <remarks/>
        public PatchDataTypeInlineLocalVersion LocalVersion {
            get {
                return this.localVersionField;
            }
            set {
                this.localVersionField = value;
            }
        }
        
        /// <remarks/>
        public PatchDataTypeInlineServers Servers {
            get {
                return this.serversField;
            }
            set {
                this.serversField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SupportsRepair {
            get {
                return this.supportsRepairField;
            }
            set {
                this.supportsRepairField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SupportsInstall {
            get {
                return this.supportsInstallField;
            }
            set {
                this.supportsInstallField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SupportsPatch {
            get {
                return this.supportsPatchField;
            }
            set {
                this.supportsPatchField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IPatchDataTypeInlineLocalVersion LocalVersionAsInterface {
            get {
                return this.localVersionField;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IPatchDataTypeInlineServers ServersAsInterface {
            get {
                return this.serversField;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PatchDataTypeInlineLocalVersion : IPatchDataTypeInlineLocalVersion {
        
        private PatchDataTypeInlineLocalVersionFileVersion fileVersionField;
        
        private PatchDataTypeInlineLocalVersionIni iniField;
        
        private PatchDataTypeInlineLocalVersionIniR2 iniR2Field;
        
        /// <remarks/>
        public PatchDataTypeInlineLocalVersionFileVersion FileVersion {
            get {
                return this.fileVersionField;
            }
            set {
                this.fileVersionField = value;
            }
        }
        
        /// <remarks/>
        public PatchDataTypeInlineLocalVersionIni Ini {
            get {
                return this.iniField;
            }
            set {
                this.iniField = value;
            }
        }
        
        /// <remarks/>
        public PatchDataTypeInlineLocalVersionIniR2 IniR2 {
            get {
                return this.iniR2Field;
            }
            set {
                this.iniR2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IPatchDataTypeInlineLocalVersionFileVersion IFileVersion {
            get {
                return this.fileVersionField;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IPatchDataTypeInlineLocalVersionIni IIniVersion {
            get {
                return this.iniField;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IPatchDataTypeInlineLocalVersionIniR2 IIniVersionR2 {
            get {
                return this.iniR2Field;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PatchDataTypeInlineLocalVersionFileVersion : IPatchDataTypeInlineLocalVersionFileVersion {
        
        private string filenameField;
        
        private string defaultValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PatchDataTypeInlineLocalVersionIni : IPatchDataTypeInlineLocalVersionIni {
        
        private string filenameField;
        
        private string sectionField;
        
        private string keyField;
        
        private string defaultValueField;
        
        private string regionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PatchDataTypeInlineLocalVersionIniR2 : IPatchDataTypeInlineLocalVersionIniR2 {
        
        private string filenameField;
        
        private string sectionField;
        
        private string keyField;
        
        private string defaultValueField;
        
        private string regionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PatchDataTypeInlineServers : IPatchDataTypeInlineServers {
        
        private RegionBasedValue serverRootField;
        
        /// <remarks/>
        public RegionBasedValue ServerRoot {
            get {
                return this.serverRootField;
            }
            set {
                this.serverRootField = value;
            }
        }
    }
}
