namespace TALNOVIO.Patcher.Data.Client {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ProductConfiguration {
        
        private string productNameField;
        
        private SubProductType[] subProductField;
        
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
        [System.Xml.Serialization.XmlElementAttribute("SubProduct")]
        public SubProductType[] SubProduct {
            get {
                return this.subProductField;
            }
            set {
                this.subProductField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SubProductType {
        
        private string nameField;
        
        private string executableField;
        
        private string installPathField;
        
        private string localVersionField;
        
        private ServersType serversField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Executable {
            get {
                return this.executableField;
            }
            set {
                this.executableField = value;
            }
        }
        
        /// <remarks/>
        public string InstallPath {
            get {
                return this.installPathField;
            }
            set {
                this.installPathField = value;
            }
        }
        
        /// <remarks/>
        public string LocalVersion {
            get {
                return this.localVersionField;
            }
            set {
                this.localVersionField = value;
            }
        }
        
        /// <remarks/>
        public ServersType Servers {
            get {
                return this.serversField;
            }
            set {
                this.serversField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ServersType {
        
        private string authenticateField;
        
        private string currentVersionField;
        
        private string patchListManifestField;
        
        private string downloadGateField;
        
        private string patchDownloadRootField;
        
        private string repairServerRootField;
        
        /// <remarks/>
        public string Authenticate {
            get {
                return this.authenticateField;
            }
            set {
                this.authenticateField = value;
            }
        }
        
        /// <remarks/>
        public string CurrentVersion {
            get {
                return this.currentVersionField;
            }
            set {
                this.currentVersionField = value;
            }
        }
        
        /// <remarks/>
        public string PatchListManifest {
            get {
                return this.patchListManifestField;
            }
            set {
                this.patchListManifestField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadGate {
            get {
                return this.downloadGateField;
            }
            set {
                this.downloadGateField = value;
            }
        }
        
        /// <remarks/>
        public string PatchDownloadRoot {
            get {
                return this.patchDownloadRootField;
            }
            set {
                this.patchDownloadRootField = value;
            }
        }
        
        /// <remarks/>
        public string RepairServerRoot {
            get {
                return this.repairServerRootField;
            }
            set {
                this.repairServerRootField = value;
            }
        }
    }
}
