using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Controls
{
    /// <summary>
    /// The Button the biopolymer toolbar uses; it is a plain Button.
    /// </summary>
    public class ToolbarButton : Button
    {
    }
}
