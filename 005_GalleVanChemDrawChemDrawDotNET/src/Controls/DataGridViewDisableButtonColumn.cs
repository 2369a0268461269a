using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Controls
{
    /// <summary>
    /// A button column whose cells can be disabled one by one.
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
