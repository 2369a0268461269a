namespace translator.graphics.shapes.builders.configurations
{
    /// <summary>
    /// A configuration from which a shape builder builds a shape. BuilderId names the builder;
    /// the other members are the settings every shape has.
    /// </summary>
    public interface IShapeBuilderConfiguration
    {
        string BuilderId { get; }

        translator.graphics.Color Color { get; set; }

        bool IsFill { get; set; }

        double StrokeWidth { get; set; }

        int ZOrder { get; set; }
    }
}
