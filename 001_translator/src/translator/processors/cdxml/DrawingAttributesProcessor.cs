/*
 * Derives drawing flags such as bold, dashed, filled, shaded and faded for a CDXML element from
 * two sources. The first is the CurveType integer, whose binary digits GetCurveStyle unpacks into
 * a 0/1 array indexed by style. The second is the substrings of the subclass-supplied TypeString.
 * Configure parses CurveType, builds curveStyle and then applies it in SetAttributesFromCurveType,
 * while SetAttributesForDrawingElement is a separate path that resets the flags and rereads them
 * from TypeString and FadePercent. The flags are instance fields shared with subclasses and
 * exposed as properties, and Cleanup returns all of them to their defaults so the instance can
 * handle another element.
 */
using System;

using translator.utils;

namespace translator.processors.cdxml
{
    public abstract class DrawingAttributesProcessor<E> : CDXMLProcessor<E>
        where E : translator.Environment
    {
        #region Private Fields

        /// <summary>
        /// Compared as text with the raw FadePercent attribute, so only this exact string counts as
        /// unfaded in SetAttributesFromCurveType.
        /// </summary>
        private static string MAX_FADE_PERCENT = "1000";

        #endregion

        #region Protected Fields

        protected bool bold;
        protected bool dashed;
        protected bool faded;
        protected bool filled;
        protected bool shaded;
        protected bool shadowed;

        protected double width;
        /// <summary>
        /// Raw CurveType attribute value; when the attribute is absent it keeps its current value,
        /// and 0 turns into an empty style array in GetCurveStyle.
        /// </summary>
        protected int curveType;

        protected bool penDouble;
        protected double curveSpacing;
        protected bool closed;
        /// <summary>
        /// One slot per style index from GetCurveStyle, 1 where the bit was set and 0 otherwise;
        /// its length is one past the highest set index, so readers check Length before indexing.
        /// </summary>
        protected int[] curveStyle;

        #endregion

        #region Protected Properties

        /// <summary>
        /// SetAttributesForDrawingElement searches this text for words such as Bold or Dashed; a
        /// null value leaves all those flags false.
        /// </summary>
        protected abstract string TypeString
        {
            get;
        }

        #endregion

        #region Public Properties
        public bool Bold
        {
            get { return this.bold; }
            set { this.bold = value; }
        }

        public bool Dashed
        {
            get { return this.dashed; }
            set { this.dashed = value; }
        }

        public bool Faded
        {
            get { return this.faded; }
            set { this.faded = value; }
        }

        public bool Filled
        {
            get { return this.filled; }
            set { this.filled = value; }
        }

        public bool Shaded
        {
            get { return this.shaded; }
            set { this.shaded = value; }
        }

        public bool Shadowed
        {
            get { return this.shadowed; }
            set { this.shadowed = value; }
        }

        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        #endregion

        #region Constructors

        public DrawingAttributesProcessor() { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Resets every attribute so values from one element do not carry into the next;
        /// SetAttributesFromCurveType only ever turns flags on and depends on this reset.
        /// </summary>
        protected override void Cleanup()
        {
            this.bold = false;
            this.dashed = false;
            this.faded = false;
            this.filled = false;
            this.shaded = false;
            this.shadowed = false;
            this.shadowed = false;

            this.curveSpacing = 0.0;
            this.curveStyle = null;
            this.closed = false;
            this.penDouble = false;
            this.curveType = 0;
            this.width = 0.0;

            base.Cleanup();
        }

        protected override void Configure()
        {
            base.Configure();

            if (this.Element.HasAttribute("CurveType"))
            {
                // int.Parse throws on non-integer text.
                curveType = int.Parse(this.Element.GetAttribute("CurveType"));
            }

            // curveStyle must exist before SetAttributesFromCurveType runs, since that method
            // reads its Length without a null check.
            curveStyle = GetCurveStyle(curveType);
            SetAttributesFromCurveType();
        }

        protected void SetAttributesFromCurveType()
        {
            if ((curveStyle.Length > 7) && (curveStyle[7] == 1))
            {
                this.Filled = true;
            }
            if ((curveStyle.Length > 8) && (curveStyle[8] == 1))
            {
                this.Shaded = true;
            }
            // Any FadePercent text other than exactly 1000 marks the shape filled, even when the
            // curve type has no filled bit.
            if (this.Element.HasAttribute("FadePercent"))
            {
                if (!this.Element.GetAttribute("FadePercent").Equals(MAX_FADE_PERCENT))
                {
                    this.Filled = true;
                }
            }

            if ((curveStyle.Length > 0) && (curveStyle[0] == 1))
            {
                this.closed = true;
            }

            if ((curveStyle.Length > 1) && (curveStyle[1] == 1))
            {
                this.Dashed = true;
            }

            // Double pen: curve spacing falls back to the inherited BoldWidth unless the element
            // carries a CurveSpacing attribute, which this method does not read itself.
            if ((curveStyle.Length > 9) && (curveStyle[9] == 1))
            {
                this.penDouble = true;
                if (!this.Element.HasAttribute("CurveSpacing"))
                {
                    this.curveSpacing = this.BoldWidth;
                }
            }

            // Bold also widens the stroke to BoldWidth; otherwise width keeps whatever Cleanup or
            // an earlier step left.
            if ((curveStyle.Length > 2) && (curveStyle[2] == 1))
            {
                this.Bold = true;
                this.Width = this.BoldWidth;
            }
        }

        /// <summary>
        /// Set the drawing attributes such as bold or dashed for the current element.
        /// </summary>
        protected void SetAttributesForDrawingElement()
        {
            ParsedElement element = this.Element;
            
            // Initialize some default values for drawing attributes
            this.bold = false;
            this.dashed = false;
            this.faded = false;
            this.filled = false;
            this.shaded = false;
            this.shadowed = false;

            // Start off with assumption that width is narrow by default.
            this.width = this.LineWidth;

            // Each drawing element has its attributes encoded within its type.
            string elementType = TypeString;
            // The substring tests are case-sensitive and cumulative, so a type naming both Bold
            // and Dashed sets both flags, and either Filled or Solid sets filled.
            if (elementType != null)
            {
                if (elementType.Contains("Bold"))
                {
                    this.bold = true;
                    this.width = this.BoldWidth;
                }
                if (elementType.Contains("Dashed"))
                {
                    this.dashed = true;
                }
                if (elementType.Contains("Shadow"))
                {
                    this.shadowed = true;
                }
                if (elementType.Contains("Filled") || elementType.Contains("Solid"))
                {
                    this.filled = true;
                }
                if (elementType.Contains("Shaded"))
                {
                    this.shaded = true;
                }
            }

            // get the fade percent, in tenths of a percent from 1000 (opaque) down to 0
            if (element.HasAttribute("FadePercent"))
            {
                // Integer division truncates: 1000 gives 100 and stays unfaded, while 999 gives 99
                // and marks the element faded. int.Parse throws on non-integer text.
                int fadePercent = int.Parse(element.GetAttribute("FadePercent"))/10;
                if (fadePercent < 100)
                    this.faded = true;
            }
        }

        /// <summary>
        /// Gather an array of ints which represents the enumerated representation of
        /// of the curve style meanings.
        /// </summary>
        /// <param name="curveType">The curve attribute consisting of the curve meaning bits.</param>
        /// <returns>An array of encountered curve meaning bits represented as integers.</returns>
        public virtual int[] GetCurveStyle(int curveType)
        {
            // Base-2 text puts the most significant digit first, so bit k of curveType sits at
            // bits[bitMax - k]. Example: 5 gives "101", bits[2] and bits[0] are '1', and the
            // result is {1, 0, 1}, meaning closed and bold. An input of 0 gives "0" and an empty
            // array.
            char[] bits = Convert.ToString(curveType, 2).ToCharArray();
            int[] curveStyle = new int[0];
            int bitMax = bits.Length - 1;
            if ((bits.Length > 0) && (bits[bitMax] == '1'))
            {
                // closed polygon
                curveStyle = AddCurveStyle(curveStyle, 0);
            }
            if ((bits.Length > 1) && (bits[bitMax - 1] == '1'))
            {
                // dashed
                curveStyle = AddCurveStyle(curveStyle, 1);
            }
            if ((bits.Length > 2) && (bits[bitMax - 2] == '1'))
            {
                // bold
                curveStyle = AddCurveStyle(curveStyle, 2);
            }
            if ((bits.Length > 3) && (bits[bitMax - 3] == '1'))
            {
                // equilateral triangle
                curveStyle = AddCurveStyle(curveStyle, 3);
            }
            if ((bits.Length > 4) && (bits[bitMax - 4] == '1'))
            {
                // square corners on closed
                curveStyle = AddCurveStyle(curveStyle, 4);
            }
            if ((bits.Length > 5) && (bits[bitMax - 5] == '1'))
            {
                // dogear corners on closed
                curveStyle = AddCurveStyle(curveStyle, 5);
            }
            if ((bits.Length > 6) && (bits[bitMax - 6] == '1'))
            {
                // square corners on open
                curveStyle = AddCurveStyle(curveStyle, 6);
            }
            if ((bits.Length > 7) && (bits[bitMax - 7] == '1'))
            {
                // filled
                curveStyle = AddCurveStyle(curveStyle, 7);
            }
            if ((bits.Length > 8) && (bits[bitMax - 8] == '1'))
            {
                // shaded
                curveStyle = AddCurveStyle(curveStyle, 8);
            }
            if ((bits.Length > 9) && (bits[bitMax - 9] == '1'))
            {
                // double
                curveStyle = AddCurveStyle(curveStyle, 9);
            }
            return curveStyle;
        }

        /// <summary>
        /// Returns a new array of length style + 1 holding the old entries with slot style set to
        /// 1; for example, {1} with style 2 becomes {1, 0, 1}. GetCurveStyle adds styles in
        /// ascending order, so the old array always fits in the new one.
        /// </summary>
        private int[] AddCurveStyle(int[] styles, int style)
        {
            int[] newStyles = new int[style + 1];
            Array.Copy(styles, 0, newStyles, 0, styles.Length);
            styles = new int[style + 1];
            Array.Copy(newStyles, 0, styles, 0, newStyles.Length);
            styles[style] = 1;
            return styles;
        }

        #endregion
    }
}
