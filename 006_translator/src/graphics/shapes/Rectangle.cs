/*
 * A shape defined by two corner points at indexes 0 and 1 of the points list; its bounding box
 * comes from the base scan over those points.
 */
using translator.graphics.shapes;
using translator.utils;

namespace translator.graphics.shapes
{
    public class Rectangle : Shape
    {

        public Rectangle() : base()
        {
        }

        public Point BeginPoint
        {
            get { return GetPoint(0); }
            set { AddPoint(value, 0); }
        }

        public Point EndPoint
        {
            get { return GetPoint(1); }
            set { AddPoint(value, 1); }
        }
    }
}
