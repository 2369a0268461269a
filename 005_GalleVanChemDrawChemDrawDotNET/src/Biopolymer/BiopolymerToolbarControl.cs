/*
 * A Windows Forms toolbar, exposed to COM, for browsing biopolymer monomers: the user picks a
 * polymer type, a database set, a text filter and extra peptide or RNA filters, and each change
 * raises FilterChanged with the full current selection. Before raising it, the control empties the
 * symbol panel and shows "Loading...". The host replies through SetFilteredData, which builds one
 * button per symbol/name pair, and a click on such a button raises MonomerSymbolSelected. The
 * private activated flag gates this loop: Activate sets it when a polymer type is first chosen,
 * and SetFilteredData calls Deactivate instead of showing data while it is false. Typing in the
 * filter box is debounced through a timer, so a request goes out only once the user pauses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalleVan.ChemDraw.ChemDrawDotNET.Common;

namespace GalleVan.ChemDraw.ChemDrawDotNET.Biopolymer
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("ChemDraw.BiopolymerToolbarControl17")]
    [Guid("8441F463-CC8A-4662-AADF-67683327911E")]
    [ComSourceInterfaces(typeof(IBiopolymerToolbarEvents))]
    public class BiopolymerToolbarControl : UserControl, IBiopolymerToolbarControl
    {
        // Constants
        private const int EM_SETCUEBANNER = 0x1501;

        // Fields
        private bool activated;
        /// <summary>
        /// Holds the enabled state last requested by the host, so Activate can reapply it after
        /// Deactivate has force-disabled the button.
        /// </summary>
        private bool openMonomerEditorButtonEnabledState;
        /// <summary>
        /// Created lazily on the first keystroke and dropped when the polymer type changes; a fresh
        /// one is built on the next keystroke.
        /// </summary>
        private Timer spotlightSearchTimer;

        // Events
        public event FilterChangedEventHandler FilterChanged;
        public event MonomerSymbolSelectedEventHandler MonomerSymbolSelected;
        public event OpenMonomerEditorClickedEventHandler OpenMonomerEditorButtonClicked;
        public event InsertReplaceModeChangedEventHandler InsertReplaceModeChanged;
        public event ActivatedEventHandler Activated;

        // Constructors
        public BiopolymerToolbarControl()
        {
            // Must run before InitializeComponent creates the child controls, or they are built
            // without visual styles.
            Application.EnableVisualStyles();
            InitializeComponent();
            activated = false;
        }

        // Event handlers
        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseFilterChangedEvent();
        }

        private void BiopolymerToolbarControl_Load(object sender, EventArgs e)
        {
            // Binding to the enum values makes SelectedValue a CLRDatabaseType, whose name
            // GetSelectedDatabaseType parses back; setting the index can raise
            // SelectedIndexChanged and therefore a filter request.
            cboDatabaseType.DataSource = Enum.GetValues(typeof(CLRDatabaseType));
            if (cboDatabaseType.Items.Count > 0)
                cboDatabaseType.SelectedIndex = 0;
            // The cue text is drawn only while the box is empty; it needs the native handle, which
            // exists once Load runs.
            SetCueText(txtFilter, "Search");
        }

        /// <summary>
        /// Debounce: every keystroke restarts a 300 ms countdown, so typing "ala" at 100 ms per key
        /// produces one FilterChanged, 300 ms after the last key.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            if (spotlightSearchTimer == null)
            {
                spotlightSearchTimer = new Timer();
                spotlightSearchTimer.Interval = 300; // 300ms = 0.3 seconds
                spotlightSearchTimer.Tick += searchMonomers;
            }
            
            // Stop followed by Start resets the countdown instead of letting an earlier tick fire.
            spotlightSearchTimer.Stop();
            spotlightSearchTimer.Start();
        }

        private void searchMonomers(object sender, EventArgs e)
        {
            Timer spotlightSearchTimerLocal = sender as Timer;
            if (spotlightSearchTimerLocal == null)
                return;
            
            // Stopping makes the timer fire once per pause rather than every 300 ms.
            spotlightSearchTimerLocal.Stop();
            spotlightSearchTimerLocal = null;
            RaiseFilterChangedEvent();
        }

        /// <summary>
        /// Runs for both radio buttons whose state flips, the one being unchecked and the one being
        /// checked; only the checked one passes the test below.
        /// </summary>
        private void polymerTypeChanged(object sender, EventArgs e)
        {
            // Cancels a pending text search, so it cannot fire after the filter has been reset for
            // the new type.
            if (spotlightSearchTimer != null)
            {
                spotlightSearchTimer.Stop();
                spotlightSearchTimer = null;
            }

            if ((sender as RadioButton).Checked)
            {
                // Peptide shows the alpha/beta and L/D groups, RNA shows the base/ribose/phosphate
                // group, and CHEM or BLOB hides all three.
                alphaBetaRadioGroupPanel.Visible = rdoAA.Checked;
                LDRadioGroupPanel.Visible = rdoAA.Checked;
                arpRadioGroupPanel.Visible = rdoRNA.Checked;
                Activate();
                txtFilter.Text = String.Empty;
                RaiseFilterChangedEvent();
            }
        }

        private void polymerAlphaBetaChanged(object sender, EventArgs e)
        {
            RaiseFilterChangedEvent();
        }

        private void polymerLDChanged(object sender, EventArgs e)
        {
            RaiseFilterChangedEvent();
        }

        private void rnaARPChanged(object sender, EventArgs e)
        {
            RaiseFilterChangedEvent();
        }

        private void btnOpenMonomerEditor_Click(object sender, EventArgs e)
        {
            if (OpenMonomerEditorButtonClicked != null)
            {
                // The filter request is raised only after the handler returns, so the list is
                // rebuilt from what the host reports once the editor call is done.
                OpenMonomerEditorButtonClicked(GetSelectedPolymerType(), GetSelectedDatabaseType());
                RaiseFilterChangedEvent();
            }
        }

        private void chkInsertResidue_Click(object sender, EventArgs e)
        {
            // AutoCheck is false on this box, so the click toggles it by hand; checked means
            // Replace mode and unchecked means Insert mode.
            chkInsertResidue.Checked = !chkInsertResidue.Checked;

            if (InsertReplaceModeChanged != null)
            {
                if (chkInsertResidue.Checked)
                    InsertReplaceModeChanged(CLRInsertReplaceMode.ReplaceMode);
                else
                    InsertReplaceModeChanged(CLRInsertReplaceMode.InsertMode);
            }
        }

        private void MonomerSymbolClicked(object sender, EventArgs e)
        {
            if (MonomerSymbolSelected == null) 
                return;
            
            // Tag holds the full symbol, while Text may be cut to four characters by
            // CreateSymbolButtons.
            string monomerInternalSymbol = (sender as Button).Tag as string;
            string monomerName = (sender as Button).Text;

            CLRPolymerType polymerTypeLocal = GetSelectedPolymerType();

            // set the default monomer used for link replacement or split fragment (for display in toolbar control only)
            if (ModifierKeys == Keys.Shift)
            {
                // Shift-click in RNA mode only stores the clicked monomer as the new default for
                // the checked part, in that radio button's Tag and Text. No selection event is
                // raised.
                if (polymerTypeLocal == CLRPolymerType.RNA)
                {
                    // Base is selected
                    if (rdoRNAA.Checked)
                    {
                        rdoRNAA.Tag = monomerInternalSymbol;
                        rdoRNAA.Text = monomerName;
                        return;
                    }
                    // Phosphate is selected
                    else if (rdoRNAp.Checked)
                    {
                        rdoRNAp.Tag = monomerInternalSymbol;
                        rdoRNAp.Text = monomerName;
                        return;
                    }
                    // Ribose is selected
                    else if (rdoRNAr.Checked)
                    {
                        rdoRNAr.Tag = monomerInternalSymbol;
                        rdoRNAr.Text = monomerName;
                        return;
                    }
                }
                // Shift-click with any other polymer type is ignored.
                return;
            }

            // determine what was selected - base, phosphate, or ribose - and pass the selected
            // button's name and the current names of all three RNA buttons

            if (polymerTypeLocal == CLRPolymerType.RNA)
            {
                // Each RNA part uses the default stored in its radio button's Tag, except the
                // checked part, which takes the clicked symbol. Example: defaults A, r, p with
                // ribose checked and "X" clicked send base "A", ribose "X", phosphate "p".
                string ribose = rdoRNAr.Tag as string;
                if (rdoRNAr.Checked)                
                    ribose = monomerInternalSymbol;
                
                string phosphate = rdoRNAp.Tag as string;
                if (rdoRNAp.Checked)                
                    phosphate = monomerInternalSymbol;

                string baseMonomer = rdoRNAA.Tag as string;
                if (rdoRNAA.Checked)                
                    baseMonomer = monomerInternalSymbol;
                
                MonomerSymbolSelected(polymerTypeLocal, monomerInternalSymbol, baseMonomer, ribose, phosphate);
                return;
            }

            // Non-RNA types pass empty strings for the three RNA parts.
            MonomerSymbolSelected(polymerTypeLocal, monomerInternalSymbol, String.Empty, String.Empty, String.Empty);
        }

        // Methods
        public void SetFilteredData(CLRPolymerType polymerType, string[] data)
        {
            // Data that arrives while inactive is discarded, and the control is reset to its
            // unselected state.
            if (!activated)
            {
                Deactivate();
                return;
            }

            // The panel was already emptied when the request was raised, so only the message needs
            // showing.
            if (data.Length == 0)
            {
                lblLoading.Text = "No monomers meet the current filter conditions";
                lblLoading.Visible = true;
                return;
            }

            // data alternates symbol and name, e.g. {"A", "Alanine", "C", "Cysteine"} yields two
            // buttons.
            CreateSymbolButtons(polymerType, data);
        }

        public void SetOpenMonomerEditorButtonEnabledState(bool state)
        {
            // Stored as well as applied, because Activate reads it after Deactivate.
            openMonomerEditorButtonEnabledState = state;
            btnOpenMonomerEditor.Enabled = state;
        }
        public void SetInsertReplaceButtonEnabledState(bool state)
        {
            chkInsertResidue.Enabled = state;
        }

        /// <summary>
        /// Only Checked is set, and the mode event is wired to Click, so InsertReplaceModeChanged
        /// is not raised here.
        /// </summary>
        public void SetInsertReplaceMode(CLRInsertReplaceMode mode)
        {
            if (mode == CLRInsertReplaceMode.ReplaceMode)
                chkInsertResidue.Checked = true;
            else
                chkInsertResidue.Checked = false;
        }

        /// <summary>
        /// Each uncheck raises CheckedChanged, but polymerTypeChanged acts only on a checked
        /// sender, so no filter request follows. The stored RNA part defaults are kept.
        /// </summary>
        public void Deactivate()
        {
            rdoAA.Checked = false;
            rdoRNA.Checked = false;
            rdoCHEM.Checked = false;
            rdoBLOB.Checked = false;

            txtFilter.Enabled = false;
            cboDatabaseType.Enabled = false;

            chkInsertResidue.Checked = false;
            chkInsertResidue.Enabled = false;

            LDRadioGroupPanel.Visible = false;
            alphaBetaRadioGroupPanel.Visible = false;
            arpRadioGroupPanel.Visible = false;

            btnOpenMonomerEditor.Enabled = false;

            RemoveSymbolButtons();
            activated = false;

            lblLoading.Text = "Please select a polymer type...";
            lblLoading.Visible = true;
        }

        /// <summary>
        /// With no polymer type checked, this first request carries CLRPolymerType.Unspecified.
        /// </summary>
        public void InitControl()
        {
            RaiseFilterChangedEvent();
        }

        public void UpdateEnabledStateForAllControls(bool enabled)
        {
            // Covers only the symbol buttons in the panel, not the type or filter buttons.
            foreach (Control control in flowLayoutPanel.Controls)
            {
                control.Enabled = enabled;
            }
            // Sets the editor button directly without updating
            // openMonomerEditorButtonEnabledState.
            btnOpenMonomerEditor.Enabled = enabled;
            cboDatabaseType.Enabled = enabled;
            txtFilter.Enabled = enabled;
        }

        // DLL Imports
        [DllImport("user32.dll", SetLastError = false, CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x21) // WM_MOUSEACTIVATE
            {
                // do not activate the window, but allow mouse messages to be received
                m.Result = (IntPtr)3; // MA_NOACTIVATE
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        // Statics
        private static void SetCueText(Control control, string text)
        {
            // wParam 0 makes the cue text disappear while the box has focus, even when it is
            // empty.
            SendMessage(control.Handle, EM_SETCUEBANNER, 0, text);
        }

        // Privates
        private void CreateSymbolButtons(CLRPolymerType polymerType, string[] data)
        {
            // Layout stays suspended while the buttons are added, so the panel lays out once at
            // ResumeLayout.
            flowLayoutPanel.SuspendLayout();
            // The gap between the CHEM and BLOB buttons: 162 - 108 - 48 = 6, so the panel margin
            // becomes 3 on every side.
            int radioButtonMargin = rdoBLOB.Location.X - rdoCHEM.Location.X - rdoCHEM.Size.Width;
            flowLayoutPanel.Margin = new Padding(radioButtonMargin/2);
            Size buttonSize = rdoCHEM.Size;

            // Each pass consumes two entries, the i++ in the body plus the loop's own increment.
            // data must hold an even count, or the last pass indexes past the end and throws.
            for (int i = 0; i < data.GetLength(0); i++)
            {
                string symbol = data[i++];
                string name = data[i];

                string buttonText = symbol;
                // Long symbols are cut for display, e.g. "Abcdef" becomes "Abcd"; the full symbol
                // stays in Tag and in the tooltip.
                if (buttonText.Length > 4)
                {
                    buttonText = buttonText.Substring(0, 4);
                }
                Button button = new Controls.ToolbarButton();
                button.Text = buttonText;
                button.Tag = symbol;
                button.Size = buttonSize;
                button.Click += MonomerSymbolClicked;

                toolTip.SetToolTip(button, String.Format("{0} ({1})", symbol, name));

                flowLayoutPanel.Controls.Add(button);
            }

            lblLoading.Visible = false;
            flowLayoutPanel.ResumeLayout();
        }

        private CLRDatabaseType GetSelectedDatabaseType()
        {
            CLRDatabaseType setType;
            // Falls back to Standard when nothing is selected or the value's text does not parse
            // as a CLRDatabaseType.
            if (cboDatabaseType.SelectedIndex != -1 && Enum.TryParse(cboDatabaseType.SelectedValue.ToString(), out setType))
                return setType;
            else
                return CLRDatabaseType.Standard;
        }

        /// <summary>
        /// Checked in the order AA, RNA, CHEM, BLOB; Unspecified means none is checked, as after
        /// Deactivate.
        /// </summary>
        private CLRPolymerType GetSelectedPolymerType()
        {
            if (rdoAA.Checked)
            {
                return CLRPolymerType.Peptide;
            }
            if (rdoRNA.Checked)
            {
                return CLRPolymerType.RNA;
            }
            if (rdoCHEM.Checked)
            {
                return CLRPolymerType.Chemistry;
            }
            if (rdoBLOB.Checked)
            {
                return CLRPolymerType.Blob;
            }
            return CLRPolymerType.Unspecified;
        }

        private CLRPeptideTopologyFilterType GetSelectedPeptideTopology()
        {
            // Starts as Unspecified; each checked box clears the Unspecified bits and ORs in its
            // own flag, so both checked gives Alpha|Beta and none checked stays Unspecified.
            CLRPeptideTopologyFilterType filterType = CLRPeptideTopologyFilterType.Unspecified;

            if (chkAlpha.Checked)
            {
                filterType &= ~CLRPeptideTopologyFilterType.Unspecified;
                filterType |= CLRPeptideTopologyFilterType.AlphaTopology;
            }

            if (chkBeta.Checked)
            {
                filterType &= ~CLRPeptideTopologyFilterType.Unspecified;
                filterType |= CLRPeptideTopologyFilterType.BetaTopology;
            }
            return filterType;
        }

        private CLRPeptideStereoFilterType GetSelectedPeptideStereo()
        {
            // Same scheme as the topology filter; L starts checked in the designer.
            CLRPeptideStereoFilterType filterType = CLRPeptideStereoFilterType.Unspecified;

            if (chkD.Checked)
            {
                filterType &= ~CLRPeptideStereoFilterType.Unspecified;
                filterType |= CLRPeptideStereoFilterType.DStereo;
            }

            if (chkL.Checked)
            {
                filterType &= ~CLRPeptideStereoFilterType.Unspecified;
                filterType |= CLRPeptideStereoFilterType.LStereo;
            }
            return filterType;
        }

        private CLRRNAFilterType GetSelectedRNAType()
        {
            if (rdoRNAA.Checked)
            {
                return CLRRNAFilterType.RNAFilterBase;
            }
            if (rdoRNAp.Checked)
            {
                return CLRRNAFilterType.RNAFilterPhosphate;
            }

            // Ribose is the fallback, so it is also returned if neither base nor phosphate is
            // checked.
            return CLRRNAFilterType.RNAFilterRibose;
        }

        private void RaiseFilterChangedEvent()
        {
            // All three filters are read and sent whatever the polymer type; a handler uses only
            // those that apply.
            CLRPeptideTopologyFilterType peptideTopologyFilterType = GetSelectedPeptideTopology();
            CLRPeptideStereoFilterType peptideStereoFilterType = GetSelectedPeptideStereo();
            CLRRNAFilterType rnaFilterType = GetSelectedRNAType();

            lblLoading.Text = "Loading...";
            lblLoading.Visible = true;

            // With no handler attached, the old buttons stay and the label keeps showing
            // "Loading...".
            if (FilterChanged != null)
            {
                RemoveSymbolButtons();
                // Pumps pending messages so the label and the emptied panel repaint before the
                // handler runs.
                Application.DoEvents();
                FilterChanged(GetSelectedPolymerType(), GetSelectedDatabaseType(), txtFilter.Text, peptideTopologyFilterType, peptideStereoFilterType, rnaFilterType);
            }
        }

        private void Activate()
        {
            // Does nothing while no handler is attached to Activated, so in that case the flag
            // stays false and SetFilteredData keeps deactivating.
            if (Activated == null || activated)
            {
                return;
            }

            activated = true;

            chkInsertResidue.Enabled = true;
            // Reapplies the host's last requested state rather than enabling the button outright.
            btnOpenMonomerEditor.Enabled = openMonomerEditorButtonEnabledState;
            txtFilter.Enabled = true;
            cboDatabaseType.Enabled = true;

        
            Activated();
        }

        private void RemoveSymbolButtons()
        {
            flowLayoutPanel.SuspendLayout();
            flowLayoutPanel.Controls.ClearAndDispose();
            flowLayoutPanel.ResumeLayout();
        }

        // Fields
        private IContainer components = null;
        private TextBox txtFilter;
        private FlowLayoutPanel flowLayoutPanel;
        private Panel polymerTypeRadioGroupPanel;
        private Panel alphaBetaRadioGroupPanel;
        private Panel LDRadioGroupPanel;
        private Panel arpRadioGroupPanel;
        private ToolTip toolTip;
        private Label lblLoading;
        private Panel panel;
        private ComboBox cboDatabaseType;
        private Controls.ToolbarRadioButton rdoAA;
        private Controls.ToolbarRadioButton rdoRNA;
        private Controls.ToolbarRadioButton rdoCHEM;
        private Controls.ToolbarRadioButton rdoBLOB;
        private Controls.ToolbarRadioButton rdoRNAp;
        private Controls.ToolbarRadioButton rdoRNAr;
        private Controls.ToolbarRadioButton rdoRNAA;
        private Controls.ToolbarCheckBox chkInsertResidue;
        private Controls.ToolbarButton btnOpenMonomerEditor;
        private Controls.ToolbarCheckBox chkAlpha;
        private Controls.ToolbarCheckBox chkBeta;
        private Controls.ToolbarCheckBox chkD;
        private Controls.ToolbarCheckBox chkL;

        // Delegates
        public delegate void ActivatedEventHandler();

        /// <summary>
        /// symbol carries the filter box text, and the last three arguments come from the filter
        /// getters above.
        /// </summary>
        public delegate void FilterChangedEventHandler(CLRPolymerType polymerType, CLRDatabaseType setType, string symbol, CLRPeptideTopologyFilterType peptideTopologyType, CLRPeptideStereoFilterType peptideStereoType, CLRRNAFilterType rnaType);

        public delegate void InsertReplaceModeChangedEventHandler(CLRInsertReplaceMode editMode);

        /// <summary>
        /// rnaBase, rnaRibose and rnaPhosphate are filled only for RNA; other types receive empty
        /// strings.
        /// </summary>
        public delegate void MonomerSymbolSelectedEventHandler(CLRPolymerType polymerType, string clickedSymbol, string rnaBase, string rnaRibose, string rnaPhosphate);

        public delegate void OpenMonomerEditorClickedEventHandler(CLRPolymerType polymerType, CLRDatabaseType setType);

        // Methods
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it here releases the tooltip too.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Alpha, L and the base radio button start checked, which sets the filter
        /// defaults, and the insert/replace box starts disabled with AutoCheck off. The combo box's
        /// preset items are replaced at Load when DataSource is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cboDatabaseType = new System.Windows.Forms.ComboBox();
            this.rdoAA = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.rdoRNA = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.rdoCHEM = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.rdoBLOB = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.polymerTypeRadioGroupPanel = new System.Windows.Forms.Panel();
            this.alphaBetaRadioGroupPanel = new System.Windows.Forms.Panel();
            this.chkBeta = new ChemDrawDotNET.Controls.ToolbarCheckBox();
            this.chkAlpha = new ChemDrawDotNET.Controls.ToolbarCheckBox();
            this.LDRadioGroupPanel = new System.Windows.Forms.Panel();
            this.chkD = new ChemDrawDotNET.Controls.ToolbarCheckBox();
            this.chkL = new ChemDrawDotNET.Controls.ToolbarCheckBox();
            this.arpRadioGroupPanel = new System.Windows.Forms.Panel();
            this.rdoRNAp = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.rdoRNAr = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.rdoRNAA = new ChemDrawDotNET.Controls.ToolbarRadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkInsertResidue = new ChemDrawDotNET.Controls.ToolbarCheckBox();
            this.btnOpenMonomerEditor = new ChemDrawDotNET.Controls.ToolbarButton();
            this.lblLoading = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.polymerTypeRadioGroupPanel.SuspendLayout();
            this.alphaBetaRadioGroupPanel.SuspendLayout();
            this.LDRadioGroupPanel.SuspendLayout();
            this.arpRadioGroupPanel.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboDatabaseType
            // 
            this.cboDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabaseType.FormattingEnabled = true;
            this.cboDatabaseType.Items.AddRange(new object[] {
            "Standard",
            "Custom",
            "Imported"});
            this.cboDatabaseType.Location = new System.Drawing.Point(14, 73);
            this.cboDatabaseType.Name = "cboDatabaseType";
            this.cboDatabaseType.Size = new System.Drawing.Size(210, 21);
            this.cboDatabaseType.TabIndex = 1;
            this.cboDatabaseType.SelectedIndexChanged += new System.EventHandler(this.cboDatabaseType_SelectedIndexChanged);
            // 
            // rdoAA
            // 
            this.rdoAA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoAA.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoAA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoAA.Location = new System.Drawing.Point(0, 3);
            this.rdoAA.Name = "rdoAA";
            this.rdoAA.Size = new System.Drawing.Size(48, 48);
            this.rdoAA.TabIndex = 0;
            this.rdoAA.TabStop = true;
            this.rdoAA.Text = "AA";
            this.rdoAA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoAA, "Show Peptide");
            this.rdoAA.UseVisualStyleBackColor = true;
            this.rdoAA.CheckedChanged += new System.EventHandler(this.polymerTypeChanged);
            // 
            // rdoRNA
            // 
            this.rdoRNA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdoRNA.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoRNA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoRNA.Location = new System.Drawing.Point(54, 3);
            this.rdoRNA.Name = "rdoRNA";
            this.rdoRNA.Size = new System.Drawing.Size(48, 48);
            this.rdoRNA.TabIndex = 1;
            this.rdoRNA.Text = "RNA";
            this.rdoRNA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoRNA, "Show RNA");
            this.rdoRNA.UseVisualStyleBackColor = true;
            this.rdoRNA.CheckedChanged += new System.EventHandler(this.polymerTypeChanged);
            // 
            // rdoCHEM
            // 
            this.rdoCHEM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdoCHEM.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoCHEM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoCHEM.Location = new System.Drawing.Point(108, 3);
            this.rdoCHEM.Name = "rdoCHEM";
            this.rdoCHEM.Size = new System.Drawing.Size(48, 48);
            this.rdoCHEM.TabIndex = 2;
            this.rdoCHEM.Text = "CHEM";
            this.rdoCHEM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoCHEM, "Show Chemistry");
            this.rdoCHEM.UseVisualStyleBackColor = true;
            this.rdoCHEM.CheckedChanged += new System.EventHandler(this.polymerTypeChanged);
            // 
            // rdoBLOB
            // 
            this.rdoBLOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoBLOB.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoBLOB.Location = new System.Drawing.Point(162, 3);
            this.rdoBLOB.Name = "rdoBLOB";
            this.rdoBLOB.Size = new System.Drawing.Size(48, 48);
            this.rdoBLOB.TabIndex = 3;
            this.rdoBLOB.Text = "BLOB";
            this.rdoBLOB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoBLOB, "Show BLOB");
            this.rdoBLOB.UseVisualStyleBackColor = true;
            this.rdoBLOB.CheckedChanged += new System.EventHandler(this.polymerTypeChanged);
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(14, 100);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(210, 20);
            this.txtFilter.TabIndex = 2;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel.Location = new System.Drawing.Point(10, 131);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(507, 270);
            this.flowLayoutPanel.TabIndex = 8;
            // 
            // polymerTypeRadioGroupPanel
            // 
            this.polymerTypeRadioGroupPanel.Controls.Add(this.rdoRNA);
            this.polymerTypeRadioGroupPanel.Controls.Add(this.rdoAA);
            this.polymerTypeRadioGroupPanel.Controls.Add(this.rdoCHEM);
            this.polymerTypeRadioGroupPanel.Controls.Add(this.rdoBLOB);
            this.polymerTypeRadioGroupPanel.Location = new System.Drawing.Point(14, 10);
            this.polymerTypeRadioGroupPanel.Name = "polymerTypeRadioGroupPanel";
            this.polymerTypeRadioGroupPanel.Size = new System.Drawing.Size(210, 57);
            this.polymerTypeRadioGroupPanel.TabIndex = 0;
            // 
            // alphaBetaRadioGroupPanel
            // 
            this.alphaBetaRadioGroupPanel.Controls.Add(this.chkBeta);
            this.alphaBetaRadioGroupPanel.Controls.Add(this.chkAlpha);
            this.alphaBetaRadioGroupPanel.Location = new System.Drawing.Point(269, 73);
            this.alphaBetaRadioGroupPanel.Name = "alphaBetaRadioGroupPanel";
            this.alphaBetaRadioGroupPanel.Size = new System.Drawing.Size(112, 48);
            this.alphaBetaRadioGroupPanel.TabIndex = 4;
            this.alphaBetaRadioGroupPanel.Visible = false;
            // 
            // chkBeta
            // 
            this.chkBeta.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkBeta.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBeta.Location = new System.Drawing.Point(54, 0);
            this.chkBeta.Name = "chkBeta";
            this.chkBeta.Size = new System.Drawing.Size(48, 48);
            this.chkBeta.TabIndex = 1;
            this.chkBeta.Text = "Beta";
            this.chkBeta.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chkBeta, "Select Beta Amino Acids");
            this.chkBeta.UseVisualStyleBackColor = true;
            this.chkBeta.CheckedChanged += new System.EventHandler(this.polymerAlphaBetaChanged);
            // 
            // chkAlpha
            // 
            this.chkAlpha.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAlpha.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkAlpha.Checked = true;
            this.chkAlpha.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAlpha.Location = new System.Drawing.Point(0, 0);
            this.chkAlpha.Name = "chkAlpha";
            this.chkAlpha.Size = new System.Drawing.Size(48, 48);
            this.chkAlpha.TabIndex = 0;
            this.chkAlpha.Text = "Alpha";
            this.chkAlpha.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chkAlpha, "Select Alpha Amino Acids");
            this.chkAlpha.UseVisualStyleBackColor = true;
            this.chkAlpha.CheckedChanged += new System.EventHandler(this.polymerAlphaBetaChanged);
            // 
            // LDRadioGroupPanel
            // 
            this.LDRadioGroupPanel.Controls.Add(this.chkD);
            this.LDRadioGroupPanel.Controls.Add(this.chkL);
            this.LDRadioGroupPanel.Location = new System.Drawing.Point(405, 73);
            this.LDRadioGroupPanel.Name = "LDRadioGroupPanel";
            this.LDRadioGroupPanel.Size = new System.Drawing.Size(112, 48);
            this.LDRadioGroupPanel.TabIndex = 5;
            this.LDRadioGroupPanel.Visible = false;
            // 
            // chkD
            // 
            this.chkD.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkD.Location = new System.Drawing.Point(64, 0);
            this.chkD.Name = "chkD";
            this.chkD.Size = new System.Drawing.Size(48, 48);
            this.chkD.TabIndex = 1;
            this.chkD.Text = "D";
            this.chkD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chkD, "Select D-Amino Acids");
            this.chkD.UseVisualStyleBackColor = true;
            this.chkD.CheckedChanged += new System.EventHandler(this.polymerLDChanged);
            // 
            // chkL
            // 
            this.chkL.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkL.Checked = true;
            this.chkL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkL.Location = new System.Drawing.Point(10, 0);
            this.chkL.Name = "chkL";
            this.chkL.Size = new System.Drawing.Size(48, 48);
            this.chkL.TabIndex = 0;
            this.chkL.Text = "L";
            this.chkL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.chkL, "Select L-Amino Acids");
            this.chkL.UseVisualStyleBackColor = true;
            this.chkL.CheckedChanged += new System.EventHandler(this.polymerLDChanged);
            // 
            // arpRadioGroupPanel
            // 
            this.arpRadioGroupPanel.Controls.Add(this.rdoRNAp);
            this.arpRadioGroupPanel.Controls.Add(this.rdoRNAr);
            this.arpRadioGroupPanel.Controls.Add(this.rdoRNAA);
            this.arpRadioGroupPanel.Location = new System.Drawing.Point(269, 73);
            this.arpRadioGroupPanel.Name = "arpRadioGroupPanel";
            this.arpRadioGroupPanel.Size = new System.Drawing.Size(168, 48);
            this.arpRadioGroupPanel.TabIndex = 6;
            this.arpRadioGroupPanel.Visible = false;
            // 
            // rdoRNAp
            // 
            this.rdoRNAp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoRNAp.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoRNAp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoRNAp.Location = new System.Drawing.Point(120, 0);
            this.rdoRNAp.Name = "rdoRNAp";
            this.rdoRNAp.Size = new System.Drawing.Size(48, 48);
            this.rdoRNAp.TabIndex = 1;
            this.rdoRNAp.Tag = "p";
            this.rdoRNAp.Text = "p";
            this.rdoRNAp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoRNAp, "Left-click: Select Phosphate monomers\nShift-click: Change the default Phosphate monomer\n");
            this.rdoRNAp.UseVisualStyleBackColor = true;
            this.rdoRNAp.CheckedChanged += new System.EventHandler(this.rnaARPChanged);
            // 
            // rdoRNAr
            // 
            this.rdoRNAr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoRNAr.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoRNAr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoRNAr.Location = new System.Drawing.Point(0, 0);
            this.rdoRNAr.Name = "rdoRNAr";
            this.rdoRNAr.Size = new System.Drawing.Size(48, 48);
            this.rdoRNAr.TabIndex = 2;
            this.rdoRNAr.Tag = "r";
            this.rdoRNAr.Text = "r";
            this.rdoRNAr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoRNAr, "Left-click: Select Ribose monomers\nShift-click: Change the default Ribose monomer\n");
            this.rdoRNAr.UseVisualStyleBackColor = true;
            this.rdoRNAr.CheckedChanged += new System.EventHandler(this.rnaARPChanged);
            // 
            // rdoRNAA
            // 
            this.rdoRNAA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoRNAA.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoRNAA.Checked = true;
            this.rdoRNAA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoRNAA.Location = new System.Drawing.Point(60, 0);
            this.rdoRNAA.Name = "rdoRNAA";
            this.rdoRNAA.Size = new System.Drawing.Size(48, 48);
            this.rdoRNAA.TabIndex = 0;
            this.rdoRNAA.TabStop = true;
            this.rdoRNAA.Tag = "A";
            this.rdoRNAA.Text = "A";
            this.rdoRNAA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.rdoRNAA, "Left-click: Select Base monomers\nShift-click: Change the default Base monomer\n");
            this.rdoRNAA.UseVisualStyleBackColor = true;
            this.rdoRNAA.CheckedChanged += new System.EventHandler(this.rnaARPChanged);
            // 
            // chkInsertResidue
            // 
            this.chkInsertResidue.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkInsertResidue.AutoCheck = false;
            this.chkInsertResidue.BackgroundImage = global::GalleVan.ChemDraw.ChemDrawDotNET.Properties.Resources.BiopolymerReplace_2x;
            this.chkInsertResidue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkInsertResidue.Enabled = false;
            this.chkInsertResidue.Location = new System.Drawing.Point(269, 13);
            this.chkInsertResidue.Name = "chkInsertResidue";
            this.chkInsertResidue.Size = new System.Drawing.Size(48, 48);
            this.chkInsertResidue.TabIndex = 3;
            this.toolTip.SetToolTip(this.chkInsertResidue, "Replace Current Monomer");
            this.chkInsertResidue.UseVisualStyleBackColor = true;
            this.chkInsertResidue.Click += new System.EventHandler(this.chkInsertResidue_Click);
            // 
            // btnOpenMonomerEditor
            // 
            this.btnOpenMonomerEditor.Location = new System.Drawing.Point(389, 13);
            this.btnOpenMonomerEditor.Name = "btnOpenMonomerEditor";
            this.btnOpenMonomerEditor.Size = new System.Drawing.Size(128, 23);
            this.btnOpenMonomerEditor.TabIndex = 7;
            this.btnOpenMonomerEditor.Text = "&Open Monomer Editor";
            this.btnOpenMonomerEditor.UseVisualStyleBackColor = true;
            this.btnOpenMonomerEditor.Click += new System.EventHandler(this.btnOpenMonomerEditor_Click);
            // 
            // lblLoading
            // 
            this.lblLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLoading.Location = new System.Drawing.Point(118, 261);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(290, 13);
            this.lblLoading.TabIndex = 9;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoading.Visible = false;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.lblLoading);
            this.panel.Controls.Add(this.chkInsertResidue);
            this.panel.Controls.Add(this.LDRadioGroupPanel);
            this.panel.Controls.Add(this.alphaBetaRadioGroupPanel);
            this.panel.Controls.Add(this.polymerTypeRadioGroupPanel);
            this.panel.Controls.Add(this.flowLayoutPanel);
            this.panel.Controls.Add(this.txtFilter);
            this.panel.Controls.Add(this.btnOpenMonomerEditor);
            this.panel.Controls.Add(this.cboDatabaseType);
            this.panel.Controls.Add(this.arpRadioGroupPanel);
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(525, 409);
            this.panel.TabIndex = 10;
            // 
            // BiopolymerToolbarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel);
            this.Name = "BiopolymerToolbarControl";
            this.Size = new System.Drawing.Size(528, 412);
            this.Load += new System.EventHandler(this.BiopolymerToolbarControl_Load);
            this.polymerTypeRadioGroupPanel.ResumeLayout(false);
            this.alphaBetaRadioGroupPanel.ResumeLayout(false);
            this.LDRadioGroupPanel.ResumeLayout(false);
            this.arpRadioGroupPanel.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
