using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using GdiPlusHelper.Dom;

using translator.graphics.shapes.builders.configurations;
using translator.processors.cdxml;
using translator.utils;
using Point = translator.utils.Point;

namespace translator.cdxml
{
    /// <summary>
    /// The per-document environment of the CDXML translation. CDXMLParser fills it while it
    /// parses a document (document defaults, nodes, bonds, attachment points and geometric
    /// planes) and the CDXML processors read it back: node positions and labels, the bonds met
    /// at each atom, the mitering of bonds at their atoms and crossings, and text geometry.
    /// </summary>
    public class CDXMLEnvironment : translator.Environment
    {
        private const string DOUBLE_BOND_ORDER = "2";
        /// <summary>Text is laid out this many times larger and scaled back, for precision.</summary>
        private const float LAYOUT_SCALE = 10;
        /// <summary>A capital whose foot marks the baseline.</summary>
        private const string BASELINE_REFERENCE = "H";
        /// <summary>Size of sub- and superscripts, as the text is drawn.</summary>
        private const double SUB_SUPERSCRIPT_SIZE = 0.75;
        /// <summary>Handles a third of the chord, the length that follows a smooth curve.</summary>
        private const int CURVE_SMOOTHNESS = 67;
        /// <summary>How far a fitted curve may stray from the outline.</summary>
        private const double CURVE_PRECISION = 0.1;

        /// <summary>
        /// The one shared environment. It exists before the first parse, because the reader sets
        /// the preferences on it first.
        /// </summary>
        public static translator.Environment Instance { get { if (myInstance == null) myInstance = new CDXMLEnvironment(); return myInstance; } }

        /// <summary>Nodes by id, with the page offset already in their position.</summary>
        private Dictionary<string, translator.cdxml.dom.n> myNodes = new Dictionary<string, translator.cdxml.dom.n>();
        /// <summary>Label text of a node, by node id.</summary>
        private Dictionary<string, ParsedElement> myAttachedTexts = new Dictionary<string, ParsedElement>();
        /// <summary>Every element registered, in parse order (the parser registers bonds).</summary>
        private List<ParsedElement> myParsedElements = new List<ParsedElement>();
        /// <summary>The bonds that meet at a node, by node id, in parse order.</summary>
        private Dictionary<string, List<ParsedElement>> myJoinedBonds = new Dictionary<string, List<ParsedElement>>();
        /// <summary>External connection points of each fragment, in the order they were met.</summary>
        private Dictionary<string, List<ParsedElement>> myAttachmentPoints = new Dictionary<string, List<ParsedElement>>();
        private List<string> myFloatingAttachmentPoints = new List<string>();
        private Dictionary<string, ParsedElement> myGeometricPlaneObjects = new Dictionary<string, ParsedElement>();
        /// <summary>The bonds crossing over a bond, by the id of the bond under them.</summary>
        private Dictionary<string, List<ParsedElement>> myCrossBonds = new Dictionary<string, List<ParsedElement>>();
        /// <summary>Begin and end corners of the overlap area of each bond crossing over another.</summary>
        private Dictionary<string, JoinPointResult[]> myOverlapJoinPoints = new Dictionary<string, JoinPointResult[]>();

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

        /// <summary>
        /// Forgets everything the previous document left: its defaults and all it registered, so
        /// each document is read as by a fresh environment. The shadow ratio of the preferences is
        /// kept.
        /// </summary>
        public override void CleanUpEnvironment()
        {
            BackgroundColor = null;
            ForegroundColor = null;
            BoldWidth = 0;
            BondLength = 0;
            BondSpacing = 0;
            HashSpacing = 0;
            LineWidth = 0;
            MarginWidth = 0;
            LabelFontSize = 0;
            CaptionFontSize = 0;
            CaptionFont = null;
            LabelFont = null;
            LabelFace = null;
            FileName = null;
            myNodes.Clear();
            myAttachedTexts.Clear();
            myParsedElements.Clear();
            myJoinedBonds.Clear();
            myAttachmentPoints.Clear();
            myFloatingAttachmentPoints.Clear();
            myGeometricPlaneObjects.Clear();
            myJoinPoints.Clear();
            myCrossBonds.Clear();
            myOverlapJoinPoints.Clear();
        }

