using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Controls
{
    /// <summary>
    /// The CheckBox the biopolymer toolbar uses; it is a plain CheckBox.
    /// </summary>
    public class ToolbarCheckBox : CheckBox
    {
    }
}
