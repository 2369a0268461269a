namespace translator.graphics.shapes
{
    /// <summary>
    /// Marks the segments that are curves rather than straight lines.
    /// </summary>
    public interface ICurve
    {
    }
}
