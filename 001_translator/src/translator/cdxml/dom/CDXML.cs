namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class CDXML {
        
        private colortable colortableField;
        
        private fonttable fonttableField;
        
        private page[] pageField;
        
        private string boundingBoxField;
        
        private string nameField;
        
        private string bondLengthField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string bondSpacingField;
        
        private string hashSpacingField;
        
        private string marginWidthField;
        
        private string labelFontField;
        
        private string labelSizeField;
        
        private string labelFaceField;
        
        private string captionFontField;
        
        private string captionSizeField;
        
        [System.Xml.Serialization.XmlElementAttribute("colortable")]
        public colortable colortable {
            get {
                return this.colortableField;
            }
            set {
                this.colortableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fonttable")]
        public fonttable fonttable {
            get {
                return this.fonttableField;
            }
            set {
                this.fonttableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("page")]
        public page[] page {
            get {
                return this.pageField;
            }
            set {
                this.pageField = value;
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
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BondLength {
            get {
                return this.bondLengthField;
            }
            set {
                this.bondLengthField = value;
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
        public string BondSpacing {
            get {
                return this.bondSpacingField;
            }
            set {
                this.bondSpacingField = value;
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
        public string LabelFont {
            get {
                return this.labelFontField;
            }
            set {
                this.labelFontField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelSize {
            get {
                return this.labelSizeField;
            }
            set {
                this.labelSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelFace {
            get {
                return this.labelFaceField;
            }
            set {
                this.labelFaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CaptionFont {
            get {
                return this.captionFontField;
            }
            set {
                this.captionFontField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CaptionSize {
            get {
                return this.captionSizeField;
            }
            set {
                this.captionSizeField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class page {
        
        private object[] itemsField;
        
        private string idField;
        
        private string boundingBoxField;
        
        private string boundsInParentField;
        
        private string widthPagesField;
        
        private string heightPagesField;
        
        private string pageOverlapField;
        
        [System.Xml.Serialization.XmlElementAttribute("altgroup", typeof(altgroup))]
        [System.Xml.Serialization.XmlElementAttribute("arrow", typeof(arrow))]
        [System.Xml.Serialization.XmlElementAttribute("bioshape", typeof(bioshape))]
        [System.Xml.Serialization.XmlElementAttribute("border", typeof(border))]
        [System.Xml.Serialization.XmlElementAttribute("constraint", typeof(constraint))]
        [System.Xml.Serialization.XmlElementAttribute("curve", typeof(curve))]
        [System.Xml.Serialization.XmlElementAttribute("embeddedobject", typeof(embeddedobject))]
        [System.Xml.Serialization.XmlElementAttribute("fragment", typeof(fragment))]
        [System.Xml.Serialization.XmlElementAttribute("geometry", typeof(geometry))]
        [System.Xml.Serialization.XmlElementAttribute("graphic", typeof(graphic))]
        [System.Xml.Serialization.XmlElementAttribute("group", typeof(group))]
        [System.Xml.Serialization.XmlElementAttribute("objecttag", typeof(objecttag))]
        [System.Xml.Serialization.XmlElementAttribute("plasmidmap", typeof(plasmidmap))]
        [System.Xml.Serialization.XmlElementAttribute("rlogic", typeof(rlogic))]
        [System.Xml.Serialization.XmlElementAttribute("spectrum", typeof(spectrum))]
        [System.Xml.Serialization.XmlElementAttribute("stoichiometrygrid", typeof(stoichiometrygrid))]
        [System.Xml.Serialization.XmlElementAttribute("t", typeof(t))]
        [System.Xml.Serialization.XmlElementAttribute("table", typeof(table))]
        [System.Xml.Serialization.XmlElementAttribute("tlcplate", typeof(tlcplate))]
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
        public string BoundsInParent {
            get {
                return this.boundsInParentField;
            }
            set {
                this.boundsInParentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WidthPages {
            get {
                return this.widthPagesField;
            }
            set {
                this.widthPagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeightPages {
            get {
                return this.heightPagesField;
            }
            set {
                this.heightPagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PageOverlap {
            get {
                return this.pageOverlapField;
            }
            set {
                this.pageOverlapField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class fonttable {
        
        private font[] fontField;
        
        [System.Xml.Serialization.XmlElementAttribute("font")]
        public font[] font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class font {
        
        private string idField;
        
        private string charsetField;
        
        private string nameField;
        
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
        public string charset {
            get {
                return this.charsetField;
            }
            set {
                this.charsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class colortable {
        
        private color[] colorField;
        
        [System.Xml.Serialization.XmlElementAttribute("color")]
        public color[] color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class color {
        
        private string rField;
        
        private string gField;
        
        private string bField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string r {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string g {
            get {
                return this.gField;
            }
            set {
                this.gField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }
    }
}
