using System;
using translator;

namespace translator.graphics
{
    /// <summary>
    /// StyleElement describes the style of a pFont.Class is used to describe
    /// the style of a Font.  Style can be represented as an int[].  StyleElement
    /// also has a Face attribute which shows the original int[] of the style. The
    /// StyleElement class provides all the logic for comparing, building, and
    /// deriving styles. 
    ///
    /// A note about a style's Face. The value built from StyleElement.CalculateFace
    /// will be derived by converting the sum of 2 to the power of each style
    /// representing integer minus one to a string. For example, For a style representing
    /// bold and italic, the following calculation would be  performed:
    ///          (2^(BOLD-1)) + (2^(ITALIC-1)) = (2^0)+(2^1) = 3
    ///
    /// Another format for describing the pStyle is where 1 equals a chosen style, and
    /// 0 is a plain pStyle. A Face with the value 3, another way would be 00000011.
    /// Refer to the Translator_SE DD for more details.
    /// </summary>
    public class StyleElement
	{
        #region Member Variables

        /// <summary>
        /// An array of booleans representing the StyleElement of the result pFont.
        /// </summary>
        private bool[] myStyles;

        /// <summary>
        /// The face (one image of Style) as defined in FrameMaker.
        /// </summary>
        private string myFace;

        #endregion

		#region Constructors

        /// <summary>
        /// The face must be a decimal integer string. GetStyles turns it into style indices, and it
        /// is kept as given.
        /// </summary>
        public StyleElement(string face)
		{
            myFace = face;
            InitializeStyles(GetStyles(face));
        }

        public StyleElement(int[] fontStyles) 
		{
			myFace = GetStylesString(fontStyles);
			InitializeStyles(fontStyles);
		}

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="otherStyle">Other style to copy from.</param>
        private StyleElement(StyleElement otherStyle)
        {
            // The flag array is cloned so that a derived style never shares flags with its source.
            myStyles = (bool[]) otherStyle.myStyles.Clone();
            myFace = otherStyle.myFace;
        }

        #endregion

		#region Private Methods

        private void InitializeStyles(int[] fontStyles)
        {
            // The array has one slot for each index from PLAIN to FORMULA. Any style value outside
            // 0 to 8 throws IndexOutOfRangeException.
            myStyles = new bool[StyleElement.FORMULA + 1];
            for (int i = 0; i < fontStyles.Length; i++)
            {
                myStyles[fontStyles[i]] = true;
            }
        }

        /// <summary>
        /// Called anytime Style.derive() is invoked to build the new face.
        /// Used to build a new face each time a derive method is invoked.
        /// </summary>
        /// <param name="styles">An array of booleans representing the style.</param>
        /// <returns>String containing the face of the style.</returns>
        private static string CalculateFace(bool[] styles)
        {
            int faceNumber = 0;
            // Starts at BOLD, so the PLAIN flag never adds to the face.
            for (int i = StyleElement.BOLD; i < styles.Length; i++)
            {
                if (styles[i])
                {
                    // The last slot is FORMULA. It adds both the subscript and superscript bits,
                    // 32 + 64 = 96.
                    if (i == styles.Length - 1)
                    {
                        faceNumber = faceNumber + (int) Math.Pow(2, (StyleElement.SUPERSCRIPT-1));
                        faceNumber = faceNumber + (int) Math.Pow(2, (StyleElement.SUBSCRIPT-1));
                    }
                    else
                    {
                        // Style i sets bit i - 1. Example: bold and italic give 1 + 2 = 3.
                        faceNumber = faceNumber + (int) Math.Pow(2, i - 1);
                    }
                }
            }
            return String.Format("{0:d}", faceNumber);
        }

