using System.Drawing;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Properties
{
    /// <summary>
    /// The images the controls use, read from the assembly's embedded resources. BiopolymerReplace_2x.png
    /// is a blank placeholder for the Replace button's picture.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap BiopolymerReplace_2x
        {
            get { return new Bitmap(typeof(Resources), "BiopolymerReplace_2x.png"); }
        }
    }
}
