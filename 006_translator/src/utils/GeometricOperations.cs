using System;
using System.Collections.Generic;

namespace translator.utils
{
	/// <summary>
	/// Static helpers for planar and 3D geometry. Angles are in radians and measured from the
	/// positive x axis, with vertical lines handled through a large finite slope rather than
	/// infinity.
	/// </summary>
	public class GeometricOperations
	{
		/// <summary> This constant is used to indicate an infinite slope
		/// 
		/// </summary>
		private const double INFINITE = 5e+7;
		
		/// <summary> This constant is used with the function to do comparisons allowing
		/// an error precision
		/// 
		/// </summary>
		private const double COMPARE_PRECISION = 1e-5;
		
		/// <summary> Contains the factor to convert from degrees to radians
		/// 
		/// </summary>
		private const double VALUE_RADIANS = System.Math.PI / 180;
		
		/// <summary> Contains the factor to convert from radians to degrees
		/// 
		/// </summary>
		private const double VALUE_DEGREES = 180 / System.Math.PI;
		
		/// <summary> Thirty degrees in radians
		/// 
		/// </summary>
		public const double THIRTY_DEGREE_RADIAN_VALUE = System.Math.PI / 6;
		
		public static double DegreesToRadians(double angleInDegrees)
		{
			return angleInDegrees * VALUE_RADIANS;
		}
		
		
		public static double RadiansToDegrees(double angleInRadians)
		{
			return angleInRadians * VALUE_DEGREES;
		}
		
		public static double Angle(Line segment)
		{
			return Angle(segment.Begin.X, segment.Begin.Y, segment.End.X, segment.End.Y);
		}
		
		public static double Angle(Point point1, Point point2)
		{
			return Angle(point1.X, point1.Y, point2.X, point2.Y);
		}
		
		/// <summary>
		/// Returns an angle in (-pi/2, 3pi/2). Atan alone cannot tell the two directions of a line
		/// apart, so pi is added when the segment runs towards smaller x; for example
		/// (0,0)-&gt;(-1,-1) gives atan(1)+pi = 5pi/4.
		/// </summary>
		public static double Angle(double xPoint1, double yPoint1, double xPoint2, double yPoint2)
		{
			double result;
			double slope = Slope(xPoint1, yPoint1, xPoint2, yPoint2);
			
			// In C# Tan^-1 returns
			// from - (pi) / 2 to + (pi) / 2
			result = System.Math.Atan(slope);
			
			// If the object is going towards counterclockwise
			if (xPoint1 > xPoint2)
			{
				result += System.Math.PI;
			}
			
			return result;
		}
		
		/// <summary>
		/// Wraps the sum back into the same (-pi/2, 3pi/2] range that Angle produces, by adding or
		/// removing one full turn. Only one turn is corrected, so inputs more than 2pi outside the
		/// range stay outside it.
		/// </summary>
		public static double AddAngle(double originalAngle, double angle)
		{
			double result = originalAngle + angle;
			if (result > ((System.Math.PI) / 2) * 3)
			{
				result -= System.Math.PI * 2;
			}
			else if (result < - System.Math.PI / 2)
			{
				result += System.Math.PI * 2;
			}
			return result;
		}
		
		public static double SubstractAngle(double originalAngle, double angle)
		{
			return AddAngle(originalAngle, - angle);
		}
		
		public static double Slope(Line segment)
		{
			return Slope(segment.Begin.X, segment.Begin.Y, segment.End.X, segment.End.Y);
		}
		
		/// <summary>
		/// A vertical segment returns +/-INFINITE (5e7) instead of dividing by zero, with the sign
		/// following the y direction, so Atan of it lands close to +/-pi/2 and Angle still works.
		/// </summary>
		public static double Slope(double xPoint1, double yPoint1, double xPoint2, double yPoint2)
		{
			if (xPoint2 - xPoint1 == 0)
			{
				if (yPoint2 < yPoint1)
				{
					return - INFINITE;
				}
				else
					return INFINITE;
			}
			else
				return (yPoint2 - yPoint1) / (xPoint2 - xPoint1);
		}
		
