/*
 * Curve helpers, all static and without shared state. BezierFunction samples a Bézier curve of any
 * degree from its Bernstein polynomials. BezierApproximation fits a chain of cubic segments to a
 * polyline. It grows each segment one point at a time and builds its control points in
 * CreateBezierSegment from blended slopes (CalculateSlopeAtPoint, with PointAtIndex mirroring
 * points past either end). BezierSegmentError then measures the fit, using a Newton search in
 * IntersectBezierAndLine.
 */
using System;
using System.Collections.Generic;
using translator.graphics.shapes.builders.configurations;

namespace translator.utils
{
	/// <summary>
	/// Algebric Operations
	/// </summary>
	public class AlgebraicOperations
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AlgebraicOperations()
		{
		}


		/// <summary>
		/// Samples t = 0, precision, 2*precision, … while t ≤ 1; precision must be positive for the
		/// loop to end. Because t accumulates in floating point, t = 1 may be missed: 0.25 reaches
		/// it and gives 5 points, while 0.1 may not. Factorial works in int and overflows beyond
		/// 12!, so the weights are correct only for up to 13 control points.
		/// </summary>
		public static List<Point> BezierFunction(double precision, List<Point> controlPoints)
		{
			List<Point> outList = new List<Point>();
			int n = controlPoints.Count - 1;
			for (double t = 0; t <= 1; t += precision)
			{
				double x = 0;
				double y = 0;

				for (int i = 0; i <= n; i++)
				{
					Point p = controlPoints[i];
					// The binomial coefficient C(n,i) is computed with integer division, which is
					// exact because it always divides evenly; for n = 3 it gives 1, 3, 3, 1.
					double polinomial = (Factorial(n)/(Factorial(i)*Factorial(n-i)))
                                        * System.Math.Pow(t,i) * System.Math.Pow((1-t),(n-i));
					x += p.X*polinomial;
					y += p.Y*polinomial;
				}
				outList.Add(new Point(x,y));

			}

			return outList;
		}
		
		
		/// <summary>
		/// Bezier function (list is p0,p1,p2,p3,)
		/// </summary>
		/// <param name="precision">Step of the curve parameter.</param>
		/// <param name="curve">Cubic curve providing the control points.</param>
		/// <returns>The points of the curve.</returns>
		public static List<Point> BezierFunction(double precision, CubicCurveConfiguration curve)
		{
			List<Point> pointList = new List<Point>();
			// The order begin, first control, second control, end is the p0..p3 order the general
			// formula expects for a cubic curve.
			pointList.Add(curve.BeginPoint);
			pointList.Add(curve.ControlPoint);
			pointList.Add(curve.ControlPoint2);
			pointList.Add(curve.EndPoint);
			return BezierFunction(precision, pointList);
		}

		
		/// <summary>
		/// Factorial
		/// </summary>
		public static int Factorial(int number)
		{
			// Zero and negative inputs return 1.
			int result = 1;
			if (number > 1)
			{
				result = number * Factorial(number - 1);
			}
			return result;
		}


		/// <summary>
		/// Fits cubic segments to points: each segment begins at the previous segment's end index,
		/// so neighbouring segments share an endpoint. smoothness is divided by 100.1, so 100 gives
		/// about 0.999, and it scales the control-point reach. precision is the largest allowed
		/// distance error. With precision at or below zero the inner loop never runs, the end index
		/// falls back to the begin index, and the outer loop does not advance.
		/// </summary>
		public static List<BezierSegment> BezierApproximation(List<Point> points, int smoothness, double precision)
		{
			List<BezierSegment> segments = new List<BezierSegment>();
			int pointsSize = points.Count;
			int lastPosition = pointsSize - 1;

			int segmentBeginIndex = 0;
			int segmentEndIndex;
			do
			{
				segmentEndIndex = segmentBeginIndex + 1;
				if (segmentEndIndex > lastPosition)
				{
					segmentEndIndex = lastPosition;
				}
				double segmentError = 0;
                CubicBezierSegment segment = new CubicBezierSegment();
				// Each pass tries one more point; the loop stops once the error reaches precision
				// or the end passes lastPosition. After the decrement, the end kept is the last
				// one tried, which is the first end whose error reached precision, or
				// lastPosition.
				while (segmentEndIndex <= lastPosition && segmentError < precision)
				{
					segment = CreateBezierSegment(points, segmentBeginIndex, segmentEndIndex, segment, smoothness / 100.1);
					segmentError = BezierSegmentError(points, segmentBeginIndex, segmentEndIndex, segment);
					segmentEndIndex++;
				}
				segmentEndIndex--;
				CreateBezierSegment(points, segmentBeginIndex, segmentEndIndex, segment, smoothness / 100.1);
				segments.Add(segment);

				// The outer loop ends once a segment ends on the last point; two points give a
				// single segment from 0 to 1.
				segmentBeginIndex = segmentEndIndex;
			} while (segmentEndIndex != lastPosition);

			return segments;
		}

