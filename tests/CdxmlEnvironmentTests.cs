using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using translator;
using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.processors.cdxml;
using translator.sources.impl;
using translator.utils;
using Xunit;
using Point = translator.utils.Point;

namespace Tests
{
    [Collection("translator domain configuration")]
    public class CdxmlEnvironmentTests : CdxmlTesting
    {
        private const string Header =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><CDXML BoundingBox=\"0 0 200 200\" LabelFont=\"3\" LabelSize=\"10\" " +
            "LabelFace=\"96\" CaptionFont=\"3\" CaptionSize=\"10\" HashSpacing=\"2.5\" MarginWidth=\"1.6\" LineWidth=\"0.6\" " +
            "BoldWidth=\"2\" BondLength=\"14.4\" BondSpacing=\"18\"><colortable><color r=\"1\" g=\"1\" b=\"1\"/>" +
            "<color r=\"0\" g=\"0\" b=\"0\"/></colortable><fonttable><font id=\"3\" charset=\"iso-8859-1\" name=\"Arial\"/>" +
            "</fonttable><page id=\"1\" BoundingBox=\"0 0 540 720\"><fragment id=\"2\">";
        private const string Footer = "</fragment></page></CDXML>";

        private CDXMLEnvironment Environment
        {
            get { return (CDXMLEnvironment)CDXMLEnvironment.Instance; }
        }

        // Parses the fragment body and returns the elements of the page by id.
        private Dictionary<string, ParsedElement> Parse(string fragment)
        {
            return ParsePage(Header + fragment + Footer).Elements.OfType<ParsedElement>().ToDictionary(e => e.Id);
        }

        private static List<Point> OutlinePoints(IShapeBuilderConfiguration configuration)
        {
            List<Point> points = new List<Point>();
            foreach (IShapeBuilderConfiguration part in ((CompositeShapeConfiguration)configuration).Configurations)
            {
                if (part is SplineConfiguration)
                {
                    points.AddRange(((SplineConfiguration)part).Segments.SelectMany(s => new[] { s.BeginPoint, s.EndPoint }));
                }
            }
            return points;
        }

        [Fact]
        public void BondsMeetingAtAnAtomAreMiteredAndAFreeEndIsSquare()
        {
            // A zigzag bent by 120 degrees at atom 2.
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"40 60\"/><n id=\"2\" p=\"52.47 52.8\"/><n id=\"3\" p=\"64.94 60\"/>" +
                "<b id=\"10\" B=\"1\" E=\"2\"/><b id=\"11\" B=\"2\" E=\"3\"/>");

            // Both outlines turn the corner on the bisector, half the line width divided by sin 60
            // degrees above and below the atom, so they meet without gap or overlap.
            double miter = 0.3 / Math.Sin(Math.PI / 3);
            Point outer = new Point(52.47, 52.8 - miter);
            Point inner = new Point(52.47, 52.8 + miter);
            JoinPointResult first = Environment.GetBondJoinPointEndResults("10");
            JoinPointResult second = Environment.GetBondJoinPointBeginResults("11");
            // Left and right are seen from the atom along each bond.
            AssertNear(outer, first.Left);
            AssertNear(inner, first.Right);
            AssertNear(inner, second.Left);
            AssertNear(outer, second.Right);

            // The lone end at atom 1 is cut square: its corners lie half a line width either side.
            JoinPointResult free = Environment.GetBondJoinPointBeginResults("10");
            Assert.Equal(0.3, GeometricOperations.Distance(free.Left, new Point(40, 60)), 6);
            Assert.Equal(0.3, GeometricOperations.Distance(free.Right, new Point(40, 60)), 6);
            Assert.Equal(0, (free.Left.X - free.Right.X) * 12.47 + (free.Left.Y - free.Right.Y) * -7.2, 6);

            // The solid bond's outline runs through the mitred corners.
            List<Point> outline = OutlinePoints(Process(elements["10"]));
            Assert.Contains(outline, p => GeometricOperations.Distance(p, outer) < 1e-3);
            Assert.Contains(outline, p => GeometricOperations.Distance(p, inner) < 1e-3);
        }

