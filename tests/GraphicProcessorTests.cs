/*
 * Tests that turn small CDXML pages into shape configurations and check their geometry, style and
 * colour for rectangles, ovals, orbitals, arrows, curves, bio shapes, stoichiometry grids, plane
 * geometry and page sizes. Most tests wrap a page body in Header and Footer and parse it with
 * Parse. They pick one element by id and hand it to the inherited Process. Parts and Ends then
 * unwrap the composite result into spline endpoints for assertions. Many expected values follow
 * from the header: LineWidth 0.6, BoldWidth 2, HashSpacing 2.5 and MarginWidth 1.6.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using translator;
using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.sources.impl;
using translator.utils;
using Xunit;
using Point = translator.utils.Point;

namespace Tests
{
    /// <summary>
    /// Sharing this collection name with other test classes makes xUnit run them one after another
    /// instead of in parallel.
    /// </summary>
    [Collection("translator domain configuration")]
    public class GraphicProcessorTests : CdxmlTesting
    {
        // Colour 3 is black, 4 red, 5 blue.
        private const string Header =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><CDXML BoundingBox=\"0 0 400 400\" LabelFont=\"3\" LabelSize=\"10\" " +
            "LabelFace=\"96\" CaptionFont=\"3\" CaptionSize=\"10\" HashSpacing=\"2.5\" MarginWidth=\"1.6\" LineWidth=\"0.6\" " +
            "BoldWidth=\"2\" BondLength=\"14.4\" BondSpacing=\"18\"><colortable><color r=\"1\" g=\"1\" b=\"1\"/>" +
            "<color r=\"0\" g=\"0\" b=\"0\"/><color r=\"1\" g=\"0\" b=\"0\"/><color r=\"0\" g=\"0\" b=\"1\"/></colortable>" +
            "<fonttable><font id=\"3\" charset=\"iso-8859-1\" name=\"Arial\"/></fonttable><page id=\"1\" BoundingBox=\"0 0 540 720\">";
        /// <summary>
        /// Closes only the page and the document, so bodies passed to Parse are page-level elements
        /// such as graphic, arrow, curve, bioshape or fragment.
        /// </summary>
        private const string Footer = "</page></CDXML>";

        // Parses the page body and returns the elements of the page by id.
        private Dictionary<string, ParsedElement> Parse(string page)
        {
            // Grouping by id before ToDictionary keeps the first parsed element for a repeated id;
            // a plain ToDictionary would throw ArgumentException on the duplicate key.
            return ParsePage(Header + page + Footer).Elements.OfType<ParsedElement>().GroupBy(e => e.Id).ToDictionary(g => g.Key, g => g.First());
        }

        /// <summary>
        /// Throws KeyNotFoundException when the page has no element under that id, which fails the
        /// test at once. Arrows are looked up as "3Arrow", not under the raw id "3".
        /// </summary>
        private IShapeBuilderConfiguration ProcessOne(string page, string id)
        {
            return Process(Parse(page)[id]);
        }

        /// <summary>
        /// Casts without checking, so a result that is not a CompositeShapeConfiguration fails with
        /// InvalidCastException.
        /// </summary>
        private static List<IShapeBuilderConfiguration> Parts(IShapeBuilderConfiguration configuration)
        {
            return ((CompositeShapeConfiguration)configuration).Configurations;
        }

        /// <summary>
        /// Each segment adds its begin and end, so n segments give 2n points and shared joints
        /// appear twice. Cubic control points are left out.
        /// </summary>
        private static List<Point> Ends(SplineConfiguration spline)
        {
            return spline.Segments.SelectMany(s => new[] { s.BeginPoint, s.EndPoint }).ToList();
        }

        /// <summary>
        /// Every curve gets id 2 and Z 1. An empty attributes string only leaves a double space,
        /// which XML accepts.
        /// </summary>
        private static string Curve(string attributes, string points)
        {
            return "<curve id=\"2\" Z=\"1\" " + attributes + " CurvePoints=\"" + points + "\"/>";
        }

        // Three anchors (50,70), (90,70), (130,70), each with its in- and out-handle.
        private const string OpenPoints = "40 80 50 70 60 60 80 60 90 70 100 80 120 80 130 70 140 60";
        // Four anchors round a circle of radius 20 about (180,60).
        private const string RoundPoints = "160 71 160 60 160 49 169 40 180 40 191 40 200 49 200 60 200 71 191 80 180 80 169 80";

        /// <summary>
        /// Box geometry differs by graphic type: four corners for a rectangle, end then centre for
        /// a circle, and for an orbital the second point is the atom.
        /// </summary>
        [Fact]
        public void RectangleCirclesAndOrbitalsTakeTheirGeometryFromTheBox()
        {
            Dictionary<string, ParsedElement> elements = Parse(
                "<graphic id=\"2\" BoundingBox=\"40 60 100 100\" Z=\"1\" GraphicType=\"Rectangle\" RectangleType=\"Plain\"/>" +
                "<graphic id=\"3\" BoundingBox=\"170 140 150 140\" Z=\"2\" GraphicType=\"Oval\" OvalType=\"Circle\"/>" +
                "<graphic id=\"4\" BoundingBox=\"95 185 95 200\" Z=\"3\" GraphicType=\"Orbital\" OrbitalType=\"p\"/>");

            // Only the last part is checked as the outline; any parts before it are not examined
            // here.
            SplineConfiguration rectangle = (SplineConfiguration)Parts(Process(elements["2"])).Last();
            Assert.True(rectangle.IsClosed);
            Point[] corners = { new Point(40, 60), new Point(100, 60), new Point(100, 100), new Point(40, 100) };
            // Corners are looked up with a 1e-3 tolerance, so the test does not depend on which
            // corner the spline starts at or which way it runs.
            Assert.All(corners, corner => Assert.Contains(Ends(rectangle), end => GeometricOperations.Distance(corner, end) < 1e-3));
            Assert.Equal(0.6, rectangle.StrokeWidth);

            // The box holds the major-axis end and then the centre; the stroke lies inside the radius.
            CircleConfiguration circle = (CircleConfiguration)Parts(Process(elements["3"])).Last();
            AssertNear(new Point(150, 140), circle.Center);
            // The box (170,140)-(150,140) gives radius 20. Half the 0.6 stroke is taken off,
            // leaving 19.7, so the stroke's outer edge sits on the true circle.
            Assert.Equal(20 - 0.3, circle.Radius, 6);

            // Both lobes of a p orbital grow from the atom, the second point of its box.
            List<IShapeBuilderConfiguration> lobes = Parts(Process(elements["4"]));
            Assert.Equal(2, lobes.Count);
            // Each lobe's first segment must start at (95,200), so both lobes share that point.
            Assert.All(lobes, lobe => AssertNear(new Point(95, 200), ((SplineConfiguration)lobe).Segments[0].BeginPoint));
        }

        [Fact]
        public void RectangleTypeAndFadeSetDashBoldShadowAndFadedFill()
        {
            // One rectangle for each style flag: dashed and bold, a round-edged shadow, and a
            // faded red fill.
            Dictionary<string, ParsedElement> elements = Parse(
                "<graphic id=\"2\" BoundingBox=\"40 60 100 100\" Z=\"1\" GraphicType=\"Rectangle\" RectangleType=\"Dashed Bold\"/>" +
                "<graphic id=\"3\" BoundingBox=\"140 60 200 100\" Z=\"2\" GraphicType=\"Rectangle\" RectangleType=\"RoundEdge Shadow\" ShadowSize=\"400\"/>" +
                "<graphic id=\"4\" BoundingBox=\"240 60 300 100\" Z=\"3\" GraphicType=\"Rectangle\" RectangleType=\"Plain\" FadePercent=\"500\" color=\"4\"/>");

            SplineConfiguration dashed = (SplineConfiguration)Assert.Single(Parts(Process(elements["2"])));
            Assert.True(dashed.IsDashed);
            // A dash length of 2.5 matches the header's HashSpacing; Bold makes the stroke the
            // header's BoldWidth of 2 instead of 0.6.
            Assert.Equal(2.5, dashed.DashLength);
            Assert.Equal(2, dashed.StrokeWidth);
            Assert.False(dashed.IsFill);

            // The shadow is a filled rim drawn beneath the outline, outside the rectangle.
            List<IShapeBuilderConfiguration> shadowed = Parts(Process(elements["3"]));
            Assert.Equal(2, shadowed.Count);
            // The shadow is the first part, so it is drawn before the outline, which ends up on
            // top.
            SplineConfiguration shadow = (SplineConfiguration)shadowed[0];
            Assert.True(shadow.IsFill);
            Assert.NotEmpty(shadow.Segments);
            // At least one shadow point must lie left, right or below the box; points above it are
            // not accepted as proof of the shadow.
            Assert.Contains(Ends(shadow), p => p.X < 140 || p.X > 200 || p.Y > 100);

            // A fade fills the rectangle with its colour faded by the percentage (tenths in the file).
            List<IShapeBuilderConfiguration> faded = Parts(Process(elements["4"]));
            SplineConfiguration fill = (SplineConfiguration)faded[0];
            Assert.True(fill.IsFill);
            // FadePercent 500 is 50.0 percent. Red (255,0,0) moves halfway to white, so 0 becomes
            // 127.5, asserted as 128.
            Assert.Equal(new translator.graphics.Color(255, 128, 128), fill.Color);
            // Only the first part carries the fill; the last part, the outline, stays unfilled.
            Assert.False(((SplineConfiguration)faded.Last()).IsFill);
        }

        [Fact]
        public void ArrowHeadSitsAtItsHeadPointAndANoGoCrossesTheMiddle()
        {
            // The arrow is parsed from id 3 but fetched under "3Arrow". Its shaft runs from the
            // tail (50,50) to the head (110,50).
            IShapeBuilderConfiguration arrow = ProcessOne(
                "<arrow id=\"3\" BoundingBox=\"50 47.4 110 52.6\" Z=\"2\" FillType=\"None\" ArrowheadHead=\"Full\" ArrowheadType=\"Solid\" " +
                "HeadSize=\"1000\" ArrowheadCenterSize=\"875\" ArrowheadWidth=\"250\" NoGo=\"Cross\" Head3D=\"110 50 0\" Tail3D=\"50 50 0\"/>",
                "3Arrow");

            // HeadSize 1000 means 10 line widths, 10 × 0.6 = 6 long. ArrowheadWidth 250 means 2.5
            // × 0.6 = 1.5 each side, so the head spans x 104..110 and y 48.5..51.5.
            List<IShapeBuilderConfiguration> parts = Parts(arrow);
            ArrowHeadConfiguration head = Assert.Single(parts.OfType<ArrowHeadConfiguration>());
            Assert.True(head.IsFill);
            List<Point> headPoints = Ends(head);
            // The head's first segment begins exactly at the Head3D point.
            AssertNear(new Point(110, 50), head.Segments[0].BeginPoint);
            // Ten line widths long, two and a half to either side of the shaft.
            Assert.All(headPoints, p => Assert.InRange(p.X, 110 - 6 - 1e-6, 110));
            Assert.Contains(headPoints, p => Math.Abs(p.Y - 51.5) < 1e-6);
            Assert.Contains(headPoints, p => Math.Abs(p.Y - 48.5) < 1e-6);

            // The two arms of the cross meet at the middle of the shaft.
            List<SegmentConfiguration> arms = parts.Skip(2).Cast<SegmentConfiguration>().ToList();
            // Parts after the first two are taken as the two arms of the cross. Each arm's
            // midpoint must be (80,50), halfway along the 50-to-110 shaft.
            Assert.Equal(2, arms.Count);
            Assert.All(arms, arm => AssertNear(new Point(80, 50), new Point((arm.BeginPoint.X + arm.EndPoint.X) / 2, (arm.BeginPoint.Y + arm.EndPoint.Y) / 2)));
        }

        [Fact]
        public void OpenCurveRunsFromFirstToLastAnchorAndAClosedOneReturnsToTheFirst()
        {
            // OpenPoints holds nine points, three per anchor (in-handle, anchor, out-handle), so
            // three anchors give two segments. The first in-handle and last out-handle are ignored
            // while the curve stays open.
            SplineConfiguration open = (SplineConfiguration)Assert.Single(Parts(ProcessOne(Curve("", OpenPoints), "2")));
            Assert.False(open.IsClosed);
            Assert.Equal(2, open.Segments.Count);
            AssertNear(new Point(50, 70), open.Segments[0].BeginPoint);
            // The last segment uses the middle anchor's out-handle (100,80) and the last anchor's
            // in-handle (120,80) as its control points.
            CubicCurveConfiguration last = (CubicCurveConfiguration)open.Segments[1];
            AssertNear(new Point(100, 80), last.ControlPoint);
            AssertNear(new Point(120, 80), last.ControlPoint2);
            AssertNear(new Point(130, 70), last.EndPoint);
            Assert.False(open.IsFill);
            Assert.False(open.IsDashed);
            // With no style attributes the curve is unfilled, solid and drawn at the header
            // LineWidth 0.6.
            Assert.Equal(0.6, open.StrokeWidth);

            // The old CurveType bit and the Closed attribute both close it, through the first
            // anchor's in-handle.
            foreach (string closing in new[] { "CurveType=\"1\"", "Closed=\"yes\"" })
            {
                // RoundPoints has twelve points, so four anchors. Closing adds a fourth segment
                // from the last anchor back to the first, (160,60), entering through that anchor's
                // in-handle (160,71).
                SplineConfiguration closed = (SplineConfiguration)Assert.Single(Parts(ProcessOne(Curve(closing, RoundPoints), "2")));
                Assert.True(closed.IsClosed);
                Assert.Equal(4, closed.Segments.Count);
                CubicCurveConfiguration back = (CubicCurveConfiguration)closed.Segments[3];
                AssertNear(new Point(160, 71), back.ControlPoint2);
                AssertNear(new Point(160, 60), back.EndPoint);
            }
        }

        [Fact]
        public void CurveLineAndFillTypesGiveDashBoldFillFadeAndShade()
        {
            // A BoldWidth attribute on the curve, 1.5, takes the place of the header's 2 for a
            // bold line.
            SplineConfiguration dashed = (SplineConfiguration)Parts(ProcessOne(Curve("LineType=\"Dashed Bold\" BoldWidth=\"1.5\"", OpenPoints), "2"))[0];
            Assert.True(dashed.IsDashed);
            Assert.Equal(2.5, dashed.DashLength);
            Assert.Equal(1.5, dashed.StrokeWidth);

            SplineConfiguration solid = (SplineConfiguration)Parts(ProcessOne(Curve("Closed=\"yes\" FillType=\"Solid\" color=\"5\"", RoundPoints), "2"))[0];
            Assert.True(solid.IsFill);
            // A plain solid fill leaves FillColor null and carries colour 5, blue, only in Color.
            Assert.Null(solid.FillColor);
            Assert.Equal(new translator.graphics.Color(0, 0, 255), solid.Color);

            SplineConfiguration faded = (SplineConfiguration)Parts(ProcessOne(Curve("Closed=\"yes\" FillType=\"Solid\" FadePercent=\"500\" color=\"5\"", RoundPoints), "2"))[0];
            Assert.True(faded.IsFill);
            // With a fade, FillColor is set: blue (0,0,255) halfway to white gives
            // (127.5,127.5,255), asserted as (128,128,255).
            Assert.Equal(new translator.graphics.Color(128, 128, 255), faded.FillColor);

            SplineConfiguration shaded = (SplineConfiguration)Parts(ProcessOne(Curve("Closed=\"yes\" FillType=\"Shaded\"", RoundPoints), "2"))[0];
            Assert.True(shaded.IsShaded);
            // A shaded fill is flagged as shaded and gets a gradient object.
            Assert.NotNull(shaded.ConfigurationGradient);
        }

        [Fact]
        public void CurveArrowheadsPointOutOfTheirEndsAndAFullHeadShortensTheLine()
        {
            // The head sits on the last anchor, pointing along the last in-handle; the line stops
            // at the head's notch, 8.75 line widths back from the tip.
            List<IShapeBuilderConfiguration> parts = Parts(ProcessOne(Curve("ArrowheadHead=\"Full\" ArrowheadType=\"Solid\"", OpenPoints), "2"));
            // The first part is the line and the second the head, in that order.
            SplineConfiguration line = (SplineConfiguration)parts[0];
            ArrowHeadConfiguration head = (ArrowHeadConfiguration)parts[1];
            Point tip = new Point(130, 70);
            AssertNear(tip, head.Segments[0].BeginPoint);
            Assert.True(head.IsFill);
            Assert.Equal(3, head.Segments.Count);
            // The last in-handle (120,80) lies left of and below the tip (130,70). Every head
            // point must therefore lie at x ≤ 130 and y ≥ 70.
            Assert.All(Ends(head), p => Assert.True(p.X <= 130 + 1e-6 && p.Y >= 70 - 1e-6));
            // The second segment's end is 8.75 × 0.6 = 5.25 from the tip, with a 1e-3 tolerance.
            Assert.Equal(8.75 * 0.6, GeometricOperations.Distance(tip, line.Segments[1].EndPoint), 3);

            // A half head at the tail sits on the first anchor, pointing back along its out-handle,
            // with one barb; the line keeps its full length.
            parts = Parts(ProcessOne(Curve("ArrowheadTail=\"HalfLeft\" ArrowheadType=\"Solid\"", OpenPoints), "2"));
            line = (SplineConfiguration)parts[0];
            head = (ArrowHeadConfiguration)parts[1];
            AssertNear(new Point(50, 70), head.Segments[0].BeginPoint);
            // A half head has two segments where the full head above had three.
            Assert.Equal(2, head.Segments.Count);
            // The first out-handle (60,60) lies right of and above (50,70), so the tail head's
            // points lie at x ≥ 50 and y ≤ 70.
            Assert.All(Ends(head), p => Assert.True(p.X >= 50 - 1e-6 && p.Y <= 70 + 1e-6));
            AssertNear(new Point(50, 70), line.Segments[0].BeginPoint);
            // Both ends stay on their anchors, so a half head does not shorten the line.
            AssertNear(new Point(130, 70), line.Segments[1].EndPoint);
        }

        /// <summary>
        /// The second argument is how many separate closed outlines each bio shape type produces.
        /// </summary>
        [Theory]
        [InlineData("1SubstrateEnzyme", 1)]
        [InlineData("Mitochondrion", 2)]
        public void BioShapeComesOutAsClosedSplinesFillingItsBox(string type, int outlines)
        {
            // Centre (70,70) with major end (100,70) and minor end (70,45) gives half-axes 30 and
            // 25. That is a 60 by 50 box from (40,45) to (100,95), the same as the BoundingBox
            // attribute.
            List<IShapeBuilderConfiguration> parts = Parts(ProcessOne(
                "<bioshape id=\"2\" BoundingBox=\"40 45 100 95\" Z=\"1\" BioShapeType=\"" + type + "\" FillType=\"Shaded\" " +
                "xyz=\"70 70 0\" MajorAxisEnd3D=\"100 70 0\" MinorAxisEnd3D=\"70 45 0\"/>", "2"));

            Assert.Equal(outlines, parts.Count);
            List<Point> ends = new List<Point>();
            foreach (SplineConfiguration outline in parts)
            {
                Assert.True(outline.IsClosed);
                Assert.True(outline.IsShaded);
                // Closure is checked by the last segment ending where the first begins, as well as
                // by the IsClosed flag.
                AssertNear(outline.Segments[0].BeginPoint, outline.Segments.Last().EndPoint);
                ends.AddRange(Ends(outline));
            }
            // The outline spans the 60 by 50 box round the position.
            Assert.All(ends, p => Assert.True(p.X > 40 - 0.5 && p.X < 100 + 0.5 && p.Y > 45 - 0.5 && p.Y < 95 + 0.5, p.ToString()));
            // The 0.5 slack and the ranges 55..60.5 and 45..50.5 let the outline fall a little
            // short of the box or stroke slightly past it.
            Assert.InRange(ends.Max(p => p.X) - ends.Min(p => p.X), 55, 60.5);
            Assert.InRange(ends.Max(p => p.Y) - ends.Min(p => p.Y), 45, 50.5);
        }

        [Fact]
        public void BioShapesSavedWithoutFillTypeAreDrawn()
        {
            // Neither shape has a BoundingBox or FillType. The helix also holds a curve child,
            // which must not stop it being drawn.
            Dictionary<string, ParsedElement> elements = Parse(
                "<bioshape id=\"2\" Z=\"1\" BioShapeType=\"DNA\" DNAWaveHeight=\"12\" DNAWaveLength=\"18\" DNAWaveWidth=\"2\" " +
                "DNAWaveOffset=\"3\" xyz=\"280 325 0\" MajorAxisEnd3D=\"310 325 0\" MinorAxisEnd3D=\"280 300 0\"/>" +
                "<bioshape id=\"3\" Z=\"2\" BioShapeType=\"HelixProtein\" CylinderWidth=\"10\" CylinderHeight=\"30\" CylinderDistance=\"6\" " +
                "PipeWidth=\"3\" HelixProteinExtra=\"8\" xyz=\"385 325 0\" MajorAxisEnd3D=\"415 325 0\" MinorAxisEnd3D=\"385 300 0\">" +
                "<curve id=\"4\" Z=\"3\" FillType=\"Shaded\" color=\"4\" CurvePoints=\"350 325 355 325 365 315 375 315 385 325 395 335\"/></bioshape>");

            Assert.NotEmpty(Parts(Process(elements["2"])));
            Assert.NotEmpty(Parts(Process(elements["3"])));
        }

        [Fact]
        public void StoichiometryGridRulesRowsAndColumnsRoundItsData()
        {
            // The grid sits at (60,60) with components 200 wide, so the right rule is expected at
            // 60 + 200 = 260.
            Dictionary<string, ParsedElement> elements = Parse(
                "<stoichiometrygrid id=\"2\" Z=\"1\" p=\"60 60\">" +
                "<sgcomponent id=\"3\" Width=\"200\" Visible=\"yes\" ComponentIsHeader=\"yes\">" +
                Datum("4", "64 72", "64 65.5 100 74", "Name") + Datum("6", "170 72", "170 65.5 190 74", "MW") + "</sgcomponent>" +
                "<sgcomponent id=\"8\" Width=\"200\" Visible=\"yes\">" +
                Datum("9", "64 88", "64 81.5 110 90", "aspirin") + Datum("11", "170 88", "170 81.5 195 90", "180.16") + "</sgcomponent>" +
                "</stoichiometrygrid>");

            // The texts are T elements of the page, drawn by the text processor.
            Assert.Equal(4, elements.Values.Count(e => e.Name == "T"));
            // Every part must be a SegmentConfiguration, or the cast throws.
            List<SegmentConfiguration> lines = Parts(Process(elements["2"])).Cast<SegmentConfiguration>().ToList();
            // Exact equality sorts rules into horizontal and vertical; this holds because rules
            // are built axis-aligned.
            List<double> rows = lines.Where(l => l.BeginPoint.Y == l.EndPoint.Y).Select(l => l.BeginPoint.Y).ToList();
            List<double> columns = lines.Where(l => l.BeginPoint.X == l.EndPoint.X).Select(l => l.BeginPoint.X).ToList();
            // Top, between the rows, and as far below the last row as the first sits below the top.
            Assert.Equal(new[] { 60d, 77.75, 95.5 }, rows);
            // Left, before the second column by the texts' inset, and right at the width.
            Assert.Equal(new[] { 60d, 166, 260 }, columns);
            // Every horizontal rule must reach the right edge at 260.
            Assert.All(lines.Where(l => l.BeginPoint.Y == l.EndPoint.Y), l => Assert.Equal(260, Math.Max(l.BeginPoint.X, l.EndPoint.X)));
        }

        /// <summary>
        /// The datum gets id plus "x", and the nested t element gets the bare id. That is why ids
        /// 4, 6, 9 and 11 come back as four T elements.
        /// </summary>
        private static string Datum(string id, string p, string box, string text)
        {
            return "<sgdatum id=\"" + id + "x\" Visible=\"yes\"><objecttag TagType=\"String\" Name=\"n\" Value=\"" + text + "\">" +
                "<t id=\"" + id + "\" p=\"" + p + "\" BoundingBox=\"" + box + "\" Visible=\"yes\"><s font=\"3\" size=\"9\">" + text +
                "</s></t></objecttag></sgdatum>";
        }

        [Fact]
        public void PlaneGeometryIsARectangleRoundItsAtomsInsetByTheMargin()
        {
            // The expected edges come from the atom positions, x 87.53..112.47 and y 105.6..127.2;
            // the geometry's BoundingBox is not what is asserted.
            Dictionary<string, ParsedElement> elements = Parse(
                "<fragment id=\"4\"><n id=\"5\" p=\"100 105.6\" Z=\"1\"/><n id=\"7\" p=\"112.47 127.2\" Z=\"2\"/>" +
                "<n id=\"9\" p=\"87.53 127.2\" Z=\"3\"/></fragment>" +
                "<geometry id=\"23\" BoundingBox=\"82 103 118 137\" Z=\"18\" GeometricFeature=\"PlaneFromPoints\" BasisObjects=\"5 7 9\"/>");

            // A plane comes back as a single SplineConfiguration, not a composite.
            SplineConfiguration plane = (SplineConfiguration)Process(elements["23"]);
            Assert.True(plane.IsClosed);
            // Twice the margin width less half the line width beyond the atoms on every side.
            double margin = 2 * 1.6 - 0.3;
            List<Point> ends = Ends(plane);
            Assert.Equal(87.53 - margin, ends.Min(p => p.X), 3);
            Assert.Equal(112.47 + margin, ends.Max(p => p.X), 3);
            Assert.Equal(105.6 - margin, ends.Min(p => p.Y), 3);
            Assert.Equal(127.2 + margin, ends.Max(p => p.Y), 3);
        }
    
        /// <summary>
        /// The tag is left open so each test can append its FillType and close it; colour 4 is red.
        /// </summary>
        private const string Helix = "<bioshape id=\"2\" Z=\"1\" BioShapeType=\"HelixProtein\" CylinderWidth=\"10\" CylinderHeight=\"30\" " +
            "CylinderDistance=\"6\" PipeWidth=\"3\" HelixProteinExtra=\"8\" color=\"4\" xyz=\"385 325 0\" MajorAxisEnd3D=\"415 325 0\" MinorAxisEnd3D=\"385 300 0\" ";

        [Fact]
        public void HelixProteinFillTypeAndFadeComeFromTheShape()
        {
            // A solid fill makes every helix spline filled with the shape's red.
            Assert.All(Parts(ProcessOne(Helix + "FillType=\"Solid\"/>", "2")).Cast<SplineConfiguration>(),
                s => { Assert.True(s.IsFill); Assert.Equal(new translator.graphics.Color(255, 0, 0), s.FillColor); });
            // FillType None with a 50.0 percent fade still fills each spline, with red faded
            // halfway to white.
            Assert.All(Parts(ProcessOne(Helix + "FillType=\"None\" FadePercent=\"500\"/>", "2")).Cast<SplineConfiguration>(),
                s => { Assert.True(s.IsFill); Assert.Equal(new translator.graphics.Color(255, 128, 128), s.FillColor); });
        }

        [Fact]
        public void DnaWithOneCurveChildDrawsItsSecondStrandInTheShapesColour()
        {
            // The shape is colour 3, black, and its one curve child is colour 4, red. The child's
            // two points give a curve with no anchors to draw.
            List<SplineConfiguration> parts = Parts(ProcessOne("<bioshape id=\"2\" Z=\"1\" BioShapeType=\"DNA\" DNAWaveHeight=\"12\" DNAWaveLength=\"18\" " +
                "DNAWaveWidth=\"2\" DNAWaveOffset=\"3\" color=\"3\" xyz=\"280 325 0\" MajorAxisEnd3D=\"310 325 0\" MinorAxisEnd3D=\"280 300 0\">" +
                "<curve id=\"4\" Z=\"3\" color=\"4\" CurvePoints=\"0 0 1 1\"/></bioshape>", "2")).Cast<SplineConfiguration>().ToList();
            Assert.Contains(parts, s => s.Color.Equals(new translator.graphics.Color(255, 0, 0)));
            Assert.Contains(parts, s => s.Color.Equals(new translator.graphics.Color(0, 0, 0)));
        }

        [Fact]
        public void OvalWhoseMinorAxisLeansOutOfThePageIsDrawnAsItsProjection()
        {
            // The minor-axis end leans 10 towards the viewer: drawn, it is the 30 by 20 ellipse
            // through the projected axis ends.
            SplineConfiguration oval = (SplineConfiguration)Parts(ProcessOne(
                "<graphic id=\"2\" BoundingBox=\"130 100 100 100\" Z=\"1\" GraphicType=\"Oval\" OvalType=\"Dashed\" " +
                "Center3D=\"100 100 0\" MajorAxisEnd3D=\"130 100 0\" MinorAxisEnd3D=\"100 120 10\"/>", "2")).Last();
            // Dropping z, the minor end (100,120,10) lands on (100,120). With centre (100,100) and
            // major end (130,100), the opposite axis ends are (70,100) and (100,80).
            List<Point> ends = Ends(oval);
            Point[] axisEnds = { new Point(130, 100), new Point(100, 120), new Point(70, 100), new Point(100, 80) };
            Assert.All(axisEnds, end => Assert.Contains(ends, p => GeometricOperations.Distance(end, p) < 1e-3));
        }

        [Fact]
        public void APageWithoutABoxIsAPortraitSheetTimesItsPageCounts()
        {
            // Cuts the header just before its page element so each test can write its own pages.
            string head = Header.Substring(0, Header.IndexOf("<page"));
            // Neither page has a BoundingBox, so the size comes from HeightPages and WidthPages
            // alone.
            ParsedPage one = ParsePage(head + "<page id=\"1\" HeightPages=\"1\" WidthPages=\"1\"></page></CDXML>");
            ParsedPage tall = ParsePage(head + "<page id=\"1\" HeightPages=\"2\" WidthPages=\"1\"></page></CDXML>");
            // As a box of "0 0 540 720" gives; LineWidth 0.6 insets each edge by 0.3.
            Assert.Equal(539.4, one.X2 - one.X1, 3);
            Assert.Equal(719.4, one.Y2 - one.Y1, 3);
            Assert.Equal(539.4, tall.X2 - tall.X1, 3);
            // Two pages high gives 2 × 720 = 1440, less the 0.6 inset, so 1439.4.
            Assert.Equal(1439.4, tall.Y2 - tall.Y1, 3);
        }

        [Fact]
        public void AGraphicWhoseArrowIsMissingIsDrawnOnceOnItsOwnPage()
        {
            string head = Header.Substring(0, Header.IndexOf("<page"));
            // Graphic 30 names a SupersededBy id that no element in the document has. The first
            // page also holds a table with its own inner page, and a second page follows.
            ParsePage(head + "<page id=\"1\" BoundingBox=\"0 0 540 720\">"
                + "<graphic id=\"30\" SupersededBy=\"99\" BoundingBox=\"300 300 340 340\" Z=\"1\" GraphicType=\"Rectangle\" RectangleType=\"Plain\"/>"
                + "<table id=\"2\" BoundingBox=\"60 60 150 80\" Z=\"2\"><page id=\"6\" BoundingBox=\"0 0 90 20\" BoundsInParent=\"60 60 150 80\"></page></table>"
                + "</page><page id=\"7\" BoundingBox=\"0 0 540 720\"></page></CDXML>");
            // The inherited parser keeps the parsed structure; its first two elements are the two
            // top-level pages.
            ParsedPage first = (ParsedPage)parser.Structure.GetElements()[0];
            ParsedPage cell = first.Elements.OfType<ParsedPage>().Single();
            ParsedPage second = (ParsedPage)parser.Structure.GetElements()[1];
            // Graphic 30 must appear once on the first page and not at all in the table cell or on
            // the second page.
            Assert.Equal(new[] { 1, 0, 0 }, new[] { first, cell, second }.Select(page => page.Elements.Count(e => e.Id == "30")));
        }

        [Fact]
        public void ACurvedArrowWithoutItsTailPointEndsWhereItsAngularSizeTakesIt()
        {
            // A head at (210,80) turned by -150 degrees about (190,80) ends at (172.68,70), so
            // leaving that tail point out must draw the same arrow, its tail head included.
            string arrow = "<arrow id=\"3\" BoundingBox=\"170 60 210 100\" Z=\"2\" FillType=\"None\" ArrowheadHead=\"Full\" ArrowheadTail=\"Full\" " +
                "ArrowheadType=\"Solid\" HeadSize=\"1000\" ArrowheadCenterSize=\"875\" ArrowheadWidth=\"250\" Head3D=\"210 80 0\" {0}" +
                "Center3D=\"190 80 0\" MajorAxisEnd3D=\"210 80 0\" MinorAxisEnd3D=\"190 100 0\" AngularSize=\"-150\"/>";
            // The placeholder {0} is filled with the Tail3D attribute or left empty. The XML has
            // no other braces, so string.Format leaves it intact.
            List<Point> given = Parts(ProcessOne(string.Format(arrow, "Tail3D=\"172.68 70 0\" "), "3Arrow")).OfType<SplineConfiguration>().SelectMany(Ends).ToList();
            List<Point> worked = Parts(ProcessOne(string.Format(arrow, ""), "3Arrow")).OfType<SplineConfiguration>().SelectMany(Ends).ToList();
            // Both runs must give the same number of spline endpoints, and each matching pair must
            // lie within 0.01; this relies on both arrows producing their points in the same
            // order.
            Assert.Equal(given.Count, worked.Count);
            Assert.All(given.Zip(worked, (a, b) => new[] { a, b }), pair => AssertNear(pair[0], pair[1], 0.01));
        }
}
}
