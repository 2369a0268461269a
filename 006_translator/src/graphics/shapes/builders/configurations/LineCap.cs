namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// Shape of the ends of open lines. The names in lower case are the SVG stroke-linecap
    /// values.
    /// </summary>
    public enum LineCap
    {
        Butt,
        Round,
        Square
    }
}
