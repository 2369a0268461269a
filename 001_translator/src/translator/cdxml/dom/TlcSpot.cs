namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class tlcspot {
        
        private object[] itemsField;
        
        private string idField;
        
        private string visibleField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string bgRGBAField;
        
        private string widthField;
        
        private string heightField;
        
        private string tailField;
        
        private string rfField;
        
        private string showRfField;
        
        private string curveTypeField;
        
        private string zField;
        
        public tlcspot() {
            this.visibleField = "yes";
            this.showRfField = "no";
        }
        
        [System.Xml.Serialization.XmlElementAttribute("annotation", typeof(annotation))]
        [System.Xml.Serialization.XmlElementAttribute("embeddedobject", typeof(embeddedobject))]
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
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
        public string Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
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
        public string bgRGBA {
            get {
                return this.bgRGBAField;
            }
            set {
                this.bgRGBAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tail {
            get {
                return this.tailField;
            }
            set {
                this.tailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rf {
            get {
                return this.rfField;
            }
            set {
                this.rfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShowRf {
            get {
                return this.showRfField;
            }
            set {
                this.showRfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CurveType {
            get {
                return this.curveTypeField;
            }
            set {
                this.curveTypeField = value;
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
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class templategrid {
        
        private string extentField;
        
        private string paneHeightField;
        
        private string numRowsField;
        
        private string numColumnsField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PaneHeight {
            get {
                return this.paneHeightField;
            }
            set {
                this.paneHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NumRows {
            get {
                return this.numRowsField;
            }
            set {
                this.numRowsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NumColumns {
            get {
                return this.numColumnsField;
            }
            set {
                this.numColumnsField = value;
            }
        }
    }
}
