/*
 * Builds the drawing configuration for a constraint element from the positions of the objects it
 * refers to. Configure turns each id in BasisObject into a point, using atom coordinates from the
 * environment or, failing that, the middle of a geometric object's bounding box. Process then
 * picks a shape by type: three ellipses for ExclusionSphere, a dashed segment for Distance, or an
 * arc for Angle, where three points give a planar angle and four a dihedral. The arc path runs
 * through CalcArcFromGeometries or CalcDihedralFromGeometries, then CalcPropertiesFromGeometries,
 * then ComputeArc3D, which share the center, start, end and basis fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;

using translator.utils;
using translator.graphics;
using translator.graphics.gradients;
using translator.graphics.shapes.builders.configurations;
using translator.cdxml;
using Point = translator.utils.Point;
using LineCap = translator.graphics.shapes.builders.configurations.LineCap;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Creates a PolygonBuilderConfiguration object for the passed in IParsedObject object.
    /// </summary>
    public class ConstraintProcessor<E> : Properties3DProcessor<E> where E : Environment
    {
        private Point position;//middlle point of the exculsion ellipse
        /// <summary>
        /// Parsed from ConstraintMax in Configure and scaled into the ExclusionSphere radius.
        /// </summary>
        private double constraintMax;
        /// <summary>
        /// The ExclusionSphere radius is constraintMax times the environment bond length divided by
        /// this value.
        /// </summary>
        private static double ANGSTROMS_PER_FIXED_LEN = 1.523;
        /// <summary>
        /// Fraction of the sphere radius used as the short radius of the two flattened ovals.
        /// </summary>
        private static double DEFAULT_OVAL_ECCENTRICITY = 0.4;

        /// <summary>
        /// Pivot and arc end points, set by the angle helpers and read by Process.
        /// </summary>
        private Point center;
        private Point start;
        private Point end;
        /// <summary>
        /// For a dihedral, basis1 and basis2 are the central pair and basis0 and basis3 end up as
        /// the outer ends of the two legs.
        /// </summary>
        private Point basis0;
        private Point basis1;
        private Point basis2;
        private Point basis3;

        //for curved line rotation
        private Point rotatedCenter;
        /// <summary>
        /// Written by ComputeArc3D on every call as intermediate rotation results.
        /// </summary>
        private Point rotatedStart;
        private double startAngle;

        public ConstraintProcessor()
        {

        }

        protected override void Configure()
        {
            base.Configure();
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;
            // The attribute name is read exactly as written, and its value selects the branch in
            // Process.
            this.type = this.Element.GetAttribute("ConstraintTyep");
            this.constraintMax = Double.Parse(this.Element.GetAttribute("ConstraintMax"));
            // Only the outer whitespace is trimmed, so two adjacent spaces produce an empty id
            // that is looked up like any other.
            string[] basisObjects = this.Element.GetAttribute("BasisObject").Trim().Split(' ');

            basisElementsPosition = new List<Point>();
            // An id with neither coordinates nor a geometric object adds no point, so the list can
            // be shorter than the id list and later indexes shift down.
            foreach (String basis in basisObjects)
            {
                String basisCoords = environment.GetCoords(basis.Trim());
                if (basisCoords == null)
                {//this object must be a geometric object
                    ParsedElement geometricObject = environment.GetGeometricPlaneObject(basis.Trim());
                    if (geometricObject != null)
                    {
                        List<Point> boundBox = CDXMLProcessor<E>.ParsePoints(geometricObject.GetAttribute("BoundingBox"), this.Element);
                        Point topLeft = boundBox[0];
                        Point bottomRight = boundBox[1];
                        // Midpoint of the two corners on all three axes; for example, corners
                        // (0,0,0) and (10,4,2) give (5,2,1).
                        Point center = new Point((bottomRight.X - topLeft.X) / 2 + topLeft.X, (bottomRight.Y - topLeft.Y) / 2 + topLeft.Y, (bottomRight.Z - topLeft.Z) / 2 + topLeft.Z);
                        basisElementsPosition.Add(center);
                    }
                }
                else
                {
                    basisElementsPosition.Add(CDXMLProcessor<E>.ParseCoords(environment.GetCoords(basis.Trim()), this.Element));
                }
            }
        }

        protected override void Process()
        {
            // Each branch matches the type exactly. An unknown type, or an Angle with a point
            // count other than three or four, leaves the result null.
            IShapeBuilderConfiguration resultConfiguration = null;
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;

            // Exclusion sphere is implemented as three ovals
            if (this.type.Equals("ExclusionSphere"))
            {
                List<IShapeBuilderConfiguration> constraints = new List<IShapeBuilderConfiguration>();
                position = basisElementsPosition[0];
                // Example: ConstraintMax 3.046 with BondLength 14.4 gives 3.046 × 14.4 / 1.523 =
                // 28.8.
                double radius = this.constraintMax * environment.BondLength / ANGSTROMS_PER_FIXED_LEN;
                // Half the stroke width comes off both radii. With width 1, this gives 28.3 and
                // 28.8 × 0.4 − 0.5 = 11.02.
                double widthRadius = radius - this.width/2;
                double widthOvalRadius = radius*DEFAULT_OVAL_ECCENTRICITY - this.width/2;
                // One circle and two ellipses that put the short radius in the first or the second
                // radius slot, all centred on the first basis position.
                EllipseConfiguration up = new EllipseConfiguration(position, widthRadius, widthRadius, 0);
                EllipseConfiguration right = new EllipseConfiguration(position, widthOvalRadius, widthRadius, 0);
                EllipseConfiguration left = new EllipseConfiguration(position, widthRadius, widthOvalRadius, 0);
                constraints.Add(up);
                constraints.Add(right);
                constraints.Add(left);
                CompositeShapeConfiguration shapelines = new CompositeShapeConfiguration("Constraint", constraints);
                shapelines.Color = this.Color;
                shapelines.StrokeWidth = this.LineWidth;
                
                shapelines.ZOrder = this.zOrder;
                resultConfiguration = shapelines;
            }

            if (this.type.Equals("Distance"))
            {
                Point start = basisElementsPosition[0];
                Point end = basisElementsPosition[1];
                SegmentConfiguration line = new SegmentConfiguration(start, end);
                line.Color = this.Color;
                line.StrokeWidth = this.LineWidth;
                line.IsDashed = true;
                // A dash length of 0 falls back to the environment's HashSpacing.
                if (this.dashLength != 0)
                    line.DashLength = this.dashLength;
                else
                    line.DashLength = environment.HashSpacing;
                line.LineCap = LineCap.Butt;
                line.ZOrder = this.ZOrder;

               resultConfiguration = line;
            }

            if (this.type.Equals("Angle"))
            {
                // Passed as largerSide, so the arc spans the angle GetAngle3D returns and not 2π
                // minus it.
                bool clockwise = false;
                if (basisElementsPosition.Count == 3)
                {
                    // With three points, the middle one is the vertex and the outer two give the
                    // arm directions.
                    CalcArcFromGeometries();
                    List<IShapeBuilderConfiguration> cylinders = new List<IShapeBuilderConfiguration>();
                    List<Point> points = ComputeArc3D(this.center, this.start, this.end, clockwise);
                    SplineConfiguration arcLine = BuildSplineBeziers(points);
                    cylinders.Add(arcLine);

                    CompositeShapeConfiguration shapelines = new CompositeShapeConfiguration("Angle", cylinders);
                    shapelines.Color = this.Color;
                    shapelines.StrokeWidth = this.LineWidth; 
                    shapelines.ZOrder = this.ZOrder;
                    resultConfiguration = shapelines;
                }
                if (basisElementsPosition.Count == 4)
                {
                    CalcDihedralFromGeometries();
                    List<IShapeBuilderConfiguration> cylinders = new List<IShapeBuilderConfiguration>();
                    List<Point> points = ComputeArc3D(this.center, this.start, this.end, clockwise);

                    // This needs at least two arc points. The outer points are overwritten by
                    // their inner neighbours, which are then reused as the ends the straight runs
                    // attach to.
                    Point arcStart = points[1];
                    Point arcEnd = points[points.Count - 2];

                    points[0] = arcStart;
                    points[points.Count-1] = arcEnd;

                    //start basis to arc line
                    points.Insert(0,this.basis3);
                    points.Insert(0, this.basis3);
                    points.Insert(0, this.basis3);
                    points.Add(this.basis0);
                    points.Add(this.basis0);
                    points.Add(this.basis0);

                    //arc line to center line
                    points.Add(arcEnd);
                    points.Add(arcEnd);
                    points.Add(arcEnd);
                    points.Add(center);
                    points.Add(center);
                    points.Add(center);
                    points.Add(arcStart);
                    points.Add(arcStart);
                    points.Add(arcStart);

                    SplineConfiguration arcLine = BuildSplineBeziers(points);
                    cylinders.Add(arcLine);

                    CompositeShapeConfiguration shapelines = new CompositeShapeConfiguration("Angle", cylinders);
                    shapelines.Color = this.Color;
                    shapelines.StrokeWidth = this.LineWidth;
                    shapelines.ZOrder = this.ZOrder;
                    resultConfiguration = shapelines;
                }

            }


            this.ResultingConfiguration = resultConfiguration;
                
        }

        /// <summary>
        /// The center is the midpoint of positions 1 and 2, and the arms point from 1 toward 0 and
        /// from 2 toward 3.
        /// </summary>
        private void CalcDihedralFromGeometries()
        {
            this.basis0 = basisElementsPosition[0];
            this.basis1 = basisElementsPosition[1];
            this.basis2 = basisElementsPosition[2];
            this.basis3 = basisElementsPosition[3];

            this.center = (basisElementsPosition[1].Add(basisElementsPosition[2])).ByScalar(0.5);
            Vector startVec = new Vector(basisElementsPosition[0].Substract(basisElementsPosition[1]));
            Vector endVec = new Vector(basisElementsPosition[3].Substract(basisElementsPosition[2]));

            CalcPropertiesFromGeometries(startVec, endVec);
        }

        private void CalcArcFromGeometries()
        {
            // Zero points keep basis1 and basis2 non-null, so CalcPropertiesFromGeometries still
            // assigns basis0 and basis3. Only the four-point branch of Process reads them.
            this.basis0 = new Point(0,0,0);
            this.basis1 = new Point(0,0,0);
            this.basis2 = new Point(0,0,0);

            this.center = basisElementsPosition[1];
            Vector startVec = new Vector(basisElementsPosition[0].Substract(this.center));
            Vector endVec = new Vector(basisElementsPosition[2].Substract(this.center));

            CalcPropertiesFromGeometries(startVec, endVec);
        }

        private void CalcPropertiesFromGeometries(Vector startVec, Vector endVec)
        {
            CDXMLEnvironment environment = (CDXMLEnvironment)(object)Environment;

            // The arm length is half the mean of the two vector lengths, capped at the bond
            // length. For example, lengths 20 and 30 give 12.5, and a BondLength of 10 caps that
            // at 10.
            double len = (GeometricOperations.Distance(startVec)+GeometricOperations.Distance(endVec)) / 2;
            len = len / 2;

            len = Math.Min(len, environment.BondLength);

            startVec = startVec.Normalize();
            endVec = endVec.Normalize();

            this.start = this.center.Add(startVec.ByScalar(len));
            this.end = this.center.Add(endVec.ByScalar(len));

            //incase it is a dihedral angle, calculate the arc edge once
            if (this.basis1 != null)
            {
                // Each leg's outer end is moved the same distance along its arm from the central
                // atom.
                this.basis0 = this.basis1.Add(startVec.ByScalar(len));
            }
            if (this.basis2 != null)
            {
                this.basis3 = this.basis2.Add(endVec.ByScalar(len));
            }

            // Only the dihedral case goes on; the three-point arc keeps start and end as set
            // above.
            if (this.basisElementsPosition.Count != 3)
            {
                // The central pair sets the plane normal, and PointToPlane's result is subtracted
                // from start and end before they are rescaled.
                Vector normDihedral = new Vector(this.basis1.Substract(this.basis2));
                normDihedral = normDihedral.Normalize();

                Point newStart = PointToPlane(this.start, this.center, normDihedral);
                this.start = this.start.Substract(newStart);

                Point newEnd = PointToPlane(this.end, this.center, normDihedral);
                this.end = this.end.Substract(newEnd);

                // Both ends are pulled to the shorter of their distances from center, so the arc
                // has a single radius.
                len = Math.Min((GeometricOperations.Distance(this.start, this.center)), (GeometricOperations.Distance(this.end, this.center)));

                startVec = new Vector(this.start.Substract(this.center));
                startVec = startVec.Normalize();

                this.start = center.Add(startVec.ByScalar(len));

                endVec = new Vector(this.end.Substract(this.center));
                endVec = endVec.Normalize();

                this.end = center.Add(endVec.ByScalar(len));

                // Each leg line is intersected with a line through the arc end running along
                // basis1 − center. A NaN X or Y keeps the earlier basis point.
                Point intersection1 = GeometricOperations.Intersection(
                    this.basis0,
                    this.basis1,
                    start,
                    start.Add(this.basis1).Substract(this.center));

                if (!Double.IsNaN(intersection1.X) && !Double.IsNaN(intersection1.Y))
                {
                    this.basis0 = intersection1;
                }

                Point intersection2 = GeometricOperations.Intersection(
                    this.basis3,
                    this.basis2,
                    end,
                    end.Add(this.basis1).Substract(this.center));

                if (!Double.IsNaN(intersection2.X) && !Double.IsNaN(intersection2.Y))
                {
                    this.basis3 = intersection2;
                }
            }
      
        }

        /// <summary>
        /// Moves center to the origin and rotates so the arc can be computed in two dimensions,
        /// then maps each point back through the inverse transform.
        /// </summary>
        private List<Point> ComputeArc3D(Point center, Point startPoint, Point endPoint, bool largerSide) 
        {
            List<Point> arcPoints;

            Vector startV = new Vector(startPoint.Substract(center));
            Vector endV = new Vector(endPoint.Substract(center));


            //rotation axis
            Vector rotAxis = new Vector(GeometricOperations.CrossProduct(startV, endV));

            double angle = GeometricOperations.GetAngle3D(startV, endV);
            if (largerSide)
                angle = 2 * Math.PI - angle;

            //create matrix to change coordinates to local
            Matrix3D transform = new Matrix3D();
            transform.Translate(-center.X, -center.Y, -center.Z);

            // A cross product of exactly zero means the arms are parallel and there is no axis to
            // align, so only a Z rotation is applied.
            if (GeometricOperations.Distance(rotAxis) == 0)
            {
                //if the direction is the same, we only need to rotate by z
                transform.RotateZ(-Math.Atan2(startV.Z, startV.X));
            }
            else
            {
                //first rotate to put x axis vector in y=0 plane 
                transform.RotateX(Math.Atan2(rotAxis.Y, rotAxis.Z));

                //then rotate to be oriented to y+1
                Point rotY = transform.Transform(center.Add(rotAxis));
                // Because the transform first translates by −center, transforming center + rotAxis
                // yields the axis direction after the X rotation.
                transform.RotateY(-Math.Atan2(rotY.X , (rotY.Z)));
            }


            //check rotation matrix
            rotatedCenter = transform.Transform(center);
            rotatedStart = transform.Transform(startPoint);

            startAngle = Math.Atan2(rotatedStart.Y - rotatedCenter.Y,
                  rotatedStart.X - rotatedCenter.X);

            // Example: a rotated start along +X gives startAngle 0 and startTemp 90, and an angle
            // of π/3 gives a non-negative sweep of 60.
            double startTemp = (startAngle * 180.0 / Math.PI) + 90; //convert radians to degrees
            double sweepingAngleTemp = -angle * 180.0 / Math.PI; //convert radians to degrees
            if (sweepingAngleTemp < 0)
                sweepingAngleTemp = -sweepingAngleTemp;

            // The start passed on is rebuilt on the +X side of rotatedCenter at
            // Distance(rotatedStart).
            rotatedStart = rotatedCenter.Add(new Point(GeometricOperations.Distance(rotatedStart), 0));
            
            List<Point> arcPoints1 = CalculateTransformedArcPoints(rotatedCenter, rotatedStart, startTemp, sweepingAngleTemp);
            foreach (Point p in arcPoints1)
            {
                // The returned points are updated in place with the back-transformed X and Y.
                Point tranP = transform.InverseMatrix.Transform(p);
                p.X = tranP.X;
                p.Y = tranP.Y;
            }

            arcPoints = arcPoints1;

            return arcPoints;


        }

        /// <summary>
        /// Only these fields are reset; the angle helpers overwrite center, start, end and the
        /// basis points before reading them.
        /// </summary>
        protected override void Cleanup()
        {
            position = null;
            type = null;
            constraintMax = 0;
            
            base.Cleanup();
        }


    }

}
