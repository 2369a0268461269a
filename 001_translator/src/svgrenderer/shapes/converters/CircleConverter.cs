/*
 * Turns a Circle into an SVG circle element, or, for a shaded circle, into a group holding a
 * radialGradient definition followed by the circle that fills from it. Shape and Document must
 * both be set before Convert runs, and the colors and gradient element come from GraphicConverter.
 */
using System;
using System.Text;
using System.Xml;
using translator.graphics.gradients;
using translator.graphics.shapes;

using CDXMLFileSupport.svgrenderer.shapes.converters;

namespace svgrenderer.shapes.converters {
    public class CircleConverter<T> : GraphicConverter<T> where T : Shape {
		public CircleConverter() {}

		public override XmlElement Convert() {
			Circle circle = ( Circle )(object)shape;
			XmlElement element = parentDocument.CreateElement("circle",parentDocument.NamespaceURI);
			element.SetAttribute( "cx",  SvgFormatting.FormatCoordinate(circle.Center.X) );
			element.SetAttribute( "cy",  SvgFormatting.FormatCoordinate(circle.Center.Y) );
			element.SetAttribute( "r", circle.Radius.ToString() );
			StringBuilder strokeColorBuilder = BuildColor(circle.Color);
			StringBuilder fillColorBuilder;
			// With no fill color the fill reuses the stroke color string, so a filled circle
			// becomes one solid color.
			if (circle.FillColor == null) {
				fillColorBuilder = strokeColorBuilder;
			} else {
				fillColorBuilder = BuildColor(circle.FillColor);
			}
			element.SetAttribute("stroke",  strokeColorBuilder.ToString() );
            // A zero stroke width falls back to the shared default width.
            if (circle.StrokeWidth != 0.0)
            {
                element.SetAttribute( "stroke-width", circle.StrokeWidth.ToString() );
            } else {
                element.SetAttribute( "stroke-width", ShapeConverterConstants.DEFAULT_STROKE_WIDTH.ToString() );
            }

			XmlElement resultElement;
			if ( circle.IsShaded ) {
				resultElement = this.parentDocument.CreateElement("g",this.parentDocument.NamespaceURI );
				XmlElement definition = this.CreateRadialGradientDefinition();
				resultElement.AppendChild(definition);
				// The fill url uses the same DefaultGradientId that the gradient element was
				// given, so shading replaces any flat fill color.
				element.SetAttribute("fill", "url(#" + this.DefaultGradientId + ")");
				resultElement.AppendChild( element );
			} else {
				resultElement = element;
				if ( this.shape.IsFill ) {
					element.SetAttribute("fill",  fillColorBuilder.ToString() );
				} else {
					element.SetAttribute( "fill", "none" );
				}
			}

			if ( circle.IsDashed ) {
				element.SetAttribute( "stroke-dasharray", circle.DashLength.ToString() );
			}

			return resultElement;
		}
	}
}
