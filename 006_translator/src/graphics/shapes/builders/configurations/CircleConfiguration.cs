/*
 * Holds the centre and radius of a circle for the builder that CIRCLE_BUILDER_ID names. The
 * colour, fill and stroke width every shape has come from the base class.
 */
using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Circle of Radius around Center.
    /// </summary>
    public class CircleConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private Point myCenter;
        private double myRadius;

        public CircleConfiguration(Point center, double radius)
            : base(CIRCLE_BUILDER_ID)
        {
            // Both values are stored as given, with no check, so a zero or negative radius reaches
            // the builder unchanged.
            myCenter = center;
            myRadius = radius;
        }

        public Point Center
        {
            get { return myCenter; }
            set { myCenter = value; }
        }

        public double Radius
        {
            get { return myRadius; }
            set { myRadius = value; }
        }
    }
}
