using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using translator.graphics.shapes.builders.configurations;
using translator.utils;
using Point = translator.utils.Point;

namespace translator.cdxml
{
    // SKELETON: to be filled in.
    public class CDXMLEnvironment : translator.Environment
    {
        public static translator.Environment Instance { get { if (myInstance == null) myInstance = new CDXMLEnvironment(); return myInstance; } }

        protected CDXMLEnvironment() { }

        public ParsedElement BackgroundColor { get; set; }
        public ParsedElement ForegroundColor { get; set; }
        public double BoldWidth { get; set; }
        public double BondLength { get; set; }
        public double BondSpacing { get; set; }
        public double HashSpacing { get; set; }
        public double LineWidth { get; set; }
        public double MarginWidth { get; set; }
        public double LabelFontSize { get; set; }
        public double CaptionFontSize { get; set; }
        public string CaptionFont { get; set; }
        public string LabelFont { get; set; }
        public string LabelFace { get; set; }
        public string FileName { get; set; }

        public override void CleanUpEnvironment() { throw new NotImplementedException(); }

        public void AddAttachmentPoint(string fragmentId, ParsedElement node) { throw new NotImplementedException(); }
        public void AddFloatingAttachmentPoint(string nodeId) { throw new NotImplementedException(); }
        public void AddGeometricPlaneObject(string id, ParsedElement element) { throw new NotImplementedException(); }
        public void AddN(translator.cdxml.dom.n node) { throw new NotImplementedException(); }
        public void AddN(translator.cdxml.dom.n node, ParsedElement label) { throw new NotImplementedException(); }
        public void AddParsedElement(ParsedElement element) { throw new NotImplementedException(); }
        public void CalculateBondMitering() { throw new NotImplementedException(); }
        public double CalculateOverlapBondWidth(ParsedElement crossBond, double lineWidth) { throw new NotImplementedException(); }
        public void CheckCrossBond(ParsedElement bond) { throw new NotImplementedException(); }
        public int CountDoubleBonds(string nodeId) { throw new NotImplementedException(); }
        public Region CreateAreaFromCompositeText(CompositeTextConfiguration configuration) { throw new NotImplementedException(); }
        public Region CreateAreaFromText(ParsedElement text) { throw new NotImplementedException(); }
        public List<SegmentConfiguration> CreateConfigurationFromRegion(Region region) { throw new NotImplementedException(); }
        public List<SegmentConfiguration> CreateConfigurationFromRegionObtainingCubicCurves(Region region) { throw new NotImplementedException(); }
        public GraphicsPath CreateTextLayout(string text, double x, double y, string fontName, int style, float size, int alignment) { throw new NotImplementedException(); }
        public List<ParsedElement> FindBeginJoinedBonds(ParsedElement bond) { throw new NotImplementedException(); }
        public List<ParsedElement> FindEndJoinedBonds(ParsedElement bond) { throw new NotImplementedException(); }
        public static Point FixedScale2D(Point a, Point b, double scale) { throw new NotImplementedException(); }
        public double GetAdvance(translator.graphics.Font font, string text) { throw new NotImplementedException(); }
        public ParsedElement GetAttachedText(string nodeId) { throw new NotImplementedException(); }
        public int GetAttachmentPointRank(ParsedElement node) { throw new NotImplementedException(); }
        public JoinPointResult GetBondJoinPointBeginResults(string bondId) { throw new NotImplementedException(); }
        public JoinPointResult GetBondJoinPointEndResults(string bondId) { throw new NotImplementedException(); }
        public string GetCoords(string nodeId) { throw new NotImplementedException(); }
        public List<ParsedElement> GetCrossBonds(string bondId) { throw new NotImplementedException(); }
        public ParsedElement GetGeometricPlaneObject(string id) { throw new NotImplementedException(); }
        public List<ParsedElement> GetJoinedBonds(string nodeId) { throw new NotImplementedException(); }
        public string GetNodeMarginWidth(string nodeId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointCenter1(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointCenter2(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointLeft1(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointLeft2(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointRight1(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointRight2(string bondId) { throw new NotImplementedException(); }
        public List<Point> GetPerimeterOfShape(Region region) { throw new NotImplementedException(); }
        public List<SegmentConfiguration> GetWavySegments(Point begin, Point end, double amplitude) { throw new NotImplementedException(); }
        public bool HasNodeAttachedBonds(string nodeId) { throw new NotImplementedException(); }
        public bool IsAllene(string nodeId) { throw new NotImplementedException(); }
        public bool IsBeginJoined(ParsedElement bond) { throw new NotImplementedException(); }
        public bool IsEndJoined(ParsedElement bond) { throw new NotImplementedException(); }
        public bool IsFloatingAttachmentPoint(string id) { throw new NotImplementedException(); }
        public Point RelocateText(ParsedElement text) { throw new NotImplementedException(); }
        public CompositeTextConfiguration getCompositeTextConfiguration(string textId) { throw new NotImplementedException(); }
    }
}
