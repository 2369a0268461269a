/*
 * Holds a Bézier segment as a begin point, an end point and control points keyed by integer index.
 * BeginPoint and EndPoint are null until set, and they store new Point(value) rather than the
 * given object.
 */
using System.Collections.Generic;

namespace translator.utils
{
	/// <summary>
	/// Bezier Segment
	/// </summary>
	public class BezierSegment
	{
		private Point myBeginPoint;
		private Point myEndPoint;
        private Dictionary<int, Point> myControlPoints = new Dictionary<int, Point>();

		/// <summary>
		/// Constructor
		/// </summary>
		public BezierSegment()
		{
		}

		public BezierSegment(BezierSegment segment)
		{
			this.BeginPoint = segment.BeginPoint;
			this.EndPoint = segment.EndPoint;

			// Copies control points for indices 0 to Count-1, so it expects the source keys to run
			// contiguously from 0; any other key throws KeyNotFoundException.
			for (int i = 0; i < segment.myControlPoints.Count; i++)
			{
				this.AddControlPoint(i, segment.GetControlPoint(i));
			}
		}

		public void AddControlPoint(int index, Point controlPoint)
		{
			// A new index stores new Point(controlPoint), while an existing index stores the given
			// object itself.
			if (!myControlPoints.ContainsKey(index))
			{
				myControlPoints.Add(index, new Point(controlPoint));
			}
			else
			{
				this.myControlPoints[index] = controlPoint;
			}
		}

		public Point GetControlPoint(int index)
		{
			return myControlPoints[index];
		}

		/// <summary>
		/// BeginPoint
		/// </summary>
		public Point BeginPoint
		{
			get { return myBeginPoint; }
			set { this.myBeginPoint = new Point(value); }
		}

		/// <summary>
		/// EndPoint
		/// </summary>
		public Point EndPoint
		{
			get { return myEndPoint; }
			set { this.myEndPoint = new Point(value); }
		}
	}
}
