/*
 * Draws electron symbols between symbolStart and symbolEnd. An electron is a single dot. A lone
 * pair is two dots, and a radical anion or cation adds a minus or plus sign centered on symbolEnd.
 * Other types produce only one dot inside a composite. When symbolType is null, no configuration
 * is set.
 */
namespace translator.processors.cdxml
{
	using System;
	using System.Collections.Generic;
	using graphics.shapes.builders.configurations;
	using utils;

	public class RadicalProcessor<E> : SymbolProcessor<E> where E : translator.Environment
	{
		
		protected override void Process()
		{
			ParsedElement element = Element;
			symbolSize = GeometricOperations.Distance(symbolStart, symbolEnd);
			double lineWidthHalf = lineWidth / 2;
			if (symbolType != null)
			{
				if (!StringUtils.EqualsIgnoreCase(symbolType, "Electron"))
				{
					// The dot size is one ninth of the start-to-end distance for electrons and two
					// ninths for every other type, so a distance of 9 gives 1 or 2.
					symbolSize *= 2;
				}
				symbolSize /= 9;
				CircleConfiguration c1 = new CircleConfiguration(symbolStart, symbolSize);
				c1.IsFill = true;
				c1.StrokeWidth = 0;
				c1.Color = color;
				if (StringUtils.EqualsIgnoreCase(symbolType, "Electron"))
				{
					c1.ZOrder = zOrder;
					ResultingConfiguration = c1;
				}
				else
				{
					ICollection <IShapeBuilderConfiguration> symbols = new List<IShapeBuilderConfiguration>();
					symbols.Add(c1);
					if (StringUtils.EqualsIgnoreCase(symbolType, "LonePair"))
					{
						double diffx = (symbolEnd.X - symbolStart.X);
						double diffy = (symbolEnd.Y - symbolStart.Y);
						// Adding the full difference back onto symbolStart lands exactly on
						// symbolEnd, so the second dot sits at the end point.
						Point p2 = new Point(symbolStart.X + diffx, symbolStart.Y + diffy);
						CircleConfiguration c2 = new CircleConfiguration(p2, symbolSize);
						c2.IsFill = true;
						c2.StrokeWidth = 0;
						c2.Color = color;
						symbols.Add(c2);
					}
					else if (StringUtils.EqualsIgnoreCase(symbolType, "RadicalCation")
					         || StringUtils.EqualsIgnoreCase(symbolType, "RadicalAnion"))
					{
						// Doubling the size again sets the sign's arm length: each arm reaches
						// symbolSize plus half the line width from symbolEnd. With a distance of 9
						// and a line width of 1, that is 2 doubled to 4, plus 0.5, giving 4.5 each
						// way. The strokes are four fifths of the line width.
						symbolSize *= 2;
						double halfWidth = lineWidth * 4 / 5;
						Point p2 = new Point(symbolEnd.X - symbolSize - lineWidthHalf, symbolEnd.Y);
						Point p3 = new Point(symbolEnd.X + symbolSize + lineWidthHalf, symbolEnd.Y);
						SegmentConfiguration sg = new SegmentConfiguration(p2, p3);
						sg.StrokeWidth = halfWidth;
						sg.Color = color;
						symbols.Add(sg);
						if (StringUtils.EqualsIgnoreCase(symbolType, "RadicalCation"))
						{
							Point p4 = new Point(symbolEnd.X, symbolEnd.Y - symbolSize - lineWidthHalf);
							Point p5 = new Point(symbolEnd.X, symbolEnd.Y + symbolSize + lineWidthHalf);
							SegmentConfiguration sg2 = new SegmentConfiguration(p4, p5);
							sg2.StrokeWidth = halfWidth;
							sg2.Color = color;
							symbols.Add(sg2);
						}
					}
					CompositeShapeConfiguration config = new CompositeShapeConfiguration("Radical" + element.Id, symbols);
					config.ZOrder = zOrder;
					ResultingConfiguration = config;
				}
			}
		}

	}
}
