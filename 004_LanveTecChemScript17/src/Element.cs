namespace LanveTec.ChemScript17 {

using System;

/// <summary>
/// An element of the native periodic table, handed out by PeriodicTable.GetElement.
/// </summary>
public class Element : ChemScriptBase {
  internal Element(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) {
  }
}

}
