using System;
using System.Runtime.Serialization;

namespace translator
{
	/// <summary>
	/// Occurs when <see cref="ParserFactory"/> is unable to instantiate a loaded Parser's class
	/// </summary>
    [Serializable()]
	public class ParserInstantiationException : TranslatorException
	{
		public ParserInstantiationException() : base() {}
		public ParserInstantiationException(string message) : base(message) {}
		/// <summary>
		/// The constructor taking a cause keeps the underlying failure as InnerException.
		/// </summary>
		public ParserInstantiationException(string message, Exception cause) : base(message, cause) {}
		protected ParserInstantiationException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
