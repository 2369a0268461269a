using System.IO;

namespace translator.sources.impl
{
	/// <summary>
	/// StreamImpl is an implementation of the ISource interface that allows the
	/// Source object to represent a file from the hard drive that already has
	/// an input stream called myInputStream
	/// </summary>
	public class StreamImpl : StreamReader, IStream
	{
		#region Member Variables

		/// <summary>
		/// Contains the file's input stream.
		/// </summary>
		private System.IO.Stream myInputStream;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor. It creates a Source with an input stream.
		/// </summary>
		/// <param name="inputStream">Input stream of a data source.</param>
		public StreamImpl(System.IO.Stream inputStream)
            : base(inputStream, System.Text.Encoding.UTF8)
		{
			// The reader wraps the same stream. Disposing this reader also closes that stream, and
			// setting InputStream later does not change what the reader reads.
			myInputStream = inputStream;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the input stream of the source.
		/// </summary>
		public System.IO.Stream InputStream
		{
            get
            {
                return myInputStream;
            }
            

		    set
			{
				myInputStream = value;
			}
		}
		#endregion
    }
}
