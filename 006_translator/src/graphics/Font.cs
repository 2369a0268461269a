using System;
using System.Drawing;

using translator;
using translator.utils;

namespace translator.graphics
{
	/// <summary>
	/// Font is used to describe a text's size and style.
	/// Refer to the Translator_SE DD for more details.
	/// </summary>
	public class Font
	{
        /// <summary>
        /// These are fixed defaults. CreateFromElement below works out the real metrics from the
        /// font family.
        /// </summary>
        public const double DEFAULT_VALUE_CAP_HEIGHT = 5.8;
        public const double DEFAULT_VALUE_DESCENT    = 1.56;
		public const double SLOP = 0.75;
		public const double MAX_FONT_SIZE = 1000.0;
		public const double MIN_FONT_SIZE = 0.0;
		public const string DEFAULT_FONT_SIZE = "10.0";
        
        private const double FONT_SIZE_PERCENT_FOR_SUB_OR_SUPERSCRIPT = 0.75;
        public const double BASE_LINE_SUBSCRIPT_PERCENT = 0.25;
        public const double BASE_LINE_SUPERSCRIPT_PERCENT = 0.45;

        #region Text Styles

        public const int PLAIN = 0;
        public const int BOLD = 1;
        public const int ITALIC = 2;
        public const int UNDERLINED = 3;
        public const int OUTLINED = 4;
        public const int SHADOWED = 5;
        public const int SUBSCRIPT = 6;
        public const int SUPERSCRIPT = 7;
        /// <summary>
        /// The FORMULA1 and FORMULA2 names are aliases for SUBSCRIPT and SUPERSCRIPT.
        /// </summary>
        public const int FORMULA1 = SUBSCRIPT;
        public const int FORMULA2 = SUPERSCRIPT;
        public const int FORMULA = 8;

        private const string TIMES_NEW_ROMAN = "Times New Roman";

        #endregion
        #region Member Variables

        /// <summary>
        /// Holds the name of the character set used in a document.
        /// </summary>
        private string myName;

        /// <summary>
        /// Contains the size and style of the character set used in a document.
        /// </summary>
        private string myCharSet;

        /// <summary>
        /// Contains the size of the character set used in a document.
        /// </summary>
        private string mySize;

        /// <summary>
        /// Contains the text style of the character set used in a document.
        /// </summary>
        private StyleElement myStyle;

        private double myAscentPixel;
        private double myDescentPixel;
        private double myLineSpacingPixel;
        private double myLeadingPixel;

        private double myLineHeightNormal;
        private double myLineHeightSubSuperscript;

        #endregion

        public Font()
        {
        }

        /// <summary>
        /// Builds a Font from the Font, Face, CharSet and Size attributes of the element. Size must
        /// parse as a number, or double.Parse and float.Parse throw. The pixel metrics are derived
        /// from the family at that size.
        /// </summary>
        public static Font CreateFromElement(ParsedElement stringElement)
        {
            FontFamily fontFamily;
            Font fontObject = new Font();

            string name = stringElement.GetAttribute("Font");
            if (name == "Times")
            {
                //FrameMaker sets name to "Times" if it has a custom or unknown
                //FontFamily. This gets swallowed by the OS in the FontFamily
                // constructor. Therefore, we need to change this to an
                //appropriate font that always exists.

                name = TIMES_NEW_ROMAN;
            }
            string face = stringElement.GetAttribute("Face");
            string charSet = stringElement.GetAttribute("CharSet");
            string size = stringElement.GetAttribute("Size");

            fontObject.Name = name;
            fontObject.CharSet = charSet;
            fontObject.Style = new StyleElement(face);
            fontObject.Size = size;

            // Use the font file data to override the previous values (might be inaccurate)
            System.Drawing.Font font = null;
            // If the family name is unknown, FontFamily throws ArgumentException. Building a
            // System.Drawing.Font instead falls back to a family the system supplies.
            try
            {
                fontFamily = new FontFamily(name);
            }
            catch (ArgumentException)
            {
                font = new System.Drawing.Font(name,
                    float.Parse(size), GraphicsUnit.Pixel);
                fontFamily = font.FontFamily;
            }
            fontObject.AscentPixel = CalculateAscentPixel(fontFamily,
                double.Parse(size));
            fontObject.DescentPixel = CalculateDescentPixel(fontFamily,
                double.Parse(size));
            fontObject.LeadingPixel = CalculateLeadingPixel(fontFamily,
                double.Parse(size));
            fontObject.LineSpacingPixel = CalculateLineSpacingPixel(fontFamily,
                double.Parse(size));

            // Calculate and set the line height
            fontObject.LineHeightNormal = Font.CalculateLineHeight(fontFamily, double.Parse(size));

            // We need to reset this if it's a subscript/superscript
            if (fontObject.Style.IsSuperscript() || fontObject.Style.IsSubscript())
            {
                double subSuperSize = double.Parse(size) *
                                      FONT_SIZE_PERCENT_FOR_SUB_OR_SUPERSCRIPT;

                fontObject.LineHeightSubSuperscript =
                    Font.CalculateLineHeight(fontFamily, subSuperSize);
            }

            return fontObject;
        } 
        /// <summary>
        /// Returns ascent plus descent minus three times the gap between line spacing and ascent
        /// plus descent. Example: ascent 8, descent 2 and spacing 11 give 10 - 3 = 7.
        /// </summary>
        private static double CalculateLineHeight(FontFamily fontFamily, double size)
        {
            // The results should be equivalent to the "Max" field in the
            // Microsoft field dump macro from the font browser.
            double ascentPixel = CalculateAscentPixel(fontFamily, size);
            double descentPixel = CalculateDescentPixel(fontFamily, size);
            double lineSpacingPixel = CalculateLineSpacingPixel(fontFamily, size);
            double overlap = lineSpacingPixel - ascentPixel - descentPixel;
            return ascentPixel + descentPixel - overlap * 3;
        }

