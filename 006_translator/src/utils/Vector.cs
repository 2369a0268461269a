/*
 * Adds direction operations to Point: a length, a normal and a normalized form. ByScalar and
 * ScaleTo hide the Point methods of the same name and wrap the Point result in a Vector, so a
 * Vector held in a Point variable uses the Point versions and gets a Point back.
 */
namespace translator.utils
{
    public class Vector: Point
    {

        public Vector()
            : this(POINT_DEFAULT_VALUE, POINT_DEFAULT_VALUE)
        {
        }

        public Vector(double x, double y)
            : this(x, y, false)
        {
        }

        public Vector(double x, double y, double z)
            : this(x, y, z, false)
        {
        }

        public Vector(double x, double y, double z, bool omit)
            : base(x,y,z,omit)
        {
        }

        public Vector(double x, double y, bool omit)
            : base(x, y, POINT_DEFAULT_VALUE, omit)
        {
        }

        public Vector(Point point)
            : base(point.X,point.Y,point.Z,point.IsOmited)
        {
        }

        public Vector(Vector vector)
            : base(vector.X, vector.Y, vector.Z, vector.IsOmited)
        {
        }

        public Vector(string coords)
            : base(coords, false)
        {
        }


        public Vector ByScalar(double k)
        {
            return new Vector(base.ByScalar(k));
        }


        /// <summary>
        /// Rotates the X and Y components a quarter turn, so (1, 0) becomes (0, 1). Z and the omit
        /// flag are dropped.
        /// </summary>
        public Vector GetNormal()
        {
            return new Vector(-Y,X);

        }

        public double GetLength()
        {
            return GeometricOperations.Distance(X, Y, Z);
        }

        public Vector ScaleTo(double newLength)
        {
            return new Vector(base.ScaleTo(newLength));
        }
        
        /// <summary>
        /// Divides by the length through Vector.ByScalar, so the result has length 1. A zero-length
        /// vector returns (0, 0) instead of dividing by zero.
        /// </summary>
        public Vector Normalize()
        {

	        Vector returnvalue;
            double length = GetLength();
            // don't normalize if it is the null vector
            if (length != 0)
            {
                returnvalue= ByScalar(1 / length);
            }
	
	        else
	        {
		        returnvalue = new Vector(0,0);
	        }
	        return returnvalue;
        }

    }
}
