namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class LauncherGameAddendums {
        
        private AddendumBaseEntry[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GameAddendumEntry", typeof(GameAddendumEntry))]
        public AddendumBaseEntry[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GameAddendumEntry))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AddendumBaseEntry {
        
        private string iDField;
        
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
    public class GameAddendumEntry : AddendumBaseEntry {
        
        private string lastStartLocationField;
        
        private string userGameArgumentsField;
        
        private System.DateTime lastUpdatedDateField;
        
        private bool lastUpdatedDateSpecifiedField;
        
        private System.DateTime lastSelectedDateField;
        
        private bool lastSelectedDateSpecifiedField;
        
        private System.DateTime lastViewedPatchNotesDateField;
        
        private bool lastViewedPatchNotesDateSpecifiedField;
        
        private System.DateTime lastPlayedDateField;
        
        private bool lastPlayedDateSpecifiedField;
        
        private bool installingGameField;
        
        private bool showDirectXWarningField;
        
        public GameAddendumEntry() {
            this.installingGameField = false;
            this.showDirectXWarningField = true;
        }
        
        /// <remarks/>
        public string LastStartLocation {
            get {
                return this.lastStartLocationField;
            }
            set {
                this.lastStartLocationField = value;
            }
        }
        
        /// <remarks/>
        public string UserGameArguments {
            get {
                return this.userGameArgumentsField;
            }
            set {
                this.userGameArgumentsField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastUpdatedDate {
            get {
                return this.lastUpdatedDateField;
            }
            set {
                this.lastUpdatedDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastUpdatedDateSpecified {
            get {
                return this.lastUpdatedDateSpecifiedField;
            }
            set {
                this.lastUpdatedDateSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastSelectedDate {
            get {
                return this.lastSelectedDateField;
            }
            set {
                this.lastSelectedDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastSelectedDateSpecified {
            get {
                return this.lastSelectedDateSpecifiedField;
            }
            set {
                this.lastSelectedDateSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastViewedPatchNotesDate {
            get {
                return this.lastViewedPatchNotesDateField;
            }
            set {
                this.lastViewedPatchNotesDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastViewedPatchNotesDateSpecified {
            get {
                return this.lastViewedPatchNotesDateSpecifiedField;
            }
            set {
                this.lastViewedPatchNotesDateSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastPlayedDate {
            get {
                return this.lastPlayedDateField;
            }
            set {
                this.lastPlayedDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastPlayedDateSpecified {
            get {
                return this.lastPlayedDateSpecifiedField;
            }
            set {
                this.lastPlayedDateSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool InstallingGame {
            get {
                return this.installingGameField;
            }
            set {
                this.installingGameField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowDirectXWarning {
            get {
                return this.showDirectXWarningField;
            }
            set {
                this.showDirectXWarningField = value;
            }
        }
    }
}
