using System;
using System.Runtime.Serialization;

namespace translator
{
	/// <summary>
	/// Occurs when the <see cref="Translator"/> is able to identify the expression
	/// (i.e. the expression is supported), but because of the arguements (wrong format or sytax, for example)
	/// it cannot extract the necessary information.
	/// </summary>
	/// <seealso cref="Translator"/>
    [Serializable()]
	public class MalformedElementException : Exception
	{
		/// <summary>
		/// Derives from Exception, not TranslatorException, so a handler for TranslatorException
		/// does not catch it.
		/// </summary>
		public MalformedElementException(string message) : base(message) {}
		public MalformedElementException(string message, Exception cause) : base(message, cause) {}
		protected MalformedElementException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
