/*
 * A line of text made of parts, each with its own font and color, anchored at a single point.
 * Parts are kept in order, and their font and color are looked up by the part's position written
 * as a string, which is also how TextBuilder and callers of GetFont and GetColor address them.
 * Justification and alignment are plain integers matched against the static constants.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using translator.cddom.properties;
using translator.utils;

using Point = translator.utils.Point;

namespace translator.graphics.shapes
{
    public class Text : Shape
    {
        public static int theLeftJustification = 0;
        public static int theCenterJustification = 1;
        public static int theRightJustification = 2;
        public static int theFullJustification = 3;

        public static int theLeftAlignment = 0;
        public static int theCenterAlignment = 1;
        public static int theRightAlignment = 2;


        int myJustification = theLeftJustification;
        int myAlignment = theLeftAlignment;
        List<String> myParts = new List<String>();

        private double myWordSpacing;
        private int myRotationAngle;
        
        private Dictionary<String, Font> myFonts = new Dictionary<string, Font>();
        private Dictionary<String, Color> myColors = new Dictionary<string, Color>();

        public Text() : base()
        {
        }

        /// <summary>
        /// The key is the new part's index as text, so the first part is "0" and the third is "2";
        /// GetFont and GetColor throw KeyNotFoundException for any other key.
        /// </summary>
        public void AddPart(string value, Font font, Color color)
        {
            myParts.Add(value);
            string key = Convert.ToString(myParts.Count-1);

            myFonts.Add(key, font);
            myColors.Add(key, color);
        }

        public Point GetPoint()
        {
            return GetPoint(0);
        }

        /// <summary>
        /// This inserts rather than replaces, so a second call pushes the earlier point to index 1
        /// and GetPoint returns the newest one.
        /// </summary>
        public void SetPoint(Point point)
        {
            AddPoint(point, 0);
        }

        public Font GetFont(String partId)
        {
            return myFonts[partId];
        }

        public Color GetColor(String partId)
        {
            return myColors[partId];
        }

        public override BoundingBox GetBoundingBox()
        {
            return null;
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

        public List<String> Values
        {
            get { return myParts; }
        }

        public int RotationAngle
        {
            get { return myRotationAngle; }
            set { myRotationAngle = value; }
        }

        public double WordSpacing
        {
            get { return myWordSpacing; }
            set { myWordSpacing = value; }
        }

    }
}
