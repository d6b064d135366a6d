namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class LauncherGameListings {
        
        private LauncherEntryBaseType[] itemsField;
        
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GameEntry", typeof(GameEntryType))]
        [System.Xml.Serialization.XmlElementAttribute("LauncherEntry", typeof(LauncherEntryType))]
        public LauncherEntryBaseType[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GameEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LauncherEntryType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LauncherEntryBaseType {
        
        private RegionBasedValue displayNameField;
        
        private string skinField;
        
        private RegionBasedValue displayIfNotInstalledField;
        
        private string iDField;
        
        /// <remarks/>
        public RegionBasedValue DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        public string Skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue DisplayIfNotInstalled {
            get {
                return this.displayIfNotInstalledField;
            }
            set {
                this.displayIfNotInstalledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LauncherEntryType : LauncherEntryBaseType {
        
        private RegionBasedValue urlField;
        
        /// <remarks/>
        public RegionBasedValue Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GameEntryType : LauncherEntryBaseType {
        
        private string exeField;
        
        private string exeLaunchField;
        
        private string exeArgumentsField;
        
        private bool onlineArgumentsField;
        
        private string iconField;
        
        private GameEntryTypePatchData patchDataField;
        
        private GameEntryTypeInstallData installDataField;
        
        private GameEntryTypeInstallSearchPaths installSearchPathsField;
        
        private GameEntryTypeInstallConditions installConditionsField;
        
        private GameEntryTypeSystemRequirements systemRequirementsField;
        
        private bool requiresLauncherIDIniField;
        
        private RegionBasedValue patchNotesUrlField;
        
        private RegionBasedValue installedUrlField;
        
        private RegionBasedValue notInstalledUrlField;
        
        private bool languageSelectionField;
        
        private string eULAUrlField;
        
        private RegionBasedValue createAcctUrlField;
        
        private bool canRunMultipleInstancesField;
        
        private bool canBeSwitchedToField;
        
        private AuthDataType authDataField;
        
        /// <remarks/>
        public string Exe {
            get {
                return this.exeField;
            }
            set {
                this.exeField = value;
            }
        }
        
        /// <remarks/>
        public string ExeLaunch {
            get {
                return this.exeLaunchField;
            }
            set {
                this.exeLaunchField = value;
            }
        }
        
        /// <remarks/>
        public string ExeArguments {
            get {
                return this.exeArgumentsField;
            }
            set {
                this.exeArgumentsField = value;
            }
        }
        
        /// <remarks/>
        public bool OnlineArguments {
            get {
                return this.onlineArgumentsField;
            }
            set {
                this.onlineArgumentsField = value;
            }
        }
        
        /// <remarks/>
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        /// <remarks/>
        public GameEntryTypePatchData PatchData {
            get {
                return this.patchDataField;
            }
            set {
                this.patchDataField = value;
            }
        }
        
        /// <remarks/>
        public GameEntryTypeInstallData InstallData {
            get {
                return this.installDataField;
            }
            set {
                this.installDataField = value;
            }
        }
        
        /// <remarks/>
        public GameEntryTypeInstallSearchPaths InstallSearchPaths {
            get {
                return this.installSearchPathsField;
            }
            set {
                this.installSearchPathsField = value;
            }
        }
        
        /// <remarks/>
        public GameEntryTypeInstallConditions InstallConditions {
            get {
                return this.installConditionsField;
            }
            set {
                this.installConditionsField = value;
            }
        }
        
        /// <remarks/>
        public GameEntryTypeSystemRequirements SystemRequirements {
            get {
                return this.systemRequirementsField;
            }
            set {
                this.systemRequirementsField = value;
            }
        }
        
        /// <remarks/>
        public bool RequiresLauncherIDIni {
            get {
                return this.requiresLauncherIDIniField;
            }
            set {
                this.requiresLauncherIDIniField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue PatchNotesUrl {
            get {
                return this.patchNotesUrlField;
            }
            set {
                this.patchNotesUrlField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue InstalledUrl {
            get {
                return this.installedUrlField;
            }
            set {
                this.installedUrlField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue NotInstalledUrl {
            get {
                return this.notInstalledUrlField;
            }
            set {
                this.notInstalledUrlField = value;
            }
        }
        
        /// <remarks/>
        public bool LanguageSelection {
            get {
                return this.languageSelectionField;
            }
            set {
                this.languageSelectionField = value;
            }
        }
        
        /// <remarks/>
        public string EULAUrl {
            get {
                return this.eULAUrlField;
            }
            set {
                this.eULAUrlField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue CreateAcctUrl {
            get {
                return this.createAcctUrlField;
            }
            set {
                this.createAcctUrlField = value;
            }
        }
        
        /// <remarks/>
        public bool CanRunMultipleInstances {
            get {
                return this.canRunMultipleInstancesField;
            }
            set {
                this.canRunMultipleInstancesField = value;
            }
        }
        
        /// <remarks/>
        public bool CanBeSwitchedTo {
            get {
                return this.canBeSwitchedToField;
            }
            set {
                this.canBeSwitchedToField = value;
            }
        }
        
        /// <remarks/>
        public AuthDataType AuthData {
            get {
                return this.authDataField;
            }
            set {
                this.authDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GameEntryTypePatchData : PatchDataType {
        
        private GameEntryTypePatchDataComponentsData componentsDataField;
        
        /// <remarks/>
        public GameEntryTypePatchDataComponentsData ComponentsData {
            get {
                return this.componentsDataField;
            }
            set {
                this.componentsDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypePatchDataComponentsData {
        
        private GameEntryTypePatchDataComponentsDataComponent[] componentsField;
        
        private string[] configFilesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Component")]
        public GameEntryTypePatchDataComponentsDataComponent[] Components {
            get {
                return this.componentsField;
            }
            set {
                this.componentsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ConfigFile", IsNullable=false)]
        public string[] ConfigFiles {
            get {
                return this.configFilesField;
            }
            set {
                this.configFilesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypePatchDataComponentsDataComponent {
        
        private RegionBasedValue displayNameField;
        
        private RegionBasedValue descriptionField;
        
        private PatchDataType patchDataField;
        
        private string iDField;
        
        /// <remarks/>
        public RegionBasedValue DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        public RegionBasedValue Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public PatchDataType PatchData {
            get {
                return this.patchDataField;
            }
            set {
                this.patchDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypeInstallData {
        
        private RegionBasedValue installManifestURLField;
        
        /// <remarks/>
        public RegionBasedValue InstallManifestURL {
            get {
                return this.installManifestURLField;
            }
            set {
                this.installManifestURLField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypeInstallSearchPaths {
        
        private object[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Directory", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("RegistryKey", typeof(InstallPathKey))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InstallPathKey {
        
        private string keyField;
        
        private string truncationField;
        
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
        public string Truncation {
            get {
                return this.truncationField;
            }
            set {
                this.truncationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypeInstallConditions {
        
        private string[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FileMustExist", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("FileMustNotExist", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypeSystemRequirements {
        
        private GameEntryTypeSystemRequirementsDirectX directXField;
        
        /// <remarks/>
        public GameEntryTypeSystemRequirementsDirectX DirectX {
            get {
                return this.directXField;
            }
            set {
                this.directXField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class GameEntryTypeSystemRequirementsDirectX {
        
        private string[] d3DField;
        
        private GameEntryTypeSystemRequirementsDirectXBaseVersion baseVersionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("D3D")]
        public string[] D3D {
            get {
                return this.d3DField;
            }
            set {
                this.d3DField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GameEntryTypeSystemRequirementsDirectXBaseVersion BaseVersion {
            get {
                return this.baseVersionField;
            }
            set {
                this.baseVersionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AuthDataType {
        
        private string serviceIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ServiceId {
            get {
                return this.serviceIdField;
            }
            set {
                this.serviceIdField = value;
            }
        }
    }
}
