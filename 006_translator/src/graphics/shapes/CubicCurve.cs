using translator.utils;
using translator.graphics;

namespace translator.graphics.shapes
{
	/// <summary>
    /// Describes the shape and the points of a CubicCurve.
    /// Refer to the Translator_SE DD for details.
    /// </summary>
	public class CubicCurve : QuadraticCurve
	{
		/// <summary>
		/// Index of the second control point in the shape's points, after begin (0), end (1) and
		/// the first control point (2).
		/// </summary>
		private const int END_HANDLE = 3;

		#region Constructors

		public CubicCurve()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the control point representing the end point.
		/// </summary>
		public Point ControlPoint2
		{
			// The second control point is stored in the END_HANDLE slot of the shape's points.
			get
			{
				return GetPoint(END_HANDLE);
			}
			set
			{
				AddPoint(value, END_HANDLE);
			}
		}
		#endregion
	}
}
