namespace translator
{
    using System;
    using translator.graphics;
    using translator.graphics.gradients;
    using translator.graphics.shapes.builders.configurations;
    using translator.utils;

    /// <summary>
    /// Base for the configuration descriptions that are feeded to the corresponding BuilderController
    /// </summary>
    public abstract class BuilderConfiguration
    {
        /// <summary>
        /// Default rendering identifying Segment Shapes
        /// </summary>
        public const String SEGMENT_BUILDER_ID = "translator.graphics.shapes.builders.SegmentBuilder";

        /// <summary>
        /// Default rendering identifying Curve Shapes
        /// </summary>
        public const String CURVE_BUILDER_ID = "translator.graphics.shapes.builders.CurveBuilder";

        /// <summary>
        /// Default rendering identifying Cubic Curve Shapes
        /// </summary>
        public const String CUBIC_CURVE_BUILDER_ID = "translator.graphics.shapes.builders.CubicCurveBuilder";

        /// <summary>
        /// Default rendering identifying Quadratic Curve Shapes
        /// </summary>
        public const String QUADRATIC_CURVE_BUILDER_ID = "translator.graphics.shapes.builders.QuadraticCurveBuilder";

        /// <summary>
        /// Default rendering identifying Arc Shapes
        /// </summary>
        public const String ARC_BUILDER_ID = "translator.graphics.shapes.builders.ArcBuilder";

        /// <summary>
        /// Default rendering identifying Composite Shapes
        /// </summary>
        public const String COMPOSITE_SHAPE_BUILDER_ID = "translator.graphics.shapes.builders.CompositeShape";

        /// <summary>
        /// Default rendering identifying Circle Shapes
        /// </summary>
        public const String CIRCLE_BUILDER_ID = "translator.graphics.shapes.builders.CircleBuilder";

        /// <summary>
        /// Default rendering identifying Ellipse Shapes
        /// </summary>
        public const String ELLIPSE_BUILDER_ID = "translator.graphics.shapes.builders.EllipseBuilder";

        /// <summary>
        /// Default rendering identifying Group Shapes
        /// </summary>
        public const String GROUP_BUILDER_ID = "translator.graphics.shapes.builders.GroupBuilder";

        /// <summary>
        /// Default rendering identifying Rectangle Shapes
        /// </summary>
        public const String RECTANGLE_BUILDER_ID = "translator.graphics.shapes.builders.RectangleBuilder";

        /// <summary>
        /// Default rendering identifying Spline Shapes
        /// </summary>
        public const String SPLINE_BUILDER_ID = "translator.graphics.shapes.builders.SplineBuilder";

        /// <summary>
        /// Default rendering identifying Polygon Shapes
        /// </summary>
        public const String POLYGON_BUILDER_ID = "translator.graphics.shapes.builders.PolygonBuilder";

        /// <summary>
        /// Default rendering identifying Text Shapes
        /// </summary>
        public const String TEXT_BUILDER_ID = "translator.graphics.shapes.builders.TextBuilder";

        /// <summary>
        /// Default rendering identifying Image Shapes
        /// </summary>
        public const String IMAGE_BUILDER_ID = "translator.graphics.shapes.builders.ImageBuilder";

        #region Fields
        private string myId;

        private String myBuilderId;

        private String myStrokeStyle;

        /// <summary>
        /// Stroke width starts at zero until a caller sets it.
        /// </summary>
        private double myStrokeWidth = new double();

        /// <summary>
        /// Protected so that subclasses can read or replace the stroke colour directly.
        /// </summary>
        protected Color myColor;

        private Color myFillColor;

        private bool myIsShaded;

        private Gradient myConfigurationGradient;

        /// <summary>
        /// Protected so that subclasses can switch filling on or off without the virtual property.
        /// </summary>
        protected bool myIsFill;

        /// <summary>
        /// This z-order is separate from the z-order of parsed objects and starts at zero.
        /// </summary>
        private int myZOrder = new int();

        private FillRule myFillRule;

        private LineCap myLineCap;

        private bool myIsDashed;

        /// <summary>
        /// Dash length has meaning only when IsDashed is set; it starts at zero.
        /// </summary>
        private double myDashLength = new double();

        /// <summary>
        /// The angle starts at zero and has no fixed unit here.
        /// </summary>
        private double myAngle = new double();

        private ShapeRendering myShapeRendering;

