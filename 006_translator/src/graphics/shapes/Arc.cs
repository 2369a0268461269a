using translator.utils;
using translator.graphics;

namespace translator.graphics.shapes
{
	/// <summary>
    /// Describes an Arc in terms of shape and also the points that define the shape.
    /// Refer to the Translator_SE DD for more details.
    /// </summary>
	public class Arc : Segment
	{
		#region Constructors

        /// <summary>
        /// An arc defined by its radii, a rotation angle and the large-arc and sweep flags. No
        /// check ties these values to the segment's endpoints.
        /// </summary>
        private double myXRadius;
        private double myYRadius;
        private double myAngle;
        private bool myIsLargeArc;
        private bool myIsSweepPositive;

        public Arc()
        {
        }

        #endregion

		#region Properties

        public double XRadius
        {
            get { return myXRadius; }
            set { myXRadius = value; }
        }

        public double YRadius
        {
            get { return myYRadius; }
            set { myYRadius = value; }
        }

        public double Angle
        {
            get { return myAngle; }
            set { myAngle = value; }
        }

        public bool IsLargeArc
        {
            get { return myIsLargeArc; }
            set { myIsLargeArc = value; }
        }

        public bool IsSweepPositive
        {
            get { return myIsSweepPositive; }
            set { myIsSweepPositive = value; }
        }

		#endregion
	}
}
