namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Rendering hint of a shape. The names are the SVG shape-rendering values as written (they
    /// are output unchanged); auto is the value of a shape whose hint was never set.
    /// </summary>
    public enum ShapeRendering
    {
        auto,
        crispEdges
    }
}
