namespace translator.graphics
{
	/// <summary>
	/// Summary description for Image.
	/// </summary>
	public class Image : EmbeddedObject
	{
		/// <summary>
		/// Adds no members to EmbeddedObject.
		/// </summary>
		public Image()
		{
		}
	
	}
}
