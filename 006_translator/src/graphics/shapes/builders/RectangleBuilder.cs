/*
 * Builds a Rectangle from its two corners, fill flag and color, and always asks for crisp-edge
 * rendering.
 */
using translator.graphics.shapes;
using translator.graphics.shapes.builders.configurations;

namespace translator.graphics.shapes.builders
{
    public class RectangleBuilder : ShapeBuilder
    {
        public RectangleBuilder(IShapeBuilderConfiguration configuration)
            : base(configuration)
        {
        }

        public override Shape Build()
        {
            Rectangle toReturn = new Rectangle();
            toReturn.ZOrder = ((BuilderConfiguration)Configuration).ZOrder;
            RectangleConfiguration conf = (RectangleConfiguration)Configuration;

            // Begin must be set before end, since end inserts at index 1; stroke width isn't
            // copied, so it stays 0 and the inherited bounding box fits the two corners exactly.
            toReturn.BeginPoint = conf.BeginPoint;
            toReturn.EndPoint = conf.EndPoint;
            toReturn.IsFill = conf.IsFill;
            toReturn.Color = conf.Color;

            toReturn.ShapeRendering = translator.graphics.shapes.builders.configurations.ShapeRendering.crispEdges;

            return toReturn;
        }
    }
}
