/*
 * Wraps a native NormOptions object for .NET: the managed instance holds only a handle (swigCPtr),
 * and every property get or set, List and ToString pass that handle straight to a matching
 * ChemScriptPINVOKE entry point, so no option value is cached on the managed side. After each
 * native call the code checks ChemScriptPINVOKE.SWIGPendingException and rethrows any error the
 * native side recorded during that call. Whether Dispose deletes the native object depends on
 * swigCMemOwn, set at construction. Once Dispose has run, the handle is zero and later calls pass
 * that zero handle on.
 */
namespace LanveTec.ChemScript17 {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// All state lives in the native object and in the handle and ownership fields inherited from
/// ChemScriptBase, so two wrappers built on the same pointer see each other's changes.
/// </summary>
public class NormOptions : ChemScriptBase {
  /// <summary>
  /// Wraps an existing native pointer; cMemoryOwn decides whether this wrapper deletes it, so pass
  /// true only when no other wrapper or native owner will free it.
  /// </summary>
  internal NormOptions(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) {
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization; it releases
  /// the native object on the finalizer thread in that case.
  /// </summary>
  ~NormOptions() {
    Dispose();
  }

  public override void Dispose() {
    // Locking on the instance makes Dispose and the finalizer exclusive, so the handle and
    // ownership flag are never read half-updated.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // A zero handle means already disposed; skipping this block lets Dispose be called any
        // number of times.
        if(swigCMemOwn) {
          // Clearing ownership before the delete call means a second pass, even one re-entered
          // from the native side, cannot free the same native object twice.
          swigCMemOwn = false;
          ChemScriptPINVOKE.delete_NormOptions(swigCPtr);
        }
        // Resetting the handle even for non-owned objects stops this wrapper from reaching native
        // memory that some other owner may free.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Suppressing finalization here, after cleanup, keeps the finalizer from calling Dispose
      // again later.
      GC.SuppressFinalize(this);
      // The base class then runs its own cleanup, still inside the same lock.
      base.Dispose();
    }
  }

