namespace TALNOVIO.Launcher.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SkinConfigTreeViewSkin {
        
        private SkinConfigTreeViewSkinNode topLevelField;
        
        private SkinConfigTreeViewSkinNode childNodeField;
        
        private string backgroundImageField;
        
        private string noStatusSetIconField;
        
        private string noStatusSetIconSelectedField;
        
        private string readyToPlayIconField;
        
        private string readyToPlayIconSelectedField;
        
        private string readyToPlayRecentlyUpdatedIconField;
        
        private string processingIconField;
        
        private string processingIconSelectedField;
        
        private string inputRequiredIconField;
        
        private string inputRequiredIconSelectedField;
        
        private string topLevelHeaderImageField;
        
        private string topLevelHotTrackImageField;
        
        private string childNotSelectedImageField;
        
        private string childSelectedImageField;
        
        private string childHotTrackedImageField;
        
        /// <remarks/>
        public SkinConfigTreeViewSkinNode TopLevel {
            get {
                return this.topLevelField;
            }
            set {
                this.topLevelField = value;
            }
        }
        
        /// <remarks/>
        public SkinConfigTreeViewSkinNode ChildNode {
            get {
                return this.childNodeField;
            }
            set {
                this.childNodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackgroundImage {
            get {
                return this.backgroundImageField;
            }
            set {
                this.backgroundImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NoStatusSetIcon {
            get {
                return this.noStatusSetIconField;
            }
            set {
                this.noStatusSetIconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NoStatusSetIconSelected {
            get {
                return this.noStatusSetIconSelectedField;
            }
            set {
                this.noStatusSetIconSelectedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReadyToPlayIcon {
            get {
                return this.readyToPlayIconField;
            }
            set {
                this.readyToPlayIconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReadyToPlayIconSelected {
            get {
                return this.readyToPlayIconSelectedField;
            }
            set {
                this.readyToPlayIconSelectedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReadyToPlayRecentlyUpdatedIcon {
            get {
                return this.readyToPlayRecentlyUpdatedIconField;
            }
            set {
                this.readyToPlayRecentlyUpdatedIconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProcessingIcon {
            get {
                return this.processingIconField;
            }
            set {
                this.processingIconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProcessingIconSelected {
            get {
                return this.processingIconSelectedField;
            }
            set {
                this.processingIconSelectedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InputRequiredIcon {
            get {
                return this.inputRequiredIconField;
            }
            set {
                this.inputRequiredIconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InputRequiredIconSelected {
            get {
                return this.inputRequiredIconSelectedField;
            }
            set {
                this.inputRequiredIconSelectedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TopLevelHeaderImage {
            get {
                return this.topLevelHeaderImageField;
            }
            set {
                this.topLevelHeaderImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TopLevelHotTrackImage {
            get {
                return this.topLevelHotTrackImageField;
            }
            set {
                this.topLevelHotTrackImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ChildNotSelectedImage {
            get {
                return this.childNotSelectedImageField;
            }
            set {
                this.childNotSelectedImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ChildSelectedImage {
            get {
                return this.childSelectedImageField;
            }
            set {
                this.childSelectedImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ChildHotTrackedImage {
            get {
                return this.childHotTrackedImageField;
            }
            set {
                this.childHotTrackedImageField = value;
            }
        }
        
        public System.Drawing.Image CreateBackgroundImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.backgroundImageField);
        }
        
        public System.Drawing.Image CreateNoStatusSetIcon() {
            return SkinConfigTreeViewSkin.LoadImage(this.noStatusSetIconField);
        }
        
        public System.Drawing.Image CreateNoStatusSetIconSelected() {
            return SkinConfigTreeViewSkin.LoadImage(this.noStatusSetIconSelectedField);
        }
        
        public System.Drawing.Image CreateReadyToPlayIcon() {
            return SkinConfigTreeViewSkin.LoadImage(this.readyToPlayIconField);
        }
        
        public System.Drawing.Image CreateReadyToPlayIconSelected() {
            return SkinConfigTreeViewSkin.LoadImage(this.readyToPlayIconSelectedField);
        }
        
        public System.Drawing.Image CreateReadyToPlayRecentlyUpdatedIcon() {
            return SkinConfigTreeViewSkin.LoadImage(this.readyToPlayRecentlyUpdatedIconField);
        }
        
        public System.Drawing.Image CreateProcessingIcon() {
            return SkinConfigTreeViewSkin.LoadImage(this.processingIconField);
        }
        
        public System.Drawing.Image CreateProcessingIconSelected() {
            return SkinConfigTreeViewSkin.LoadImage(this.processingIconSelectedField);
        }
        
        public System.Drawing.Image CreateInputRequiredIcon() {
            return SkinConfigTreeViewSkin.LoadImage(this.inputRequiredIconField);
        }
        
        public System.Drawing.Image CreateInputRequiredIconSelected() {
            return SkinConfigTreeViewSkin.LoadImage(this.inputRequiredIconSelectedField);
        }
        
        public System.Drawing.Image CreateTopLevelHeaderImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.topLevelHeaderImageField);
        }
        
        public System.Drawing.Image CreateTopLevelHotTrackImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.topLevelHotTrackImageField);
        }
        
        public System.Drawing.Image CreateChildNotSelectedImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.childNotSelectedImageField);
        }
        
        public System.Drawing.Image CreateChildSelectedImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.childSelectedImageField);
        }
        
        public System.Drawing.Image CreateChildHotTrackedImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.childHotTrackedImageField);
        }
        
        public System.Drawing.Font CreateTopLevelFont() {
            return this.TopLevel.CreateFont();
        }
        
        public System.Drawing.Font CreateChildFont() {
            return this.ChildNode.CreateFont();
        }
        
        /// <summary>
        /// Image files are named relative to the Skins folder; an unnamed image gives null.
        /// </summary>
        internal static System.Drawing.Image LoadImage(string filename) {
            if (string.IsNullOrEmpty(filename)) {
                return null;
            }
            return System.Drawing.Image.FromFile(System.IO.Path.Combine(Constants.SkinsDirectory, filename));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SkinConfigTreeViewSkinNode {
        
        private string fontNameField;
        
        private int fontSizeField;
        
        private bool boldField;
        
        private int noIconPaddingField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FontName {
            get {
                return this.fontNameField;
            }
            set {
                this.fontNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FontSize {
            get {
                return this.fontSizeField;
            }
            set {
                this.fontSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Bold {
            get {
                return this.boldField;
            }
            set {
                this.boldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NoIconPadding {
            get {
                return this.noIconPaddingField;
            }
            set {
                this.noIconPaddingField = value;
            }
        }
        
        /// <summary>
        /// FontSize is in pixels, as the tree's row height is worked out from it.
        /// </summary>
        public System.Drawing.Font CreateFont() {
            return new System.Drawing.Font(this.FontName, this.FontSize, this.Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SkinConfigItemViewSkin {
        
        private string backgroundImageField;
        
        private uint indentField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackgroundImage {
            get {
                return this.backgroundImageField;
            }
            set {
                this.backgroundImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Indent {
            get {
                return this.indentField;
            }
            set {
                this.indentField = value;
            }
        }
        
        public System.Drawing.Image CreateBackgroundImage() {
            return SkinConfigTreeViewSkin.LoadImage(this.backgroundImageField);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SkinConfigSplashScreenSkin {
    }
}
