namespace translator.graphics
{
    /// <summary>
    /// Color defines common colors.
    /// Refer to the Translator_SE DD for details.
    /// </summary>
    public class Color
    {
        /// <summary>
        /// Equals 0xFFFF. The mask keeps only the low 16 bits, so a negative result from an
        /// out-of-range input does not stay negative.
        /// </summary>
        private static int theFadeLimit = 65535;
        
        private const int defaultAlpha = 1;

        private int myRed;
        private int myGreen;
        private int myBlue;
        private int myAlpha;

        public Color(int red, int green, int blue) : this(red, green, blue, defaultAlpha)
        {
        }

        public Color(int red, int green, int blue, int alpha) 
        {
            myRed = red;
            myGreen = green;
            myBlue = blue;
            myAlpha = alpha;
        }

        /// <summary>
        /// Moves a channel toward 255 in proportion to percent. Example: a channel of 55 at 50
        /// percent gives 255 - (200 * 50 / 100) = 155. At 100 percent the value stays as it was,
        /// and at 0 percent it becomes 255.
        /// </summary>
        private static int Fade(int color, int percent)
        {
            int returnValue = color;

            //Invert colors, scale, invert
            returnValue = 255 - returnValue; //Invert
            returnValue = (returnValue * percent) / 100; // Scale
            returnValue = 255 - returnValue; //Invert


            return returnValue & theFadeLimit;
        }

        public static Color FadeRGB(Color originalColor, int percent)
        {
            // Pure white is first replaced with black so that fading produces a visible grey
            // instead of staying white.
            Color fadedColor = originalColor;

            if (fadedColor.Red == 255 && fadedColor.Green == 255 &&
                fadedColor.Blue == 255 )
            {
                fadedColor = new Color(0, 0, 0);
            }

            // The alpha of the original color is not kept. The faded color always gets
            // defaultAlpha.
            fadedColor = new Color(
                Color.Fade(fadedColor.Red, percent),
                Color.Fade(fadedColor.Green, percent),
                Color.Fade(fadedColor.Blue, percent));

            return fadedColor;
        }


        /// <summary>
        /// Throws if the argument is not a Color and NullReferenceException if it is null.
        /// GetHashCode is not overridden.
        /// </summary>
        public override bool Equals(object other)
        {
            Color color = (Color)other;

            return (myRed == color.myRed &&
                    myGreen == color.myGreen &&
                    myBlue == color.myBlue &&
                    myAlpha == color.myAlpha);
        }
        
        /// <summary>
        /// Gets or sets the amount of red color used in the declaration of a Color object.
        /// </summary>
        public int Red
        {
            get { return myRed; }
            set { myRed = value; }
        }

        /// <summary>
        /// Gets or sets the amount of green color used in the declaration of a Color object.
        /// </summary>
        public int Green
        {
            get { return myGreen; }
            set { myGreen = value; }
        }

        /// <summary>
        /// Gets or sets the amount of blue color used in the declaration of a Color object.
        /// </summary>
        public int Blue
        {
            get { return myBlue; }
            set { myBlue = value; }
        }
        
        /// <summary>
        /// Gets or sets the level of alpha, or transparency.
        /// </summary>
        public int Alpha
        {
            get { return myAlpha; }
            set { myAlpha = value; }
        }
    }
}
