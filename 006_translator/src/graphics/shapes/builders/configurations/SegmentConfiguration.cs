using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Straight segment from BeginPoint to EndPoint; also the base of the arcs and curves, whose
    /// constructors replace the builder id.
    /// </summary>
    public class SegmentConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private Point myBeginPoint;
        private Point myEndPoint;
        private bool myIsMoveTo;

        public SegmentConfiguration(Point beginPoint, Point endPoint)
            : base(SEGMENT_BUILDER_ID)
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

        /// <summary>
        /// Whether the segment moves to EndPoint without drawing, starting a new subpath of a
        /// spline there.
        /// </summary>
        public bool IsMoveTo
        {
            get { return myIsMoveTo; }
            set { myIsMoveTo = value; }
        }
    }
}
