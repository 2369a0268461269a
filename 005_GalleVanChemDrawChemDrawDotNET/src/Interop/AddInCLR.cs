namespace GalleVan.ChemDraw.ChemDrawDotNET.Interop
{
    /// <summary>
    /// One add-in as the host describes it to the AddInManagerDialog. The grid binds its columns to
    /// these properties by name, and the Enable column writes Enabled back.
    /// </summary>
    public class AddInCLR
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public bool Enabled { get; set; }

        public bool CanBeUninstalled { get; set; }
    }
}
