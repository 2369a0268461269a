/*
 * Turns a spline, a chain of segments, into an SVG path. The data string starts at the first
 * segment's begin point and then gets one command per segment, each ending at that segment's end
 * point. Stroke, fill rule, cap, dash, translation and join attributes follow from the spline's
 * properties. A shaded spline returns a g element holding a radial gradient definition plus the
 * path filled through it; otherwise the path itself is returned. The shape, the document, color
 * building and the gradient helpers come from the GraphicConverter<T> base.
 */
using System.Text;
using System.Xml;
using CDXMLFileSupport.svgrenderer.shapes.converters;
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;

namespace svgrenderer.shapes.converters
{
    /// <summary>
    /// Class responsible for converting a shape into a SVG element.
    /// </summary>
    public class SplineConverter<T> : GraphicConverter<T> where T : Shape
    {
        public override XmlElement Convert()
        {
            Spline spline = (Spline)(object) shape;
            XmlElement path = parentDocument.CreateElement("path", parentDocument.NamespaceURI);

            StringBuilder dAttribute = new StringBuilder();
            bool firstSegment = true;
            // Only the first segment's begin point is written; later begin points are dropped, so
            // each segment is taken to start where the previous one ended. An empty Shapes list
            // leaves the data empty, or just "Z" when the spline is closed.
            foreach (Segment s in spline.Shapes)
            {
                if (firstSegment)
                {
                    dAttribute.Append("M");
                    dAttribute.Append(SvgFormatting.FormatCoordinate(s.BeginPoint.X));
                    dAttribute.Append(" ");
                    dAttribute.Append(SvgFormatting.FormatCoordinate(s.BeginPoint.Y));
                    dAttribute.Append(" ");
                    firstSegment = false;
                }
                dAttribute.Append(GetAction(s));
            }
            if (spline.IsClosed)
            {
                dAttribute.Append("Z");
            }
            path.SetAttribute("d", dAttribute.ToString());

            // The stroke color is always passed to BuildColor. The fill color is built only when
            // set, and otherwise stays null so the fill branch below falls back to the stroke
            // color.
            StringBuilder color = BuildColor(spline.Color);
            StringBuilder fillColor = null;

            if (spline.FillColor != null)
            {
                fillColor = BuildColor(spline.FillColor);
            }

            path.SetAttribute("stroke", color.ToString());

            if (spline.StrokeWidth != 0.0)
            {
                path.SetAttribute("stroke-width", spline.StrokeWidth.ToString());
            }
            else
            {
                path.SetAttribute("stroke-width", ShapeConverterConstants.DEFAULT_STROKE_WIDTH.ToString());
            }

            if (spline.FillRule == FillRule.EvenOdd)
            {
                path.SetAttribute("fill-rule", "evenodd");
            }

            if (spline.LineCap == LineCap.Round)
            {
                path.SetAttribute("stroke-linecap", "round");
            }
            else if (spline.LineCap == LineCap.Square)
            {
                path.SetAttribute("stroke-linecap", "square");
            }

            if (spline.IsDashed)
            {
                path.SetAttribute("stroke-dasharray", spline.DashLength.ToString());
            }

            if (spline.IsTranslate)
            {
                path.SetAttribute("transform", "translate(" + SvgFormatting.FormatCoordinate(spline.MoveX) + "," + SvgFormatting.FormatCoordinate(spline.MoveY) + ")");
            }

            // Every join value other than Round and Miter is written as bevel.
            if (spline.LineJoin == LineJoin.Round)
            {
                path.SetAttribute("stroke-linejoin", "round");
            }
            else if (spline.LineJoin == LineJoin.Miter)
            {
                path.SetAttribute("stroke-linejoin", "miter");
                // SVG requires a miter limit of at least 1. Smaller values leave the attribute
                // out, so the viewer default applies.
                if (shape.MiterLimit >= 1.0)
                {
                    path.SetAttribute("stroke-miterlimit", shape.MiterLimit.ToString());
                }
            }
            else
                path.SetAttribute("stroke-linejoin", "bevel");

            XmlElement retVal;
            // Shading takes precedence over IsFill and FillColor. The gradient referenced by
            // DefaultGradientId is placed in the same g, ahead of the path that uses it.
            if (spline.IsShaded)
            {
                retVal = parentDocument.CreateElement("g", parentDocument.NamespaceURI);
                XmlElement radialGradient = CreateRadialGradientDefinition();
                retVal.AppendChild(radialGradient);
                path.SetAttribute("fill", "url(#" + DefaultGradientId + ")");
                retVal.AppendChild(path);
            }
            else if (spline.IsFill)
            {
                if (fillColor != null)
                {
                    path.SetAttribute("fill", fillColor.ToString());
                }
                else
                {
                    path.SetAttribute("fill", color.ToString());
                }
                retVal = path;
            }
            else
            {
                path.SetAttribute("fill", "none");
                retVal = path;
            }

            // This is set after the return value is chosen. In the shaded case the path is already
            // inside the g, so the attribute still reaches the returned content.
            path.SetAttribute("shape-rendering", "geometricPrecision");
            return retVal;
        }

