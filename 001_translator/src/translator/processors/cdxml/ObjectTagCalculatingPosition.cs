using System;
using System.Collections.Generic;
using translator;
using translator.utils;
using translator.processors.cdxml;

namespace translator.processors.cdxml
{
    public abstract class ObjectTagCalculatingPosition
    {
        public abstract translator.utils.Rectangle GetObjectTagPosition(double width);

        private translator.ParsedElement element;
        public translator.ParsedElement Element
        {
            set { element = value; }
        }
        /// <summary>
        /// Each name maps to one instance that all callers share. GetInstance overwrites its
        /// Element, so the most recent call decides which element a later GetObjectTagPosition
        /// reads.
        /// </summary>
        private static Dictionary<string, ObjectTagCalculatingPosition> calculatingPosition = new Dictionary<string, ObjectTagCalculatingPosition>();
        static ObjectTagCalculatingPosition()
        {
            calculatingPosition.Add("SolidBond", new ObjectTagRelatedBond()); 
        }
        public static ObjectTagCalculatingPosition GetInstance(translator.ParsedElement element)
        {
            ObjectTagCalculatingPosition objectTagCalculator=null;
            if (element != null)
            {
                if(calculatingPosition.ContainsKey(element.Name)){
                    objectTagCalculator = calculatingPosition[element.Name];
                }
                if (objectTagCalculator != null)
                {
                    objectTagCalculator.Element = element;
                }
            }
            return objectTagCalculator;
        }

        private class ObjectTagRelatedBond : ObjectTagCalculatingPosition
        {
            public ObjectTagRelatedBond() { }
            public override Rectangle GetObjectTagPosition(double width)
            {
                ParsedElement element = this.element;
                // ANGLE_OFFSET is 6 degrees. The bond direction on both sides, plus and minus this
                // offset, is passed as occupied angles.
                const double ANGLE_OFFSET = Math.PI / 30;
                translator.utils.Rectangle rect=null;
                
                translator.utils.Line line = BondProcessor<translator.cdxml.CDXMLEnvironment>.ParseCoords(element);
                double theta = 0;
                Point bondCenter = new translator.utils.Point(line.Begin.Add(line.End).ByScalar(0.5));
                double lineSlope1 = Math.Atan2(line.End.Y - bondCenter.Y, line.End.X - bondCenter.X);
                double lineSlope2 = Math.Atan2(line.Begin.Y - bondCenter.Y, line.Begin.X - bondCenter.X);
                List<double> slopes = new List<double>();
                slopes.Add(lineSlope1);
                slopes.Add(lineSlope1 + ANGLE_OFFSET);
                slopes.Add(lineSlope1 - ANGLE_OFFSET);
                slopes.Add(lineSlope2);
                slopes.Add(lineSlope2 + ANGLE_OFFSET);
                slopes.Add(lineSlope2 - ANGLE_OFFSET);
                ParsedElement[] upBonds = BondProcessor<translator.cdxml.CDXMLEnvironment>.FindAppendages(element,
                    true);
                ParsedElement[] downBonds = BondProcessor<translator.cdxml.CDXMLEnvironment>.FindAppendages(element,
                    false);
                // When the up and down appendage counts differ, one extra angle is added 6 degrees
                // to one side of lineSlope1, chosen by which count is larger. Equal counts add
                // nothing.
                if (downBonds.Length < upBonds.Length)
                {
                    slopes.Add(lineSlope1 + ANGLE_OFFSET);
                }
                else if (downBonds.Length > upBonds.Length)
                {
                    slopes.Add(lineSlope1 - ANGLE_OFFSET);
                }
                // The slope list goes to FindLargestAngleAroundPoint, and the result becomes
                // theta, the direction used for the tag.
                theta = GeometricOperations.FindLargestAngleAroundPoint(slopes,null);
                double boldWidth = 1;
                double lineWidth = 1;
                // Both widths start at 1 and are both read from LineWidth when it is present.
                if (element.HasAttribute("LineWidth"))
                {
                    boldWidth = Double.Parse(element.GetAttribute("LineWidth"));
                    lineWidth = Double.Parse(element.GetAttribute("LineWidth"));
                }


                // The rectangle starts with zero size at the bond centre.
                translator.utils.Rectangle bondRect = new translator.utils.Rectangle(bondCenter.Y,bondCenter.X,bondCenter.Y,bondCenter.X);
                double inflateAmount = (boldWidth + lineWidth) / 4;
                // It is inflated by a quarter of the summed widths, scaled by max(|sin|, |cos|) of
                // the bond angle. With widths 1 this gives 0.5 for a horizontal bond and about
                // 0.354 at 45 degrees.
                bondRect.Inflate(inflateAmount * Math.Max(Math.Abs(Math.Sin(lineSlope1)), Math.Abs(Math.Cos(lineSlope1))));
                rect = GetTagRect(width,theta,bondRect);
                return rect;
            }
        }

