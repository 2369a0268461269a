/*
 * Declares the P/Invoke surface of the native library: each extern binds one exported symbol by
 * its exact name, takes an existing native object as a HandleRef (such as the swigCPtr that
 * ChemScriptBase keeps), and returns newly made or looked-up native objects as raw IntPtr values.
 * Accessing any static member triggers the static constructor first, so the argument-null callback
 * is in place before the first native call goes out through this class. After a call, the wrapper
 * checks SWIGPendingException.Pending on the same thread and throws what Retrieve hands back. The
 * NormOptions entries come as matching _set and _get pairs, one pair per boolean option.
 */
namespace LanveTec.ChemScript17 {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The entry points of the native library the bindings call. A native error is not thrown across the
/// native boundary: the library calls back into SetPendingArgumentNullException, which stores the
/// exception in SWIGPendingException, and the wrapper throws it once the call has returned.
/// </summary>
class ChemScriptPINVOKE {
  /// <summary>
  /// Every DllImport below names this library, so the native library's file name is changed here
  /// alone; the platform loader adds its own prefix and extension when probing.
  /// </summary>
  const string DllName = "ChemScript17";

  /// <summary>
  /// The native callback passes the message first and the parameter name second, and this signature
  /// must keep that order to match it.
  /// </summary>
  public delegate void ExceptionArgumentDelegate(string message, string paramName);

  // Kept in a static field so the collector never frees the delegate the library calls.
  static ExceptionArgumentDelegate argumentNullDelegate = SetPendingArgumentNullException;

  /// <summary>
  /// Called only from the static constructor; the library keeps the delegate and calls it later,
  /// which is why the delegate lives in a static field.
  /// </summary>
  [DllImport(DllName, EntryPoint="SWIGRegisterArgumentNullCallback_ChemScript17")]
  public static extern void SWIGRegisterArgumentNullCallback_ChemScript17(ExceptionArgumentDelegate argumentNullDelegate);

  /// <summary>
  /// Only records the exception and returns normally, so control goes back into the native code,
  /// which finishes its call before the wrapper throws.
  /// </summary>
  static void SetPendingArgumentNullException(string message, string paramName) {
    // ArgumentNullException takes the parameter name first and the message second, the reverse of
    // the delegate's order, so the two arguments are swapped here on purpose.
    SWIGPendingException.Set(new ArgumentNullException(paramName, message));
  }

  // An explicit static constructor, so the callback is registered before the first native call.
  static ChemScriptPINVOKE() {
    // If the library cannot be loaded, this call throws, the type initializer fails with
    // TypeInitializationException, and every later use of this class in the process fails the same
    // way.
    SWIGRegisterArgumentNullCallback_ChemScript17(argumentNullDelegate);
  }

  /// <summary>
  /// One pending exception per thread: set by the native callback, taken by the wrapper.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// Each thread sees its own copy of the field, so an exception set during one thread's native
    /// call is never thrown on another; every thread starts at null, the default value.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;

    /// <summary>
    /// True from a Set on this thread until the next Retrieve on the same thread.
    /// </summary>
    public static bool Pending {
      get {
        return pendingException != null;
      }
    }

    public static void Set(Exception e) {
      // Overwrites any exception still pending on this thread, so if two are set before a
      // Retrieve, only the later one survives.
      pendingException = e;
    }

