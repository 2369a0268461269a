namespace translator.utils
{
    /// <summary>
    /// The quadrant of a point around a center, as GeometricOperations.quadrant numbers them.
    /// </summary>
    public enum Quadrant
    {
        First,
        Second,
        Third,
        Fourth
    }
}
