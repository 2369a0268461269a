/*
 * Draws a rounded frame around a query symbol's text. The text box comes from BoundingBoxText, or
 * else a default box around the first bounding-box point. The box is then padded by a quarter of
 * the bounding-box diagonal and its bottom edge is raised by the text's descent below the baseline
 * point. The frame is emitted as one round-joined spline of four edges and four quadratic corners.
 */
namespace translator.processors.cdxml
{
	using System;
	using System.Collections.Generic;
	using graphics.shapes.builders.configurations;
	using utils;

    public class QuerySymbolsProcessor<E> : SymbolProcessor<E> where E : translator.Environment
	{

		private const int DEFAULT_SYMBOL_LABEL_SIZE = 12;
		private const double DEFAULT_SYMBOL_LABEL_MID_WIDTH = 9.375;
		public const double DEFAULT_SYMBOL_BASELINE_OFFSET = 3.275;
		
		protected override void Process()
		{
			// BoundingBox must parse to at least two points, because indexing [1] throws on a
			// shorter list.
			List<Point> positions = CDXMLProcessor<E>.ParsePoints(this.BoundingBox, this.Element);
			Point pos1 = positions[0];
			Point pos2 = positions[1];
			List<Point> points = null;
			if (this.Element.HasAttribute("BoundingBoxText"))
			{
				points = CDXMLProcessor<E>.ParsePoints(this.Element.GetAttribute("BoundingBoxText"), this.Element);
			}
			else
			{
				points = new List<Point>();
				List<Point> defaultPositions = CDXMLProcessor<E>.ParsePoints(this.Element.GetAttribute("BoundingBox"), this.Element);
				// The default text box is 18.75 wide and 12 tall, centered on the first point:
				// (100, 50) gives corners (90.625, 44) and (109.375, 56).
				points.Add(new Point(defaultPositions[0].X - DEFAULT_SYMBOL_LABEL_MID_WIDTH, defaultPositions[0].Y - 6)); 
				points.Add(new Point(defaultPositions[0].X + DEFAULT_SYMBOL_LABEL_MID_WIDTH, defaultPositions[0].Y + 6));
			}
			
			Point pt1 = points[0];
			Point pt2 = points[1];
			double offset = 4;
			
			Point p;
			if (this.Element.HasAttribute("P"))
			{
				p = CDXMLProcessor<E>.ParseCoords(this.Element.GetAttribute("P"), this.Element);
			}
			else 
			{
				p = new Point(pos1.Y, pos1.Y + DEFAULT_SYMBOL_BASELINE_OFFSET);
			}
			// descend is how far the text box bottom lies below the baseline point, and every
			// bottom coordinate below is shifted up by it.
			double descend = pt2.Y - p.Y;
			// Clamping to 1 keeps the padding at least 0.25 even when both bounding-box corners
			// coincide; a diagonal of 20 pads each side by 5.
			double dist = Math.Max(GeometricOperations.Distance(pos1, pos2), 1);
			double deviation = dist / 4;
			pt1.X = pt1.X - deviation;
			pt1.Y = pt1.Y - deviation;
			pt2.X = pt2.X + deviation;
			pt2.Y = pt2.Y + deviation;
			List<SegmentConfiguration> segs = new List<SegmentConfiguration>();
			segs.Add(new SegmentConfiguration(new Point(pt1.X + offset, pt1.Y), new Point(pt2.X - offset, pt1.Y)));
			// Each corner curve joins the end of one straight edge to the start of the next,
			// trimming the box corner by offset (4) along both sides.
			segs.Add(new QuadraticCurveConfiguration(new Point(pt2.X - offset, pt1.Y), new Point(pt2.X, pt1.Y + offset), new Point(pt2.X, pt1.Y)));
			segs.Add(new SegmentConfiguration(new Point(pt2.X, pt1.Y + offset), new Point(pt2.X, pt2.Y - offset - descend)));
			segs.Add(new QuadraticCurveConfiguration(new Point(pt2.X, pt2.Y - offset - descend), new Point(pt2.X - offset, pt2.Y - descend), new Point(pt2.X, pt2.Y - descend)));
			segs.Add(new SegmentConfiguration(new Point(pt2.X - offset, pt2.Y - descend), new Point(pt1.X + offset, pt2.Y - descend)));
			segs.Add(new QuadraticCurveConfiguration(new Point(pt1.X + offset, pt2.Y - descend), new Point(pt1.X, pt2.Y - offset - descend), new Point(pt1.X, pt2.Y - descend)));
			segs.Add(new SegmentConfiguration(new Point(pt1.X, pt2.Y - offset - descend), new Point(pt1.X, pt1.Y + offset)));
			segs.Add(new QuadraticCurveConfiguration(new Point(pt1.X, pt1.Y + offset), new Point(pt1.X + offset, pt1.Y), new Point(pt1.X, pt1.Y)));
			SplineConfiguration res = new SplineConfiguration(segs);
			res.LineJoin = LineJoin.Round;
			res.StrokeWidth = this.LineWidth;
			res.Color = this.Color;
			res.ZOrder = this.ZOrder;
			this.ResultingConfiguration = res;
		}
		
	}
}
