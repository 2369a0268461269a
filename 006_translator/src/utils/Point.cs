/*
 * Stores a three-coordinate point with an omit flag and offers simple vector arithmetic on it.
 * Add, Substract, ByScalar and ScaleTo each return a new Point and leave this one unchanged. Each
 * of them builds its result with the flag false, whatever the flag was on the inputs. Only the
 * copy constructor and the string constructor keep or set the flag.
 */
using System;

namespace translator.utils
{
	/// <summary>
	/// Represents a point in a three-dimensional space.
	/// Note: the z value is maintained here here for historical collections,
	/// nothing should be done with it.
	/// </summary>
	public class Point
	{
		private double myX;
		private double myY;
		private double myZ;
		private bool myIsOmited = false;

		/// <summary>
		/// Defines the value used for all values when a Point is default constructed.
		/// </summary>
		public const int POINT_DEFAULT_VALUE = 0;
		public bool IsOmited
		{
			get
			{
				return myIsOmited;
			}
			set
			{
				myIsOmited = value;
			}
		}

		public Point()
			: this(POINT_DEFAULT_VALUE, POINT_DEFAULT_VALUE, POINT_DEFAULT_VALUE, false)
		{
		}

		public Point(double x)
			: this(x, POINT_DEFAULT_VALUE, POINT_DEFAULT_VALUE, false)
		{
		}

		public Point(double x, double y)
			: this(x, y, POINT_DEFAULT_VALUE, false)
		{
		}

		public Point(double x, double y, bool omit)
			: this(x, y, POINT_DEFAULT_VALUE, omit)
		{
		}

		public Point(double x, double y, double z, bool omit)
		{
			myX         = x;
			myY         = y;
			myZ         = z;
			myIsOmited  = omit;
		}

		public Point(double x, double y, double z)
			: this(x, y, z, false)
		{
		}

		/// <summary>
		/// Copies all three coordinates and the omit flag, which is why JoinPointResult and Line
		/// use this to detach from the caller's points.
		/// </summary>
		public Point(Point point)
			: this(point.X, point.Y, point.Z, point.IsOmited)
		{
		}

		public Point(string coords)
			: this(coords, false)
		{
		}

		/// <summary>
		/// Expects space-separated numbers, parsed with the current culture's format; "1.5 2" gives
		/// X 1.5, Y 2, Z 0. Fewer than two tokens throws IndexOutOfRangeException. Z is read only
		/// when there are exactly three tokens, so four or more tokens leave Z at 0.
		/// </summary>
		public Point(string coords, bool omit)
		{
			string[] split = coords.Split(' ');
			myX = double.Parse(split[0]);
			myY = double.Parse(split[1]);
			if (split.Length == 3)
			{
				myZ = double.Parse(split[2]);
			}
			myIsOmited = omit;
		}

		public override string ToString()
		{
			return "(" + myX + ", " + myY + ", " + myZ + ")";
		}

		public Point Add(Point point)
		{
			return new Point(myX + point.X, myY + point.Y, myZ + point.Z);
		}

		public Point Substract(Point point)
		{
			return new Point(myX - point.X, myY - point.Y, myZ - point.Z);
		}

		public Point ByScalar(double k)
		{
			return new Point(myX * k, myY * k, myZ * k);
		}

		public double DotProduct(Point point)
		{
			return (myX * point.X + myY * point.Y + myZ * point.Z);
		}

		/// <summary>
		/// A Vector is a Point, so offsetting is plain coordinate addition.
		/// </summary>
		public Point Offset(Vector vector)
		{
			return Add(vector);
		}

		/// <summary>
		/// Multiplies each coordinate by newLength divided by the current length. For a point whose
		/// Distance is 5, ScaleTo(10) doubles each coordinate. A length no greater than
		/// double.Epsilon returns the origin instead of dividing.
		/// </summary>
		public Point ScaleTo(double newLength)
		{
            Point newPoint = new Point();

	        double length = GeometricOperations.Distance(this);
	        if (length > double.Epsilon)
	        {
		        newPoint = ByScalar(newLength / length);
	        }
	        return newPoint;
		}

		/// <summary>
		/// Compares coordinates exactly and ignores IsOmited. A non-Point, or a null argument,
		/// gives false.
		/// </summary>
		public override bool Equals(Object obj)
		{
			bool result;
			if (obj is Point)
			{
				Point point = (Point)obj;
				if ((myX == point.X) && (myY == point.Y) && (myZ == point.Z))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public double X
		{
			get
			{
				return myX;
			}
			set
			{
				myX = value;
			}
		}
		      
		public double Y
		{
			get
			{
				return myY;
			}
			set
			{
				myY = value;
			}
		}

		public double Z
		{
			get
			{
				return myZ;
			}
			set
			{
				myZ = value;
			}
		}

	}
}
