namespace LanveTec.ChemScript17
{
    /// <summary>
    /// Names three file open modes with the separate single-bit values 1, 4 and 8.
    /// </summary>
    public enum FileOpenMode
    {
        Create = 1,
        Append = 4,
        OverWrite = 8
    }
}
