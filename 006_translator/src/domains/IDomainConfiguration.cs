using System.Collections.Generic;

namespace translator.domains
{
    /// <summary>
    /// The supported domains: the parsers the translator can use and, for each parser, the
    /// verifiers that tell whether a source belongs to its domain.
    /// </summary>
    public interface IDomainConfiguration
    {
        /// <summary>
        /// Loads the configuration; it must be called once before the other methods.
        /// </summary>
        void LoadConfiguration();

        /// <summary>
        /// Gets the type names of the configured parsers.
        /// </summary>
        List<string> GetParsers();

        /// <summary>
        /// Gets the verifiers of the parser with that type name.
        /// </summary>
        List<IDomainVerifier> GetVerifiers(string parser);
    }
}
