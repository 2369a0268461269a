using translator.sources;

namespace translator.domains
{
    /// <summary>
    /// Tells whether a source belongs to a domain, so that the domain's parser can read it.
    /// </summary>
    public interface IDomainVerifier
    {
        bool IsDomainSupported(ISource sourceToParse);
    }
}
