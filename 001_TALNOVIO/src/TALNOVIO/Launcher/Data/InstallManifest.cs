namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class InstallManifest {
        
        private string displayNameField;
        
        private string defaultInstallDirectoryField;
        
        private int totalMegabytesField;
        
        private InstallManifestShortcuts shortcutsField;
        
        private InstallManifestRegistryEntry[] registryEntriesField;
        
        private InstallManifestUninstallationInfo uninstallationInfoField;
        
        /// <remarks/>
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        public string DefaultInstallDirectory {
            get {
                return this.defaultInstallDirectoryField;
            }
            set {
                this.defaultInstallDirectoryField = value;
            }
        }
        
        /// <remarks/>
        public int TotalMegabytes {
            get {
                return this.totalMegabytesField;
            }
            set {
                this.totalMegabytesField = value;
            }
        }
        
        /// <remarks/>
        public InstallManifestShortcuts Shortcuts {
            get {
                return this.shortcutsField;
            }
            set {
                this.shortcutsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RegistryEntry", IsNullable=false)]
        public InstallManifestRegistryEntry[] RegistryEntries {
            get {
                return this.registryEntriesField;
            }
            set {
                this.registryEntriesField = value;
            }
        }
        
        /// <remarks/>
        public InstallManifestUninstallationInfo UninstallationInfo {
            get {
                return this.uninstallationInfoField;
            }
            set {
                this.uninstallationInfoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallManifestShortcuts {
        
        private Shortcut[] desktopField;
        
        private Shortcut[] startMenuField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Shortcut", IsNullable=false)]
        public Shortcut[] Desktop {
            get {
                return this.desktopField;
            }
            set {
                this.desktopField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Shortcut", IsNullable=false)]
        public Shortcut[] StartMenu {
            get {
                return this.startMenuField;
            }
            set {
                this.startMenuField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Shortcut {
        
        private string shortcutFilenameField;
        
        private string targetPathField;
        
        private string argumentsField;
        
        private string descriptionField;
        
        private string iconField;
        
        private string workingDirectoryField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShortcutFilename {
            get {
                return this.shortcutFilenameField;
            }
            set {
                this.shortcutFilenameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetPath {
            get {
                return this.targetPathField;
            }
            set {
                this.targetPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Arguments {
            get {
                return this.argumentsField;
            }
            set {
                this.argumentsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WorkingDirectory {
            get {
                return this.workingDirectoryField;
            }
            set {
                this.workingDirectoryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallManifestRegistryEntry {
        
        private string keyField;
        
        private string valueNameField;
        
        private string valueField;
        
        private bool requiredField;
        
        private bool uninstallKeyAlongWithValueField;
        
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
        public string ValueName {
            get {
                return this.valueNameField;
            }
            set {
                this.valueNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UninstallKeyAlongWithValue {
            get {
                return this.uninstallKeyAlongWithValueField;
            }
            set {
                this.uninstallKeyAlongWithValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallManifestUninstallationInfo {
        
        private string displayIconField;
        
        private string helpLinkField;
        
        private string publisherField;
        
        private string uninstallStringField;
        
        private string uRLInfoAboutField;
        
        /// <remarks/>
        public string DisplayIcon {
            get {
                return this.displayIconField;
            }
            set {
                this.displayIconField = value;
            }
        }
        
        /// <remarks/>
        public string HelpLink {
            get {
                return this.helpLinkField;
            }
            set {
                this.helpLinkField = value;
            }
        }
        
        /// <remarks/>
        public string Publisher {
            get {
                return this.publisherField;
            }
            set {
                this.publisherField = value;
            }
        }
        
        /// <remarks/>
        public string UninstallString {
            get {
                return this.uninstallStringField;
            }
            set {
                this.uninstallStringField = value;
            }
        }
        
        /// <remarks/>
        public string URLInfoAbout {
            get {
                return this.uRLInfoAboutField;
            }
            set {
                this.uRLInfoAboutField = value;
            }
        }
    }
}