        [Fact]
        public void JoinedBondsAtEachEndAndDoubleBondCountsFollowTheDocument()
        {
            // An earlier document with the same ids must leave nothing behind.
            Parse("<n id=\"1\" p=\"0 0\"/><n id=\"2\" p=\"10 0\"/><n id=\"3\" p=\"0 10\"/>" +
                "<b id=\"10\" B=\"1\" E=\"2\"/><b id=\"11\" B=\"1\" E=\"3\"/>");

            // 1-2=3=4 with a branch 2-5: atom 3 sits between two double bonds.
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"40 60\"/><n id=\"2\" p=\"52.47 52.8\"/><n id=\"3\" p=\"64.94 60\"/>" +
                "<n id=\"4\" p=\"77.41 52.8\"/><n id=\"5\" p=\"52.47 38.4\"/>" +
                "<b id=\"10\" B=\"1\" E=\"2\"/><b id=\"11\" B=\"2\" E=\"3\" Order=\"2\"/>" +
                "<b id=\"12\" B=\"3\" E=\"4\" Order=\"2\"/><b id=\"13\" B=\"2\" E=\"5\"/>");

            Assert.Equal(new[] { "10" }, Environment.GetJoinedBonds("1").Select(b => b.Id));
            Assert.Equal(new[] { "10", "11", "13" }, Environment.FindBeginJoinedBonds(elements["11"]).Select(b => b.Id));
            Assert.Equal(new[] { "11", "12" }, Environment.FindEndJoinedBonds(elements["11"]).Select(b => b.Id));
            Assert.False(Environment.IsBeginJoined(elements["10"]));
            Assert.True(Environment.IsEndJoined(elements["10"]));

