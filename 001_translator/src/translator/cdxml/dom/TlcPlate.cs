namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class tlcplate {
        
        private object[] itemsField;
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string hashSpacingField;
        
        private string topLeftField;
        
        private string topRightField;
        
        private string bottomRightField;
        
        private string bottomLeftField;
        
        private string originFractionField;
        
        private string solventFrontFractionField;
        
        private string showOriginField;
        
        private string showSolventFrontField;
        
        private string showBordersField;
        
        private string showSideTicksField;
        
        private string transparentField;
        
        [System.Xml.Serialization.XmlElementAttribute("tlclane", typeof(tlclane))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BoundingBox {
            get {
                return this.boundingBoxField;
            }
            set {
                this.boundingBoxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Z {
            get {
                return this.zField;
            }
            set {
                this.zField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fgRGBA {
            get {
                return this.fgRGBAField;
            }
            set {
                this.fgRGBAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LineWidth {
            get {
                return this.lineWidthField;
            }
            set {
                this.lineWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BoldWidth {
            get {
                return this.boldWidthField;
            }
            set {
                this.boldWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HashSpacing {
            get {
                return this.hashSpacingField;
            }
            set {
                this.hashSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TopLeft {
            get {
                return this.topLeftField;
            }
            set {
                this.topLeftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TopRight {
            get {
                return this.topRightField;
            }
            set {
                this.topRightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BottomRight {
            get {
                return this.bottomRightField;
            }
            set {
                this.bottomRightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BottomLeft {
            get {
                return this.bottomLeftField;
            }
            set {
                this.bottomLeftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OriginFraction {
            get {
                return this.originFractionField;
            }
            set {
                this.originFractionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SolventFrontFraction {
            get {
                return this.solventFrontFractionField;
            }
            set {
                this.solventFrontFractionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShowOrigin {
            get {
                return this.showOriginField;
            }
            set {
                this.showOriginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShowSolventFront {
            get {
                return this.showSolventFrontField;
            }
            set {
                this.showSolventFrontField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShowBorders {
            get {
                return this.showBordersField;
            }
            set {
                this.showBordersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShowSideTicks {
            get {
                return this.showSideTicksField;
            }
            set {
                this.showSideTicksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Transparent {
            get {
                return this.transparentField;
            }
            set {
                this.transparentField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class tlclane {
        
        private object[] itemsField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute("tlcspot", typeof(tlcspot))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class embeddedobject {
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string rotationAngleField;
        
        private string jPEGField;
        
        private string gIFField;
        
        private string pNGField;
        
        private string tIFFField;
        
        private string bMPField;
        
        private string windowsMetafileField;
        
        private string compressedEnhancedMetafileField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BoundingBox {
            get {
                return this.boundingBoxField;
            }
            set {
                this.boundingBoxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Z {
            get {
                return this.zField;
            }
            set {
                this.zField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RotationAngle {
            get {
                return this.rotationAngleField;
            }
            set {
                this.rotationAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string JPEG {
            get {
                return this.jPEGField;
            }
            set {
                this.jPEGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GIF {
            get {
                return this.gIFField;
            }
            set {
                this.gIFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PNG {
            get {
                return this.pNGField;
            }
            set {
                this.pNGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TIFF {
            get {
                return this.tIFFField;
            }
            set {
                this.tIFFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BMP {
            get {
                return this.bMPField;
            }
            set {
                this.bMPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WindowsMetafile {
            get {
                return this.windowsMetafileField;
            }
            set {
                this.windowsMetafileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompressedEnhancedMetafile {
            get {
                return this.compressedEnhancedMetafileField;
            }
            set {
                this.compressedEnhancedMetafileField = value;
            }
        }
    }
}
