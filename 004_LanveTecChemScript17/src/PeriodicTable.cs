/*
 * Offers static lookups into a native element table through ChemScriptPINVOKE, turning native
 * pointers into Element wrappers and native errors into managed exceptions.
 */
namespace LanveTec.ChemScript17 {
using System;
using System.Runtime.InteropServices;

public class PeriodicTable : ChemScriptBase {
  internal PeriodicTable(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) {
  }

  ~PeriodicTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          ChemScriptPINVOKE.delete_PeriodicTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public static int ElementCount() {
    int ret = ChemScriptPINVOKE.PeriodicTable_ElementCount();
    if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Element GetElement(int atomicNo) {
    IntPtr cPtr = ChemScriptPINVOKE.PeriodicTable_GetElement__SWIG_0(atomicNo);
    // A zero pointer, such as an unknown atomic number, gives null; a found element is wrapped
    // with ownership false, so the wrapper is not marked as owner of the native element.
    Element ret = (cPtr == IntPtr.Zero) ? null : new Element(cPtr, false);
    if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Element GetElement(string symbol) {
    IntPtr cPtr = ChemScriptPINVOKE.PeriodicTable_GetElement__SWIG_1(symbol);
    // Same as the numeric lookup: an unmatched symbol gives null rather than throwing, unless the
    // native side records an error.
    Element ret = (cPtr == IntPtr.Zero) ? null : new Element(cPtr, false);
    if (ChemScriptPINVOKE.SWIGPendingException.Pending) throw ChemScriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
}
