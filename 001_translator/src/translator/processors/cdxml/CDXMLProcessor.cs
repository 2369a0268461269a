using System;
using System.Collections.Generic;
using translator.cdxml;
using translator.graphics;
using translator.utils;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{
	/// <summary>
	/// The CDXMLProcessor is a Processor that performs some common task in all CDXML processors, like configure all common fields
	/// with the same algorithms.
	/// </summary>
	/// <typeparam name="E">The Environment.</typeparam>
    public abstract class CDXMLProcessor<E> : Processor<E> where E : Environment
    {

        /// <summary>The spacing between dashes and hashes.</summary>
        protected double hashSpacing;

        /// <summary>The width of the drawing.</summary>
        protected double lineWidth;

        /// <summary>The width of the drawing when it is in bold.</summary>
        protected double boldWidth;

        /// <summary>The color for this drawing.</summary>
        protected Color color;

        /// <summary>The color for the background.</summary>
        protected Color backgroundColor;

        /// <summary>The color for the foreground.</summary>
        protected Color foregroundColor;

        /// <summary>
        /// The area of the element.
        /// </summary>
        protected string boundingBoxCoordinates;

        /// <summary>
        /// The ZOrder of the element, describes its 'deepness'.
        /// </summary>
        protected int zOrder;

        /// <summary>Constant representing the first element.</summary>
        protected const int FIRST_ELEMENT = 0;
        /// <summary>Constant representing the second element.</summary>
        protected const int SECOND_ELEMENT = 1;
        /// <summary>Constant representing the size of one pixel.</summary>
        protected const double ONE_PIXEL = 0.75;

        /// <summary>
        /// Gets or sets The spacing between dashes and hashes.
        /// </summary>
        public double HashSpacing
        {
            // The accessors only store values; they validate and convert nothing.
            get { return hashSpacing; }
            set { hashSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the width of a symbol.
        /// </summary>
        public virtual double LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        /// <summary>
        /// Gets or sets the width of the drawing when it is in bold.
        /// </summary>
        public virtual double BoldWidth
        {
            get { return boldWidth; }
            set { boldWidth = value; }
        }

        /// <summary>
        /// Gets or sets the color of the drawing.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the bounding box of a symbol.
        /// </summary>
        public string BoundingBox
        {
            get { return boundingBoxCoordinates; }
            set { boundingBoxCoordinates = value; }
        }

        /// <summary>
        /// Gets or sets the ZOrder of the drawing.
        /// </summary>
        public int ZOrder
        {
            get { return zOrder; }
            set { zOrder = value; }
        }

        /// <summary>
        /// Create the CDXMLProcessor.
        /// </summary>
        public CDXMLProcessor()
        {
        }

        /// <summary>
        /// Configure all fields that are passed to the current CDXML element processor, taking default values from the Environment if the command do not
        /// give any value.
        /// </summary>
        protected override void Configure()
        {
            // get the ParsedElement of this CDXML element
            ParsedElement element = Element;

            // a constant used to extract the hashSpacing value from the XML
            if (element.HasAttribute("HashSpacing"))
            {
                // These values are parsed with the current culture, so a decimal comma locale can
                // misread them or throw.
                hashSpacing = double.Parse(element.GetAttribute("HashSpacing"));
            }
            else
            {
                // Without the attribute the value falls back to the document wide environment
                // setting.
                hashSpacing = ((CDXMLEnvironment)element.Environment).HashSpacing;
            }

            // a constant used to extract the lineWidth value from the XML
            if (element.HasAttribute("LineWidth"))
            {
                lineWidth = double.Parse(element.GetAttribute("LineWidth"));
            }
            else
            {
                lineWidth = ((CDXMLEnvironment)element.Environment).LineWidth;
            }

            // a constant used to extract the boldWidth value from the XML
            if (element.HasAttribute("BoldWidth"))
            {
                boldWidth = double.Parse(element.GetAttribute("BoldWidth"));
            }
            else
            {
                boldWidth = ((CDXMLEnvironment)element.Environment).BoldWidth;
            }

            // a constant used to extract the BoundingBox value from the XML
            if (element.HasAttribute("BoundingBox"))
            {
                // Without a BoundingBox attribute the previous value is kept, and after Cleanup it
                // is null, which makes ParsePoints throw.
                BoundingBox = element.GetAttribute("BoundingBox");
            }

            // a constant used to extract the ZOrder value from the XML
            this.ZOrder = element.ZOrder;

            // try to read a color for this symbol
            if (element.GetElements("Color").Count > 0)
            {
                // Only the first Color child is used; if it lacks a channel the color becomes
                // null.
                this.color = ConvertColor(element.GetElements("Color")[0]);
            }

            // try to read a background color
            if (((CDXMLEnvironment)element.Environment).BackgroundColor != null)
            {
                // The background and foreground colors come only from the environment, never from
                // the element.
                this.backgroundColor = ConvertColor(
                    ((CDXMLEnvironment)element.Environment).BackgroundColor);
            }

            // try to read a foreground color
            if (((CDXMLEnvironment)element.Environment).ForegroundColor != null)
            {
                this.foregroundColor = ConvertColor(
                    ((CDXMLEnvironment)element.Environment).ForegroundColor);
            }
        }

        /// <summary>
        /// Clean up all values stored in this ProcessorEnvironment, pastt to make sure garbage data will not remain on this class.
        /// </summary>
        protected override void Cleanup()
        {
            // Processors are reused per tag, as the factory holds one instance each, so this reset
            // stops values leaking from one element to the next.
            hashSpacing = 0;
            lineWidth = 0;
            boldWidth = 0;
            // Background and foreground colors are not reset, but Configure sets them again only
            // when the environment has them.
            color = null;
            BoundingBox = null;
            zOrder = 0;
        }

        /// <summary>
        /// Validate the current element.
        /// </summary>
        protected override void Validate()
        {
        }

        /// <summary>
        /// Return a Color with which it could be filled the drawing embedded in a tag.
        /// </summary>
        /// <param name="colorElement">The element holding the color parameters.</param>
        /// <returns>A Color object that represents the color where the drawing will be filled.</returns>
        public static Color ConvertColor(ParsedElement colorElement)
        {
            // The result is null unless all three channels are present, and the values are passed
            // through without range checks.
            Color color = null;
            // check that the current XML tag holds all the values for the color
            if (colorElement.HasAttribute("Red") && colorElement.HasAttribute("Green") && 
                colorElement.HasAttribute("Blue"))
            {
                // from the XML, extract the value for red, green and blue and parse it
                int red = int.Parse(colorElement.GetAttribute("Red"));
                // Non-integer channel text makes int.Parse throw FormatException.
                int green = int.Parse(colorElement.GetAttribute("Green"));
                int blue = int.Parse(colorElement.GetAttribute("Blue"));
                color = new Color(red, green, blue);
            }
            return color;
        }

        /// <summary>
        /// Method that parses a string of points and adds them to the offset if it is included in the CDXML element.
        /// </summary>
        /// <param name="pointsCoordinates">The string containing the coordinates of the point</param>
        /// <param name="element">The Parsed Element that is handling the point, in order to check for an offset.</param>
        /// <returns>The point decoded from string</returns>
        public static Point ParseCoords(string pointsCoordinates, ParsedElement element)
        {
            // create new variables for it
            double offsetX = 0;
            // The YOffset is read only when XOffset exists; a lone XOffset without YOffset throws
            // here.
            double offsetY = 0;
            // check if the element is not void and contains an offset attribute
            if (element!=null && element.HasAttribute("XOffset"))
            {
                // parse them in there
                offsetX = double.Parse(element.GetAttribute("XOffset"));
                offsetY = double.Parse(element.GetAttribute("YOffset"));
            }

            // Coordinates must be separated by single spaces, because doubled spaces produce empty
            // tokens that fail to parse.
            Point resultingPoint;
            // split the coordinates using the white space character
            String[] coordinates = pointsCoordinates.Split(' ');
            // The offset is applied to x and y only, never to z.
            resultingPoint = new Point(double.Parse(coordinates[0]) + offsetX,
               double.Parse(coordinates[1]) + offsetY);
            // if there is a third coordinate, assume the value for z
            if (coordinates.Length == 3)
            {
                // More than three tokens is treated like two, and the extra values are dropped.
                resultingPoint.Z = double.Parse(coordinates[2]);
            }

            return resultingPoint;
        }

        /// <summary>
        /// Method that parses a string of multiple points and adds them to the offset if the
        /// CDXML element includes an offset attribute.
        /// </summary>
        /// <param name="curvePoints">The string containing the coordinates of the points</param>
        /// <param name="element">The ParsedElement that is handling the points, in order to check for an offset.</param>
        /// <returns>The points decoded from string</returns>
        public static List<Point> ParsePoints(string curvePoints, ParsedElement element)
        {
            // create new variables for it
            double offsetX = 0;
            // The offset is shared by every parsed point, so all points shift together.
            double offsetY = 0;
            // check if the element is not void and contains an offset attribute
            if (element != null && element.HasAttribute("XOffset"))
            {
                // parse them in there
                offsetX = double.Parse(element.GetAttribute("XOffset"));
                // Same rule as ParseCoords: the YOffset must accompany the XOffset.
                offsetY = double.Parse(element.GetAttribute("YOffset"));
            }

            // an empty list of points
            List<Point> resultingPoints = new List<Point>();
            // split the string of points using the white space character
            String[] points = curvePoints.Split(' ');
            // loop through all the points, adding two since the array is in form { x0, y0 (pairs) }
            for (int index = 0; index < points.Length; index += 2)
            {
                // create a point and store decoded information
                resultingPoints.Add(new Point(double.Parse(points[index]) + offsetX,
                    double.Parse(points[index + 1]) + offsetY));
            }

            // return the resulting array of points
            return resultingPoints;
        }

        /// <summary>
        /// Method that parses a string points to create a bounding box and adds them to the offset if it is included in the CDXML element
        /// </summary>
        /// <param name="pointsCoordinates">The string containing the coordinates of the point</param>
        /// <param name="element">The ParsedElements that is handling the point, in order to check for an offset.</param>
        /// <returns>The rectangle decoded from the string</returns>
        public static Rectangle ParseBoundingBox(string pointsCoordinates, ParsedElement element)
        {
            // create new variables for it
            double offsetX = 0;
            // The bounding box text is read as x1 y1 x2 y2.
            double offsetY = 0;
            // check if the element is not void and contains an offset attribute
            if (element != null && element.HasAttribute("XOffset"))
            {
                // parse them in there
                offsetX = double.Parse(element.GetAttribute("XOffset"));
                // Parsing here follows the same offset rules as ParseCoords.
                offsetY = double.Parse(element.GetAttribute("YOffset"));
            }

            // The Rectangle receives the values in y, x, y, x order. For "10 20 30 40" with no
            // offset the arguments are 20, 10, 40, 30.
            Rectangle resultingRectangle;
            // split the coordinates using the white space character
            String[] coordinates = pointsCoordinates.Split(' ');
            // Fewer than four tokens throws IndexOutOfRangeException.
            resultingRectangle = new Rectangle(double.Parse(coordinates[1]) + offsetY,
                double.Parse(coordinates[0]) + offsetX, double.Parse(coordinates[3]) +
                offsetY, double.Parse(coordinates[2]) + offsetX);

            // Callers must read the rectangle in the argument order above.
            return resultingRectangle;
        }

        /// <summary>
        /// Given a series of points that describe a spline, this function joins adjacent points using bezier curves.
        /// </summary>
        /// <param name="splinePoints">Points that define the spline to be built.</param>
        /// <returns>List of points that describe the curve for the spline.</returns>
        protected SplineConfiguration BuildSplineBeziers(List<Point> splinePoints)
        {
            // The returned spline may be empty when too few points are supplied.
            return new SplineConfiguration(BuildSegmentBeziers(splinePoints));
        }

        /// <summary>
        /// Given a series of points that describe a spline, this function joins adjacent points using bezier curves.
        /// </summary>
        /// <param name="segmentsPoints">Points that define the spline to be built.</param>
        /// <returns>List of points that describe the curve for the spline.</returns>
        protected List<SegmentConfiguration> BuildSegmentBeziers(List<Point> segmentsPoints)
        {
            // Point 0 and the final point are never used as curve points.
            List<SegmentConfiguration> curveConfigurations = new List<SegmentConfiguration>();

            // Curves start at index 1 and step by 3, sharing end points. With 9 points this yields
            // a single curve from indices 1 to 4; a second curve from 4 to 7 needs at least 10
            // points.
            for (int index = 1; index + 3 < segmentsPoints.Count - 1; index += 3)
            {
                // The points are read as start, control, control, end.
                Point point1 = segmentsPoints[index];
                Point point2 = segmentsPoints[index + 1];
                Point point3 = segmentsPoints[index + 2];
                Point point4 = segmentsPoints[index + 3];

                // The constructor takes the end point before the two control points.
                CubicCurveConfiguration segmentConfiguration = new CubicCurveConfiguration(point1, point4, point2, point3);

                // add the produced beziers to the spline
                curveConfigurations.Add(segmentConfiguration);

            }

            // The result holds one cubic curve per group of four points.
            return curveConfigurations;
        }
    }
}