        public static double CalculateAscentPixel(FontFamily fontFamily, double size)
        {
            // The metrics are read for the regular style.
            // Each metric is scaled from design units to pixels by size divided by the em height.
            double ascentEM = fontFamily.GetCellAscent(FontStyle.Regular);
            return ((size * ascentEM) / fontFamily.GetEmHeight(FontStyle.Regular));
        }

        public static double CalculateDescentPixel(FontFamily fontFamily, double size)
        {
            double descentEM = fontFamily.GetCellDescent(FontStyle.Regular);
            return ((size * descentEM) / fontFamily.GetEmHeight(FontStyle.Regular));
        }

        public static double CalculateLineSpacingPixel(FontFamily fontFamily, double size)
        {
            double lineSpacingEM = fontFamily.GetLineSpacing(FontStyle.Regular);
            return ((size * lineSpacingEM) / fontFamily.GetEmHeight(FontStyle.Regular));
        }

        /// <summary>
        /// Leading is line spacing minus ascent and descent, the same gap used in
        /// CalculateLineHeight.
        /// </summary>
        public static double CalculateLeadingPixel(FontFamily fontFamily, double size)
        {
            return CalculateLineSpacingPixel(fontFamily, size) 
                                 - CalculateAscentPixel(fontFamily, size)
                                 - CalculateDescentPixel(fontFamily, size);
        }
        /// <summary>
        /// Compares name, character set and size as strings, not style. It throws if any of them is
        /// null or if the argument is not a Font.
        /// </summary>
        public override bool Equals(object other)
        {
            Font Font = (Font)other;

            return (myName.Equals(Font.myName) &&
                 myCharSet.Equals(Font.myCharSet) &&
                 mySize.Equals(Font.mySize));
        }

        /// <summary>
        /// Returns an empty string when the font is not installed and the system resolves it to a
        /// family with the same name.
        /// </summary>
        public string GetFontFileURI()
        {
            string returnValue = string.Empty;

            // PLAIN, BOLD and ITALIC are 0, 1 and 2, which line up with the FontStyle values
            // Regular, Bold and Italic.
            int fontStyle = Font.PLAIN;
            if (myStyle.IsBold())
                fontStyle |= Font.BOLD;
            if (myStyle.IsItalic())
                fontStyle |= Font.ITALIC;

            if (FontFinder.Instance.FontIsInstalled(myName))
            {
                returnValue = FontFinder.Instance.GetFontFileURI(myName);
            }
            else
            {
                System.Drawing.Font font = new System.Drawing.Font(myName,
                                    float.Parse(mySize),
                                    (FontStyle)fontStyle);

                if (!font.FontFamily.Name.Equals(myName))
                {
                    returnValue = FontFinder.Instance.GetFontFileURI(font.FontFamily.Name);
                }
            }

            return returnValue;
        }

        #region Getters and Setters

        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }
        public string CharSet
        {
            get { return myCharSet; }
            set { myCharSet = value; }
        }
        public string Size
        {
            get { return mySize; }
            set { mySize = value; }
        }
        public StyleElement Style
        {
            get { return myStyle; }
            set { myStyle = value; }
        }

        public double AscentPixel
        {
            get { return myAscentPixel; }
            set { myAscentPixel = value; }
        }

        public double DescentPixel
        {
            get { return myDescentPixel; }
            set { myDescentPixel = value; }
        }

        public double LineSpacingPixel
        {
            get { return myLineSpacingPixel; }
            set { myLineSpacingPixel = value; }
        }

        public double LeadingPixel
        {
            get { return myLeadingPixel; }
            set { myLeadingPixel = value; }
        }

        public double LineHeightNormal
        {
            get { return myLineHeightNormal; }
            set { myLineHeightNormal = value; }
        }

        public double LineHeightSubSuperscript
        {
            get { return myLineHeightSubSuperscript; }
            set { myLineHeightSubSuperscript = value; }
        }
        #endregion
	}
}
