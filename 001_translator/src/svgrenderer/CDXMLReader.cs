using System;
using System.IO;
using translator;
using translator.cddom;
using translator.cdxml;
using translator.domains;
using translator.sources;
using translator.sources.impl;
using translator.utils;

namespace svgrenderer {
	/// <summary>
	/// A class that encapsulate translator object and provide convenient 
	/// methods to work with it from .NET platform.
	/// </summary>
	public class CDXMLReader {
		/// <summary>
		/// The translator object that is encapsulated in assembly.
		/// </summary>
		private Translator translator;

		/// <summary>
		/// Initializes a new instance of the <see cref="CDXMLReader"/> class.
		/// </summary>
		public CDXMLReader() {
			// A single Translator is reused for every read, so Document reflects only the most
			// recent Read call.
			this.translator = new Translator();
		}

		/// <summary>
		/// Reads input stream that contain CDX data.
		/// </summary>
		/// <param name="input">The input stream.</param>
		public void Read( Stream input ) {
			IStream source = new StreamImpl(input);
			this.Read( source );
		}

		/// <summary>
		/// Reads the specified path.
		/// </summary>
		/// <param name="path">The path.</param>
		public void Read( String path ) {
			FileImpl source = new FileImpl( path );
			this.Read( source );
		}

		/// <summary>
		/// Reads the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		private void Read( ISource source ) {
			ParserFactory pf = ParserFactory.Instance;
			// Environment preferences are refreshed from the factory's domain configuration before
			// each parse. The cast assumes that configuration is XML-based.
			CDXMLEnvironment.Instance.SetPreferences(( XMLDomainConfiguration )pf.DomainConfiguration);			
			// The parser is chosen by the factory from the source itself.
			IParser parser = pf.GetParser( source );
			this.translator.Parser = parser;
			this.translator.Source = source;
			this.translator.Translate();
		}

		/// <summary>
		/// Gets the document that was read from stream.
		/// </summary>
		/// <value>The document.</value>
		public Document Document {
			// This is only meaningful after a Read has completed. Before that it returns whatever
			// the translator holds.
			get { return this.translator.Document; }
		}
	}
}
