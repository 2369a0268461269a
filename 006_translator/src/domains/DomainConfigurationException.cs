using System;
using System.Runtime.Serialization;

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
        protected DomainConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
