using System.Runtime.InteropServices;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Biopolymer
{
    /// <summary>
    /// The events of BiopolymerToolbarControl as a COM source interface: each method matches an
    /// event by name and its delegate by signature.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBiopolymerToolbarEvents
    {
        void FilterChanged(CLRPolymerType polymerType, CLRDatabaseType setType, string symbol, CLRPeptideTopologyFilterType peptideTopologyType, CLRPeptideStereoFilterType peptideStereoType, CLRRNAFilterType rnaType);

        void MonomerSymbolSelected(CLRPolymerType polymerType, string clickedSymbol, string rnaBase, string rnaRibose, string rnaPhosphate);

        void OpenMonomerEditorButtonClicked(CLRPolymerType polymerType, CLRDatabaseType setType);

        void InsertReplaceModeChanged(CLRInsertReplaceMode editMode);

        void Activated();
    }
}
