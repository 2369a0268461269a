/*
 * Prints the periodic table's element count and whether lookups by number and by symbol succeed.
 * It then sets normalisation options, reads them back, and has the native library list them.
 */
namespace ChemScriptExample {

using System;
using LanveTec.ChemScript17;

/// <summary>
/// Looks up two elements in the periodic table and round-trips a few normalisation options.
/// </summary>
static class Program {
  static void Main() {
    Console.WriteLine("Elements in the periodic table: " + PeriodicTable.ElementCount());
    Console.WriteLine("Element 6: " + (PeriodicTable.GetElement(6) != null ? "found" : "none"));
    Console.WriteLine("Element \"Fe\": " + (PeriodicTable.GetElement("Fe") != null ? "found" : "none"));

    using (NormOptions options = new NormOptions()) {
      options.RemoveIsotopy = true;
      options.Dekekulize = true;
      options.MergeCharges = true;
      // Overwrites the earlier true, so the line printed below shows False.
      options.Dekekulize = false;
      Console.WriteLine("RemoveIsotopy = " + options.RemoveIsotopy + ", Dekekulize = " + options.Dekekulize
                        + ", MergeCharges = " + options.MergeCharges);
      Console.WriteLine("Options, listed by the native library:");
      // Flushes so the managed lines come out before List writes its own listing.
      Console.Out.Flush();
      options.List();
    }
  }
}

}
