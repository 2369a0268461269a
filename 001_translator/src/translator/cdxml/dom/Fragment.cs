namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class fragment {
        
        private object[] itemsField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute("b", typeof(b))]
        [System.Xml.Serialization.XmlElementAttribute("curve", typeof(curve))]
        [System.Xml.Serialization.XmlElementAttribute("graphic", typeof(graphic))]
        [System.Xml.Serialization.XmlElementAttribute("n", typeof(n))]
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlElementAttribute("t", typeof(t))]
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
    public class group {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("altgroup", typeof(altgroup))]
        [System.Xml.Serialization.XmlElementAttribute("arrow", typeof(arrow))]
        [System.Xml.Serialization.XmlElementAttribute("bioshape", typeof(bioshape))]
        [System.Xml.Serialization.XmlElementAttribute("curve", typeof(curve))]
        [System.Xml.Serialization.XmlElementAttribute("fragment", typeof(fragment))]
        [System.Xml.Serialization.XmlElementAttribute("graphic", typeof(graphic))]
        [System.Xml.Serialization.XmlElementAttribute("group", typeof(group))]
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlElementAttribute("plasmidmap", typeof(plasmidmap))]
        [System.Xml.Serialization.XmlElementAttribute("rlogic", typeof(rlogic))]
        [System.Xml.Serialization.XmlElementAttribute("spectrum", typeof(spectrum))]
        [System.Xml.Serialization.XmlElementAttribute("t", typeof(t))]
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class n {
        
        private object[] itemsField;
        
        private string idField;
        
        private string pField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineWidthField;
        
        private string nodeTypeField;
        
        private string labelDisplayField;
        
        private string externalConnectionTypeField;
        
        private string hDotField;
        
        private string hDashField;
        
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlElementAttribute("t", typeof(t))]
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
        public string NodeType {
            get {
                return this.nodeTypeField;
            }
            set {
                this.nodeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelDisplay {
            get {
                return this.labelDisplayField;
            }
            set {
                this.labelDisplayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExternalConnectionType {
            get {
                return this.externalConnectionTypeField;
            }
            set {
                this.externalConnectionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HDot {
            get {
                return this.hDotField;
            }
            set {
                this.hDotField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HDash {
            get {
                return this.hDashField;
            }
            set {
                this.hDashField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class b {
        
        private object[] itemsField;
        
        private string idField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string hashSpacingField;
        
        private string marginWidthField;
        
        private string bondSpacingField;
        
        private string bondSpacingAbsField;
        
        private string bField;
        
        private string eField;
        
        private string orderField;
        
        private bDisplay displayField;
        
        private bDisplay2 display2Field;
        
        private string doublePositionField;
        
        private bConnectivity connectivityField;
        
        private string beginAttachField;
        
        private string endAttachField;
        
        private string crossingBondsField;
        
        public b() {
            this.displayField = bDisplay.Solid;
            this.display2Field = bDisplay2.Solid;
            this.connectivityField = bConnectivity.Unspecified;
        }
        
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
        public string MarginWidth {
            get {
                return this.marginWidthField;
            }
            set {
                this.marginWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BondSpacing {
            get {
                return this.bondSpacingField;
            }
            set {
                this.bondSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BondSpacingAbs {
            get {
                return this.bondSpacingAbsField;
            }
            set {
                this.bondSpacingAbsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string B {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string E {
            get {
                return this.eField;
            }
            set {
                this.eField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bDisplay Display {
            get {
                return this.displayField;
            }
            set {
                this.displayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bDisplay2 Display2 {
            get {
                return this.display2Field;
            }
            set {
                this.display2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DoublePosition {
            get {
                return this.doublePositionField;
            }
            set {
                this.doublePositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bConnectivity Connectivity {
            get {
                return this.connectivityField;
            }
            set {
                this.connectivityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BeginAttach {
            get {
                return this.beginAttachField;
            }
            set {
                this.beginAttachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EndAttach {
            get {
                return this.endAttachField;
            }
            set {
                this.endAttachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CrossingBonds {
            get {
                return this.crossingBondsField;
            }
            set {
                this.crossingBondsField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class altgroup {
        
        private object[] itemsField;
        
        private string idField;
        
        private string zField;
        
        private string textFrameField;
        
        private string groupFrameField;
        
        [System.Xml.Serialization.XmlElementAttribute("fragment", typeof(fragment))]
        [System.Xml.Serialization.XmlElementAttribute("t", typeof(t))]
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
        public string TextFrame {
            get {
                return this.textFrameField;
            }
            set {
                this.textFrameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GroupFrame {
            get {
                return this.groupFrameField;
            }
            set {
                this.groupFrameField = value;
            }
        }
    }
}