        /// <summary>
        /// Builds the face number from a list of style indices using the same bit layout as
        /// CalculateFace. Zeros are skipped, and FORMULA counts as 96. A repeated style is added
        /// twice, so the sum no longer matches the bits.
        /// </summary>
        public static string GetStylesString(int[] styles)
        {
            int faceNumber = 0;
            for (int i = 0; i < styles.Length; i++)
            {
                if (styles[i] != 0)
                {
                    if (styles[i] == StyleElement.FORMULA)
                    {
                        faceNumber = faceNumber + (int)Math.Pow(2, (StyleElement.SUPERSCRIPT - 1));
                        faceNumber = faceNumber + (int)Math.Pow(2, (StyleElement.SUBSCRIPT - 1));
                    }
                    else
                    {
                        faceNumber = faceNumber + (int)Math.Pow(2, styles[i] - 1);
                    }
                }
            }
            return Convert.ToString(faceNumber);
        }

        #endregion

        #region Methods
        /// <summary>
        /// The face is a number value between 0 and 127 ie:  using an 
        /// eight bit binary number (byte) represent the different combination, the face would 
        /// look like 00000000 (0), 00000001 (1), 00001001 (9), up until it reaches 
        /// 01111111 (127), the maximum value of a binary number with 7 bits.
        /// For each bit of the binary number represents a specific style, thus, the last 7 bits
        /// of this number translate to boolean equivalently using the translation scheme
        /// BOLD, ITALIC, UNDERINED, OUTLINED, SHADOWED, SUBSCRIPT and
        /// SUPERSCRIPT, respectively.  Since Subscript and Superscript can be
        /// a blending of two style, I chose to make these 6, and 7, leaving formula, 8.
        /// (See StyleElement class to see what each value translates to as far as style.
        /// Refer to the Translator_SE DD for more details.
        /// </summary>
        /// <param name="style">Number representing a known style as a integer</param>
        /// <returns>An int[] representing the style</returns>
        public int[] GetStyles(string style)
        {
            // change the face to a string, and to a char[].  We use a char[], so 
            // that we can easily read and manipulates the last 7 memberbers of the array,
            // where our interest is
            char [] compositeStyle = Convert.ToString(int.Parse(style),2).ToCharArray();
          
            int[] mystyles = new int[0];
            if (compositeStyle.Length >= 1)
                if (compositeStyle[compositeStyle.Length - 1] == '1')
                    mystyles = AddStyle(mystyles, StyleElement.BOLD);
            if (compositeStyle.Length >= 2)
                if (compositeStyle[compositeStyle.Length - 2] == '1')
                    mystyles = AddStyle(mystyles, StyleElement.ITALIC);
            if (compositeStyle.Length >= 3)
                if (compositeStyle[compositeStyle.Length - 3] == '1')
                    mystyles = AddStyle(mystyles, StyleElement.UNDERLINED);
            if (compositeStyle.Length >= 4)
                if (compositeStyle[compositeStyle.Length - 4] == '1')
                    mystyles = AddStyle(mystyles, StyleElement.OUTLINED);
            if (compositeStyle.Length >= 5)
                if (compositeStyle[compositeStyle.Length - 5] == '1')
                    mystyles = AddStyle(mystyles, StyleElement.SHADOWED);
            // Bits 5 and 6 set together mean FORMULA. Only one of FORMULA, SUBSCRIPT or
            // SUPERSCRIPT is ever added.
            if (compositeStyle.Length >= 7 && compositeStyle[compositeStyle.Length-6] == '1' && compositeStyle[compositeStyle.Length - 7] == '1')
                mystyles = AddStyle(mystyles, StyleElement.FORMULA);
            else if (compositeStyle.Length >= 6 && compositeStyle[compositeStyle.Length-6] == '1')
                mystyles = AddStyle(mystyles, StyleElement.SUBSCRIPT);
            else if (compositeStyle.Length >= 7 && compositeStyle[compositeStyle.Length - 7] == '1')
                mystyles = AddStyle(mystyles, StyleElement.SUPERSCRIPT);
             return mystyles;
        }

