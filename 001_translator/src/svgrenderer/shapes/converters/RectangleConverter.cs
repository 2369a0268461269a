/*
 * Builds an SVG path element that traces a rectangle's outline from its begin and end corners,
 * then chooses fill and stroke attributes from the rectangle's color and fill flag. Convert reads
 * the stored shape and creates the element through the stored document, so the Shape and Document
 * setters must both run before it. All three members are explicit interface implementations, so
 * callers reach them only through an IShapeConverter<T> reference.
 */
using System;
using System.Text;
using System.Xml;
using CDXMLFileSupport.svgrenderer.shapes.converters;
using translator.graphics;
using translator.graphics.shapes;

namespace svgrenderer.shapes.converters
{
    /// <summary>
    /// Class responsible for converting a shape into a SVG element.
    /// Because this converter does not handle properly a shape with fill color and a border color at the same time, 
    /// test that the shape does not have both before using this converter.
    /// </summary>
    public class RectangleConverter<T> : IShapeConverter<T> where T : Shape
    {
        //FIELDS
        private const String BLANKSPACE = " ";

        /// <summary>
        /// attributes associated with the <code>Rectangle</code> shape to render.
        /// </summary>
        private T shape;

        /// <summary>
        /// Owner document for the created element. It is null until the Document setter runs, and
        /// Convert fails while it is null.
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
        /// <returns>a path element representing the shape.</returns>
        XmlElement IShapeConverter<T>.Convert()
        {
            StringBuilder dAttribute = new StringBuilder();
            // The cast goes through object because T is only constrained to Shape. A shape that is
            // not a Rectangle throws InvalidCastException here.
            Rectangle rectangle = (Rectangle)(object) shape;

            // The path visits the four corners and returns to its start point instead of using a
            // close command. With begin (0,0) and end (10,5) the points are (0,0), (10,0), (10,5),
            // (0,5), (0,0).
            dAttribute.Append("M");
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.BeginPoint.X));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.BeginPoint.Y));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append("L");
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.EndPoint.X));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.BeginPoint.Y));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append("L");
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.EndPoint.X));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.EndPoint.Y));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append("L");
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.BeginPoint.X));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.EndPoint.Y));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append("L");
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.BeginPoint.X));
            dAttribute.Append(BLANKSPACE);
            dAttribute.Append(SvgFormatting.FormatCoordinate(rectangle.BeginPoint.Y));

            XmlElement path = parentDocument.CreateElement("path", parentDocument.NamespaceURI);
            path.SetAttribute("d", dAttribute.ToString());

            // Stays null when the rectangle has no color, which later selects the black defaults.
            StringBuilder colorStr = null;
            if (rectangle.Color != null)
            {
                colorStr = new StringBuilder();
                colorStr.Append("rgb(");
                colorStr.Append(rectangle.Color.Red);
                colorStr.Append(", ");
                colorStr.Append(rectangle.Color.Green);
                colorStr.Append(", ");
                colorStr.Append(rectangle.Color.Blue);
                colorStr.Append(")");
            }

            // A filled rectangle with a color gets only a fill attribute and no stroke. Without a
            // color, both stroke and fill become black through a style attribute instead.
            if (rectangle.IsFill)
            {
                if (colorStr != null)
                {
                    path.SetAttribute("fill", colorStr.ToString());
                }
                else
                {
                    path.SetAttribute("style", "stroke:black;fill:black;");
                }
            }
            else
            {
                // An unfilled rectangle is drawn as an outline only, stroked in its own color or
                // in black.
                path.SetAttribute("fill", "none");
                if (colorStr != null)
                {
                    path.SetAttribute("stroke", colorStr.ToString());
                }
                else
                {
                    path.SetAttribute("stroke", "black");
                }
            }
            path.SetAttribute("shape-rendering", shape.ShapeRendering.ToString());
            return path;
        }
    }
}
