using System;
using System.Collections.Generic;

using translator.cdxml;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Draws a hashed bond as short strokes across the bond, evenly spread between the atom
    /// centers.
    /// </summary>
    public class HashBondProcessor<E> : BondProcessor<E>
        where E : translator.Environment
    {
        #region Constructors

        public HashBondProcessor() : base() { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Performs translation of a CDXML hash bond to a configuration.
        /// </summary>
        protected override void Process()
        {
            CDXMLEnvironment env = (CDXMLEnvironment)(object)this.Environment;

            // Get top-left and bottom-right bond points and calculate BondAngle and BondLength.
            InitializeBondJoinPoints();

            List<IShapeBuilderConfiguration> configs = new List<IShapeBuilderConfiguration>();

            // Hash lines are perpendicular to the bond line.
            double bondAxisAngle = this.bondAngle + Math.PI / 2;

            bool isBeginJoin = false, isEndJoin = false; // Atom joined.
            Point origin = null; // A point different from the beginning adjusted to the atom offset.

            double x1 = this.pointBeginCenter.X;
            double y1 = this.pointBeginCenter.Y;
            double x2 = this.pointEndCenter.X;
            double y2 = this.pointEndCenter.Y;

            double length = GeometricOperations.Distance(x1, y1, x2, y2);
            double spacingDrawedRatio = 0;
            double widthDrawnRatio = 1;
            double widthSpaceRatio = 0;
            int hashCount = 1;

            if (length > 0)
            {
                double widthBold = this.LineWidth;
                // The count is rounded to the nearest whole number. For example, with length 20,
                // LineWidth 1 and HashSpacing 2.7, the result is (20 - 1 + 1.35) / 2.7, about 7.5,
                // which rounds to 8.
                hashCount = (int)Math.Round((length - widthBold + this.HashSpacing / 2) / this.HashSpacing);
                // ratio of drawn width to line length   = real length of bond drawn / length
                widthDrawnRatio = widthBold / length;            

                // A very short bond still gets one hash, which spans the whole bond.
                if (hashCount <= 0)
                {
                    hashCount = 1;
                    widthDrawnRatio = 1;
                }

                // Ratio of spacing to line length  = spacing / length
                if (hashCount > 1)
                {
                    // The gap is whatever length the hashes leave, shared equally among the spaces
                    // between them and expressed as a fraction of the length.
                    widthSpaceRatio = (length - (hashCount * widthBold)) / (hashCount - 1) / length;
                }
            }

            if (env.IsBeginJoined(this.Element))
            {
                // Skip the first hash at the joined atom.
                origin = GeometricOperations.Offset(x1, y1, this.bondAngle, length * (widthDrawnRatio + widthSpaceRatio));
                // Removing hashes at the atom ends can make the count zero or negative. The loop
                // then draws nothing.
                hashCount--;
                isBeginJoin = true;
            }
            else
            {
                // Start at the beginning of the bond.
                origin = new Point(x1, y1);
            }

            if (env.IsEndJoined(this.Element))
            {
                // Skip the last hash at the joined atom.
                hashCount--;
                isEndJoin = true;
            }

            // Draw short hash lines

            for (int i = 0; i < hashCount; i++)
            {
                Point p1 = GeometricOperations.Offset(origin.X, origin.Y, this.bondAngle, length * i * (widthDrawnRatio + widthSpaceRatio));
                // The hash covers the drawn width after step i. Its midpoint is where the cross
                // stroke is placed.
                Point p2 = GeometricOperations.Offset(origin.X, origin.Y, this.bondAngle, length * ((i + 1) * (widthDrawnRatio) + i * (widthSpaceRatio)));
                Point pc = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                // Each stroke spans BoldWidth across the bond, centered on the bond line.
                Point pStart = GeometricOperations.Offset(pc.X, pc.Y, bondAxisAngle, this.BoldWidth / 2);
                Point pEnd = GeometricOperations.Offset(pc.X, pc.Y, bondAxisAngle, -this.BoldWidth / 2);
                SegmentConfiguration segment = new SegmentConfiguration(pStart, pEnd);
                segment.Color = this.Color;
                segment.StrokeWidth = this.LineWidth;

                configs.Add(segment);
            }

            List<ParsedElement> crossBonds;
            CompositeShapeConfiguration resultConfig;
            // Where other bonds cross this one, the strokes are merged into a region, the
            // crossings are cut out, and the result is drawn as a fill.
            if ((crossBonds = env.GetCrossBonds(this.Element.Id)) != null)
            {
                System.Drawing.Region resultRegion = CreateBondRegionFromConfigurations(configs);
                foreach (ParsedElement crossBondElement in crossBonds)
                {
                    resultRegion = CrossBondProcess(resultRegion, crossBondElement);
                }
                resultConfig = CreateConfigurationFromRegion(resultRegion);
                resultConfig.Color = this.Color;
                resultConfig.IsFill = true;
                resultConfig.ZOrder = zOrder;
            }
            else
            {
                resultConfig = new CompositeShapeConfiguration(HASH_BOND, configs);
                resultConfig.ZOrder = zOrder;
            }

            this.ResultingConfiguration = resultConfig;
        }

        #endregion

        #region Private Fields

        private const string HASH_BOND = "Hash Bond";

        #endregion

    }
}