        /// <summary>
        /// This method adds a style to a partial construction of an int[] representing
        /// a known style.
        /// </summary>
        /// <param name="styles">Int array of partially known styles.</param>
        /// <param name="style">A certain style to add to the collection.</param>
        /// <returns>An updated array with the additional style.</returns>
        private int[] AddStyle(int[] styles, int style)
        {
            int[] newStyles = new int[styles.Length];
            Array.Copy(styles, 0, newStyles, 0, styles.Length);
            styles = new int[styles.Length + 1];
            Array.Copy(newStyles, 0, styles, 0, newStyles.Length);
            styles[styles.Length - 1] = style;
            return styles;
        }

        /// <summary>
        /// Derives plain style from existing Style
        /// </summary>
        /// <returns>New plain style element</returns>
		public StyleElement DerivePlain() 
		{
			return Derive(PLAIN);
		}

        /// <summary>
        /// Derives bold style from existing style.
        /// </summary>
        /// <returns>New bold style element</returns>
		public StyleElement DeriveBold() 
		{
			return Derive(BOLD);
		}
 
        /// <summary>
        /// Derives italic style from existing style
        /// </summary>
        /// <returns>New italic style element</returns>
		public StyleElement DeriveItalic() 
		{
			return Derive(ITALIC);
		}
      
        /// <summary>
        /// Derives underline style from existing style
        /// </summary>
        /// <returns>New underlined style element</returns>
		public StyleElement DeriveUnderlined() 
		{
			return Derive(UNDERLINED);
		}

        /// <summary>
        /// Derives outline style from existing style
        /// </summary>
        /// <returns>New outline style element</returns>
		public StyleElement DeriveOutlined() 
		{
			return Derive(OUTLINED);
		}

        /// <summary>
        /// Derives shadow style from existing style
        /// </summary>
        /// <returns>New shadow style element</returns>
		public StyleElement DeriveShadowed() 
		{
			return Derive(SHADOWED);
		}

        /// <summary>
        /// Derives subscript style from existing style
        /// </summary>
        /// <returns>New subscript style element</returns>
		public StyleElement DeriveSubscript() 
		{
			return Derive(SUBSCRIPT);
		}

        /// <summary>
        /// Derives superscript style from existing style
        /// </summary>
        /// <returns>New superscript style element</returns>
        public StyleElement DeriveSuperscript()
        {
            return Derive(SUPERSCRIPT);
        }

        /// <summary>
        /// Derives formula style from existing style
        /// </summary>
        /// <returns>New formula style element</returns>
        public StyleElement DeriveFormula()
        {
            return Derive(FORMULA);
        }

        /// <summary>
        /// Gets a derived style element based on the specified StyleImpl.
        /// </summary>
        /// <param name="style">StyleImpl for the derived style element.</param>
        /// <returns>A derived style element.</returns>
        private StyleElement Derive(int style)
        {
            StyleElement result = new StyleElement(this);
            // update the flag for the specified style to the opposite of its current value
            result.myStyles[style] = !result.myStyles[style];
            bool value = result.myStyles[style];
            //if style we are adding, we need to do some mutual exlusions
            if (value)
            {
                // these are the styles that i have defined that should be exceptions
                //if plain toggles, we need to turn off all styles
                if (style == StyleElement.PLAIN)
                {
                    // Turning PLAIN on clears bold through shadowed, but it leaves the subscript,
                    // superscript and formula flags as they were.
                    for (int i = StyleElement.BOLD; i <= StyleElement.SHADOWED; i++)
                    {
                        result.myStyles[i] = false;
                    }
                }  //if a combination of italic, underlined, outline, shadow, is toggled,
                //it wants to clear out plain style
                else if (style == StyleElement.BOLD ||
                    style == StyleElement.ITALIC ||
                    style == StyleElement.UNDERLINED ||
                    style == StyleElement.OUTLINED ||
                    style == StyleElement.SHADOWED) 
                {
                    result.myStyles[0] = false;
                }//if subscript toggled, need to turn off superscript and formula, and vice versa, and vice versa
                else if (style == StyleElement.SUBSCRIPT ||
                    style == StyleElement.SUPERSCRIPT ||
                    style == StyleElement.FORMULA)
                {
                    // Subscript, superscript and formula exclude one another, so only the newly
                    // set one stays on.
                    for (int i = StyleElement.SUBSCRIPT; i <= StyleElement.FORMULA; i++)
                    {
                        if(!(i == style))
                            result.myStyles[i] = false;
                    }
                }

            }           
            result.myFace = CalculateFace(result.myStyles);
            return result;
        }

