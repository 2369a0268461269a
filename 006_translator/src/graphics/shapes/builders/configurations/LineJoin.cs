namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Shape of the corners where the segments of a path meet. The names in lower case are the
    /// SVG stroke-linejoin values; Bevel is the value of a path whose join was never set.
    /// </summary>
    public enum LineJoin
    {
        Bevel,
        Miter,
        Round
    }
}
