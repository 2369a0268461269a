/*
 * Keeps one list of add-ins and a filtered view of it, plus a search text, all shared by the
 * dialog's event handlers. Every change to the list or the filter goes through Show, which
 * rebuilds the view and hands it back to the dialog. Row numbers the dialog reports therefore
 * index the view, not the full list. The toolbar's filter handler answers each change by sending
 * back the matching symbol/name pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalleVan.ChemDraw.ChemDrawDotNET.AddIns;
using GalleVan.ChemDraw.ChemDrawDotNET.Biopolymer;
using GalleVan.ChemDraw.ChemDrawDotNET.Interop;

namespace ChemDrawDotNETHost
{
    /// <summary>
    /// Does the host's part for the two screens: shows the add-in manager over its own add-in list,
    /// then a window with the biopolymer toolbar over a small monomer list, answering their events.
    /// With a number of seconds as argument, each window closes by itself after that time.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Master list: sorting, uninstalling and installing change this list, and the dialog only
        /// ever sees the subset that Show picks from it.
        /// </summary>
        static readonly List<AddInCLR> addIns = new List<AddInCLR>
        {
            new AddInCLR { Name = "Reaction Tools", Description = "Balances and annotates reactions.", Version = "1.2", Enabled = true, CanBeUninstalled = true },
            new AddInCLR { Name = "Name to Structure", Description = "Turns chemical names into structures.", Version = "3.0", Enabled = true, CanBeUninstalled = false },
            new AddInCLR { Name = "Spectra Viewer", Description = "Shows predicted NMR spectra.", Version = "0.9", Enabled = false, CanBeUninstalled = true },
        };
        /// <summary>
        /// Filtered view last given to the dialog. Row indices from the dialog's events point into
        /// this list.
        /// </summary>
        static List<AddInCLR> shown = addIns;
        static string filter = "";

        // symbol/name pairs per polymer type; the RNA lists are per part
        static readonly Dictionary<string, string[]> monomers = new Dictionary<string, string[]>
        {
            { "Peptide", new[] { "A", "Alanine", "C", "Cysteine", "G", "Glycine", "L", "Leucine", "K", "Lysine", "Dap", "Diaminopropionic acid" } },
            { "RNAFilterBase", new[] { "A", "Adenine", "C", "Cytosine", "G", "Guanine", "U", "Uracil" } },
            { "RNAFilterRibose", new[] { "r", "Ribose", "dR", "Deoxyribose" } },
            { "RNAFilterPhosphate", new[] { "p", "Phosphate", "sp", "Phosphorothioate" } },
            { "Chemistry", new[] { "Ac", "Acetyl", "Boc", "tert-Butoxycarbonyl" } },
        };

        [STAThread]
        static void Main(string[] args)
        {
            // With no argument the timer is disabled, and its interval of 1 is never used. With
            // "5" it ticks every 5000 ms.
            var closer = new Timer { Interval = args.Length > 0 ? int.Parse(args[0]) * 1000 : 1, Enabled = args.Length > 0 };
            // Each tick closes the most recently opened form: first the modal dialog, then, while
            // Application.Run is pumping, the toolbar window.
            closer.Tick += (s, e) => Application.OpenForms[Application.OpenForms.Count - 1].Close();

            using (var dialog = new AddInManagerDialog(IntPtr.Zero) { Text = "Add-in Manager" })
            {
                dialog.FilterChanged += (s, e) => { filter = e.Value; Show(dialog); };
                dialog.SortAddIns += (s, order, column) =>
                {
                    // The column number picks the key: 0 Name, 1 Description, 2 Version, 3
                    // Enabled. Any other value throws. Versions compare as strings, so "10.0"
                    // sorts before "9.0".
                    Func<AddInCLR, object> key = new Func<AddInCLR, object>[] { a => a.Name, a => a.Description, a => a.Version, a => a.Enabled }[column];
                    var sorted = order == SortOrder.Descending ? addIns.OrderByDescending(key) : addIns.OrderBy(key);
                    // The ordering is lazy over addIns itself, so it is copied out first. Clearing
                    // before this would leave nothing to sort.
                    var list = sorted.ToList();
                    addIns.Clear();
                    addIns.AddRange(list);
                    Show(dialog);
                };
                // row indexes the filtered view, so it is looked up in shown rather than addIns.
                dialog.AddInEnableStateChanged += (s, row, enabled) => Console.WriteLine("{0}: {1}", shown[row].Name, enabled ? "enabled" : "disabled");
                dialog.AddInUninstalled += (s, e) =>
                {
                    // Removes every add-in with that name, not just one.
                    addIns.RemoveAll(a => a.Name == e.Value);
                    Console.WriteLine("uninstalled {0}", e.Value);
                    Show(dialog);
                };
                dialog.InstallAddIn += (s, fileName) =>
                {
                    // "C:\x\Tools.dll" gives the name "Tools"; the full path becomes the
                    // description.
                    var addIn = new AddInCLR { Name = Path.GetFileNameWithoutExtension(fileName), Description = fileName, Version = "1.0", Enabled = true, CanBeUninstalled = true };
                    addIns.Add(addIn);
                    Console.WriteLine("installed {0}", addIn.Name);
                    Show(dialog);
                    // Returns the new add-in's row in the refreshed view, or -1 if the current
                    // filter hides it.
                    return shown.IndexOf(addIn);
                };
                dialog.MessageTextNeeded += (s, type) => "This add-in is part of the product and cannot be uninstalled.";
                // Fills the list before the modal loop starts.
                Show(dialog);
                dialog.ShowDialog();
            }

            var toolbar = new BiopolymerToolbarControl();
            toolbar.Activated += () => Console.WriteLine("toolbar activated");
            toolbar.FilterChanged += (type, db, text, topology, stereo, rna) =>
            {
                Console.WriteLine("filter: {0} {1} '{2}' {3} {4} {5}", type, db, text, topology, stereo, rna);
                string[] pairs;
                // For RNA the list is chosen by the RNA part, for example the key "RNAFilterBase".
                // An unknown key gives no pairs.
                if (!monomers.TryGetValue(type == CLRPolymerType.RNA ? rna.ToString() : type.ToString(), out pairs))
                    pairs = new string[0];
                // keep the pairs whose symbol or name holds the search text
                var found = Enumerable.Range(0, pairs.Length / 2)
                    .Where(i => (pairs[2 * i] + " " + pairs[2 * i + 1]).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    .SelectMany(i => new[] { pairs[2 * i], pairs[2 * i + 1] });
                // Sends a flat symbol, name, symbol, name array. With Peptide and "cy" only "C",
                // "Cysteine" match, and an empty search text keeps every pair.
                toolbar.SetFilteredData(type, found.ToArray());
            };
            toolbar.MonomerSymbolSelected += (type, symbol, rnaBase, ribose, phosphate) =>
                Console.WriteLine("selected {0} {1} (base '{2}', ribose '{3}', phosphate '{4}')", type, symbol, rnaBase, ribose, phosphate);
            toolbar.InsertReplaceModeChanged += mode => Console.WriteLine("mode {0}", mode);
            toolbar.OpenMonomerEditorButtonClicked += (type, db) => Console.WriteLine("open monomer editor for {0} {1}", type, db);
            toolbar.SetOpenMonomerEditorButtonEnabledState(true);

            var window = new Form { Text = "Biopolymer Toolbar", ClientSize = toolbar.Size };
            window.Controls.Add(toolbar);
            // Blocks until the window closes, by hand or by the timer.
            Application.Run(window);
        }

        // hands the dialog the add-ins whose name or description holds the search text
        static void Show(AddInManagerDialog dialog)
        {
            // Searches the name and description joined by a space, ignoring case. An empty filter
            // matches every add-in, since IndexOf of "" is 0.
            shown = addIns.Where(a => (a.Name + " " + a.Description).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            dialog.SetAddIns(shown);
        }
    }
}
