namespace translator.sources
{
    /// <summary>
    /// A source read from a file.
    /// </summary>
    public interface IFile : ISource
    {
    }
}