  /// <summary>
  /// Creates a fresh native object and passes true, so this wrapper owns it and Dispose will delete
  /// it.
  /// </summary>
  public NormOptions() : this(ChemScriptPINVOKE.new_NormOptions(), true) {
    // Construction can fail on the native side; the error is recorded there and surfaces here as a
    // managed exception.
    if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Has no return value; whatever it produces comes from the native side, and a native error is
  /// raised as an exception after the call.
  /// </summary>
  public void List() {
    ChemScriptPINVOKE.NormOptions_List(swigCPtr);
    if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Each flag property follows one pattern: the setter hands the value to the native object and
  /// the getter reads it back, so the getter always reflects the native value even if native code
  /// changed it.
  /// </summary>
  public bool RemoveRTable {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveRTable_set(swigCPtr, value);
      // The check runs after the native call, so the value may already have been applied by the
      // time an exception is thrown.
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      // The result is held in ret until the pending-exception check passes, so a value read during
      // a failed native call is never returned.
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveRTable_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveRxnCenters {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveRxnCenters_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveRxnCenters_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveTextAtoms {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveTextAtoms_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveTextAtoms_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool ProvideMissingCoords {
    set {
      ChemScriptPINVOKE.NormOptions_ProvideMissingCoords_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_ProvideMissingCoords_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveValence {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveValence_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveValence_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveIsotopy {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveIsotopy_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveIsotopy_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Like every flag here, the value is not validated or combined with other flags on the managed
  /// side; all meaning is decided by the native object.
  /// </summary>
  public bool AnonList {
    set {
      ChemScriptPINVOKE.NormOptions_AnonList_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_AnonList_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Each property read or write is a separate native call, so setting many flags costs one interop
  /// call per flag.
  /// </summary>
  public bool Delrep {
    set {
      ChemScriptPINVOKE.NormOptions_Delrep_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Delrep_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveNonGraphStereo {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveNonGraphStereo_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveNonGraphStereo_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveWedge {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveWedge_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveWedge_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool StripEitherDoubleBond {
    set {
      ChemScriptPINVOKE.NormOptions_StripEitherDoubleBond_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_StripEitherDoubleBond_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool StripEitherSingleBond {
    set {
      ChemScriptPINVOKE.NormOptions_StripEitherSingleBond_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_StripEitherSingleBond_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool RemoveLabel {
    set {
      ChemScriptPINVOKE.NormOptions_RemoveLabel_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_RemoveLabel_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool Thiazole {
    set {
      ChemScriptPINVOKE.NormOptions_Thiazole_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Thiazole_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool Dekekulize {
    set {
      ChemScriptPINVOKE.NormOptions_Dekekulize_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Dekekulize_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Diazo_a and Diazo_b are set independently; the wrapper lets both be true or both false and
  /// leaves any conflict to native code.
  /// </summary>
  public bool Diazo_a {
    set {
      ChemScriptPINVOKE.NormOptions_Diazo_a_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Diazo_a_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool Diazo_b {
    set {
      ChemScriptPINVOKE.NormOptions_Diazo_b_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Diazo_b_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool NeutralDiazo_fg {
    set {
      ChemScriptPINVOKE.NormOptions_NeutralDiazo_fg_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_NeutralDiazo_fg_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool Isonitrile_fg {
    set {
      ChemScriptPINVOKE.NormOptions_Isonitrile_fg_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Isonitrile_fg_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool Azide {
    set {
      ChemScriptPINVOKE.NormOptions_Azide_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Azide_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool R3NO_b {
    set {
      ChemScriptPINVOKE.NormOptions_R3NO_b_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_R3NO_b_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool MergeCharges {
    set {
      ChemScriptPINVOKE.NormOptions_MergeCharges_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_MergeCharges_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// CreatedDelRep_1 and CreatedDelRep_2 are separate native fields, and neither setter touches the
  /// other.
  /// </summary>
  public bool CreatedDelRep_1 {
    set {
      ChemScriptPINVOKE.NormOptions_CreatedDelRep_1_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_CreatedDelRep_1_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool CreatedDelRep_2 {
    set {
      ChemScriptPINVOKE.NormOptions_CreatedDelRep_2_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_CreatedDelRep_2_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool CollapseZwitterion {
    set {
      ChemScriptPINVOKE.NormOptions_CollapseZwitterion_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_CollapseZwitterion_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool XMinusToX_fg {
    set {
      ChemScriptPINVOKE.NormOptions_XMinusToX_fg_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_XMinusToX_fg_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool FeaturelessHydrogens {
    set {
      ChemScriptPINVOKE.NormOptions_FeaturelessHydrogens_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_FeaturelessHydrogens_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Dative and DativeToDouble are also independent here; setting DativeToDouble does not change
  /// Dative on the managed side.
  /// </summary>
  public bool Dative {
    set {
      ChemScriptPINVOKE.NormOptions_Dative_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_Dative_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool DativeToDouble {
    set {
      ChemScriptPINVOKE.NormOptions_DativeToDouble_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_DativeToDouble_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool MoveChargeFromCarbon {
    set {
      ChemScriptPINVOKE.NormOptions_MoveChargeFromCarbon_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_MoveChargeFromCarbon_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool CleaveIntoSalts {
    set {
      ChemScriptPINVOKE.NormOptions_CleaveIntoSalts_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_CleaveIntoSalts_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool MergeMetalSalts {
    set {
      ChemScriptPINVOKE.NormOptions_MergeMetalSalts_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_MergeMetalSalts_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// ExpandStoichiometry and ConsolidateStoichiometry can both be set to true through this wrapper,
  /// since neither setter reads the other; the native side decides what that combination does.
  /// </summary>
  public bool ExpandStoichiometry {
    set {
      ChemScriptPINVOKE.NormOptions_ExpandStoichiometry_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_ExpandStoichiometry_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool ConsolidateStoichiometry {
    set {
      ChemScriptPINVOKE.NormOptions_ConsolidateStoichiometry_set(swigCPtr, value);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = ChemScriptPINVOKE.NormOptions_ConsolidateStoichiometry_get(swigCPtr);
      if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The text comes from the native object, so it shows the current native flag values at call
  /// time; a native error is raised as an exception instead of returning a string.
  /// </summary>
  public string ToString() {
    string ret = ChemScriptPINVOKE.NormOptions_ToString(swigCPtr);
    if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
