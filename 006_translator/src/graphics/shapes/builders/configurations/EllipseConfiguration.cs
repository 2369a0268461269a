/*
 * Carries the centre, the two radii and the turn of an ellipse to the builder that
 * ELLIPSE_BUILDER_ID names. Each value is stored as given and stays settable through its property
 * until the shape is built.
 */
using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Ellipse around Center with the radii RadiusX and RadiusY, rotated by RotationAngle
    /// degrees.
    /// </summary>
    public class EllipseConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private Point myCenter;
        private double myRadiusX;
        private double myRadiusY;
        /// <summary>
        /// The angle is in degrees, unlike the radian angles that ArrowHeadConfiguration adds
        /// Math.PI / 2 to.
        /// </summary>
        private double myRotationAngle;

        /// <summary>
        /// The radii come before the rotation. With equal radii, for example 5 and 5, the ellipse
        /// is a circle and any rotation angle draws the same shape.
        /// </summary>
        public EllipseConfiguration(Point center, double radiusX, double radiusY, double rotationAngle)
            : base(ELLIPSE_BUILDER_ID)
        {
            myCenter = center;
            myRadiusX = radiusX;
            myRadiusY = radiusY;
            myRotationAngle = rotationAngle;
        }

        public Point Center
        {
            get { return myCenter; }
            set { myCenter = value; }
        }

        public double RadiusX
        {
            get { return myRadiusX; }
            set { myRadiusX = value; }
        }

        public double RadiusY
        {
            get { return myRadiusY; }
            set { myRadiusY = value; }
        }

        public double RotationAngle
        {
            get { return myRotationAngle; }
            set { myRotationAngle = value; }
        }
    }
}
