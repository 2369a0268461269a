using System.Windows.Forms;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Interop
{
    /// <summary>
    /// Installs the add-in file and returns the grid row index of the installed add-in; a negative
    /// value selects no row.
    /// </summary>
    public delegate int InstallAddInEventHandler(object sender, string fileName);

    /// <summary>
    /// The add-in in grid row rowIndex was enabled or disabled.
    /// </summary>
    public delegate void EnableAddInEventHandler(object sender, int rowIndex, bool enabled);

    /// <summary>
    /// The host sorts the add-ins by the grid column columnIndex in the given order.
    /// </summary>
    public delegate void SortAddInsEventHandler(object sender, SortOrder order, int columnIndex);

    /// <summary>
    /// Returns the host's text for the given message.
    /// </summary>
    public delegate string MessageTextNeededEventHandler(object sender, AddInManagerMessageType type);
}
