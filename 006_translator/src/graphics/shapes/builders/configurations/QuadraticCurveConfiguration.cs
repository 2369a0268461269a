/*
 * Adds one control point to a straight segment and replaces the segment's builder id, so the same
 * begin and end points are built as a quadratic curve.
 */
using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Quadratic Bezier curve from BeginPoint to EndPoint bent toward ControlPoint.
    /// </summary>
    public class QuadraticCurveConfiguration : SegmentConfiguration
    {
        private Point myControlPoint;

        public QuadraticCurveConfiguration(Point beginPoint, Point endPoint, Point controlPoint)
            : base(beginPoint, endPoint)
        {
            // This overwrites the segment id that the base constructor set.
            // CubicCurveConfiguration overwrites it again after this line runs.
            BuilderId = QUADRATIC_CURVE_BUILDER_ID;
            myControlPoint = controlPoint;
        }

        public Point ControlPoint
        {
            get { return myControlPoint; }
            set { myControlPoint = value; }
        }
    }
}
