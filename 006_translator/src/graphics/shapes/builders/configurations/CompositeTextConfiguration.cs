using System.Collections.Generic;

using translator.cddom.properties;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// A block of text lines, built into one CompositeText. The bounding box is not worked out
    /// from the lines; it stays null unless it is set.
    /// </summary>
    public class CompositeTextConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        private List<TextConfiguration> myLines = new List<TextConfiguration>();
        private int myJustification = Text.theLeftJustification;
        private int myAlignment = Text.theLeftAlignment;
        private int myRotationAngle;
        private double myLineHeight;
        private BoundingBox myBoundingBox;

        public CompositeTextConfiguration()
            : base(TEXT_BUILDER_ID)
        {
        }

        public CompositeTextConfiguration(string id)
            : this()
        {
            Id = id;
        }

        /// <summary>
        /// Lines are kept in the order they are added, top line first.
        /// </summary>
        public void AddLine(TextConfiguration line)
        {
            myLines.Add(line);
        }

        /// <summary>
        /// Gets the number of characters in all the lines.
        /// </summary>
        public int GetSize()
        {
            int size = 0;
            foreach (TextConfiguration line in myLines)
            {
                foreach (string part in line.Parts)
                {
                    size += part.Length;
                }
            }
            return size;
        }

        public List<TextConfiguration> Lines
        {
            get { return myLines; }
        }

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

        public double LineHeight
        {
            get { return myLineHeight; }
            set { myLineHeight = value; }
        }

        public BoundingBox BoundingBox
        {
            get { return myBoundingBox; }
            set { myBoundingBox = value; }
        }
    }
}