		/// <summary>
		/// Works on a new segment built from the given one, so the argument is not changed. The
		/// ends are set only for in-range indices, and each control point sits along its end's
		/// slope at 0.5 * chord * smooth. Example: ends (0,0) and (10,0), slopes (1,0), smooth 1
		/// give control points (5,0) and (5,0).
		/// </summary>
		private static CubicBezierSegment CreateBezierSegment(List<Point> points, int startIndex, int endIndex, CubicBezierSegment segment, double smooth)
		{
			int pointsSize = points.Count;

			Point firstSlope = CalculateSlopeAtPoint(points, startIndex);
			Point secondSlope = CalculateSlopeAtPoint(points, endIndex);

            CubicBezierSegment newSegment = new CubicBezierSegment(segment);
			if (startIndex >= 0 && startIndex < pointsSize)
			{
				newSegment.BeginPoint = points[startIndex];
			}
			if (endIndex >= 0 && endIndex < pointsSize)
			{
				newSegment.EndPoint = points[endIndex];
			}

			double distance = GeometricOperations.Distance(newSegment.BeginPoint, newSegment.EndPoint);

			Point firstTangent = new Point(newSegment.BeginPoint.X + 0.5*distance*smooth*firstSlope.X,
				newSegment.BeginPoint.Y + 0.5*distance*smooth*firstSlope.Y);
			Point secondTangent = new Point(newSegment.EndPoint.X - 0.5*distance*smooth*secondSlope.X,
				newSegment.EndPoint.Y - 0.5*distance*smooth*secondSlope.Y);

			newSegment.ControlPoint1 = firstTangent;
			newSegment.ControlPoint2 = secondTangent;

			return newSegment;
		}

		/// <summary>
		/// Blends 70% of the normalised difference between the neighbours one step on either side
		/// with 30% of that for the neighbours two steps away. Out-of-range neighbours are
		/// mirrored, and a zero difference is left unscaled.
		/// </summary>
		private static Point CalculateSlopeAtPoint(List<Point> points, int index)
		{
			Point slope = new Point();

			Point maxPoint = new Point(PointAtIndex(points, index - 1, true));
			Point minPoint = new Point(PointAtIndex(points, index + 1, true));

			Point x1 = minPoint.Substract(maxPoint);

			double distance = GeometricOperations.Distance(x1);

			if (distance > 0)
			{
				x1.X = x1.X/distance;
				x1.Y = x1.Y/distance;
			}

			maxPoint = new Point(PointAtIndex(points, index - 2, true));
			minPoint = new Point(PointAtIndex(points, index + 2, true));

			Point x2 = minPoint.Substract(maxPoint);

			distance = GeometricOperations.Distance(x2);

			if (distance > 0)
			{
				x2.X = x2.X/distance;
				x2.Y = x2.Y/distance;
			}

			slope.X = (x1.X*0.7 + x2.X*0.3);
			slope.Y = (x1.Y*0.7 + x2.Y*0.3);

			return slope;
		}

		/// <summary>
		/// An in-range index returns new Point(points[index]). With mirror set, an index before the
		/// start reflects a point through the first point (-1 gives 2*p0 - p1), and one past the
		/// end maps to 2*size - index - 2 and reflects through the last point (size 3, index 3
		/// gives 2*p2 - p1). In every other case the result is (0,0).
		/// </summary>
		private static Point PointAtIndex(List<Point> points, int index, bool mirror)
		{
			int pointsSize = points.Count;

			Point point = new Point(0, 0);
			if (index >= 0 && index < pointsSize)
			{
				point = new Point(points[index]);
			}
            else if (mirror)
            {
                if (index < 0)
                {
                    index = -index;
                    if (index >= 0 && index < pointsSize)
					{
						point.X = 2*points[0].X - points[index].X;
						point.Y = 2*points[0].Y - points[index].Y;
					}
				}
				else
				{
					index = 2*pointsSize - index - 2;
					if (index >= 0 && index < pointsSize)
					{
						point.X = 2*points[pointsSize - 1].X - points[index].X;
						point.Y = 2*points[pointsSize - 1].Y - points[index].Y;
					}
				}
			}
			return point;
		}

        /// <summary>
        /// Returns the largest distance, over the interior points of the range, between each point
        /// and the curve. Ranges spanning fewer than two steps have no interior points and give 0.
        /// </summary>
        private static double BezierSegmentError(List<Point> points, int startIndex, int endIndex, CubicBezierSegment segment)
		{
			int pointsSize = points.Count;

			double error;
			double maxError = 0.0;

			if (endIndex - startIndex < 2)
			{
				return maxError;
			}
			for (int index = startIndex + 1; index < endIndex; index++)
			{
				if (index < 0 || !(index < pointsSize))
				{
					return maxError;
				}
				Point maxPoint = new Point(PointAtIndex(points, index - 1, true));
				Point minPoint = new Point(PointAtIndex(points, index + 1, true));
				Point y = new Point(PointAtIndex(points, index, false));
				double a = minPoint.X - maxPoint.X;
				double b = minPoint.Y - maxPoint.Y;
				double c = GeometricOperations.Distance(a, b);
				
				// The curve parameter starts at the point's fractional position in the range; for
				// start 2, end 6 and index 3 it is 0.25.
				double u = (double)(index - startIndex)/(endIndex - startIndex);
				
				// When the two neighbours coincide, the zero vector is passed unscaled, because
				// dividing by c = 0 would give NaN.
				if (c == 0)
				{
					error = IntersectBezierAndLine(segment, a, b, y, u);
				}
				else
				{
					error = IntersectBezierAndLine(segment, a/c, b/c, y, u);
				}

				if (error > maxError)
				{
					maxError = error;
				}
			}
			return maxError;
		}

