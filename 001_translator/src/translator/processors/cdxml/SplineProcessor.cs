using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using Point = translator.utils.Point;
using LineJoin = translator.graphics.shapes.builders.configurations.LineJoin;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws a curve as a spline of cubic Bezier segments with its line style, fill and
    /// arrowheads, and holds the line, fill and arrowhead state that the graphic processors
    /// below it read.
    /// </summary>
    public class SplineProcessor<E> : DrawingAttributesProcessor<E> where E : translator.Environment
    {
        protected const double DEG_TO_RAD_FACTOR = Math.PI / 180;

        /// <summary>
        /// Arrowhead proportions of a curve, in widths of its drawn line. The parsed curve carries
        /// no head sizes, so the document defaults of an arrowhead apply: HeadSize 1000,
        /// ArrowheadCenterSize 875 and ArrowheadWidth 250, in hundredths.
        /// </summary>
        private const double ARROWHEAD_LENGTH = 10;
        private const double ARROWHEAD_CENTER_SIZE = 8.75;
        private const double ARROWHEAD_WIDTH = 2.5;
        private const int FADE_PERCENT_SCALE_FACTOR = 10;
        private const int BISECTION_STEPS = 30;

        protected string lineType;
        protected string fillType;
        protected string arrowheadHead;
        protected string arrowheadTail;
        private string arrowheadType;
        protected double dashLength;
        protected translator.graphics.Color fadedColor;
        protected Point shadowDirection;
        private List<Point> curvePoints;

        public SplineProcessor() { }

        /// <summary>
        /// The line type and the fill type joined, e.g. "Dashed_Solid", so that the drawing
        /// attributes find the line style and the fill in one string.
        /// </summary>
        protected override string TypeString
        {
            get { return (lineType == null ? "" : lineType + "_") + fillType; }
        }

        public double DashLength { get { return dashLength; } }
        public translator.graphics.Color FadedColor { get { return fadedColor; } }

        protected override void Cleanup()
        {
            lineType = null;
            fillType = null;
            arrowheadHead = null;
            arrowheadTail = null;
            arrowheadType = null;
            dashLength = 0;
            fadedColor = null;
            shadowDirection = null;
            curvePoints = null;
            base.Cleanup();
        }

        /// <summary>
        /// Reads the line, fill and arrowhead attributes, then sets the drawing flags from the
        /// type string. A curve gets its CurveType bits back afterwards, because the type string
        /// step clears the flags they set.
        /// </summary>
        protected override void Configure()
        {
            base.Configure();
            ParsedElement element = Element;

            if (element.HasAttribute("LineType"))
            {
                lineType = element.GetAttribute("LineType");
            }
            if (element.HasAttribute("FillType"))
            {
                fillType = element.GetAttribute("FillType");
            }
            if (element.HasAttribute("ArrowheadHead"))
            {
                arrowheadHead = element.GetAttribute("ArrowheadHead");
            }
            if (element.HasAttribute("ArrowheadTail"))
            {
                arrowheadTail = element.GetAttribute("ArrowheadTail");
            }
            if (element.HasAttribute("ArrowheadType"))
            {
                arrowheadType = element.GetAttribute("ArrowheadType");
            }

            SetAttributesForDrawingElement();

            if (element.HasAttribute("CurvePoints"))
            {
                curvePoints = ParsePoints(element.GetAttribute("CurvePoints"), element);
                SetAttributesFromCurveType();
                if (element.HasAttribute("Closed") && StringUtils.EqualsIgnoreCase(element.GetAttribute("Closed"), "yes"))
                {
                    closed = true;
                }
                if (element.HasAttribute("CurveSpacing"))
                {
                    curveSpacing = double.Parse(element.GetAttribute("CurveSpacing"));
                }
            }

            if (Dashed)
            {
                dashLength = HashSpacing;
            }

            if (Faded)
            {
                fadedColor = translator.graphics.Color.FadeRGB(Color,
                    int.Parse(element.GetAttribute("FadePercent")) / FADE_PERCENT_SCALE_FACTOR);
            }

            // The shadow is cast away from the middle of the element's box.
            if (Shadowed && BoundingBox != null)
            {
                List<Point> box = ParsePoints(BoundingBox, element);
                shadowDirection = box[0].Add(box[1]).ByScalar(0.5);
            }
        }

        protected override void Process()
        {
            List<IShapeBuilderConfiguration> parts = new List<IShapeBuilderConfiguration>();

            List<Point> points = new List<Point>(curvePoints);
            if (closed)
            {
                // The in-handle and the anchor of the first point close the last segment; the
                // third point only keeps the segment loop going to that anchor.
                points.Add(points[0]);
                points.Add(points[1]);
                points.Add(points[2]);
            }

            List<SplineConfiguration> curves = new List<SplineConfiguration>();
            if (penDouble)
            {
                curves.Add(CreateCurve(OffsetCurvePoints(points, curveSpacing / 2)));
                curves.Add(CreateCurve(OffsetCurvePoints(points, -curveSpacing / 2)));
            }
            else
            {
                curves.Add(CreateCurve(points));
            }
            parts.AddRange(curves);

            if (!closed && arrowheadTail != null && !arrowheadTail.Equals("None"))
            {
                parts.Add(CreateArrowhead(arrowheadTail, points[1], FindHandle(points, 1, 1), curves));
            }
            if (!closed && arrowheadHead != null && !arrowheadHead.Equals("None"))
            {
                int last = points.Count - 2;
                parts.Add(CreateArrowhead(arrowheadHead, points[last], FindHandle(points, last, -1), curves));
            }

            CompositeShapeConfiguration configuration = new CompositeShapeConfiguration("Spline", parts);
            configuration.ZOrder = zOrder;
            ResultingConfiguration = configuration;
        }

        /// <summary>
        /// The area enclosed by a closed run of Bezier points, laid out as BuildSegmentBeziers
        /// reads them.
        /// </summary>
        protected Region ConvertSplineToRegion(List<Point> points)
        {
            GraphicsPath path = new GraphicsPath();
            foreach (CubicCurveConfiguration curve in BuildSegmentBeziers(points))
            {
                path.AddBezier(ToPointF(curve.BeginPoint), ToPointF(curve.ControlPoint),
                               ToPointF(curve.ControlPoint2), ToPointF(curve.EndPoint));
            }
            path.CloseFigure();
            return new Region(path);
        }

        /// <summary>
        /// The SVG miter limit that keeps a corner of the given angle (radians) sharp: the ratio
        /// of the miter length to the stroke width, 1 / sin(angle / 2).
        /// </summary>
        protected double GetMiterLimit(double angle)
        {
            return 1 / Math.Sin(angle / 2);
        }

        private SplineConfiguration CreateCurve(List<Point> points)
        {
            SplineConfiguration spline = new SplineConfiguration(BuildSegmentBeziers(points));
            spline.Id = Element.Id;
            spline.Color = Color;
            spline.StrokeWidth = Width;
            spline.IsClosed = closed;
            spline.IsDashed = Dashed;
            spline.DashLength = dashLength;
            spline.IsFill = Filled;
            if (Faded)
            {
                spline.FillColor = fadedColor;
            }
            if (Shaded)
            {
                spline.IsShaded = true;
                spline.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color);
            }
            return spline;
        }

        /// <summary>
        /// Moves every anchor and its two handles by the same distance along the normal at the
        /// anchor, giving one line of a doubled curve.
        /// </summary>
        private List<Point> OffsetCurvePoints(List<Point> points, double distance)
        {
            List<Point> result = new List<Point>();
            for (int anchor = 1; anchor < points.Count; anchor += 3)
            {
                Point before = FindHandle(points, anchor, -1);
                Point after = FindHandle(points, anchor, 1);
                double angle = GeometricOperations.Angle(before, after) + Math.PI / 2;
                for (int index = anchor - 1; index <= anchor + 1 && index < points.Count; index++)
                {
                    result.Add(GeometricOperations.Offset(points[index], angle, distance));
                }
            }
            return result;
        }

        /// <summary>
        /// The nearest point from the anchor in the given direction that does not lie on the
        /// anchor, or the anchor itself when every point does.
        /// </summary>
        private static Point FindHandle(List<Point> points, int anchor, int step)
        {
            for (int index = anchor + step; index >= 0 && index < points.Count; index += step)
            {
                if (!points[index].Equals(points[anchor]))
                {
                    return points[index];
                }
            }
            return points[anchor];
        }

        /// <summary>
        /// Builds the head whose tip is the given end anchor, pointing away from the handle. A full
        /// head takes back the end of the line to its notch so the line does not show past the tip.
        /// </summary>
        private ArrowHeadConfiguration CreateArrowhead(string headType, Point tip, Point handle,
                                                       List<SplineConfiguration> curves)
        {
            double angle = GeometricOperations.Angle(handle, tip);
            double length = ARROWHEAD_LENGTH * Width;
            double centerSize = ARROWHEAD_CENTER_SIZE * Width;
            double width = ARROWHEAD_WIDTH * Width;
            Point endPoint = GeometricOperations.Offset(tip, angle, -length);
            Point basePoint = GeometricOperations.Offset(tip, angle, -centerSize);
            bool leftSide = headType.Equals("HalfLeft");
            bool rightSide = headType.Equals("HalfRight");

            ArrowHeadConfiguration head;
            if (StringUtils.EqualsIgnoreCase(arrowheadType, "Angle"))
            {
                head = ArrowHeadConfiguration.GetFullArrowHeadAngle(tip, endPoint, width, angle, rightSide, leftSide);
                head.StrokeWidth = Width;
            }
            else
            {
                head = ArrowHeadConfiguration.GetArrowHeadShape(basePoint, tip, endPoint, width, angle, 0, rightSide, leftSide);
                head.IsFill = true;
                if (StringUtils.EqualsIgnoreCase(arrowheadType, "Hollow"))
                {
                    head.FillColor = backgroundColor;
                    head.StrokeWidth = Width;
                }
                else if (!leftSide && !rightSide)
                {
                    foreach (SplineConfiguration curve in curves)
                    {
                        TrimAtTip(curve.Segments, tip, centerSize);
                    }
                }
            }
            head.Color = Color;
            head.LineJoin = LineJoin.Miter;
            head.MiterLimit = GetMiterLimit(2 * Math.Atan2(width, length));
            return head;
        }

        /// <summary>
        /// Cuts the end segment that touches the tip where it comes within the given distance of
        /// the tip, splitting the cubic curve there.
        /// </summary>
        private static void TrimAtTip(List<SegmentConfiguration> segments, Point tip, double distance)
        {
            bool atEnd = segments[segments.Count - 1].EndPoint.Equals(tip);
            int index = atEnd ? segments.Count - 1 : 0;
            CubicCurveConfiguration curve = segments[index] as CubicCurveConfiguration;
            if (curve == null || !(atEnd || curve.BeginPoint.Equals(tip)))
            {
                return;
            }
            // The points run towards the tip, so the kept part is the first half of a split.
            Point[] toTip = atEnd
                ? new Point[] { curve.BeginPoint, curve.ControlPoint, curve.ControlPoint2, curve.EndPoint }
                : new Point[] { curve.EndPoint, curve.ControlPoint2, curve.ControlPoint, curve.BeginPoint };
            if (GeometricOperations.Distance(toTip[0], tip) <= distance)
            {
                return;
            }
            double low = 0, high = 1;
            for (int step = 0; step < BISECTION_STEPS; step++)
            {
                double middle = (low + high) / 2;
                if (GeometricOperations.Distance(SplitCubic(toTip, middle)[3], tip) > distance)
                {
                    low = middle;
                }
                else
                {
                    high = middle;
                }
            }
            Point[] split = SplitCubic(toTip, low);
            segments[index] = atEnd
                ? new CubicCurveConfiguration(split[0], split[3], split[1], split[2])
                : new CubicCurveConfiguration(split[3], split[0], split[2], split[1]);
        }

        /// <summary>
        /// De Casteljau's split of a cubic curve at t: the first four points are the part up to
        /// t, the last four the part after it.
        /// </summary>
        private static Point[] SplitCubic(Point[] p, double t)
        {
            Point p01 = Interpolate(p[0], p[1], t);
            Point p12 = Interpolate(p[1], p[2], t);
            Point p23 = Interpolate(p[2], p[3], t);
            Point p012 = Interpolate(p01, p12, t);
            Point p123 = Interpolate(p12, p23, t);
            Point middle = Interpolate(p012, p123, t);
            return new Point[] { p[0], p01, p012, middle, p123, p23, p[3] };
        }

        private static Point Interpolate(Point from, Point to, double t)
        {
            return from.Add(to.Substract(from).ByScalar(t));
        }

        private static PointF ToPointF(Point point)
        {
            return new PointF((float)point.X, (float)point.Y);
        }
    }
}
