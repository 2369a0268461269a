/*
 * Keeps two opposite corners of a rectangle for the builder that RECTANGLE_BUILDER_ID names.
 * Nothing orders the corners or checks them.
 */
using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Axis-aligned rectangle with the opposite corners BeginPoint and EndPoint.
    /// </summary>
    public class RectangleConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private Point myBeginPoint;
        private Point myEndPoint;

        /// <summary>
        /// Either diagonal order may be passed. For example, (0, 0) with (4, 3), and (4, 3) with
        /// (0, 0), both name the same 4 by 3 box.
        /// </summary>
        public RectangleConfiguration(Point beginPoint, Point endPoint)
            : base(RECTANGLE_BUILDER_ID)
        {
            myBeginPoint = beginPoint;
            myEndPoint = endPoint;
        }

        public Point BeginPoint
        {
            get { return myBeginPoint; }
            set { myBeginPoint = value; }
        }

        public Point EndPoint
        {
            get { return myEndPoint; }
            set { myEndPoint = value; }
        }
    }
}