        /// <see cref="System.Object.Equals(System.Object)"/>
        public override bool Equals(object other)
		{
			StyleElement styleElement = (StyleElement) other;
			
			bool result = myStyles.Length == styleElement.myStyles.Length;
			for (int i = 0; result && i < myStyles.Length; i++)
			{
				result = myStyles[i] == styleElement.myStyles[i];
			}
			return result;
		}

        /// <summary>
		/// Gets a value indicating whether this style is bold.
		/// </summary>
		/// <returns>True if this style is bold.</returns>
		public bool IsBold()
		{
			return myStyles[BOLD];
		}

		/// <summary>
		/// Gets a value indicating whether this style is italic.
		/// </summary>
		/// <returns>True if this style is italic.</returns>
		public bool IsItalic()
		{
			return myStyles[ITALIC];
		}

		/// <summary>
		/// Gets a value indicating whether this style is underlined.
		/// </summary>
		/// <returns>True if this StyleElement is underlined.</returns>
		public bool IsUnderlined()
		{
			return myStyles[UNDERLINED];
		}

		/// <summary>
		/// Gets a value indicating whether this style is outlined.
		/// </summary>
		/// <returns>True if this StyleElement is outlined.</returns>
		public bool IsOutlined()
		{
			return myStyles[OUTLINED];
		}

		/// <summary>
		/// Gets a value indicating whether this style is shadowed.
		/// </summary>
		/// <returns>True if this StyleElement is shadowed.</returns>
		public bool IsShadowed()
		{
			return myStyles[SHADOWED];
		}

		/// <summary>
		/// Gets a value indicating whether this style is subscripted.
		/// </summary>
		/// <returns>True if this StyleElement is subscripted.</returns>
        public bool IsSubscript()
		{
			return myStyles[SUBSCRIPT];
		}

        /// <summary>
		/// Gets a value indicating whether this style is superscripted.
		/// </summary>
		/// <returns>True if this StyleElement is superscripted.</returns>
		public bool IsSuperscript()
		{
			return myStyles[SUPERSCRIPT];
		}

        /// <summary>
		/// Gets a value indicating whether this style is a blend of 
        /// superscirpt and subscript.
		/// </summary>
        /// <returns>True if this StyleElement is formula.</returns>
		public bool IsFormula()
		{
			return myStyles[FORMULA];
		}
		#endregion

        
        // these public static values are what we are matching in the identification string that
		// we are describing in some sense
		#region StyleElement Info
			
		public const int PLAIN        = 0;
		/// <summary>
		/// These indices are both the slots in myStyles and, minus one, the bit numbers in a face.
		/// </summary>
		public const int BOLD         = 1;
		public const int ITALIC       = 2;
		public const int UNDERLINED   = 3;
		public const int OUTLINED     = 4;
		public const int SHADOWED     = 5;
		public const int SUBSCRIPT    = 6;
		public const int SUPERSCRIPT  = 7;
		public const int FORMULA1     = SUBSCRIPT;
		public const int FORMULA2     = SUPERSCRIPT;
		public const int FORMULA      = 8;
			
		#endregion

		#region Properties
		/// <summary>
		/// Gets the face of the style.
		/// </summary>
		public string Face
		{
			get
			{
                return myFace;
			}
		}	
		#endregion
    }
}