		public static double SlopeIntercept(Line segment)
		{
			return SlopeIntercept(segment.Begin.X, segment.Begin.Y, segment.Slope);
		}
		
		/// <summary>
		/// Y intercept b of y = slope*x + b through (x, y).
		/// </summary>
		public static double SlopeIntercept(double x, double y, double slope)
		{
			return (y - slope * x);
		}
		
		public static Point Offset(Point beginPoint, double angle, double offset)
		{
			return Offset(beginPoint.X, beginPoint.Y, angle, offset);
		}
		
		/// <summary>
		/// Moves a point by offset along the direction angle. A negative offset moves it the
		/// opposite way.
		/// </summary>
		public static Point Offset(double xBeginPoint, double yBeginPoint, double angle, double offset)
		{
			double xOffset = offset * System.Math.Cos(angle);
			double yOffset = offset * System.Math.Sin(angle);
			return new Point(xBeginPoint + xOffset, yBeginPoint + yOffset);
		}
		
		public static double Distance(Point point)
		{
			return Distance(point.X, point.Y, point.Z);
		}
		
		public static double Distance(double xPoint, double yPoint)
		{
			return Distance(xPoint, yPoint, 0);
		}
		
		/// <summary>
		/// Distance from the origin.
		/// </summary>
		public static double Distance(double xPoint, double yPoint, double zPoint)
		{
			return Distance(xPoint, yPoint, zPoint, 0, 0, 0);
		}
		
		public static double Distance(Point point1, Point point2)
		{
			return Distance(point1.X, point1.Y, point2.X, point2.Y);
		}
		
		public static double Distance(double xPoint1, double yPoint1, double xPoint2, double yPoint2)
		{
			return Distance(xPoint1, yPoint1, 0, xPoint2, yPoint2, 0);
		}
		
		public static double Distance(double xPoint1, double yPoint1, double zPoint1, double xPoint2, double yPoint2, double zPoint2)
		{
			return System.Math.Sqrt(System.Math.Pow(xPoint1 - xPoint2, 2) + System.Math.Pow(yPoint1 - yPoint2, 2) + System.Math.Pow(zPoint1 - zPoint2, 2));
		}
		
		public static double SignedDistance(Point point1, Point point2, double lineAngle)
		{
			return SignedDistance(point1.X, point1.Y, point2.X, point2.Y, lineAngle);
		}
		
		/// <summary>
		/// The distance is negative unless the direction from point1 to point2 matches lineAngle
		/// within COMPARE_PRECISION. That tells whether point2 lies ahead of point1 along the line
		/// or behind it.
		/// </summary>
		public static double SignedDistance(double xPoint1, double yPoint1, double xPoint2, double yPoint2, double lineAngle)
		{
			double distance = Distance(xPoint1, yPoint1, xPoint2, yPoint2);
			double angle = Angle(xPoint1, yPoint1, xPoint2, yPoint2);
			if (System.Math.Abs(lineAngle - angle) > COMPARE_PRECISION)
			{
				distance *= - 1;
			}
			return distance;
		}
		
		public static Point Intersection(Point beginSegment1, Point endSegment1, Point beginSegment2, Point endSegment2)
		{
			return Intersection(beginSegment1.X, beginSegment1.Y, endSegment1.X, endSegment1.Y, beginSegment2.X, beginSegment2.Y, endSegment2.X, endSegment2.Y);
		}
		
