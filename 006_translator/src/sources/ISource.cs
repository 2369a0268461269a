namespace translator.sources
{
    /// <summary>
    /// A source of data to translate. Parsers and verifiers tell the kinds apart by their
    /// implementing classes.
    /// </summary>
    public interface ISource
    {
    }
}
