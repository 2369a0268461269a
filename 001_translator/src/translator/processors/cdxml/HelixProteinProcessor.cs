/*
 * Reads cylinder and pipe sizes from the element's attributes, clamps them, and passes them as
 * five numeric parameters to three drawing scripts that the base processor evaluates into point
 * strokes. ProcessAlgorithm repeats, shifts and flips those strokes along the axis from position
 * to majorAxis, then maps them all through one rotation matrix. The number of repeats comes from
 * that axis length and the cylinder size. Style settings come from the Curve children, and
 * ValidateCurveParameters pads them to two per pipe. CreateSplines then assigns them to the
 * resulting splines by index. Process fixes the order: parameters, scripts, geometry (which sets
 * pipesNumber), then curve validation and splines, and the last two both read pipesNumber.
 */
using System;
using System.Collections.Generic;
using System.Text;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Builds the curves of a helix protein biological shape.
    /// </summary>
    public class HelixProteinProcessor<E> : BioShapeProcessor<E>
        where E : translator.Environment
    {
        /// <summary>
        /// Zero shift used as the unchanged axis in the Offset calls of ProcessAlgorithm.
        /// </summary>
        private const int DISTANCE_DEFAULT_VALUE = 0;
        private const int CDPPARAM_DEFAULT_VALUE = 0;
        private const int TRANSFORMATION__MATRIX_X_SCALE_DEFAULT_VALUE = 1;
        /// <summary>
        /// The rotation matrix starts with a scale of 1 in X and -1 in Y, mirroring strokes
        /// vertically.
        /// </summary>
        private const int TRANSFORMATION__MATRIX_Y_SCALE_DEFAULT_VALUE = -1;
        /// <summary>
        /// Pipe count for which the top stroke at loop index 3 is taken from the script run with
        /// the real extra offset, as done in ProcessAlgorithm.
        /// </summary>
        public const int BIO_SHAPE_HELIX_PROTEIN_7_HELIX_BOUNDLE = 7;
        /// <summary>
        /// Lower bound applied to pipeDiameter in Validate.
        /// </summary>
        private const double MIN_PIPE_DIAMETER = 0;
        private const double DEFAULT_VALUE_MIN_CYLINDER_HEIGHT = 0;
        private const double DEFAULT_VALUE_MIN_CYLINDER_DISTANCE = 0;
        private const double DEFAULT_VALUE_MIN_CYLINDER_WIDTH = 0;

        /// <summary>
        /// Read from CylinderWidth and clamped to at least 0; together with cylinderDistance it
        /// gives the repeat step helixLength.
        /// </summary>
        private double cylinderDiameter;
        /// <summary>
        /// Half of the CylinderHeight attribute, clamped to at least 0; used as the vertical shift
        /// that places the top and bottom rows.
        /// </summary>
        private double cylinderHeight;
        private double cylinderDistance;
        /// <summary>
        /// Clamped by Validate to the range 0 to 0.3 times the environment bond length.
        /// </summary>
        private double pipeDiameter;
        /// <summary>
        /// Kept as parsed, negative values included; passed to the scripts as the fifth parameter
        /// and also used to shift particular strokes.
        /// </summary>
        private double pipeExtraOffset;

        /// <summary>
        /// Three drawing scripts built by CreateProgram and evaluated one after another in
        /// ProcessAlgorithm.
        /// </summary>
        private StringBuilder firstProgram, secondProgram, thirdProgram;

        /// <summary>
        /// One style entry per Curve child, padded to 2 * pipesNumber entries by
        /// ValidateCurveParameters; CreateSplines reads them by index.
        /// </summary>
        private List<CurveParameters> helixCurveParameters;
        /// <summary>
        /// Number of repeated helix segments, at least 1. It is set in ProcessAlgorithm and read
        /// later by ValidateCurveParameters and CreateSplines, so those must run after it.
        /// </summary>
        private int pipesNumber;

        #region Constructor
        /// <summary>
        /// Creates a new <code>HelixProteinProcessor</code> object.
        /// </summary>
        public HelixProteinProcessor()
        {
        }
        #endregion

        #region steps
        /// <inheritdoc />
        protected override void Configure()
        {
            base.Configure();
            // Double.Parse throws FormatException on text that is not a number, so Configure fails
            // unless each of these attributes holds a number.
            cylinderDiameter = Double.Parse(Element.GetAttribute("CylinderWidth"));

            if (cylinderDiameter < 0)
            {
                cylinderDiameter = 0;
            }

            // The value is halved before the check; halving keeps the sign, so this clamps a
            // negative height to 0. Example: CylinderHeight 40 gives cylinderHeight 20.
            if (Double.Parse(Element.GetAttribute("CylinderHeight")) / 2 < 0)
            {
                cylinderHeight = 0;
            }
            else
            {
                cylinderHeight = Double.Parse(Element.GetAttribute("CylinderHeight")) / 2;
            }

            cylinderDistance = Double.Parse(Element.GetAttribute("CylinderDistance"));

            if (cylinderDistance < 0)
            {
                cylinderDistance = 0;
            }

            // PipeWidth is clamped later in Validate, while HelixProteinExtra is used as given.
            pipeDiameter = Double.Parse(Element.GetAttribute("PipeWidth"));
            pipeExtraOffset = Double.Parse(Element.GetAttribute("HelixProteinExtra"));
        }

        /// <inheritdoc />
        protected override void Validate()
        {
            // The upper limit scales with the document bond length: BondLength 30 allows a pipe at
            // most 9 wide. The cast through object throws InvalidCastException if Environment is
            // not a CDXMLEnvironment.
            double maxPipeDiameter = 0.3 * ((translator.cdxml.CDXMLEnvironment)(object)Environment).BondLength;

            // Example with that limit: PipeWidth -2 becomes 0 and PipeWidth 12 becomes 9.
            if (pipeDiameter < MIN_PIPE_DIAMETER)
            {
                pipeDiameter = MIN_PIPE_DIAMETER;
            }
            else if (pipeDiameter > maxPipeDiameter)
            {
                pipeDiameter = maxPipeDiameter;
            }
        }

        /// <inheritdoc />
        protected override void Process()
        {
            // Fills programParameters and helixCurveParameters first, because the scripts read the
            // five parameters by position.
            ProcessParameters();

            programScript = new StringBuilder();
            // The override fills the three separate script builders rather than programScript; the
            // ProcessAlgorithm overload that takes a script loads each one into programScript in
            // turn.
            CreateProgram();

            programWords = new List<string>();
            CreateProgramWords();

            List<CDPControl> programControlParameters = new List<CDPControl>();
            // Sets pipesNumber as a side effect, and the curve validation and spline styling below
            // depend on it.
            List<List<Point>> shapes = ProcessAlgorithm(programParameters, programControlParameters);

            // Reset to a new Matrix2D; the stroke points have already been mapped through
            // rotationMatrix inside ProcessAlgorithm.
            transformationMatrix = new Matrix2D();

            // Runs only once pipesNumber is known, so the padding reaches two parameter sets per
            // pipe.
            ValidateCurveParameters();

            SetAttributesForDrawingElement();

            SetAttributesFromCurveType();

            // Which parameter set each spline receives depends on the stroke order that
            // ProcessAlgorithm returned.
            List<IShapeBuilderConfiguration> splines = CreateSplines(shapes);

            // Wraps all splines into one composite shape that carries the processor's z-order.
            CompositeShapeConfiguration configuration = new CompositeShapeConfiguration(bioShapeType, splines)
            {
                ZOrder = this.zOrder,
            };

            ResultingConfiguration = configuration;
        }
        #endregion

        #region validation

        /**
      	 * Validate that BioShape has proper parameters (Curve) to be processed
      	 */
        public void ValidateCurveParameters()
        {
            /**
          * Validate if values (parameters) are not user defined in CDXML
          * Parts without a curve of their own get default (predefined) values
          */

            if (helixCurveParameters.Count < pipesNumber * 2)
            {
                // Shape-level style is read once and copied into every padding entry. fadePercent
                // stays -1 when the attribute is absent, which leaves padded curves unfaded.
                String fillType = "", lineType = "";
                int fadePercent = -1;
                if (Element.HasAttribute("FadePercent"))
                {
                    // Integer division by the base scale factor, so any remainder is dropped.
                    fadePercent = Int32.Parse(Element.GetAttribute("FadePercent")) / FADE_PERCENT_SCALE_FACTOR;
                }

                if (Element.HasAttribute("FillType"))
                {
                    fillType = Element.GetAttribute("FillType");
                }

                if (Element.HasAttribute("LineType"))
                {
                    lineType = Element.GetAttribute("LineType");
                }

                //x--For each segment--x (pipesNumber * 2 cyilinders) set same values 
                for (int temp = helixCurveParameters.Count; temp < pipesNumber * 2; temp++)
                {
                    // Padding starts at the current count, so explicit Curve entries keep their
                    // own style and only the missing indices up to 2 * pipesNumber are filled.
                    // Example: 3 Curve children and 5 pipes add 7 entries.
                    CurveParameters parameters = new CurveParameters();
                    // Padding uses the shape's Color, whereas Curve children without a Color
                    // element fall back to foregroundColor in ProcessParameters.
                    parameters.Color = Color;
                    helixCurveParameters.Add(parameters);

                    // Any other LineType leaves both flags at their CurveParameters defaults.
                    if (lineType.Equals("Bold"))
                        parameters.Bold = true;
                    else if (lineType.Equals("Dashed"))
                        parameters.Dash = true;
                    else if (lineType.Equals("Dashed Bold"))
                    {
                        parameters.Bold = true;
                        parameters.Dash = true;
                    }

                    if (fillType.Equals("None"))
                    {
                        parameters.Filled = false;
                    }
                    else if (fillType.Equals("Solid"))
                    {
                        parameters.Filled = true;
                    }
                    else if (fillType.Equals("Shaded"))
                    {
                        // Shaded entries are not filled; CreateSplines paints them with an oval
                        // radial gradient instead.
                        parameters.Filled = false;
                        parameters.Shaded = true;
                    }

                    //individual curve fade (individual stroke fade)
                    if (fadePercent > 0)
                    {
                        // Only a positive value marks the curve faded; the -1 default and 0 both
                        // leave it unfaded, though the value is still stored below.
                        parameters.Faded = true;
                    }
                    else
                    {
                        parameters.Faded = false;
                    }
                    parameters.FadePercent = fadePercent;

                }

            }

        }
        #endregion

        /// <summary>
        /// Appends the five script parameters in a fixed order: diameter, half height, distance,
        /// pipe diameter, extra offset. It then turns each Curve child, in document order, into a
        /// CurveParameters entry.
        /// </summary>
        private void ProcessParameters()
        {
            // Position matters: ProcessAlgorithm overwrites index 4, which holds the extra offset
            // added here when the list starts out empty.
            programParameters.Add(new CDPParam(this.cylinderDiameter));
            programParameters.Add(new CDPParam(this.cylinderHeight));
            programParameters.Add(new CDPParam(this.cylinderDistance));
            programParameters.Add(new CDPParam(this.pipeDiameter));
            programParameters.Add(new CDPParam(this.pipeExtraOffset));

            // ProcessAlgorithm does its own mirroring through Flip and the Y-scaled rotation
            // matrix.
            this.flipY = false;
            helixCurveParameters = new List<CurveParameters>();
            if (Element.GetElements("Curve").Count > 0)
            {
                foreach (translator.ParsedElement curveElement in Element.GetElements("Curve"))
                {
                    CurveParameters curveParameters = new CurveParameters();

                    if (curveElement.GetElements("Color").Count > 0)
                    {
                        // Only the first Color child is used.
                        curveParameters.Color = CDXMLProcessor<E>.ConvertColor(curveElement.GetElements("Color")[0]);
                    }
                    else
                    {
                        curveParameters.Color = foregroundColor;
                    }

                    // The entry is added before its flags are set and is then changed in place.
                    helixCurveParameters.Add(curveParameters);

                    if (curveElement.HasAttribute("LineType"))
                    {
                        String lineType = curveElement.GetAttribute("LineType");
                        if (lineType.Equals("Bold"))
                            curveParameters.Bold = true;
                        else if (lineType.Equals("Dashed"))
                            curveParameters.Dash = true;
                        else if (lineType.Equals("Dashed Bold"))
                        {
                            curveParameters.Bold = true;
                            curveParameters.Dash = true;
                        }
                    }

                    if (curveElement.HasAttribute("FillType"))
                    {
                        if (curveElement.GetAttribute("FillType").Equals("None"))
                        {
                            curveParameters.Filled = false;
                        }
                        else if (curveElement.GetAttribute("FillType").Equals("Solid"))
                        {
                            curveParameters.Filled = true;
                        }
                        else if (curveElement.GetAttribute("FillType").Equals("Shaded"))
                        {
                            curveParameters.Filled = false;
                            curveParameters.Shaded = true;
                        }
                    }
                    else
                    {
                        // Without its own FillType, a Curve follows the shape-level fillType only
                        // when that is None. It becomes faded if it has a FadePercent, otherwise
                        // unfilled. Other shape fill types leave the CurveParameters defaults.
                        if (this.fillType.Equals("None")) // If FillType is None in BioShape (BiologicalShape) 
                        {
                            if (curveElement.HasAttribute("FadePercent"))
                            {
                                curveParameters.Faded = true;
                            }
                            else
                            {
                                curveParameters.Filled = false;
                            }
                        }
                    }

                    // FadePercent of the Curve has precedence
                    if (curveElement.HasAttribute("FadePercent"))
                    {
                        curveParameters.Faded = true;
                        // Overrides any faded flag set above and scales the percentage with
                        // integer division.
                        curveParameters.FadePercent = Int32.Parse(curveElement.GetAttribute("FadePercent")) / FADE_PERCENT_SCALE_FACTOR;
                    }
                }
            }
        }

        /// <summary>
        /// Builds three space-separated scripts in postfix form, where operands come before the
        /// word that uses them. The first script yields the strokes repeated for each segment. The
        /// second yields one stroke placed near the end of the run and again, mirrored, at the
        /// bottom. The third, which also declares control points, yields the stroke repeated along
        /// the top and bottom rows. The scripts are only split into words and evaluated later, in
        /// ProcessAlgorithm.
        /// </summary>
        protected override void CreateProgram()
        {
            firstProgram = new StringBuilder();
            firstProgram.Append("250 D 400 L ");
            firstProgram.Append("0 0 moveto ");
            firstProgram.Append("0 L line ");
            firstProgram.Append("0 D 4 div D D 4 div D 0 curve ");
            firstProgram.Append("0 L neg line ");
            firstProgram.Append("finishy ");
            firstProgram.Append("0 L neg moveto ");
            firstProgram.Append("0 D 4 div D D 4 div D 0 curve ");
            firstProgram.Append("0 D 4 div neg  D neg D 4 div neg D neg 0 curve ");

            secondProgram = new StringBuilder();
            secondProgram.Append("250 D 400 L 150 W 50 d 0 E ");
            secondProgram.Append("0 0 moveto ");
            secondProgram.Append("D W add d add 2 div D W add d add 2 div gxcurveto ");
            secondProgram.Append("E 2 mul vline ");
            secondProgram.Append("0 d d neg d d neg 0 curve ");
            secondProgram.Append("E 2 mul neg vline ");
            secondProgram.Append("D W add d sub 2 div neg D W add d sub 2 div neg gycurve ");
            secondProgram.Append("d 10 mul neg hline d neg vline ");
            secondProgram.Append("0 0 lineto ");

            thirdProgram = new StringBuilder();
            thirdProgram.Append("250 D 400 L 150 W 50 d 0 E ");
            thirdProgram.Append("1 D L 0 control 2 0 L neg 0 control 3 D W add L 0 control 4 D 2 div L 0 control ");
            thirdProgram.Append("0 E neg moveto ");
            thirdProgram.Append("D W add d add 2 div D W add d add 2 div gxcurveto ");
            thirdProgram.Append("0 d d neg d d neg 0 curve ");
            thirdProgram.Append("D W add d sub 2 div neg D W add d sub 2 div neg E sub gycurve ");
            thirdProgram.Append("finishx ");
        }

        /// <summary>
        /// Evaluates the three scripts, lays their strokes out along the shape axis, and returns
        /// them in the order CreateSplines relies on. That order is ceil(pipesNumber / 2) top
        /// strokes, then pipesNumber copies of the first script's strokes, then ceil(pipesNumber /
        /// 2) bottom strokes. Example with 5 pipes: top strokes at loop indices 1 and 3 plus the
        /// closing stroke, then 5 repeated groups, then the bottom closing stroke and copies at
        /// indices 2 and 4.
        /// </summary>
        protected override List<List<Point>> ProcessAlgorithm(List<CDPParam> programParameters, List<CDPControl> programControlParameters)
        {
            List<List<Point>> allStrokes = new List<List<Point>>();
            bool shouldFlipX = false;
            bool shouldFlipY = false;

            // Process all individual parts of the Helix Protein
            List<List<Point>> shapes1 = ProcessAlgorithm(programParameters, this.firstProgram);

            List<Point> shapes2 = ProcessAlgorithm(programParameters, this.secondProgram)[0];

            List<Point> shapes3 = ProcessAlgorithm(programParameters, this.thirdProgram)[0];

            // The previous helper call left the third script's words loaded, so this base call
            // runs that script again with the extra offset forced to 0. The result is the plain
            // version of the row stroke. The parameter is restored right after, so later
            // evaluations see the configured value.
            programParameters[4] = new CDPParam(0);
            List<Point> shapes4 = base.ProcessAlgorithm(programParameters, new List<CDPControl>())[0];

            programParameters[4] = new CDPParam(this.pipeExtraOffset);

            // The axis length is twice the distance from position to majorAxis; dividing it by one
            // cylinder plus gap gives the pipe count, truncated. Example: distance 40, diameter
            // 10, gap 6 gives 80 / 16 = 5 pipes.
            double bondLength = translator.utils.GeometricOperations.Distance(majorAxis, position) * 2;
            double helixLength = cylinderDiameter + cylinderDistance;

            // A zero step skips the division and leaves the previous count; the Max below then
            // keeps it at least 1.
            if (helixLength != 0)
                pipesNumber = (int)(bondLength / helixLength);

            pipesNumber = Math.Max(pipesNumber, 1);

            // Prepare rotation for entire biological shape
            Matrix2D rotationMatrix = new Matrix2D();
            // All strokes share this matrix. It mirrors in Y, turns to the angle of the
            // position-to-majorAxis direction, and moves by position - majorAxis + minorAxis.
            rotationMatrix.ScaleXY(TRANSFORMATION__MATRIX_X_SCALE_DEFAULT_VALUE, TRANSFORMATION__MATRIX_Y_SCALE_DEFAULT_VALUE);
            rotationMatrix.Rotate(Math.Atan2(majorAxis.Y - position.Y, majorAxis.X - position.X));
            rotationMatrix.Translate(position.Substract(majorAxis).Add(minorAxis));

            shouldFlipY = true;

            // First scroll (high one)
            shapes4 = Offset(shapes4, -cylinderDistance / 2, DISTANCE_DEFAULT_VALUE);
            shapes4 = Flip(shapes4, shouldFlipX, shouldFlipY);
            // Shifting by the half height places the stroke on the top row.
            shapes4 = Offset(shapes4, DISTANCE_DEFAULT_VALUE, this.cylinderHeight);

            shapes3 = Offset(shapes3, -cylinderDistance / 2, DISTANCE_DEFAULT_VALUE);
            shapes3 = Flip(shapes3, shouldFlipX, shouldFlipY);
            // 3 * helixLength puts this variant exactly where the loop below moves shapes4 at
            // index 3, raised further by pipeExtraOffset.
            shapes3 = Offset(shapes3, 3 * helixLength, this.cylinderHeight + this.pipeExtraOffset);

            // Arithmetic progression (in helix number) for every helix-parts
            for (int temp = 0; temp < pipesNumber + 1; temp++)
            {
                // Only odd indices below pipesNumber add a stroke, so the loop emits
                // floor(pipesNumber / 2) top strokes. That is indices 1 and 3 for 4 or 5 pipes,
                // and none for 1 pipe.
                if (AlgebraicOperations.IsOdd(temp))
                {
                    if (temp != pipesNumber)
                    {
                        // With exactly 7 pipes, the stroke at index 3 is replaced by the variant
                        // built with the real extra offset.
                        if (pipesNumber == BIO_SHAPE_HELIX_PROTEIN_7_HELIX_BOUNDLE && temp == 3)
                            allStrokes.Add(TransformPoint(shapes3, rotationMatrix));
                        else
                            allStrokes.Add(TransformPoint(shapes4, rotationMatrix));
                    }
                }
                // The shift runs on every index, odd or even, so each index has its own slot one
                // helixLength further along.
                shapes4 = Offset(shapes4, helixLength, DISTANCE_DEFAULT_VALUE);
            }
            // Move back to the start
            shapes4 = Offset(shapes4, -(pipesNumber + 1) * helixLength, DISTANCE_DEFAULT_VALUE);

            // Undoes the height shift and applies the Y flip again before shapes4 is reused for
            // the bottom row.
            shapes4 = Offset(shapes4, DISTANCE_DEFAULT_VALUE, -this.cylinderHeight);
            shapes4 = Flip(shapes4, shouldFlipX, shouldFlipY);

            // Second part of building bottom lines
            shapes2 = Flip(shapes2, shouldFlipX, shouldFlipY);
            // Places the stroke at the last segment: (pipesNumber - 1) helix steps along, less
            // half a gap, at the top height.
            shapes2 = Offset(shapes2,
                            (pipesNumber - 1) * helixLength - cylinderDistance / 2,
                            this.cylinderHeight);

            // It is added only for an odd count, which brings the top strokes to ceil(pipesNumber
            // / 2), matching countTop in CreateSplines.
            if (AlgebraicOperations.IsOdd(pipesNumber))
            {
                allStrokes.Add(TransformPoint(shapes2, rotationMatrix));
            }

            // Every segment gets a copy of every first-script stroke, offset by its index times
            // helixLength, giving pipesNumber * shapes1.Count middle strokes.
            for (int temp = 0; temp < pipesNumber; temp++)
            {
                if (shapes1.Count > 0)
                {
                    foreach (List<Point> shapes3d in shapes1)
                    {
                        List<Point> offsetedShapes1 = Offset(shapes3d, temp * helixLength, DISTANCE_DEFAULT_VALUE);
                        allStrokes.Add(TransformPoint(offsetedShapes1, rotationMatrix));
                    }
                }
            }

            // Moves the bottom row below the axis by the half height, half a helix step and one
            // pipe diameter.
            shapes4 = Offset(shapes4, DISTANCE_DEFAULT_VALUE, -this.cylinderHeight -
                                                            (this.cylinderDiameter + this.cylinderDistance) / 2 -
                                                            this.pipeDiameter);
            shouldFlipX = true;

            // The stroke is now flipped in both X and Y, then moved so that the first point from
            // CalculateExtremeCoordinates sits at the origin before its final placement.
            shapes2 = Flip(shapes2, shouldFlipX, shouldFlipY);
            List<Point> coordinates = CalculateExtremeCoordinates(shapes2);
            Point xyCoordinates = coordinates[0];
            shapes2 = Offset(shapes2, -xyCoordinates.X, -xyCoordinates.Y);
            // Example: cylinderDiameter 10 and pipeDiameter 4 shift it 3 along X. Its Y shift
            // takes away twice pipeExtraOffset on top of the amounts used for the shapes4 bottom
            // row.
            shapes2 = Offset(shapes2,
                            (cylinderDiameter - pipeDiameter) / 2,
                            -this.cylinderHeight - 2 * this.pipeExtraOffset -
                            (this.cylinderDiameter + this.cylinderDistance) / 2 -
                            this.pipeDiameter);
            // Always added, as the first bottom stroke.
            allStrokes.Add(TransformPoint(shapes2, rotationMatrix));

            // Arithmetic progression (in helix number) to add every second helix-part
            for (int temp = 0; temp < pipesNumber; temp++)
            {
                // Even indices above 0 add a stroke, floor((pipesNumber - 1) / 2) in all: index 2
                // for 4 pipes, indices 2 and 4 for 5 pipes. With the stroke added above, the
                // bottom also totals ceil(pipesNumber / 2).
                if (!AlgebraicOperations.IsOdd(temp))
                {
                    if (temp > 0)
                    {
                        allStrokes.Add(TransformPoint(shapes4, rotationMatrix));
                    }
                }
                shapes4 = Offset(shapes4, helixLength, DISTANCE_DEFAULT_VALUE);
            }
            return allStrokes;
        }

        /// <summary>
        /// Loads the given script into programScript, splits it into words and evaluates it through
        /// the base algorithm with the shared parameters. programScript and programWords still hold
        /// this script afterwards, and the next base call in the override relies on that.
        /// </summary>
        protected List<List<Point>> ProcessAlgorithm(List<CDPParam> programParameters, StringBuilder program)
        {
            List<CDPControl> programControlParameters = new List<CDPControl>();
            programScript = program;
            CreateProgramWords();

            List<List<Point>> shapes = base.ProcessAlgorithm(programParameters, programControlParameters);

            return shapes;
        }

        /// <summary>
        /// Styles the splines in the stroke order ProcessAlgorithm returns. The first countTop
        /// single splines take parameter sets from index 0, the middle splines are styled in pairs
        /// from index firstCurve, and the last countTop singles from index trailingCurveStart.
        /// Example with 5 pipes, 10 sets and 2 strokes per segment: 16 splines. Indices 0-2 use
        /// sets 0-2, pairs 3-12 use sets 5-9, and 13-15 use sets 2-4.
        /// </summary>
        protected override List<IShapeBuilderConfiguration> CreateSplines(List<List<Point>> shapes)
        {
            List<IShapeBuilderConfiguration> splines = base.CreateSplines(shapes);

            translator.cdxml.CDXMLEnvironment environment = (translator.cdxml.CDXMLEnvironment)(object)Environment;

            // Adding 0.5 before truncating rounds half the count up for whole numbers: 10 sets
            // give 5, 11 give 6.
            int firstCurve = (int)(Convert.ToDouble(helixCurveParameters.Count) / Convert.ToDouble(2) + 0.5);
            // Integer division: with 10 sets, firstCurve 5 gives 2.
            int trailingCurveStart = firstCurve / 2;

            // countTop is pipesNumber / 2 rounded up, the number of single splines at each end of
            // the list.
            for (int i = 0, j = 0, k = 0, m = 0, countTop = (int)(Convert.ToDouble(pipesNumber) / Convert.ToDouble(2) + 0.5), splinesLength = splines.Count; i < splinesLength; i++)
            {
                // In the middle range, two consecutive splines share one parameter set and i
                // advances an extra step. The pairs line up with the middle block only when its
                // size, pipesNumber times the first script's stroke count, is even.
                if (i >= countTop && i < splinesLength - countTop)
                {
                    // The gradient id is the element id plus the index of the pair's first spline,
                    // and both splines of the pair share it.
                    String id = Element.Id + i;
                    CurveParameters tempParameters = helixCurveParameters[firstCurve + m++];
                    SplineConfiguration tempSpline1 = (SplineConfiguration)splines[i];
                    SplineConfiguration tempSpline2 = (SplineConfiguration)splines[i + 1];
                    i++;

                    // Uses the curve's own fade percentage when positive, otherwise the
                    // shape-level value.
                    int fadePercent = GetFadePercent(tempParameters);

                    tempSpline1.Color = tempParameters.Color;
                    tempSpline1.FillColor = tempParameters.Color;
                    tempSpline1.IsFill = tempParameters.Filled;
                    tempSpline1.IsDashed = tempParameters.Dash;
                    tempSpline1.DashLength = hashSpacing;

                    if (tempParameters.Shaded)
                    {
                        // The shaded first spline keeps IsFill from Filled, which the Shaded fill
                        // type set to false.
                        tempSpline1.IsShaded = true;
                        tempSpline1.StrokeWidth = this.LineWidth;
                        tempSpline1.ConfigurationGradient = RadialGradient.GetOvalGradient(id, tempParameters.Color);
                    }
                    // Fading is applied after shading, so a faded curve is filled with the faded
                    // colour even when shaded.
                    if (tempParameters.Faded)
                    {
                        tempSpline1.IsFill = true;
                        tempSpline1.FillColor = Color.FadeRGB(tempParameters.Color, fadePercent);
                    }

                    tempSpline2.Color = tempParameters.Color;
                    tempSpline2.FillColor = tempParameters.Color;
                    tempSpline2.IsFill = tempParameters.Filled;
                    tempSpline2.IsDashed = tempParameters.Dash;
                    tempSpline2.DashLength = hashSpacing;
                    if (tempParameters.Shaded)
                    {
                        // Unlike the first spline, the second is explicitly unfilled when shaded.
                        tempSpline2.IsFill = false;
                        tempSpline2.IsShaded = true;
                        tempSpline2.StrokeWidth = this.LineWidth;
                        tempSpline2.ConfigurationGradient = RadialGradient.GetOvalGradient(id, tempParameters.Color);
                    }
                    if (tempParameters.Faded)
                    {
                        tempSpline2.IsFill = true;
                        tempSpline2.FillColor = Color.FadeRGB(tempParameters.Color, fadePercent);
                    }
                    // The stroke width is set last, so Bold overrides the line width chosen in the
                    // shaded branch.
                    if (tempParameters.Bold)
                    {
                        tempSpline1.StrokeWidth = this.BoldWidth;
                        tempSpline2.StrokeWidth = this.BoldWidth;
                    }
                    else
                    {
                        tempSpline1.StrokeWidth = this.LineWidth;
                        tempSpline2.StrokeWidth = this.LineWidth;
                    }
                }
                else
                {
                    CurveParameters tempParameters;
                    // Top singles take parameter sets from index 0 upward through j.
                    if (i < countTop)
                    {
                        tempParameters = helixCurveParameters[j++];
                    }
                    else
                    {
                        // k starts at 0 and grows only in this branch, so the bottom single
                        // splines take consecutive parameter sets from trailingCurveStart.
                        tempParameters = helixCurveParameters[trailingCurveStart + k];
                        k++;
                    }
                    // Same id scheme as the pairs, one id per spline index.
                    String id = Element.Id + i;
                    int fadePercent = GetFadePercent(tempParameters);
                    SplineConfiguration tempSpline1 = (SplineConfiguration)splines[i];
                    tempSpline1.Color = tempParameters.Color;
                    tempSpline1.FillColor = tempParameters.Color;
                    tempSpline1.IsFill = tempParameters.Filled;
                    tempSpline1.IsDashed = tempParameters.Dash;
                    // Single splines get the dashed flag but no DashLength here.
                    if (tempParameters.Shaded)
                    {
                        tempSpline1.IsShaded = true;
                        tempSpline1.ConfigurationGradient = RadialGradient.GetOvalGradient(id, tempParameters.Color);
                    }
                    if (tempParameters.Faded)
                    {
                        tempSpline1.FillColor = Color.FadeRGB(tempParameters.Color, fadePercent);
                        tempSpline1.IsFill = true;
                    }
                    if (tempParameters.Bold)
                    {
                        tempSpline1.StrokeWidth = this.BoldWidth;

                    }
                    else
                    {
                        tempSpline1.StrokeWidth = this.LineWidth;
                    }
                    // Round joins are set only on the single splines at both ends, not on the
                    // pairs.
                    tempSpline1.LineJoin = LineJoin.Round;
                }
            }

            return splines;
        }

        /// <summary>
        /// A curve's own FadePercent wins when positive; otherwise the processor's fadePercent
        /// field is used, so 0 or -1 on the curve falls back to it.
        /// </summary>
        private int GetFadePercent(CurveParameters parameters)
        {
            return parameters.FadePercent > 0 ? parameters.FadePercent : fadePercent;
        }
    }
}