		/// <summary>
		/// Intersects the infinite lines through both segments, not the segments themselves.
		/// Parallel lines give a zero denominator, so the result is NaN or Infinity. Vertical lines
		/// are only approximated through the finite INFINITE slope.
		/// </summary>
		public static Point Intersection(double beginXSegment1, double beginYSegment1, double endXSegment1, double endYSegment1, double beginXSegment2, double beginYSegment2, double endXSegment2, double endYSegment2)
		{
			
			double slopeLine1 = Slope(beginXSegment1, beginYSegment1, endXSegment1, endYSegment1);
			double slopeLine2 = Slope(beginXSegment2, beginYSegment2, endXSegment2, endYSegment2);
			
			double yIntercep1 = beginYSegment1 - slopeLine1 * beginXSegment1;
			double yIntercep2 = beginYSegment2 - slopeLine2 * beginXSegment2;
			
			double xResult = ((yIntercep2 - yIntercep1) / (slopeLine1 - slopeLine2));
			double yResult = slopeLine1 * xResult + yIntercep1;
			
			return new Point(xResult, yResult);
		}
		
		public static Point ForceIntersection(Point beginSegment1, Point endSegment1, Point beginSegment2, Point endSegment2)
		{
			return ForceIntersection(beginSegment1.X, beginSegment1.Y, endSegment1.X, endSegment1.Y, beginSegment2.X, beginSegment2.Y, endSegment2.X, endSegment2.Y);
		}
		
		
		/// <summary>
		/// Like Intersection, but a NaN or infinite coordinate is replaced by the matching end
		/// coordinate of segment 1, so callers always get finite numbers.
		/// </summary>
		public static Point ForceIntersection(double beginXSegment1, double beginYSegment1, double endXSegment1, double endYSegment1, double beginXSegment2, double beginYSegment2, double endXSegment2, double endYSegment2)
		{
			Point p = Intersection(beginXSegment1, beginYSegment1, endXSegment1, endYSegment1, beginXSegment2, beginYSegment2, endXSegment2, endYSegment2);
			
			double xResult = p.X;
			double yResult = p.Y;
			
			if (System.Double.IsNaN(xResult) || System.Double.IsInfinity(xResult))
			{
				// Note that segment 1 is the one that extends
				xResult = endXSegment1;
			}
			if (System.Double.IsNaN(yResult) || System.Double.IsInfinity(yResult))
			{
				// Note that segment 1 is the one that extends
				yResult = endYSegment1;
			}
			
			return new Point(xResult, yResult);
		}
		
		/// <summary>
		/// The quadrants are numbered clockwise from upper right: Second is x &gt;= center with y
		/// below it, and Fourth is x left with y at or above. Points on an axis count towards the
		/// &gt;= side.
		/// </summary>
		public static Quadrant quadrant(double xCenter, double yCenter, double x, double y)
		{
			Quadrant result = Quadrant.First;
			
			if (x >= xCenter && y >= yCenter)
			{
				result = Quadrant.First;
			}
			else if (x >= xCenter && y < yCenter)
			{
				result = Quadrant.Second;
			}
			else if (x < xCenter && y < yCenter)
			{
				result = Quadrant.Third;
			}
			else if (x < xCenter && y >= yCenter)
			{
				result = Quadrant.Fourth;
			}
			
			return result;
		}
		
		/// <summary>
		/// Calculates the cross product of two 2D coordinates.
		/// 
		/// </summary>
		/// <param name="xBegin">The x coordinate of the first point.
		/// </param>
		/// <param name="yBegin">The y coordinate of the first point.
		/// </param>
		/// <param name="xEnd">The x coordinate of the second point.
		/// </param>
		/// <param name="yEnd">The y coordinate of the second point.
		/// </param>
		/// <param name="xExternalPoint">The x coordinate of the external point.
		/// </param>
		/// <param name="yExternalPoint">The y coordinate of the external point.
		/// </param>
		public static double Orientation(double xBegin, double yBegin, double xEnd, double yEnd, double xExternalPoint, double yExternalPoint)
		{
			// Positive, negative or zero as the external point lies on one side of begin->end, the
			// other side, or on the line.
			return (xBegin - xExternalPoint) * (yEnd - yExternalPoint) - (xEnd - xExternalPoint) * (yBegin - yExternalPoint);
		}
		
