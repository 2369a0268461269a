using System;
using System.Collections.Generic;

namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// One line of text at (X, Y) made of parts, each with its own font and colour, looked up by
    /// the part's index as a string ("0" for the first), as Text keys them.
    /// </summary>
    public class TextConfiguration : BuilderConfiguration, IShapeBuilderConfiguration
    {
        /// <summary>
        /// The justifications and alignments have the values of those of Text.
        /// </summary>
        public static readonly int theLeftJustification = Text.theLeftJustification;
        public static readonly int theCenterJustification = Text.theCenterJustification;
        public static readonly int theRightJustification = Text.theRightJustification;

        /// <summary>
        /// Text placed above its anchor, lines going upward; Text has no alignment of this value.
        /// </summary>
        public static readonly int theAboveAlignment = 3;

        private double myX;
        private double myY;
        private double myWordSpacing;
        private List<string> myParts = new List<string>();
        private Dictionary<string, Font> myFonts = new Dictionary<string, Font>();
        private Dictionary<string, Color> myColors = new Dictionary<string, Color>();

        public TextConfiguration(double x, double y, double wordSpacing)
            : base(TEXT_BUILDER_ID)
        {
            myX = x;
            myY = y;
            myWordSpacing = wordSpacing;
        }

        /// <summary>
        /// Appends a part; its font and colour are kept under the part's index.
        /// </summary>
        public void AddPart(string value, Font font, Color color)
        {
            myParts.Add(value);
            string key = Convert.ToString(myParts.Count - 1);
            myFonts.Add(key, font);
            myColors.Add(key, color);
        }

        public Font GetFont(string partId)
        {
            return myFonts[partId];
        }

        public Color GetColor(string partId)
        {
            return myColors[partId];
        }

        public List<string> Parts
        {
            get { return myParts; }
        }

        public double X
        {
            get { return myX; }
            set { myX = value; }
        }

        public double Y
        {
            get { return myY; }
            set { myY = value; }
        }

        public double WordSpacing
        {
            get { return myWordSpacing; }
            set { myWordSpacing = value; }
        }
    }
}
