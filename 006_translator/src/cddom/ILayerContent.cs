namespace translator.cddom
{
    /// <summary>
    /// Content of a layer: a shape or a nested page. Contents are drawn in ascending Z-Order.
    /// </summary>
    public interface ILayerContent
    {
        int ZOrder { get; }
    }
}