		/// <summary>
		/// Finds the cosine of the angle segment1
		/// 
		/// </summary>
		/// <param name="xPoint1">
		/// X coordinate of the first end of the segment1
		/// </param>
		/// <param name="yPoint1">
		/// Y coordinate of the first end of the segment1
		/// </param>
		/// <param name="xPoint2">
		/// X coordinate of the second end of the segment1
		/// </param>
		/// <param name="yPoint2">
		/// Y coordinate of the second end of the segment1
		/// </param>
		/// <param name="xPoint3">
		/// X coordinate of the first end of the segment2
		/// </param>
		/// <param name="yPoint3">
		/// Y coordinate of the first end of the segment2
		/// </param>
		public static double Cosine(Point point1, Point point2, Point point3)
		{
			return Cosine(point1.X, point1.Y, point2.X, point2.Y, point3.X, point3.Y);
		}
		
		/// <summary>
		/// Finds the cosine of the angle segment1
		/// 
		/// </summary>
		/// <param name="xPoint1">
		/// X coordinate of the first end of the segment1
		/// </param>
		/// <param name="yPoint1">
		/// Y coordinate of the first end of the segment1
		/// </param>
		/// <param name="xPoint2">
		/// X coordinate of the second end of the segment1
		/// </param>
		/// <param name="yPoint2">
		/// Y coordinate of the second end of the segment1
		/// </param>
		/// <param name="xPoint3">
		/// X coordinate of the first end of the segment2
		/// </param>
		/// <param name="yPoint3">
		/// Y coordinate of the first end of the segment2
		/// </param>
		public static double Cosine(double xPoint1, double yPoint1, double xPoint2, double yPoint2, double xPoint3, double yPoint3)
		{
			// Law of cosines for the angle at point2. If either side adjoining point2 is shorter
			// than 1 unit (squared length < 1), 0 is returned instead of dividing by a tiny
			// length.
			double d1 = Distance(xPoint1, yPoint1, xPoint2, yPoint2);
			double w1 = System.Math.Pow(d1, 2);
			double d2 = Distance(xPoint2, yPoint2, xPoint3, yPoint3);
			double w2 = System.Math.Pow(d2, 2);
			double cosine;
			
			if (w1 < 1 || w2 < 1)
			{
				cosine = 0;
			}
			else
			{
				double d3 = Distance(xPoint1, yPoint1, xPoint3, yPoint3);
				double w3 = System.Math.Pow(d3, 2);
				double a = w1 + w2 - w3;
				double b = d1 * d2;
				cosine = a / (2 * b);
			}
			
			return cosine;
		}
		
		/// <summary> This method indicates if a point is in the inner side of a triangle.
		/// <param name="triangleVertixA">The first vertix of the triangle.</param>
		/// <param name="triangleVertixA">The second vertix of the triangle.</param>
		/// <param name="triangleVertixA">The third vertix of the triangle.</param>
		/// <param name="testPoint">The point to be tested.</param>
		/// 
		/// </summary>
		
		public static bool IsInsideTriangle(Point triangleVertixA, Point triangleVertixB, Point triangleVertixC, Point testPoint)
		{
			// The three edge cross products must share a sign for the point to be inside. A point
			// on an edge gives zero and is reported outside.
			double cross1 = (testPoint.Y - triangleVertixA.Y) * (triangleVertixB.X - triangleVertixA.X) - (testPoint.X - triangleVertixA.X) * (triangleVertixB.Y - triangleVertixA.Y);
			double cross2 = (testPoint.Y - triangleVertixC.Y) * (triangleVertixA.X - triangleVertixC.X) - (testPoint.X - triangleVertixC.X) * (triangleVertixA.Y - triangleVertixC.Y);
			double cross3 = (testPoint.Y - triangleVertixB.Y) * (triangleVertixC.X - triangleVertixB.X) - (testPoint.X - triangleVertixB.X) * (triangleVertixC.Y - triangleVertixB.Y);
			
			return cross1 * cross3 > 0 && cross3 * cross2 > 0;
		}
		
