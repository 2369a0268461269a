using System;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Biopolymer
{
    /// <summary>
    /// The polymer type chosen with the AA, RNA, CHEM and BLOB buttons; Unspecified while none is checked.
    /// </summary>
    public enum CLRPolymerType
    {
        Unspecified,
        Peptide,
        RNA,
        Chemistry,
        Blob
    }

    /// <summary>
    /// The monomer database the toolbar lists; the combo box shows these values in this order.
    /// </summary>
    public enum CLRDatabaseType
    {
        Standard,
        Custom,
        Imported
    }

    /// <summary>
    /// Whether a chosen monomer is inserted or replaces the current one.
    /// </summary>
    public enum CLRInsertReplaceMode
    {
        InsertMode,
        ReplaceMode
    }

    /// <summary>
    /// Peptide topology filter: Unspecified, or the checked topologies combined.
    /// </summary>
    [Flags]
    public enum CLRPeptideTopologyFilterType
    {
        Unspecified = 1,
        AlphaTopology = 2,
        BetaTopology = 4
    }

    /// <summary>
    /// Peptide stereo filter: Unspecified, or the checked stereo forms combined.
    /// </summary>
    [Flags]
    public enum CLRPeptideStereoFilterType
    {
        Unspecified = 1,
        DStereo = 2,
        LStereo = 4
    }

    /// <summary>
    /// The RNA part whose monomers the toolbar lists.
    /// </summary>
    public enum CLRRNAFilterType
    {
        RNAFilterBase,
        RNAFilterRibose,
        RNAFilterPhosphate
    }
}
