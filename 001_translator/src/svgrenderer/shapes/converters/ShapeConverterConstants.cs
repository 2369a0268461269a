namespace svgrenderer.shapes.converters
{
    /// <summary>
    /// Utility class that contains universal constants that represent usual value of the SVG
    /// properties in the creation of a SVG image.
    /// </summary>
    public abstract class ShapeConverterConstants
    {
        //CONSTANTS
        public static readonly double DEFAULT_STROKE_WIDTH = 0.0;
    }
}
