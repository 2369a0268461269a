using System;
using System.IO;
using System.Text;
using System.Xml;

using translator;
using translator.cddom;
using translator.cddom.properties;
using translator.graphics;
using translator.graphics.shapes;

using translator.utils;

using CDXMLFileSupport.svgrenderer.shapes.converters;
using svgrenderer.shapes.converters;

namespace svgrenderer {
	/// <summary>
	/// A class that produces SVG documents from translator <code>Document</code> 
	/// instances.
	/// </summary>
	public class SVGWriter {
		/// <summary>
		/// The document contains the document in SVG's format
		/// </summary>
		private XmlDocument document;
		/// <summary>
		/// This holds the serialized SVG text, set only by the parameterless Write.
		/// </summary>
		private String data;

        /// <summary>
        /// With the parameterless constructor both viewport sizes stay 0, so the centring padding
        /// in CreateDocument never applies.
        /// </summary>
        private double viewportWidth;
        private double viewportHeight;

		public String Data {
			get { return data; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SVGWriter"/> class.
		/// </summary>
		public SVGWriter() {}

        public SVGWriter(double viewportWidth, double viewportHeight) {
            this.viewportWidth = viewportWidth;
            this.viewportHeight = viewportHeight;
        }

		/// <summary>
		/// Creates the SVG document for the specified translator document.
		/// </summary>
		/// <param name="translatorDocument">Document to output.</param>
		public void CreateDocument( Document translatorDocument ) {
            // Any failure is written to standard error and then passed on to the caller.
            try {
                this.document = new XmlDocument();
                XmlDeclaration xmldecl = this.document.CreateXmlDeclaration( "1.0", string.Empty, null );
                XmlElement root = this.document.CreateElement( "svg" );
                this.document.InsertBefore( xmldecl, this.document.DocumentElement );
                this.document.AppendChild( root );
                root.SetAttribute( "xmlns", "http://www.w3.org/2000/svg" );
                root.SetAttribute( "xmlns:xlink", "http://www.w3.org/1999/xlink" );

                BoundingBox docBoundingBox = translatorDocument.Properties.BoundingBox;
                double x = docBoundingBox.Position.X;
                double y = docBoundingBox.Position.Y;
                double width = docBoundingBox.Width;
                double height = docBoundingBox.Height;

                double addWidth = 0.0;
                double addHeight = 0.0;

                // Only half of the shortfall is added and the origin moves by a quarter of it. For
                // a width of 100 in a viewport of 300, addWidth is 100, the width becomes 200 and
                // x moves left by 50, so the drawing sits centred in the wider box.
                if (width < viewportWidth) {
                    addWidth = (viewportWidth - width) / 2.0;
                    width += addWidth;
                    x -= addWidth / 2.0;
                }

                if (height < viewportHeight) {
                    addHeight = (viewportHeight - height) / 2.0;
                    height += addHeight;
                    y -= addHeight / 2.0;
                }

                // The four viewBox values are x, y, width and height, each passed through the
                // shared coordinate formatting.
                root.SetAttribute("viewBox", SvgFormatting.FormatCoordinate(x) + " " + SvgFormatting.FormatCoordinate(y) + " " +
                    SvgFormatting.FormatCoordinate(width) + " " + SvgFormatting.FormatCoordinate(height));

                // Here you can set the viewport
                root.SetAttribute("preserveAspectRatio", "xMidYMid");
                root.SetAttribute("width", "100%");
                root.SetAttribute("height", "100%");

                XmlElement rootGroup = this.document.CreateElement("g");
                rootGroup.SetAttribute("id", "drawing");

                //
                // Background rectangle filled with the document's background color
                //
                XmlElement background = this.document.CreateElement("rect");
                // The background starts at the viewBox origin and fills 100% of the viewport, so
                // it covers any padding area.
                background.SetAttribute("x", SvgFormatting.FormatCoordinate(x));
                background.SetAttribute("y", SvgFormatting.FormatCoordinate(y));
                background.SetAttribute("width", "100%");
                background.SetAttribute("height", "100%");
                translator.graphics.Color bgcolor = translatorDocument.Properties.BackgroundColor;
                StringBuilder buffer = new StringBuilder();
                buffer.Append("rgb(");
                buffer.Append(bgcolor.Red);
                buffer.Append(", ");
                buffer.Append(bgcolor.Green);
                buffer.Append(", ");
                buffer.Append(bgcolor.Blue);
                buffer.Append(")");
                background.SetAttribute("fill", buffer.ToString());
                rootGroup.AppendChild(background);

                // Set up all the pages in viewbox
                foreach (translator.cddom.Page page in translatorDocument.Pages)
                {			
			        XmlElement pageGroup = CreatePageGroup(page, root);
				    // Only the first layer of each page is rendered. A page with no layers throws
				    // here, which the catch below reports and passes on.
				    Layer pageLayer = page.Layers[0];

				    // The page group is attached before its children are added. Clip paths are
				    // appended directly to the svg root, not to the drawing group.
				    rootGroup.AppendChild(pageGroup);
				    AddSubElements(pageLayer, pageGroup, root);
			    }

                root.AppendChild(rootGroup);
            } catch ( ParserException e ) {
				ExceptionUtils.WriteStackTrace( e, Console.Error );
				throw;
			} catch ( Exception e ) {
                ExceptionUtils.WriteStackTrace(e, Console.Error);
				throw new TranslatorException( "SVG creation failed.", e );
			}					
		}

		/// <summary>
		/// Creates the page group.
		/// </summary>
		/// <param name="page">The translator page instance.</param>
		/// <param name="root">Document element for SVG format.</param>
		/// <returns>The SVG page group instance.</returns>
		private XmlElement CreatePageGroup( Page page, XmlElement root ) {
			XmlElement clipPath = this.document.CreateElement( "clipPath" );
			// The page Id is used as the clip-path id, so two pages that share an Id produce
			// duplicate ids in the SVG.
			clipPath.SetAttribute( "id", page.Id );
			XmlElement rect = this.document.CreateElement( "rect" );
			// These values use the current culture's ToString, unlike viewBox, so a culture with a
			// comma decimal separator yields invalid SVG numbers.
			rect.SetAttribute( "x", page.BoundingBox.Position.X.ToString() );
			rect.SetAttribute( "y",  page.BoundingBox.Position.Y.ToString() );
			rect.SetAttribute( "width", page.BoundingBox.Width.ToString() );
			rect.SetAttribute( "height", page.BoundingBox.Height.ToString() );
			clipPath.AppendChild( rect );
			root.AppendChild( clipPath );
			XmlElement pageGroup = this.document.CreateElement( "g" );
			pageGroup.SetAttribute( "id", "page" );
			pageGroup.SetAttribute( "clip-path", "url(#" + page.Id + ")" );
			return pageGroup;
		}

		/// <summary>
		/// Adds the sub elements.
		/// </summary>
		/// <param name="pageLayer">The layer of the page.</param>
		/// <param name="pageGroup">The resulting group for the page.</param>
		/// <param name="root">Document element for SVG format.</param>
		private void AddSubElements( Layer pageLayer, XmlElement pageGroup, XmlElement root ) {
			// Nested pages recurse with their own clip group. Contents that are neither Shape nor
			// Page are ignored.
			foreach ( ILayerContent layerContent in pageLayer.Contents ) {
				if ( layerContent is Shape ) {
					Shape shape = ( Shape )layerContent;
                    IShapeConverter<Shape> shapeConverter =
						ConverterFactory.Instance.GetConverter( shape);
					shapeConverter.Document = this.document;
					pageGroup.AppendChild( shapeConverter.Convert() );
				} else if ( layerContent is Page ) {
					Page subPage = ( Page )layerContent;
					XmlElement pGroup = this.CreatePageGroup( subPage, root );
					Layer pLayer = subPage.Layers[0];
					pageGroup.AppendChild( pGroup );
					this.AddSubElements( pLayer, pGroup, root );
				}
			}
		}

		/// <summary>
		/// Writes the specified output file.
		/// </summary>
		/// <param name="file">The output file.</param>
		public void Write( FileInfo file ) {
			// A null encoding makes XmlTextWriter write UTF-8. Formatting.None keeps the output on
			// a single line.
			XmlTextWriter xmlWriter = new XmlTextWriter( file.FullName,null);
			xmlWriter.Formatting = Formatting.None;
			this.document.Save( xmlWriter );
			xmlWriter.Close();
		}

		public void Write() {
			// This fills Data from the current document. The writers are not closed, which a
			// StringWriter does not need.
			StringWriter w = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter( w );
			xmlWriter.Formatting = Formatting.None;
			this.document.WriteTo( xmlWriter );
			this.data = w.ToString();
		}

		private String GetScalingScriptCode() {
			StringBuilder buffer = new StringBuilder();
			buffer.Append("var g_element;\n");
			buffer.Append("var SVGDoc;\n");
			buffer.Append("var SVGRoot;\n");
			buffer.Append("function RunScript(LoadEvent) {\n");
			buffer.Append("top.SVGsetDimension = setDimension;\n");
			buffer.Append("top.SVGsetScale = setScale;\n");
			buffer.Append("SVGDoc\t= LoadEvent.target.ownerDocument;\n");
			buffer.Append("g_element = SVGDoc.getElementById(\"drawing\");\n");
			buffer.Append("}\n\n");
			buffer.Append("function setDimension(w,h) {\n");
			buffer.Append("SVGDoc.documentElement.setAttribute(\"width\", w);\n");
			buffer.Append("SVGDoc.documentElement.setAttribute(\"height\", h);\n");
			buffer.Append("}\n\n");
			buffer.Append("function setScale(sw, sh) {\n");
			buffer.Append("g_element.setAttribute(\"transform\", \"scale(\" + sw + \" \" + sh +\")\");\n");
			buffer.Append("}\n");
			return buffer.ToString();
		}
	}
}
