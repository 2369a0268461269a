/*
 * Deserializes sample files and inline strings into the CDXML object model with an XmlSerializer
 * set up like the parser's reader. Each test then walks the typed Items arrays and checks child
 * kinds, attribute values, defaults and mixed text. Kinds gives an order-free summary of the types
 * present, and Of picks the items of one type.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using translator.cdxml.dom;
using Xunit;

namespace Tests
{
    public class CdxmlDomTests
    {
        /// <summary>
        /// Built once and shared by all tests, since creating an XmlSerializer for a type is
        /// costly.
        /// </summary>
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(CDXML));

        // Reads like CDXMLParser.Parse: whitespace kept, line breaks normalised, no DTD fetched.
        static CDXML Read(TextReader text)
        {
            var reader = new XmlTextReader(text);
            // Keeps whitespace-only runs such as "<s> </s>", which the inline test expects to read
            // back as " ".
            reader.WhitespaceHandling = WhitespaceHandling.All;
            reader.Normalization = true;
            reader.XmlResolver = null;
            return (CDXML)Serializer.Deserialize(reader);
        }

        /// <summary>
        /// Opens a file from CdxmlTesting.Samples and disposes the reader once deserialization is
        /// done.
        /// </summary>
        static CDXML Sample(string name)
        {
            using (var text = File.OpenText(Path.Combine(CdxmlTesting.Samples, name)))
                return Read(text);
        }

        /// <summary>
        /// Distinct type names sorted ordinally and joined with spaces, so items b, n, b give "b n"
        /// regardless of order or repeats.
        /// </summary>
        static string Kinds(object[] items)
        {
            return string.Join(" ", items.Select(i => i.GetType().Name).Distinct().OrderBy(n => n, StringComparer.Ordinal));
        }

        /// <summary>
        /// Keeps only items of type T, in document order.
        /// </summary>
        static T[] Of<T>(object[] items)
        {
            return items.OfType<T>().ToArray();
        }

        [Fact]
        public void EveryKindOfObjectReachesThePagesItemsAndItsChildren()
        {
            CDXML doc = Sample("everything.cdxml");
            Assert.Equal(new[] { "everything.cdxml", "14.40", "3" }, new[] { doc.Name, doc.BondLength, doc.LabelFont });
            Assert.Equal(8, doc.colortable.color.Length);
            Assert.Equal("0", doc.colortable.color[1].r);
            Assert.Equal("Times New Roman", doc.fonttable.font.Single(f => f.id == "4").name);
            page page = doc.page.Single();
            Assert.Equal("0 0 540 720", page.BoundingBox);
            // the nineteen element kinds CDXMLParser.ParsePage tests for
            Assert.Equal("altgroup arrow bioshape border constraint curve embeddedobject fragment geometry graphic group "
                + "objecttag plasmidmap rlogic spectrum stoichiometrygrid t table tlcplate", Kinds(page.Items));

            // Takes the first fragment's bond with id 22, whose only child is an objecttag with a
            // single text run.
            b wedge = Of<fragment>(page.Items)[0].Items.OfType<b>().Single(x => x.id == "22");
            Assert.Equal("Rng", wedge.Items.Cast<objecttag>().Single().t[0].Items.Cast<s>().Single().Text);
            Assert.Equal("graphic t", Kinds(Of<group>(page.Items)[0].Items));
            Assert.Equal("25", Of<graphic>(page.Items).Single(g => g.id == "24").SupersededBy);
            plasmidmap map = Of<plasmidmap>(page.Items)[0];
            Assert.Equal("plasmidmarker plasmidregion t", Kinds(map.Items));
            Assert.Equal("curve t", Kinds(Of<plasmidmarker>(map.Items)[0].Items));
            // The casts rely on the plate's first child being a lane and that lane's first child
            // being a spot.
            tlcspot spot = (tlcspot)((tlclane)Of<tlcplate>(page.Items)[0].Items[0]).Items[0];
            Assert.Equal(new[] { "0.5", "no" }, new[] { spot.Rf, spot.ShowRf });
            // A table's cell is read as a page object holding its own items.
            page cell = (page)Of<table>(page.Items)[0].Items.Single();
            Assert.Equal("border t", Kinds(cell.Items));
            Assert.Equal("320 130 400 150", cell.BoundsInParent);
            sgdatum datum = (sgdatum)((sgcomponent)Of<stoichiometrygrid>(page.Items)[0].Items[0]).Items[1];
            Assert.Equal("96.13", ((objecttag)datum.Items[0]).t[0].Items.Cast<s>().Single().Text);
            Assert.Equal("fragment t", Kinds(Of<altgroup>(page.Items)[0].Items));
            Assert.Equal("objecttag", Kinds(Of<constraint>(page.Items)[0].Items));
            // An element without children leaves Items null rather than an empty array.
            Assert.Null(Of<geometry>(page.Items)[0].Items);
            Assert.StartsWith("89504E47", Of<embeddedobject>(page.Items)[0].PNG);
        }

        [Fact]
        public void BondsTakeTheDtdDefaultsForDisplayAndConnectivity()
        {
            fragment[] fragments = Of<fragment>(Sample("molecule-bonds.cdxml").page[0].Items);
            Assert.Equal("b n", Kinds(fragments[0].Items));
            b[] bonds = fragments.SelectMany(f => f.Items.OfType<b>()).ToArray();
            b plain = bonds.Single(x => x.id == "18");
            // These attributes are absent from bond 18, so the values come from the schema's
            // defaults.
            Assert.Equal("Solid Solid Unspecified", plain.Display + " " + plain.Display2 + " " + plain.Connectivity);
            // Order has no default, so it stays null when the attribute is missing.
            Assert.Equal(new[] { "4", "5", null }, new[] { plain.B, plain.E, plain.Order });
            b dashed = bonds.Single(x => x.id == "68");
            Assert.Equal("Dash Solid 1.5", dashed.Display + " " + dashed.Display2 + " " + dashed.Order);
            Assert.Equal(bDisplay.HollowWedgeEnd, bonds.Single(x => x.id == "64").Display);
            Assert.Equal("0xffcc6600", bonds.Single(x => x.id == "71").fgRGBA);

            n stereo = fragments[1].Items.OfType<n>().Single(x => x.id == "30");
            objecttag tag = (objecttag)stereo.Items.Single();
            // The Specified flag reports whether TagType was present in the file.
            Assert.True(tag.TagTypeSpecified);
            Assert.Equal("Unknown", tag.TagType);
            Assert.Equal("(S)", string.Concat(tag.t[0].Items.Cast<s>().Select(r => r.Text)));
            n attachment = fragments[2].Items.OfType<n>().Single(x => x.id == "44");
            Assert.Equal("ExternalConnectionPoint Diamond", attachment.NodeType + " " + attachment.ExternalConnectionType);
            Assert.Null(attachment.Items);
        }

        [Fact]
        public void TextRunsKeepTheirSpacesAndTextsDefaultToVisible()
        {
            t[] texts = Of<t>(Sample("text.cdxml").page[0].Items);
            Assert.Equal("Scheme 1. Synthesis of aspirin (2)", string.Concat(texts[0].Items.Cast<s>().Select(r => r.Text)));
            Assert.Equal("12 18", texts.Single(x => x.id == "10").LineStarts);
            Assert.Equal("0xff2080e0", texts.Single(x => x.id == "5").Items.Cast<s>().Last().rgba);
            // Visible falls back to "yes" when a text does not set it.
            Assert.Equal(new[] { "yes", "no" }, new[] { texts[0].Visible, texts.Single(x => x.id == "13").Visible });

            CDXML doc = Read(new StringReader("<CDXML BondLength=\"14\"><page><t><s font=\"3\">a</s><s> </s>"
                + "<s>b\r\nc</s><objecttag Name=\"x\"/></t><rlogic><s>R</s></rlogic></page></CDXML>"));
            object[] runs = ((t)doc.page[0].Items[0]).Items;
            // The line break inside the third run reads back as a single "\n".
            Assert.Equal(new[] { "a", " ", "b\nc" }, runs.OfType<s>().Select(r => r.Text));
            // With no TagType attribute the flag stays false.
            Assert.False(((objecttag)runs[3]).TagTypeSpecified);
            Assert.Equal("R", ((s)((rlogic)doc.page[0].Items[1]).Items[0]).Text);
        }

        [Fact]
        public void SpectrumDataIsMixedTextAndObjectTags()
        {
            page page = Sample("table-spectrum.cdxml").page[0];
            spectrum ir = Of<spectrum>(page.Items).Single();
            // Text mixes plain strings and objecttags. The first string holds 41 values split by
            // spaces and line breaks.
            Assert.Equal(41, ((string)ir.Text[0]).Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Equal("C=O", ((objecttag)ir.Text[1]).Value);
            Assert.Equal(new[] { "Infrared", "400", "90" }, new[] { ir.Class, ir.XLow, ir.XSpacing });
            page[] cells = Of<table>(page.Items).Single().Items.Cast<page>().ToArray();
            Assert.Equal(4, cells.Length);
            border dashed = cells[2].Items.OfType<border>().Single(x => x.Side == "right");
            Assert.Equal("0.6 Dashed", dashed.LineWidth + " " + dashed.LineType);
        }

        [Fact]
        public void ShapesPlatesPlasmidsGridsAndAnnotationsKeepTheirChildren()
        {
            bioshape[] shapes = Of<bioshape>(Sample("bioshapes.cdxml").page[0].Items);
            // The sample uses 21 different BioShapeType values.
            Assert.Equal(21, shapes.Select(x => x.BioShapeType).Distinct().Count());
            Assert.Equal("400", ((curve)shapes.Single(x => x.BioShapeType == "HelixProtein").Items.Single()).FadePercent);

            tlclane[] lanes = Of<tlcplate>(Sample("tlc.cdxml").page[0].Items).Single().Items.Cast<tlclane>().ToArray();
            tlcspot[] spots = lanes[2].Items.Cast<tlcspot>().ToArray();
            Assert.Equal("yes 0.45", spots[0].ShowRf + " " + ((objecttag)spots[0].Items.Single()).Value);
            Assert.Equal("2", ((embeddedobject)spots[1].Items.Single()).Z);

            plasmidmap map = Of<plasmidmap>(Sample("plasmid.cdxml").page[0].Items).Single();
            Assert.Equal(new[] { "86", "3293", "2535" }, Of<plasmidregion>(map.Items).Select(r => r.RegionStart));
            // Unlike Kinds, this keeps document order, so each marker must have its text before
            // its curve.
            Assert.All(Of<plasmidmarker>(map.Items), m => Assert.Equal("t curve", string.Join(" ", m.Items.Select(i => i.GetType().Name))));

            sgcomponent[] components = Of<stoichiometrygrid>(Sample("grid.cdxml").page[0].Items).Single().Items.Cast<sgcomponent>().ToArray();
            Assert.Equal(new[] { "yes", null, "yes" }, new[] { components[0].ComponentIsHeader, components[0].ComponentIsReactant, components[1].ComponentIsReactant });
            Assert.Equal("1.53 g", ((objecttag)((sgdatum)components[2].Items[3]).Items[0]).Value);

            page misc = Sample("misc.cdxml").page[0];
            Assert.Equal("R1: 1-2, RestH: no", ((s)Of<rlogic>(misc.Items).Single().Items.Single()).Text);
            Assert.Equal("CentroidFromPoints PlaneFromPoints", string.Join(" ", Of<geometry>(misc.Items).Select(g => g.GeometricFeature)));
            Assert.Equal(2, Of<border>(misc.Items).Length);

            page arrows = Sample("arrows.cdxml").page[0];
            // Every graphic that names a successor must point at an arrow present on the same
            // page.
            Assert.All(Of<graphic>(arrows.Items).Where(g => g.SupersededBy != null),
                g => Assert.Contains(Of<arrow>(arrows.Items), a => a.id == g.SupersededBy));
            Assert.Contains(Of<graphic>(Sample("graphics.cdxml").page[0].Items), g => g.OrbitalType == "dz2Plus");
            Assert.Equal("1", Of<curve>(Sample("curves.cdxml").page[0].Items).Single(c => c.CurveType != null).CurveType);
        }

        [Fact]
        public void AFileWithAnotherRootIsRejected()
        {
            // XmlSerializer reports a root element other than CDXML as an
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Sample("bad.cdxml"));
        }
    }
}
