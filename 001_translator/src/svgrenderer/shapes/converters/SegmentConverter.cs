/*
 * Turns a segment shape into an SVG line element between its begin and end points. It adds stroke
 * color, width, an optional inline style, the line cap, dashing and a rendering hint. Shape and
 * Document must be set through the interface before Convert is called.
 */
using System;
using System.Text;
using System.Xml;
using CDXMLFileSupport.svgrenderer.shapes.converters;
using translator.graphics;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;

namespace svgrenderer.shapes.converters
{
    /// <summary>
    /// Class responsible for converting a shape into a SVG element.
    /// </summary>
    public class SegmentConverter<T> : IShapeConverter<T> where T : Shape
    {
        //FIELDS
        /// <summary>
        /// attributes associated with the <code>Segment</code> shape to render.
        /// </summary>
        private T shape;

        /// <summary>
        /// Document that creates the line element; Convert needs it set first.
        /// </summary>
        private XmlDocument parentDocument;

        //PROPERTIES
        T IShapeConverter<T>.Shape
        {
            set { this.shape = value; }
        }

        XmlDocument IShapeConverter<T>.Document
        {
            set { this.parentDocument = value; }
        }


        /// <summary>
        /// Create the element associated to the shape.
        /// </summary>
        /// <returns>the line element representing the shape.</returns>
        XmlElement IShapeConverter<T>.Convert()
        {
            // The cast goes through object because T is only constrained to Shape. A shape that is
            // not a Segment throws InvalidCastException.
            Segment segment = (Segment)(object) shape;
            XmlElement line = parentDocument.CreateElement("line", parentDocument.NamespaceURI);

            line.SetAttribute("x1", SvgFormatting.FormatCoordinate(segment.BeginPoint.X));
            line.SetAttribute("y1", SvgFormatting.FormatCoordinate(segment.BeginPoint.Y));
            line.SetAttribute("x2", SvgFormatting.FormatCoordinate(segment.EndPoint.X));
            line.SetAttribute("y2", SvgFormatting.FormatCoordinate(segment.EndPoint.Y));

            StringBuilder colorStr = new StringBuilder();
            
            // A missing color falls back to black written in the same rgb form, so the stroke
            // attribute is always present.
            if (segment.Color != null)
            {
                colorStr.Append("rgb(");
                colorStr.Append(segment.Color.Red);
                colorStr.Append(", ");
                colorStr.Append(segment.Color.Green);
                colorStr.Append(", ");
                colorStr.Append(segment.Color.Blue);
                colorStr.Append(")");
            }
            else
            {
                colorStr.Append("rgb(");
                colorStr.Append(0);
                colorStr.Append(", ");
                colorStr.Append(0);
                colorStr.Append(", ");
                colorStr.Append(0);
                colorStr.Append(")");
            }
            line.SetAttribute("stroke", colorStr.ToString());
            line.SetAttribute("stroke-width", segment.StrokeWidth.ToString());

            // The style string is copied as given. Being inline style, it can override the
            // presentation attributes set on this element.
            if (segment.StrokeStyle != null)
            {
                line.SetAttribute("style", shape.StrokeStyle);
            }

            // Only round and square caps are written. Any other cap leaves the attribute out, so
            // the SVG default applies.
            if (segment.LineCap == LineCap.Round)
            {
                line.SetAttribute("stroke-linecap", "round");
            }
            else if (segment.LineCap == LineCap.Square)
            {
                line.SetAttribute("stroke-linecap", "square");
            }

            // A single dasharray value makes dashes and gaps the same length.
            if (segment.IsDashed)
            {
                line.SetAttribute("stroke-dasharray", shape.DashLength.ToString());
            }

            line.SetAttribute("shape-rendering", shape.ShapeRendering.ToString());
            return line;
        }
    }
}
