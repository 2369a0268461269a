/*
 * Lets the host drive the biopolymer toolbar: it fills the monomer list, enables or disables
 * buttons, sets the insert/replace mode, and initializes or deactivates the control.
 */
using System.Runtime.InteropServices;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Biopolymer
{
    /// <summary>
    /// The methods of BiopolymerToolbarControl that native code calls through COM.
    /// </summary>
    [ComVisible(true)]
    public interface IBiopolymerToolbarControl
    {
        /// <summary>
        /// The polymerType says which kind of polymer the data strings belong to.
        /// </summary>
        void SetFilteredData(CLRPolymerType polymerType, string[] data);

        void SetOpenMonomerEditorButtonEnabledState(bool state);

        void SetInsertReplaceButtonEnabledState(bool state);

        void SetInsertReplaceMode(CLRInsertReplaceMode mode);

        void Deactivate();

        void InitControl();

        void UpdateEnabledStateForAllControls(bool enabled);
    }
}
