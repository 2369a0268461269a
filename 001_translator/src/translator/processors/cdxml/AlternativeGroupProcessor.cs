/*
 * Builds one composite shape from an element's TextFrame and GroupFrame point pairs: a rectangle
 * and a line. Configure parses both pairs into the four point fields, and Process then builds the
 * shape from those fields, so Process depends on Configure having run first.
 */
using System;
using System.Collections.Generic;
using translator.processors;
using translator.graphics.shapes.builders.configurations;
using translator.utils;

namespace translator.processors.cdxml
{
    /// <summary>
    /// Processes AlternativeGroup objects.
    /// </summary>
    public class AlternativeGroupProcessor<E> : CDXMLProcessor<E> where E : Environment
    {
		private Point beginTextFramePoint;
		private Point endTextFramePoint;
		private Point beginGroupFramePoint;
		private Point endGroupFramePoint;

		public AlternativeGroupProcessor()
        {
            
        }
		
		protected override void Process()
		{
			List<IShapeBuilderConfiguration> configurations = new List<IShapeBuilderConfiguration>();
			// The rectangle spans from the text frame's begin corner to the group frame's end
			// corner.
			RectangleConfiguration configuration = new RectangleConfiguration(beginTextFramePoint, endGroupFramePoint);
			configurations.Add(configuration);

			// The end point takes X from the group frame's end and Y from the text frame's end, so
			// a group end of (50,80) and a text end of (30,20) give (50,20).
			SegmentConfiguration line = new SegmentConfiguration(beginGroupFramePoint, new Point(endGroupFramePoint.X, endTextFramePoint.Y));
			line.StrokeWidth = LineWidth;
			configurations.Add(line);


			CompositeShapeConfiguration compositeConfiguration = new CompositeShapeConfiguration("AlternativeGroup", configurations);
			// Color and z-order are set on the composite, while the stroke width is set on the
			// segment alone.
			compositeConfiguration.Color = Color;
			compositeConfiguration.ZOrder = ZOrder;
			ResultingConfiguration = compositeConfiguration; ;
		}


		protected override void Configure()
		{
			base.Configure();
			// Each attribute must yield at least two points, and only the first two are used.
			List<Point> textFrame = ParsePoints(Element.GetAttribute("TextFrame"), Element);
			List<Point> groupFrame = ParsePoints(Element.GetAttribute("GroupFrame"), Element);

			beginTextFramePoint = textFrame[0];
			endTextFramePoint = textFrame[1];
			beginGroupFramePoint = groupFrame[0];
			endGroupFramePoint = groupFrame[1];

		}


        protected override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
