/*
 * Tests for the translator core: loading the XML domain configuration, translating a prepared
 * parsed structure into pages and layers, and building composite, spline and ellipse shapes.
 * LoadConfiguration points an environment variable at a temporary file holding the given XML,
 * loads it, then restores the variable and deletes the file. The translation test replaces parsing
 * with PreparedParser, whose factory turns Circle elements into circles through CircleProcessor,
 * so Translate works only on the structure and box set by the test. The shape tests run
 * configurations through ShapeBuilderFactory and check the shapes that are built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using translator;
using translator.cddom;
using translator.cddom.properties;
using translator.domains;
using translator.graphics;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;
using translator.processors;
using translator.sources;
using Xunit;
using Point = translator.utils.Point;

namespace Tests
{
    // The domain configuration is read from a process environment variable; tests that set it
    // belong to this collection so that they never run side by side.
    [Collection("translator domain configuration")]
    public class TranslatorCoreTests
    {
        /// <summary>
        /// The configuration names this type as "Tests.TranslatorCoreTests+AcceptingVerifier,
        /// Tests", so renaming or moving it breaks the configuration test.
        /// </summary>
        public class AcceptingVerifier : IDomainVerifier
        {
            public bool IsDomainSupported(ISource sourceToParse) { return true; }
        }

        /// <summary>
        /// An empty subclass that gives an instance on which SetPreferences can be called.
        /// </summary>
        private class PreferencesEnvironment : translator.Environment { }

        private static XMLDomainConfiguration LoadConfiguration(string xml)
        {
            // GetTempFileName creates an empty file and returns its path.
            string path = Path.GetTempFileName();
            string previous = System.Environment.GetEnvironmentVariable(XMLDomainConfiguration.CONFIGURATION_PATH_VARIABLE);
            try
            {
                // For null XML the file is deleted again, so the variable points at a path that
                // does not exist, which is the missing-file case.
                if (xml == null) File.Delete(path); else File.WriteAllText(path, xml);
                System.Environment.SetEnvironmentVariable(XMLDomainConfiguration.CONFIGURATION_PATH_VARIABLE, path);
                XMLDomainConfiguration configuration = new XMLDomainConfiguration();
                configuration.LoadConfiguration();
                return configuration;
            }
            finally
            {
                // Restoring the variable in finally keeps it from leaking into later tests even
                // when loading throws.
                System.Environment.SetEnvironmentVariable(XMLDomainConfiguration.CONFIGURATION_PATH_VARIABLE, previous);
                File.Delete(path);
            }
        }

        [Fact]
        public void ConfigurationFileGivesParsersTheirVerifiersAndTheShadowRatio()
        {
            XMLDomainConfiguration configuration = LoadConfiguration(
                "<configuration><documentPreferences shadowRatio='30'/>" +
                "<parser name='first.Parser'><verifier>Tests.TranslatorCoreTests+AcceptingVerifier, Tests</verifier></parser>" +
                "<parser name='second.Parser'/></configuration>");

            // Parsers are expected in the order the configuration lists them.
            Assert.Equal(new[] { "first.Parser", "second.Parser" }, configuration.GetParsers());
            Assert.IsType<AcceptingVerifier>(Assert.Single(configuration.GetVerifiers("first.Parser")));
            // A parser without a verifier element gives an empty list, not an error.
            Assert.Empty(configuration.GetVerifiers("second.Parser"));

            PreferencesEnvironment environment = new PreferencesEnvironment();
            environment.SetPreferences(configuration);
            Assert.Equal(30, environment.ShadowRatio);
        }

        [Fact]
        public void MissingOrMalformedConfigurationGivesDomainConfigurationException()
        {
            // The four cases are a missing file, unclosed XML, a root other than configuration,
            // and a verifier type that cannot be found; each must end in
            // DomainConfigurationException.
            Assert.Throws<DomainConfigurationException>(() => LoadConfiguration(null));
            Assert.Throws<DomainConfigurationException>(() => LoadConfiguration("<configuration><parser name='p'>"));
            Assert.Throws<DomainConfigurationException>(() => LoadConfiguration("<settings/>"));
            Assert.Throws<DomainConfigurationException>(() => LoadConfiguration(
                "<configuration><parser name='p'><verifier>No.Such.Verifier, Tests</verifier></parser></configuration>"));
        }

        // Turns every element into a circle of radius R around (X, Y), with the element's id and
        // z-order.
        private class CircleProcessor : Processor<translator.Environment>
        {
            protected override void Process()
            {
                // double.Parse uses the current culture, as does ToString in Circle, so the
                // attribute values round-trip.
                CircleConfiguration circle = new CircleConfiguration(
                    new Point(double.Parse(Element.GetAttribute("X")), double.Parse(Element.GetAttribute("Y"))),
                    double.Parse(Element.GetAttribute("R")));
                circle.Id = Element.Id;
                circle.ZOrder = Element.ZOrder;
                // Setting myResultingConfiguration is how this processor hands over its circle.
                myResultingConfiguration = circle;
            }
        }

        private class CircleProcessorFactory : ProcessorFactory
        {
            /// <summary>
            /// Only Circle elements have a processor in this factory.
            /// </summary>
            public CircleProcessorFactory() { AddProcessor("Circle", new CircleProcessor()); }
        }

        private class PreparedParser : IParser
        {
            public ParsedStructure Structure = new ParsedStructure();
            public DocumentProperties Properties = new DocumentProperties();
            /// <summary>
            /// Parse does nothing, because the test fills Structure before translating.
            /// </summary>
            public void Parse() { }
            public ISource Source { set { } }
            public ParsedStructure ParsedStructure { get { return Structure; } }
            /// <summary>
            /// A new factory is created on each read.
            /// </summary>
            public ProcessorFactory ProcessorFactory { get { return new CircleProcessorFactory(); } }
            public DocumentProperties DocumentProperties { get { return Properties; } }
        }

        private static ParsedElement Circle(string id, int zOrder, double x, double y, double r)
        {
            ParsedElement element = new ParsedElement { Id = id, Name = "Circle", ZOrder = zOrder };
            element.AddAttribute("X", x.ToString());
            element.AddAttribute("Y", y.ToString());
            element.AddAttribute("R", r.ToString());
            return element;
        }

        [Fact]
        public void TranslationDrawsLayerContentsInZOrderAndUnionsAllBounds()
        {
            // The nested page's z-order of 2 places it between the two circles at 1 and the one at
            // 3.
            ParsedPage nested = new ParsedPage(2) { Id = "nested", ZOrder = 2, X2 = 10, Y2 = 10 };
            nested.AddElement(Circle("far", 0, 100, 200, 10));
            ParsedPage page = new ParsedPage(1) { Id = "page", X2 = 300, Y2 = 300 };
            page.AddElement(Circle("top", 3, 50, 50, 5));
            page.AddElement(Circle("low", 1, -20, 5, 5));
            page.AddElement(nested);
            page.AddElement(Circle("low too", 1, 0, 0, 1));

            PreparedParser parser = new PreparedParser();
            parser.Structure.AddElement(page);
            // The parsed box, 10 by 10 at the origin, is where the union of bounds starts.
            parser.Properties.BoundingBox = new BoundingBox(new Point(0, 0), 10, 10);
            Translator translator = new Translator { Parser = parser };
            translator.Translate();

            Page translated = Assert.Single(translator.Document.Pages);
            List<ILayerContent> contents = Assert.Single(translated.Layers).Contents;
            // Ascending z-order; equal z-orders keep the order they were added in.
            Assert.Equal(new[] { "low", "low too", "nested", "top" },
                contents.Select(c => c is Page ? ((Page)c).Id : ((Shape)c).Id));

            // The parsed box (0,0)-(10,10) joined with the circles' boxes, the nested page's too:
            // (45,45)-(55,55), (-25,0)-(-15,10), (90,190)-(110,210) and (-1,-1)-(1,1).
            BoundingBox bounds = translator.Document.Properties.BoundingBox;
            // Minimum x is -25 from "low" and minimum y is -1 from "low too"; maximum x 110 and
            // maximum y 210 come from "far". So the width is 110 - (-25) = 135 and the height 210
            // - (-1) = 211.
            Assert.Equal(new[] { -25.0, -1.0, 135.0, 211.0 },
                new[] { bounds.Position.X, bounds.Position.Y, bounds.Width, bounds.Height });
        }

        [Fact]
        public void CompositeColourFillAndStrokeReachTheShapesItHolds()
        {
            EllipseConfiguration ellipse = new EllipseConfiguration(new Point(0, 0), 2, 1, 0);
            SplineConfiguration triangle = new SplineConfiguration(
                new List<Point> { new Point(0, 0), new Point(4, 0), new Point(0, 3) }, true);
            CompositeShapeConfiguration group = new CompositeShapeConfiguration(
                "group", new List<IShapeBuilderConfiguration> { ellipse, triangle });
            group.Color = new Color(10, 20, 30);
            group.StrokeWidth = 2;
            group.IsFill = true;

            // The builder is chosen by configuration type, and the composite's children are
            // expected in list order.
            CompositeShape built = (CompositeShape)ShapeBuilderFactory.Instance.GetBuilder(group).Build();

            Assert.Equal("group", built.Id);
            Ellipse builtEllipse = (Ellipse)built.Shapes[0];
            Spline builtTriangle = (Spline)built.Shapes[1];
            Assert.All(new Shape[] { builtEllipse, builtTriangle }, shape =>
            {
                // Colour, stroke width and fill are set only on the group, yet each child must
                // carry them.
                Assert.Equal(new Color(10, 20, 30), shape.Color);
                Assert.Equal(2, shape.StrokeWidth);
                Assert.True(shape.IsFill);
            });
            // The point list gives one segment from each point to the next; closing is left to
            // the path.
            Assert.True(builtTriangle.IsClosed);
            // Three points give two segments, (0,0) to (4,0) and (4,0) to (0,3), with no third
            // segment back to (0,0) although IsClosed is true.
            Assert.Equal(new[] { new Point(0, 0), new Point(4, 0), new Point(4, 0), new Point(0, 3) },
                builtTriangle.Shapes.Cast<Segment>().SelectMany(s => new[] { s.BeginPoint, s.EndPoint }));
        }
    
        [Fact]
        public void EllipseBoundsLieRoundItsCentreTurnedByItsAngleInDegrees()
        {
            EllipseConfiguration configuration = new EllipseConfiguration(new Point(10, 20), 4, 2, 90);
            configuration.StrokeWidth = 0.5;
            Ellipse ellipse = (Ellipse)ShapeBuilderFactory.Instance.GetBuilder(configuration).Build();
            BoundingBox box = ellipse.GetBoundingBox();
            // Turned by 90 degrees, the radius 2 lies along x and 4 along y, each widened by the
            // 0.5 stroke. So x starts at 10 - 2.5 = 7.5 with width 5, and y starts at 20 - 4.5 =
            // 15.5 with height 9.
            Assert.Equal(new[] { 7.5, 15.5, 5.0, 9.0 },
                new[] { box.Position.X, box.Position.Y, box.Width, box.Height }.Select(v => Math.Round(v, 3)));
        }
}
}
