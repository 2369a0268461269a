using System;
using System.Collections.Generic;
using System.Text;
using translator.cdxml;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes;
using translator.graphics.shapes.builders;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using Color = translator.graphics.Color;
using Environment = translator.Environment;
using Point = translator.utils.Point;

namespace translator.processors.cdxml
{
    /// <summary>
    /// The processor that can interpret a BioShape element into a composite shape configuration.
    /// CDXML-File -> .NET-Framework-Objects
    /// The element must contain the position and the ends of the major and minor axes.
    /// </summary>
    public abstract class BioShapeProcessor<E> : DrawingAttributesProcessor<E>
        where E : Environment
    {
        // Auxiliary characters when calculating values
        protected const char SPACE_SEPARATOR = ' ';
        protected const char NEW_LINE_SEPARATOR = '\n';
        protected const char CARRIAGE_RETURN_SEPARATOR = '\r';

        // BioFormats commands.
        protected const string COMMAND_ADD = "add";
        protected const string COMMAND_SUB = "sub";
        protected const string COMMAND_MUL = "mul";
        protected const string COMMAND_DIV = "div";
        protected const string COMMAND_SIN = "sin";
        protected const string COMMAND_COS = "cos";
        protected const string COMMAND_TAN = "tan";
        protected const string COMMAND_NEG = "neg";
        protected const string COMMAND_REG = "reg";
        protected const string COMMAND_SQRT = "sqrt";
        protected const string COMMAND_DIST = "dist";
        protected const string COMMAND_SINXY = "sinxy";
        protected const string COMMAND_COSXY = "cosxy";
        protected const string COMMAND_MOVE = "move";
        protected const string COMMAND_MOVE_TO = "moveto";
        protected const string COMMAND_CURVE = "curve";
        protected const string COMMAND_CURVE_TO = "curveto";
        protected const string COMMAND_GX_CURVE = "gxcurve";
        protected const string COMMAND_GX_CURVE_TO = "gxcurveto";
        protected const string COMMAND_GY_CURVE = "gycurve";
        protected const string COMMAND_GY_CURVE_TO = "gycurveto";
        protected const string COMMAND_LINE = "line";
        protected const string COMMAND_LINE_TO = "lineto";
        protected const string COMMAND_H_LINE = "hline";
        protected const string COMMAND_V_LINE = "vline";
        protected const string COMMAND_CAP = "cap";
        protected const string COMMAND_CAP_TO = "capto";
        protected const string COMMAND_FINISH_X = "finishx";
        protected const string COMMAND_FINISH_Y = "finishy";
        protected const string COMMAND_FLIP_X = "flipx";
        protected const string COMMAND_FLIP_Y = "flipy";
        protected const string COMMAND_OFFSET_POINTS = "offsetpoints";
        protected const string COMMAND_CURVE_POINTS = "curvepoints";
        protected const string COMMAND_CONTROL = "control";

        // Fade-related literals.
        protected const int MAXIMUM_FADE_PERCENT = 1000;
        protected const int DEFAULT_FADE_PERCENT = 300;
        protected const int DEFAULT_DASH_LENGTH = 4;
        protected const int FADE_PERCENT_SCALE_FACTOR = 10;

        // Matrix transform constants.
        protected const int TRANSFORMATION_MATRIX_SCALE_FACTOR = 1000;
        protected const int TRANSFORMATION_MATRIX_DEFAULT_VALUE = 0;

        // Constants for the CircleIntersectsLine2D method.
        protected const int NO_INTERSECTION_POINTS = 0;
        protected const int ONE_INTERSECTION_POINT = 1;
        protected const int TWO_INTERSECTION_POINTS = 2;

        // Constants for the BuildSegmentBeziers method.
        protected const double MINIMUM_SPLINE_SEGMENT_DISTANCE = 20.0;
        protected const double MINIMUM_SPLINE_PRECISION = 0.125;

        protected string bioShapeType;
        protected string fillType;
        protected string lineType;
        protected Point position;
        protected Point minorAxis;
        protected Point majorAxis;
        protected int fadePercent;
        protected List<CDPParam>     programParameters;
        protected double bioShapeWidth;
        
        protected StringBuilder programScript;
        protected List<string> programWords;
        protected List<string> shapeTypes;
        protected int currentWordIndex;

        /// <summary>
        /// Maximum and minimum values. These are used to calculate the final 2D transformation matrix, to position the resulting
        /// curve correctly.
        /// </summary>
        protected double xMin = Double.MaxValue;
        protected double yMin = Double.MaxValue;
        protected double xMax = 0;
        protected double yMax = 0;

        //Transpose the Y axis. CDXML Y axis goes downside.
        protected bool flipY = true;

        /// <summary>
        /// The transformation matrix obtained to transform the output R-coordinate points from the getGraphics method into
        /// the desired 2D output location/rotation.
        /// </summary>
        protected Matrix2D transformationMatrix;

        /// <summary>
        /// This method is used each specific BioShape must implement to parse the CDXML definition
        /// of the object into the bioShape program value.
        /// </summary>
        protected abstract void CreateProgram();

        /// <summary>
        /// Auxiliary class used to store the distance and angle of each control of the BioShape to be made.
        /// </summary>
        protected class CDPControl
        {
            private int ixParam;
            private int dragAngle;

            private Point point;

            public int IxParam
            {
                get { return ixParam; }
                set { ixParam = value; }
            }

            public int DragAngle
            {
                get { return dragAngle; }
                set { dragAngle = value; }
            }

            public Point Point
            {
                get { return point; }
                set { point = value; }
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            public CDPControl() { }

            /// <summary>
            /// Class constructor specifying the point.
            /// </summary>
            /// <param name="point">Point</param>
            public CDPControl(Point point)
            {
                this.point = point;
            }
        }

        /// <summary>
        /// Auxiliary class used to store wrapper values necessary to calculate the BioShape.
        /// </summary>
        protected class CDPParam
        {
            private double cDPParamvalue;
            private double vmin;
            private double vmax;

            public double CDPParamValue
            {
                get { return cDPParamvalue; }
                set
                {
                    // The value is clamped into [Min, Max]. Min and Max must be set before the
                    // value, because the setter reads them at assignment time.
                    cDPParamvalue = value < Min ? Min : value > Max ? Max : value;
                }
            }

            public double Max
            {
                get { return vmax; }
                set { vmax = value; }
            }

            public double Min
            {
                get { return vmin; }
                set { vmin = value; }
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            public CDPParam()
            {
                cDPParamvalue    = 0.0;
                vmin    = 0.0;
                // The large upper bound means parameters are effectively only clamped below at
                // zero.
                vmax    = 1.0E100;
            }

            /// <summary>
            /// Class constructor with params.
            /// </summary>
            /// <param name="cDPParamvalue">Value</param>
            public CDPParam(double cDPParamvalue)
            {
                vmin    = 0.0;
                vmax    = 1.0E100;
                CDPParamValue = cDPParamvalue;
            }
        }

        /// <summary>
        /// Auxiliary internal class that represents the result of an intersection of a circle. This is
        /// used in CircleIntersectsLine2D to determine the output intersection points of a circle.
        /// </summary>
        private class CircleIntersectionResult
        {
            /// <summary>
            /// Number of intersections obtained.
            /// </summary>
            private int numberIntersections;

            /// <summary>
            /// First intersection point considered.
            /// </summary>
            private Point intersectionPoint1;
            
            /// <summary>
            /// Second intersection point considered.
            /// </summary>
            private Point intersectionPoint2;

            /// <summary>
            /// Gets and sets the number of intersections obtained.
            /// </summary>
            public int NumberIntersections
            {
                get { return numberIntersections; }
                set { numberIntersections = value; }
            }

            /// <summary>
            /// Gets and sets the first intersection point.
            /// </summary>
            public Point IntersectionPoint1
            {
                get { return intersectionPoint1; }
                set { intersectionPoint1 = value; }
            }

            /// <summary>
            /// Gets and sets the second intersection point.
            /// </summary>
            public Point IntersectionPoint2
            {
                get { return intersectionPoint2; }
                set { intersectionPoint2 = value; }
            }
        }

        /// <summary>
        ///  The CurveParameters inner class which manages the auxiliary attributes for a BioForms Shape being processed.
        /// </summary>
        protected class CurveParameters
        {
            /// <summary>
            /// Fade percent that corresponds to the current shape or group of shapes being treated in ProcessAlgorithm.
            /// </summary>
            private int fadePercent;

            /// <summary>
            /// Boolean to check if the lines in the shape must be dashed.
            /// </summary>
            private bool dash;

            /// <summary>
            /// Boolean to check if the lines in the shape must be bold.
            /// </summary>
            private bool bold;

            /// <summary>
            /// Boolean to check if the lines in the shape must be filled.
            /// </summary>
            private bool filled;

            /// <summary>
            /// Boolean to check if the lines in the shape must be faded.
            /// </summary>
            private bool faded;

            /// <summary>
            /// Boolean to check if the lines in the shape must be shaded.
            /// </summary>
            private bool shaded;

            /// <summary>
            /// Color used to drag the lines of the shape.
            /// </summary>
            private Color color;

            /// <summary>
            /// Gets and sets the value of the fadePercent attribute.
            /// </summary>
            public int FadePercent
            {
                get { return fadePercent; }
                set { fadePercent = value; }
            }

            /// <summary>
            /// Gets and sets the value of the dash attribute.
            /// </summary>
            public bool Dash
            {
                get { return dash; }
                set { dash = value; }
            }

            /// <summary>
            /// Gets and sets the value of the bold attribute.
            /// </summary>
            public bool Bold
            {
                get { return bold; }
                set { bold = value; }
            }

            /// <summary>
            /// Gets and sets the value of the filled attribute.
            /// </summary>
            public bool Filled
            {
                get { return filled; }
                set { filled = value; }
            }

            /// <summary>
            /// Gets and sets the value of the faded attribute.
            /// </summary>
            public bool Faded
            {
                get { return faded; }
                set { faded = value; }
            }

            /// <summary>
            /// Gets and sets the color used to draw the lines.
            /// </summary>
            public Color Color
            {
                get { return color; }
                set { color = value; }
            }

            /// <summary>
            /// Gets and sets the value of the shaded attribute.
            /// </summary>
            public bool Shaded
            {
                get { return shaded; }
                set { shaded = value; }
            }
        }

        /// <summary>
        /// Type string built from the line type and the fill type.
        /// </summary>
        protected override string TypeString
        {
            get { return lineType + "_" + fillType; }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public BioShapeProcessor() { }
        
        /// <summary>
        /// This overriden method processes the stored variable declaration values into the processor's strongly-typed properties.
        /// </summary>
        protected override void Configure()
        {
            base.Configure();

            position = ParseCoords(Element.GetAttribute("Position"), Element);
            bioShapeType = Element.GetAttribute("BioShapeType");
            minorAxis = ParseCoords(Element.GetAttribute("MinorAxisEnd3D"), Element);
            majorAxis = ParseCoords(Element.GetAttribute("MajorAxisEnd3D"), Element);

            if (Element.HasAttribute("FillType"))
            {
                fillType = Element.GetAttribute("FillType");
            }
            else
            {
                // The fill code compares the fill type without a null check; a shape saved
                // without one (DNA, helix protein, membranes) has the plain type "None".
                fillType = "None";
            }

            if (Element.HasAttribute("LineType"))
            {
                lineType = Element.GetAttribute("LineType");
            }
            SetAttributesForDrawingElement();

            if (Element.HasAttribute("FadePercent"))
            {
                // The attribute is divided by 10, so 1000 (the maximum) becomes 100 and the
                // default 300 becomes 30. Integer division drops any remainder.
                fadePercent = int.Parse(Element.GetAttribute("FadePercent")) / FADE_PERCENT_SCALE_FACTOR;
            }
            else
            {
                fadePercent = DEFAULT_FADE_PERCENT / FADE_PERCENT_SCALE_FACTOR;
            }
            

            //Parameters.
            bioShapeWidth = LineWidth;
            // A line type containing "Bold" anywhere in it switches to the bold stroke width.
            if (lineType != null && !lineType.IndexOf("Bold").Equals(-1))
            {
                bioShapeWidth = BoldWidth;
            }

            programWords = new List<string>();
            programParameters = new List<CDPParam>();
        }

        protected override void Process()
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;

            double majorAxisLength = GeometricOperations.Distance(position, majorAxis) * 2.0;
            double minorAxisLength = GeometricOperations.Distance(position, minorAxis) * 2.0;

            //Calculate the bioShape. Out of this, we will be able to determine the bounding box.

            // We initialize the string builder.
            programScript = new StringBuilder();

            // Overriden method that determines how each type of bioShape is parsed.
            CreateProgram();

            // We have now the string with the complete program, so we get
            // a list with all the words in the program.
            // This list will be processed sequentially to calculate the result.
            programWords = new List<string>();
            CreateProgramWords();

            // Declares and initializes the programControlParameters for the shape.
            var programControlParameters = new List<CDPControl>();

            // Processes the shape declaration algorithm. This will return the points of the path of our shapes.
            List<List<Point>> shapes = ProcessAlgorithm(programParameters, programControlParameters);

            // This table represents the minimum rectangle necessary to wrap the figure.
            // We calculate this by iterating through all the points in the shape, and
            // resolving a comparison between the currently tested points and the bounding box.
            bool firstTime = true;

            if (shapes.Count > 0)
            {
                // Iterate through all the smaller shapes.
                foreach (List<Point> item in shapes)
                {
                    // This is a shallow copy, so negating Y below also changes the points stored
                    // in shapes. CreateSplines later receives the Y-flipped points.
                    List<Point> points = new List<Point>(item);

                    // Y-coordinate values are inverted.
                    foreach (Point point in points)
                    {
                        point.Y = -point.Y;
                    }

                    // We prepare the points list to build the beziers for each segment.
                    points.Insert(0, points[0]);
                    points.Add(points[points.Count - 1]);

                    // We build the segment-type beziers.
                    List<SegmentConfiguration> bCurves = BuildSegmentBeziers(points);

                    // We calculate the resulting values.
                    foreach (SegmentConfiguration segment in bCurves)
                    {
                        CubicCurveConfiguration cubic = (CubicCurveConfiguration)segment;

                        // We approximate the points of the Bezier using fragments of 20px. This give us the precision
                        // needed to calculate the position of the bounding box.
                        Double distance = (GeometricOperations.Distance(segment.BeginPoint, cubic.ControlPoint) +
                            GeometricOperations.Distance(cubic.ControlPoint, cubic.ControlPoint2) + GeometricOperations.Distance(cubic.ControlPoint2, segment.EndPoint));

                        // This switch is used not to oversaturate the results list with details and lead to an exponential computing time.
                        double precision;
                        // Segments shorter than 20 units are sampled in steps of 0.125 (8 pieces).
                        // Longer ones use 20/length, which is capped at 0.125. For example, a
                        // length of 400 gives 0.05 (20 pieces).
                        if (distance < MINIMUM_SPLINE_SEGMENT_DISTANCE)
                        {
                            precision = MINIMUM_SPLINE_PRECISION;
                        }

                        else
                        {
                            precision = MINIMUM_SPLINE_SEGMENT_DISTANCE / distance;
                            if (precision > MINIMUM_SPLINE_PRECISION)
                            {
                                precision = MINIMUM_SPLINE_PRECISION;
                            }
                        }

                        // List containing all the points of a Bezier in the path of the BioShape. Bezier Function approximates the points.
                        List<Point> bezierPoints = AlgebraicOperations.BezierFunction(precision, cubic);

                        // The first point of the Bezier is used for initialization of the bounding box.
                        Point firstPoint = bezierPoints[0];
                        double xMaxShape = firstPoint.X;
                        double xMinShape = firstPoint.X;
                        double yMaxShape = firstPoint.Y;
                        double yMinShape = firstPoint.Y;

                        // We calculate minimum and maximum points and compare them with the current bounding box.
                        for (int i = 1; i < bezierPoints.Count; i++)
                        {
                            Point currentPoint = bezierPoints[i];
                            xMaxShape = Math.Max(xMaxShape, currentPoint.X);
                            xMinShape = Math.Min(xMinShape, currentPoint.X);
                            yMaxShape = Math.Max(yMaxShape, currentPoint.Y);
                            yMinShape = Math.Min(yMinShape, currentPoint.Y);
                        }

                        // Bounding box initialized with actual values. Otherwise, compare with previous values.
                        if (firstTime)
                        {
                            xMax = xMaxShape;
                            xMin = xMinShape;
                            yMax = yMaxShape;
                            yMin = yMinShape;
                            firstTime = false;
                        }
                        else
                        {
                            xMax = Math.Max(xMax, xMaxShape);
                            xMin = Math.Min(xMin, xMinShape);
                            yMax = Math.Max(yMax, yMaxShape);
                            yMin = Math.Min(yMin, yMinShape);
                        }
                    }
                }
            }

            // The difference between the shape's and the environment's border width is subtracted from the bounding box.
            xMax -= (lineWidth / 2) - (environment.LineWidth / 2);
            xMin += (lineWidth / 2) - (environment.LineWidth / 2);
            yMax -= (lineWidth / 2) - (environment.LineWidth / 2);
            yMin += (lineWidth / 2) - (environment.LineWidth / 2);

            // Performs transformations

            // We calculate the boundingbox.
            double boundingBoxWidth = xMax - xMin;        
            double boundingBoxHeight = yMax - yMin;

            // We start with a new matrix, so the resulting matrix doesn't have any starting value.
            transformationMatrix = new Matrix2D();

            // We resolve whether we use the minorAxis to get the resulting proper Angle of the 2DMatrix.
            if (UseMinorAxis())
            {
                // The box is centred at the origin, scaled to the axis lengths, rotated to the
                // major-axis direction, and moved to the position. The operations are applied in
                // that order.
                transformationMatrix.Translate(-xMin - boundingBoxWidth / 2, - yMin - boundingBoxHeight / 2);

                // A flat box skips scaling, which avoids division by zero.
                if (boundingBoxWidth != 0 && boundingBoxHeight != 0)
                {
                    transformationMatrix.ScaleXY(
                        majorAxisLength / boundingBoxWidth,
                        minorAxisLength / boundingBoxHeight);
                }

                transformationMatrix.Rotate(Math.Atan2(majorAxis.Y - position.Y, majorAxis.X - position.X));
                transformationMatrix.Translate(position);
            }
            else
            {
                // The Y scale argument is zero here.
                transformationMatrix.ScaleXY(Math.Sqrt(majorAxisLength * majorAxisLength + minorAxisLength * minorAxisLength) / TRANSFORMATION_MATRIX_SCALE_FACTOR, TRANSFORMATION_MATRIX_DEFAULT_VALUE);                
                transformationMatrix.Rotate( Math.Atan2(majorAxis.Y - minorAxis.Y, majorAxis.X - minorAxis.X));
                transformationMatrix.Translate(position.Substract(majorAxis.Add(minorAxis)));
            }

            // We create the splines, using the calculated matrix.
            List<IShapeBuilderConfiguration> splines = CreateSplines(shapes);
            CompositeShapeConfiguration result = new CompositeShapeConfiguration(bioShapeType, splines);
            result.ZOrder = zOrder;
            ResultingConfiguration = result;
        }

        protected override void Cleanup()
        {
            position = null;
            bioShapeType = null;
            programWords = null;
            currentWordIndex = 0;
            fillType = null;
            lineType = null;
            minorAxis = null;
            majorAxis = null;
            fadePercent = 0;
            programParameters = null;
            xMin = Double.MaxValue;
            yMin = Double.MaxValue;
            xMax = 0;
            yMax = 0;
            transformationMatrix = null;

            base.Cleanup();
        }

        /// <summary>
        /// Method which transforms the controls of the BioShape using the transformation matrix.
        /// </summary>
        /// <param name="programControlParameters">List of Control parameters for the BioShape</param>
        /// <param name="matrix">Transformation matrix</param>
        protected void TransformControls(List<CDPControl> programControlParameters, Matrix2D matrix)
        {
            if (programControlParameters.Count > 0)
            {
                foreach (CDPControl control in programControlParameters)
                {
                    Point result = matrix.Transform(control.Point);
                    control.Point = result;
                }
            }
        }

        /// <summary>
        /// This method can be overridden to draw a generic spline or a spline with shaded details.
        /// </summary>
        /// <param name="shapes">List of points of the BioShape</param>
        /// <returns>List of splines of the BioShape</returns>
        protected virtual List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            return CreateGenericSplines(shapes);
        }

        /// <summary>
        /// This method creates a list of splines given a list of shapes.
        /// We create a new color for our BioShape depending on the fill type.
        /// </summary>
        /// <param name="shapes">List of points of the BioShape</param>
        /// <returns>List of splines</returns>
        private List<IShapeBuilderConfiguration> CreateGenericSplines(List<List<Point>> shapes)
        {
            List<IShapeBuilderConfiguration> result = new List<IShapeBuilderConfiguration>();

            for (int i = 0; i < shapes.Count; i++)
            {
                List<Point> currentShapePoints = shapes[i];
                List<Point> points = new List<Point>();

                // Perform the transformation for each one of the points of the path.
                if (currentShapePoints.Count > 0)
                {
                    foreach (Point point in currentShapePoints)
                    {
                        points.Add(transformationMatrix.Transform(point));
                    }
                }
            
                List<SegmentConfiguration> bCurves = new List<SegmentConfiguration>();

                // The points are read as a start point followed by groups of three: control,
                // control, end. A count that is not 1 plus a multiple of 3 reads past the end.
                for (int j = 1; j < points.Count; j += 3)
                {
                    CubicCurveConfiguration curve = new CubicCurveConfiguration(points[j - 1], points[j + 2], points[j], points[j + 1]);
                    bCurves.Add(curve);
                }
                
                // We create a configuration using the data previously calculated.
                SplineConfiguration configuration = new SplineConfiguration(bCurves);
                configuration.StrokeWidth = bioShapeWidth;
                configuration.IsFill = true;
                configuration.LineJoin = LineJoin.Round;
                configuration.IsClosed = true;

                // A solid fill uses the line colour. "None" at the maximum fade turns fill off.
                // Any other combination fills with the colour faded by fadePercent. FillType must
                // be set, or this throws.
                if (fillType.Equals("Solid"))
                {
                    configuration.FillColor = Color;
                }
                else
                {
                    // Only 100 after scaling, which is 1000 in the file, counts as fully faded.
                    if (fillType.Equals("None") && fadePercent == MAXIMUM_FADE_PERCENT / FADE_PERCENT_SCALE_FACTOR)
                    {
                        configuration.IsFill = false;
                    }

                    //Color gradient between dash and fill.
                    else
                    {
                        configuration.FillColor = Color.FadeRGB(Color, fadePercent);
                    }
                }

                if (lineType != null && !lineType.IndexOf("Dashed").Equals(-1))
                {
                    configuration.IsDashed = true;
                    configuration.DashLength = HashSpacing;
                }

                configuration.Color = Color;
                result.Add(configuration);
            }

            return result;
        }

        /// <summary>
        /// This method is used when the BioShape has effects of Shade in the lines.
        /// </summary>
        /// <param name="shapes">List of points of the BioShape</param>
        /// <returns>List of spline coordinates</returns>
        protected List<IShapeBuilderConfiguration> CreateShadedSplines(List<List<Point>> shapes)
        {
            List<IShapeBuilderConfiguration> splines = CreateGenericSplines(shapes);

            if (Shaded)
            {
                foreach (var item in splines)
                {
                    ((SplineConfiguration)item).IsShaded = Shaded;
                    ((SplineConfiguration)item).StrokeWidth = LineWidth;
                    ((SplineConfiguration)item).ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, Color.FadeRGB(Color, fadePercent));
                }
            }

            return splines;
        }

        /// <summary>
        /// Calculates whether we must use the minor axis in the Matrix.
        /// This is an inner function over the scope of the Matrix in the process function, so they will always be called together.
        /// </summary>
        /// <returns>Boolean which is true whether we use the minorAxis to calculate our result and false whether we use the 3D axis </returns>
        protected virtual bool UseMinorAxis()
        {
            bool useMinorAxis = true;
            return useMinorAxis;
        }

        /// <summary>
        /// The CalcExtremeCoordinates functions helps to obtain the two points that form the bounding box of our
        /// BioShape.
        /// </summary>
        /// <param name="points">List with the points whom extremes we need to know</param>
        /// <returns>NewPoints with two points, which are the extreme point of the bounding box</returns>
        protected List<Point> CalculateExtremeCoordinates(List<Point> points)
        {
            List<Point> newPoints = new List<Point>();
            // The maxima start at zero, so points that are all negative report 0 as their maximum.
            // An empty list returns MaxValue and zero as the corners.
            double maxX = 0;
            double minX = Double.MaxValue;
            double maxY = 0;
            double minY = Double.MaxValue;

            if (points.Count > 0)
            {
                foreach (Point point in points)
                {
                    maxX = Math.Max(maxX, point.X);
                    minX = Math.Min(minX, point.X);
                    maxY = Math.Max(maxY, point.Y);
                    minY = Math.Min(minY, point.Y);
                }
            }

            newPoints.Add(new Point(minX, minY));
            newPoints.Add(new Point(maxX, maxY));
            
            return newPoints;
        }

        /// <summary>
        /// This method gets -stored in CDXML- a string denoting a program in CDXML and processes it into a matrix of values.
        /// Characteristics: Contains a stack implementation. Allows subshapes over curves.
        /// Stored points are easily transposable using a Rotation Matrix and a Translation Matrix.
        /// Programming: Polish notation (a b <operation>) typical of RPN calculators.
        /// </summary>
        /// <param name="programParameters">List of parameters encompassing the BioShape</param>
        /// <param name="programControlParameters">List of parameters encompassing the BioShape Attributes</param>
        /// <returns>List of points, which are the path of the BioShape.</returns>
        protected virtual List<List<Point>> ProcessAlgorithm(List<CDPParam> programParameters, List<CDPControl> programControlParameters)
        {
            List<List<Point>> result = new List<List<Point>>();
            List<double> stack = new List<double>();
            List<string> variables = new List<string>();
            List<double> variableValues = new List<double>();
            List<Point> currentShapePoints = new List<Point>();
            
            //Initialization
            currentWordIndex = 0;

            int indexOfRotationParameter;
            int stackListIndex;
            int paramCount = programParameters.Count;
            
            while (true)
            {
                string currentWord = GetNextWord();

                 // End of script.
                if (currentWord == null)
                {
                    break;
                }

                char firstChar = currentWord[0];

                // The stack depth is captured before the word is handled. Every command indexes
                // relative to this value.
                stackListIndex = stack.Count;
                // First we resolve the logic words.

                // Numeric types are pushed to stack.
                if ((Char.IsDigit(firstChar) || firstChar == '-') || firstChar == '+')
                {
                    stack.Add(Double.Parse(currentWord));
                }
                
                // Test if it is a variable.
                else if ((indexOfRotationParameter = FindName(variables, currentWord)) >= 0)
                {
                    // Indices below paramCount resolve to document parameters rather than script
                    // variables. A variable name whose index falls below the parameter count
                    // therefore reads GetParameter instead of its stored value.
                    stack.Add(indexOfRotationParameter < paramCount ? GetParameter(indexOfRotationParameter) : variableValues[indexOfRotationParameter]);
                }

                else if (currentWord.Equals(COMMAND_ADD)) 
                {
                    if (stackListIndex >= 2)
                    {
                        stack = ProcessCommandRemovingLastElement(stack, stack[stackListIndex - 2] + stack[stackListIndex - 1]);
                    }
                }

                else if (currentWord.Equals(COMMAND_SUB)) 
                {
                    if (stackListIndex >= 2)
                    {
                        stack = ProcessCommandRemovingLastElement(stack, stack[stackListIndex - 2] - stack[stackListIndex - 1]);
                    }
                }

                else if (currentWord.Equals(COMMAND_MUL)) 
                {
                    if (stackListIndex >= 2)
                    {
                        stack = ProcessCommandRemovingLastElement(stack, stack[stackListIndex - 2] * stack[stackListIndex - 1]);
                    }
                }

                else if (currentWord.Equals(COMMAND_DIV)) 
                {
                    // Division by zero and stacks with fewer than two values are silently ignored,
                    // and the operands are left in place.
                    if (stackListIndex >= 2 && stack[stackListIndex - 1] != 0)
                    {
                        stack = ProcessCommandRemovingLastElement(stack, stack[stackListIndex - 2] / stack[stackListIndex - 1]);
                    }
                }

                else if (currentWord.Equals(COMMAND_SIN))
                {
                    // A zero angle skips the operation and leaves 0 on the stack. That equals
                    // sin(0), so the result is the same. Tan behaves the same way.
                    if (stackListIndex > 0 && stack[stackListIndex - 1] != 0)
                    {
                        // Angles in the script are in degrees and are converted to radians here.
                        stack = ProcessCommand(stack, Math.Sin(Math.PI / 180 * stack[stackListIndex - 1]));
                    }
                }

                else if (currentWord.Equals(COMMAND_COS))
                {
                    if (stackListIndex > 0)
                    {
                        stack = ProcessCommand(stack, Math.Cos(Math.PI / 180 * stack[stackListIndex - 1]));
                    }
                }

                else if (currentWord.Equals(COMMAND_TAN))
                {
                    if (stackListIndex > 0 && stack[stackListIndex - 1] != 0) 
                    {
                        stack = ProcessCommand(stack, Math.Tan(Math.PI / 180 * stack[stackListIndex - 1]));
                    }
                }
                
                else if (currentWord.Equals(COMMAND_NEG))
                {
                    if (stackListIndex > 0)
                    {
                        stack = ProcessCommand(stack, -stack[stackListIndex - 1]);
                    }
                }

                else if (currentWord.Equals(COMMAND_SQRT))
                {
                    if (stackListIndex > 0)
                    {
                        stack = ProcessCommand(stack, Math.Sqrt(stack[stackListIndex - 1]));
                    }
                }
                
                else if (currentWord.Equals(COMMAND_DIST))
                {
                    if (stackListIndex >= 2)
                    {
                        double lastButOne = stack[stackListIndex - 2];
                        double last = stack[stackListIndex - 1];
                        stack = ProcessCommandRemovingLastElement(stack, Math.Sqrt(lastButOne * lastButOne + last * last));
                    }
                }

                else if (currentWord.Equals(COMMAND_SINXY))
                {
                    if (stackListIndex >= 2)
                    {
                        double lastButOne = stack[stackListIndex - 2];
                        double last = stack[stackListIndex - 1];
                        // Sinxy and cosxy use the two top values as (x, y) and push the sine or
                        // cosine of their direction. Example: (3,4) gives sinxy 0.8 and cosxy 0.6.
                        // Zero length leaves the stack unchanged.
                        if (Math.Sqrt(lastButOne * lastButOne + last * last) != 0)
                        {
                            stack = ProcessCommandRemovingLastElement(stack, last / Math.Sqrt(lastButOne * lastButOne + last * last));
                        }
                    }
                }
                
                else if (currentWord.Equals(COMMAND_COSXY))
                {
                    if (stackListIndex >= 2)
                    {
                        double lastButOne = stack[stackListIndex - 2];
                        double last = stack[stackListIndex - 1];
                        if (Math.Sqrt(lastButOne * lastButOne + last * last) != 0)
                        {
                            stack = ProcessCommandRemovingLastElement(stack, lastButOne / Math.Sqrt(lastButOne * lastButOne + last * last));
                        }
                    }
                }

                else if (currentWord.Equals(COMMAND_MOVE) || currentWord.Equals(COMMAND_MOVE_TO)) 
                {
                    // Moves to absolute point, and adds points.
                    int i = 0;
                    currentShapePoints = new List<Point>();

                    if (stackListIndex >= 2)
                    {
                        // Each move starts a new sub-path, and that sub-path is added to the
                        // result before any segments are appended to it. With fewer than two
                        // values, the new empty list is not added, and following segments go
                        // nowhere visible.
                        currentShapePoints.Add(new Point(stack[stackListIndex - 2], stack[stackListIndex - 1]));
                        result.Add(currentShapePoints);
                        i = 2;
                        stack.RemoveRange(stackListIndex - 2, i);
                    }
                }

                else if (currentWord.Equals(COMMAND_CURVE) || currentWord.Equals(COMMAND_CURVE_TO))
                {
                    // Builds a Curve through relative/absolute values and we process the new command.
                    currentShapePoints = ProcessCommandCurveOrCurveTo(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_GX_CURVE) || currentWord.Equals(COMMAND_GX_CURVE_TO) ||
                        currentWord.Equals(COMMAND_GY_CURVE) || currentWord.Equals(COMMAND_GY_CURVE_TO))
                {
                    // Builds a curve through absolute or relative values.
                    currentShapePoints = ProcessCommandGXGYCurveOrCurveTo(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_LINE) || currentWord.Equals(COMMAND_LINE_TO))
                {
                    // Builds a line from current position to another point, ignoring the ValueQ.
                    currentShapePoints = ProcessCommandLineOrLineTo(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_H_LINE))
                {
                    // Builds a horizontal line from current position to another point, ignoring the ValueQ.
                    currentShapePoints = ProcessCommandHLineOrVLine(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_V_LINE))
                {
                    // Builds a vertical line from current position to another point, ignoring the ValueQ.
                    currentShapePoints = ProcessCommandHLineOrVLine(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_CAP) || currentWord.Equals(COMMAND_CAP_TO))
                {
                    // Builds a curve round a point.
                    currentShapePoints = ProcessCommandCapOrCapTo(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_FINISH_X) || currentWord.Equals(COMMAND_FINISH_Y))
                {
                    // Mirrors the list of points in reverse order.
                    currentShapePoints = ProcessCommandFinishXOrFinishY(stack, currentShapePoints, currentWord);
                }

                else if (currentWord.Equals(COMMAND_FLIP_X) || currentWord.Equals(COMMAND_FLIP_Y))
                {
                    // Replicates curves.
                    result = ProcessCommandFlipXOrFlipY(result, currentWord);
                }

                else if (currentWord.Equals(COMMAND_OFFSET_POINTS))
                {
                    // Moves the overall curve to a relative position to the current one.
                    ProcessCommandOffsetPoints(stack, result, programControlParameters);
                }

                else if (currentWord.Equals(COMMAND_CURVE_POINTS))
                {
                    // Calculates the points of the curve in absolute, and reinitiates the stack.
                    result = ProcessCommandCurvePoints(stack, result);
                    // Curvepoints consumes the whole stack, not just the two top values.
                    stack = new List<double>();
                }

                else if (currentWord.Equals(COMMAND_CONTROL))
                {
                    //move a point under Cursor position
                    programControlParameters = ProcessCommandControl(stack, programControlParameters);
                }

                // Any other word registers a variable holding the last stack value.
                else
                {
                    int i;
                    variables.Add(currentWord);
                    // An unknown word with an empty stack throws here. A name that is defined
                    // again is never found, because FindName returns the first match.
                    variableValues.Add(stack[stackListIndex - 1]);
                    i = 1;
                    stack.RemoveRange(stackListIndex - 1, i);
                }
            }

            return result;
        }

        /// <summary>
        /// This function processes the one-input one-output commands on which the result replaces
        /// the last stack value.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="valueToSet">The new result value</param>
        /// <returns>A new list of values with one of them in the right place</returns>
        private List<double> ProcessCommand(List<double> stack, double valueToSet)
        {
            int stackSize = stack.Count;

            // The top value is replaced in place, and the stack depth doesn't change.
            stack.RemoveAt(stackSize - 1);
            stack.Insert(stackSize - 1, valueToSet);

            return stack;
        }

        /// <summary>
        /// The ProcessCommandRemovingLastElement function handles those commands that read two
        /// commands but that need to write the third element in another place. After writing the
        /// output value, the stack is cleared of the last element read.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="valueToSet">The new result value</param>
        /// <returns>A new list of values with one of them in the right place</returns>
        private List<double> ProcessCommandRemovingLastElement(List<double> stack, double valueToSet)
        {
            int stackSize = stack.Count;

            // This replaces the second value with the result and then drops the top. For example,
            // [2 3] add gives [5].
            stack.RemoveAt(stackSize - 2);
            stack.Insert(stackSize - 2, valueToSet);
            stack.RemoveAt(stackSize - 1);

            return stack;
        }

        /// <summary>
        /// The ProcessCommandCurveOrCurveTo adds the three points of a curve to the shape
        /// and removes them from the stack.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="currentShapePoints">Current points in the bioshape</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of shape points</returns>
        private List<Point> ProcessCommandCurveOrCurveTo(List<double> stack, List<Point> currentShapePoints, string currentWord)
        {
            int resultSize = currentShapePoints.Count;
            int stackSize = stack.Count;
            int i = 0;

            double lastX = 0;
            double lastY = 0;

            if (!currentWord.Equals(COMMAND_CURVE_TO))
            {
                if (resultSize > 0)
                {
                    lastX = currentShapePoints[resultSize - 1].X;
                    lastY = currentShapePoints[resultSize - 1].Y;
                }
            }

            // When fewer than six values are on the stack, the start index is negative and
            // indexing throws before the size guard below runs. A relative curve offsets all three
            // points by the last point. Curveto uses them as absolute values.
            for (int j = stackSize - 6; j < stackSize; j += 2)
            {
                currentShapePoints.Add(new Point(stack[j] + lastX, stack[j + 1] + lastY));
            }

            if (stackSize >= 6)
            {
                i = 6;
                stack.RemoveRange(stackSize - 6, i);
            }

            return currentShapePoints;
        }

        /// <summary>
        /// The ProcessCommandGXGYCurveOrCurveTo adds a curve going first along the X or Y axis
        /// to the shape and removes its end point from the stack.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="currentShapePoints">Current points in the bioshape</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of shape points</returns>
        private List<Point> ProcessCommandGXGYCurveOrCurveTo(List<double> stack, List<Point> currentShapePoints, string currentWord)
        {
            int resultSize = currentShapePoints.Count;
            int stackSize = stack.Count;
            int i = 0;

            double lastX = 0;
            double lastY = 0;

            if (resultSize > 0)
            {
                if (!currentWord.Equals(COMMAND_GX_CURVE_TO) && !currentWord.Equals(COMMAND_GY_CURVE_TO))
                {
                    lastX = currentShapePoints[resultSize - 1].X;
                    lastY = currentShapePoints[resultSize - 1].Y;
                }

                // Each point gets its own new instance, so later in-place offsets made by
                // offsetpoints don't alias the stored point.
                Point currentPoint = new Point(currentShapePoints[resultSize - 1]);
                // This reads the top two stack values without checking the size. An empty or
                // one-value stack throws before the guard below.
                Point nextPoint = new Point(stack[stackSize - 2] + lastX, stack[stackSize - 1] + lastY);

                if (currentWord.Equals(COMMAND_GX_CURVE) || currentWord.Equals(COMMAND_GX_CURVE_TO))
                {
                    // The gx command leaves along X first and arrives vertically. The first
                    // control point is halfway in X at the current Y, and the second is at the
                    // target X halfway in Y. Gy mirrors this.
                    currentShapePoints.Add(new Point((currentPoint.X + nextPoint.X) / 2, currentPoint.Y));
                    currentShapePoints.Add(new Point(nextPoint.X, (currentPoint.Y + nextPoint.Y) / 2));
                }

                else
                {
                    currentShapePoints.Add(new Point(currentPoint.X, (currentPoint.Y + nextPoint.Y) / 2));
                    currentShapePoints.Add(new Point((currentPoint.X + nextPoint.X) / 2, nextPoint.Y));
                }
                
                currentShapePoints.Add(nextPoint);

                if (stackSize >= 2)
                {
                    i = 2;
                    stack.RemoveRange(stackSize - 2, i);
                }
            }

            return currentShapePoints;
        }

        /// <summary>
        /// The ProcessCommandLineOrLineTo adds a straight segment to the shape and removes
        /// its end point from the stack.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="currentShapePoints">Current points in the bioshape</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of shape points</returns>
        private List<Point> ProcessCommandLineOrLineTo(List<double> stack, List<Point> currentShapePoints, string currentWord)
        {
            int resultSize = currentShapePoints.Count;
            int stackSize = stack.Count;
            int i = 0;

            double lastX = 0;
            double lastY = 0;

            if (resultSize > 0)
            {
                if (!currentWord.Equals(COMMAND_LINE_TO))
                {
                    lastX = currentShapePoints[resultSize - 1].X;
                    lastY = currentShapePoints[resultSize - 1].Y;
                }

                // A line is stored as a cubic whose first control point is the start point and
                // whose second control point is the end point. This keeps the list in groups of
                // three points after the first. It also makes the equality check in
                // CalcCapCurves see repeated points.
                currentShapePoints.Add(new Point(currentShapePoints[resultSize - 1].X, currentShapePoints[resultSize - 1].Y));

                if (stackSize >= 2)
                {
                    currentShapePoints.Add(new Point(stack[stackSize - 2] + lastX, stack[stackSize - 1] + lastY));
                    currentShapePoints.Add(new Point(stack[stackSize - 2] + lastX, stack[stackSize - 1] + lastY));

                    i = 2;
                    stack.RemoveRange(stackSize - 2, i);
                }
            }

            return currentShapePoints;
        }

        /// <summary>
        /// The ProcessCommandHLineOrVLine adds a horizontal or vertical segment to the shape
        /// and removes its length from the stack.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="currentShapePoints">Current points in the bioshape</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of shape points</returns>
        private List<Point> ProcessCommandHLineOrVLine(List<double> stack, List<Point> currentShapePoints, string currentWord)
        {
            int resultSize = currentShapePoints.Count;
            int stackSize = stack.Count;

            double lastX = 0;
            double lastY = 0;

            if (resultSize > 0)
            {
                lastX = currentShapePoints[resultSize - 1].X;
                lastY = currentShapePoints[resultSize - 1].Y;

                currentShapePoints.Add(new Point(lastX, lastY));

                if (stackSize > 0)
                {
                    if (currentWord.Equals(COMMAND_H_LINE))
                    {
                        currentShapePoints.Add(new Point(stack[stackSize - 1] + lastX, lastY));
                        currentShapePoints.Add(new Point(stack[stackSize - 1] + lastX, lastY));
                    }

                    else if (currentWord.Equals(COMMAND_V_LINE))
                    {
                        currentShapePoints.Add(new Point(lastX, stack[stackSize - 1] + lastY));
                        currentShapePoints.Add(new Point(lastX, stack[stackSize - 1] + lastY));
                    }

                    stack.RemoveAt(stackSize - 1);
                }
            }
            return currentShapePoints;
        }

        /// <summary>
        /// The ProcessCommandCapOrCapTo adds a cap curve to the shape and removes its
        /// end point from the stack.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="currentShapePoints">Current points in the bioshape</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of shape points</returns>
        private List<Point> ProcessCommandCapOrCapTo(List<double> stack, List<Point> currentShapePoints, string currentWord)
        {
            int resultSize = currentShapePoints.Count;
            int stackSize = stack.Count;
            int i = 0;

            double lastX = 0;
            double lastY = 0;

            if (resultSize > 0)
            {
                if (!currentWord.Equals(COMMAND_CAP_TO))
                {
                    lastX = currentShapePoints[resultSize - 1].X;
                    lastY = currentShapePoints[resultSize - 1].Y;
                }

                if (stackSize >= 2)
                {
                    currentShapePoints.AddRange(CalcCapCurves(new Point(stack[stackSize - 2] + lastX, stack[stackSize - 1] + lastY), currentShapePoints));
                    i = 2;
                    stack.RemoveRange(stackSize - 2, i);
                }
            }

            return currentShapePoints;
        }

        /// <summary>
        /// The ProcessCommandFinishXOrFinishY appends the existing points in reverse order,
        /// mirrored on the X or Y axis.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="currentShapePoints">Current points in the bioshape</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of shape points</returns>
        private List<Point> ProcessCommandFinishXOrFinishY(List<double> stack, List<Point> currentShapePoints, string currentWord)
        {
            int resultSize = currentShapePoints.Count;
            double lastX = 0;
            double lastY = 0;

            bool processingFinhishX = currentWord.Equals(COMMAND_FINISH_X);

            // The walk starts at count-2, so the last point is the mirror seam and is not
            // duplicated. Example: (1,0),(2,3) under finishx appends (-1,0). An empty or
            // single-point list appends nothing.
            for (int j = resultSize - 2; j >= 0; j--)
            {
                lastX = currentShapePoints[j].X;
                lastY = currentShapePoints[j].Y;

                currentShapePoints.Add(new Point(processingFinhishX ? -lastX : lastX, processingFinhishX ? lastY : -lastY));
            }

            return currentShapePoints;
        }

        /// <summary>
        /// The ProcessCommandFlipXOrFlipY creates and returns a new result list, with the brand new element on X- or Y- axes.
        /// </summary>
        /// <param name="result">List of results</param>
        /// <param name="currentWord">Command to be processed</param>
        /// <returns>New list of results</returns>
        private List<List<Point>> ProcessCommandFlipXOrFlipY(List<List<Point>> result, string currentWord)
        {
            int resultSize = result.Count;
            bool processingFlipX = currentWord.Equals(COMMAND_FLIP_X);

            // The count is captured first, so the copies added to result are not mirrored again.
            // Each shape gets one mirrored copy appended after all the originals.
            for (int i = 0; i < resultSize; i++)
            {
                var currentShapePoints = new List<Point>();
                List<Point> currentPointList = result[i];

                if (currentPointList.Count > 0)
                {
                    foreach (var currentPoint in currentPointList)
                    {
                        if (processingFlipX)
                        {
                            currentShapePoints.Add(new Point(-currentPoint.X, currentPoint.Y));
                        }

                        else
                        {
                            currentShapePoints.Add(new Point(currentPoint.X, -currentPoint.Y));
                        }
                    }
                }
                result.Add(currentShapePoints);
            }

            return result;
        }

        /// <summary>
        /// The ProcessCommandOffsetPoints changes the position of the BioShape.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="result">List of resulting points of the BioShape</param>
        /// <param name="programControlParameters">List of control parameters of the BioShape</param>
        private void ProcessCommandOffsetPoints(List<double> stack, List<List<Point>> result, List<CDPControl> programControlParameters)
        {
            int resultSize = result.Count;
            int stackSize = stack.Count;
            int i = 0;

            double x = 0;
            double y = 0;

            if (stackSize >= 2)
            {
                x = stack[stackSize - 2];
                y = stack[stackSize - 1];

                for (int j = 0; j < resultSize; j++)
                {
                    List<Point> currentResult = result[j];

                    for (int totalShapes = currentResult.Count, index = 0; index < totalShapes; index++)
                    {
                        // The points are moved in place, so every shape object that shares a point
                        // instance moves with it.
                        currentResult[index].X += x;
                        currentResult[index].Y += y;
                    }
                }

                i = 2;
                stack.RemoveRange(stackSize - 2, i);
            }

            // To move the control we must process the controlParameters points in the same way.
            int totalSize = programControlParameters.Count;
            
            for (int index = 0; index < totalSize; index++)
            {
                // The controls move by the same offset even when fewer than two values were
                // available. In that case the offset is zero.
                programControlParameters[index].Point.X += x;
                programControlParameters[index].Point.Y += y;
            }
        }

        /// <summary>
        /// The ProcessCommandCurvePoints calculates the points of the curve from the stack values.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="result">List of resulting points of the BioShape</param>
        /// <returns>A new List of points of the BioShape</returns>
        private List<List<Point>> ProcessCommandCurvePoints(List<double> stack, List<List<Point>> result)
        {
            int stackSize = stack.Count;
            List<Point> currentShapePoints = new List<Point>();

            // First we calculate the points in the curve.
            for (int i = 0; i < stackSize; i += 2)
            {
                // The points are rotated one pair forward and wrap around to the start. For
                // example, the stack [a b c d e f] yields (c,d), (e,f), (a,b), and then (c,d)
                // again to close the curve. An odd stack size reads past the end at the last pair.
                int nextPoint = (i + 2) % stackSize;
                currentShapePoints.Add(new Point(stack[nextPoint], stack[nextPoint + 1]));                
            }

            // Then we repeat the first point to close the curve.
            if (stackSize >= 4)
            {
                currentShapePoints.Add(new Point(stack[2], stack[3]));
                result.Add(currentShapePoints);
            }

            return result;
        }

        /// <summary>
        /// The processes a new control word in the CDXML definition of the object and stores it in the 
        /// programControlParameters with related words.
        /// </summary>
        /// <param name="stack">List of current configured values</param>
        /// <param name="programControlParameters">List of control points of the BioShape</param>
        /// <returns>The list of control points of the BioShape</returns>
        private List<CDPControl> ProcessCommandControl(List<double> stack, List<CDPControl> programControlParameters)
        {
            int stackSize = stack.Count;
            int i = 0;
            CDPControl control = new CDPControl();
            
            if (stackSize >= 4)
            {
                control.IxParam = Convert.ToInt32(stack[stackSize - 4]);
                Point currentCoord = new Point(stack[stackSize - 3], stack[stackSize - 2]);
                control.Point = currentCoord;
                control.DragAngle = Convert.ToInt32(stack[stackSize - 1]);

                programControlParameters.Add(control);

                // The index, x, y and angle are read and all four values are removed.
                i = 4;
                stack.RemoveRange(stackSize - 4, i);
            }

            return programControlParameters;
        }

        /// <summary>
        /// Searches inside the list for the words which are variables and returns the coincident indexes.
        /// </summary>
        /// <param name="names">List of variables</param>
        /// <param name="nameToFind">Single variable to find</param>
        /// <returns>-1 if nameToFind was not found, and a numeric value denoting the position otherwise.</returns>
        private int FindName(List<string> names, string nameToFind) 
        {
            int result = -1;

            for (int i = 0; i < names.Count; i++) 
            {
                if (Equals(names[i], nameToFind)) 
                {
                    result = i;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Processes the bioShape codewords into a list of words to process in the Process method.
        /// Words are separated by spaces, new lines and carriage returns.
        /// </summary>
        protected void CreateProgramWords()
        {
            programWords = new List<string>();
            string currentProgram = programScript.ToString().Trim();


            int subsetBeginning = 0;

            for (int i = 0; i < currentProgram.Length; i++)
            {
                if (currentProgram[i] == SPACE_SEPARATOR || currentProgram[i] == NEW_LINE_SEPARATOR || currentProgram[i] == CARRIAGE_RETURN_SEPARATOR)
                {
                    string word = currentProgram.Substring(subsetBeginning, i - subsetBeginning).Trim();

                    if (!string.IsNullOrEmpty(word)) 
                    {
                        programWords.Add(word);
                    }

                    // The index is advanced past the separator here and again by the loop. Two
                    // separators in a row are both skipped, but the character after them is
                    // skipped too. The final word is always added, even when it is empty.
                    subsetBeginning = ++i;
                }
            }

            programWords.Add(currentProgram.Substring(subsetBeginning));
        }

        /// <summary>
        /// Each time this method is called, it retrieves the next word in the script program.
        /// </summary>
        /// <returns>The word if it has not reached the end, NULL otherwise</returns>
        private string GetNextWord() 
        {
            string word = null;

            if (currentWordIndex < programWords.Count) 
            {
                word = programWords[currentWordIndex];
                currentWordIndex++;
            }

            return word;
        }

        /// <summary>
        /// This method returns a list of points whose result is the creation of a Curve using the latest inputted
        /// value as a support for the new points.
        /// </summary>
        /// <param name="newPoint">Point we are looking for</param>
        /// <param name="points">List of points where to looking for</param>
        /// <returns>List of points satisfying the desired value</returns>
        private List<Point> CalcCapCurves(Point newPoint, List<Point> points) 
        {
            List<Point> newPoints = new List<Point>();

            if (points == null)
            {
                // Null input returns null, and AddRange at the caller would throw on that.
                return null;
            }

            int pointsSize = points.Count;

            // With four or more points, when the last two are equal points and so are the two
            // before them (the pattern left by line, hline and vline), the reference point steps
            // back to index count-4; otherwise it is the second-to-last point. With fewer than
            // four points it is the last point itself. An empty list throws here, but the callers
            // only reach this with at least one point.
            Point beforeLastPoint = points[pointsSize < 4 ? pointsSize - 1 : points[pointsSize - 1].Equals(points[pointsSize - 2]) && points[pointsSize - 3].Equals(points[pointsSize - 4]) ? pointsSize - 4 : pointsSize - 2];
            Point lastPoint = points[pointsSize - 1];
            double newDistance = GeometricOperations.Distance(lastPoint, newPoint);

            // We calculate the two intersection points of this four coordinates.
            CircleIntersectionResult intersections = CircleIntersectsLine2D(lastPoint, newDistance, lastPoint, beforeLastPoint);

            Point newPoints0 = intersections.IntersectionPoint1;
            Point newPoints1 = intersections.IntersectionPoint2;

            int numberOfIntersections = intersections.NumberIntersections;

            // We resolve which points we give back on the response.
            if (numberOfIntersections < ONE_INTERSECTION_POINT)
            {
                return newPoints;
            }

            if (numberOfIntersections > ONE_INTERSECTION_POINT)
            {
                // The intersection nearer the reference point is moved into newPoints0. The
                // farther one is kept only for symmetry and is never used below.
                if (GeometricOperations.Distance(beforeLastPoint, newPoints1) > GeometricOperations.Distance(beforeLastPoint, newPoints0))
                {
                    newPoints0 = intersections.IntersectionPoint2;
                    newPoints1 = intersections.IntersectionPoint1;
                }
            }

            newPoints.Add(newPoints0);
            // The middle point is the chosen intersection moved by the same vector that goes from
            // the last point to the new point. Example: last (0,0), new (10,0), intersection (0,5)
            // gives (10,5), so the cap bulges out parallel to the end segment.
            newPoints.Add(newPoints0.Add(newPoint.Substract(lastPoint)));
            newPoints.Add(newPoint);

            return newPoints;
        }

        /// <summary>
        /// This method returns the intersection points beetween a 2D circle and a 2D line.
        /// Used to calculate cap points.
        /// </summary>
        /// <param name="circleCenter">Center of the circle</param>
        /// <param name="circleRadius">Radius of the circle</param>
        /// <param name="linePoint1">First point of the line</param>
        /// <param name="linePoint2">Second point of the line</param>
        /// <returns>Intersect results between a circle and a line</returns>
        private CircleIntersectionResult CircleIntersectsLine2D(Point circleCenter, double circleRadius, Point linePoint1, Point linePoint2)
        {
            var result = new CircleIntersectionResult();

            bool linePointExtended = true;
            bool point2Extended    = true;

            // First we calculate the nearest point on the line formed by the two coordinates to the coordinate X.
            Point nearestPoint = NearestPointOnLine2D(circleCenter, linePoint1, linePoint2, linePointExtended, point2Extended);
            double nearestPointDistance = GeometricOperations.Distance(nearestPoint, circleCenter);

            if (nearestPointDistance > circleRadius)
            {
                // There were no intersections.
                result.NumberIntersections = NO_INTERSECTION_POINTS;
            }
            else if (nearestPointDistance == circleRadius)
            {
                // If the perpendicular equal the radius of the circle specified, there is an unique intersect point.
                result.IntersectionPoint1 = nearestPoint;
                result.NumberIntersections = ONE_INTERSECTION_POINT;
            }
            else
            {
                double arcAngle = 0.0;
                if (circleRadius != 0)
                {
                    // The ratio is at most 1 in this branch, so Asin stays defined. A zero radius
                    // in this branch means the distance was negative, so the angle is left at
                    // zero.
                    arcAngle = Math.Asin(nearestPointDistance / circleRadius);
                }

                // There are two intersections points, given that the perpendicular distance is
                // lowest than the radius of the circle.
                var vectorAsOrientedDirectionScaled = linePoint2.Substract(linePoint1).ByScalar(1);
                vectorAsOrientedDirectionScaled = vectorAsOrientedDirectionScaled.ScaleTo(Math.Cos(arcAngle) * circleRadius);

                result.IntersectionPoint1 = nearestPoint.Add(vectorAsOrientedDirectionScaled);
                result.IntersectionPoint2 = nearestPoint.Substract(vectorAsOrientedDirectionScaled);
                result.NumberIntersections = TWO_INTERSECTION_POINTS;
            }

            return result;
        }

        /// <summary>
        /// Calculates the nearest point on line 2D according to point.
        /// </summary>
        /// <param name="point">Coordinates of the first point</param>
        /// <param name="point1">Coordinates of the second point</param>
        /// <param name="point2">Coordinates of the third point</param>
        /// <param name="allowBeforePoint1">If the nearest point may lie before the first point</param>
        /// <param name="allowAfterPoint2">If the nearest point may lie after the second point</param>
        /// <returns>Coordinates of the nearest point to line 2D</returns>
        private Point NearestPointOnLine2D(Point point, Point point1, Point point2, bool allowBeforePoint1, bool allowAfterPoint2)
        {
            // Sometimes the two points may be the same, so there's no scalar projection.
            if (point1.Equals(point2))
            {
                // Both extension flags true return the queried point itself. The circle test then
                // measures zero distance, so a cap whose reference equals its last point always
                // takes the two-intersection branch.
                return allowBeforePoint1 || allowAfterPoint2 ? point : point1;
            }

            var oriented2DVector = point2.Substract(point1);
            // The direction is divided by its squared length, so the dot product below gives the
            // projection as a fraction of the segment. For example, 0 means point1 and 1 means
            // point2.
            oriented2DVector = oriented2DVector.ByScalar(1 / oriented2DVector.DotProduct(oriented2DVector));

            var relativePoint = point.Substract(point1);
            double projection = relativePoint.DotProduct(oriented2DVector);

            // The vector is projected using a dot product.
            var nearestPoint = point1.Add(point2.Substract(point1).ByScalar(projection));

            if (!allowBeforePoint1 && projection < 0)
            {
                nearestPoint = point1;
            }
            else if (!allowAfterPoint2 && projection > 1)
            {
                nearestPoint = point2;
            }

            return nearestPoint;
        }

        /// <summary>
        /// Auxiliary method which transposes a list of points to make it adjacent to others.
        /// </summary>
        /// <param name="points"></param>
        /// <param name="xDistance"></param>
        /// <param name="yDistance"></param>
        /// <returns>A new list of points</returns>
        protected List<Point> Offset(List<Point> points, double xDistance, double yDistance)
        {
            List<Point> newOffset = new List<Point>();

            if (points.Count > 0)
            {
                foreach (Point item in points)
                {
                    newOffset.Add(new Point(item.X + xDistance, item.Y + yDistance));
                }
            }

            return newOffset;
        }

        /// <summary>
        /// This method allows axial symmetries based on the maximum and minimum point of the resulting curve.
        /// </summary>
        /// <param name="points">List of points to flip</param>
        /// <param name="horizontal">If true, we reverse our list on the horizontal axis</param>
        /// <param name="vertical">If true, we reverse our list on the vertical axis</param>
        /// <returns>A new list of points</returns>
        protected List<Point> Flip(List<Point> points, bool horizontal, bool vertical)
        {
            List<Point> newFlip = new List<Point>();
            List<Point> extremes = CalculateExtremeCoordinates(points);

            Point minimumCoordinate = extremes[0];
            Point maximumCoordinate = extremes[1];

            if (points.Count > 0)
            {
                foreach (Point item in points)
                {
                    double x = item.X;
                    double y = item.Y;

                    if (vertical)
                    {
                        // This reflects within the list's own bounding box. For example, y=1
                        // within [0,4] becomes 3.
                        y = minimumCoordinate.Y + (maximumCoordinate.Y - y);
                    }
                    
                    if (horizontal)
                    {
                        x = minimumCoordinate.X + (maximumCoordinate.X - x);
                    }

                    newFlip.Add(new Point(x, y));
                }
            }

            return newFlip;
        }

        /// <summary>
        /// This method transforms the points with the 2D matrix after flipping their Y coordinate.
        /// </summary>
        /// <param name="points">List of points to transform</param>
        /// <param name="matrix">2D Matrix used to transform the points</param>
        /// <returns>List of new points</returns>
        protected List<Point> TransformPoint(List<Point> points, Matrix2D matrix)
        {
            List<Point> currentPointList = new List<Point>();

            if (points.Count > 0)
            {
                foreach (Point item in points)
                {
                    // Transpose the point returning back a new list without references.
                    currentPointList.Add(matrix.Transform(new Point(item.X, -item.Y)));
                }
            }

            return currentPointList;
        }

        /// <summary>
        /// This method is nuanced by the derived classes.
        /// It accepts the possibility of having a program defining the R-coordinates using parameters floating
        /// in the document.
        /// </summary>
        /// <param name="index">Index in the array of Parameters</param>
        /// <returns>A double, which is the value</returns>
        protected virtual double GetParameter(int index)
        {
            return programParameters[index].CDPParamValue;
        }
    }
}