        private bool myIsDisplay;

        /// <summary>
        /// The miter limit starts at zero and is never set by the constructor.
        /// </summary>
        private double myMiterLimit;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BuilderConfiguration"/> class.
        /// </summary>
        /// <param name="builderId">builder id of the builder for which the configuration is made</param>
        protected BuilderConfiguration(String builderId)
        {
            // The builder id is expected to be one of the builder id constants above, naming the
            // builder that will consume this configuration.
            this.myBuilderId = builderId;

            // The line cap starts as Butt instead of the enum default, so subclasses and callers
            // get butt ends unless they change it.
            this.myLineCap = LineCap.Butt;

            // Configurations are displayed by default; IsDisplay must be cleared to hide a shape.
            this.myIsDisplay = true;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public virtual string Id
        {
            get { return this.myId; }
            set { this.myId = value; }
        }

        /// <summary>
        /// Gets the builder id.
        /// </summary>
        public String BuilderId
        {
            get { return this.myBuilderId; }
            set { this.myBuilderId = value; }
        }

        /// <summary>
        /// Gets the stroke style.
        /// </summary>
        public String StrokeStyle
        {
            get { return this.myStrokeStyle; }
            set { this.myStrokeStyle = value; }
        }

        /// <summary>
        /// Gets the stroke width.
        /// </summary>
        public virtual double StrokeWidth
        {
            get { return this.myStrokeWidth; }
            set { this.myStrokeWidth = value; }
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public virtual Color Color
        {
            get { return this.myColor; }
            set { this.myColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the fill.
        /// </summary>
        /// <value>The color of the fill.</value>
        public Color FillColor
        {
            get { return this.myFillColor; }
            set { this.myFillColor = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is shaded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is shaded; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsShaded
        {
            get { return this.myIsShaded; }
            set { this.myIsShaded = value; }
        }

        /// <summary>
        /// Gets or sets the configuration gradient.
        /// </summary>
        /// <value>The configuration gradient.</value>
        public virtual Gradient ConfigurationGradient
        {
            get { return this.myConfigurationGradient; }
            set { this.myConfigurationGradient = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [use gradient].
        /// </summary>
        /// <value><c>true</c> if [use gradient]; otherwise, <c>false</c>.</value>
        public virtual bool IsFill
        {
            get { return this.myIsFill; }
            set { this.myIsFill = value; }
        }

        /// <summary>
        /// Gets or sets the Z Order.
        /// </summary>
        /// <value>The Z Order.</value>
        public int ZOrder
        {
            get { return this.myZOrder; }
            set { this.myZOrder = value; }
        }

        /// <summary>
        /// Gets or sets the fill rule.
        /// </summary>
        /// <value>The fill rule.</value>
        public FillRule FillRule
        {
            get { return this.myFillRule; }
            set { this.myFillRule = value; }
        }

        /// <summary>
        /// Gets or sets the linecap.
        /// </summary>
        /// <value>The linecap.</value>
        public LineCap LineCap
        {
            get { return this.myLineCap; }
            set { this.myLineCap = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dashed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is dashed; otherwise, <c>false</c>.
        /// </value>
        public bool IsDashed
        {
            get { return this.myIsDashed; }
            set { this.myIsDashed = value; }
        }

        /// <summary>
        /// Gets or sets the length of the dash.
        /// </summary>
        /// <value>The length of the dash.</value>
        public double DashLength
        {
            get { return this.myDashLength; }
            set { this.myDashLength = value; }
        }

        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        /// <value>The angle.</value>
        public virtual double Angle
        {
            get { return this.myAngle; }
            set { this.myAngle = value; }
        }

        /// <summary>
        /// Gets or sets the shaperendering.
        /// </summary>
        /// <value>The shaperendering.</value>
        public ShapeRendering ShapeRendering
        {
            get { return this.myShapeRendering; }
            set { this.myShapeRendering = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is display.
        /// </summary>
        /// <value><c>true</c> if this instance is display; otherwise, <c>false</c>.</value>
        public bool IsDisplay
        {
            get { return this.myIsDisplay; }
            set { this.myIsDisplay = value; }
        }

        /// <summary>
        /// Gets or sets MiterLimit.
        /// </summary>
        public double MiterLimit
        {
            get { return myMiterLimit; }
            set { myMiterLimit = value; }
        }
    }
}
