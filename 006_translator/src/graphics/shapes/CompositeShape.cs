using System;
using translator;
using translator.cddom.properties;

namespace translator.graphics.shapes
{
	/// <summary>
    /// Coposite shape describes a shape defined by multiple shapes.
    /// Refer to the Translator_SE DD for more details.
    /// </summary>
	public class CompositeShape : Shape
	{
		#region Member Variables

		/// <summary>
		/// Holds the id of a shape.
		/// </summary>
		private string myId;

		/// <summary>
		/// Contains the collection of shapes that make up the composite shape.
		/// </summary>
		private System.Collections.Generic.List<Shape> myShapes = new System.Collections.Generic.List<Shape>();

		#endregion

		#region Constructors

		public CompositeShape()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Shapes are kept in the order they are added.
		/// </summary>
		public void AddShape(Shape shape)
		{
			myShapes.Add(shape);
		}

		/// <summary>
		/// Method to inserts a shape to a specific index of shapes collection.
		/// </summary>
		/// <param name="index">Index of where to put the new shape.</param>
        /// <param name="shape">Shape to insert.</param>
		/// <remarks> Added to be consistant with CompositeText.</remarks>
		public void AddShape(int index, Shape shape)
		{
			myShapes.Insert(index, shape);
		}
		
		/// <summary>
		/// Returns null when there are no child shapes. Otherwise it returns the union of all the
		/// child boxes.
		/// </summary>
		public override BoundingBox GetBoundingBox()
		{
			BoundingBox boundingBox = null;
			foreach (Shape shape in this.Shapes)
			{
				boundingBox = Translator.GetUnionOfBounds(boundingBox, shape.GetBoundingBox());
			}

			return boundingBox;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID of this shape.
		/// </summary>
		public override string Id
		{
			get
			{
				return myId;
			}
			set
			{
				myId = value;
			}
		}

		/// <summary>
		/// Gets the list of shapes that make up a composite shape.
		/// </summary>
		public System.Collections.Generic.List<Shape> Shapes
		{
			// Returns a copy of the list, so adding to it does not change the composite. Use
			// AddShape instead.
			get{ return new System.Collections.Generic.List<Shape>(myShapes); }
		}

		#endregion
	}
}
