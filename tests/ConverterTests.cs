/*
 * Runs the CDXML-to-SVG converter end to end: the console entry point over one file and over a
 * folder tree, the reader and writer it uses, every sample through both, an embedded image, and
 * inputs that must be refused. Each test instance gets its own random temporary folder, created in
 * the constructor and deleted with its contents in Dispose. Samples are copied there so the SVG
 * output lands in that folder. The static constructor sets the environment variables the parser
 * factory reads, and console streams are captured around calls and restored in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using svgrenderer;
using translator;
using translator.cddom;
using translator.domains;
using translator.graphics.shapes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The converter as a user runs it: the console start, and the library calls it is built on.
    /// </summary>
    [Collection("translator domain configuration")]
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// A new random folder for each test instance.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // The configuration file shipped with 001, found above the test assembly.
        private static readonly string Configuration = CdxmlTesting.Above(Path.Combine("001_translator", "configuration.xml"));

        static ConverterTests()
        {
            // As Program does; the parser factory reads these once per process.
            System.Environment.SetEnvironmentVariable("translator.domain.DomainConfiguration", typeof(XMLDomainConfiguration).FullName);
            // Points the parser at the same configuration file that the console runs receive with
            // -c.
            System.Environment.SetEnvironmentVariable("file.configuration.path", Configuration);
        }

        public ConverterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Copies a sample under a relative name, creating subfolders as needed. The name may
        /// change the extension, for example text.txt.
        /// </summary>
        private string Copy(string sample, string name)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(Path.Combine(CdxmlTesting.Samples, sample), path);
            return path;
        }

        private static string RunProgram(params string[] args)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Main is a non-public static method, invoked with the argument array as its
                // single parameter. Exceptions it throws arrive wrapped in
                // TargetInvocationException.
                typeof(translator.test.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            finally
            {
                // Restores the real console output even when Main throws.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void TheConsoleStartConvertsAFileAndEveryCdxmlFileOfAFolderTree()
        {
            string single = Copy("text.cdxml", "single/text.cdxml");
            RunProgram("-c", Configuration, "-s", single);
            // The SVG is written beside its input, with the extension replaced.
            Assert.True(File.Exists(Path.Combine(folder, "single", "text.svg")));

            Copy("bad.cdxml", "tree/bad.cdxml");
            Copy("grid.cdxml", "tree/grid.cdxml");
            // A file in a subfolder with an upper-case extension is still converted, as the
            // curves.svg check confirms.
            Copy("curves.cdxml", "tree/deeper/curves.CDXML");
            // A file without the cdxml extension gets no SVG and no failure message.
            File.WriteAllText(Path.Combine(folder, "tree", "notes.txt"), "not a drawing");
            string output = RunProgram("-s", Path.Combine(folder, "tree"), "-c", Configuration);

            // The file that is not CDXML is reported and the batch goes on.
            Assert.Contains("Translation fail \"" + Path.Combine(folder, "tree", "bad.cdxml") + "\"", output);
            Assert.True(File.Exists(Path.Combine(folder, "tree", "grid.svg")));
            Assert.True(File.Exists(Path.Combine(folder, "tree", "deeper", "curves.svg")));
            Assert.False(File.Exists(Path.Combine(folder, "tree", "bad.svg")));
            // Sorted ordinally so the order is fixed; only grid.svg is added at the top level.
            Assert.Equal(new[] { "bad.cdxml", "grid.cdxml", "grid.svg", "notes.txt" },
                Directory.GetFiles(Path.Combine(folder, "tree")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void TheReaderGivesADocumentThatTheWriterTurnsIntoSvg()
        {
            CDXMLReader reader = new CDXMLReader();
            using (Stream input = File.OpenRead(Path.Combine(CdxmlTesting.Samples, "graphics.cdxml")))
            {
                reader.Read(input);
            }
            Document document = reader.Document;
            Layer layer = document.Pages.Single().Layers[0];
            // This sample yields 37 shapes plus at least one composite text.
            Assert.Equal(37, layer.Contents.OfType<Shape>().Count());
            Assert.Contains(layer.Contents, c => c is CompositeText);
            // The document background is white, 255 on each channel.
            Assert.Equal("255 255 255", document.Properties.BackgroundColor.Red + " " + document.Properties.BackgroundColor.Green + " " + document.Properties.BackgroundColor.Blue);
            double width = document.Properties.BoundingBox.Width;

            SVGWriter writer = new SVGWriter();
            writer.CreateDocument(document);
            FileInfo file = new FileInfo(Path.Combine(folder, "graphics.svg"));
            writer.Write(file);
            // Write with no argument fills Data, which must equal what was written to the file.
            writer.Write();
            Assert.Equal(File.ReadAllText(file.FullName), writer.Data);
            XmlDocument svg = new XmlDocument();
            svg.LoadXml(writer.Data);
            Assert.Equal("svg", svg.DocumentElement.Name);

            // Read by path gives the same drawing; a viewport twice as wide centres it.
            reader.Read(Copy("graphics.cdxml", "graphics.cdxml"));
            Assert.Equal(layer.Contents.Count, reader.Document.Pages.Single().Layers[0].Contents.Count);
            SVGWriter wide = new SVGWriter(width * 3, 0);
            wide.CreateDocument(reader.Document);
            wide.Write();
            string[] viewBox = new XmlDocument { InnerXml = wide.Data }.DocumentElement.GetAttribute("viewBox").Split(' ');
            // Distance between the drawing's left edge and the viewBox left edge.
            double left = document.Properties.BoundingBox.Position.X - double.Parse(viewBox[0]);
            // The right margin equals the left margin to 3 decimal places, so the drawing is
            // centred, and the margin is positive.
            Assert.Equal(left, double.Parse(viewBox[0]) + double.Parse(viewBox[2]) - document.Properties.BoundingBox.Position.X - width, 3);
            Assert.True(left > 0);
        }

        [Fact]
        public void EverySampleRendersWithNoSwallowedErrorAndNoShapeDropped()
        {
            TextWriter errors = Console.Error;
            StringWriter swallowed = new StringWriter();
            Console.SetError(swallowed);
            try
            {
                // bad.cdxml is skipped because it is not CDXML.
                foreach (string sample in Directory.GetFiles(CdxmlTesting.Samples, "*.cdxml").Where(f => !f.EndsWith("bad.cdxml")))
                {
                    CDXMLReader reader = new CDXMLReader();
                    reader.Read(sample);
                    SVGWriter writer = new SVGWriter();
                    writer.CreateDocument(reader.Document);
                    writer.Write();
                    // A failure message names the sample and quotes what was written to the error
                    // stream.
                    Assert.True(swallowed.ToString().Length == 0, Path.GetFileName(sample) + ": " + swallowed);

                    // Each shape of a page becomes one element of its page group, a nested page one group.
                    Layer layer = reader.Document.Pages.Single().Layers[0];
                    // Finds the group whose id is "page" in the written SVG.
                    XmlElement page = (XmlElement)new XmlDocument { InnerXml = writer.Data }.GetElementsByTagName("g")
                        .Cast<XmlElement>().First(g => g.GetAttribute("id") == "page");
                    Assert.True(layer.Contents.Count > 0, sample);
                    Assert.Equal(layer.Contents.Count, page.ChildNodes.Count);
                }
            }
            finally
            {
                Console.SetError(errors);
            }
        }

        [Fact]
        public void AnEmbeddedImageStoredInHexReachesTheSvgAsTheSameImageInBase64()
        {
            string sample = Path.Combine(CdxmlTesting.Samples, "misc.cdxml");
            // XmlResolver is null so parsing fetches nothing external; the PNG attribute holds the
            // image as hexadecimal text.
            string hex = new XmlDocument { XmlResolver = null, InnerXml = File.ReadAllText(sample) }
                .GetElementsByTagName("embeddedobject").Cast<XmlElement>().Single().GetAttribute("PNG");
            CDXMLReader reader = new CDXMLReader();
            reader.Read(sample);
            SVGWriter writer = new SVGWriter();
            writer.CreateDocument(reader.Document);
            writer.Write();

            string uri = new XmlDocument { InnerXml = writer.Data }.GetElementsByTagName("image").Cast<XmlElement>().Single()
                .GetAttribute("href", "http://www.w3.org/1999/xlink");
            // Decodes the part of the data URI after "base64,".
            byte[] image = Convert.FromBase64String(uri.Substring(uri.IndexOf("base64,") + "base64,".Length));
            // Each pair of hex digits becomes one byte, and the byte sequence must equal the
            // decoded image.
            Assert.Equal(Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)), image);
            using (System.Drawing.Image png = System.Drawing.Image.FromStream(new MemoryStream(image)))
            {
                // The decoded PNG must load and measure 4 by 4 pixels.
                Assert.Equal("4 4", png.Width + " " + png.Height);
            }
        }

        [Fact]
        public void WhatIsNotCdxmlIsRefused()
        {
            CDXMLReader reader = new CDXMLReader();
            // Content that is not CDXML fails with a ParserException.
            ParserException notCdxml = Assert.Throws<ParserException>(() => reader.Read(Copy("bad.cdxml", "bad.cdxml")));
            Assert.Equal("Unsupported file format.", notCdxml.Message);
            // Valid CDXML content under a .txt name throws DomainNotSupportedException, so the
            // extension decides which domain reads a file.
            Assert.Throws<DomainNotSupportedException>(() => reader.Read(Copy("text.cdxml", "text.txt")));
        }
    
        [Fact]
        public void AFileTheWriterCannotDrawIsReportedAsFailedAndTheBatchGoesOn()
        {
            // No document box and an empty page: the writer has no bounds to draw.
            string blank = Path.Combine(folder, "tree", "blank.cdxml");
            Directory.CreateDirectory(Path.GetDirectoryName(blank));
            // Writes a minimal CDXML file with one empty page and no document bounding box.
            File.WriteAllText(blank, "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><CDXML BondLength=\"14.4\"><page id=\"1\" HeightPages=\"1\" WidthPages=\"1\"/></CDXML>");
            Copy("grid.cdxml", "tree/grid.cdxml");
            TextWriter errors = Console.Error;
            // Silences the error stream so the writer's failure output stays out of the test log.
            Console.SetError(TextWriter.Null);
            string output;
            try { output = RunProgram("-c", Configuration, "-s", Path.Combine(folder, "tree")); }
            finally { Console.SetError(errors); }
            // blank.cdxml is reported as failed and gets no SVG, while grid.cdxml in the same
            // folder is still converted.
            Assert.Contains("Translation fail \"" + blank + "\"", output);
            Assert.False(File.Exists(Path.Combine(folder, "tree", "blank.svg")));
            Assert.True(File.Exists(Path.Combine(folder, "tree", "grid.svg")));
        }
}
}
