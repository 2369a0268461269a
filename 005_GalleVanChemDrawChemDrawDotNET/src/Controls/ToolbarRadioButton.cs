using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Controls
{
    /// <summary>
    /// The RadioButton the biopolymer toolbar uses; it is a plain RadioButton.
    /// </summary>
    public class ToolbarRadioButton : RadioButton
    {
    }
}
