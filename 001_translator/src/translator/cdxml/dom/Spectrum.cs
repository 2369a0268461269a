namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class spectrum {
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string xSpacingField;
        
        private string xLowField;
        
        private string xTypeField;
        
        private string yTypeField;
        
        private string xAxisLabelField;
        
        private string yAxisLabelField;
        
        private string classField;
        
        private object[] textField;
        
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
        public string XSpacing {
            get {
                return this.xSpacingField;
            }
            set {
                this.xSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string XLow {
            get {
                return this.xLowField;
            }
            set {
                this.xLowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string XType {
            get {
                return this.xTypeField;
            }
            set {
                this.xTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string YType {
            get {
                return this.yTypeField;
            }
            set {
                this.yTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string XAxisLabel {
            get {
                return this.xAxisLabelField;
            }
            set {
                this.xAxisLabelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string YAxisLabel {
            get {
                return this.yAxisLabelField;
            }
            set {
                this.yAxisLabelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlTextAttribute(typeof(string))]
        public object[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class constraint {
        
        private object[] itemsField;
        
        private string idField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineWidthField;
        
        private string hashSpacingField;
        
        private string constraintTypeField;
        
        private string constraintMinField;
        
        private string constraintMaxField;
        
        private string basisObjectsField;
        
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
        public string HashSpacing {
            get {
                return this.hashSpacingField;
            }
            set {
                this.hashSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ConstraintType {
            get {
                return this.constraintTypeField;
            }
            set {
                this.constraintTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ConstraintMin {
            get {
                return this.constraintMinField;
            }
            set {
                this.constraintMinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ConstraintMax {
            get {
                return this.constraintMaxField;
            }
            set {
                this.constraintMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BasisObjects {
            get {
                return this.basisObjectsField;
            }
            set {
                this.basisObjectsField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class geometry {
        
        private object[] itemsField;
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineWidthField;
        
        private string geometricFeatureField;
        
        private string relationValueField;
        
        private string basisObjectsField;
        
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
        public string GeometricFeature {
            get {
                return this.geometricFeatureField;
            }
            set {
                this.geometricFeatureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RelationValue {
            get {
                return this.relationValueField;
            }
            set {
                this.relationValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BasisObjects {
            get {
                return this.basisObjectsField;
            }
            set {
                this.basisObjectsField = value;
            }
        }
    }
}