    public static Exception Retrieve() {
      // Reads and then clears the slot, so each exception is thrown at most once and the next call
      // starts clean; returns null when nothing is pending.
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  /// <summary>
  /// Returns a raw pointer to a newly allocated native NormOptions; the wrapper that takes it with
  /// the owning flag set must release it through delete_NormOptions, since ChemScriptBase.Dispose
  /// frees nothing itself.
  /// </summary>
  [DllImport(DllName, EntryPoint="new_NormOptions")]
  public static extern IntPtr new_NormOptions();

  /// <summary>
  /// Pairs with new_NormOptions; once this has run, the handle passed in must not be used again.
  /// </summary>
  [DllImport(DllName, EntryPoint="delete_NormOptions")]
  public static extern void delete_NormOptions(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_List")]
  public static extern void NormOptions_List(HandleRef jarg1);

  /// <summary>
  /// None of these bool parameters or returns carries a MarshalAs attribute, so each one crosses as
  /// the default four-byte Win32 BOOL, and the native exports must use that same size.
  /// </summary>
  [DllImport(DllName, EntryPoint="NormOptions_RemoveRTable_set")]
  public static extern void NormOptions_RemoveRTable_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveRTable_get")]
  public static extern bool NormOptions_RemoveRTable_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveRxnCenters_set")]
  public static extern void NormOptions_RemoveRxnCenters_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveRxnCenters_get")]
  public static extern bool NormOptions_RemoveRxnCenters_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveTextAtoms_set")]
  public static extern void NormOptions_RemoveTextAtoms_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveTextAtoms_get")]
  public static extern bool NormOptions_RemoveTextAtoms_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_ProvideMissingCoords_set")]
  public static extern void NormOptions_ProvideMissingCoords_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_ProvideMissingCoords_get")]
  public static extern bool NormOptions_ProvideMissingCoords_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveValence_set")]
  public static extern void NormOptions_RemoveValence_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveValence_get")]
  public static extern bool NormOptions_RemoveValence_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveIsotopy_set")]
  public static extern void NormOptions_RemoveIsotopy_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveIsotopy_get")]
  public static extern bool NormOptions_RemoveIsotopy_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_AnonList_set")]
  public static extern void NormOptions_AnonList_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_AnonList_get")]
  public static extern bool NormOptions_AnonList_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Delrep_set")]
  public static extern void NormOptions_Delrep_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Delrep_get")]
  public static extern bool NormOptions_Delrep_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveNonGraphStereo_set")]
  public static extern void NormOptions_RemoveNonGraphStereo_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveNonGraphStereo_get")]
  public static extern bool NormOptions_RemoveNonGraphStereo_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveWedge_set")]
  public static extern void NormOptions_RemoveWedge_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveWedge_get")]
  public static extern bool NormOptions_RemoveWedge_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_StripEitherDoubleBond_set")]
  public static extern void NormOptions_StripEitherDoubleBond_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_StripEitherDoubleBond_get")]
  public static extern bool NormOptions_StripEitherDoubleBond_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_StripEitherSingleBond_set")]
  public static extern void NormOptions_StripEitherSingleBond_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_StripEitherSingleBond_get")]
  public static extern bool NormOptions_StripEitherSingleBond_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveLabel_set")]
  public static extern void NormOptions_RemoveLabel_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_RemoveLabel_get")]
  public static extern bool NormOptions_RemoveLabel_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Thiazole_set")]
  public static extern void NormOptions_Thiazole_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Thiazole_get")]
  public static extern bool NormOptions_Thiazole_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Dekekulize_set")]
  public static extern void NormOptions_Dekekulize_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Dekekulize_get")]
  public static extern bool NormOptions_Dekekulize_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Diazo_a_set")]
  public static extern void NormOptions_Diazo_a_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Diazo_a_get")]
  public static extern bool NormOptions_Diazo_a_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Diazo_b_set")]
  public static extern void NormOptions_Diazo_b_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Diazo_b_get")]
  public static extern bool NormOptions_Diazo_b_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_NeutralDiazo_fg_set")]
  public static extern void NormOptions_NeutralDiazo_fg_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_NeutralDiazo_fg_get")]
  public static extern bool NormOptions_NeutralDiazo_fg_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Isonitrile_fg_set")]
  public static extern void NormOptions_Isonitrile_fg_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Isonitrile_fg_get")]
  public static extern bool NormOptions_Isonitrile_fg_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Azide_set")]
  public static extern void NormOptions_Azide_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Azide_get")]
  public static extern bool NormOptions_Azide_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_R3NO_b_set")]
  public static extern void NormOptions_R3NO_b_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_R3NO_b_get")]
  public static extern bool NormOptions_R3NO_b_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_MergeCharges_set")]
  public static extern void NormOptions_MergeCharges_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_MergeCharges_get")]
  public static extern bool NormOptions_MergeCharges_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_CreatedDelRep_1_set")]
  public static extern void NormOptions_CreatedDelRep_1_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_CreatedDelRep_1_get")]
  public static extern bool NormOptions_CreatedDelRep_1_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_CreatedDelRep_2_set")]
  public static extern void NormOptions_CreatedDelRep_2_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_CreatedDelRep_2_get")]
  public static extern bool NormOptions_CreatedDelRep_2_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_CollapseZwitterion_set")]
  public static extern void NormOptions_CollapseZwitterion_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_CollapseZwitterion_get")]
  public static extern bool NormOptions_CollapseZwitterion_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_XMinusToX_fg_set")]
  public static extern void NormOptions_XMinusToX_fg_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_XMinusToX_fg_get")]
  public static extern bool NormOptions_XMinusToX_fg_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_FeaturelessHydrogens_set")]
  public static extern void NormOptions_FeaturelessHydrogens_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_FeaturelessHydrogens_get")]
  public static extern bool NormOptions_FeaturelessHydrogens_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_Dative_set")]
  public static extern void NormOptions_Dative_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_Dative_get")]
  public static extern bool NormOptions_Dative_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_DativeToDouble_set")]
  public static extern void NormOptions_DativeToDouble_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_DativeToDouble_get")]
  public static extern bool NormOptions_DativeToDouble_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_MoveChargeFromCarbon_set")]
  public static extern void NormOptions_MoveChargeFromCarbon_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_MoveChargeFromCarbon_get")]
  public static extern bool NormOptions_MoveChargeFromCarbon_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_CleaveIntoSalts_set")]
  public static extern void NormOptions_CleaveIntoSalts_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_CleaveIntoSalts_get")]
  public static extern bool NormOptions_CleaveIntoSalts_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_MergeMetalSalts_set")]
  public static extern void NormOptions_MergeMetalSalts_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_MergeMetalSalts_get")]
  public static extern bool NormOptions_MergeMetalSalts_get(HandleRef jarg1);

  /// <summary>
  /// ExpandStoichiometry and ConsolidateStoichiometry are separate flags with separate entry
  /// points; nothing in these bindings stops both from being true at once.
  /// </summary>
  [DllImport(DllName, EntryPoint="NormOptions_ExpandStoichiometry_set")]
  public static extern void NormOptions_ExpandStoichiometry_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_ExpandStoichiometry_get")]
  public static extern bool NormOptions_ExpandStoichiometry_get(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="NormOptions_ConsolidateStoichiometry_set")]
  public static extern void NormOptions_ConsolidateStoichiometry_set(HandleRef jarg1, bool jarg2);

  [DllImport(DllName, EntryPoint="NormOptions_ConsolidateStoichiometry_get")]
  public static extern bool NormOptions_ConsolidateStoichiometry_get(HandleRef jarg1);

  /// <summary>
  /// The marshaller copies the returned native string into a new managed string and then frees the
  /// native buffer with CoTaskMemFree, so the native side must allocate that buffer in a way that
  /// call can release.
  /// </summary>
  [DllImport(DllName, EntryPoint="NormOptions_ToString")]
  public static extern string NormOptions_ToString(HandleRef jarg1);

  [DllImport(DllName, EntryPoint="delete_PeriodicTable")]
  public static extern void delete_PeriodicTable(HandleRef jarg1);

  /// <summary>
  /// Unlike the NormOptions entries, this one and the two GetElement entries take no handle: they
  /// call native functions that need no object.
  /// </summary>
  [DllImport(DllName, EntryPoint="PeriodicTable_ElementCount")]
  public static extern int PeriodicTable_ElementCount();

  /// <summary>
  /// The __SWIG_0 and __SWIG_1 suffixes tell apart two native overloads of one GetElement, because
  /// exported symbol names must be unique; this one looks up an element by integer.
  /// </summary>
  [DllImport(DllName, EntryPoint="PeriodicTable_GetElement__SWIG_0")]
  public static extern IntPtr PeriodicTable_GetElement__SWIG_0(int jarg1);

  /// <summary>
  /// The string argument is copied into a temporary null-terminated native buffer that lives only
  /// for the length of the call, so the native side must not keep that pointer.
  /// </summary>
  [DllImport(DllName, EntryPoint="PeriodicTable_GetElement__SWIG_1")]
  public static extern IntPtr PeriodicTable_GetElement__SWIG_1(string jarg1);
}

}
