namespace LanveTec.ChemScript17 {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds the native pointer of every wrapper and whether the wrapper owns the native object. A
/// subclass that owns a native object deletes it in its own Dispose before calling this one.
/// </summary>
public class ChemScriptBase : IDisposable {
  protected HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ChemScriptBase(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Forgets the native pointer; the base knows no native delete, so it frees nothing itself.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      swigCMemOwn = false;
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }
}

}
