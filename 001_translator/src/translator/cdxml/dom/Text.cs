namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class t {
        
        private object[] itemsField;
        
        private string idField;
        
        private string pField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string visibleField;
        
        private string lineStartsField;
        
        private string lineHeightField;
        
        private string captionLineHeightField;
        
        private string justificationField;
        
        private string labelAlignmentField;
        
        private string rotationAngleField;
        
        public t() {
            this.visibleField = "yes";
            this.justificationField = "Left";
        }
        
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlElementAttribute("s", typeof(s))]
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
        public string p {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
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
        public string Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LineStarts {
            get {
                return this.lineStartsField;
            }
            set {
                this.lineStartsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LineHeight {
            get {
                return this.lineHeightField;
            }
            set {
                this.lineHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CaptionLineHeight {
            get {
                return this.captionLineHeightField;
            }
            set {
                this.captionLineHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Justification {
            get {
                return this.justificationField;
            }
            set {
                this.justificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelAlignment {
            get {
                return this.labelAlignmentField;
            }
            set {
                this.labelAlignmentField = value;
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
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class s : System.Xml.Serialization.IXmlSerializable {
        
        private string fontField;
        
        private string sizeField;
        
        private string faceField;
        
        private string colorField;
        
        private string rgbaField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string face {
            get {
                return this.faceField;
            }
            set {
                this.faceField = value;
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
        public string rgba {
            get {
                return this.rgbaField;
            }
            set {
                this.rgbaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        // The run is read by hand because Mono's XmlSerializer drops text that is only white space,
        // and a run such as <s> </s> must keep its space.
        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            this.fontField = reader.GetAttribute("font");
            this.sizeField = reader.GetAttribute("size");
            this.faceField = reader.GetAttribute("face");
            this.colorField = reader.GetAttribute("color");
            this.rgbaField = reader.GetAttribute("rgba");
            this.textField = reader.ReadElementString();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteAttributeString("font", this.fontField);
            writer.WriteAttributeString("size", this.sizeField);
            writer.WriteAttributeString("face", this.faceField);
            writer.WriteAttributeString("color", this.colorField);
            writer.WriteAttributeString("rgba", this.rgbaField);
            writer.WriteString(this.textField);
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class rlogic {
        
        private object[] itemsField;
        
        private string idField;
        
        private string pField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlElementAttribute("s", typeof(s))]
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
        public string p {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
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
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class objecttag {
        
        private t[] tField;
        
        private string tagTypeField;
        
        private bool tagTypeSpecifiedField;
        
        private string nameField;
        
        private string displayNameField;
        
        private string valueField;
        
        private string trackingField;
        
        private string persistentField;
        
        private string positioningTypeField;
        
        private string positioningAngleField;
        
        private string positioningOffsetField;
        
        [System.Xml.Serialization.XmlElementAttribute("t")]
        public t[] t {
            get {
                return this.tField;
            }
            set {
                this.tField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TagType {
            get {
                return this.tagTypeField;
            }
            set {
                this.tagTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TagTypeSpecified {
            get {
                return this.tagTypeSpecifiedField;
            }
            set {
                this.tagTypeSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tracking {
            get {
                return this.trackingField;
            }
            set {
                this.trackingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Persistent {
            get {
                return this.persistentField;
            }
            set {
                this.persistentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PositioningType {
            get {
                return this.positioningTypeField;
            }
            set {
                this.positioningTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PositioningAngle {
            get {
                return this.positioningAngleField;
            }
            set {
                this.positioningAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PositioningOffset {
            get {
                return this.positioningOffsetField;
            }
            set {
                this.positioningOffsetField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class annotation {
    }
}
