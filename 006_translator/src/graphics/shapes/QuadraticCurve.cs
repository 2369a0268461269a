/*
 * A segment whose control point is stored at index 2 of the shared points list, so the begin and
 * end points must be set first.
 */
using translator.utils;

namespace translator.graphics.shapes
{
    public class QuadraticCurve : Segment, ICurve
    {

        public QuadraticCurve() : base()
        {
        }

        public Point ControlPoint
        {
            get { return GetPoint(2); }
            set { AddPoint(value, 2); }
        }

    }
}