		/// <summary>
		/// Calculates the distance between a point and a line.
		/// <param name="testPoint">The test point.</param>
		/// <param name="line">The line.</param>
		/// </summary>
		/// 
		public static double DistanceToLine(Point testPoint, Line line)
		{
			// Perpendicular distance to the infinite line, |cross| / |direction|. A zero-length
			// line divides by zero.
			double Dx = line.End.X - line.Begin.X;
			double Dy = line.End.Y - line.Begin.Y;
			double n1 = System.Math.Pow(Dx, 2) + System.Math.Pow(Dy, 2);
			
			double Dtx = testPoint.X - line.Begin.X;
			double Dty = testPoint.Y - line.Begin.Y;
			
			double n2 = System.Math.Pow(Dtx * Dy - Dty * Dx, 2);
			
			return System.Math.Sqrt(System.Math.Abs(n2 / n1));
		}
		
		public static Point RealIntersection(Point beginSegment1, Point endSegment1, Point beginSegment2, Point endSegment2)
		{
			double angle1 = Angle(beginSegment1, endSegment1);
			double distance1 = Distance(beginSegment1, endSegment1);
			double angle2 = Angle(beginSegment2, endSegment2);
			double distance2 = Distance(beginSegment2, endSegment2);
			Point intersectionPoint = Intersection(beginSegment1, endSegment1, beginSegment2, endSegment2);
			// The intersection counts only if it lies strictly past each segment's begin and no
			// farther than its end, so a touch at a begin point is rejected. Parallel lines give a
			// non-finite point that fails these tests.
			double signedDistance1 = SignedDistance(beginSegment1, intersectionPoint, angle1);
			double signedDistance2 = SignedDistance(beginSegment2, intersectionPoint, angle2);
			if (!(signedDistance1 > 0 && signedDistance1 <= distance1 && signedDistance2 > 0 && signedDistance2 <= distance2))
			{
				intersectionPoint = null;
			}
			return intersectionPoint;
		}
		
		/// <summary>
		/// True if any segment in the first list truly crosses any segment in the second. The loops
		/// do not stop at the first hit.
		/// </summary>
		public static bool RealIntersection(List<Line> lines1, List<Line> lines2)
		{
			bool returnValue = false;
			foreach (Line segment1 in lines1)
			{
				foreach (Line segment2 in lines2)
				{
					Point p = RealIntersection(segment1.Begin, segment1.End, segment2.Begin, segment2.End);
					if (p != null)
					{
						returnValue = true;
					}
				}
			}
			return returnValue;
		}
		
		public static Point CrossProduct(Point point1, Point point2)
		{
			return new Point(point1.Y * point2.Z - point1.Z * point2.Y, point1.Z * point2.X - point1.X * point2.Z, point1.X * point2.Y - point1.Y * point2.X);

		}
		
		/**
		*	Gets the angle between two 3D vectors in radians
		*	@param vector1 the first vector
		*	@param vector2 the second vector
		*	@return angle (in the range [0, PI])
		*/
		public static double GetAngle3D(Vector vector1, Vector vector2)
		{
			double result;
			
			double len1 = LengthSquared3D(vector1);
			double len2 = LengthSquared3D(vector2);
			
			// A zero-length vector is given a cosine of 1 (angle 0) when the other vector is
			// non-zero, or -1 (angle pi) when both are zero, so no division by zero happens.
			if (len1 == 0)
			{
				if (len2 > 0)
					result = 1;
				else
					result = - 1;
			}
			else if (len2 == 0)
			{
				if (len1 > 0)
					result = 1;
				else
					result = - 1;
			}
			else
			{
				
				double denominator = System.Math.Sqrt(len1 * len2);
				
				if (denominator == 0)
					result = 1;
				else
				{
					result = vector1.DotProduct(vector2) / denominator;
					// Rounding can push the ratio slightly past +/-1, and Acos would then return
					// NaN, so it is clamped.
					if (result < - 1)
						result = - 1;
					else if (result > 1)
						result = 1;
				}
			}
			
			return System.Math.Acos(result);
		}
		
