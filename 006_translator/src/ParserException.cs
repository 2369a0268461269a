using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace translator
{
	/// <summary>
	/// Occurs when there is a problem while parsing source 'file'
	/// <remarks>
	/// <example>
	/// CDX file containing errors that are not specific to an API (e.g. file format mismatch, etc);
	/// </example>
	/// </remarks>
	/// </summary>
    [Serializable()]
	public class ParserException : TranslatorException
	{
		/// <summary>
		/// Both constructors only pass through to TranslatorException, so catching
		/// TranslatorException also catches parse failures.
		/// </summary>
		public ParserException() : base() {}
		public ParserException(string message) : base(message) {}
		protected ParserException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
