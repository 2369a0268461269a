/*
 * Converts an embedded object into an SVG image element whose picture is inlined as a base64 data
 * URI, rotated only when the object asks for it.
 */
using System;
using System.Xml;
using translator.graphics.shapes;

using CDXMLFileSupport.svgrenderer.shapes.converters;

namespace svgrenderer.shapes.converters {
    public class ImageConverter<T> : IShapeConverter<T> where T : Shape {
		private T image;
		private XmlDocument parentDocument;

		public T Shape {
        	set { this.image = value; }
		}

		public XmlDocument Document {
        	set { this.parentDocument = value; }
		}

		public ImageConverter() {}

		public XmlElement Convert() {
			EmbeddedObject embeddedImage = ( EmbeddedObject )(object)this.image;
			XmlElement element = this.parentDocument.CreateElement("image",this.parentDocument.NamespaceURI);
            element.SetAttribute("x", SvgFormatting.FormatCoordinate(embeddedImage.CornerPoint.X) );
            element.SetAttribute("y", SvgFormatting.FormatCoordinate(embeddedImage.CornerPoint.Y) );
			element.SetAttribute("width", embeddedImage.Width.ToString() );
			element.SetAttribute("height", embeddedImage.Height.ToString() );
			// Because no aspect ratio is kept, the image stretches to exactly the given width and
			// height.
			element.SetAttribute("preserveAspectRatio", "none");
			// The href must sit in the xlink namespace, matching the xlink prefix that SVGWriter
			// declares on the root.
			XmlAttribute attribute = this.parentDocument.CreateAttribute("xlink","href","http://www.w3.org/1999/xlink");
			attribute.Value = "data:;base64," + embeddedImage.ImageBytes;
			element.SetAttributeNode(attribute);
            if (embeddedImage.IsRotate)
            {
                // Rotation turns about RotationCenter rather than the corner point used for x and
                // y.
                element.SetAttribute("transform", "rotate(" + embeddedImage.RotationAngle.ToString() + " " 
                                                            + SvgFormatting.FormatCoordinate(embeddedImage.RotationCenter.X) + " " 
                                                            + SvgFormatting.FormatCoordinate(embeddedImage.RotationCenter.Y) + ")");
            }
            return element;
		}
	}
}
