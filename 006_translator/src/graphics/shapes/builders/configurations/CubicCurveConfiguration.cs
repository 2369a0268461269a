using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Cubic Bezier curve from BeginPoint to EndPoint with ControlPoint at the begin side and
    /// ControlPoint2 at the end side. The constructor takes the end point before the control
    /// points.
    /// </summary>
    public class CubicCurveConfiguration : QuadraticCurveConfiguration
    {
        private Point myControlPoint2;

        public CubicCurveConfiguration(Point beginPoint, Point endPoint, Point controlPoint, Point controlPoint2)
            : base(beginPoint, endPoint, controlPoint)
        {
            BuilderId = CUBIC_CURVE_BUILDER_ID;
            myControlPoint2 = controlPoint2;
        }

        public Point ControlPoint2
        {
            get { return myControlPoint2; }
            set { myControlPoint2 = value; }
        }
    }
}
