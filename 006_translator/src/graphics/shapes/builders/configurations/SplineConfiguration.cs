using System.Collections.Generic;

using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// A path made of segments, arcs and curves, each starting where the one before it ends. A
    /// closed path returns from its last point to its first.
    /// </summary>
    public class SplineConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private List<SegmentConfiguration> mySegments;
        private bool myIsClosed;
        private LineJoin myLineJoin;
        private bool myIsTranslate;
        private double myMoveX;
        private double myMoveY;
        private double myScale;

        public SplineConfiguration(List<SegmentConfiguration> segments)
            : base(SPLINE_BUILDER_ID)
        {
            mySegments = segments;
        }

        /// <summary>
        /// A polyline through the points, one segment from each point to the next.
        /// </summary>
        public SplineConfiguration(List<Point> points, bool isClosed)
            : base(SPLINE_BUILDER_ID)
        {
            mySegments = new List<SegmentConfiguration>();
            for (int i = 1; i < points.Count; i++)
            {
                mySegments.Add(new SegmentConfiguration(points[i - 1], points[i]));
            }
            myIsClosed = isClosed;
        }

        public List<SegmentConfiguration> Segments
        {
            get { return mySegments; }
        }

        public bool IsClosed
        {
            get { return myIsClosed; }
            set { myIsClosed = value; }
        }

        public LineJoin LineJoin
        {
            get { return myLineJoin; }
            set { myLineJoin = value; }
        }

        /// <summary>
        /// Whether the path is moved by MoveX and MoveY when drawn.
        /// </summary>
        public bool IsTranslate
        {
            get { return myIsTranslate; }
            set { myIsTranslate = value; }
        }

        public double MoveX
        {
            get { return myMoveX; }
            set { myMoveX = value; }
        }

        public double MoveY
        {
            get { return myMoveY; }
            set { myMoveY = value; }
        }

        public double Scale
        {
            get { return myScale; }
            set { myScale = value; }
        }
    }
}
