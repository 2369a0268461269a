using System;
using System.Collections.Generic;
using translator.cdxml;
using translator.utils;
using translator.graphics;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{
    /// <summary>
    /// BracketsProcessor constructs the configuration for drawing Brackets. Brackets may
    /// be represented in three different ways: as square, round, or curly shapes.
    /// </summary>
    /// <typeparam name="E">The Environment</typeparam>
    public class BracketsProcessor<E> : CDXMLProcessor<E>
        where E : Environment
    {
        /// <summary>Constant representing a Bracket element.</summary>
        private const string BRACKET = "Bracket";
        /// <summary>Constant representing the default bracket value angle.</summary>
        private const int BRACKET_DEFAULT_VALUE_ANGLE = 0;
        /// <summary>Scale factor for the brace lip.</summary>
        private const double BRACE_LIP_SCALE_FACTOR = 0.44803000000000004;
        /// <summary>Offset factor for the curly bracket.</summary>
        private const int CURLY_BRACKET_OFFSET_FACTOR = 16;
        /// <summary>Angle of the bracket and brace lip.</summary>
        private const double BRACKET_AND_BRACE_LIP_ANGLE = Math.PI / 2;
        /// <summary>Angle of the paranthesis lip.</summary>
        private const double PARANTHESIS_LIP_ANGLE = Math.PI / 3;

        /// <summary>Constant for the upper or below brace number of points.</summary>
        private const int UPPER_BELOW_BRACE_NUMBER_OF_POINTS = 4;
        /// <summary>Constant for the center brace's number of points.</summary>
        private const int CENTER_BRACE_NUMBER_OF_POINTS = 6;
        /// <summary>Constant for the upper or below brace first point.</summary>
        private const int UPPER_BELOW_BRACE_FIRST_POINT = 0;
        /// <summary>Constant for the upper or below brace first control point.</summary>
        private const int UPPER_BELOW_BRACE_FISRT_CONTROL_POINT = 1;
        /// <summary>Constant for the upper or below brace second control point.</summary>
        private const int UPPER_BELOW_BRACE_SECOND_CONTROL_POINT = 2;
        /// <summary>Constant for the upper or below brace last point.</summary>
        private const int UPPER_BELOW_BRACE_LAST_POINT = 3;
        /// <summary>Constant for the center brace's center out point.</summary>
        private const int CENTER_BRACE_CENTER_OUT_POINT = 0;
        /// <summary>Constant for the center brace's center top point.</summary>
        private const int CENTER_BRACE_CENTER_TOP_POINT = 1;
        /// <summary>Constant for the center brace's center center first control point.</summary>
        private const int CENTER_BRACE_CENTER_CONTROL_POINT_1 = 2;
        /// <summary>Constant for the center brace's center center second control point.</summary>
        private const int CENTER_BRACE_CENTER_CONTROL_POINT_2 = 3;
        /// <summary>Constant for the center brace's center center third control point.</summary>
        private const int CENTER_BRACE_CENTER_CONTROL_POINT_3 = 4;
        /// <summary>Constant for the center brace's center bottom point.</summary>
        private const int CENTER_BRACE_CENTER_BOTTOM_POINT = 5;

        /// <summary>Coordinates of corners defining the bounding box of the bracket.</summary>
        private List<Point> boundingBox;

        /// <summary>Type of bracket, might be Square, Round or Curly.</summary>
        private string bracketType;

        /// <summary>Coordinates of beginning of bond, a and b corners.</summary>
        private Point beginPoint;
        /// <summary>Coordinates of end of bond, c and d corners.</summary> 
        private Point endPoint;

        /// <summary>
        /// Create the BracketsProcessor.
        /// </summary>
        public BracketsProcessor()
        {
        }

        /// <summary>
        /// Process the CDXML element using the specified Environment.
        /// </summary>
        protected override void Process()
        {
            // The environment is cast through object because a generic parameter cannot be cast
            // straight to a concrete class; a non-CDXML environment throws InvalidCastException
            // here.
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            ParsedElement element = Element;
            List<SegmentConfiguration> boundConfigurations = new List<SegmentConfiguration>();
            List<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();
            IShapeBuilderConfiguration configuration = null;
            SplineConfiguration spline = null;

            // obtain the bracket type
            bracketType = element.GetAttribute("BracketType");

            // obtain the bounding box
            boundingBox = ParsePoints(BoundingBox, element);
            // The bounding box string must hold at least four numbers, or indexing the second
            // point throws; only the first two points are read, and any further pairs are ignored.
            beginPoint = boundingBox[0];
            endPoint = boundingBox[1];
         
            // Size and angle are taken from begin to end, so swapping the two points in the file
            // mirrors the direction in which every lip is drawn.
            double bracketSize = GeometricOperations.Distance(beginPoint, endPoint);
            double bracketAngle = GeometricOperations.Angle(beginPoint, endPoint);

            // if the type of bracket is not specified, it will remain as such
            if (null != bracketType)
            {
                // check if it is a square bracket

                if (StringUtils.EqualsIgnoreCase(bracketType, "Square"))
                {
                    // process the square bracket
                    boundConfigurations = this.ProcessSquareBracket(bracketSize, bracketAngle);
                }
                else if (StringUtils.EqualsIgnoreCase(bracketType, "Round"))
                {
                    // process the round bracket
                    boundConfigurations = this.ProcessRoundedBracket(bracketSize, bracketAngle);
                }
                else if (StringUtils.EqualsIgnoreCase(bracketType, "Curly"))
                {
                    // process the curly bracket
                    boundConfigurations = this.ProcessCurlyBracket(bracketSize, bracketAngle);
                }

                // with these bounds, we create a Spline configuration
                spline = new SplineConfiguration(boundConfigurations);
                // The color stays null when the element has no Color child and the base Cleanup
                // has run, so the spline then carries a null color.
                spline.Color = this.color;
                spline.StrokeWidth = this.lineWidth;
                // Miter joins keep the square corners sharp where the lips meet the spine.
                spline.LineJoin = LineJoin.Miter;

                // An unknown bracket type still adds a spline, built from an empty segment list.
                configurations.Add(spline);
            }

            // With no BracketType attribute the composite is still produced, but it is empty, so
            // the element takes its z-order without drawing anything.
            configuration = new CompositeShapeConfiguration(BracketsProcessor<E>.BRACKET, configurations);
            ((CompositeShapeConfiguration)configuration).ZOrder = this.zOrder;
            base.ResultingConfiguration = configuration;
        }

        /// <summary>
        /// Compute the offset points upon the beginning and end points of the bracket,
        /// in order to create the square bracket through the angle perpendicular to the bracket angle
        /// </summary>
        /// <param name="bracketSize">total size of the bracket (distance from beginPoint to endPoint)</param>
        /// <param name="bracketAngle">angle of bracket</param>
        /// <returns>configuration containing at its extremes the new configuration for the square bracket</returns>
        private List<SegmentConfiguration> ProcessSquareBracket(double bracketSize, double bracketAngle)
        {
            // The segments are returned in drawing order, lip, spine, lip, so that the spline
            // forms one continuous path.
            List<SegmentConfiguration> bounds = new List<SegmentConfiguration>();

            // this is the offset to be added to the beginning and end points
            double offset = (bracketSize + 8d) / BracketsProcessor<E>.CURLY_BRACKET_OFFSET_FACTOR;
            // this offset needs to count the line thickness to pad it
            offset += lineWidth / 2d;
            // this is the angle perpendicular to the bracket angle
            double offsetSquareAngle = bracketAngle + BracketsProcessor<E>.BRACKET_AND_BRACE_LIP_ANGLE;

            // compute points for offset
            Point offsetBeginning = GeometricOperations.Offset(beginPoint, offsetSquareAngle, offset);
            // Both lips use the same perpendicular angle and length, so they point to the same
            // side and the bracket opens toward that side. For a size of 40 and a line width of 1,
            // the lip is (40 + 8) / 16 + 0.5 = 3.5.
            Point offsetEnd = GeometricOperations.Offset(endPoint, offsetSquareAngle, offset);

            // now, create line configurations with these new offseted points
            bounds.Add(new SegmentConfiguration(offsetBeginning, this.beginPoint));
            // The spine runs exactly along the bounding box points, and the lips are added at its
            // ends.
            bounds.Add(new SegmentConfiguration(this.beginPoint, this.endPoint));
            // This lip goes from endPoint outward, so the path continues from where the spine
            // stopped.
            bounds.Add(new SegmentConfiguration(this.endPoint, offsetEnd));

            return bounds;
        }

        /// <summary>
        /// Compute the offset points upon the beginning and end points of the bracket,
        /// in order to create the round bracket through the difference of its angle to the angle of the bracket.
        /// </summary>
        /// <param name="bracketSize">total size of the bracket (distance from beginPoint to endPoint)</param>
        /// <param name="bracketAngle">angle of bracket</param>
        /// <returns>configuration containing at its extremes the new configuration for the round bracket</returns>
        private List<SegmentConfiguration> ProcessRoundedBracket(double bracketSize, double bracketAngle)
        {
            // The round bracket is a single arc, with no separate lip segments.
            List<SegmentConfiguration> bounds = new List<SegmentConfiguration>();

            // get the offset angle perpendicular to the bracket angle
            double offsetRoundAngle = bracketAngle + BracketsProcessor<E>.PARANTHESIS_LIP_ANGLE;
            // compute points for offset
            Point offsetBeginning = GeometricOperations.Offset(this.beginPoint, offsetRoundAngle, bracketSize);
            // find radius
            double radius = GeometricOperations.Distance(this.beginPoint, offsetBeginning);
            // the arc goes to the beginning point from the end point
            bool isArcClockwise = false;
            // use smaller arc indicator, to use the arc turniclover wise from begin to end, in order to connect with
            // the arc from the other paranthesis using a smaller arc
            bool isUsingSmallArc = true;
            // now, create arc configuration with these new offseted points with a predefined radius
            bounds.Add(new ArcConfiguration(this.beginPoint, this.endPoint,
                radius, radius, 0, isArcClockwise, isUsingSmallArc));

            // The radius equals bracketSize, because it is the distance from beginPoint to a point
            // offset by bracketSize. For a size of 30 the arc has radius 30 and spans a 30 long
            // chord, which gives a 60 degree curve.
            return bounds;
        }

        /// <summary>
        /// Compute the offset points upon the beginning and end points of the bracket,
        /// in order to create the curly bracket through the difference of its angle to the angle of the bracket.
        /// </summary>
        /// <param name="bracketSize">total size of the bracket (distance from beginPoint to endPoint)</param>
        /// <param name="bracketAngle">angle of bracket</param>
        /// <returns> configuration containing at its extremes the new configuration for the curly bracket</returns>
        private List<SegmentConfiguration> ProcessCurlyBracket(double bracketSize, double bracketAngle)
        {
            // The order of the six pieces matters, because each one starts where the previous one
            // ended, and together they form one continuous spline.
            List<SegmentConfiguration> bounds = new List<SegmentConfiguration>();

            // draw a perpendicular line to the bracket angle to take the positive slope, because on 3d
            // coordinates, the system might rotate according to the offset 
            Point normal = new Point(this.endPoint.X + (this.beginPoint.Y - this.endPoint.Y),
                this.endPoint.Y + (this.beginPoint.X - this.endPoint.X));
            // get its angle
            double offsetLipNormalAngle = GeometricOperations.Angle(normal, this.endPoint);
            // get the offset through the value of the bracket angle
            double offset = -(bracketSize / BracketsProcessor<E>.CURLY_BRACKET_OFFSET_FACTOR);

            // compute point using those parameters
            normal = GeometricOperations.Offset(this.endPoint, offsetLipNormalAngle, offset);
            // get the distance of the brace lip
            double braceLipOffset = GeometricOperations.Distance(normal, this.endPoint);
            // get the first set of points
            bool isUpper = true;
            // The upper lip is anchored at endPoint, despite its name.
            Point[] firstBracket = this.ObtainPointsForUpperOrBelowBrace(bracketAngle, braceLipOffset, isUpper);
            // get the points for the center bracket
            Point[] midPointBracket = this.ObtainPointsForCenterBrace(bracketSize, bracketAngle, braceLipOffset);
            // get the last points
            isUpper = false;
            // The lower lip is anchored at beginPoint and its points run in the opposite order, so
            // it curves away from the center piece.
            Point[] lastBracket = this.ObtainPointsForUpperOrBelowBrace(bracketAngle, braceLipOffset, isUpper);

            // create the bounding configurations
            bounds.Add(new CubicCurveConfiguration(firstBracket[UPPER_BELOW_BRACE_FIRST_POINT],
                firstBracket[UPPER_BELOW_BRACE_LAST_POINT],
                firstBracket[UPPER_BELOW_BRACE_FISRT_CONTROL_POINT],
                firstBracket[UPPER_BELOW_BRACE_SECOND_CONTROL_POINT]));
            // A straight run joins the end of the upper lip to the top of the center point.
            bounds.Add(new SegmentConfiguration(firstBracket[UPPER_BELOW_BRACE_LAST_POINT],
                midPointBracket[CENTER_BRACE_CENTER_TOP_POINT]));
            // The center point is two curves that share CONTROL_POINT_2, so they meet the out
            // point with the same tangent.
            bounds.Add(new CubicCurveConfiguration(midPointBracket[CENTER_BRACE_CENTER_TOP_POINT],
                midPointBracket[CENTER_BRACE_CENTER_OUT_POINT],
                midPointBracket[CENTER_BRACE_CENTER_CONTROL_POINT_1],
                midPointBracket[CENTER_BRACE_CENTER_CONTROL_POINT_2]));
            // The second curve runs back from the out point toward the spine, mirroring the first
            // one.
            bounds.Add(new CubicCurveConfiguration(midPointBracket[CENTER_BRACE_CENTER_OUT_POINT],
                midPointBracket[CENTER_BRACE_CENTER_BOTTOM_POINT],
                midPointBracket[CENTER_BRACE_CENTER_CONTROL_POINT_2],
                midPointBracket[CENTER_BRACE_CENTER_CONTROL_POINT_3]));
            // The second straight run reaches the start of the lower lip.
            bounds.Add(new SegmentConfiguration(midPointBracket[CENTER_BRACE_CENTER_BOTTOM_POINT],
                lastBracket[UPPER_BELOW_BRACE_FIRST_POINT]));
            bounds.Add(new CubicCurveConfiguration(lastBracket[UPPER_BELOW_BRACE_FIRST_POINT],
                lastBracket[UPPER_BELOW_BRACE_LAST_POINT],
                lastBracket[UPPER_BELOW_BRACE_FISRT_CONTROL_POINT],
                lastBracket[UPPER_BELOW_BRACE_SECOND_CONTROL_POINT]));

            // With a bracketSize of 0 the lip offset is 0, all points collapse onto the ends, and
            // the curves become degenerate.
            return bounds;
        }

        /// <summary>
        /// Create an array of points according to the upper or below initial and last point,
        /// to create a brace composed by two Bezier curves on the Processor rendering function
        /// This will return an array of points.
        /// </summary>
        /// <param name="bracketAngle">angle of the bracket</param>
        /// <param name="braceLipOffset">start offset point for the brace lip</param>
        /// <param name="isUpperBrace">specifies if the points are for the upper brace</param>
        /// <returns>array containing points for an upper brace</returns>
        private Point[] ObtainPointsForUpperOrBelowBrace(double bracketAngle, double braceLipOffset,
            bool isUpperBrace)
        {
            // if the brace is from the upper type, the orientation of the
            // angle increments to the edge of bracket and half point
            double offsetLipAngle = bracketAngle + (BracketsProcessor<E>.BRACKET_AND_BRACE_LIP_ANGLE);
            // create the array estimating four points
            Point[] bracket = new Point[BracketsProcessor<E>.UPPER_BELOW_BRACE_NUMBER_OF_POINTS];

            // point to calculate offset
            bracket[BracketsProcessor<E>.UPPER_BELOW_BRACE_FIRST_POINT] = GeometricOperations.Offset(
                isUpperBrace ? this.endPoint : this.beginPoint, isUpperBrace ? offsetLipAngle : bracketAngle,
                braceLipOffset);
            // first control point
            bracket[BracketsProcessor<E>.UPPER_BELOW_BRACE_FISRT_CONTROL_POINT] = GeometricOperations.Offset(
                isUpperBrace ? this.endPoint : this.beginPoint, isUpperBrace ? offsetLipAngle : bracketAngle,
                braceLipOffset * BracketsProcessor<E>.BRACE_LIP_SCALE_FACTOR);
            // second control point
            bracket[BracketsProcessor<E>.UPPER_BELOW_BRACE_SECOND_CONTROL_POINT] = GeometricOperations.Offset(
                isUpperBrace ? this.endPoint : this.beginPoint, isUpperBrace ? bracketAngle : offsetLipAngle,
                isUpperBrace ? -braceLipOffset * BracketsProcessor<E>.BRACE_LIP_SCALE_FACTOR :
                    braceLipOffset * BracketsProcessor<E>.BRACE_LIP_SCALE_FACTOR);
            // last point
            bracket[BracketsProcessor<E>.UPPER_BELOW_BRACE_LAST_POINT] = GeometricOperations.Offset(
                isUpperBrace ? this.endPoint : this.beginPoint, isUpperBrace ? bracketAngle : offsetLipAngle,
                isUpperBrace ? -braceLipOffset : braceLipOffset);

            // The control points lie at 0.448 of the lip length. For a lip of 2.5 that puts them
            // 1.12 from the anchor.
            return bracket;
        }

        /// <summary>
        /// Create an array of points according to the center brace,
        /// to create a brace composed by three Bezier curves on the Processor rendering function.
        /// </summary>
        /// <param name="bracketSize">measurement for bracket</param>
        /// <param name="bracketAngle">angle of the bracket</param>
        /// <param name="braceLipOffset">start offset point for the brace lip</param>
        /// <returns>array containing points for a center brace</returns>
        private Point[] ObtainPointsForCenterBrace(double bracketSize, double bracketAngle, double braceLipOffset)
        {
            // if the brace is in the center, the orientation of the
            // angle increments to the edge of bracket and half point
            double offsetLipAngle = bracketAngle - (BracketsProcessor<E>.BRACKET_AND_BRACE_LIP_ANGLE);
            // create the brace estimating six points
            Point[] bracket = new Point[BracketsProcessor<E>.CENTER_BRACE_NUMBER_OF_POINTS];
            // create a middle point to draw the brackets
            Point midPoint = GeometricOperations.Offset(this.beginPoint, bracketAngle, bracketSize / 2d);

            // first point
            bracket[BracketsProcessor<E>.CENTER_BRACE_CENTER_OUT_POINT] = GeometricOperations.Offset(midPoint,
                offsetLipAngle, braceLipOffset);
            // point for top center brace
            bracket[BracketsProcessor<E>.CENTER_BRACE_CENTER_TOP_POINT] = GeometricOperations.Offset(midPoint,
                bracketAngle, braceLipOffset);
            // first control point
            bracket[BracketsProcessor<E>.CENTER_BRACE_CENTER_CONTROL_POINT_1] = GeometricOperations.Offset(
                midPoint, bracketAngle, braceLipOffset * BracketsProcessor<E>.BRACE_LIP_SCALE_FACTOR);
            // second control point
            bracket[BracketsProcessor<E>.CENTER_BRACE_CENTER_CONTROL_POINT_2] = GeometricOperations.Offset(
                midPoint, offsetLipAngle, braceLipOffset * BracketsProcessor<E>.BRACE_LIP_SCALE_FACTOR);
            // third control point
            bracket[BracketsProcessor<E>.CENTER_BRACE_CENTER_CONTROL_POINT_3] = GeometricOperations.Offset(
                midPoint, bracketAngle, -(braceLipOffset * BracketsProcessor<E>.BRACE_LIP_SCALE_FACTOR));
            // last point
            bracket[BracketsProcessor<E>.CENTER_BRACE_CENTER_BOTTOM_POINT] = GeometricOperations.Offset(midPoint,
                bracketAngle, braceLipOffset * -1d);

            // The out point sits one lip length to the side of the midpoint, and the top and
            // bottom points sit one lip length along the spine on either side of it.
            return bracket;
        }
    }

}