        /// <summary>
        /// Builds one path command for a segment, ending with its end point and a trailing space so
        /// that consecutive commands stay separated. The type tests run in order and the first
        /// match wins. For a plain segment ending at (4,2) with MoveTo false, the result is L, the
        /// formatted 4, a space, the formatted 2 and a space.
        /// </summary>
        private string GetAction(Segment segment)
        {
            StringBuilder action = new StringBuilder();

            if (segment is Arc)
            {
                Arc arc = (Arc)segment;

                action.Append("A");
                // Radii and rotation angle are appended with default number formatting, not
                // through FormatCoordinate. The two arc flags are written as 0 or 1.
                action.Append(arc.XRadius);
                action.Append(",");
                action.Append(arc.YRadius);
                action.Append(" ");
                action.Append(arc.Angle);
                action.Append(" ");
                action.Append(arc.IsLargeArc ? "1" : "0");
                action.Append(",");
                action.Append(arc.IsSweepPositive ? "1" : "0");
                action.Append(" ");

            }
            else if (segment is CubicCurve)
            {
                CubicCurve cubicCurve = (CubicCurve)segment;
                action.Append("C");
                action.Append(SvgFormatting.FormatCoordinate(cubicCurve.ControlPoint.X));
                action.Append(" ");
                action.Append(SvgFormatting.FormatCoordinate(cubicCurve.ControlPoint.Y));
                action.Append(" ");
                action.Append(SvgFormatting.FormatCoordinate(cubicCurve.ControlPoint2.X));
                action.Append(" ");
                action.Append(SvgFormatting.FormatCoordinate(cubicCurve.ControlPoint2.Y));
                action.Append(" ");
            }
            else if (segment is QuadraticCurve)
            {
                QuadraticCurve quadraticCurve = (QuadraticCurve)segment;
                action.Append("Q");
                action.Append(SvgFormatting.FormatCoordinate(quadraticCurve.ControlPoint.X));
                action.Append(" ");
                action.Append(SvgFormatting.FormatCoordinate(quadraticCurve.ControlPoint.Y));
                action.Append(" ");
            }
            else
            {
                // A plain segment flagged MoveTo starts a new subpath at its end point instead of
                // drawing a line to it.
                if (segment.MoveTo)
                {
                    action.Append("M");
                }
                else
                {
                    action.Append("L");
                }
            }

            action.Append(SvgFormatting.FormatCoordinate(segment.EndPoint.X));
            action.Append(" ");
            action.Append(SvgFormatting.FormatCoordinate(segment.EndPoint.Y));
            action.Append(" ");

            return action.ToString();
        }
    }
}