            Assert.Equal(1, Environment.CountDoubleBonds("2"));
            Assert.Equal(2, Environment.CountDoubleBonds("3"));
            Assert.Equal(0, Environment.CountDoubleBonds("1"));
            // Both double bonds at the allene atom are centred on their atoms.
            Assert.True(Environment.IsAllene("3"));
            Assert.False(Environment.IsAllene("2"));
            Assert.Equal(2, BondProcessor<CDXMLEnvironment>.CalculateDoublePosition(elements["11"]));
        }

        [Fact]
        public void ALabelsTextAreaIsWhereTheLabelIsAndItsBondsStopShortOfIt()
        {
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"55.06 100\"/><n id=\"7\" p=\"67.53 107.2\"><t id=\"8\" p=\"64.03 110.7\" " +
                "BoundingBox=\"64.03 103.6 71.03 110.8\"><s font=\"3\" size=\"10\" face=\"96\">N</s></t></n>" +
                "<b id=\"20\" B=\"1\" E=\"7\"/>");

            ParsedElement label = Environment.GetAttachedText("7");
            Region area = Environment.CreateAreaFromCompositeText(Environment.getCompositeTextConfiguration(label.Id));
            RectangleF bounds;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                bounds = area.GetBounds(graphics);
            }
            // The glyph N stands on the baseline at 110.7 from the box's left; in any face a capital
            // of 10 pt is between 4 pt and an em wide.
            Assert.InRange(bounds.Left, 64.03, 65.5);
            Assert.InRange(bounds.Right - bounds.Left, 4, 10);
            Assert.InRange(bounds.Top, 102.6, 104.6);
            Assert.Equal(110.7, bounds.Bottom, 0.2);

            // The bond ends before the label: half a unit further on along the bond, no point of its
            // outline is in the glyph yet, whatever face draws it.
            List<Point> outline = OutlinePoints(Process(elements["20"]));
            double step = 0.5 / GeometricOperations.Distance(new Point(55.06, 100), new Point(67.53, 107.2));
            Assert.All(outline, p => Assert.False(area.IsVisible((float)(p.X + 12.47 * step), (float)(p.Y + 7.2 * step)), p + " reaches into the label"));
            Assert.Contains(outline, p => p.X > bounds.Left - 4);
        }

        [Fact]
        public void ABondCrossedByAnotherLeavesAGapUnderIt()
        {
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"40 60\"/><n id=\"2\" p=\"70 60\"/><n id=\"3\" p=\"55 45\"/><n id=\"4\" p=\"55 75\"/>" +
                "<b id=\"10\" Z=\"5\" B=\"1\" E=\"2\" CrossingBonds=\"11\"/><b id=\"11\" Z=\"6\" B=\"3\" E=\"4\" CrossingBonds=\"10\"/>");

            IShapeBuilderConfiguration under = Process(elements["10"]);
            IShapeBuilderConfiguration over = Process(elements["11"]);

            // The bond on top is whole; the one under it is cut in two, clear of the top bond by
            // its margin on either side.
            Assert.Null(Environment.GetCrossBonds("11"));
            Assert.Equal(new[] { "11" }, Environment.GetCrossBonds("10").Select(b => b.Id));
            List<IShapeBuilderConfiguration> pieces = ((CompositeShapeConfiguration)((CompositeShapeConfiguration)under).Configurations[0]).Configurations;
            Assert.Equal(2, pieces.Count);
            List<Point> outline = OutlinePoints(((CompositeShapeConfiguration)under).Configurations[0]);
            Assert.DoesNotContain(outline, p => Math.Abs(p.X - 55) < 0.3 + 1.6 - 0.15);
            Assert.Contains(outline, p => Math.Abs(p.X - 40) < 0.15);
            Assert.Contains(outline, p => Math.Abs(p.X - 70) < 0.15);
            List<Point> top = OutlinePoints(over);
            Assert.Contains(top, p => Math.Abs(p.Y - 45) < 1e-6);
            Assert.Contains(top, p => Math.Abs(p.Y - 75) < 1e-6);
        }

        [Fact]
        public void ADoubleBondDrawsItsSecondLineABondSpacingAwayAndAWedgeIsAFilledTriangle()
        {
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"40 60\"/><n id=\"2\" p=\"54.4 60\"/><n id=\"3\" p=\"40 90\"/><n id=\"4\" p=\"54.4 90\"/>" +
                "<b id=\"10\" B=\"1\" E=\"2\" Order=\"2\" DoublePosition=\"Right\"/><b id=\"11\" B=\"3\" E=\"4\" Display=\"WedgeBegin\"/>");

            // The spacing is 18 percent of the bond's length, and the right side of a bond drawn
            // to +x is up the page (y grows downwards).
            CompositeShapeConfiguration doubleBond = (CompositeShapeConfiguration)Process(elements["10"]);
            SegmentConfiguration second = doubleBond.Configurations.OfType<SegmentConfiguration>().Single();
            Assert.Equal(60 - 14.4 * 0.18, second.BeginPoint.Y, 6);
            Assert.Equal(60 - 14.4 * 0.18, second.EndPoint.Y, 6);
            Assert.Equal(0.6, second.StrokeWidth, 6);
            Assert.All(OutlinePoints(doubleBond), p => Assert.InRange(p.Y, 59.7 - 1e-6, 60.3 + 1e-6));

            // A wedge is one filled outline, a line width across at its begin atom and one and a
            // half bold widths across at its end.
            CompositeShapeConfiguration wedge = (CompositeShapeConfiguration)Process(elements["11"]);
            Assert.True(wedge.IsFill);
            List<Point> outline = OutlinePoints(wedge);
            Assert.Equal(0.6, outline.Where(p => Math.Abs(p.X - 40) < 1e-6).Max(p => p.Y) - outline.Where(p => Math.Abs(p.X - 40) < 1e-6).Min(p => p.Y), 6);
            Assert.Equal(3.0, outline.Where(p => Math.Abs(p.X - 54.4) < 1e-6).Max(p => p.Y) - outline.Where(p => Math.Abs(p.X - 54.4) < 1e-6).Min(p => p.Y), 6);
        }
    
        [Fact]
        public void ADativeBondFromAFloatingPointIsPulledBackAlongItselfAndTheNextOneIsNot()
        {
            // Straight down from a star attachment point, which pulls the begin back by
            // (7.5 + 0.6) / 2 = 4.05 along the bond; then one from a plain atom.
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"60 40\" NodeType=\"ExternalConnectionPoint\" ExternalConnectionType=\"Star\"/>" +
                "<n id=\"2\" p=\"60 80\"/><n id=\"3\" p=\"100 40\"/><n id=\"4\" p=\"100 80\"/>" +
                "<b id=\"10\" B=\"1\" E=\"2\" Order=\"dative\"/><b id=\"11\" B=\"3\" E=\"4\" Order=\"dative\"/>");

            List<Point> outline = OutlinePoints(Process(elements["10"]));
            // Shaft and head stay upright about x = 60, the head 2.5 line widths across.
            Assert.All(outline, p => Assert.InRange(p.X, 60 - 1.5 - 1e-6, 60 + 1.5 + 1e-6));
            Assert.Equal(40 + 4.05, outline.Min(p => p.Y), 6);
            Assert.Equal(40, OutlinePoints(Process(elements["11"])).Min(p => p.Y), 6);
        }

        [Fact]
        public void AWavyBondUnderADativeBondLeavesAGapUnderIt()
        {
            Dictionary<string, ParsedElement> elements = Parse(
                "<n id=\"1\" p=\"40 60\"/><n id=\"2\" p=\"70 60\"/><n id=\"3\" p=\"55 45\"/><n id=\"4\" p=\"55 75\"/>" +
                "<b id=\"10\" Z=\"5\" B=\"1\" E=\"2\" Display=\"Wavy\" CrossingBonds=\"11\"/>" +
                "<b id=\"11\" Z=\"6\" B=\"3\" E=\"4\" Order=\"dative\" CrossingBonds=\"10\"/>");

            // The dative bond counts as one line, so the wave is cut in two pieces round x = 55.
            List<IShapeBuilderConfiguration> pieces = ((CompositeShapeConfiguration)Process(elements["10"])).Configurations;
            Assert.Equal(2, pieces.Count);
            Assert.DoesNotContain(pieces.Cast<SplineConfiguration>().SelectMany(s => s.Segments), s => Math.Abs(s.BeginPoint.X - 55) < 1 || Math.Abs(s.EndPoint.X - 55) < 1);
        }

        [Fact]
        public void AFarCornerAtAnAtomIsSquaredOffAndTheNearOnesStayMitred()
        {
            // At atom 2 two long bonds 5 degrees apart meet 0.3 / sin 2.5 = 6.9 away, farther
            // than the short bond down the page is long; the short bond keeps both its mitres.
            Parse("<n id=\"1\" p=\"64 50\"/><n id=\"2\" p=\"50 50\"/><n id=\"3\" p=\"63.94673 48.77981\"/><n id=\"4\" p=\"50 55\"/>" +
                "<b id=\"10\" B=\"2\" E=\"1\"/><b id=\"11\" B=\"2\" E=\"3\"/><b id=\"12\" B=\"2\" E=\"4\"/>");

            Point atom = new Point(50, 50);
            JoinPointResult shortBond = Environment.GetBondJoinPointBeginResults("12");
            double[] corners = { GeometricOperations.Distance(atom, shortBond.Left), GeometricOperations.Distance(atom, shortBond.Right) };
            Assert.Equal(0.3 / Math.Sin(95 * Math.PI / 360), corners.Min(), 3);
            Assert.Equal(0.3 / Math.Sin(Math.PI / 4), corners.Max(), 3);
            Assert.All(new[] { "10", "11" }, id => Assert.True(GeometricOperations.Distance(atom, Environment.GetBondJoinPointBeginResults(id).Right) < 1));
        }

        [Fact]
        public void AVariableAttachmentIsAnAsteriskOverADotTwoLineWidthsAcross()
        {
            CompositeShapeConfiguration attachment = (CompositeShapeConfiguration)Process(Parse("<n id=\"1\" p=\"60 40\" NodeType=\"VariableAttachment\"/>")["1"]);
            CircleConfiguration dot = attachment.Configurations.OfType<CircleConfiguration>().Single();
            AssertNear(new Point(60, 40), dot.Center);
            Assert.Equal(0.6, dot.Radius, 6);
            Assert.Equal(3, attachment.Configurations.OfType<SegmentConfiguration>().Count());
        }
}
}
