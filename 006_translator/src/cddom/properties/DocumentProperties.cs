using translator.graphics;

namespace translator.cddom.properties
{
    /// <summary>
    /// Properties of a whole document: its background colour and the box that holds its
    /// drawing. The box stays null until a parser or the translator sets it.
    /// </summary>
    public class DocumentProperties
    {
        private Color myBackgroundColor;

        private BoundingBox myBoundingBox;

        public DocumentProperties()
        {
        }

        public Color BackgroundColor
        {
            get { return myBackgroundColor; }
            set { myBackgroundColor = value; }
        }

        public BoundingBox BoundingBox
        {
            get { return myBoundingBox; }
            set { myBoundingBox = value; }
        }
    }
}