		/**
		* Gets the length of this vector squared.
		*
		* @return length squared
		*/
		public static double LengthSquared3D(Vector p1)
		{
			return (p1.X * p1.X + p1.Y * p1.Y + p1.Z * p1.Z);
		}
		
		
		/// <summary> Method to return the largest free angle around a point
		/// 
		/// Returns double -> the center angle in radians
		/// 
		/// 
		/// 
		/// </summary>
		public static double FindLargestAngleAroundPoint(System.Collections.Generic.List<double> thetas, System.Collections.Generic.List<double> interestingPos)
		{
			double angle = 0;
			if (thetas == null || thetas.Count == 0)
				return angle;
			
			thetas.Sort();
			// Repeats the first angle one turn later so the gap that wraps past 2pi is compared
			// like any other.
			thetas.Add(thetas[0] + 2 * System.Math.PI);
			
			double diff;
			double maxArc = 0;
			double begin = thetas[thetas.Count - 1];
			int dexOfMaxArc = 0;
			
			for (int i = 0; i < thetas.Count - 1; i++)
			{
				diff = thetas[i + 1] - thetas[i];
				// Gaps within 3 degrees (pi/60) of the current widest are treated as ties. A tie
				// is broken in favour of the gap facing the opposite of an interesting position if
				// any are given, or else by the pi-parity test of the two gap centres.
				if (thetas[i] != thetas[0] && System.Math.Abs(diff - maxArc) < System.Math.PI / 60)
				{
					if (interestingPos != null && interestingPos.Count != 0)
					{
						for (int j = 0; j < interestingPos.Count; j++)
						{
							double oppNode = interestingPos[j] + System.Math.PI;
							if (oppNode > 2 * System.Math.PI)
							{
								oppNode -= 2 * System.Math.PI;
							}
							if (oppNode > thetas[i] && oppNode < thetas[i + 1])
							{
								maxArc = diff;
								begin = thetas[i];
								dexOfMaxArc = i;
							}
						}
					}
					else
					{
						double thetaFrom = (thetas[i] + thetas[i + 1]) / 2 + 2 * System.Math.PI;
						double thetaTo;
						if (begin != thetas[thetas.Count - 1])
						{
							thetaTo = (begin + thetas[dexOfMaxArc + 1]) / 2 + 2 * System.Math.PI;
						}
						else
						{
							thetaTo = System.Math.PI / 2;
						}
						if ((int) (System.Math.Floor(thetaFrom / System.Math.PI)) % 2 == 1 && (int) (System.Math.Floor(thetaTo / System.Math.PI)) % 2 != 1)
						{
							if (System.Math.Abs(System.Math.Sin(thetaTo)) > 0.0001)
							{
								maxArc = diff;
								begin = thetas[i];
								dexOfMaxArc = i;
							}
						}
					}
				}
				else if (diff > maxArc)
				{
					maxArc = diff;
					begin = thetas[i];
					dexOfMaxArc = i;
				}
			}
			
			// begin still equal to the last element means no gap was ever chosen.
			if (begin == thetas[thetas.Count - 1])
				return 0;
			
			double result = (begin + thetas[dexOfMaxArc + 1]) / 2;
			if (result >= 2 * System.Math.PI)
				result -= 2 * System.Math.PI;
			if (result < 0)
				result += 2 * System.Math.PI;
			angle = result;
			return angle;
		}
	}
}
