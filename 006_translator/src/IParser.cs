using translator.cddom.properties;
using translator.processors;
using translator.sources;

namespace translator
{
    /// <summary>
    /// A parser of one legacy format. Parse reads the source set through Source; afterwards
    /// DocumentProperties, ProcessorFactory and ParsedStructure hold its results.
    /// </summary>
    public interface IParser
    {
        void Parse();

        ISource Source { set; }

        ParsedStructure ParsedStructure { get; }

        ProcessorFactory ProcessorFactory { get; }

        DocumentProperties DocumentProperties { get; }
    }
}
