using System;
using System.IO;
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
    /// Parses CDXML with the parser and runs elements through the processors its factory gives,
    /// as Translator does. The CDXML environment is one shared instance that every parse fills, so
    /// the tests that parse join the collection "translator domain configuration".
    /// </summary>
    public abstract class CdxmlTesting
    {
        protected CDXMLParser parser;

        protected ParsedPage ParsePage(Stream document)
        {
            parser = new CDXMLParser();
            parser.Source = new StreamImpl(document);
            parser.Parse();
            return (ParsedPage)parser.Structure.GetElements()[0];
        }

        protected ParsedPage ParsePage(string document)
        {
            return ParsePage(new MemoryStream(Encoding.UTF8.GetBytes(document)));
        }

        protected IShapeBuilderConfiguration Process(ParsedElement element)
        {
            return parser.ProcessorFactory.GetProcessor(element).GetResultingConfiguration();
        }

        protected static void AssertNear(Point expected, Point actual, double tolerance = 1e-3)
        {
            Assert.True(GeometricOperations.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
        }

        /// <summary>The folder of the tests' own sample files, found above the test assembly.</summary>
        public static string Samples
        {
            get { return Above(Path.Combine("tests", "samples")); }
        }

        /// <summary>The nearest file or folder of that relative path above the test assembly.</summary>
        public static string Above(string relativePath)
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(directory, relativePath)) && !File.Exists(Path.Combine(directory, relativePath)))
            {
                directory = Path.GetDirectoryName(directory);
            }
            return Path.Combine(directory, relativePath);
        }
    }
}
