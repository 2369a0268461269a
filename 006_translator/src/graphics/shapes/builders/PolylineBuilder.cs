/*
 * An empty class with only a parameterless constructor, outside the ShapeBuilder hierarchy.
 */
namespace translator.graphics.shapes.builders
{
    public class PolylineBuilder
    {
        public PolylineBuilder()
        {
        }

    }
}
