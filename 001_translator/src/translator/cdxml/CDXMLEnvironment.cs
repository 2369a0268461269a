using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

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

        public double CalculateOverlapBondWidth(ParsedElement crossBond, double lineWidth) { throw new NotImplementedException(); }
        public void CheckCrossBond(ParsedElement bond) { throw new NotImplementedException(); }
        public Region CreateAreaFromCompositeText(CompositeTextConfiguration configuration) { throw new NotImplementedException(); }
        public Region CreateAreaFromText(ParsedElement text) { throw new NotImplementedException(); }
        public List<SegmentConfiguration> CreateConfigurationFromRegion(Region region) { throw new NotImplementedException(); }
        public List<SegmentConfiguration> CreateConfigurationFromRegionObtainingCubicCurves(Region region) { throw new NotImplementedException(); }
        public GraphicsPath CreateTextLayout(string text, double x, double y, string fontName, int style, float size, int alignment) { throw new NotImplementedException(); }
        public static Point FixedScale2D(Point a, Point b, double scale) { throw new NotImplementedException(); }
        public double GetAdvance(translator.graphics.Font font, string text) { throw new NotImplementedException(); }
        public List<ParsedElement> GetCrossBonds(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointCenter1(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointCenter2(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointLeft1(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointLeft2(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointRight1(string bondId) { throw new NotImplementedException(); }
        public Point GetOverlapJoinPointRight2(string bondId) { throw new NotImplementedException(); }
        public List<Point> GetPerimeterOfShape(Region region) { throw new NotImplementedException(); }
        public List<SegmentConfiguration> GetWavySegments(Point begin, Point end, double amplitude) { throw new NotImplementedException(); }
        public Point RelocateText(ParsedElement text) { throw new NotImplementedException(); }
        public CompositeTextConfiguration getCompositeTextConfiguration(string textId) { throw new NotImplementedException(); }
    }
}
