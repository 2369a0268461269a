using System;
using translator.cddom.properties;

namespace translator.graphics.shapes
{
    /// <summary>
    /// CompositeText describes a group of text lines into one logical text
    /// object describing one logical text element from a MIF file(e.g. a text
    /// frame or a table cell).
    /// Refer to the Translator_SE DD for more details.
    /// </summary>
	public class CompositeText : CompositeShape
	{
		#region Member Variables

		/// <summary>
		/// Holds the justification information for a block of text.
		/// </summary>
		private int myJustification = Text.theLeftJustification;

        /// <summary>
        /// Holds the alignment information for a block of text.
        /// </summary>
		private int myAlignment = Text.theLeftAlignment;

		/// <summary>
		/// Holds the angle from horizontal that this are is rotated.
		/// </summary>
		private int myRotationAngle;

		/// <summary>
		/// Holds the bounding box.
		/// </summary>
		private BoundingBox myBoundingBox;

        /// <summary>
        /// Text height (needed of text frames)
        /// </summary>
        private double myLineHeight;

		#endregion

		#region Constructors

		public CompositeText()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lines are stored as child shapes, in order.
		/// </summary>
		public void AddLine(Text line)
		{
			AddShape(line);
		}
		/// <summary>
		/// Method to inserts a line of text to a specific index of shapes collection.
		/// </summary>
		/// <param name="index">Index of where to put the new line.</param>
		/// <param name="line">Line to insert.</param>
		public void InsertLine(int index, Text line)
		{
			AddShape(index, line);
		}


		/// <summary>
		/// Returns only the box set by SetBoundingBox, which is null until then. It is not worked
		/// out from the text lines.
		/// </summary>
		public override BoundingBox GetBoundingBox()
		{
            return myBoundingBox;
        }

        public void SetBoundingBox(BoundingBox boundingBox)
        {
            myBoundingBox = boundingBox;
        }

		#endregion

		#region Properties
        public int Justification
        {
            get { return myJustification; }
            set { myJustification = value; }
        }

        public int Alignment
        {
            get { return myAlignment; }
            set { myAlignment = value; }
        }

        public int RotationAngle
        {
            get { return myRotationAngle; }
            set { myRotationAngle = value; }
        }

        /// <summary>
        /// Stored as given. Nothing here computes it from the lines.
        /// </summary>
        public double LineHeight
        {
            get { return myLineHeight; }
            set { myLineHeight = value; }
        }

		#endregion
	}
}
