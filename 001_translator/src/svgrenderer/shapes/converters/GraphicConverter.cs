/*
 * Base class for converters that share a shape, a target document, rgb color strings and
 * radial-gradient output. Subclasses implement Convert, and the gradient helpers read the shape's
 * ShapeGradient, so they apply only to shapes that carry one.
 */
using System;
using System.Text;
using System.Xml;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes;

using CDXMLFileSupport.svgrenderer.shapes.converters;

namespace svgrenderer.shapes.converters {
    public abstract class GraphicConverter<S> : IShapeConverter<S> where S : Shape {
		protected XmlDocument parentDocument;
		protected S shape;

		public abstract XmlElement Convert();

		public S Shape {
			set { this.shape = value; }
		}

		public XmlDocument Document {
			set { this.parentDocument = value; }
		}

		public GraphicConverter() {}

		/// <summary>
		/// Joins the fixed shaded-gradient prefix with the gradient's own Id, so the radialGradient
		/// element and the fill url that points at it get the same value.
		/// </summary>
		protected String DefaultGradientId {
			get { return RadialGradient.theDefaultShadedGradientId + this.shape.ShapeGradient.Id; }
		}

		/// <summary>
		/// Formats a color as rgb(r, g, b), and a null color gives black, rgb(0, 0, 0).
		/// </summary>
		protected StringBuilder BuildColor(Color color) {
			StringBuilder buffer = new StringBuilder();
			if ( color != null ) {
				buffer.Append("rgb(");
				buffer.Append(color.Red);
				buffer.Append(", ");
				buffer.Append(color.Green);
				buffer.Append(", ");
				buffer.Append(color.Blue);
				buffer.Append(")");
			} else { 
				buffer.Append("rgb(");
				buffer.Append(0);
				buffer.Append(", ");
				buffer.Append(0);
				buffer.Append(", ");
				buffer.Append(0);
				buffer.Append(")");
			}
			return buffer;
		}

		/// <summary>
		/// Wraps the gradient in a defs element, and the cast throws if the shape's gradient is not
		/// a RadialGradient.
		/// </summary>
		protected XmlElement CreateRadialGradientDefinition () {
			XmlElement defs = this.parentDocument.CreateElement( "defs", this.parentDocument.NamespaceURI );
			RadialGradient gradient = ( RadialGradient )this.shape.ShapeGradient;
			defs.AppendChild(this.CreateDOMElement(gradient, this.parentDocument));
			return defs;
		}

		public XmlElement CreateDOMElement (RadialGradient gradient, XmlDocument parentDocument) {
			XmlElement element = parentDocument.CreateElement("radialGradient",parentDocument.NamespaceURI);
			// The id comes from this converter's current shape through DefaultGradientId, not from
			// the gradient argument.
			element.SetAttribute("id",this.DefaultGradientId);
            // With objectBoundingBox units the center, radius and focus are read as fractions of
            // the shape's bounding box, not as user coordinates.
            element.SetAttribute("gradientUnits", "objectBoundingBox");
            element.SetAttribute("cx", SvgFormatting.FormatCoordinate(gradient.Center.X) );
            element.SetAttribute("cy", SvgFormatting.FormatCoordinate(gradient.Center.Y) );
			element.SetAttribute("r", gradient.Radius.ToString() );
            element.SetAttribute("fx", SvgFormatting.FormatCoordinate(gradient.Focus.X) );
            element.SetAttribute("fy", SvgFormatting.FormatCoordinate(gradient.Focus.Y) );
			foreach (GradientStop stop in gradient.Stops) {
				XmlElement stopElement = parentDocument.CreateElement("stop",parentDocument.NamespaceURI);
				// The offset is written as a percentage, so an Offset of 50 becomes 50%.
				stopElement.SetAttribute("offset", stop.Offset.ToString() + "%");
				StringBuilder buffer = new StringBuilder();
				buffer.Append("rgb(");
				buffer.Append(stop.Color.Red);
				buffer.Append(", ");
				buffer.Append(stop.Color.Green);
				buffer.Append(", ");
				buffer.Append(stop.Color.Blue);
				buffer.Append(")");
				stopElement.SetAttribute("stop-color", buffer.ToString());
				element.AppendChild(stopElement);
			}
			return element;
		}
	}
}
