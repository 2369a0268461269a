/*
 * Holds a mutable two-dimensional coordinate with an omit flag, and offers vector-style arithmetic
 * that returns a new point instead of changing either operand. The arithmetic results are built
 * with the two-argument constructor, so their omit flag is always false whatever the operands
 * carried.
 */
namespace translator.utils
{
    public class GeometricPoint
    {
        private double myX;
        private double myY;
        private bool myOmit;

        /// <summary>
        /// Chains to the three-argument constructor with omit set to false.
        /// </summary>
        public GeometricPoint(double x, double y) : this(x, y, false)
        {
        }

        public GeometricPoint(double x, double y, bool omit)
        {
            this.myX = x;
            this.myY = y;
            this.myOmit = omit;
        }

        virtual public GeometricPoint Add(GeometricPoint point)
        {
            return new GeometricPoint(myX + point.X, myY + point.Y);
        }

        virtual public GeometricPoint Subtract(GeometricPoint point)
        {
            return new GeometricPoint(myX - point.X, myY - point.Y);
        }

        /// <summary>
        /// Scales both coordinates by k, e.g. (2, -3) scaled by 0.5 gives (1, -1.5).
        /// </summary>
        virtual public GeometricPoint ByScalar(double k)
        {
            return new GeometricPoint(myX * k, myY * k);
        }


        public double X
        {
            get
            {
                return myX;
            }

            set
            {
                this.myX = value;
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
                this.myY = value;
            }
        }

        public bool Omit
        {
            get
            {
                return myOmit;
            }

            set
            {
                this.myOmit = value;
            }
        }
    }
}