		/// <summary>
		/// Looks for the parameter where the cubic crosses the line through point whose normal is
		/// (aComponent, bComponent), then returns the distance from point to the curve there. This
		/// runs a Newton search from u for at most six steps; if the result is not within 0.0001 of
		/// the line, the curve is evaluated at the starting u instead.
		/// </summary>
		private static double IntersectBezierAndLine(CubicBezierSegment segment, double aComponent, double bComponent, Point point, double u)
		{
			double error;
			double epsilon = 0.0001;
            double iterations = 5d;
			double oldU;
            int k = 0;
			double t2 = 0;
			double t3 = 0;

            CubicBezierSegment newSegment = new CubicBezierSegment(segment);

			double cConstant = -(aComponent*point.X + bComponent*point.Y);
			// Power-basis form of the cubic, x(t) = a3 t³ + b3 t² + c3 t + d3, obtained by
			// expanding (1-t)³P0 + 3t(1-t)²P1 + 3t²(1-t)P2 + t³P3; the y coefficients below follow
			// the same pattern.
			double a3Val = (-1*newSegment.BeginPoint.X + 3*newSegment.ControlPoint1.X + -3*newSegment.ControlPoint2.X + 1*newSegment.EndPoint.X);
			double b3Val = (3*newSegment.BeginPoint.X + -6*newSegment.ControlPoint1.X + 3*newSegment.ControlPoint2.X);
			double c3Val = (-3*newSegment.BeginPoint.X + 3*newSegment.ControlPoint1.X);
			double d3Val = (1*newSegment.BeginPoint.X);

			double a3y = (-1*newSegment.BeginPoint.Y + 3*newSegment.ControlPoint1.Y + -3*newSegment.ControlPoint2.Y + 1*newSegment.EndPoint.Y);
			double b3y = (3*newSegment.BeginPoint.Y + -6*newSegment.ControlPoint1.Y + 3*newSegment.ControlPoint2.Y);
			double c3y = (-3*newSegment.BeginPoint.Y + 3*newSegment.ControlPoint1.Y);
			double d3y = (1*newSegment.BeginPoint.Y);

			// 2nd
			double c2U0 = (aComponent*d3Val + bComponent*d3y + cConstant);
			// The c2 values are the coefficients of f(u) = a·x(u) + b·y(u) + c, and the c1 values
			// are the coefficients of its derivative f'(u).
			double c2U = (aComponent*c3Val + bComponent*c3y);
			double c2U2 = (aComponent*b3Val + bComponent*b3y);
			double c2U3 = (aComponent*a3Val + bComponent*a3y);
			// 1st
			double c1U = c2U;
			double c1U2 = 2*c2U2;
			double c1U3 = 3*c2U3;
			// zero
			k = 0;
			oldU = u;
			double currentU2 = c2U3 * System.Math.Pow(u, 3) + c2U2 * System.Math.Pow(u, 2) + c1U * u + c2U0; // function value at u
			double currentU1 = c1U3 * System.Math.Pow(u, 2) + c1U2 * u + c1U; // first derivative at u
			do
			{
				k++;
				// A zero derivative skips the step; the loop then repeats unchanged until the step
				// limit is reached.
				if (currentU1 != 0)
				{
					u -= (currentU2/currentU1);
					t3 = System.Math.Pow(u, 3);
					t2 = System.Math.Pow(u, 2);
					currentU2 = (c2U3 * t3 + c2U2 * t2 + c1U * u + c2U0);
					currentU1 = (c1U3 * t2 + c1U2 * u + c1U);
				}
			} while (Math.Abs(currentU2) > epsilon && k <= iterations);
			if (Math.Abs(currentU2) > epsilon)
			{
				t3 = System.Math.Pow(oldU, 3);
				t2 = System.Math.Pow(oldU, 2);
				u = oldU;
			}

            error = GeometricOperations.Distance((a3Val * t3 + b3Val * t2 + c3Val * u + d3Val), point.X, (a3y * t3 + b3y * t2 + c3y * u + d3y), point.Y);

			return error;
		}

		/// <summary>
		/// C# gives a negative remainder for negative odd numbers (-3 % 2 is -1), which is still
		/// non-zero, so those also count as odd.
		/// </summary>
		public static bool IsOdd(int number)
		{
			bool isOdd = false;

			if (number % 2 != 0)
				isOdd = true;

			return isOdd;
		}
	}
}
