/*
 * Models a straight segment between two copied points, with its angle, slope and y-intercept
 * worked out once by GeometricOperations when the line is built. Lines order themselves by angle
 * through CompareTo. SplitLine cuts a line into consecutive pieces of a given length, and the last
 * piece always ends exactly at End.
 */
using System;
using System.Collections.Generic;

namespace translator.utils
{
	public class Line : IComparable
	{
		private string   myId;
		private Point    myBegin;
		private Point    myEnd;
		private double myYIntercept;
		private double mySlope;
		private double myAngle;

		/// <summary>
		/// Scales angles before CompareTo truncates them to int, so angle differences smaller than
		/// 1/1000 count as equal.
		/// </summary>
		private static int thePrecision = 1000;

		/// <summary>
		/// Only this constructor sets Id; lines built by the other constructors, including every
		/// piece returned by SplitLine, have a null Id.
		/// </summary>
		public Line(string id, Point begin, Point end)
		{
			myId      = id;

			myBegin = new Point(begin);
			myEnd   = new Point(end);
			
			Calculate();
		}

		public Line(Point begin, Point end)
		{
			myBegin = new Point(begin);
			myEnd   = new Point(end);
			
			Calculate();
		}

		public Line(Point begin, double angle, double length)
		{
			myBegin = new Point(begin);
			myEnd   = GeometricOperations.Offset(myBegin, angle, length);
			
			Calculate();
		}
		
		/// <summary>
		/// Angle, Slope and YIntercept are set only here, from the points at construction time. The
		/// Begin and End setters do not call this method.
		/// </summary>
		private void Calculate()
		{
			myAngle      = GeometricOperations.Angle(      myBegin.X, myBegin.Y, myEnd.X,   myEnd.Y);
			mySlope      = GeometricOperations.Slope(      myBegin.X, myBegin.Y, myEnd.X,   myEnd.Y);
            myYIntercept = GeometricOperations.SlopeIntercept( myBegin.X, myBegin.Y, mySlope);
		}
				
		public int CompareTo(object obj)
		{
			int result;
			
			if (obj is Line)
			{
				Line segment = (Line)obj;
				
				// For example, angles 0.5 and 0.4995 give 500 - 499.5 = 0.5, which truncates to 0.
				result = (int)((Angle  * thePrecision) - (segment.Angle  * thePrecision));
				
				// A tie, and likewise any non-Line argument, returns 1, so this method never
				// reports two objects as equal.
				if (result == 0) result = 1;
			}
			else
			{
				result = 1;
			}

			return result;
		}

        /// <summary>
        /// Steps go from Begin along the line's own angle. Take a total length of 10 with step ends
        /// at 3, 6, 9 and 12 from Begin: pieces 0-3, 3-6 and 6-9 are added, 12 stops the loop, and
        /// 9-10 is added last. With a length of 9, the loop stops at 9, leaving 6-9 as the last
        /// piece and no zero-length tail. A subLineLength of zero or less returns a single copy of
        /// Begin to End.
        /// </summary>
        public List<Line> SplitLine(double subLineLength)
        {
            List<Line> vecResult = new List<Line>();

            Point ptCurrent = myBegin;

            double length = GeometricOperations.Distance(myBegin, myEnd);

            if (subLineLength > 0)
            {
                Point ptNext = GeometricOperations.Offset(myBegin, myAngle, subLineLength);

                double currentLength = GeometricOperations.Distance(myBegin, ptNext);

                while (currentLength < length)
                {
                    vecResult.Add(new Line(ptCurrent, ptNext));

                    ptCurrent = ptNext;

                    ptNext = GeometricOperations.Offset(ptCurrent, myAngle, subLineLength);

                    currentLength = GeometricOperations.Distance(myBegin, ptNext);
                }
            }

            vecResult.Add(new Line(ptCurrent, myEnd));

            return vecResult;
        }

        public Point Begin
		{
			get
			{
				return myBegin;
			}
			set
			{
				myBegin = value;
			}
		}
		
		public Point End
		{
			get
			{
				return myEnd;
			}
			set
			{
				myEnd = value;
			}
		}
		
		public  double YIntercept
		{
			get
			{
				return myYIntercept;
			}
		}
		
		public double Slope
		{
			get
			{
                return mySlope;
			}
		}

		public double Angle
		{
			get
			{
				return myAngle;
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
