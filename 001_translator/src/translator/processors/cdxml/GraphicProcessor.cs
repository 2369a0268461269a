/*
 * Adds oval geometry to the spline processors. Configure reads the Center3D, MajorAxisEnd3D and
 * MinorAxisEnd3D points and a shadow size. GetMatrix builds from those points an affine transform
 * that maps the oval's two axes to perpendicular axes of equal length.
 * CalculateTransformedOvalPoints produces twelve points, four anchors each with a point before and
 * after, from a center and an edge point. Both matrices are stored in fields on their first
 * request, so they reflect the three points present at that moment.
 */
using System;
using System.Collections.Generic;


using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    public abstract class GraphicProcessor<E> : SplineProcessor<E>
        where E : translator.Environment
    {
        #region Public Constants
        public const double DEFAULT_OVAL_ECCENTRICITY = 0.4;
        public const double DEFAULT_SHADOW_SIZE = 4.0;
        #endregion

        #region Protected Fields

        protected Point center;
        protected Point majorAxisEnd;
        protected Point minorAxisEnd;

        protected double shadowSize;

        protected Matrix3D matrix;
        protected Matrix3D inverseMatrix;
        #endregion

        #region Public Properties

        public Point Center
        {
            get { return center; }
            set { center = value; }
        }

        public Point MajorAxisEnd
        {
            get { return majorAxisEnd; }
            set { majorAxisEnd = value; }
        }

        public Point MinorAxisEnd
        {
            get { return minorAxisEnd; }
            set { minorAxisEnd = value; }
        }

        public double ShadowSize
        {
            get { return shadowSize; }
            set { shadowSize = value; }
        }

        #endregion

        #region Constructors

        public GraphicProcessor() : base() { }


        #endregion

        #region Protected Methods

        protected override void Configure()
        {
            base.Configure();

            // Absent axis attributes leave the corresponding point fields unchanged.
            calculateBasicAttributes();

            if (this.Element.HasAttribute("ShadowSize"))
            {
                // The attribute is divided by 100, so 400 becomes 4.0, equal to
                // DEFAULT_SHADOW_SIZE. Without the attribute, only the inherited shadowed flag
                // brings in the default, and otherwise shadowSize keeps its value.
                this.shadowSize = double.Parse(this.Element.GetAttribute("ShadowSize"))/100;
            }
            else if (this.shadowed)
            {
                this.shadowSize = DEFAULT_SHADOW_SIZE;
            }
        }

        protected override void Cleanup()
        {
            this.center = null;
            this.majorAxisEnd = null;
            this.minorAxisEnd = null;

            this.shadowSize = 0;

            base.Cleanup();
        }

        protected virtual void calculateBasicAttributes()
        {
            ParsedElement element = this.Element;

            if (element.HasAttribute("Center3D"))
            {
                this.center = CDXMLProcessor<E>.ParseCoords(element.GetAttribute("Center3D"), element);
            }
            if (element.HasAttribute("MajorAxisEnd3D"))
            {
                this.majorAxisEnd = CDXMLProcessor<E>.ParseCoords(element.GetAttribute("MajorAxisEnd3D"), element);
            }
            if (element.HasAttribute("MinorAxisEnd3D"))
            {
                this.minorAxisEnd = CDXMLProcessor<E>.ParseCoords(element.GetAttribute("MinorAxisEnd3D"), element);
            }
        }

        protected Matrix3D GetMatrix()
        {
            if (this.matrix == null)
            {
                // Needs center, majorAxisEnd and minorAxisEnd to be set, because the three-point
                // overload reads their coordinates directly.
                this.matrix = GetMatrix(this.minorAxisEnd, this.majorAxisEnd, this.center);
            }

            return this.matrix;
        }

        protected Matrix3D GetMatrix(Point minorAxisEnd, Point majorAxisEnd, Point center)
        {
            Matrix3D matrix = new Matrix3D();

            //compute the matrix needed to affine-transform the provided coordinates
            //to 2D to match those specified by the file

            matrix.Translate(-center.X, -center.Y, -center.Z);

            double v1X = majorAxisEnd.X - center.X;
            double v1Y = majorAxisEnd.Y - center.Y;
            double v1Z = majorAxisEnd.Z - center.Z;

            // Under a rotation about X, the angle -atan2(Z, Y) brings the major vector's Z to
            // zero, and under a rotation about Z, -atan2(Y, X) then brings its Y to zero, leaving
            // it on the X axis. A major axis already along X skips both steps.
            if ((v1Y != 0) || (v1Z != 0))
            {
                if (v1Z != 0)
                {
                    double rX = -Math.Atan2(v1Z, v1Y);
                    matrix.RotateX(rX);
                }

                Point v1Prime = matrix.Transform(majorAxisEnd);

                if (!(v1Prime.Y == 0))
                {
                    double rZ = -Math.Atan2(v1Prime.Y, v1Prime.X);
                    matrix.RotateZ(rZ);
                }
            }

            // The minor end goes through the matrix built so far. A further X rotation removes its
            // Z part, and because it turns about X it leaves the major axis in place.
            Point V2 = matrix.Transform(minorAxisEnd);

            if (V2.Z != 0)
            {
                double rX = -Math.Atan2(V2.Z, V2.Y);
                matrix.RotateX(rX);

                V2 = matrix.Transform(minorAxisEnd);
            }

            if (V2.X != 0)
            {
                // Skewing by -atan2(X, Y) moves the minor end onto the Y axis, making the two axes
                // perpendicular.
                double skewY = -Math.Atan2(V2.X, V2.Y);
                matrix.SkewY(skewY, 0);

                V2 = matrix.Transform(minorAxisEnd);
            }

            // Scaling Y by d1 / d2 gives both axes the major length. Example: center at the
            // origin, major end (10, 0, 0), minor end (0, 4, 0); no rotation or skew is needed, d2
            // = 4 and d1 = 10, so Y is scaled by 2.5 and the minor end maps to (0, 10). A
            // zero-length minor axis skips the scale.
            double d2 = GeometricOperations.Distance(V2);
            
            if (d2 != 0)
            {
                double d1 = GeometricOperations.Distance(v1X, v1Y, v1Z);
                matrix.ScaleXYZ(1, d1 / d2, 1);    
            }

            // Moves back to the original center in X and Y only, with a Z offset of 0.
            matrix.Translate(center.X, center.Y, 0);

            return matrix;
        }

        protected Matrix3D GetInverseMatrix()
        {
            if (this.inverseMatrix == null)
            {
                // Inverts the stored forward matrix, so it matches whatever GetMatrix returned
                // first.
                this.inverseMatrix = GetMatrix().InverseMatrix;
            }

            return this.inverseMatrix;
        }

        /// <summary>
        /// p2 is edge minus center, and p3 is p2 turned a quarter turn, (Y, -X), then scaled by
        /// eccentricity. p4 and p5 are the same two vectors shortened by a fixed factor and serve
        /// as offsets from each anchor to its neighbours.
        /// </summary>
        protected List<Point> CalculateTransformedOvalPoints(Point center, Point edge, double eccentricity)
        {
            List<Point> eShapes = new List<Point>(12);
            Point p2 = new Point(), p3 = new Point(), p4 = new Point(), p5 = new Point();

            p2.X = edge.X - center.X;
            p2.Y = edge.Y - center.Y;

            // An eccentricity of exactly 1 gives a circle: p2 is replaced by a vertical vector of
            // the same length that keeps the sign of its Y, and p3 becomes the matching horizontal
            // vector. Example: center (0, 0) and edge (3, 4) give p2 = (0, 5) and p3 = (5, 0).
            if (eccentricity != 1)
            {
                p3.X = p2.Y * eccentricity;
                p3.Y = -p2.X * eccentricity;
            }
            else
            {
                p2.Y = GeometricOperations.Distance(p2, new Point(0, 0)) * (p2.Y < 0 ? -1 : 1);
                p2.X = 0;
                p3.X = p2.Y;
                p3.Y = 0;
            }

            p4.X = 0.55197 * p2.X;
            p4.Y = 0.55197 * p2.Y;
            p5.X = 0.55197 * p3.X;
            p5.Y = 0.55197 * p3.Y;

            //create segment
            Point p = center.Substract(p3);
            // Anchors come in the order center - p3, center + p2, center + p3, center - p2, and
            // each is added as previous neighbour, anchor, next neighbour. Example: center (0, 0),
            // edge (10, 0), eccentricity 0.4 give p3 = (0, -4), so the first anchor is (0, 4) with
            // neighbours (-5.5197, 4) and (5.5197, 4).
            eShapes.Add(p.Substract(p4));
            eShapes.Add(p);
            eShapes.Add(p.Add(p4));

            //add segment
            p = center.Add(p2);
            eShapes.Add(p.Substract(p5));
            eShapes.Add(p);
            eShapes.Add(p.Add(p5));

            //subtract segment
            p = center.Add(p3);
            eShapes.Add(p.Add(p4));
            eShapes.Add(p);
            eShapes.Add(p.Substract(p4));

            //subtract segment
            p = center.Substract(p2);
            eShapes.Add(p.Add(p5));
            eShapes.Add(p);
            eShapes.Add(p.Substract(p5));

            return eShapes;
        }

        #endregion
    }
}
