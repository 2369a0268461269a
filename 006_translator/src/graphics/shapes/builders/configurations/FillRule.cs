namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Rule that decides which parts of a self-crossing path are inside. The names in lower case
    /// are the SVG fill-rule values.
    /// </summary>
    public enum FillRule
    {
        NonZero,
        EvenOdd
    }
}
