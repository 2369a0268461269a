/*
 * Gathers what an embedded image needs: its name, its data as text, the corner where it is placed,
 * its size and an optional turn. The parameterless constructor sets none of these, so each
 * property has to be assigned before the configuration is built.
 */
using translator.utils;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Embedded image placed at CornerPoint with the given size; when IsRotate is set it is
    /// turned by RotationAngle degrees around RotationCenter.
    /// </summary>
    public class ImageConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private string myImageName;
        private string myImageBytes;
        private Point myCornerPoint;
        private double myWidth;
        private double myHeight;
        /// <summary>
        /// RotationAngle and RotationCenter below take effect only together with this flag. Setting
        /// an angle alone does not turn the image.
        /// </summary>
        private bool myIsRotate;
        private double myRotationAngle;
        /// <summary>
        /// This point is held apart from CornerPoint and the size and is never worked out from
        /// them. To turn the image about its middle, the caller has to set it to that point.
        /// </summary>
        private Point myRotationCenter;

        public ImageConfiguration()
            : base(IMAGE_BUILDER_ID)
        {
        }

        public string ImageName
        {
            get { return myImageName; }
            set { myImageName = value; }
        }

        /// <summary>
        /// The image data as the source document holds it.
        /// </summary>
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

        public double RotationAngle
        {
            get { return myRotationAngle; }
            set { myRotationAngle = value; }
        }

        public Point RotationCenter
        {
            get { return myRotationCenter; }
            set { myRotationCenter = value; }
        }
    }
}
