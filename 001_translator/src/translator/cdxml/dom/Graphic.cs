namespace translator.cdxml.dom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class graphic {
        
        private object[] itemsField;
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string supersededByField;
        
        private string graphicTypeField;
        
        private string lineTypeField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string hashSpacingField;
        
        private string arrowTypeField;
        
        private string headSizeField;
        
        private string angularSizeField;
        
        private string rectangleTypeField;
        
        private string cornerRadiusField;
        
        private string shadowSizeField;
        
        private string fadePercentField;
        
        private string ovalTypeField;
        
        private string orbitalTypeField;
        
        private string bracketTypeField;
        
        private string lipSizeField;
        
        private string symbolTypeField;
        
        private string majorAxisEnd3DField;
        
        private string minorAxisEnd3DField;
        
        private string center3DField;
        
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
        public string SupersededBy {
            get {
                return this.supersededByField;
            }
            set {
                this.supersededByField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GraphicType {
            get {
                return this.graphicTypeField;
            }
            set {
                this.graphicTypeField = value;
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
        public string ArrowType {
            get {
                return this.arrowTypeField;
            }
            set {
                this.arrowTypeField = value;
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
        public string AngularSize {
            get {
                return this.angularSizeField;
            }
            set {
                this.angularSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RectangleType {
            get {
                return this.rectangleTypeField;
            }
            set {
                this.rectangleTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CornerRadius {
            get {
                return this.cornerRadiusField;
            }
            set {
                this.cornerRadiusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShadowSize {
            get {
                return this.shadowSizeField;
            }
            set {
                this.shadowSizeField = value;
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
        public string OvalType {
            get {
                return this.ovalTypeField;
            }
            set {
                this.ovalTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OrbitalType {
            get {
                return this.orbitalTypeField;
            }
            set {
                this.orbitalTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BracketType {
            get {
                return this.bracketTypeField;
            }
            set {
                this.bracketTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LipSize {
            get {
                return this.lipSizeField;
            }
            set {
                this.lipSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SymbolType {
            get {
                return this.symbolTypeField;
            }
            set {
                this.symbolTypeField = value;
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
        public string Center3D {
            get {
                return this.center3DField;
            }
            set {
                this.center3DField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class arrow {
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string lineTypeField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string hashSpacingField;
        
        private string fillTypeField;
        
        private string fadePercentField;
        
        private string arrowheadHeadField;
        
        private string arrowheadTailField;
        
        private string arrowheadTypeField;
        
        private string headSizeField;
        
        private string arrowheadCenterSizeField;
        
        private string arrowheadWidthField;
        
        private string arrowShaftSpacingField;
        
        private string arrowEquilibriumRatioField;
        
        private string angularSizeField;
        
        private string head3DField;
        
        private string tail3DField;
        
        private string center3DField;
        
        private string majorAxisEnd3DField;
        
        private string minorAxisEnd3DField;
        
        private string noGoField;
        
        private string dipoleField;
        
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
        public string LineType {
            get {
                return this.lineTypeField;
            }
            set {
                this.lineTypeField = value;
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
        public string ArrowheadType {
            get {
                return this.arrowheadTypeField;
            }
            set {
                this.arrowheadTypeField = value;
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
        public string ArrowShaftSpacing {
            get {
                return this.arrowShaftSpacingField;
            }
            set {
                this.arrowShaftSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowEquilibriumRatio {
            get {
                return this.arrowEquilibriumRatioField;
            }
            set {
                this.arrowEquilibriumRatioField = value;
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
        public string NoGo {
            get {
                return this.noGoField;
            }
            set {
                this.noGoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Dipole {
            get {
                return this.dipoleField;
            }
            set {
                this.dipoleField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class curve {
        
        private string idField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string curvePointsField;
        
        private string curveTypeField;
        
        private string closedField;
        
        private string lineTypeField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string hashSpacingField;
        
        private string fillTypeField;
        
        private string fadePercentField;
        
        private string curveSpacingField;
        
        private string arrowheadTypeField;
        
        private string arrowheadHeadField;
        
        private string arrowheadTailField;
        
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
        public string CurvePoints {
            get {
                return this.curvePointsField;
            }
            set {
                this.curvePointsField = value;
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
        public string Closed {
            get {
                return this.closedField;
            }
            set {
                this.closedField = value;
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
        public string CurveSpacing {
            get {
                return this.curveSpacingField;
            }
            set {
                this.curveSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrowheadType {
            get {
                return this.arrowheadTypeField;
            }
            set {
                this.arrowheadTypeField = value;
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
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class bioshape {
        
        private object[] itemsField;
        
        private string idField;
        
        private string boundingBoxField;
        
        private string zField;
        
        private string colorField;
        
        private string fgRGBAField;
        
        private string bioShapeTypeField;
        
        private string xyzField;
        
        private string majorAxisEnd3DField;
        
        private string minorAxisEnd3DField;
        
        private string lineTypeField;
        
        private string lineWidthField;
        
        private string boldWidthField;
        
        private string hashSpacingField;
        
        private string fillTypeField;
        
        private string fadePercentField;
        
        private string neckWidthField;
        
        private string cylinderWidthField;
        
        private string cylinderHeightField;
        
        private string cylinderDistanceField;
        
        private string pipeWidthField;
        
        private string helixProteinExtraField;
        
        private string dNAWaveHeightField;
        
        private string dNAWaveLengthField;
        
        private string dNAWaveOffsetField;
        
        private string dNAWaveWidthField;
        
        private string membraneElementSizeField;
        
        private string membraneStartAngleField;
        
        private string membraneEndAngleField;
        
        private string gproteinUpperHeightField;
        
        private string gproteinLowerHeightField;
        
        private string enzymeReceptorSizeField;
        
        [System.Xml.Serialization.XmlElementAttribute("curve", typeof(curve))]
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
        public string BioShapeType {
            get {
                return this.bioShapeTypeField;
            }
            set {
                this.bioShapeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xyz {
            get {
                return this.xyzField;
            }
            set {
                this.xyzField = value;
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
        public string LineType {
            get {
                return this.lineTypeField;
            }
            set {
                this.lineTypeField = value;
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
        public string NeckWidth {
            get {
                return this.neckWidthField;
            }
            set {
                this.neckWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CylinderWidth {
            get {
                return this.cylinderWidthField;
            }
            set {
                this.cylinderWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CylinderHeight {
            get {
                return this.cylinderHeightField;
            }
            set {
                this.cylinderHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CylinderDistance {
            get {
                return this.cylinderDistanceField;
            }
            set {
                this.cylinderDistanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PipeWidth {
            get {
                return this.pipeWidthField;
            }
            set {
                this.pipeWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HelixProteinExtra {
            get {
                return this.helixProteinExtraField;
            }
            set {
                this.helixProteinExtraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DNAWaveHeight {
            get {
                return this.dNAWaveHeightField;
            }
            set {
                this.dNAWaveHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DNAWaveLength {
            get {
                return this.dNAWaveLengthField;
            }
            set {
                this.dNAWaveLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DNAWaveOffset {
            get {
                return this.dNAWaveOffsetField;
            }
            set {
                this.dNAWaveOffsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DNAWaveWidth {
            get {
                return this.dNAWaveWidthField;
            }
            set {
                this.dNAWaveWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MembraneElementSize {
            get {
                return this.membraneElementSizeField;
            }
            set {
                this.membraneElementSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MembraneStartAngle {
            get {
                return this.membraneStartAngleField;
            }
            set {
                this.membraneStartAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MembraneEndAngle {
            get {
                return this.membraneEndAngleField;
            }
            set {
                this.membraneEndAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GproteinUpperHeight {
            get {
                return this.gproteinUpperHeightField;
            }
            set {
                this.gproteinUpperHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GproteinLowerHeight {
            get {
                return this.gproteinLowerHeightField;
            }
            set {
                this.gproteinLowerHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EnzymeReceptorSize {
            get {
                return this.enzymeReceptorSizeField;
            }
            set {
                this.enzymeReceptorSizeField = value;
            }
        }
    }
}
