/*
 * Stores a box whose position and size are set only by the constructor and are read back only
 * through getters, so changing a box means building a new one.
 */
using translator.utils;

namespace translator.cddom.properties
{
    /// <summary>
    /// An axis-aligned box given by its top-left corner (Position), Width and Height.
    /// </summary>
    public class BoundingBox
    {
        private Point myPosition;

        private double myWidth;

        private double myHeight;

        /// <summary>
        /// Width and height are stored as given, and no check rejects zero or negative values.
        /// </summary>
        public BoundingBox(Point position, double width, double height)
        {
            myPosition = position;
            myWidth = width;
            myHeight = height;
        }

        public Point Position
        {
            get { return myPosition; }
        }

        public double Width
        {
            get { return myWidth; }
        }

        public double Height
        {
            get { return myHeight; }
        }
    }
}
