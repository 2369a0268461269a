using System;
using System.Runtime.Serialization;

namespace translator
{
	/// <summary>
	/// Occurs when the Translator cannot translate a specific file structure
	/// <remarks>
	///           Cases for this exception:
	///           Undo expressions using API
	///           Unidentifiable expression
	/// </remarks>
	/// <seealso cref="IParser"/>
	/// </summary>
    [Serializable()]
	public class ElementNotSupportedException : Exception
	{
		/// <summary>
		/// Derives from Exception, not TranslatorException, so a handler for TranslatorException
		/// does not catch it.
		/// </summary>
		public ElementNotSupportedException(string message) : base(message) {}
		public ElementNotSupportedException(string message, Exception cause) : base(message, cause) {}
		protected ElementNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
