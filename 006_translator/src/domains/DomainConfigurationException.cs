using System;

namespace translator.domains
{
    /// <summary>
    /// Occurs when the configuration of the domains cannot be loaded or used.
    /// </summary>
    [Serializable()]
    public class DomainConfigurationException : TranslatorException
    {
        public DomainConfigurationException(string message) : base(message) {}
        public DomainConfigurationException(string message, Exception cause) : base(message, cause) {}
    }
}
