namespace translator.graphics
{
	/// <summary>
	/// Summary description for EmbeddedObject.
	/// </summary>
	public class EmbeddedObject
	{
        #region Member Variables

		/// <summary>
		/// Contains the name of the image.
		/// </summary>
		private string myImageName;

        /// <summary>
		/// Contains the directory in which the image resides.
		/// </summary>
		private string myImageDirectory;

        /// <summary>
		/// Contains the image as a string of bytes.
		/// </summary>
		private byte[] myImageBytes;

		#endregion

		/// <summary>
		/// Every field starts as null until a caller sets it.
		/// </summary>
		public EmbeddedObject()
		{
		}

        #region Properties

		/// <summary>
		/// Gets or sets the name of the and embedded image.
		/// </summary>
		public string ImageName
		{
			get{ return myImageName; }
			set{ myImageName = value; }
		}

        /// <summary>
		/// Gets or sets the directory of an embedded image file.
		/// </summary>
		public string ImageDirectory
		{
			get{ return myImageDirectory; }
			set{ myImageDirectory = value; }
		}

        /// <summary>
		/// Gets or sets an image in the form of a string of bytes.
		/// </summary>
		public byte[] ImageBytes
		{
			get{ return myImageBytes; }
			set{ myImageBytes = value; }
		}    
        #endregion
    }
}
