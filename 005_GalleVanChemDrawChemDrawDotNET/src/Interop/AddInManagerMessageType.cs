namespace GalleVan.ChemDraw.ChemDrawDotNET.Interop
{
    /// <summary>
    /// The texts the AddInManagerDialog asks the host for through MessageTextNeeded.
    /// </summary>
    public enum AddInManagerMessageType
    {
        kCannotBeUninstalledMessage
    }
}
