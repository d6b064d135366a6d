namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("CultureConfigMappings", Namespace="", IsNullable=false)]
    public class CultureConfigMappingsType {
        
        private CultureConfigMappingType[] cultureConfigMappingField;
        
        [System.Xml.Serialization.XmlElementAttribute("CultureConfigMapping")]
        public CultureConfigMappingType[] CultureConfigMapping {
            get {
                return this.cultureConfigMappingField;
            }
            set {
                this.cultureConfigMappingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CultureConfigMappingType {
        
        private string[] cultureNameField;
        
        private string configurationGroupNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("CultureName")]
        public string[] CultureName {
            get {
                return this.cultureNameField;
            }
            set {
                this.cultureNameField = value;
            }
        }
        
        public string ConfigurationGroupName {
            get {
                return this.configurationGroupNameField;
            }
            set {
                this.configurationGroupNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class SkinConfig {
        
        private SkinConfigTreeViewSkin treeViewSkinField;
        
        private SkinConfigItemViewSkin itemViewSkinField;
        
        private SkinConfigSplashScreenSkin splashScreenSkinField;
        
        public SkinConfigTreeViewSkin TreeViewSkin {
            get {
                return this.treeViewSkinField;
            }
            set {
                this.treeViewSkinField = value;
            }
        }
        
        public SkinConfigItemViewSkin ItemViewSkin {
            get {
                return this.itemViewSkinField;
            }
            set {
                this.itemViewSkinField = value;
            }
        }
        
        public SkinConfigSplashScreenSkin SplashScreenSkin {
            get {
                return this.splashScreenSkinField;
            }
            set {
                this.splashScreenSkinField = value;
            }
        }
    }
}
