namespace translator.sources
{
    /// <summary>
    /// A source read from an already open stream.
    /// </summary>
    public interface IStream : ISource
    {
    }
}