        public void AddAttachmentPoint(string fragmentId, ParsedElement node)
        {
            string key = fragmentId ?? string.Empty;
            if (!myAttachmentPoints.ContainsKey(key))
            {
                myAttachmentPoints.Add(key, new List<ParsedElement>());
            }
            myAttachmentPoints[key].Add(node);
        }

        public void AddFloatingAttachmentPoint(string nodeId)
        {
            myFloatingAttachmentPoints.Add(nodeId);
        }

        public void AddGeometricPlaneObject(string id, ParsedElement element)
        {
            myGeometricPlaneObjects[id] = element;
        }

        public void AddN(translator.cdxml.dom.n node)
        {
            myNodes[node.id] = node;
        }

        /// <summary>
        /// Registers a node together with the text that labels it.
        /// </summary>
        public void AddN(translator.cdxml.dom.n node, ParsedElement label)
        {
            AddN(node);
            myAttachedTexts[node.id] = label;
        }

        /// <summary>
        /// Registers a parsed element; a bond (an element with B and E) is also filed under both
        /// of its atoms.
        /// </summary>
        public void AddParsedElement(ParsedElement element)
        {
            myParsedElements.Add(element);
            if (element.HasAttribute("B") && element.HasAttribute("E"))
            {
                foreach (string nodeId in new string[] { element.GetAttribute("B"), element.GetAttribute("E") })
                {
                    if (!myJoinedBonds.ContainsKey(nodeId))
                    {
                        myJoinedBonds.Add(nodeId, new List<ParsedElement>());
                    }
                    if (!myJoinedBonds[nodeId].Contains(element))
                    {
                        myJoinedBonds[nodeId].Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// The position of a node as "x y", or null for an id that is no registered node.
        /// </summary>
        public string GetCoords(string nodeId)
        {
            translator.cdxml.dom.n node;
            if (nodeId != null && myNodes.TryGetValue(nodeId, out node))
            {
                return node.p;
            }
            return null;
        }

        /// <summary>
        /// The bonds that meet at a node (the empty list for a node without bonds).
        /// </summary>
        public List<ParsedElement> GetJoinedBonds(string nodeId)
        {
            List<ParsedElement> bonds;
            if (nodeId != null && myJoinedBonds.TryGetValue(nodeId, out bonds))
            {
                return new List<ParsedElement>(bonds);
            }
            return new List<ParsedElement>();
        }

        public bool HasNodeAttachedBonds(string nodeId)
        {
            return GetJoinedBonds(nodeId).Count > 0;
        }

        /// <summary>
        /// The bonds at the begin atom of a bond, the bond itself among them.
        /// </summary>
        public List<ParsedElement> FindBeginJoinedBonds(ParsedElement bond)
        {
            return GetJoinedBonds(bond.GetAttribute("B"));
        }

        /// <summary>
        /// The bonds at the end atom of a bond, the bond itself among them.
        /// </summary>
        public List<ParsedElement> FindEndJoinedBonds(ParsedElement bond)
        {
            return GetJoinedBonds(bond.GetAttribute("E"));
        }

        /// <summary>
        /// Whether another bond meets this one at its begin atom.
        /// </summary>
        public bool IsBeginJoined(ParsedElement bond)
        {
            return FindBeginJoinedBonds(bond).Count > 1;
        }

        /// <summary>
        /// Whether another bond meets this one at its end atom.
        /// </summary>
        public bool IsEndJoined(ParsedElement bond)
        {
            return FindEndJoinedBonds(bond).Count > 1;
        }

        /// <summary>
        /// The number of double bonds at a node.
        /// </summary>
        public int CountDoubleBonds(string nodeId)
        {
            int count = 0;
            foreach (ParsedElement bond in GetJoinedBonds(nodeId))
            {
                if (bond.GetAttribute("Order").Equals(DOUBLE_BOND_ORDER))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Whether a node is the centre of an allene: it has two bonds, both double.
        /// </summary>
        public bool IsAllene(string nodeId)
        {
            return GetJoinedBonds(nodeId).Count == 2 && CountDoubleBonds(nodeId) == 2;
        }

        /// <summary>
        /// The text that labels a node, or null for an unlabelled node.
        /// </summary>
        public ParsedElement GetAttachedText(string nodeId)
        {
            ParsedElement text;
            if (nodeId != null && myAttachedTexts.TryGetValue(nodeId, out text))
            {
                return text;
            }
            return null;
        }

        /// <summary>
        /// The margin that the bonds at a node keep from its label: the largest MarginWidth of
        /// its bonds, or null when none of them sets one (the document margin then applies).
        /// </summary>
        public string GetNodeMarginWidth(string nodeId)
        {
            string result = null;
            foreach (ParsedElement bond in GetJoinedBonds(nodeId))
            {
                if (bond.HasAttribute("MarginWidth") && (result == null || double.Parse(bond.GetAttribute("MarginWidth")) > double.Parse(result)))
                {
                    result = bond.GetAttribute("MarginWidth");
                }
            }
            return result;
        }

        public bool IsFloatingAttachmentPoint(string id)
        {
            return myFloatingAttachmentPoints.Contains(id);
        }

        /// <summary>
        /// The number of an external connection point within its fragment, counted from 1 in the
        /// order the points were met; 0 for a node that is no attachment point.
        /// </summary>
        public int GetAttachmentPointRank(ParsedElement node)
        {
            foreach (List<ParsedElement> points in myAttachmentPoints.Values)
            {
                int index = points.IndexOf(node);
                if (index >= 0)
                {
                    return index + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// A geometry registered under the id, or null.
        /// </summary>
        public ParsedElement GetGeometricPlaneObject(string id)
        {
            ParsedElement element;
            if (id != null && myGeometricPlaneObjects.TryGetValue(id, out element))
            {
                return element;
            }
            return null;
        }

        /// <summary>
        /// Works out where the outlines of the bonds meet at every atom. Each atom gets a join
        /// point that holds one stroke per bond: from the atom to the bond's other atom, as wide
        /// at each end as the bond is drawn there (so wedges taper). The join point mitres each
        /// stroke's edges against its neighbours'; a lone stroke keeps square corners.
        /// </summary>
        public void CalculateBondMitering()
        {
            myJoinPoints.Clear();
            foreach (KeyValuePair<string, List<ParsedElement>> nodeBonds in myJoinedBonds)
            {
                string center = GetCoords(nodeBonds.Key);
                if (center == null)
                {
                    continue;
                }
                JoinPoint joinPoint = new JoinPoint(new Point(center), nodeBonds.Key);
                foreach (ParsedElement bond in nodeBonds.Value)
                {
                    bool atBegin = bond.GetAttribute("B").Equals(nodeBonds.Key);
                    string other = GetCoords(atBegin ? bond.GetAttribute("E") : bond.GetAttribute("B"));
                    if (other == null)
                    {
                        continue;
                    }
                    double beginWidth = BondProcessor<CDXMLEnvironment>.GetBeginWidth(bond);
                    double endWidth = BondProcessor<CDXMLEnvironment>.GetEndWidth(bond);
                    if (atBegin)
                    {
                        joinPoint.AddPoint(bond.Id, new Point(other), beginWidth, endWidth);
                    }
                    else
                    {
                        joinPoint.AddPoint(bond.Id, new Point(other), endWidth, beginWidth);
                    }
                }
                myJoinPoints.Add(nodeBonds.Key, joinPoint);
            }
        }

        /// <summary>
        /// The left, centre and right corners of a bond's outline at its begin atom, left and
        /// right as seen looking from that atom along the bond; null for an unknown bond.
        /// </summary>
        public JoinPointResult GetBondJoinPointBeginResults(string bondId)
        {
            return GetBondJoinPointResults(bondId, "B");
        }

        /// <summary>
        /// The corners of a bond's outline at its end atom, seen looking from that atom back
        /// along the bond.
        /// </summary>
        public JoinPointResult GetBondJoinPointEndResults(string bondId)
        {
            return GetBondJoinPointResults(bondId, "E");
        }

        private JoinPointResult GetBondJoinPointResults(string bondId, string end)
        {
            ParsedElement bond = GetBond(bondId);
            JoinPoint joinPoint;
            if (bond != null && myJoinPoints.TryGetValue(bond.GetAttribute(end), out joinPoint))
            {
                return joinPoint.GetResult(bondId);
            }
            return null;
        }

        /// <summary>
        /// A registered bond by id, or null.
        /// </summary>
        private ParsedElement GetBond(string bondId)
        {
            foreach (ParsedElement element in myParsedElements)
            {
                if (element.Id == bondId && element.HasAttribute("B") && element.HasAttribute("E"))
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks the bonds that a bond says cross it (its CrossingBonds). Of each pair whose
        /// lines really cross, the bond drawn on top (the higher Z, or the later one at equal Z)
        /// becomes a cross bond of the other, which then leaves a gap where it passes under it.
        /// The outline of that gap, the top bond's overlap join points, is worked out here.
        /// </summary>
        public void CheckCrossBond(ParsedElement bond)
        {
            foreach (string id in bond.GetAttribute("CrossingBonds").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ParsedElement other = GetBond(id);
                if (other == null || other == bond)
                {
                    continue;
                }
                Line bondLine = BondProcessor<CDXMLEnvironment>.ParseCoords(bond);
                Line otherLine = BondProcessor<CDXMLEnvironment>.ParseCoords(other);
                if (GeometricOperations.RealIntersection(bondLine.Begin, bondLine.End, otherLine.Begin, otherLine.End) == null)
                {
                    continue;
                }
                bool otherOnTop = other.ZOrder > bond.ZOrder || (other.ZOrder == bond.ZOrder && myParsedElements.IndexOf(other) > myParsedElements.IndexOf(bond));
                ParsedElement top = otherOnTop ? other : bond;
                ParsedElement under = otherOnTop ? bond : other;
                if (!myCrossBonds.ContainsKey(under.Id))
                {
                    myCrossBonds.Add(under.Id, new List<ParsedElement>());
                }
                if (!myCrossBonds[under.Id].Contains(top))
                {
                    myCrossBonds[under.Id].Add(top);
                }
                if (!myOverlapJoinPoints.ContainsKey(top.Id))
                {
                    myOverlapJoinPoints.Add(top.Id, CalculateOverlapJoinPoints(top));
                }
            }
        }

        /// <summary>
        /// The bonds that cross over a bond, or null when none does.
        /// </summary>
        public List<ParsedElement> GetCrossBonds(string bondId)
        {
            List<ParsedElement> crossBonds;
            if (bondId != null && myCrossBonds.TryGetValue(bondId, out crossBonds) && crossBonds.Count > 0)
            {
                return crossBonds;
            }
            return null;
        }

        /// <summary>
        /// How wide a bond is drawn across all its lines, from the outer edge of the first line to
        /// the outer edge of the last, each line lineWidth wide and the lines the bond spacing
        /// apart. A single (or dative) bond is one line.
        /// </summary>
        public double CalculateOverlapBondWidth(ParsedElement crossBond, double lineWidth)
        {
            double order;
            int lines = 1;
            if (double.TryParse(crossBond.GetAttribute("Order"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out order) && order > 1)
            {
                lines = (int)Math.Ceiling(order);
            }
            double spacing = 0;
            if (crossBond.HasAttribute("BondSpacing"))
            {
                // As the bond processors read it: a positive spacing is a percentage of the bond
                // length, at least 2.5 line widths; a negative one is a distance.
                spacing = double.Parse(crossBond.GetAttribute("BondSpacing"));
                if (spacing < 0)
                {
                    spacing = Math.Abs(spacing);
                }
                else
                {
                    Line line = BondProcessor<CDXMLEnvironment>.ParseCoords(crossBond);
                    spacing = Math.Max(GeometricOperations.Distance(line.Begin, line.End) * spacing / 100, lineWidth * 5 / 2);
                }
            }
            return (lines - 1) * spacing + lineWidth;
        }

        /// <summary>
        /// The overlap area of a bond that crosses over others: its outline, as wide as all its
        /// lines plus a margin on either side and reaching a margin past each atom. Begin and end
        /// are the bond's free ends, each with left, centre and right corners.
        /// </summary>
        private JoinPointResult[] CalculateOverlapJoinPoints(ParsedElement bond)
        {
            double lineWidth = bond.HasAttribute("LineWidth") ? double.Parse(bond.GetAttribute("LineWidth")) : LineWidth;
            double margin = bond.HasAttribute("MarginWidth") ? double.Parse(bond.GetAttribute("MarginWidth")) : MarginWidth;
            double width = CalculateOverlapBondWidth(bond, lineWidth) + 2 * margin;
            Line line = BondProcessor<CDXMLEnvironment>.ParseCoords(bond);
            OverlapJoinPoint begin = new OverlapJoinPoint(line.Begin, bond.GetAttribute("B"));
            begin.AddPoint(bond.Id, line.End, width, 2 * margin);
            OverlapJoinPoint end = new OverlapJoinPoint(line.End, bond.GetAttribute("E"));
            end.AddPoint(bond.Id, line.Begin, width, 2 * margin);
            return new JoinPointResult[] { begin.GetResult(bond.Id), end.GetResult(bond.Id) };
        }

        private JoinPointResult GetOverlapJoinPoint(string bondId, int end)
        {
            JoinPointResult[] results;
            if (bondId != null && myOverlapJoinPoints.TryGetValue(bondId, out results))
            {
                return results[end];
            }
            return null;
        }

        public Point GetOverlapJoinPointLeft1(string bondId) { return GetOverlapJoinPoint(bondId, 0).Left; }
        public Point GetOverlapJoinPointCenter1(string bondId) { return GetOverlapJoinPoint(bondId, 0).Center; }
        public Point GetOverlapJoinPointRight1(string bondId) { return GetOverlapJoinPoint(bondId, 0).Right; }
        public Point GetOverlapJoinPointLeft2(string bondId) { return GetOverlapJoinPoint(bondId, 1).Left; }
        public Point GetOverlapJoinPointCenter2(string bondId) { return GetOverlapJoinPoint(bondId, 1).Center; }
        public Point GetOverlapJoinPointRight2(string bondId) { return GetOverlapJoinPoint(bondId, 1).Right; }

        /// <summary>
        /// The composite text that the text processor makes of a node label, or null when no
        /// registered label has that id.
        /// </summary>
        public CompositeTextConfiguration getCompositeTextConfiguration(string textId)
        {
            foreach (ParsedElement text in myAttachedTexts.Values)
            {
                if (text.Id == textId)
                {
                    TextProcessor<CDXMLEnvironment> processor = new TextProcessor<CDXMLEnvironment>();
                    processor.Element = text;
                    return processor.GetResultingConfiguration() as CompositeTextConfiguration;
                }
            }
            return null;
        }

        /// <summary>
        /// The area covered by the glyphs of a composite text, laid out as the text is drawn:
        /// each line from its point on the baseline, justified about it, each part in its font,
        /// sub- and superscripts smaller and shifted, the whole turned by the rotation angle.
        /// </summary>
        public Region CreateAreaFromCompositeText(CompositeTextConfiguration configuration)
        {
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            foreach (TextConfiguration line in configuration.Lines)
            {
                double width = 0;
                for (int part = 0; part < line.Parts.Count; part++)
                {
                    width += GetAdvance(line.GetFont(part.ToString()), line.Parts[part]);
                }
                double x = line.X;
                if (configuration.Justification == TextConfiguration.theCenterJustification)
                {
                    x -= width / 2;
                }
                else if (configuration.Justification == TextConfiguration.theRightJustification)
                {
                    x -= width;
                }
                for (int part = 0; part < line.Parts.Count; part++)
                {
                    translator.graphics.Font font = line.GetFont(part.ToString());
                    double baseline = line.Y;
                    if (font.Style.IsSubscript())
                    {
                        baseline += font.AscentPixel * translator.graphics.Font.BASE_LINE_SUBSCRIPT_PERCENT;
                    }
                    if (font.Style.IsSuperscript())
                    {
                        baseline -= font.AscentPixel * translator.graphics.Font.BASE_LINE_SUPERSCRIPT_PERCENT;
                    }
                    AddText(path, line.Parts[part], x, baseline, font.Name, GetFontStyle(font.Style), GetDrawnSize(font));
                    x += GetAdvance(font, line.Parts[part]);
                }
            }
            if (configuration.RotationAngle != 0 && configuration.Lines.Count > 0)
            {
                Matrix rotation = new Matrix();
                rotation.RotateAt(configuration.RotationAngle, new PointF((float)configuration.Lines[0].X, (float)configuration.Lines[0].Y));
                path.Transform(rotation);
            }
            return new Region(path);
        }

        /// <summary>
        /// The area of the glyphs of a text element's value (or, without one, of its runs) set in
        /// the font of its first run, from its position P on the baseline.
        /// </summary>
        public Region CreateAreaFromText(ParsedElement text)
        {
            Point position = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(text.GetAttribute("P"), text);
            CompositeTextConfiguration configuration = new CompositeTextConfiguration(text.Id);
            TextConfiguration line = new TextConfiguration(position.X, position.Y, 0);
            List<ParsedElement> runs = text.GetElements("S");
            if (runs.Count > 0)
            {
                line.AddPart(GetText(text), translator.graphics.Font.CreateFromElement(runs[0]), null);
            }
            configuration.AddLine(line);
            return CreateAreaFromCompositeText(configuration);
        }

        /// <summary>
        /// Where the character that a label text element holds as its value stands in the label:
        /// the label's baseline point moved on by the advance of the characters of its runs
        /// before that character, from where the justification starts the line.
        /// </summary>
        public Point RelocateText(ParsedElement text)
        {
            Point position = CDXMLProcessor<CDXMLEnvironment>.ParseCoords(text.GetAttribute("P"), text);
            List<ParsedElement> runs = text.GetElements("S");
            List<translator.graphics.Font> fonts = new List<translator.graphics.Font>();
            string full = string.Empty;
            double width = 0;
            foreach (ParsedElement run in runs)
            {
                translator.graphics.Font font = translator.graphics.Font.CreateFromElement(run);
                fonts.Add(font);
                full += run.Value;
                width += GetAdvance(font, run.Value ?? string.Empty);
            }
            string justification = text.GetAttribute("Justification");
            double x = position.X;
            if (StringUtils.EqualsIgnoreCase(justification, "Center"))
            {
                x -= width / 2;
            }
            else if (StringUtils.EqualsIgnoreCase(justification, "Right"))
            {
                x -= width;
            }
            int index = string.IsNullOrEmpty(text.Value) ? 0 : Math.Max(0, full.IndexOf(text.Value, StringComparison.Ordinal));
            int consumed = 0;
            for (int run = 0; run < runs.Count && consumed < index; run++)
            {
                string value = runs[run].Value ?? string.Empty;
                string before = value.Substring(0, Math.Min(value.Length, index - consumed));
                x += GetAdvance(fonts[run], before);
                consumed += before.Length;
            }
            return new Point(x, position.Y);
        }

        /// <summary>
        /// The corners of the outline of a region, every loop of it.
        /// </summary>
        public List<Point> GetPerimeterOfShape(Region region)
        {
            List<Point> perimeter = new List<Point>();
            GraphicsPath path = new RegionToGraphicsPath(region).GetGraphicsPath();
            // An empty path has no point array to read.
            if (path.PointCount > 0)
            {
                foreach (PointF point in path.PathPoints)
                {
                    perimeter.Add(new Point(point.X, point.Y));
                }
            }
            return perimeter;
        }

        /// <summary>
        /// The outline of a region as straight segments: one closed run per loop of it, each
        /// after the first opened by a move.
        /// </summary>
        public List<SegmentConfiguration> CreateConfigurationFromRegion(Region region)
        {
            List<SegmentConfiguration> segments = new List<SegmentConfiguration>();
            foreach (List<Point> loop in GetOutlineLoops(region))
            {
                AddMove(segments, loop[0]);
                for (int i = 1; i <= loop.Count; i++)
                {
                    segments.Add(new SegmentConfiguration(loop[i - 1], loop[i % loop.Count]));
                }
            }
            return segments;
        }

        /// <summary>
        /// The outline of a region as cubic curves fitted through the corners of each loop, so
        /// round shapes come out round.
        /// </summary>
        public List<SegmentConfiguration> CreateConfigurationFromRegionObtainingCubicCurves(Region region)
        {
            List<SegmentConfiguration> segments = new List<SegmentConfiguration>();
            foreach (List<Point> loop in GetOutlineLoops(region))
            {
                AddMove(segments, loop[0]);
                List<Point> closed = new List<Point>(loop);
                closed.Add(loop[0]);
                foreach (BezierSegment bezier in AlgebraicOperations.BezierApproximation(closed, CURVE_SMOOTHNESS, CURVE_PRECISION))
                {
                    CubicBezierSegment cubic = (CubicBezierSegment)bezier;
                    segments.Add(new CubicCurveConfiguration(cubic.BeginPoint, cubic.EndPoint, cubic.ControlPoint1, cubic.ControlPoint2));
                }
            }
            return segments;
        }

        /// <summary>
        /// The loops of a region's outline, each a list of its corners.
        /// </summary>
        private static List<List<Point>> GetOutlineLoops(Region region)
        {
            List<List<Point>> loops = new List<List<Point>>();
            GraphicsPath path = new RegionToGraphicsPath(region).GetGraphicsPath();
            if (path.PointCount == 0)
            {
                return loops;
            }
            PointF[] points = path.PathPoints;
            byte[] types = path.PathTypes;
            List<Point> loop = new List<Point>();
            for (int i = 0; i < points.Length; i++)
            {
                // The last point of a figure repeats its first.
                if ((types[i] & (byte)PathPointType.CloseSubpath) != 0)
                {
                    loops.Add(loop);
                    loop = new List<Point>();
                }
                else
                {
                    loop.Add(new Point(points[i].X, points[i].Y));
                }
            }
            return loops;
        }

        /// <summary>
        /// Starts a new run of a spline at the point: a move there from where the last run ended.
        /// </summary>
        private static void AddMove(List<SegmentConfiguration> segments, Point point)
        {
            if (segments.Count > 0)
            {
                SegmentConfiguration move = new SegmentConfiguration(segments[segments.Count - 1].EndPoint, point);
                move.IsMoveTo = true;
                segments.Add(move);
            }
        }

        /// <summary>
        /// The outline of a text in a font, as GDI+ lays it out from (x, y), the top left of its
        /// layout box; style is a System.Drawing.FontStyle and alignment a StringAlignment.
        /// </summary>
        public GraphicsPath CreateTextLayout(string text, double x, double y, string fontName, int style, float size, int alignment)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = (StringAlignment)alignment;
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            // Laid out LAYOUT_SCALE times larger and scaled back, as GDI+ rounds glyphs to whole
            // units at the size it sets them.
            path.AddString(text, GetFontFamily(fontName), style, size * LAYOUT_SCALE, new PointF((float)x * LAYOUT_SCALE, (float)y * LAYOUT_SCALE), format);
            Matrix scale = new Matrix();
            scale.Scale(1 / LAYOUT_SCALE, 1 / LAYOUT_SCALE);
            path.Transform(scale);
            return path;
        }

        /// <summary>
        /// How far a text set in a font moves the pen: its advance width at the size it is drawn
        /// (three quarters for sub- and superscripts).
        /// </summary>
        public double GetAdvance(translator.graphics.Font font, string text)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (System.Drawing.Font drawingFont = new System.Drawing.Font(GetFontFamily(font.Name), (float)GetDrawnSize(font) * LAYOUT_SCALE, GetFontStyle(font.Style), GraphicsUnit.Pixel))
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
                StringFormat format = new StringFormat(StringFormat.GenericTypographic);
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                return graphics.MeasureString(text, drawingFont, int.MaxValue, format).Width / LAYOUT_SCALE;
            }
        }

        /// <summary>
        /// Adds the glyphs of a text to a path with the start of its baseline at (x, baseline).
        /// GDI+ sets text from the top of its layout box; where the baseline falls below that top
        /// is read off a capital H set the same way, whose foot stands on the baseline.
        /// </summary>
        private void AddText(GraphicsPath path, string text, double x, double baseline, string fontName, FontStyle style, double size)
        {
            GraphicsPath reference = CreateTextLayout(BASELINE_REFERENCE, 0, 0, fontName, (int)style, (float)size, 0);
            double top = baseline - reference.GetBounds().Bottom;
            path.AddPath(CreateTextLayout(text, x, top, fontName, (int)style, (float)size, 0), false);
        }

        private static double GetDrawnSize(translator.graphics.Font font)
        {
            double size = double.Parse(font.Size);
            if (font.Style.IsSubscript())
            {
                size *= SUB_SUPERSCRIPT_SIZE;
            }
            if (font.Style.IsSuperscript())
            {
                size *= SUB_SUPERSCRIPT_SIZE;
            }
            return size;
        }

        private static FontStyle GetFontStyle(translator.graphics.StyleElement style)
        {
            FontStyle result = FontStyle.Regular;
            if (style.IsBold())
            {
                result |= FontStyle.Bold;
            }
            if (style.IsItalic())
            {
                result |= FontStyle.Italic;
            }
            return result;
        }

        /// <summary>
        /// The family of that name, or the one the system puts in its place.
        /// </summary>
        private static FontFamily GetFontFamily(string name)
        {
            try
            {
                return new FontFamily(name);
            }
            catch (ArgumentException)
            {
                return new System.Drawing.Font(name, 10).FontFamily;
            }
        }

        /// <summary>
        /// The value of a text element, or the text of its runs when it has none.
        /// </summary>
        private static string GetText(ParsedElement text)
        {
            if (text.Value != null)
            {
                return text.Value;
            }
            string result = string.Empty;
            foreach (ParsedElement run in text.GetElements("S"))
            {
                result += run.Value;
            }
            return result;
        }

        /// <summary>
        /// A wavy line from begin to end: half waves of the given amplitude on alternate sides of
        /// the line, each a half ellipse about as long as two amplitudes, fitted to the length.
        /// </summary>
        public List<SegmentConfiguration> GetWavySegments(Point begin, Point end, double amplitude)
        {
            List<SegmentConfiguration> segments = new List<SegmentConfiguration>();
            double length = GeometricOperations.Distance(begin, end);
            double angle = GeometricOperations.Angle(begin, end);
            int halfWaves = amplitude > 0 ? Math.Max(1, (int)Math.Round(length / (2 * amplitude))) : 1;
            double step = length / halfWaves;
            Point from = new Point(begin);
            for (int i = 1; i <= halfWaves; i++)
            {
                Point to = GeometricOperations.Offset(begin, angle, step * i);
                segments.Add(new ArcConfiguration(from, to, step / 2, amplitude, GeometricOperations.RadiansToDegrees(angle), false, i % 2 == 1));
                from = to;
            }
            return segments;
        }

        /// <summary>
        /// The point on the line from b towards a that lies the given distance from b (b itself
        /// when a and b coincide).
        /// </summary>
        public static Point FixedScale2D(Point a, Point b, double scale)
        {
            double distance = GeometricOperations.Distance(a, b);
            if (distance == 0)
            {
                return new Point(b);
            }
            return new Point(b.X + (a.X - b.X) * scale / distance, b.Y + (a.Y - b.Y) * scale / distance);
        }
    }
}