        /// <summary>
        /// Returns a box wid wide and fontHeight tall beside rectangle, placed by the sector theta
        /// falls in. The sector limit theta2 is the rectangle's diagonal angle plus 15 degrees. For
        /// a square, theta2 is 60 degrees, so the right-hand case covers theta up to 60 or above
        /// 300 degrees.
        /// </summary>
        public translator.utils.Rectangle GetTagRect(double wid, double theta, translator.utils.Rectangle rectangle)
        {
            translator.utils.Rectangle newRect = new translator.utils.Rectangle();
            translator.utils.Point center = new translator.utils.Point(rectangle.Center());
            double fontHeight = 7.3;
            // dist truncates to 3, since 7.3/3 + 0.75 is about 3.18.
            int dist = (int)((fontHeight) / 3 + 0.75);

            double height = rectangle.Bottom - rectangle.Top;
            double width = rectangle.Right - rectangle.Left;
            double theta2 = Math.Atan2(height, width) + GeometricOperations.THIRTY_DEGREE_RADIAN_VALUE / 2;

            if (theta <= theta2 || theta > ((2 * Math.PI) - theta2))
            {
                // At theta = 0 this gives Left = Right + 3.75 and Top = centre Y - 3.65, so the
                // box sits just right of the rectangle and is centred vertically.
                newRect.Left = rectangle.Right + (Math.Cos(theta)) * dist - (1 - Math.Cos(theta)) * wid + 0.75;
                // The tangent term is skipped when cos(theta) is nearly zero, where the tangent
                // would blow up.
                newRect.Top = center.Y + Math.Sin(theta) * (dist) + (Math.Abs(Math.Cos(theta)) < 0.001 ? 0 : (Math.Tan(theta) - 1) * fontHeight / 2);
            }
            else if (theta > theta2 && theta < Math.PI - theta2)
            {
                // Here the box is centred horizontally on the rectangle and placed beyond its
                // Bottom edge.
                newRect.Left = center.X + Math.Cos(theta) * dist - wid / 2;
                newRect.Top = rectangle.Bottom + Math.Sin(theta) * dist;
            }
            else if (Math.Abs(Math.PI - theta) <= theta2)
            {
                newRect.Left = rectangle.Left + Math.Cos(theta) * dist + Math.Cos(theta) * wid - 0.75;
                newRect.Top = center.Y + Math.Sin(theta) * (dist) - (Math.Abs(Math.Cos(theta)) < 0.001 ? 0 : ((Math.Tan(theta) + 1) * fontHeight / 2));
            }
            else
            {
                // The last case covers the remaining sector past the Top edge. The cotangent shift
                // is skipped when sin(theta) is nearly zero.
                newRect.Left = center.X + Math.Cos(theta) * dist - (Math.Abs(Math.Sin(theta)) < 0.001 ? 0 : Math.Cos(theta) / Math.Sin(theta) * fontHeight) - wid / 2;
                newRect.Top = rectangle.Top + Math.Sin(theta) * (dist) - fontHeight + 1.56;
            }

            newRect.Bottom = newRect.Top + fontHeight;
            newRect.Right = newRect.Left + wid;

            return newRect;
        }
    }
}
