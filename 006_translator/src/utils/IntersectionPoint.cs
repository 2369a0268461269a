/*
 * Extends Point with the id of a line and the angles of the two lines that cross there, and can
 * build four corner points around the crossing. CreateBound must run before GetOppositePoint,
 * which indexes the corner list directly. FindClosestBound returns null before any corners exist,
 * and GetOppositePoint returns null when the given point matches no corner.
 */
using System;
using System.Collections.Generic;

namespace translator.utils
{
    public class IntersectionPoint : Point
    {
        private string myId;
        private double myAlphaAngle;
        private double myBetaAngle;
        private List<Point> myBoundIntersection = new List<Point>();

        public IntersectionPoint(string id, double x, double y, double alphaAngel, double betaAngle) : this(id, x, y, 0, alphaAngel, betaAngle)
        {
        }

        public IntersectionPoint(string id, double x, double y, double z, double alphaAngel, double betaAngle) : base(x, y, z, false)
        {
            myId = id;
            myAlphaAngle = alphaAngel;
            myBetaAngle = betaAngle;
        }

        /// <summary>
        /// Copies the coordinates, omit flag, id and angles, but the copy starts with an empty
        /// corner list.
        /// </summary>
        public IntersectionPoint(IntersectionPoint point) : base(point.X, point.Y, point.Z, point.IsOmited)
        {
            myId = point.Id;
            myAlphaAngle = point.AlphaAngle;
            myBetaAngle = point.BetaAngle;
        }

        virtual public void CreateBound(double curveSpacing)
        {
            // Corners are built only once; later calls, even with a different spacing, change
            // nothing.
            if (myBoundIntersection.Count == 0)
            {
                // Each corner moves curveSpacing along AlphaAngle and then along BetaAngle with
                // the signs shown. E.g. center (0,0), alpha 0, beta π/2 and spacing 1 give about
                // (1,1), (-1,1), (1,-1), (-1,-1).
                myBoundIntersection.Add(GeometricOperations.Offset(GeometricOperations.Offset(this, AlphaAngle, curveSpacing), BetaAngle, curveSpacing));
                myBoundIntersection.Add(GeometricOperations.Offset(GeometricOperations.Offset(this, AlphaAngle, - curveSpacing), BetaAngle, curveSpacing));
                myBoundIntersection.Add(GeometricOperations.Offset(GeometricOperations.Offset(this, AlphaAngle, curveSpacing), BetaAngle, - curveSpacing));
                myBoundIntersection.Add(GeometricOperations.Offset(GeometricOperations.Offset(this, AlphaAngle, - curveSpacing), BetaAngle, - curveSpacing));
            }
        }

        virtual public Point FindClosestBound(Point point)
        {
            Point returnValue = null;
            double minorDistance = double.MaxValue;
            foreach (Point boundPoint in myBoundIntersection)
            {
                double distance = GeometricOperations.Distance(boundPoint, point);
                // The strict comparison keeps the first of equally close corners.
                if (distance < minorDistance)
                {
                    returnValue = new Point(boundPoint);
                    minorDistance = distance;
                }
            }
            return returnValue;
        }

        virtual public Point GetOppositePoint(Point cornerPoint)
        {
            Point oppositePoint = null;
            // Pairs corners whose two offset signs are both flipped, 0 with 3 and 1 with 2, so the
            // result lies across the crossing from the given corner.
            if (cornerPoint.Equals(myBoundIntersection[0]))
            {
                oppositePoint = new Point(myBoundIntersection[3]);
            }
            else if (cornerPoint.Equals(myBoundIntersection[1]))
            {
                oppositePoint = new Point(myBoundIntersection[2]);
            }
            else if (cornerPoint.Equals(myBoundIntersection[2]))
            {
                oppositePoint = new Point(myBoundIntersection[1]);
            }
            else if (cornerPoint.Equals(myBoundIntersection[3]))
            {
                oppositePoint = new Point(myBoundIntersection[0]);
            }
            return oppositePoint;
        }

        public double AlphaAngle
        {
            get
            {
                return myAlphaAngle;
            }

        }

        public double BetaAngle
        {
            get
            {
                return myBetaAngle;
            }

        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers affect this point.
        /// </summary>
        public List<Point> BoundIntersection
        {
            get
            {
                return myBoundIntersection;
            }

        }

        public string Id
        {
            get
            {
                return myId;
            }

        }
    }
}
