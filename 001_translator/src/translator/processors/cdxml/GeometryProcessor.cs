/*
 * Turns a CDXML geometry element into one shape configuration, chosen by its GeometryType
 * attribute. Configure reads the type and an optional RelationValue, then resolves each
 * BasisObject id to a position: either an object's coordinates or the midpoint of a plane's
 * bounding box. Process dispatches on the type to build a plane rectangle, an extended line, a
 * cross marker at a centroid or interpolated point, or a dashed arrow for a normal, and stores the
 * result in ResultingConfiguration. CreatePlane and CreateLine write basisCentroid, planeNormal
 * and lineDirection as a side effect, and the normal branch reads planeNormal right after calling
 * CreatePlane. Process relies on Configure having filled basisElementsPosition first, and Cleanup
 * clears the per-element state afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    public class GeometryProcessor<E> : Properties3DProcessor<E> where E : translator.Environment
    {
        /// <summary>
        /// Fraction of the projected span added at each end of a LineFromPoints segment. For a span
        /// of 10, it extends the line by 1 at both ends.
        /// </summary>
        private const double LINE_INFLATE_FACTOR = 0.1;
        private const int TOP_LEFT_CORNER = 0;
        private const int BOTTOM_RIGHT_CORNER = 1;

        private static double NORMAL_OFFSET = 35d;
        /// <summary>
        /// Passed as the factor argument to GetArrowHeadShape when drawing a normal's head.
        /// </summary>
        private static double DEFAULT_FACTOR = 0d;
        /// <summary>
        /// Together with DEFAULT_ARROWHEAD_CENTER_SIZE, sets the ratio 10/8.75 (about 1.143)
        /// between the head's back length and its base offset.
        /// </summary>
        private static double DEFAULT_HEAD_SIZE = 10d;
        private static double DEFAULT_ARROWHEAD_CENTER_SIZE = 8.75;
        /// <summary>
        /// Multiplier on the line width that gives the arrow head's width.
        /// </summary>
        private static double DEFAULT_ARROW_WIDTH = 2.5;
        /// <summary>
        /// RelationValue is divided by this constant and then scaled by the environment's
        /// BondLength for PointFromPointPointDistance.
        /// </summary>
        private static double ANGSTROMS_PER_FIXED_LEN = 1.523;

        /// <summary>
        /// Stays 0 unless the element has a RelationValue attribute. The percentage type reads it
        /// as a fraction, the distance type as a length.
        /// </summary>
        private double relationValue;
        /// <summary>
        /// Set by CreatePlane and CreateLine each time they run.
        /// </summary>
        private Point basisCentroid;
        /// <summary>
        /// Unit normal written by CreatePlane. The NormalFromPointPlane branch depends on it being
        /// set before the projection step.
        /// </summary>
        private Point planeNormal;
        private Point lineDirection;
        /// <summary>
        /// The lows are seeded with double.MaxValue so that the first position compared replaces
        /// them.
        /// </summary>
        private double xLow = double.MaxValue;
        private double yLow = double.MaxValue;
        private double xHigh = 0d;
        private double yHigh = 0d;

        public GeometryProcessor()
        {
        }

        /// <summary>
        /// Reads the element's attributes and resolves the basis ids to positions for Process. The
        /// base configuration runs first, before any attribute is read here.
        /// </summary>
        protected override void Configure()
        {
            // The cast goes through object because E is a type parameter. It throws
            // InvalidCastException if the environment is not a CDXMLEnvironment.
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            base.Configure();
            type = Element.GetAttribute("GeometryType");
            basisElementsPosition = new List<Point>();
            if (Element.HasAttribute("RelationValue"))
            {
                // InvariantCulture makes "0.5" parse with a dot as the decimal separator on any
                // machine locale. A malformed value throws FormatException.
                relationValue = double.Parse(Element.GetAttribute("RelationValue"), CultureInfo.InvariantCulture);
            }
            string[] basisObjects = Element.GetAttribute("BasisObject").Trim().Split(new char[] { ' ' });
            // NormalFromPointPlane skips this loop, so the list stays empty here. Process fills it
            // later from the plane's own basis objects.
            if (!type.Equals("NormalFromPointPlane"))
            {
                foreach (string basisObject in basisObjects)
                {
                    // Each id is tried first as an object with coordinates, and is looked up as a
                    // plane only when GetCoords returns null. An id that matches neither adds
                    // nothing, so the list can end up shorter than the id list.
                    string coords = environment.GetCoords(basisObject.Trim());
                    if (coords == null)
                    {
                        ParsedElement plane = environment.GetGeometricPlaneObject(basisObject.Trim());
                        if (plane != null)
                        {
                            List<Point> corners = CDXMLProcessor<E>.ParsePoints(plane.GetAttribute("BoundingBox"), Element);
                            Point topLeft = corners[0];
                            Point bottomRight = corners[1];
                            // Midpoint of the first two parsed bounding-box points, per axis. For
                            // (0,0,0) and (10,20,0) this gives (5,10,0).
                            Point center = new Point((bottomRight.X - topLeft.X) / 2d + topLeft.X, (bottomRight.Y - topLeft.Y) / 2d + topLeft.Y, (bottomRight.Z - topLeft.Z) / 2d + topLeft.Z);
                            basisElementsPosition.Add(center);
                        }
                    }
                    else
                    {
                        basisElementsPosition.Add(CDXMLProcessor<E>.ParseCoords(environment.GetCoords(basisObject.Trim()), Element));
                    }
                }
            }
        }

        protected override void Process()
        {
            IShapeBuilderConfiguration configuration = null;
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            foreach (Point position in basisElementsPosition)
            {
                if (position.Y < yLow)
                {
                    yLow = position.Y;
                }
                if (position.X < xLow)
                {
                    xLow = position.X;
                }
                if (position.Y > yHigh)
                {
                    yHigh = position.Y;
                }
                if (position.X > xHigh)
                {
                    xHigh = position.X;
                }
            }

            // Any GeometryType not matched below leaves configuration null, so
            // ResultingConfiguration ends up null.
            if (type.Equals("PlaneFromPoints"))
            {
                SplineConfiguration plane = CreatePlane();
                plane.Color = Color;
                plane.StrokeWidth = LineWidth;
                plane.ZOrder = ZOrder;
                configuration = plane;
            }
            else if (type.Equals("LineFromPoints"))
            {
                SegmentConfiguration line = CreateLine();
                line.Color = Color;
                line.StrokeWidth = LineWidth;
                line.ZOrder = ZOrder;
                configuration = line;
            }
            else if (type.Equals("CentroidFromPoints"))
            {
                // The cross marker is centred on the mean of all resolved basis positions.
                Point centroid = CalculateCentroidCenter();
                CompositeShapeConfiguration point = CreatePoint(centroid);
                point.Color = Color;
                point.StrokeWidth = LineWidth;
                point.ZOrder = ZOrder;
                configuration = point;
            }
            else if (type.Equals("PointFromPointPointDistance") || type.Equals("PointFromPointPointPercentage"))
            {
                // Both point types share this path. CalculateCenterPoint picks the formula by
                // type, and ProcessPointFromPointPoint applies color, width and z-order itself.
                CompositeShapeConfiguration point = null;
                Point center = CalculateCenterPoint();
                point = ProcessPointFromPointPoint(center, point);
                configuration = point;
            }
            else if (type.Equals("NormalFromPointPlane"))
            {
                List<IShapeBuilderConfiguration> parts = new List<IShapeBuilderConfiguration>();
                string[] basisObjects = Element.GetAttribute("BasisObject").Trim().Split(new char[] { ' ' });
                // Assumes the second id is the point and the first the plane. If the second id has
                // no coordinates, the roles are swapped, so either order works in the attribute.
                // At least two ids are needed.
                string coords = environment.GetCoords(basisObjects[1]);
                ParsedElement planeElement = environment.GetGeometricPlaneObject(basisObjects[0]);
                if (coords == null)
                {
                    coords = environment.GetCoords(basisObjects[0]);
                    planeElement = environment.GetGeometricPlaneObject(basisObjects[1]);
                }
                Point point = CDXMLProcessor<E>.ParseCoords(coords, Element);
                // The plane's own BasisObject ids supply the positions that CreatePlane indexes,
                // and it needs at least three of them. They are parsed against planeElement rather
                // than this element.
                basisObjects = planeElement.GetAttribute("BasisObject").Trim().Split(new char[] { ' ' });
                foreach (string basisObject in basisObjects)
                {
                    basisElementsPosition.Add(CDXMLProcessor<E>.ParseCoords(environment.GetCoords(basisObject.Trim()), planeElement));
                }

                // Must run before the projection, because it sets planeNormal. The first corner of
                // the rectangle is what gets passed as the point on the plane.
                SplineConfiguration plane = CreatePlane();
                Point projection = PointToPlane(point, plane.Segments[0].BeginPoint, planeNormal);
                Point start = point.Substract(projection);
                Point direction;
                // When GeometricOperations.Distance(projection) is below 1, the direction falls
                // back to the reversed plane normal instead of the normalized projection.
                if (GeometricOperations.Distance(projection) < 1d)
                {
                    direction = planeNormal.ByScalar(-1d);
                }
                else
                {
                    direction = new Vector(projection).Normalize();
                }
                // Subtracting direction scaled by -50*LineWidth adds 50*LineWidth along the
                // direction. With LineWidth 2, end lies 100 units from start.
                Point end = start.Substract(direction.ByScalar(-50d * LineWidth));
                double angle = GeometricOperations.Angle(end, start);
                double length = GeometricOperations.Distance(end, start);
                start = GeometricOperations.Offset(start, angle, length);
                end = GeometricOperations.Offset(start, angle, -length);

                // Head sizes scale with the line width. At width 1, the base sits 8.75 back from
                // the tip and the head is 2.5 wide.
                double headCenterSize = DEFAULT_ARROWHEAD_CENTER_SIZE * lineWidth;
                double arrowWidth = DEFAULT_ARROW_WIDTH * lineWidth;
                Point headTip = start;
                Point headBase = GeometricOperations.Offset(headTip, angle, -headCenterSize);
                // With the base 8.75 away from the tip, headLength comes to 8.75*10/8.75 = 10, so
                // the back reaches further than the base.
                double headLength = GeometricOperations.Distance(headBase, headTip) * Math.Abs(DEFAULT_HEAD_SIZE / DEFAULT_ARROWHEAD_CENTER_SIZE);
                Point headBack = GeometricOperations.Offset(headTip, angle, -headLength);

                SplineConfiguration arrowHead = ArrowHeadConfiguration.GetArrowHeadShape(headBase, headTip, headBack, arrowWidth, angle, DEFAULT_FACTOR, false, false);
                arrowHead.IsFill = true;
                parts.Add(arrowHead);

                // The shaft runs from the head's base to end, dashed at hashSpacing. Butt caps
                // stop each dash exactly at its endpoints.
                SegmentConfiguration shaft = new SegmentConfiguration(headBase, end);
                shaft.IsDashed = true;
                shaft.DashLength = hashSpacing;
                shaft.LineCap = LineCap.Butt;
                shaft.StrokeWidth = LineWidth;
                parts.Add(shaft);

                // Color and z-order are set on the composite. Stroke width is set only on the
                // shaft.
                CompositeShapeConfiguration normal = new CompositeShapeConfiguration("NormalFromPointPlane", parts);
                normal.Color = Color;
                normal.ZOrder = ZOrder;
                configuration = normal;
            }
            ResultingConfiguration = configuration;
        }

        protected override void Cleanup()
        {
            // Drops the type string and the position list, then lets the base class finish its own
            // cleanup.
            type = null;
            basisElementsPosition = null;
            base.Cleanup();
        }

        /// <summary>
        /// Builds three segments crossing at center, each reaching LineWidth*5 to both sides; with
        /// LineWidth 2 each segment is 20 long. The composite is named "CentroidFromPoints" even
        /// when it marks a PointFromPointPoint result.
        /// </summary>
        private CompositeShapeConfiguration CreatePoint(Point center)
        {
            List<IShapeBuilderConfiguration> segments = new List<IShapeBuilderConfiguration>();
            SegmentConfiguration horizontal = new SegmentConfiguration(new Point(center.X + LineWidth * 5d, center.Y), new Point(center.X - LineWidth * 5d, center.Y));
            segments.Add(horizontal);
            SegmentConfiguration vertical = new SegmentConfiguration(new Point(center.X, center.Y + LineWidth * 5d), new Point(center.X, center.Y - LineWidth * 5d));
            segments.Add(vertical);
            // A third arm at -π/6 (minus 30 degrees) sits between the horizontal and vertical
            // arms.
            double diagonalAngle = -Math.PI / 6d;
            SegmentConfiguration diagonal = new SegmentConfiguration(GeometricOperations.Offset(center, diagonalAngle, LineWidth * 5d), GeometricOperations.Offset(center, diagonalAngle, -LineWidth * 5d));
            segments.Add(diagonal);
            return new CompositeShapeConfiguration("CentroidFromPoints", segments);
        }

        /// <summary>
        /// The line through the centroid of the basis points, along the first-to-last direction,
        /// over the span of the points' projections, lengthened by LINE_INFLATE_FACTOR of that
        /// span at each end.
        /// </summary>
        private SegmentConfiguration CreateLine()
        {
            basisCentroid = CalculateCentroidCenter();
            // Only the first and last positions set the direction; the points in between do not.
            // The list must not be empty.
            lineDirection = new Vector(basisElementsPosition[basisElementsPosition.Count - 1].Substract(basisElementsPosition[0])).Normalize();
            // Both bounds start at 0, which is the centroid's own projection.
            double low = 0d;
            double high = 0d;
            foreach (Point position in basisElementsPosition)
            {
                // Signed distance of each position along the direction, measured from the
                // centroid.
                double along = position.Substract(basisCentroid).DotProduct(lineDirection);
                low = Math.Min(low, along);
                high = Math.Max(high, along);
            }
            // For (0,0) and (10,0), the centroid is (5,0), the projections are -5 and 5, and
            // inflate is 1. The segment runs from (-1,0) to (11,0).
            double inflate = (high - low) * LINE_INFLATE_FACTOR;
            return new SegmentConfiguration(basisCentroid.Add(lineDirection.ByScalar(low - inflate)), basisCentroid.Add(lineDirection.ByScalar(high + inflate)));
        }

        /// <summary>
        /// The plane through the centroid of the basis points, with the unit normal of the first
        /// three, drawn as the rectangle round the points that CalcCornersFromObjects builds.
        /// </summary>
        private SplineConfiguration CreatePlane()
        {
            basisCentroid = CalculateCentroidCenter();
            Point first = basisElementsPosition[0];
            // Only the first three positions shape the normal, as the cross product of their two
            // edge vectors. Every position still counts toward the centroid and the rectangle's
            // extents.
            planeNormal = new Vector(GeometricOperations.CrossProduct(basisElementsPosition[1].Substract(first), basisElementsPosition[2].Substract(first))).Normalize();
            return CalcCornersFromObjects(basisCentroid, planeNormal);
        }

        private SplineConfiguration CalcCornersFromObjects(Point offset, Point normal)
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            Matrix3D transform = new Matrix3D();
            // Moves offset to the origin so that the rotations turn about it.
            transform.Translate(-offset.X, -offset.Y, -offset.Z);
            transform.RotateX(Math.Atan2(normal.Y, normal.Z));
            Point rotatedNormal = transform.Transform(offset.Add(normal));
            // The Y rotation angle is read from where the X rotation sends the normal's tip,
            // offset plus normal, so it already accounts for the first turn.
            transform.RotateY(-Math.Atan2(rotatedNormal.X, rotatedNormal.Z));

            // Low and high are seeded from the first transformed position. Otherwise their
            // starting (0,0,0) would count as an extent.
            bool first = true;
            Point low = new Point();
            Point high = new Point();
            foreach (Point position in basisElementsPosition)
            {
                Point transformed = transform.Transform(position);
                if (first)
                {
                    low = new Point(transformed);
                    high = new Point(transformed);
                    first = false;
                }
                else
                {
                    // Using else-if is enough here, because high is never below low after seeding.
                    if (transformed.X < low.X)
                    {
                        low.X = transformed.X;
                    }
                    else if (high.X < transformed.X)
                    {
                        high.X = transformed.X;
                    }
                    if (transformed.Y < low.Y)
                    {
                        low.Y = transformed.Y;
                    }
                    else if (high.Y < transformed.Y)
                    {
                        high.Y = transformed.Y;
                    }
                }
            }

            // With MarginWidth 2 and LineWidth 1, margin is 4 - 0.5 = 3.5.
            double margin = environment.MarginWidth * 2d - LineWidth / 2d;
            // Offsets along angles 0 and π/2 push low back and high forward by margin in both
            // directions.
            low = GeometricOperations.Offset(low, 0d, -margin);
            low = GeometricOperations.Offset(low, Math.PI / 2d, -margin);
            high = GeometricOperations.Offset(high, 0d, margin);
            high = GeometricOperations.Offset(high, Math.PI / 2d, margin);

            Matrix3D inverse = transform.InverseMatrix;
            List<Point> corners = new List<Point>();
            // Corners are listed in order around the rectangle, so each pair of consecutive
            // corners shares an edge. Each corner goes back through the inverse transform.
            corners.Add(inverse.Transform(low));
            corners.Add(inverse.Transform(new Point(high.X, low.Y)));
            corners.Add(inverse.Transform(high));
            corners.Add(inverse.Transform(new Point(low.X, high.Y)));
            return new SplineConfiguration(corners, true);
        }

        private Point CalculateCentroidCenter()
        {
            Point centroid = new Point();
            // A null list leaves the centroid at the default new Point().
            if (basisElementsPosition != null)
            {
                foreach (Point position in basisElementsPosition)
                {
                    centroid = centroid.Add(position);
                }
                // Divides the sum by the count. An empty list gives a factor of 1/0, which is
                // infinity in double arithmetic.
                centroid = centroid.ByScalar(1d / basisElementsPosition.Count);
            }
            return centroid;
        }

        private Point CalculateCenterPoint()
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            Point center = new Point(0d, 0d, 0d);
            // With fewer than two positions, the result stays at the origin (0,0,0).
            if (!(basisElementsPosition.Count < 2))
            {
                Point first = basisElementsPosition[0];
                Point second = basisElementsPosition[1];
                if (type.Equals("PointFromPointPointPercentage"))
                {
                    // Moves distance*relationValue from the first point along the first-to-second
                    // angle. With points 8 apart and a value of 0.25, that is 2.
                    double angle = GeometricOperations.Angle(first, second);
                    double distance = GeometricOperations.Distance(first, second);
                    center = GeometricOperations.Offset(first, angle, distance * relationValue);
                }
                else if (type.Equals("PointFromPointPointDistance"))
                {
                    // With relationValue 3.046 and BondLength 30, length is 2 * 30 = 60.
                    double length = relationValue / ANGSTROMS_PER_FIXED_LEN * environment.BondLength;
                    double distance = GeometricOperations.Distance(first, second);
                    double angle = GeometricOperations.Angle(first, second);
                    // Multiplying by distance and then dividing by it reduces to length, so the
                    // offset is length along the angle.
                    center = GeometricOperations.Offset(first, angle, distance * length / distance);
                }
            }
            return center;
        }

        private CompositeShapeConfiguration ProcessPointFromPointPoint(Point center, CompositeShapeConfiguration resultingConfiguration)
        {
            if (!(basisElementsPosition.Count < 2))
            {
                // With at least two positions, draws the cross marker at center and styles it
                // here.
                resultingConfiguration = CreatePoint(center);
                resultingConfiguration.Color = Color;
                resultingConfiguration.StrokeWidth = LineWidth;
                resultingConfiguration.ZOrder = zOrder;
            }
            else
            {
                // With fewer than two positions, returns an empty composite named by the element
                // id, so a configuration object still results.
                resultingConfiguration = new CompositeShapeConfiguration(Element.Id, new List<IShapeBuilderConfiguration>());
            }
            return resultingConfiguration;
        }
    }
}
