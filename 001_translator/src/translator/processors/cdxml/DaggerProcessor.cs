/*
 * Draws a dagger or a double dagger as straight segments centred on symbolStart. All sizes come
 * from one fifth of the distance from symbolStart to symbolEnd and from lineWidth. The segments
 * are wrapped in one composite shape, and nothing is produced when symbolType is null.
 */
using System;
using System.Collections.Generic;
using translator;
using translator.graphics;
using translator.graphics.shapes.builders.configurations;
using translator.utils;
using GeometricLine = translator.utils.GeometricLine;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Processor for dagger and double dagger symbols. It builds the symbol strokes into a composite shape.
    /// </summary>
    public class DaggerProcessor<E> : SymbolProcessor<E> where E : translator.Environment
	{
		public DaggerProcessor()
		{
		}
	
		// Element processing is implemented here.
		protected override void Process()
		{

			ParsedElement element = base.Element;
			
			// Strokes are four fifths of lineWidth wide. Half of lineWidth is added to each stroke
			// end so that the strokes reach a little past the nominal size.
			double strokeWidth = lineWidth * 4 / 5;
			// Stored in the inherited symbolSize. For example, a distance of 20 gives 4, so the
			// vertical stroke runs from Y − 8 − line to Y + 8 + line.
			symbolSize = GeometricOperations.Distance(symbolStart, symbolEnd) / 5;
			double line = lineWidth / 2;
			
			if (symbolType != null) {

                ICollection<IShapeBuilderConfiguration> shapes = new List<IShapeBuilderConfiguration>();

                Point beginPoint;
                Point endPoint;

                //vertical stroke
                beginPoint = new Point(symbolStart.X, symbolStart.Y - 2 * symbolSize - line);
                endPoint = new Point(symbolStart.X, symbolStart.Y + 2 * symbolSize + line);
                SegmentConfiguration vertLine = new SegmentConfiguration(beginPoint, endPoint);
                vertLine.StrokeWidth = strokeWidth;
                vertLine.Color = color;
                shapes.Add(vertLine);

                // The crossbar sits one symbolSize above the centre and spans symbolSize + line on
                // each side of it.
                beginPoint = new Point(symbolStart.X - symbolSize - line, symbolStart.Y - symbolSize);
                endPoint = new Point(symbolStart.X + symbolSize + line, symbolStart.Y - symbolSize);
                SegmentConfiguration hortLine = new SegmentConfiguration(beginPoint, endPoint);
                hortLine.StrokeWidth = strokeWidth;
                hortLine.Color = color;
                shapes.Add(hortLine);

				if (symbolType != null) {
					// The name is matched case-insensitively. Any other non-null type draws a
					// single dagger.
					if (StringUtils.EqualsIgnoreCase(symbolType, "DoubleDagger")) {
						//second horizontal stroke
						beginPoint = new Point(symbolStart.X - symbolSize - line, symbolStart.Y + symbolSize);
						endPoint = new Point(symbolStart.X + symbolSize + line, symbolStart.Y + symbolSize);
                        SegmentConfiguration hortLine2 = new SegmentConfiguration(beginPoint, endPoint);
                        hortLine2.StrokeWidth = strokeWidth;
                        hortLine2.Color = color;
                        shapes.Add(hortLine2);
					}
				}
			
				
				// The composite is named "Charge" followed by the element Id.
				CompositeShapeConfiguration compositeShape = new CompositeShapeConfiguration("Charge" + element.Id, shapes);
				compositeShape.ZOrder = ZOrder;
				base.ResultingConfiguration = compositeShape;
			}
		}
	}
}
