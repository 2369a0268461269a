using System.Collections.Generic;

using translator.utils;

namespace translator.graphics.gradients
{
    /// <summary>
    /// A radial gradient. Center, Focus and Radius are fractions of the box of the filled
    /// shape; the stops run from the focus (offset 0) to the circle of the radius (offset 100).
    /// </summary>
    public class RadialGradient : Gradient
    {
        /// <summary>
        /// Prefix of the output ids of shaded-shape gradients; the gradient id follows it.
        /// </summary>
        public static readonly string theDefaultShadedGradientId = "shadedGradient";

        /// <summary>
        /// The shading of an oval is lit from the upper left: white there, the shape's colour at
        /// the rim.
        /// </summary>
        private const double OVAL_CENTER = 0.5;
        private const double OVAL_RADIUS = 0.5;
        private const double OVAL_FOCUS = 0.3;

        private Point myCenter;

        private Point myFocus;

        private double myRadius;

        private List<GradientStop> myStops = new List<GradientStop>();

        public RadialGradient(string id, Point center, Point focus, double radius)
            : base(id)
        {
            myCenter = center;
            myFocus = focus;
            myRadius = radius;
        }

        /// <summary>
        /// Gets the gradient that shades an oval (or any shaded shape) of the given colour.
        /// </summary>
        /// <param name="id">Id of the shaded element.</param>
        /// <param name="color">Colour of the shape.</param>
        public static RadialGradient GetOvalGradient(string id, Color color)
        {
            RadialGradient gradient = new RadialGradient(id, new Point(OVAL_CENTER, OVAL_CENTER),
                new Point(OVAL_FOCUS, OVAL_FOCUS), OVAL_RADIUS);
            gradient.myStops.Add(new GradientStop(0, new Color(255, 255, 255)));
            gradient.myStops.Add(new GradientStop(100, color));
            return gradient;
        }

        public Point Center
        {
            get { return myCenter; }
        }

        public Point Focus
        {
            get { return myFocus; }
        }

        public double Radius
        {
            get { return myRadius; }
        }

        /// <summary>
        /// Gets the stops in ascending offset.
        /// </summary>
        public List<GradientStop> Stops
        {
            get { return myStops; }
        }
    }
}
