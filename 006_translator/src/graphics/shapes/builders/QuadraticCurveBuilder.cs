/*
 * Builds a QuadraticCurve from a QuadraticCurveConfiguration, copying the z-order, its three
 * points, the stroke style and the color.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class QuadraticCurveBuilder : ShapeBuilder
    {
        public QuadraticCurveBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        public override Shape Build()
        {
            QuadraticCurveConfiguration config = (QuadraticCurveConfiguration)Configuration;
            
            QuadraticCurve segment = new QuadraticCurve();

            segment.ZOrder = config.ZOrder;

            // The order matters: the three setters insert at indexes 0, 1 and 2, and List.Insert
            // throws ArgumentOutOfRangeException while an earlier index is still empty.
            segment.BeginPoint = config.BeginPoint;
            segment.EndPoint = config.EndPoint;
            segment.ControlPoint = config.ControlPoint;
            
            if (config.StrokeStyle != null)
            {
                segment.StrokeStyle = config.StrokeStyle;
            }

            segment.Color = config.Color;

            return segment;
        }
    }
}
