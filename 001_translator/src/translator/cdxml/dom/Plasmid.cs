namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class plasmidmap {
        
        private object[] itemsField;
        
        private string idField;
        
        private string pField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string numberBasePairsField;
        
        private string ringRadiusField;
        
        [System.Xml.Serialization.XmlElementAttribute("graphic", typeof(graphic))]
        [System.Xml.Serialization.XmlElementAttribute("plasmidmarker", typeof(plasmidmarker))]
        [System.Xml.Serialization.XmlElementAttribute("plasmidregion", typeof(plasmidregion))]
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
        public string NumberBasePairs {
            get {
                return this.numberBasePairsField;
            }
            set {
                this.numberBasePairsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RingRadius {
            get {
                return this.ringRadiusField;
            }
            set {
                this.ringRadiusField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class plasmidmarker {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("curve", typeof(curve))]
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
    public class plasmidregion {
        
        private string idField;
        
        private string boundingBoxField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineTypeField;
        
        private string fillTypeField;
        
        private string fadePercentField;
        
        private string headSizeField;
        
        private string arrowheadCenterSizeField;
        
        private string arrowheadWidthField;
        
        private string arrowheadHeadField;
        
        private string arrowheadTailField;
        
        private string arrowShaftSpacingField;
        
        private string angularSizeField;
        
        private string head3DField;
        
        private string tail3DField;
        
        private string center3DField;
        
        private string majorAxisEnd3DField;
        
        private string minorAxisEnd3DField;
        
        private string regionStartField;
        
        private string regionEndField;
        
        private string regionOffsetField;
        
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
        public string LineType {
            get {
                return this.lineTypeField;
            }
            set {
                this.lineTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FillType {
            get {
                return this.fillTypeField;
            }
            set {
                this.fillTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FadePercent {
            get {
                return this.fadePercentField;
            }
            set {
                this.fadePercentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeadSize {
            get {
                return this.headSizeField;
            }
            set {
                this.headSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowheadCenterSize {
            get {
                return this.arrowheadCenterSizeField;
            }
            set {
                this.arrowheadCenterSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowheadWidth {
            get {
                return this.arrowheadWidthField;
            }
            set {
                this.arrowheadWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowheadHead {
            get {
                return this.arrowheadHeadField;
            }
            set {
                this.arrowheadHeadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowheadTail {
            get {
                return this.arrowheadTailField;
            }
            set {
                this.arrowheadTailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowShaftSpacing {
            get {
                return this.arrowShaftSpacingField;
            }
            set {
                this.arrowShaftSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AngularSize {
            get {
                return this.angularSizeField;
            }
            set {
                this.angularSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Head3D {
            get {
                return this.head3DField;
            }
            set {
                this.head3DField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tail3D {
            get {
                return this.tail3DField;
            }
            set {
                this.tail3DField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Center3D {
            get {
                return this.center3DField;
            }
            set {
                this.center3DField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MajorAxisEnd3D {
            get {
                return this.majorAxisEnd3DField;
            }
            set {
                this.majorAxisEnd3DField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinorAxisEnd3D {
            get {
                return this.minorAxisEnd3DField;
            }
            set {
                this.minorAxisEnd3DField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RegionStart {
            get {
                return this.regionStartField;
            }
            set {
                this.regionStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RegionEnd {
            get {
                return this.regionEndField;
            }
            set {
                this.regionEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RegionOffset {
            get {
                return this.regionOffsetField;
            }
            set {
                this.regionOffsetField = value;
            }
        }
    }
}
