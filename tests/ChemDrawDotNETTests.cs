/*
 * Tests the add-in manager dialog, the biopolymer toolbar, a sortable binding list, the browser
 * feature registry helper and a control-collection extension. The tests use public events where
 * they exist, and otherwise reach private fields and protected handlers by reflection. Each dialog
 * test shows a real form over a list of add-ins and answers its events the way a host would,
 * calling SetAddIns again so the grid shows the change. Toolbar tests wrap the control in a shown
 * window whose FilterChanged handler logs each filter as one string and returns a preset monomer
 * list. Assertions read grid rows, buttons and labels after each simulated user action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalleVan.ChemDraw.ChemDrawDotNET.AddIns;
using GalleVan.ChemDraw.ChemDrawDotNET.Biopolymer;
using GalleVan.ChemDraw.ChemDrawDotNET.CDDocumentProperties;
using GalleVan.ChemDraw.ChemDrawDotNET.Common;
using GalleVan.ChemDraw.ChemDrawDotNET.Controls;
using GalleVan.ChemDraw.ChemDrawDotNET.Interop;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    // WinForms needs a display: ./build.sh runs these under xvfb-run, with the registry in a temporary folder.
    public class ChemDrawDotNETTests
    {
        /// <summary>
        /// Key of the grid column that holds each row's uninstall button cell.
        /// </summary>
        const string Uninstall = "uninstallDataGridViewButtonColumn";

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, so
        /// GetValue throws NullReferenceException; a value of another type throws
        /// InvalidCastException.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Finds a non-public instance method whose parameter types exactly match the runtime types
        /// of args, then invokes it. This lets a test fire a protected handler such as
        /// OnCellContentClick as if the control had raised it. A null entry in args throws, since
        /// GetType is called on each one.
        /// </summary>
        static void Raise(object control, string method, params object[] args) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(control, args);

        /// <summary>
        /// Builds a fresh list on each call, so a test that mutates it cannot affect another test.
        /// Beta, Alpha, Gamma is not alphabetical, so a sort is visible. Alpha is the only one that
        /// cannot be uninstalled, and Gamma starts disabled.
        /// </summary>
        static List<AddInCLR> AddIns() => new List<AddInCLR>
        {
            new AddInCLR { Name = "Beta", Description = "b", Version = "1.0", Enabled = true, CanBeUninstalled = true },
            new AddInCLR { Name = "Alpha", Description = "a", Version = "2.0", Enabled = true, CanBeUninstalled = false },
            new AddInCLR { Name = "Gamma", Description = "c", Version = "3.0", Enabled = false, CanBeUninstalled = true },
        };

        // The dialog shown over the host's list, with the two events every screen of it needs answered.
        static AddInManagerDialog ShowDialog(List<AddInCLR> addIns)
        {
            var dialog = new AddInManagerDialog(IntPtr.Zero);
            // Answers every message request with its type name plus " text". This makes tooltips
            // predictable, for example "kCannotBeUninstalledMessage text".
            dialog.MessageTextNeeded += (s, type) => type + " text";
            // The host does the filtering: a case-sensitive substring match of Name against the
            // search text, pushed back through SetAddIns. With "mm" only Gamma passes.
            dialog.FilterChanged += (s, e) => dialog.SetAddIns(addIns.Where(a => a.Name.Contains(e.Value)).ToList());
            dialog.SetAddIns(addIns);
            dialog.Show();
            // Callers dispose the returned dialog through their using blocks.
            return dialog;
        }

        /// <summary>
        /// Takes the first cell of each row as the add-in name. A non-string value becomes null
        /// instead of throwing.
        /// </summary>
        static string[] Names(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value as string).ToArray();

        [Fact]
        public void AddInListShowsItsRowsAndFilters()
        {
            using (var dialog = ShowDialog(AddIns()))
            {
                var grid = Field<DataGridView>(dialog, "dataGrid");
                Assert.Equal(new[] { "Beta", "Alpha", "Gamma" }, Names(grid));
                // Gamma is disabled, so its row is drawn in gray text.
                Assert.Equal(SystemColors.GrayText, grid.Rows[2].DefaultCellStyle.ForeColor);
                // Beta can be uninstalled, so its button cell is enabled. Alpha cannot, so its
                // cell is disabled and its tooltip comes from MessageTextNeeded.
                Assert.True(((DataGridViewDisableButtonCell)grid.Rows[0].Cells[Uninstall]).Enabled);
                var locked = (DataGridViewDisableButtonCell)grid.Rows[1].Cells[Uninstall];
                Assert.False(locked.Enabled);
                Assert.Equal("kCannotBeUninstalledMessage text", locked.ToolTipText);

                var search = Field<TextBox>(dialog, "txtSearch");
                // The next assertion relies on FilterChanged being raised during this Text
                // assignment, with no message pumping in between.
                search.Text = "mm";
                Assert.Equal(new[] { "Gamma" }, Names(grid));
                // No add-in contains "zz": the grid empties and the filter message label becomes
                // visible.
                search.Text = "zz";
                Assert.Empty(Names(grid));
                Assert.True(Field<Label>(dialog, "lblFilterMsg").Visible);
            }
        }

        [Fact]
        public void AddInListSortsBothWaysByHeaderClicks()
        {
            var addIns = AddIns();
            using (var dialog = ShowDialog(addIns))
            {
                var sorts = new List<string>();
                // The host sorts by name whichever column was clicked, reverses the list for
                // descending, and logs each request as "order column".
                dialog.SortAddIns += (s, order, column) =>
                {
                    sorts.Add(order + " " + column);
                    var sorted = addIns.OrderBy(a => a.Name).ToList();
                    if (order == SortOrder.Descending) sorted.Reverse();
                    dialog.SetAddIns(sorted);
                };
                var grid = Field<DataGridView>(dialog, "dataGrid");
                // Column 0 with row -1 addresses the header cell of the first column; the mouse
                // event is a single left click.
                var click = new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

                // The first header click requests ascending order and the second requests
                // descending, as the logged requests confirm.
                Raise(grid, "OnColumnHeaderMouseClick", click);
                Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Names(grid));
                Raise(grid, "OnColumnHeaderMouseClick", click);
                Assert.Equal(new[] { "Gamma", "Beta", "Alpha" }, Names(grid));
                Assert.Equal(new[] { "Ascending 0", "Descending 0" }, sorts);
                // The header glyph follows the last requested order.
                Assert.Equal(SortOrder.Descending, grid.Columns[0].HeaderCell.SortGlyphDirection);
            }
        }

        [Fact]
        public void AddInListEnablesAndDisablesAnAddIn()
        {
            var addIns = AddIns();
            using (var dialog = ShowDialog(addIns))
            {
                var changes = new List<string>();
                // Logs the row index and the new enabled state of each change.
                dialog.AddInEnableStateChanged += (s, row, enabled) => changes.Add(row + " " + enabled);
                var grid = Field<DataGridView>(dialog, "dataGrid");

                // A click on the check box, then the edit ends (Mono commits it only then).
                foreach (bool value in new[] { false, true })
                {
                    // Column 3 of row 0 is the enabled check box of Beta. The loop first clears it
                    // (Beta starts enabled) and then sets it again.
                    var cell = new DataGridViewCellEventArgs(3, 0);
                    dialog.dataGridView_CellClick(grid, cell);
                    Raise(grid, "OnCellContentClick", cell);
                    grid.EndEdit();
                    // The dialog writes the new state into the AddInCLR object it was given, so
                    // the test's own list sees the change.
                    Assert.Equal(value, addIns[0].Enabled);
                    // An enabled row returns to normal text colour; a disabled row turns gray.
                    Assert.Equal(value ? SystemColors.ControlText : SystemColors.GrayText, grid.Rows[0].DefaultCellStyle.ForeColor);
                }
                // One event per toggle, each naming row 0 and the new state.
                Assert.Equal(new[] { "0 False", "0 True" }, changes);
            }
        }

        [Fact]
        public void AddInListUninstallsOnlyWhatCanBeUninstalled()
        {
            var addIns = AddIns();
            using (var dialog = ShowDialog(addIns))
            {
                var removed = new List<string>();
                // The host removes the named add-in from its list and refills the grid with what
                // remains.
                dialog.AddInUninstalled += (s, e) =>
                {
                    removed.Add(e.Value);
                    addIns.RemoveAll(a => a.Name == e.Value);
                    dialog.SetAddIns(addIns);
                };
                var grid = Field<DataGridView>(dialog, "dataGrid");

                // Column 4 is the uninstall button. Row 1 is Alpha, which cannot be uninstalled,
                // so this click raises no event. Row 0 is Beta, which is removed.
                Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(4, 1));
                Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(4, 0));
                Assert.Equal(new[] { "Beta" }, removed);
                Assert.Equal(new[] { "Alpha", "Gamma" }, Names(grid));
            }
        }

        [Fact]
        public void AddInListInstallsTheChosenFileAndSelectsItsRow()
        {
            var addIns = AddIns();
            // An empty file with the add-in extension, so the file dialog has an existing path to
            // open.
            string file = Path.Combine(Path.GetTempPath(), "Delta.chemdrawaddin");
            File.WriteAllText(file, "");
            using (var dialog = ShowDialog(addIns))
            {
                dialog.InstallAddIn += (s, fileName) =>
                {
                    // The new add-in is named after the chosen file without its extension. The
                    // handler returns its index so the dialog can select that row.
                    addIns.Add(new AddInCLR { Name = Path.GetFileNameWithoutExtension(fileName), Version = "1.0", Enabled = true });
                    dialog.SetAddIns(addIns);
                    return addIns.Count - 1;
                };
                // Answers Mono's file dialog the way a user does: types the path and presses Open.
                var answer = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
                // Fires once, after 300 ms, while the file dialog opened by the install button is
                // running its own message loop.
                answer.Tick += (s, e) =>
                {
                    answer.Stop();
                    // The most recently opened form is taken to be the file dialog.
                    var fileDialog = Application.OpenForms.Cast<Form>().Last();
                    var controls = fileDialog.Controls.Cast<Control>().ToList();
                    // The path field is taken to be the editable combo box whose exact type is
                    // ComboBox.
                    controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                };
                // Returns only after the file dialog closes. The assertions below rely on
                // InstallAddIn having run by then.
                Field<Button>(dialog, "btnInstall").PerformClick();

                var grid = Field<DataGridView>(dialog, "dataGrid");
                Assert.Equal(new[] { "Beta", "Alpha", "Gamma", "Delta" }, Names(grid));
                // Row 3, the index returned by the handler, is selected.
                Assert.True(grid.Rows[3].Selected);
            }
            File.Delete(file);
        }

        // The toolbar in a shown window, its host answering FilterChanged with the monomers given.
        class Toolbar : IDisposable
        {
            public readonly Form Window = new Form();
            public readonly BiopolymerToolbarControl Control = new BiopolymerToolbarControl();
            public readonly List<string> Filters = new List<string>();
            /// <summary>
            /// The control reads this list in pairs, a symbol followed by its name, as the button
            /// test shows. Set it before changing the polymer type.
            /// </summary>
            public string[] Monomers = new string[0];

            public Toolbar()
            {
                Control.Activated += () => Filters.Add("activated");
                Control.FilterChanged += (type, db, text, topology, stereo, rna) =>
                {
                    // Logs each filter as its six arguments joined by spaces. An empty search text
                    // leaves two adjacent spaces, as in "RNA Standard  AlphaTopology".
                    Filters.Add(string.Join(" ", type, db, text, topology, stereo, rna));
                    // Answers with the same polymer type and the current Monomers.
                    Control.SetFilteredData(type, Monomers);
                };
                Window.Controls.Add(Control);
                // The window is shown and pumped once so that start-up events fire, then the log
                // is cleared so each test sees only its own filters.
                Window.Show();
                Application.DoEvents();
                Filters.Clear();
            }

            public T Get<T>(string name) => Field<T>(Control, name);

            /// <summary>
            /// Reads the current monomer buttons from the flow panel, casting every child there to
            /// Button.
            /// </summary>
            public Button[] Buttons => Get<FlowLayoutPanel>("flowLayoutPanel").Controls.Cast<Button>().ToArray();

            /// <summary>
            /// Disposing the form also disposes the toolbar control it contains.
            /// </summary>
            public void Dispose() => Window.Dispose();
        }

        [Fact]
        public void ToolbarSwitchesPolymerTypeAndFilters()
        {
            using (var toolbar = new Toolbar())
            {
                // Chemistry is chosen first so that choosing RNA is a real change. The last filter
                // carries RNA with an empty text and the default topology, stereo and RNA filter
                // values.
                toolbar.Get<ToolbarRadioButton>("rdoCHEM").Checked = true;
                toolbar.Get<ToolbarRadioButton>("rdoRNA").Checked = true;
                Assert.Equal("RNA Standard  AlphaTopology LStereo RNAFilterBase", toolbar.Filters.Last());
                // RNA shows the arp option panel and hides the alpha/beta panel.
                Assert.True(toolbar.Get<Panel>("arpRadioGroupPanel").Visible);
                Assert.False(toolbar.Get<Panel>("alphaBetaRadioGroupPanel").Visible);

                toolbar.Get<ToolbarRadioButton>("rdoAA").Checked = true;
                toolbar.Get<ToolbarCheckBox>("chkAlpha").Checked = false;
                toolbar.Get<ToolbarCheckBox>("chkD").Checked = true;
                // Peptide with alpha unchecked and D checked gives topology Unspecified, and both
                // D and L in the stereo value.
                Assert.Equal("Peptide Standard  Unspecified DStereo, LStereo RNAFilterBase", toolbar.Filters.Last());
                Assert.True(toolbar.Get<Panel>("alphaBetaRadioGroupPanel").Visible);
            }
        }

        [Fact]
        public void ToolbarSearchesAfterItsPause()
        {
            using (var toolbar = new Toolbar())
            {
                toolbar.Get<ToolbarRadioButton>("rdoCHEM").Checked = true;
                // Clears the filter raised by the type change so only the search is observed.
                toolbar.Filters.Clear();
                toolbar.Get<TextBox>("txtFilter").Text = "B";
                toolbar.Get<TextBox>("txtFilter").Text = "Bo";
                Application.DoEvents();
                // Right after the two edits no filter has been sent yet; the search waits for a
                // pause.
                Assert.Empty(toolbar.Filters);
                // Polls at most 100 times at 20 ms, about two seconds, stopping as soon as a
                // filter arrives.
                for (int i = 0; i < 100 && toolbar.Filters.Count == 0; i++)
                {
                    Thread.Sleep(20);
                    Application.DoEvents();
                }
                // Only one filter arrives, carrying the final text "Bo"; the intermediate "B" sent
                // nothing.
                Assert.Equal(new[] { "Chemistry Standard Bo AlphaTopology LStereo RNAFilterBase" }, toolbar.Filters);
            }
        }

        [Fact]
        public void ToolbarBuildsOneButtonPerSymbol()
        {
            using (var toolbar = new Toolbar())
            {
                toolbar.Monomers = new[] { "A", "Alanine", "Dap4x", "Long name" };
                toolbar.Get<ToolbarRadioButton>("rdoCHEM").Checked = true;
                // The button text for "Dap4x" is "Dap4", while Tag keeps the full symbol and the
                // tooltip adds its name in parentheses.
                Assert.Equal(new[] { "A", "Dap4" }, toolbar.Buttons.Select(b => b.Text));
                Assert.Equal("Dap4x", toolbar.Buttons[1].Tag);
                Assert.Equal("Dap4x (Long name)", toolbar.Get<ToolTip>("toolTip").GetToolTip(toolbar.Buttons[1]));
                Assert.All(toolbar.Buttons, b => Assert.IsType<ToolbarButton>(b));

                toolbar.Monomers = new string[0];
                // An empty answer leaves no buttons and a message that nothing matched.
                toolbar.Get<ToolbarRadioButton>("rdoBLOB").Checked = true;
                Assert.Empty(toolbar.Buttons);
                Assert.Equal("No monomers meet the current filter conditions", toolbar.Get<Label>("lblLoading").Text);

                // After Deactivate, incoming data builds no buttons and the label asks for a
                // polymer type instead.
                toolbar.Control.Deactivate();
                toolbar.Control.SetFilteredData(CLRPolymerType.Peptide, new[] { "A", "Alanine" });
                Assert.Empty(toolbar.Buttons);
                Assert.Equal("Please select a polymer type...", toolbar.Get<Label>("lblLoading").Text);
            }
        }

        [Fact]
        public void ToolbarReportsTheChosenSymbolWithTheRnaPartDefaults()
        {
            using (var toolbar = new Toolbar())
            {
                var chosen = new List<string>();
                toolbar.Control.MonomerSymbolSelected += (type, symbol, rnaBase, ribose, phosphate) =>
                    chosen.Add(string.Join("|", type, symbol, rnaBase, ribose, phosphate));
                toolbar.Monomers = new[] { "dR", "Deoxyribose" };
                toolbar.Get<ToolbarRadioButton>("rdoRNA").Checked = true;
                toolbar.Get<ToolbarRadioButton>("rdoRNAr").Checked = true;
                toolbar.Buttons[0].PerformClick();
                toolbar.Get<ToolbarRadioButton>("rdoCHEM").Checked = true;
                toolbar.Buttons[0].PerformClick();
                // For RNA with the ribose part chosen, the symbol fills the ribose slot, and base
                // and phosphate default to A and p. For chemistry all three parts are empty.
                Assert.Equal(new[] { "RNA|dR|A|dR|p", "Chemistry|dR|||" }, chosen);
            }
        }

        [Fact]
        public void ToolbarTogglesInsertReplace()
        {
            using (var toolbar = new Toolbar())
            {
                var modes = new List<CLRInsertReplaceMode>();
                toolbar.Control.InsertReplaceModeChanged += mode => modes.Add(mode);
                var button = toolbar.Get<ToolbarCheckBox>("chkInsertResidue");
                Raise(button, "OnClick", EventArgs.Empty);
                Raise(button, "OnClick", EventArgs.Empty);
                // Each click flips the mode and raises the event; the first click switches to
                // ReplaceMode.
                Assert.Equal(new[] { CLRInsertReplaceMode.ReplaceMode, CLRInsertReplaceMode.InsertMode }, modes.ToArray());
                // Setting the mode from code checks the box but raises no event, so the count
                // stays at 2.
                toolbar.Control.SetInsertReplaceMode(CLRInsertReplaceMode.ReplaceMode);
                Assert.True(button.Checked);
                Assert.Equal(2, modes.Count);
            }
        }

        [Fact]
        public void ToolbarOpensTheMonomerEditorAndReloads()
        {
            using (var toolbar = new Toolbar())
            {
                var opened = new List<string>();
                toolbar.Control.OpenMonomerEditorButtonClicked += (type, db) => opened.Add(type + " " + db);
                toolbar.Control.SetOpenMonomerEditorButtonEnabledState(true);
                toolbar.Get<ToolbarRadioButton>("rdoAA").Checked = true;
                toolbar.Filters.Clear();
                toolbar.Get<ToolbarButton>("btnOpenMonomerEditor").PerformClick();
                // The click reports the current polymer type and database.
                Assert.Equal(new[] { "Peptide Standard" }, opened);
                // The click also sends exactly one new filter, which reloads the list.
                Assert.Single(toolbar.Filters);
            }
        }

        /// <summary>
        /// A plain item with one string property, used as the sort subject.
        /// </summary>
        public class Item
        {
            public string Name { get; set; }
        }

        [Fact]
        public void SortableBindingListSortsThroughObjectsComparing()
        {
            var items = new List<Item> { new Item { Name = "b" }, new Item { Name = "c" }, new Item { Name = "a" } };
            var list = new SortableBindingList<Item>(items);
            // Compares by ordinal name only when the property is Name; for any other property
            // every pair compares equal.
            list.ObjectsComparing += (x, y, property) => string.CompareOrdinal(x.Name, y.Name) * (property == "Name" ? 1 : 0);
            var resets = 0;
            // Counts Reset notifications; each ApplySort raises one, so two sorts give 2.
            list.ListChanged += (s, e) => resets += e.ListChangedType == ListChangedType.Reset ? 1 : 0;
            // IBindingList.ApplySort takes a property descriptor rather than a name.
            var name = TypeDescriptor.GetProperties(typeof(Item))["Name"];

            ((IBindingList)list).ApplySort(name, ListSortDirection.Ascending);
            Assert.Equal("abc", string.Concat(list.Select(i => i.Name)));
            ((IBindingList)list).ApplySort(name, ListSortDirection.Descending);
            Assert.Equal("cba", string.Concat(list.Select(i => i.Name)));
            Assert.Equal(2, resets);
            Assert.True(((IBindingList)list).IsSorted);

            // Only a List backing store is sorted.
            var overArray = new SortableBindingList<Item>(items.ToArray());
            ((IBindingList)overArray).ApplySort(name, ListSortDirection.Ascending);
            // Sorting a list built over an array leaves IsSorted false.
            Assert.False(((IBindingList)overArray).IsSorted);
        }

        /// <summary>
        /// Reads the value stored under the executable's name in the current user's feature-control
        /// key. The result is null when the key or the value is absent.
        /// </summary>
        static object Feature(string feature, string fileName)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\" + feature))
                return key?.GetValue(fileName);
        }

        [Fact]
        public void BrowserFeatureHelperWritesTheFeaturesForTheIEVersion()
        {
            // Creates or opens the key that holds the IE version values.
            using (var ie = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
            {
                // Removes both version values so version detection fails.
                ie.DeleteValue("svcVersion", false);
                ie.DeleteValue("Version", false);
                Assert.Equal("Cannot detect the version of IE",
                    Assert.Throws<Exception>(() => BrowserFeatureHelper.SetBrowserFeatureControlForModule("none.exe")).Message);
                // A failed detection writes no features.
                Assert.Null(Feature("FEATURE_GPU_RENDERING", "none.exe"));

                // With only Version set, the four features for nine.exe read 9000, 1, 0 and 0.
                ie.SetValue("Version", "9.11.9600.17416");
                BrowserFeatureHelper.SetBrowserFeatureControlForModule("nine.exe");
                Assert.Equal(new object[] { 9000, 1, 0, 0 },
                    new[] { "FEATURE_BROWSER_EMULATION", "FEATURE_GPU_RENDERING", "FEATURE_BLOCK_SETCAPTURE_XDOMAIN", "FEATURE_CROSS_DOMAIN_REDIRECT_MITIGATION" }
                        .Select(f => Feature(f, "nine.exe")));

                // svcVersion is set while Version is still present, and the result for eleven.exe
                // follows svcVersion.
                ie.SetValue("svcVersion", "11.0.9600.17416");
                BrowserFeatureHelper.SetBrowserFeatureControlForModule("eleven.exe");
                Assert.Equal(11001, Feature("FEATURE_BROWSER_EMULATION", "eleven.exe"));
            }
        }

        [Fact]
        public void ClearAndDisposeDisposesEveryChild()
        {
            var panel = new Panel();
            var children = new Control[] { new Button(), new Label(), new TextBox() };
            panel.Controls.AddRange(children);
            // Empties the collection and disposes each removed child, which the next two
            // assertions check.
            panel.Controls.ClearAndDispose();
            Assert.Empty(panel.Controls);
            Assert.All(children, c => Assert.True(c.IsDisposed));
        }
    }
}
