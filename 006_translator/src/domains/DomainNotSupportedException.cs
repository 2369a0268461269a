using System;
using System.Runtime.Serialization;

namespace translator.domains
{
    /// <summary>
    /// Occurs when no configured domain accepts a source.
    /// </summary>
    [Serializable()]
    public class DomainNotSupportedException : TranslatorException
    {
        public DomainNotSupportedException(string message) : base(message) {}
        protected DomainNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
