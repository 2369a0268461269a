using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace translator
{
	/// <summary>
	/// Occurs when a general error occur on the TranslationEngine domain.
	/// </summary>
	/// <remarks>
	/// This exception is serializable, so it can be passed across application boundaries.
	/// </remarks>
	/// <seealso cref="ParserException"/>
	/// <seealso cref="ElementNotSupportedException"/>
	/// <seealso cref="MalformedElementException"/>
	[Serializable()]
	public class TranslatorException : Exception
	{
		/// <summary>
		/// Base of ParserException and ParserInstantiationException. The message-and-cause
		/// constructor keeps the original failure as InnerException.
		/// </summary>
		public TranslatorException() : base() {}
		public TranslatorException(string message) : base(message) {}
		public TranslatorException(string message, Exception cause) : base(message, cause) {}
		protected TranslatorException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
