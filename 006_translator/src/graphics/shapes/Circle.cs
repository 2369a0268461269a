using translator.utils;
using translator.cddom.properties;

namespace translator.graphics.shapes
{
	/// <summary>
    /// Circle describes the shape and points that define a Circle.
    /// Refer to the Translator_SE DD for details.
    /// </summary>
	public class Circle : Shape
	{
		#region Member Variables

		/// <summary>
		/// Index of the center in the shape's points.
		/// </summary>
		private const int CENTER = 0;

		/// <summary>
		/// Stores the radius length.
		/// </summary>
		private double myRadius;

		#endregion

		#region Constructors


		public Circle()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// The box is expanded on every side by the full StrokeWidth. Example: center (10, 10),
		/// radius 5 and stroke 1 give a corner at (4, 4) with width and height 12.
		/// </summary>
		public override BoundingBox GetBoundingBox()
		{
            double left = Center.X - Radius;
            double top = Center.Y - Radius;
            double right = Center.X + Radius;
            double bottom = Center.Y + Radius;
			
			BoundingBox boundingBox = new BoundingBox(new Point(left - StrokeWidth, top - StrokeWidth),
				right - left + StrokeWidth * 2, bottom - top + StrokeWidth * 2);
			return boundingBox;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the center point of the circle.
		/// </summary>
		public Point Center
		{
			get
			{
				return GetPoint(CENTER);
			}
			set
			{
				// Stores the center as the CENTER point of the shape rather than in a field of
				// this class.
				AddPoint(value, CENTER);
			}
		}

		/// <summary>
		/// Gets or sets the radius of the circle.
		/// </summary>
		public double Radius
		{
			get
			{
				return myRadius;
			}
			set
			{
				myRadius = value;
			}
		}
		#endregion
	}
}
