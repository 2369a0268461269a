/*
 * Builds a Segment from a SegmentConfiguration, copying two points, stroke width, style and color,
 * dash and line-cap settings, the rendering hint, the z-order and the move-to flag.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class SegmentBuilder : ShapeBuilder
    {
        public SegmentBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Create segment shape with configured points and attributes.
        ///
        /// <pre>
        /// pre: configured <code>SegmentConfiguration</code> with points
        /// </pre>
        /// 
        /// <p>post: segment shape </p>
        /// </summary>
        public override Shape Build()
        {
            SegmentConfiguration config = (SegmentConfiguration)Configuration;
            
            Segment segment = new Segment();

            segment.ZOrder = ((BuilderConfiguration)Configuration).ZOrder;

            // Begin comes before end because EndPoint inserts at index 1, which throws
            // ArgumentOutOfRangeException while the points list is still empty.
            segment.BeginPoint = config.BeginPoint;
            segment.EndPoint = config.EndPoint;
            // When SplineBuilder calls this, the spline's width has already been written onto this
            // same configuration, so that width is what gets copied here.
            segment.StrokeWidth = config.StrokeWidth;
            if (config.StrokeStyle != null)
            {
                segment.StrokeStyle = config.StrokeStyle;
            }
			segment.Color = config.Color;
			segment.IsDashed = config.IsDashed;
            segment.DashLength = config.DashLength;
            segment.LineCap = config.LineCap;
            segment.MoveTo = config.IsMoveTo;
            segment.ShapeRendering = config.ShapeRendering;

            return segment;
        }
    }
}
