/*
 * Builds a CubicCurve from a CubicCurveConfiguration, copying the z-order, begin and end points,
 * both control points, the stroke style and the color.
 */
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class CubicCurveBuilder : ShapeBuilder
    {
        public CubicCurveBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }
        public override Shape Build()
        {
            CubicCurveConfiguration config = (CubicCurveConfiguration)Configuration;
            
            CubicCurve segment = new CubicCurve();

            segment.ZOrder = config.ZOrder;

            segment.BeginPoint = config.BeginPoint;
            segment.EndPoint = config.EndPoint;
            segment.ControlPoint = config.ControlPoint;
            segment.ControlPoint2 = config.ControlPoint2;

            // A stroke style overwrites the one the new curve holds only when the configuration
            // supplies one; stroke width, fill and dash settings aren't copied, so the curve keeps
            // what its constructor gives it.
            if (config.StrokeStyle != null)
            {
                segment.StrokeStyle = config.StrokeStyle;
            }

            segment.Color = config.Color;

            return segment;
        }
    }
}
