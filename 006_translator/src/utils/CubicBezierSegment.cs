/*
 * A cubic segment whose two control points are slots 0 and 1 of the base class's index map. Every
 * constructor fills both slots, so the ControlPoint1 and ControlPoint2 getters find their keys.
 */
namespace translator.utils
{
	/// <summary>
	/// Cubic Bezier Segment
	/// </summary>
    public class CubicBezierSegment : BezierSegment
    {

		/// <summary>
		/// Constructor
		/// </summary>
		public CubicBezierSegment()
		{
			// All four points start as new Point() here, so a default segment can be read and
			// copied without missing values.
			this.BeginPoint = new Point();
			this.EndPoint = new Point();
			ControlPoint1 = new Point();
			ControlPoint2 = new Point();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CubicBezierSegment(CubicBezierSegment segment)
			: base(segment)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CubicBezierSegment(Point beginPoint, Point endPoint, Point controlPoint1, Point controlPoint2)
		{
			this.BeginPoint = beginPoint;
			this.EndPoint = endPoint;
			this.ControlPoint1 = controlPoint1;
			this.ControlPoint2 = controlPoint2;
		}

		/// <summary>
		/// ControlPoint1
		/// </summary>
		public Point ControlPoint1
		{
            get { return this.GetControlPoint(0); }
            set { this.AddControlPoint(0, value); }
		}

		/// <summary>
		/// ControlPoint2
		/// </summary>
		public Point ControlPoint2
		{
            get { return this.GetControlPoint(1); }
            set { this.AddControlPoint(1, value); }
		}
    }
}
