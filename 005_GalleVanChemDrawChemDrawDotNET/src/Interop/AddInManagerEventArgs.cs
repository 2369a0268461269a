using System;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Interop
{
    /// <summary>
    /// Carries the search text of FilterChanged or the add-in name of AddInUninstalled.
    /// </summary>
    public class AddInManagerEventArgs : EventArgs
    {
        public string Value { get; set; }
    }
}
