/*
 * Converts an Ellipse into an SVG ellipse element with stroke, fill, optional dashing and a
 * rotation about its own center. Its members implement IShapeConverter explicitly, so they can
 * only be set and called through an interface reference such as the one the factory returns.
 */
using System;
using System.Text;
using System.Xml;
using translator.graphics.shapes;

using CDXMLFileSupport.svgrenderer.shapes.converters;

namespace svgrenderer.shapes.converters {
    public class EllipseConverter<T> : IShapeConverter<T> where T: Shape {
		private T shape;
		private XmlDocument parentDocument;

		T IShapeConverter<T>.Shape {
			set { this.shape = value; }
		}

		XmlDocument IShapeConverter<T>.Document {
			set { this.parentDocument = value; }
		}

        public EllipseConverter(){}

		XmlElement IShapeConverter<T>.Convert() {
			Ellipse ellipse = ( Ellipse )(object)shape;
			XmlElement element = this.parentDocument.CreateElement("ellipse",this.parentDocument.NamespaceURI);
            element.SetAttribute("cx", SvgFormatting.FormatCoordinate(ellipse.Center.X));
            element.SetAttribute("cy", SvgFormatting.FormatCoordinate(ellipse.Center.Y));
            element.SetAttribute("rx", SvgFormatting.FormatCoordinate(ellipse.RadiusX));
            element.SetAttribute("ry", SvgFormatting.FormatCoordinate(ellipse.RadiusY));
			// An absent color gives black, rgb(0, 0, 0), and the same string serves as the stroke
			// and, when the ellipse is filled, as the fill.
			StringBuilder buffer = new StringBuilder();
			if ( ellipse.Color != null ) {
				buffer.Append("rgb(");
				buffer.Append(ellipse.Color.Red);
				buffer.Append(", ");
				buffer.Append(ellipse.Color.Green);
				buffer.Append(", ");
				buffer.Append(ellipse.Color.Blue);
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
			element.SetAttribute("stroke", buffer.ToString());
            // A zero stroke width falls back to the shared default width.
            if (ellipse.StrokeWidth != 0.0)
            {
                element.SetAttribute( "stroke-width", ellipse.StrokeWidth.ToString() );
            } else {
                element.SetAttribute( "stroke-width", ShapeConverterConstants.DEFAULT_STROKE_WIDTH.ToString() );
            }

            if (ellipse.IsFill)
            {
                element.SetAttribute("fill", buffer.ToString());
			} else {
				element.SetAttribute( "fill", "none" );
			}
			if ( ellipse.IsDashed ) {
				// The dash length is written as a single value, so dashes and gaps have equal
				// length.
				element.SetAttribute( "stroke-dasharray", ellipse.DashLength.ToString() );
			}
            // The rotation turns about the formatted center, so an angle of 30 with center
            // (10.456, 5) gives rotate(30 10.46 5).
            element.SetAttribute("transform", "rotate(" + ellipse.RotationAngle.ToString() + " " + SvgFormatting.FormatCoordinate(ellipse.Center.X) + " " + SvgFormatting.FormatCoordinate(ellipse.Center.Y) + ")");
			return element;
		}
	}
}
