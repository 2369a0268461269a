/*
 * Tests that CDXML text, object tags, tables and spectra turn into the expected shape
 * configurations and SVG. Each test either wraps a page fragment between a fixed header and footer
 * or opens a sample file. It then flattens the parsed pages into one element list, runs single
 * elements through Process, and compares the resulting lines, parts, fonts, colours and positions.
 * Text finds a text configuration by its joined line content, so the texts within one test must
 * all read differently. The collection attribute groups these tests with those that set the domain
 * configuration, so they never run side by side.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using svgrenderer.shapes.converters;
using translator;
using translator.cdxml;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.sources.impl;
using Xunit;

namespace Tests
{
    [Collection("translator domain configuration")]
    public class TextProcessorTests : CdxmlTesting
    {
        /// <summary>
        /// The header declares a three-colour table and two fonts, Arial as id 3 and Times New
        /// Roman as id 4. The font and colour assertions below depend on these entries.
        /// </summary>
        private const string Header =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><CDXML BoundingBox=\"0 0 400 400\" LabelFont=\"3\" LabelSize=\"10\" " +
            "LabelFace=\"96\" CaptionFont=\"3\" CaptionSize=\"10\" LineWidth=\"0.6\" BoldWidth=\"2\" BondLength=\"30\">" +
            "<colortable><color r=\"1\" g=\"1\" b=\"1\"/><color r=\"0\" g=\"0\" b=\"0\"/><color r=\"1\" g=\"0\" b=\"0\"/></colortable>" +
            "<fonttable><font id=\"3\" charset=\"iso-8859-1\" name=\"Arial\"/><font id=\"4\" charset=\"iso-8859-1\" name=\"Times New Roman\"/>" +
            "</fonttable><page id=\"1\" BoundingBox=\"0 0 540 720\">";
        /// <summary>
        /// Closes the page and document that the header opens, so any fragment placed between them
        /// forms a whole document.
        /// </summary>
        private const string Footer = "</page></CDXML>";

        // Parses the document and returns every element of its pages, table pages included.
        private List<ParsedElement> Parse(Stream document)
        {
            List<ParsedElement> elements = new List<ParsedElement>();
            // ParsePage gives the top page, and AddElements flattens it into the list.
            AddElements(ParsePage(document), elements);
            return elements;
        }

        private List<ParsedElement> Parse(string page)
        {
            // The fragment is encoded as UTF-8, matching the encoding the header declares.
            return Parse(new MemoryStream(Encoding.UTF8.GetBytes(Header + page + Footer)));
        }

        private static void AddElements(IParsedObject page, List<ParsedElement> elements)
        {
            // Walks depth-first: a nested page's elements are spliced in where the page stands and
            // the page itself is not added, so table cell pages vanish from the list while their
            // texts stay; anything that is not a page must be a ParsedElement or the cast throws.
            foreach (IParsedObject element in ((ParsedPage)page).Elements)
            {
                if (element is ParsedPage) AddElements(element, elements); else elements.Add((ParsedElement)element);
            }
        }

        // The text configuration whose lines read the given text, lines joined by "|".
        private CompositeTextConfiguration Text(List<ParsedElement> elements, string text)
        {
            // Only T and RLogic elements are processed, and Single throws when no text or more
            // than one text reads the given content, so a mistyped expectation fails at once.
            return elements.Where(e => e.Name == "T" || e.Name == "RLogic").Select(e => (CompositeTextConfiguration)Process(e))
                .Single(c => Lines(c) == text);
        }

        private static string Lines(CompositeTextConfiguration text)
        {
            // Parts are concatenated without a separator and lines joined by "|", so parts "1)
            // NaOH, H" and "2" followed by a line "O2) HCl" read "1) NaOH, H2|O2) HCl".
            return string.Join("|", text.Lines.Select(l => string.Concat(l.Parts)));
        }

        private static string Rgb(translator.graphics.Color color)
        {
            // Gives colours as one string, so three channels can be compared in a single
            // assertion.
            return color.Red + " " + color.Green + " " + color.Blue;
        }

        [Fact]
        public void CaptionRunsBecomePartsWithTheirFontAndColourAndFormulaDigitsSubscripts()
        {
            List<ParsedElement> elements = Parse(
                "<t id=\"2\" p=\"40 60\" BoundingBox=\"40 51 200 62\"><s font=\"4\" size=\"12\" face=\"1\">Scheme 1.</s>" +
                "<s font=\"3\" size=\"10\" color=\"4\"> red</s><s font=\"3\" size=\"10\" rgba=\"0xff2080e0\">custom</s></t>" +
                "<t id=\"3\" p=\"40 90\" BoundingBox=\"40 83 78 92\"><s font=\"3\" size=\"10\" face=\"97\">C9H12</s></t>");

            // With no LineStarts all three runs stay on one line, and each s element becomes its
            // own part, keyed "0", "1" and "2" in run order.
            TextConfiguration caption = Text(elements, "Scheme 1. redcustom").Lines.Single();
            Assert.Equal(new[] { "Scheme 1.", " red", "custom" }, caption.Parts);
            // Only the first two parts are checked for font: the run with face 1 is expected to be
            // bold Times New Roman at 12, the plain run Arial at 10.
            Assert.Equal(new[] { "Times New Roman 12 True", "Arial 10 False" }, new[] { "0", "1" }.Select(
                part => caption.GetFont(part).Name + " " + caption.GetFont(part).Size + " " + caption.GetFont(part).Style.IsBold()));
            Assert.Equal(new[] { "0 0 0", "255 0 0", "224 128 32" }, new[] { "0", "1", "2" }.Select(part => Rgb(caption.GetColor(part))));

            // Face 97 is bold formula: every piece stays bold, only the digits are subscripts.
            TextConfiguration formula = Text(elements, "C9H12").Lines.Single();
            Assert.Equal(new[] { "C", "9", "H", "12" }, formula.Parts);
            // Each pair reads subscript first, then bold, for the parts C, 9, H and 12 in turn.
            Assert.Equal(new[] { "False True", "True True", "False True", "True True" }, new[] { "0", "1", "2", "3" }.Select(
                part => formula.GetFont(part).Style.IsSubscript() + " " + formula.GetFont(part).Style.IsBold()));
        }

        [Fact]
        public void LinesBreakAtLineStartsAndSitAtTheAnchorWithJustificationLineHeightAndRotation()
        {
            List<ParsedElement> elements = Parse(
                "<t id=\"2\" p=\"300 130\" BoundingBox=\"269 122.8 331 144\" Justification=\"Center\" LineHeight=\"14\" LineStarts=\"11 18\">" +
                "<s font=\"3\" size=\"10\">1) NaOH, H</s><s font=\"3\" size=\"10\" face=\"32\">2</s><s font=\"3\" size=\"10\">O2) HCl</s></t>" +
                "<t id=\"3\" p=\"300 170\" BoundingBox=\"300 162.8 500 196\" Justification=\"Full\" LineStarts=\"22 42 54\">" +
                "<s font=\"4\" size=\"10\">The crude product was recrystallised from hot ethanol.</s></t>" +
                "<t id=\"4\" p=\"40 260\" BoundingBox=\"33.5 208.3 40.5 260\" Justification=\"Right\" RotationAngle=\"17694720\" Visible=\"no\">" +
                "<s font=\"3\" size=\"9\">Absorbance</s></t>" +
                "<rlogic id=\"5\" p=\"240 160\" BoundingBox=\"240 150 340 162\"><s font=\"3\" size=\"10\">R1: 1-2</s></rlogic>");

            // The break at the end of the text opens no empty line.
            CompositeTextConfiguration centred = Text(elements, "1) NaOH, H2|O2) HCl");
            // LineStarts count characters: "1) NaOH, H" plus "2" is 11, so the second line begins
            // at "O2) HCl", and 18 is the whole length; the second line keeps x 300 and drops by
            // the line height 14, from 130 to 144.
            Assert.Equal(new[] { "300 130", "300 144" }, centred.Lines.Select(l => l.X + " " + l.Y));
            // Casting the line height to int lets it share one array with the justification
            // constant.
            Assert.Equal(new[] { TextConfiguration.theCenterJustification, 14 }, new[] { centred.Justification, (int)centred.LineHeight });

            // Full lines but the last share the missing width among their spaces (the box is wider than
            // any face gives the lines).
            CompositeTextConfiguration full = Text(elements, "The crude product was |recrystallised from |hot ethanol.");
            // LineStarts 22 42 54 split after "The crude product was " (22 characters) and
            // "recrystallised from " (20 more, 42), and 54 is the end of the text.
            Assert.True(full.Lines[0].WordSpacing > 0 && full.Lines[1].WordSpacing > 0);
            Assert.Equal(0, full.Lines[2].WordSpacing);
            // With no LineHeight attribute the height is computed; the range only brackets it near
            // the 10-point run size.
            Assert.True(full.LineHeight > 10 && full.LineHeight < 15, "auto line height " + full.LineHeight);

            CompositeTextConfiguration rotated = Text(elements, "Absorbance");
            // The rotation attribute is expected to come out as 270 degrees, and Visible="no" is
            // expected to clear IsDisplay.
            Assert.Equal(new[] { TextConfiguration.theRightJustification, 270 }, new[] { rotated.Justification, rotated.RotationAngle });
            Assert.False(rotated.IsDisplay);
            CompositeTextConfiguration rlogic = Text(elements, "R1: 1-2");
            // The rlogic has no Justification attribute and is expected to fall back to left.
            Assert.Equal(TextConfiguration.theLeftJustification, rlogic.Justification);

            // In SVG the subscript is lowered and smaller, and the next line starts unshifted at its
            // point although the line before ends in the subscript.
            XmlDocument svg = new XmlDocument();
            // The configuration is built into a shape, and the converter for that shape is looked
            // up; its Document is assigned before Convert is called.
            IShapeConverter<Shape> converter = ConverterFactory.Instance.GetConverter(
                ShapeBuilderFactory.Instance.GetBuilder(centred).Build());
            converter.Document = svg;
            List<XmlElement> spans = converter.Convert().GetElementsByTagName("tspan").Cast<XmlElement>().ToList();
            // Centre justification is expected as text-anchor middle on the element that holds the
            // spans.
            Assert.Equal("middle", ((XmlElement)spans[0].ParentNode).GetAttribute("text-anchor"));
            XmlElement subscript = spans.Single(e => e.InnerText == "2");
            Assert.True(double.Parse(subscript.GetAttribute("dy")) > 0);
            // 7.5 is three quarters of the run's 10-point size.
            Assert.Equal("7.5", subscript.GetAttribute("font-size"));
            XmlElement secondLine = spans.Single(e => e.InnerText == "O2) HCl");
            // GetAttribute returns an empty string for a missing attribute, so the trailing blank
            // stands for an absent dy.
            Assert.Equal("300 144 ", secondLine.GetAttribute("x") + " " + secondLine.GetAttribute("y") + " " + secondLine.GetAttribute("dy"));
        }

        [Fact]
        public void AnAutomaticObjectTagIsPlacedBesideItsBondAndAnAbsoluteOneStays()
        {
            // Two nodes lie 30 apart on y 100, and two bonds join them, each carrying one object
            // tag; the auto tag's own point (300, 300) is expected to be replaced.
            List<ParsedElement> elements = Parse(
                "<fragment id=\"2\"><n id=\"3\" p=\"100 100\"/><n id=\"4\" p=\"130 100\"/>" +
                "<b id=\"6\" B=\"3\" E=\"4\"><objecttag Name=\"x\" PositioningType=\"auto\" PositioningOffset=\"0 0\">" +
                "<t id=\"7\" p=\"300 300\" BoundingBox=\"300 293 320 301\"><s font=\"3\" size=\"8\">auto</s></t></objecttag></b>" +
                "<b id=\"8\" B=\"3\" E=\"4\"><objecttag Name=\"y\" PositioningType=\"absolute\">" +
                "<t id=\"9\" p=\"200 200\" BoundingBox=\"200 193 215 201\"><s font=\"3\" size=\"8\">abs</s></t></objecttag></b></fragment>");

            // Each ObjectTag element is expected to process into a composite that holds exactly
            // one text configuration, and Single enforces that.
            List<CompositeTextConfiguration> tags = elements.Where(e => e.Name == "ObjectTag")
                .Select(e => (CompositeTextConfiguration)((CompositeShapeConfiguration)Process(e)).Configurations.Single()).ToList();
            TextConfiguration auto = tags.Single(t => Lines(t) == "auto").Lines.Single();
            // Centred on the bond's middle (115, 100), one font height off it; the box moves along.
            Assert.InRange(auto.X + 10, 114, 116);
            Assert.InRange(Math.Abs(auto.Y - 100), 1, 10);
            // The box position must follow the text's new x to six decimal places.
            Assert.Equal(auto.X, tags.Single(t => Lines(t) == "auto").BoundingBox.Position.X, 6);
            TextConfiguration absolute = tags.Single(t => Lines(t) == "abs").Lines.Single();
            // The absolute tag keeps the point given in its own p attribute.
            Assert.Equal("200 200", absolute.X + " " + absolute.Y);
        }

        [Fact]
        public void ATableGivesItsCellsAndASpectrumItsCurveInsideItsFrame()
        {
            List<ParsedElement> elements = Parse(File.OpenRead(Path.Combine(Samples, "table-spectrum.cdxml")));

            // Four cell backgrounds, and each cell's text placed by the cell's BoundsInParent.
            CompositeShapeConfiguration table = (CompositeShapeConfiguration)Process(elements.Single(e => e.Name == "Table"));
            // Two rows by two columns, each cell 90 wide and 20 high: columns from x 60 to 150 and
            // 150 to 240, rows from y 60 to 80 and 80 to 100.
            Assert.Equal(new[] { "60 60 150 80", "150 60 240 80", "60 80 150 100", "150 80 240 100" },
                table.Configurations.OfType<RectangleConfiguration>().Select(
                    r => r.BeginPoint.X + " " + r.BeginPoint.Y + " " + r.EndPoint.X + " " + r.EndPoint.Y));
            TextConfiguration cell = Text(elements, "Yield (%)").Lines.Single();
            Assert.Equal("154 74", cell.X + " " + cell.Y);
            // The cell page, which clips its text, lies in the cell too, inset by half its borders.
            ParsedPage cellPage = ((ParsedPage)parser.Structure.GetElements()[0]).Elements.OfType<ParsedPage>().Single(p => p.Id == "11");
            Assert.Equal("150.3 60.75 239.7 79.7", cellPage.X1 + " " + cellPage.Y1 + " " + cellPage.X2 + " " + cellPage.Y2);

            // 41 values, one segment each, all inside the frame; the tag inside the data is the spectrum's.
            CompositeShapeConfiguration spectrum = (CompositeShapeConfiguration)Process(elements.Single(e => e.Name == "Spectrum"));
            // Single requires the spectrum composite to hold exactly one spline and one rectangle.
            SplineConfiguration curve = spectrum.Configurations.OfType<SplineConfiguration>().Single();
            RectangleConfiguration frame = spectrum.Configurations.OfType<RectangleConfiguration>().Single();
            Assert.Equal(41, curve.Segments.Count);
            Assert.All(curve.Segments, s => Assert.InRange(s.EndPoint.Y, frame.BeginPoint.Y, frame.EndPoint.Y));
            // The x range is given with the end point first, so the frame's begin point is
            // expected to lie to the right of its end point.
            Assert.All(curve.Segments, s => Assert.InRange(s.EndPoint.X, frame.EndPoint.X, frame.BeginPoint.X));
            ParsedElement tag = elements.Single(e => e.Name == "ObjectTag");
            // The tag's Owner is the spectrum element rather than the page.
            Assert.Equal("Spectrum", ((ParsedElement)tag.Owner).Name);
            Assert.Equal("C=O 1710", Lines((CompositeTextConfiguration)((CompositeShapeConfiguration)Process(tag)).Configurations.Single()));
        }
    }
}
