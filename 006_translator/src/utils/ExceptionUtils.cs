using System;
using System.IO;

namespace translator.utils
{
	/// <summary>
	/// Helper methods for exceptions.
	/// </summary>
	public class ExceptionUtils
	{
		/// <summary>
		/// Writes the stack trace of an exception to a text writer.
		/// </summary>
		/// <param name="throwable">
		/// Exception to write
		/// </param>
		/// <param name="stream">
		/// Writer used
		/// </param>
		public static void WriteStackTrace(Exception throwable, TextWriter stream)
		{
            // Only the stack trace is written, not the message or inner exceptions. The flush
            // makes it appear at once.
            stream.Write(throwable.StackTrace);
			stream.Flush();
		}
	}
}
