/*
 * Holds an embedded image as a shape: its name, its content as a string, a corner point, a size
 * and an optional rotation about a center, all filled in by ImageBuilder from an image
 * configuration. The bounding box comes straight from the corner, width and height, so it takes no
 * account of stroke width or rotation.
 */
using translator.cddom.properties;
using translator.graphics.shapes;
using translator.utils;

namespace translator.graphics.shapes
{
    public class EmbeddedObject : Shape
    {
        private string myImageName;
        private string myImageBytes;
        private Point myCornerPoint;
        private double myWidth;
        private double myHeight;
        private bool myIsRotate;
        private Point myRotationCenter;
        private double myRotationAngle;

        public EmbeddedObject() : base()
        {
        }

        /// <summary>
        /// Unlike the base version, this box isn't padded by StrokeWidth and the points list isn't
        /// consulted, so a 10 by 5 image with its corner at (2,3) gives exactly that box.
        /// </summary>
        public override BoundingBox GetBoundingBox()
        {
            return new BoundingBox(CornerPoint, Width, Height);
        }

        /// <summary>
        /// Source image file name.
        /// </summary>
        public string ImageName
        {
            get { return myImageName; }
            set { myImageName = value; }
        }

        public string ImageBytes
        {
            get { return myImageBytes; }
            set { myImageBytes = value; }
        }

        public Point CornerPoint
        {
            get { return myCornerPoint; }
            set { myCornerPoint = value; }
        }

        public double Width
        {
            get { return myWidth; }
            set { myWidth = value; }
        }

        public double Height
        {
            get { return myHeight; }
            set { myHeight = value; }
        }

        public bool IsRotate
        {
            get { return myIsRotate; }
            set { myIsRotate = value; }
        }

        public Point RotationCenter
        {
            get { return myRotationCenter; }
            set { myRotationCenter = value; }
        }

        public double RotationAngle
        {
            get { return myRotationAngle; }
            set { myRotationAngle = value; }
        }

    }
}
