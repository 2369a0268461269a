/*
 * Configuration for an elliptical arc between two points: it extends a segment configuration with
 * x and y radii, an angle and flags for the large arc and the sweep direction, which ArcBuilder
 * copies onto an Arc.
 */
using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    public class ArcConfiguration : SegmentConfiguration
    {
        private double myXRadius;
        private double myYRadius;
        private double myAngle;
        private bool myIsLargeArc;
        private bool myIsSweepPositive;

        public ArcConfiguration(Point point1, Point point2,
            double xRadius, double yRadius, double angle,
            bool largeArc, bool sweepPositive)
            : base(point1, point2)
        {
            // Setting the builder id is what lets ShapeBuilderFactory choose the builder for this
            // configuration; the two points go to the segment base.
            BuilderId = ARC_BUILDER_ID;
            myXRadius = xRadius;
            myYRadius = yRadius;
            myAngle = angle;
            myIsLargeArc = largeArc;
            myIsSweepPositive = sweepPositive;
        }

        public double XRadius
        {
            get { return myXRadius; }
            set { myXRadius = value; }
        }

        public double YRadius
        {
            get { return myYRadius; }
            set { myYRadius = value; }
        }

        /// <summary>
        /// This overrides the base Angle with the value this class stores itself.
        /// </summary>
        public override double Angle
        {
            get { return myAngle; }
            set { myAngle = value; }
        }

        public bool IsLargeArc
        {
            get { return myIsLargeArc; }
            set { myIsLargeArc = value; }
        }

        public bool IsSweepPositive
        {
            get { return myIsSweepPositive; }
            set { myIsSweepPositive = value; }
        }
    }
}
