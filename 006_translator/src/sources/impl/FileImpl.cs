using System;
using System.IO;

namespace translator.sources.impl
{
    /// <summary>
    /// FileImpl is an implementation of the ISource interface that allows the
    /// Source object to represent a file from the hard drive.
    /// </summary>
    public class FileImpl : StreamReader, IFile
	{
		#region Member Variables

		/// <summary>
		/// Holds the path of the source file.
		/// </summary>
		private string myName;

		#endregion
	
		#region Constructor

		/// <summary>
		/// Constructs a FileImpl object using the specified path.
		/// </summary>
		/// <param name="path">Path to the file.</param>
		public FileImpl(string path)
			: base(path, System.Text.Encoding.UTF8)
		{
			// Keeps the path as the name. The base StreamReader opens the file and reads it as
			// UTF-8.
			myName = path;
		}

		#endregion


	    #region Properties

	    /// <summary>
	    /// Gets the name of the source.
	    /// </summary>
	    public String Name
		{
			get
			{
				return myName;
			}
		}

		#endregion
	}
}
