/*
 * A line segment with a width that may taper from begin to end. The constructor computes its four
 * outline corners once, by moving each endpoint half its width along Angle plus and minus π/2.
 * With width 2, for example, each corner lies 1 unit from its endpoint. Because the widths have no
 * setters, the corners stay consistent with them.
 */
namespace translator.utils
{
	/// <summary>
    /// <see cref="GeometricLine"/>
	/// </summary>
	public class GeometricLine : Line
	{
		private double myBeginWidth;
		private double myEndWidth;

		private Point myLeftBegin;
		private Point myLeftEnd;
		private Point myRightBegin;
		private Point myRightEnd;

		/// <summary>
		/// A single width is used for both ends, which gives a band of constant width.
		/// </summary>
		public GeometricLine(string id, Point begin, Point end, double width):this(id,begin,end,width,width)
		{
			
		}

		public GeometricLine(string id, Point begin, Point end, double beginWidth, double endWidth):base(id, begin, end)
		{
			this.myBeginWidth = beginWidth;
			this.myEndWidth = endWidth;

			Calculate();
		}

		private void Calculate()
		{
			// The left corners use Angle + π/2 and the right corners use Angle - π/2, each at half
			// the width of their own end.
			this.myLeftBegin = GeometricOperations.Offset(Begin, Angle + (System.Math.PI/2), BeginWidth/2);
			this.myLeftEnd = GeometricOperations.Offset(End, Angle + (System.Math.PI/2), EndWidth/2);
			this.myRightBegin = GeometricOperations.Offset(Begin, Angle - (System.Math.PI/2), BeginWidth/2);
			this.myRightEnd = GeometricOperations.Offset(End, Angle - (System.Math.PI/2), EndWidth/2);
		}

		public Point LeftBegin
		{
			get { return myLeftBegin; }
		}

		public Point LeftEnd
		{
			get { return myLeftEnd; }
		}

		public Point RightBegin
		{
			get { return myRightBegin; }
		}

		public Point RightEnd
		{
			get { return myRightEnd; }
		}

		public double BeginWidth
		{
            get { return myBeginWidth; }
		}

		public double EndWidth
		{
            get { return myEndWidth; }
		}
	}
}
