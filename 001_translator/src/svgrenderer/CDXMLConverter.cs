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
	/// A class for batch CDX to SVG conversion. 
	/// </summary>
	public class CDXMLConverter {
		/// <summary>
		/// Reader for CDX file format.
		/// </summary>
		private CDXMLReader reader = new CDXMLReader();

		/// <summary>
		/// SVG writer for CDX document.
		/// </summary>
		private SVGWriter writer = new SVGWriter();

		/// <summary>
		/// Initializes a new instance of the <see cref="CDXMLConverter"/> class.
		/// 
		/// One should set the strategy for incoming <code>ResourceString</code>s 
		/// before and after this call in order to manage the format of 
		/// these objects.
		/// </summary>
		public CDXMLConverter() {}

		/// <summary>
		/// Converts CDX file or all CDX files in the directory to SVG files.
		/// </summary>
		/// <param name="path">Path to the CDX file or directory that contains 
		/// CDX files.</param>
		public void Convert( String path ) {
			try {
				FileInfo fi = new FileInfo( path );
				// A directory is walked recursively, with its files first and then its subfolders.
				// A FileInfo for a directory path is built but never consulted.
				if ( Directory.Exists( path ) ) {
					DirectoryInfo dir = new DirectoryInfo( path );
					FileInfo[] files = dir.GetFiles();
					foreach ( FileInfo f in files ) {
						this.Convert( f.FullName );
					}
					DirectoryInfo[] dirs = dir.GetDirectories();
					foreach ( DirectoryInfo d in dirs ) {
						// Each subfolder path is rebuilt from the parent path and the folder's
						// name.
						this.Convert( path + Path.DirectorySeparatorChar + d );
					}
				} else {
					// Only lower-case or upper-case ".cdxml" extensions are matched, so a
					// mixed-case name such as ".CdXml" is skipped silently.
					if ( path.EndsWith( ".cdxml" ) 
						 || path.EndsWith( ".CDXML" ) ) {
						Console.Out.WriteLine( "Reading: "+path );
						// A failed translation is reported and the walk moves on, so one bad file
						// does not stop the batch.
						try {
							this.reader.Read( path );
							this.writer.CreateDocument( this.reader.Document );
							// The output replaces the text after the last '.' with "svg", so
							// "a/b.cdxml" gives "a/b.svg" beside the source, overwriting any file
							// of that name.
							this.writer.Write( new FileInfo( String.Format(
								"{0}.svg", path.Substring( 0, path.LastIndexOf( "." ) ) ) ) );
							Console.Out.WriteLine( "The file has been generated: "+
								String.Format( 
									"{0}.svg", path.Substring( 0, path.LastIndexOf( "." ) ) ) );
						} catch ( TranslatorException te ) {
							Console.Out.WriteLine( 
							"Translation fail \""+path+"\":\n" );
							ExceptionUtils.WriteStackTrace( te, Console.Error );
						}
					}
				}
			} catch ( IOException ioe ) {
				ExceptionUtils.WriteStackTrace( ioe, Console.Error );
			}
		}
	}
}
