using System;
using System.Collections.Generic;

using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// An arrow head as a spline. The tip is topPoint; the corners lie width to either side of
    /// endPoint, the point of the shaft at the head's length behind the tip; angle is the
    /// direction of the shaft toward the tip. The side at angle + pi/2 is the right side: a half
    /// head has only the corner of its side.
    /// </summary>
    public class ArrowHeadConfiguration : SplineConfiguration
    {
        public ArrowHeadConfiguration(List<Point> points, bool isClosed)
            : base(points, isClosed)
        {
        }

        /// <summary>
        /// A closed head: tip, corners and the notch between the corners on the shaft. The notch
        /// lies ahead of basePoint by factor times the head's length, so a factor of 0 puts it at
        /// basePoint.
        /// </summary>
        public static ArrowHeadConfiguration GetArrowHeadShape(Point basePoint, Point topPoint, Point endPoint,
            double width, double angle, double factor, bool rightSide, bool leftSide)
        {
            Point notch = GeometricOperations.Offset(basePoint, angle,
                GeometricOperations.Distance(endPoint, topPoint) * factor);

            List<Point> points = new List<Point>();
            points.Add(topPoint);
            if (rightSide || !leftSide)
            {
                points.Add(GeometricOperations.Offset(endPoint, angle + Math.PI / 2, width));
            }
            points.Add(notch);
            if (leftSide || !rightSide)
            {
                points.Add(GeometricOperations.Offset(endPoint, angle - Math.PI / 2, width));
            }
            return new ArrowHeadConfiguration(points, true);
        }

        /// <summary>
        /// An open head of two strokes that meet at the tip, or one stroke for a half head.
        /// </summary>
        public static ArrowHeadConfiguration GetFullArrowHeadAngle(Point topPoint, Point endPoint,
            double width, double angle, bool rightSide, bool leftSide)
        {
            List<Point> points = new List<Point>();
            if (rightSide || !leftSide)
            {
                points.Add(GeometricOperations.Offset(endPoint, angle + Math.PI / 2, width));
            }
            points.Add(topPoint);
            if (leftSide || !rightSide)
            {
                points.Add(GeometricOperations.Offset(endPoint, angle - Math.PI / 2, width));
            }
            return new ArrowHeadConfiguration(points, false);
        }
    }
}
