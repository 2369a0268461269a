using System;
using System.Collections.Generic;
using translator.utils;
using translator.graphics.shapes.builders.configurations;

namespace translator.processors.cdxml
{

    /// <summary>
    /// The ChargeProcessor handles any effort during translation to represent Charge symbols.
    /// </summary>
    /// <typeparam name="E">the Environment that is passed around the execution</typeparam>
    public class ChargeProcessor<E> : SymbolProcessor<E> where E : Environment
    {
        /// <summary>
        /// Create the ChargeProcessor.
        /// </summary>
        public ChargeProcessor()
        {
        }

        /// <summary>
        /// Process the CDXML element using the specified Environment
        /// </summary>
        protected override void Process()
        {
            // get the ParsedElement of this CDXML element
            ParsedElement element = Element;

            // declare its params
            double restrictWidth = lineWidth * 4 / 5;

            // adapt size, considering each ratio per element
            this.symbolSize = GeometricOperations.Distance(this.symbolStart, this.symbolEnd) * 4 / 9;

            // use a neutral offset to not box the slash
            double neutralOffset = lineWidth / 2;

            // Without a symbol type nothing is produced, and ResultingConfiguration keeps whatever
            // it held before.
            if (null!=this.symbolType)
            {
                // The circle is added first so that the lines are drawn over it.
                ICollection<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();

                // create a circle if needed
                if (StringUtils.EqualsIgnoreCase(this.symbolType, "CircleMinus") ||
                    StringUtils.EqualsIgnoreCase(this.symbolType, "CirclePlus"))
                {
                    // draw a circle around the charge
                    CircleConfiguration circle = new CircleConfiguration(
                        this.symbolStart, this.symbolSize);
                    // Strokes are drawn at four fifths of the line width. For a width of 1 they
                    // are 0.8.
                    circle.StrokeWidth = restrictWidth;
                    // The circle is a stroke only; no fill is set.
                    circle.Color = color;
                    // add it to the list of composite configurations
                    configurations.Add(circle);
                }

                // adapt size for the Lines
                this.symbolSize = GeometricOperations.Distance(this.symbolStart, this.symbolEnd) * 2 / 9;

                // draw a horizontal minus line
                Point horizontalStart = new Point(
                    symbolStart.X - symbolSize - neutralOffset,
                    symbolStart.Y);

                // Each arm reaches 2/9 of the distance plus half the line width, while the circle
                // radius is 4/9. For a distance of 9 and a width of 1, the arms span 2.5 each way
                // inside a circle of radius 4.
                Point horizontalEnd = new Point(
                    symbolStart.X + symbolSize + neutralOffset,
                    symbolStart.Y);

                // The horizontal line is drawn for every symbol type, including types that are
                // neither plus nor minus.
                SegmentConfiguration minus = new SegmentConfiguration(horizontalStart, horizontalEnd);
                // The horizontal and vertical lines share the width and color so that the plus
                // looks even.
                minus.StrokeWidth = restrictWidth;
                // The color may be null if the element has no usable Color child.
                minus.Color = color;
                // add it to the list of composite configurations
                configurations.Add(minus);

                // The vertical line turns the minus into a plus, and only "Plus" and "CirclePlus"
                // get it.
                if (StringUtils.EqualsIgnoreCase(this.symbolType, "CirclePlus")
                    || StringUtils.EqualsIgnoreCase(this.symbolType, "Plus"))
                {
                    // draw a vertical line if it is a plus symbol
                    Point verticalStart = new Point(
                        symbolStart.X,
                        symbolStart.Y - symbolSize - neutralOffset);

                    // The vertical arm is the same length as the horizontal one, so the plus is
                    // symmetric.
                    Point verticalEnd = new Point(
                        symbolStart.X,
                        symbolStart.Y + symbolSize + neutralOffset);

                    // Both lines are centered on symbolStart.
                    SegmentConfiguration plus = new SegmentConfiguration(verticalStart, verticalEnd);
                    // The vertical line uses the same reduced width as the rest of the symbol.
                    plus.StrokeWidth = restrictWidth;
                    // It takes the same color as the horizontal line.
                    plus.Color = color;
                    
                    // add it to the list of composite configurations
                    configurations.Add(plus);
                }

                // create a composite correspondent to the charge symbol
                CompositeShapeConfiguration configuration = new CompositeShapeConfiguration(
                    "Charge" + element.Id, configurations);
                // The Id is appended to the name so that composites from different elements stay
                // distinct.
                configuration.ZOrder = zOrder;

                // store in result
                ResultingConfiguration = configuration;
            }
        }
    }
}
