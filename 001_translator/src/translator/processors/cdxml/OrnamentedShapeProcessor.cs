using System;
using System.Collections.Generic;
using translator.cdxml;
using translator.utils;
using translator.graphics.shapes.builders.configurations;
using translator.graphics;
using translator.graphics.gradients;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Processor that creates a shape by applying a set of ornaments to an outline
    /// </summary>
    public class OrnamentedShapeProcessor<E> : BioShapeProcessor<E> where E : Environment
    {
        private const double K_MEMBRANE_ARC_MIN_ANGLE = 0.02;

        // Constants
        private const double DEFAULT_INTERSECTION_LINE_LENGTH = 1;
        private const double FIRST_PARAMETER_MIN_VALUE = 20;
        private const double SCALE_FACTOR = 1000;
        private const int BIO_SHAPE_MEMBRANE_LINE_CONTROL_POINT_X_VALUE = 500;
        private const int BIO_SHAPE_MEMBRANE_LINE_POINT_X_FIRST_VALUE = 0;
        private const int BIO_SHAPE_MEMBRANE_LINE_POINT_X_SECOND_VALUE = 1000;
        private const int BIO_SHAPE_MEMBRANE_LINE_POINT_Y_DEFAULT_VALUE = 0;
        private const int BIO_SHAPE_MEMBRANE_ARC_SEMI_MAJOR_AXIS = 1200;
        private const int BIO_SHAPE_MEMBRANE_ARC_SEMI_MINOR_AXIS = 900;
        private const int BIO_SHAPE_MEMBRANE_MICELLE_SEMI_MAJOR_AXIS = 1200;
        private const int BIO_SHAPE_MEMBRANE_MICELLE_SEMI_MINOR_AXIS = 1200;
        private const int BIO_SHAPE_MEMBRANE_ELLIPSE_SEMI_MAJOR_AXIS = 1200;
        private const int BIO_SHAPE_MEMBRANE_ELLIPSE_SEMI_MINOR_AXIS = 900;
        private const double ORNAMENT_CENTER_DIRECTION_FACTOR = 0.001;
        private const double CLOSED_DISTANCE = 0.05;
        private const double MIN_INTERNAL_RADIUS = 0.1;
        private const int BORDER_WIDTH_DECIMAL_PRESITION = 10;
        private const double DEFAULT_MIN_VALUE_ELEMENT_SIZE = 1;

        // Properties
        private double elementSize;
        private double startAngle;
        private double endAngle;

        /// <summary>
        /// Size of the element (PiecesPerLength property of CDXML)
        /// </summary>
        public double ElementSize { get { return elementSize; } }

        /// <summary>
        /// Class that represents the ornamented shape processor of BioShape/Membrane
        /// that contains the parameters of the BioShape/MembraneLine, BioShape/MembraneArc, 
        /// BioShape/MembraneMicelle and BioShape/MembraneEllipse must contain
        /// </summary>
        public OrnamentedShapeProcessor() : base() { }

        #region Abstract methods implementation

        protected override void CreateProgram() { }

        /// <summary>
        /// Set the target parameter type and set the default cdp program parameters
        /// </summary>
        protected override void Configure()
        {
            base.Configure();

            // Get the current enviroment
            CDXMLEnvironment env = (CDXMLEnvironment)(object)Environment;

            //Fill the configuration
            elementSize = Double.Parse(Element.GetAttribute("MembraneElementSize"));

            // Sizes below 1 are raised to 1, so the equidistant walk never uses zero or negative
            // spacing. Double.Parse throws when the attribute is missing or is not a number.
            if (elementSize < DEFAULT_MIN_VALUE_ELEMENT_SIZE)
            {
                elementSize = DEFAULT_MIN_VALUE_ELEMENT_SIZE;
            }

            if (Element.HasAttribute("MembraneStartAngle"))
            {
                startAngle = Double.Parse(Element.GetAttribute("MembraneStartAngle"));
            }
            if (Element.HasAttribute("MembraneEndAngle"))
            {
                endAngle = Double.Parse(Element.GetAttribute("MembraneEndAngle"));
            }

            // Configure the additional cdp program parameters corresponding to the BioShape/Membrane
            // type that is being processed
            CDPParam param = new CDPParam();
            // This parameter is always first, at index 0. ProcessAlgorithm reads the element size
            // from there as the ornament spacing.
            param.Min = FIRST_PARAMETER_MIN_VALUE;
            param.CDPParamValue = elementSize;
            programParameters.Add(param);

            // A line adds nothing after the size. With fewer than five parameters ProcessAlgorithm
            // leaves axes and angles at zero, and a line does not use them.
            if (bioShapeType.Equals("MembraneLine"))
            {
            }
            else if (bioShapeType.Equals("MembraneArc"))
            {
                programParameters = ConfigureMembraneArc(programParameters, BIO_SHAPE_MEMBRANE_ARC_SEMI_MAJOR_AXIS, BIO_SHAPE_MEMBRANE_ARC_SEMI_MINOR_AXIS);
            }
            else if (bioShapeType.Equals("MembraneMicelle"))
            {
                programParameters = ConfigureMembraneMicelleAndEllipse(programParameters, BIO_SHAPE_MEMBRANE_MICELLE_SEMI_MAJOR_AXIS, BIO_SHAPE_MEMBRANE_MICELLE_SEMI_MINOR_AXIS);
            }
            else if (bioShapeType.Equals("MembraneEllipse"))
            {
                programParameters = ConfigureMembraneMicelleAndEllipse(programParameters, BIO_SHAPE_MEMBRANE_ELLIPSE_SEMI_MAJOR_AXIS, BIO_SHAPE_MEMBRANE_ELLIPSE_SEMI_MINOR_AXIS);
            }
        }

        /// <summary>
        /// Sets the second, third and four parameter if the bio shape type is arc
        /// </summary>
        /// <param name="programParameters">The programParameters that are going to be modified</param>
        /// <param name="semiMajorAxis">semiMajorAxis parameter value</param>
        /// <param name="semiMinorAxis">semiMinorAxis parameter value</param>
        /// <returns>Returns the programParameters with the arc configuration</returns>
        protected List<BioShapeProcessor<E>.CDPParam> ConfigureMembraneArc(List<BioShapeProcessor<E>.CDPParam> programParameters, int semiMajorAxis, int semiMinorAxis)
        {
            programParameters.Add(new BioShapeProcessor<E>.CDPParam(semiMajorAxis)); //SemiMajorAxis
            programParameters.Add(new BioShapeProcessor<E>.CDPParam(semiMinorAxis)); //SemiMinorAxis

            // The angles are added end first and then start, and both are negated from degrees to
            // radians. ProcessAlgorithm reads index 3 as start and index 4 as end, so the order
            // and sign must stay in step with that reading.
            programParameters = CalculateMembraneArcAngleParam(programParameters, -GeometricOperations.DegreesToRadians(endAngle));
            programParameters = CalculateMembraneArcAngleParam(programParameters, -GeometricOperations.DegreesToRadians(startAngle));

            return programParameters;
        }

        /// <summary>
        /// Sets the arc parameters (for the third and fourth program parameters) that are given by the user on the gui
        /// </summary>
        /// <param name="programParameters">The program parameters array to set them on</param>
        /// <param name="paramValue">The value that is going o be set on the parameter</param>
        /// <returns>Returns the programParameters configuration</returns>
        protected List<BioShapeProcessor<E>.CDPParam> CalculateMembraneArcAngleParam(List<BioShapeProcessor<E>.CDPParam> programParameters, double paramValue)
        {
            CDPParam param = new CDPParam();
            param.Min = -2 * Math.PI;
            param.Max = 2 * Math.PI;
            param.CDPParamValue = paramValue;
            programParameters.Add(param);

            return programParameters;
        }

        /// <summary>
        /// Fills the program parameters of the bio shape types MembraneMicelle and MembraneEllipse
        /// with the values that are going to be used for the bit coding and the hide type of each endpoint
        /// </summary>
        /// <param name="programParameters">The programParameters array that are going to be modified</param>
        /// <param name="semiMajorAxis">Value that is going to be set on the semiMajorAxis value on the programParameters</param>
        /// <param name="semiMinorAxis">Value that is going to be set on the semiMinorAxis value on the programParameter</param>
        /// <returns>Returns the programParameters with the micelle or ellipse configuration</returns>
        protected List<BioShapeProcessor<E>.CDPParam> ConfigureMembraneMicelleAndEllipse(List<BioShapeProcessor<E>.CDPParam> programParameters, int semiMajorAxis, int semiMinorAxis)
        {
            programParameters.Add(new BioShapeProcessor<E>.CDPParam(semiMajorAxis)); //SemiMajorAxis
            programParameters.Add(new BioShapeProcessor<E>.CDPParam(semiMinorAxis)); //SemiMinorAxis
            programParameters.Add(new BioShapeProcessor<E>.CDPParam(0)); //Fourth parameter
            programParameters.Add(new BioShapeProcessor<E>.CDPParam(2 * Math.PI)); //Fifth parameter

            return programParameters;
        }

        /// <summary>
        /// Perform the calculus of the bit coding for each point and also get the set of input
        /// points for the shape
        /// </summary>
        protected override void Process()
        {
            List<BioShapeProcessor<E>.CDPControl> outArray = new List<BioShapeProcessor<E>.CDPControl>();
            List<List<Point>> pointsVector = ProcessAlgorithm(programParameters, outArray);

            // Ornaments
            List<IShapeBuilderConfiguration> ornamentsConfigurationList = DrawOrnaments(pointsVector[0], elementSize);
            CompositeShapeConfiguration configuration = new CompositeShapeConfiguration(bioShapeType, ornamentsConfigurationList);
            configuration.ZOrder = this.zOrder;

            // The fill flag is only copied for shapes that are not faded. Faded shapes keep the
            // configuration's default fill.
            if (!faded)
            {
                configuration.IsFill = this.filled;
            }

            ResultingConfiguration = configuration;
        }

        /// <summary>
        /// Change the algorithm to perform when calculating the content for the specified parameters array. As
        /// a customization option, a target program control parameters array can be specified along with the cdp
        /// input parameter values. It must be noted the values are only parameters that can be computed at a given
        /// point of the extension process. Others may be calculated later or may be composed of unknown variables
        /// that will be required at a later time on the execution of the program
        /// </summary>
        /// <param name="programParameters">The program parameters array of control point definitions</param>
        /// <param name="programControlParameters">The program parameters of the control program points</param>
        /// <returns>The point vector as a results of the algorithm process</returns>
        protected override List<List<Point>> ProcessAlgorithm(List<CDPParam> programParameters, List<CDPControl> programControlParameters)
        {
            List<List<Point>> pointsVectorsTemp = new List<List<Point>>();

            //Set the transformation matrix to be used by the program
            Matrix2D transformationMatrix = new Matrix2D();

            //Variable for save the temporal result
            List<Point> pointsVectorTemp = new List<Point>();

            // Current parameters
            double distance = 0;
            double semiMajorAxis = 0;
            double semiMinorAxis = 0;
            double startAngle = 0;
            double endAngle = 0;

            // Fewer than five parameters leave the axes at zero. The arc and ellipse branches
            // below then draw nothing and return an empty point list.
            if (programParameters.Count >= 5)
            {
                distance = programParameters[0].CDPParamValue;
                semiMajorAxis = programParameters[1].CDPParamValue;
                semiMinorAxis = programParameters[2].CDPParamValue;
                startAngle = programParameters[3].CDPParamValue;
                endAngle = programParameters[4].CDPParamValue;
            }

            if (bioShapeType.Equals("MembraneLine"))
            {
                pointsVectorTemp = ProcessBioShapeMembraneLineAlgorithm(programControlParameters, transformationMatrix, pointsVectorTemp);
            }
            else if (bioShapeType.Equals("MembraneArc"))
            {
                if (semiMajorAxis != 0 && semiMinorAxis != 0)
                {
                    pointsVectorTemp = ProcessBioShapeMembraneArcAlgorithm(programControlParameters, transformationMatrix, pointsVectorTemp,
                        GeometricOperations.Distance(position, majorAxis) / semiMajorAxis,
                        GeometricOperations.Distance(position, minorAxis) / semiMinorAxis, semiMajorAxis, semiMinorAxis, startAngle, endAngle, distance);
                }
            }
            else if (bioShapeType.Equals("MembraneMicelle"))
            {
                // The micelle scales both axes by the major-axis distance over 1000, so it always
                // stays circular whatever the minor-axis handle says.
                pointsVectorTemp = ProcessBioShapeMembraneMicelleOrEllipseAlgorithm(programControlParameters, transformationMatrix, pointsVectorTemp,
                    GeometricOperations.Distance(position, majorAxis) / SCALE_FACTOR, GeometricOperations.Distance(position, majorAxis) / SCALE_FACTOR, semiMajorAxis, semiMinorAxis, startAngle, endAngle);
            }
            else if (bioShapeType.Equals("MembraneEllipse"))
            {
                if (semiMajorAxis != 0 && semiMinorAxis != 0)
                {
                    pointsVectorTemp = ProcessBioShapeMembraneMicelleOrEllipseAlgorithm(programControlParameters, transformationMatrix, pointsVectorTemp,
                        GeometricOperations.Distance(position, majorAxis) / semiMajorAxis,
                        GeometricOperations.Distance(position, minorAxis) / semiMinorAxis, semiMajorAxis, semiMinorAxis, startAngle, endAngle);
                }
            }

            //Apply the transformation matrix to the vector
            pointsVectorsTemp.Add(TransformPoint(pointsVectorTemp, transformationMatrix));

            return pointsVectorsTemp;
        }

        /// <summary>
        /// Perform the bit coding for the BioShapeMembraneLine
        /// </summary>
        /// <param name="programControlParameters">The program parameters of the control program points</param>
        /// <param name="transformationMatrix">The transformation matrix that is going to be modified</param>
        /// <param name="pointsVectorTemp">The setVector produced by the program</param>
        /// <returns>The points of the line</returns>
        private List<Point> ProcessBioShapeMembraneLineAlgorithm(List<CDPControl> programControlParameters,
            Matrix2D transformationMatrix, List<Point> pointsVectorTemp)
        {
            // The unit line runs from x = 0 to 1000. The scale factor is 2 * distance / 1000, so
            // the drawn line is twice the position-to-major-axis distance long. Example: a
            // distance of 50 gives a scale of 0.1 and a length of 100.
            transformationMatrix.Rotate(Math.Atan2(majorAxis.Y - position.Y, majorAxis.X - position.X));
            transformationMatrix.Scale(GeometricOperations.Distance(position, majorAxis) * 2 / SCALE_FACTOR);                  
            transformationMatrix.Translate(position.Substract(majorAxis).Add(minorAxis));
            programControlParameters.Add(new CDPControl(new Point(BIO_SHAPE_MEMBRANE_LINE_CONTROL_POINT_X_VALUE, BIO_SHAPE_MEMBRANE_LINE_POINT_Y_DEFAULT_VALUE)));
            // Each end point is added twice, so the four points form one cubic segment that is a
            // straight line.
            pointsVectorTemp.Add(new Point(BIO_SHAPE_MEMBRANE_LINE_POINT_X_FIRST_VALUE, BIO_SHAPE_MEMBRANE_LINE_POINT_Y_DEFAULT_VALUE));
            pointsVectorTemp.Add(new Point(BIO_SHAPE_MEMBRANE_LINE_POINT_X_FIRST_VALUE, BIO_SHAPE_MEMBRANE_LINE_POINT_Y_DEFAULT_VALUE));
            pointsVectorTemp.Add(new Point(BIO_SHAPE_MEMBRANE_LINE_POINT_X_SECOND_VALUE, BIO_SHAPE_MEMBRANE_LINE_POINT_Y_DEFAULT_VALUE));
            pointsVectorTemp.Add(new Point(BIO_SHAPE_MEMBRANE_LINE_POINT_X_SECOND_VALUE, BIO_SHAPE_MEMBRANE_LINE_POINT_Y_DEFAULT_VALUE));

            return pointsVectorTemp;
        }

        /// <summary>
        /// Perform the bit coding for the BioShapeMembraneArc
        /// </summary>
        /// <param name="programControlParameters">The program parameters of the control program points</param>
        /// <param name="transformationMatrix">The transformation matrix that is going to be modified</param>
        /// <param name="pointsVectorTemp">The set of points of the program</param>
        /// <param name="xScale">The scale factor for the x axis</param>
        /// <param name="yScale">The scale factor for the y axis</param>
        /// <param name="semiMajorAxis">The semi major axis of the type arc</param>
        /// <param name="semiMinorAxis">The semi minor axis of the type arc</param>
        /// <param name="startAngle">The start angle of the arc</param>
        /// <param name="endAngle">The end angle of the arc</param>
        /// <param name="distance">The distance of the program parameter</param>
        /// <returns>The points of the arc</returns>
        private List<Point> ProcessBioShapeMembraneArcAlgorithm(List<CDPControl> programControlParameters,
            Matrix2D transformationMatrix, List<Point> pointsVectorTemp, double xScale,
            double yScale, double semiMajorAxis, double semiMinorAxis, double startAngle, double endAngle, double distance)
        {
            pointsVectorTemp = CalculateBioShapeMembraneTransformationMatrix(transformationMatrix,
                pointsVectorTemp, xScale, yScale, semiMajorAxis, semiMinorAxis, startAngle, endAngle);

            double centerX = 0;
            double centerY = 0;
            double tetha = 0;

            // These control points sit just inside the arc at its start, on the arc, and half a
            // spacing outside at its end.
            programControlParameters.Add(new CDPControl(EllipsePoint(centerX, centerY,
                semiMajorAxis - distance * 0.95, semiMinorAxis - distance * 0.95, tetha, startAngle)));
            programControlParameters.Add(new CDPControl(EllipsePoint(centerX, centerY,
                semiMajorAxis, semiMinorAxis, tetha, startAngle)));
            programControlParameters.Add(new CDPControl(EllipsePoint(centerX, centerY,
                semiMajorAxis + distance / 2, semiMinorAxis + distance / 2, tetha, endAngle)));

            return pointsVectorTemp;
        }

        /// <summary>
        /// Perform the bit coding for the BioShapeMembrane micelle or ellipse type
        /// </summary>
        /// <param name="programControlParameters">The program parameters of the control program points</param>
        /// <param name="transformationMatrix">The transformation matrix that is going to be modified</param>
        /// <param name="pointsVectorTemp">The set of points of the program</param>
        /// <param name="xScale">The scale factor for the x axis</param>
        /// <param name="yScale">The scale factor for the y axis</param>
        /// <param name="semiMajorAxis">The semi major axis of the type arc</param>
        /// <param name="semiMinorAxis">The semi minor axis of the type arc</param>
        /// <param name="startAngle">The start angle of the arc</param>
        /// <param name="endAngle">The end angle of the arc</param>
        /// <returns>The points of the micelle or ellipse</returns>
        private List<Point> ProcessBioShapeMembraneMicelleOrEllipseAlgorithm(List<CDPControl> programControlParameters,
            Matrix2D transformationMatrix, List<Point> pointsVectorTemp, double xScale,
            double yScale, double semiMajorAxis, double semiMinorAxis, double startAngle, double endAngle)
        {
            pointsVectorTemp = CalculateBioShapeMembraneTransformationMatrix(transformationMatrix,
                pointsVectorTemp, xScale, yScale, semiMajorAxis, semiMinorAxis, startAngle, endAngle);

            // The control point sits at half the end angle. With the start at 0 and the end at
            // 2*PI, that is the point opposite the start.
            programControlParameters.Add(new CDPControl(EllipsePoint(0, 0,
                semiMajorAxis, semiMinorAxis, 0, endAngle / 2)));

            return pointsVectorTemp;
        }

        /// <summary>
        /// Calculate the transformation matrix and the pointsVectorTemp for the BioShapeMembraneArc
        /// BioShapeMembraneEllipse, BioShapeMembraneMicelle
        /// </summary>
        /// <param name="transformationMatrix">The transformation matrix that is going to be modified</param>
        /// <param name="pointsVectorTemp">The set of points of the program</param>
        /// <param name="xScale">The scale factor for the x axis</param>
        /// <param name="yScale">The scale factor for the y axis</param>
        /// <param name="semiMajorAxis">The semi major axis of the type arc</param>
        /// <param name="semiMinorAxis">The semi minor axis of the type arc</param>
        /// <param name="startAngle">The start angle of the arc</param>
        /// <param name="endAngle">The end angle of the arc</param>
        /// <returns>The points of the elliptical arc</returns>
        private List<Point> CalculateBioShapeMembraneTransformationMatrix(Matrix2D transformationMatrix, List<Point> pointsVectorTemp,
            double xScale, double yScale, double semiMajorAxis, double semiMinorAxis, double startAngle, double endAngle)
        {
            // The matrix is built as scale, then rotate to the major-axis direction, then
            // translate to the position. The unit ellipse is computed around the origin, so
            // changing this order moves or distorts the shape.
            transformationMatrix.ScaleXY(xScale, yScale);
            transformationMatrix.Rotate(Math.Atan2(majorAxis.Y - position.Y, majorAxis.X - position.X));
            transformationMatrix.Translate(position);

            pointsVectorTemp = CalcRotatedEllipticalArc(0, 0, semiMajorAxis, semiMinorAxis, 0, startAngle, endAngle);

            return pointsVectorTemp;
        }

        /// <summary>
        /// Performs the calculus for the needed points of a target rotated arc of ellipse 
        /// </summary>
        /// <param name="centerX">The center x position</param>
        /// <param name="centerY">The center y position</param>
        /// <param name="semiMajorAxis">The semi major axis of the ellipse</param>
        /// <param name="semiMinorAxis">The semi minor axis of the ellipse</param>
        /// <param name="teta">The teta angle</param>
        /// <param name="startAngle">The start angle of the arc</param>
        /// <param name="endAngle">The end angle of the arc</param>
        /// <returns>the points vector with  the points that make up the arc</returns>
        private List<Point> CalcRotatedEllipticalArc(double centerX, double centerY, double semiMajorAxis,
            double semiMinorAxis, double teta, double startAngle, double endAngle)
        {
            List<Point> pointsVector = new List<Point>();

            // Only one turn is added to a negative start, so a start below -2*PI stays negative.
            // The loop below still makes the end reach or pass the start.
            if (startAngle < 0)
            {
                startAngle += 2 * Math.PI;
            }

            while (endAngle < startAngle)
            {
                endAngle += 2 * Math.PI;
            }

            // A zero or near-zero sweep would make an empty arc. It is widened to at least 0.02
            // radians so there is always a drawable piece and ornaments can still be placed.
            if (Math.Abs(endAngle - startAngle) < K_MEMBRANE_ARC_MIN_ANGLE)
            {
                endAngle += K_MEMBRANE_ARC_MIN_ANGLE;
            }

            // Sweeps under an eighth turn fit a single cubic closely enough, so they skip the
            // splitting below.
            if (Math.Abs(endAngle - startAngle) < Math.PI / 4)
            {
                pointsVector = CalcSmallRotatedEllipticalArc(centerX, centerY, semiMajorAxis,
                    semiMinorAxis, teta, startAngle, endAngle, pointsVector);
            }
            else
            {
                // Longer arcs are cut into 5 pieces for each whole eighth turn of sweep. Example:
                // a full turn of 2*PI gives (int)(8) * 5 = 40 sub-arcs of 9 degrees each. A sweep
                // just under PI/4 never reaches here, so isecs is at least 5.
                int isecs = ((int)((4 * Math.Abs(endAngle - startAngle)) / Math.PI)) * 5;
                double diff = 0;

                if (isecs != 0)
                {
                    diff = (endAngle - startAngle) / isecs;
                }

                for (int i = 0; i < isecs; i++)
                {
                    List<Point> subarc = new List<Point>();
                    subarc = CalcSmallRotatedEllipticalArc(centerX, centerY, semiMajorAxis, semiMinorAxis, teta, startAngle + i * diff,
                    startAngle + (i + 1) * diff, subarc);

                    if (i == 0)
                    {
                        pointsVector = subarc;
                    }
                    else
                    {
                        // Sub-arcs after the first skip their index 0 because it equals the
                        // previous sub-arc's end point. The list grows by 3 points per piece:
                        // start, then (control, control, end) triples.
                        for (int j = 1; j < 4; j++)
                        {
                            pointsVector.Add(subarc[j]);
                        }
                    }
                }
            }
            return pointsVector;
        }

        /// <summary>
        /// Calculates the values for the arc ornament
        /// </summary>
        /// <param name="centerX">The center x position</param>
        /// <param name="centerY">The center y position</param>
        /// <param name="semiMajorAxis">The semi major axis of the ellipse</param>
        /// <param name="semiMinoraxis">The semi minor axis of the ellipse</param>
        /// <param name="teta">The teta angle</param>
        /// <param name="startAngle">The start angle of the arc</param>
        /// <param name="endAngle">The end angle of the arc</param>
        /// <returns>The given points followed by the control points of the small arc</returns>
        private List<Point> CalcSmallRotatedEllipticalArc(double centerX, double centerY, double semiMajorAxis,
            double semiMinoraxis, double teta, double startAngle, double endAngle, List<Point> shape)
        {
            List<Point> smallArc = new List<Point>();

            // The returned list is the given points followed by four Bezier points, but the fixed
            // indexes 0 to 3 below are written over. When the given list is not empty, they
            // overwrite its first four entries and the four added slots stay null. Callers pass an
            // empty list, so only that case gives a clean result.
            smallArc.AddRange(shape);
            smallArc.Add(null);
            smallArc.Add(null);
            smallArc.Add(null);
            smallArc.Add(null);

            // Tangent-length factor for a cubic Bezier that approximates an elliptic arc: alpha =
            // sin(d) * (sqrt(4 + 3 * tan(d/2)^2) - 1) / 3. For a quarter turn (d = PI/2) tan is 1
            // and alpha = 1 * (sqrt(7) - 1) / 3, about 0.549. Accuracy drops as d grows, which is
            // why longer arcs are split first.
            double n = Math.Tan((endAngle - startAngle) / 2);
            double alpha = Math.Sin(endAngle - startAngle) * (Math.Sqrt(4 + 3 * n * n) - 1) / 3;
            smallArc[0] = EllipsePoint(centerX, centerY, semiMajorAxis, semiMinoraxis, teta, startAngle);
            smallArc[3] = EllipsePoint(centerX, centerY, semiMajorAxis, semiMinoraxis, teta, endAngle);
            smallArc[1] = smallArc[0].Add(EllipseDerivative(centerX, centerY, semiMajorAxis, semiMinoraxis, teta, startAngle).ByScalar(alpha));
            smallArc[2] = smallArc[3].Substract(EllipseDerivative(centerX, centerY, semiMajorAxis, semiMinoraxis, teta, endAngle).ByScalar(alpha));

            return smallArc;
        }

        /// <summary>
        /// Calculates the point in and elliptic arc
        /// </summary>
        /// <param name="centerX">The center x position</param>
        /// <param name="centerY">The center y position</param>
        /// <param name="semiMajorAxis">The semi major axis of the ellipse</param>
        /// <param name="semiMinorAxis">The semi minor axis of the ellipse</param>
        /// <param name="teta">The teta angle</param>
        /// <param name="angle">The angle for the current point</param>
        /// <returns>The calculated elliptic point</returns>
        private Point EllipsePoint(double centerX, double centerY, double semiMajorAxis, double semiMinorAxis,
            double teta, double angle)
        {
            Point ellipsePoint = new Point();
            ellipsePoint = new Point(centerX + semiMajorAxis * Math.Cos(teta) * Math.Cos(angle)
                - semiMinorAxis * Math.Sin(teta) * Math.Sin(angle), centerY + semiMajorAxis * Math.Sin(teta) * Math.Cos(angle)
                + semiMinorAxis * Math.Cos(teta) * Math.Sin(angle));

            return ellipsePoint;
        }

        /// <summary>
        /// Calculates teh derivate of the elliptic point
        /// </summary>
        /// <param name="centerX">The center x position</param>
        /// <param name="centerY">The center y position</param>
        /// <param name="semiMajorAxis">The semi major axis of the ellipse</param>
        /// <param name="semiMinorAxis">The semi minor axis of the ellipse</param>
        /// <param name="teta">The teta angle</param>
        /// <param name="angle">The angle for the current point</param>
        /// <returns>returns the ellipse derivate</returns>
        public Point EllipseDerivative(double centerX, double centerY, double semiMajorAxis, double semiMinorAxis,
            double teta, double angle)
        {
            Point ellipseDerivative = new Point();

            ellipseDerivative = new Point(-semiMajorAxis * Math.Cos(teta) * Math.Sin(angle)
                - semiMinorAxis * Math.Sin(teta) * Math.Cos(angle), -semiMajorAxis * Math.Sin(teta) * Math.Sin(angle)
                + semiMinorAxis * Math.Cos(teta) * Math.Cos(angle));

            return ellipseDerivative;
        }

        /// <summary>
        /// Draws an arbitrary number of ornaments on a point vector
        /// </summary>
        /// <param name="points">The points vector to apply the ornaments</param>
        /// <param name="distance">The distance of the ornaments</param>
        /// <returns>The resulting shape configurations</returns>
        private List<IShapeBuilderConfiguration> DrawOrnaments(List<Point> points, double distance)
        {
            List<IShapeBuilderConfiguration> ornamentConfiguration = new List<IShapeBuilderConfiguration>();

            List<EquiDistancePoint> equiDistancePoints = EquiDistancePoints(points, distance);

            if (equiDistancePoints.Count > 0)
            {
                foreach (EquiDistancePoint epd in equiDistancePoints)
                {
                    List<Point> c = CalcOrnamentCenters(epd, distance);
                    Point point1 = c[0];
                    Point point2 = c[1];

                    ornamentConfiguration.AddRange(DrawOrnament(point1, point2));
                }
            }

            return ornamentConfiguration;
        }

        /// <summary>
        /// Draws an ornament to the given shape. Depending of the target ornament, a set of more specific
        /// methods will be called
        /// </summary>
        /// <param name="point1">The first tangent point</param>
        /// <param name="point2">The second tangent point</param>
        /// <returns>The resulting shape configurations</returns>
        private List<IShapeBuilderConfiguration> DrawOrnament(Point point1, Point point2)
        {
            List<IShapeBuilderConfiguration> ornamentConfiguration = new List<IShapeBuilderConfiguration>();

            CDXMLEnvironment env = (CDXMLEnvironment)(object)Environment;
            double distance = GeometricOperations.Distance(point1, point2);
            // The radius is a quarter of the centre-to-centre distance, so the two circles
            // together fill half the gap. The blank margin is a sixteenth of that distance.
            double ornamentRadius = distance / 4; // Ornament radius
            double blankMargin = ornamentRadius / 4;  // Margin of blank space between ornament radius and the opposite ornament
            bool hasOverlap = true;
            bool ornamentCircle = true;

            // For a micelle only one circle is drawn, the one nearer the shape position. The wavy
            // tail then runs from the inner intersection point out to the other center.
            if (bioShapeType.Equals("MembraneMicelle"))
            {
                if (GeometricOperations.Distance(point1, position) < GeometricOperations.Distance(point2, position))
                {
                    hasOverlap = false;
                }
                else
                {
                    ornamentCircle = false;
                }
            }

            double angle = GeometricOperations.Angle(point1, point2);
            double angle90 = angle + (Math.PI / 2);

            // Intersection line length
            double lineLength = DEFAULT_INTERSECTION_LINE_LENGTH;
            // Short perpendicular lines are placed one radius inside each circle. Crossing them
            // with the center line finds where the connecting strokes start at each circle's edge.
            Line line1 = new Line(new Point(GeometricOperations.Offset(point1, angle, ornamentRadius)), angle90, lineLength);
            Line line2 = new Line(new Point(GeometricOperations.Offset(point2, angle, -ornamentRadius)), angle90, lineLength);
            Point intersection1 = GeometricOperations.Intersection(line1.Begin, line1.End, point1, point2);
            Point intersection2 = GeometricOperations.Intersection(line2.Begin, line2.End, point1, point2);

            SplineConfiguration arcConfiguration = null;

            if (bioShapeType.Equals("MembraneMicelle"))
            {
                arcConfiguration = new SplineConfiguration(env.GetWavySegments(hasOverlap ? intersection1 : intersection2, hasOverlap ? point2 : point1, BoldWidth));
                if (dashed)
                {
                    // For a dashed micelle the circle is enlarged by half the stroke width, so the
                    // dashed outline does not eat into the circle.
                    ornamentRadius += bioShapeWidth / 2;
                }
                arcConfiguration.StrokeWidth = bioShapeWidth;
                arcConfiguration.IsDashed = dashed;
                arcConfiguration.DashLength = hashSpacing;
                arcConfiguration.Color = color;
            }
            else
            {
                // Each stroke stops half a margin short of the midpoint, so the strokes from the
                // two circles leave a gap of one margin between them.
                Point pt1 = GeometricOperations.Offset(point1, angle, distance / 2 - blankMargin / 2);
                Point pt2 = GeometricOperations.Offset(point2, angle + Math.PI, distance / 2 - blankMargin / 2);

                ornamentConfiguration = CreateSegment(ornamentConfiguration, angle90, blankMargin, intersection1, pt1);
                ornamentConfiguration = CreateSegment(ornamentConfiguration, angle90, blankMargin, pt2, intersection2);
                // Strokes are drawn in pairs, offset by plus and minus the margin along the
                // perpendicular, to make two parallel lines on each side.
                ornamentConfiguration = CreateSegment(ornamentConfiguration, angle90, -blankMargin, intersection1, pt1);
                ornamentConfiguration = CreateSegment(ornamentConfiguration, angle90, -blankMargin, pt2, intersection2);
            }

            if (hasOverlap)
            {
                ornamentConfiguration.Add(DrawOval(point1, ornamentRadius));
            }

            if (ornamentCircle)
            {
                ornamentConfiguration.Add(DrawOval(point2, ornamentRadius));
            }

            if (arcConfiguration != null)
            {
                ornamentConfiguration.Add(arcConfiguration);
            }

            return ornamentConfiguration;
        }

        /// <summary>
        /// Creates a new segment configuration on the configurations
        /// </summary>
        /// <param name="ornamentConfiguration">The ornament configuration to add the new segment configuration</param>
        /// <param name="separationAngle">The angle of separation between segments</param>
        /// <param name="offset">The offset point for the begin points of the new segment</param>
        /// <param name="beginPoint1">first begin point of the segment</param>
        /// <param name="beginPoint2">Second begin point of the segment</param>
        /// <returns>Returns the ornament configuration with the new configutation</returns>
        private List<IShapeBuilderConfiguration> CreateSegment(List<IShapeBuilderConfiguration> ornamentConfiguration,
            double separationAngle, double offset, Point beginPoint1, Point beginPoint2)
        {
            SegmentConfiguration configuration = new SegmentConfiguration(GeometricOperations.Offset(beginPoint1, separationAngle, offset),
                GeometricOperations.Offset(beginPoint2, separationAngle, offset));
            configuration.StrokeWidth = LineWidth;
            configuration.Color = Color;

            ornamentConfiguration.Add(configuration);

            return ornamentConfiguration;
        }

        /// <summary>
        /// Draws an ellipse element
        /// </summary>
        /// <param name="point">The point of the ellipse</param>
        /// <param name="radius">The radius of the ellipse</param>
        /// <returns>Returns an ellipse configuration</returns>
        private CircleConfiguration DrawOval(Point point, double radius)
        {
            double width = Width;
            double circleRadius = radius - width / 2;

            // When the border is thick relative to the radius, the inner radius would drop below
            // 0.1 or go negative. The border width is then reduced so the drawn circle keeps a
            // usable size.
            if (circleRadius < MIN_INTERNAL_RADIUS)
            {
                width = Math.Abs(radius - width / 2);
                circleRadius = radius - width / 2;
            }

            CircleConfiguration configuration = new CircleConfiguration(point, circleRadius);
            configuration.IsFill = true;

            // Round to 10 decimal positions to prevent SVG float pointing errors
            width = Math.Round(width, BORDER_WIDTH_DECIMAL_PRESITION);
            configuration.StrokeWidth = width;

            if (fillType.Equals("Solid"))
            {
                configuration.FillColor = Color;
            }
            else if (fillType.Equals("Shaded"))
            {
                configuration.IsFill = false;
                configuration.IsShaded = Shaded;
                configuration.StrokeWidth = LineWidth;
                configuration.ConfigurationGradient = RadialGradient.GetOvalGradient(Element.Id, translator.graphics.Color.FadeRGB(Color, fadePercent));
            }
            else
            {
                // A fade value of 1000 together with the "None" fill type leaves the circle
                // hollow. Every other case gets a faded copy of the colour as its fill.
                if (fillType.Equals("None") && fadePercent == 1000)
                {
                    configuration.IsFill = false;
                }
                else
                {
                    configuration.FillColor = translator.graphics.Color.FadeRGB(Color, fadePercent);
                }
            }

            if (lineType != null)
            {
                if (lineType.Equals("Bold"))
                {
                    configuration.StrokeWidth = BoldWidth;
                }
                else if (lineType.Equals("Dashed"))
                {
                    configuration.IsDashed = true;
                    configuration.DashLength = hashSpacing;
                }
                else if (lineType.Equals("Dashed Bold"))
                {
                    configuration.StrokeWidth = BoldWidth;
                    configuration.IsDashed = true;
                    configuration.DashLength = hashSpacing;
                }
            }

            configuration.Color = color;
            return configuration;
        }
        #endregion

        #region Auxiliary methods for the frame getter
        /// <summary>
        /// Calculates the box that contains all the ornaments placed along the points
        /// </summary>
        /// <param name="points">The points vector the ornaments are placed on</param>
        /// <param name="distance">The distance of the ornaments</param>
        /// <returns>The containing box as a line from its minimum to its maximum corner</returns>
        private Line FrameOrnaments(List<Point> points, double distance)
        {
            Line frame = null;
            List<EquiDistancePoint> equiDistancePoints = EquiDistancePoints(points, distance);

            if (equiDistancePoints.Count > 0)
            {
                foreach (EquiDistancePoint epd in equiDistancePoints)
                {
                    List<Point> c = CalcOrnamentCenters(epd, distance);
                    Point point1 = c[0];
                    Point point2 = c[1];

                    // Boxes are compared by point value, so a later ornament equal to the first
                    // one starts the box over instead of extending it.
                    if (epd.Point.Equals(equiDistancePoints[0].Point))
                    {
                        frame = FrameOrnamentCircle(point1, point2);
                    }
                    else
                    {
                        frame = MaxLine(frame, FrameOrnamentCircle(point1, point2));
                    }
                }
            }

            return frame;
        }

        /// <summary>
        /// Calculates the box that contains both circles of an ornament
        /// </summary>
        /// <param name="point1">The first circle center</param>
        /// <param name="point2">The second circle center</param>
        /// <returns>The containing box as a line from its minimum to its maximum corner</returns>
        private Line FrameOrnamentCircle(Point point1, Point point2)
        {
            double distance = GeometricOperations.Distance(point1, point2);
            double radius = distance / 4; // Ornament radius

            // Circle 1 containing box
            Line radius1 = new Line(new Point(point1.X - radius, point1.Y - radius), new Point(point1.X + radius, point1.Y + radius));
            // Circle 2 containing box
            Line radius2 = new Line(new Point(point2.X - radius, point2.Y - radius), new Point(point2.X + radius, point2.Y + radius));

            return MaxLine(radius1, radius2);
        }

        /// <summary>
        /// Joins two boxes into the box that contains both
        /// </summary>
        /// <param name="radius1">The first box</param>
        /// <param name="radius2">The second box</param>
        /// <returns>The joined box, or the other box when one of them is null</returns>
        private Line MaxLine(Line radius1, Line radius2)
        {
            if (radius1 == null)
            {
                return radius2;
            }
            else if (radius2 == null)
            {
                return radius1;
            }
            else
            {
                // Boxes are kept as a line from the minimum corner to the maximum corner. The join
                // relies on that order: Begin is the minimum and End is the maximum.
                return new Line(new Point(Math.Min(radius1.Begin.X, radius2.Begin.X), Math.Min(radius1.Begin.Y, radius2.Begin.Y)),
                    new Point(Math.Max(radius1.End.X, radius2.End.X), Math.Max(radius1.End.Y, radius2.End.Y)));
            }
        }

        private Point OffsetPoints(Point point1, Point point2, double offset)
        {
            double distance = GeometricOperations.Distance(point1, point2);
            double normY = 0;
            double normX = 0;
            if (distance != 0)
            {
                normY = (point2.Y - point1.Y) / distance; // Normalized by distance
                normX = (point2.X - point1.X) / distance; // Normalized by distance
            }

            // Gives a vector of length offset, perpendicular to point1->point2, turned a quarter
            // turn counter-clockwise. When the two points coincide the result is (0, 0).
            Point result = new Point(-offset * normY, offset * normX);
            return result;
        }

        private List<EquiDistancePoint> EquiDistancePoints(List<Point> pointsVector, double wholeDistance)
        {
            List<EquiDistancePoint> points = new List<EquiDistancePoint>();

            if (pointsVector.Count != 0)
            {
                int i;
                int n = pointsVector.Count;
                double length = 0;

                for (i = 1; i < n; i++)
                {
                    length += GeometricOperations.Distance(pointsVector[i - 1], pointsVector[i]);
                }

                int num = 0; // Number of equidistant points
                if (wholeDistance != 0)
                {
                    // The spacing is made to divide the length exactly. Example: a length of 105
                    // with a requested spacing of 20 gives num = 5 and a real spacing of 21. A
                    // length shorter than the spacing gives num = 0 and keeps the requested
                    // spacing.
                    num = (int)(length / wholeDistance);
                }

                if (num != 0)
                {
                    wholeDistance = length / num;
                }

                // The outline counts as closed when its first and last points lie within 0.05 on
                // both axes. A closed outline starts with a full spacing step so no ornament lands
                // on the seam. An open outline puts its first ornament right at the start point.
                bool closedCircle = !(Math.Abs(pointsVector[0].X - pointsVector[n - 1].X) >= CLOSED_DISTANCE || Math.Abs(pointsVector[0].Y - pointsVector[n - 1].Y) >= CLOSED_DISTANCE);
                Point point = pointsVector[0]; // Previuos reference point
                double distance = closedCircle ? wholeDistance : 0;

                i = 1;
                while (i < n)
                {
                    Point a = new Point(point);
                    Point b = new Point(pointsVector[i]);
                    double d = GeometricOperations.Distance(a, b);

                    // On the last segment an ornament is still placed when more than half a
                    // spacing remains. This keeps the end of an open outline from being left bare
                    // because of rounding.
                    if (d > distance || (d > distance / 2 && i == n - 1))
                    {
                        Point po = new Point();
                        po.X = a.X + (distance / d) * (b.X - a.X);
                        po.Y = a.Y + (distance / d) * (b.Y - a.Y);
                        // The direction is the slope dy/dx of the segment. A vertical segment
                        // divides by zero and gives infinity or NaN. CalcOrnamentCenters receives
                        // that value unchanged.
                        EquiDistancePoint epd = new EquiDistancePoint(po, (b.Y - a.Y) / (b.X - a.X));

                        points.Add(epd);

                        point = po;
                        distance = wholeDistance;
                    }
                    else
                    {
                        // When the segment is too short, its length counts toward the next step
                        // and the walk moves on to the next input point. The index only moves
                        // forward here, so a placed point is measured again from itself on the
                        // same segment.
                        distance -= d;
                        point = pointsVector[i];
                        i++;
                    }
                }
            }

            return points;
        }

        private List<Point> CalcOrnamentCenters(EquiDistancePoint equiDistancePoint, double distance)
        {
            List<Point> ornamentCenters = new List<Point>();

            Point ornamentPoint = equiDistancePoint.Point;
            double pointDir = equiDistancePoint.Direction;
            Point newCenter1 = new Point();
            Point newCenter2 = new Point();

            // Calculated from Line equations 
            double pointX2 = 0;
            double c = 0;
            // Slopes with magnitude at most 0.001 count as horizontal. In that case c stays 0 and
            // the centers are placed straight above and below the point. For other slopes the
            // perpendicular slope m is used, with dx = sqrt(distance^2 / (m^2 + 1)), so the center
            // lies exactly 'distance' away along the normal.
            if (Math.Abs(pointDir) > ORNAMENT_CENTER_DIRECTION_FACTOR)
            {
                if (pointDir != 0)
                {
                    pointDir = -1 / pointDir; // Perpendicular direction
                }

                if (pointDir * pointDir + 1 != 0)
                {
                    c = distance * distance / (pointDir * pointDir + 1);
                }
            }

            double pointY2 = 0;
            if (c == 0)
            {
                pointX2 = ornamentPoint.X;
                pointY2 = ornamentPoint.Y + distance;
            }
            else
            {
                pointX2 = ornamentPoint.X + Math.Sqrt(c);
                pointY2 = ornamentPoint.Y + pointDir * (pointX2 - ornamentPoint.X);
            }

            newCenter1.X = pointX2;
            newCenter1.Y = pointY2;
            // The second center mirrors the first through the outline point. The two circles are
            // therefore 2 * distance apart and the outline runs between them.
            newCenter2.X = ornamentPoint.X - (pointX2 - ornamentPoint.X);
            newCenter2.Y = ornamentPoint.Y - (pointY2 - ornamentPoint.Y);

            ornamentCenters.Add(newCenter1);
            ornamentCenters.Add(newCenter2);

            return ornamentCenters;
        }

        #endregion

        #region Utility classes
        /// <summary>
        /// Represents a point that is a part of a equidistant set of points, by including its
        /// point and its direction
        /// </summary>
        private class EquiDistancePoint
        {
            Point point;
            double direction;

            /// <summary>
            /// Point accesor
            /// </summary>
            public Point Point
            {
                get { return point; }
                set { point = value; }
            }

            /// <summary>
            /// Direction accesor
            /// </summary>
            public double Direction
            {
                get { return direction; }
                set { direction = value; }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="point">Point coordinates</param>
            /// <param name="direction">Direction coordinates</param>
            public EquiDistancePoint(Point point, double direction)
            {
                this.point = point;
                this.direction = direction;
            }
        }
        #endregion
    }
}
