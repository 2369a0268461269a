/*
 * Shows a list of add-ins in a grid inside a Windows Forms dialog and hands every user action to
 * the host through events: search text, install, enable toggles, sorting, uninstall and tooltip
 * text requests. The host pushes data back in by calling SetAddIns, which replaces the bound list
 * and restyles every row. Row styling depends on two things: the Enable checkbox value turns text
 * gray or normal, and each add-in's CanBeUninstalled flag enables or disables its Uninstall
 * button. The grid only enters edit mode programmatically, so clicks on the Enable column are
 * turned into edits and committed at once, and the CellValueChanged handler does the rest.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using GalleVan.ChemDraw.ChemDrawDotNET.Controls;
using GalleVan.ChemDraw.ChemDrawDotNET.Interop;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GalleVan.ChemDraw.ChemDrawDotNET.AddIns
{
    /// <summary>
    /// Form that implements the appearance and behavior of the native AddInManagerDlg.  Rather than have
    /// the native code use the data source used by this form, the native code uses the DAddInManager interface
    /// to handle requests for data and appearance, and notifications of events through the events exposed by
    /// this class.
    /// </summary>
    public class AddInManagerDialog : Form
    {
        /// <summary>
        /// Used to look up each row's Uninstall cell by name, so it must equal the Name given to
        /// that column in InitializeComponent.
        /// </summary>
        private const string UninstallColumnName = "uninstallDataGridViewButtonColumn";

        #region Event Handlers

        public event EventHandler<AddInManagerEventArgs> FilterChanged;

        public event EventHandler<AddInManagerEventArgs> AddInUninstalled;

        /// <summary>
        /// The handler returns the grid row index of the installed add-in; a negative value means
        /// no row is scrolled to or selected.
        /// </summary>
        public event InstallAddInEventHandler InstallAddIn;

        /// <summary>
        /// Receives the row index and the new checked state of that row's Enable cell.
        /// </summary>
        public event EnableAddInEventHandler AddInEnableStateChanged;

        /// <summary>
        /// Receives the requested direction and column index; the dialog itself only updates the
        /// header glyph.
        /// </summary>
        public event SortAddInsEventHandler SortAddIns;

        public event MessageTextNeededEventHandler MessageTextNeeded;

        #endregion

        /// <summary>
        /// Stays null until SetAddIns is called; Load binds whatever value it holds at that time.
        /// </summary>
        private BindingList<AddInCLR> addins;

        private IContainer components;
        private Button btnOK;
        private DataGridView dataGrid;
        private BindingSource addInBindingSource;
        private Button btnInstall;
        private TextBox txtSearch;
        private Label lblFilterMsg;
        private Label lblSearch;
        private Panel panelMain;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn versionDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn Enable;
        private DataGridViewDisableButtonColumn uninstallDataGridViewButtonColumn;

        public AddInManagerDialog(IntPtr nativeDialog)
        {
            Application.EnableVisualStyles();

            InitializeComponent();

            NativeDialog = nativeDialog;

            // Keeps the Uninstall button vertically centred when auto-sizing makes a row taller
            // than the template. For example, a template of 22 and a row of 40 give (40-22)/2-1 =
            // 8 px of padding above and below.
            dataGrid.RowHeightChanged += (s, e) =>
            {
                var cell = (DataGridViewDisableButtonCell)e.Row.Cells[UninstallColumnName];
                int cleanHeight = (dataGrid.RowTemplate.Height);
                int buttonMargin = (e.Row.Height - cleanHeight) / 2 - 1; // button is taller than the rows by 1 px, so take that out
                cell.Style.Padding = new Padding(0, buttonMargin, 0, buttonMargin);
            };
        }

        /// <summary>
        /// Gets the native dialog that corresponds to this form.
        /// </summary>
        public IntPtr NativeDialog { get; private set; }

        /// <summary>
        /// Sets the add-ins as the data source to use when rendering the data grid.
        /// </summary>
        /// <param name="inAddins">Add-ins to be displayed.</param>
        public void SetAddIns(List<AddInCLR> inAddins)
        {
            // The no-match message shows only when a search is active and returns nothing; an
            // empty list with an empty search box shows a bare grid.
            lblFilterMsg.Visible = (inAddins.Count == 0 && txtSearch.Text.Length > 0);

            addins = new BindingList<AddInCLR>(inAddins);

            dataGrid.DataSource = addins;

            // Rows created by the new binding start with default styles, so gray text and button
            // states must be applied again.
            UpdateRows();
        }

        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox click only marks the cell dirty. Committing right away raises
            // CellValueChanged, so each toggle reaches the host without the user leaving the cell.
            if (dataGrid.IsCurrentCellDirty)
            {
                dataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row; only data cells in the Enable column count.
            if ((e.RowIndex >= 0) && (e.ColumnIndex == Enable.Index))
            {
                DataGridViewCheckBoxCell dgvCheck = (DataGridViewCheckBoxCell)dataGrid.Rows[e.RowIndex].Cells[Enable.Index];
                bool val = (bool)dgvCheck.Value;

                // The host is told first, then the row is grayed or restored to match the new
                // value.
                AddInEnableStateChanged.Invoke(this, e.RowIndex, val);

                SetRowEnabled(dataGrid.Rows[e.RowIndex], val);
                dataGrid.Invalidate();
            }
        }

        /// <summary>
        /// The selection fore colour is set as well, so a disabled row stays gray while selected
        /// and an enabled row keeps normal text instead of highlight text.
        /// </summary>
        private void SetRowEnabled(DataGridViewRow row, bool enabled)
        {
            if (enabled)
            {
                row.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                row.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            }
            else
            {
                row.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                row.DefaultCellStyle.SelectionForeColor = SystemColors.GrayText;
            }
        }

        private void UpdateRows()
        {
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                DataGridViewCheckBoxCell dgvCheck = (DataGridViewCheckBoxCell)row.Cells[Enable.Index];
                bool enabled = (bool)dgvCheck.Value;
                SetRowEnabled(row, enabled);

                var addin = row.DataBoundItem as AddInCLR;
                var buttonCell = row.Cells[UninstallColumnName] as DataGridViewDisableButtonCell;
                // Non-removable add-ins get a disabled button, plus a tooltip whose text is
                // requested from the host.
                buttonCell.Enabled = addin.CanBeUninstalled;
                if (!addin.CanBeUninstalled)
                {
                    buttonCell.ToolTipText = MessageTextNeeded.Invoke(this, AddInManagerMessageType.kCannotBeUninstalledMessage);
                }
            }
        }

        // editable cells don't start editing on a single click, so do it for them
        public void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // EditMode is EditProgrammatically, so this BeginEdit is the only way a click can
            // toggle an Enable checkbox.
            if ((e.RowIndex >= 0) && (e.ColumnIndex == Enable.Index))
            {
                DataGridViewCell cell = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                dataGrid.CurrentCell = cell;

                if (!dataGrid.IsCurrentCellInEditMode)
                {
                    dataGrid.BeginEdit(true);
                }
            }
        }

        private void dataGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn col = dataGrid.Columns[e.ColumnIndex];

            if (col.SortMode != DataGridViewColumnSortMode.NotSortable)
            {
                // None or Descending become Ascending, and Ascending becomes Descending, so
                // repeated clicks alternate between the two.
                SortOrder bestDirection = SortOrder.None;
                switch (col.HeaderCell.SortGlyphDirection)
                {
                    case SortOrder.Ascending:
                        bestDirection = SortOrder.Descending;
                        break;
                    case SortOrder.None:
                    case SortOrder.Descending:
                        bestDirection = SortOrder.Ascending;
                        break;
                }

                SortAddIns.Invoke(this, bestDirection, e.ColumnIndex);

                col.HeaderCell.SortGlyphDirection = bestDirection;
            }
        }

        private void AddInManagerDialog_Load(object sender, EventArgs e)
        {
            // Binds and restyles again when the form loads, covering a list that was set before
            // the grid was shown.
            dataGrid.DataSource = addins;
            UpdateRows();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Raised on every change with the whole search string, including when it becomes
            // empty.
            FilterChanged.Invoke(this, new AddInManagerEventArgs() { Value = txtSearch.Text });
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            using (var d = new OpenFileDialog())
            {
                d.Filter = "ChemDraw Add-in (*.chemdrawaddin) | *.chemdrawaddin"; // Filter by file type
                d.RestoreDirectory = true; // after dialog closes, go back to working directory

                if (d.ShowDialog() == DialogResult.OK)
                {
                    int addInIndex = InstallAddIn.Invoke(this, d.FileName);
                    if (addInIndex >= 0)
                    {
                        ScrollAndSelectRow(addInIndex);
                    }
                }
            }
        }

        private void ScrollAndSelectRow(int addInIndex)
        {
            // Clears the previous selection so only the installed add-in's row ends up selected,
            // since MultiSelect is off.
            dataGrid.ClearSelection();
            dataGrid.Rows[addInIndex].Selected = true;
            dataGrid.Rows[addInIndex].Cells[0].Selected = true; // make the row ChemDraw will use 'current'
            // Scrolls so the selected row is the first one visible.
            dataGrid.FirstDisplayedScrollingRowIndex = addInIndex;
        }

        private void dataGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            bool isButtonCell = dataGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn;
            // Acts only on a data row whose Uninstall button is enabled; clicks on disabled
            // buttons are ignored.
            if (isButtonCell && e.RowIndex >= 0 && (dataGrid.Rows[e.RowIndex].Cells[UninstallColumnName] as DataGridViewDisableButtonCell).Enabled)
            {
                // The host identifies the add-in by the value in the Name column.
                var name = dataGrid.Rows[e.RowIndex].Cells["nameDataGridViewTextBoxColumn"].Value.ToString();
                AddInUninstalled.Invoke(this, new AddInManagerEventArgs() { Value = name });
            }
        }

        // Handle case where the dialog becomes too small to display in its default size.
        private void AddInManagerDialog_Layout(object sender, LayoutEventArgs e)
        {
            // Only shrinks the panel to fit the client area; it never enlarges it here.
            if (panelMain.Width > ClientSize.Width || panelMain.Height > ClientSize.Height)
            {
                panelMain.Width = ClientSize.Width;
                panelMain.Height = ClientSize.Height;
            }
        }

        private void panelMain_SizeChanged(object sender, EventArgs e)
        {
            // put the no results message in the center of the panel
            lblFilterMsg.Left = (panelMain.ClientSize.Width - lblFilterMsg.Size.Width) / 2;
            // With the designer sizes, a 734×425 panel and a 134×13 label give Left (734-134)/2 =
            // 300 and Top (425-13)/2 = 206.
            lblFilterMsg.Top = (panelMain.ClientSize.Height - lblFilterMsg.Size.Height) / 2;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the binding source created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Columns are bound to the Name, Description, Version and Enabled
        /// properties of AddInCLR, and AutoGenerateColumns is off, so no other properties appear.
        /// The Uninstall button column is unbound and shows the fixed text "Uninstall". The typed
        /// BindingSource here acts as the data source only until SetAddIns or Load replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle nameCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle descriptionCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle versionCellStyle = new DataGridViewCellStyle();
            this.btnOK = new Button();
            this.dataGrid = new DataGridView();
            this.addInBindingSource = new BindingSource(this.components);
            this.btnInstall = new Button();
            this.txtSearch = new TextBox();
            this.lblFilterMsg = new Label();
            this.lblSearch = new Label();
            this.panelMain = new Panel();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.versionDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.Enable = new DataGridViewCheckBoxColumn();
            this.uninstallDataGridViewButtonColumn = new DataGridViewDisableButtonColumn();
            ((ISupportInitialize)(this.dataGrid)).BeginInit();
            ((ISupportInitialize)(this.addInBindingSource)).BeginInit();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(647, 390);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&Done";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // dataGrid
            //
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.AllowUserToResizeRows = false;
            this.dataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGrid.AutoGenerateColumns = false;
            this.dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGrid.BackgroundColor = Color.White;
            this.dataGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Columns.AddRange(new DataGridViewColumn[] {
                this.nameDataGridViewTextBoxColumn,
                this.descriptionDataGridViewTextBoxColumn,
                this.versionDataGridViewTextBoxColumn,
                this.Enable,
                this.uninstallDataGridViewButtonColumn});
            this.dataGrid.DataSource = this.addInBindingSource;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGrid.DefaultCellStyle = defaultCellStyle;
            this.dataGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGrid.EnableHeadersVisualStyles = false;
            this.dataGrid.Location = new Point(12, 41);
            this.dataGrid.MultiSelect = false;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGrid.Size = new Size(710, 343);
            this.dataGrid.TabIndex = 2;
            this.dataGrid.CellClick += new DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGrid.CellContentClick += new DataGridViewCellEventHandler(this.dataGrid_CellContentClick);
            this.dataGrid.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGrid_ColumnHeaderMouseClick);
            this.dataGrid.CurrentCellDirtyStateChanged += new EventHandler(this.dataGridView_CurrentCellDirtyStateChanged);
            //
            // addInBindingSource
            //
            this.addInBindingSource.DataSource = typeof(AddInCLR);
            //
            // btnInstall
            //
            this.btnInstall.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnInstall.Location = new Point(647, 12);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new Size(75, 23);
            this.btnInstall.TabIndex = 3;
            this.btnInstall.Text = "&Install...";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
            //
            // txtSearch
            //
            this.txtSearch.Location = new Point(60, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(203, 20);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            //
            // lblFilterMsg
            //
            this.lblFilterMsg.Anchor = AnchorStyles.None;
            this.lblFilterMsg.AutoSize = true;
            this.lblFilterMsg.BackColor = Color.White;
            this.lblFilterMsg.Location = new Point(300, 206);
            this.lblFilterMsg.Name = "lblFilterMsg";
            this.lblFilterMsg.Size = new Size(134, 13);
            this.lblFilterMsg.TabIndex = 5;
            this.lblFilterMsg.Text = "No matching add-ins found";
            this.lblFilterMsg.TextAlign = ContentAlignment.MiddleCenter;
            this.lblFilterMsg.Visible = false;
            //
            // lblSearch
            //
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new Point(10, 15);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new Size(44, 13);
            this.lblSearch.TabIndex = 0;
            this.lblSearch.Text = "&Search:";
            //
            // panelMain
            //
            this.panelMain.Controls.Add(this.lblFilterMsg);
            this.panelMain.Controls.Add(this.dataGrid);
            this.panelMain.Controls.Add(this.lblSearch);
            this.panelMain.Controls.Add(this.btnOK);
            this.panelMain.Controls.Add(this.btnInstall);
            this.panelMain.Controls.Add(this.txtSearch);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new Padding(12);
            this.panelMain.Size = new Size(734, 425);
            this.panelMain.TabIndex = 6;
            this.panelMain.SizeChanged += new EventHandler(this.panelMain_SizeChanged);
            //
            // nameDataGridViewTextBoxColumn
            //
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            nameCellStyle.Padding = new Padding(5, 0, 0, 0);
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = nameCellStyle;
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.MinimumWidth = 100;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.nameDataGridViewTextBoxColumn.Width = 200;
            //
            // descriptionDataGridViewTextBoxColumn
            //
            this.descriptionDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            descriptionCellStyle.Padding = new Padding(5, 0, 0, 0);
            this.descriptionDataGridViewTextBoxColumn.DefaultCellStyle = descriptionCellStyle;
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
            this.descriptionDataGridViewTextBoxColumn.MinimumWidth = 150;
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            //
            // versionDataGridViewTextBoxColumn
            //
            this.versionDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.versionDataGridViewTextBoxColumn.DataPropertyName = "Version";
            versionCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            versionCellStyle.Padding = new Padding(5, 0, 0, 0);
            this.versionDataGridViewTextBoxColumn.DefaultCellStyle = versionCellStyle;
            this.versionDataGridViewTextBoxColumn.HeaderText = "Version";
            this.versionDataGridViewTextBoxColumn.Name = "versionDataGridViewTextBoxColumn";
            this.versionDataGridViewTextBoxColumn.Resizable = DataGridViewTriState.False;
            this.versionDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.versionDataGridViewTextBoxColumn.Width = 67;
            //
            // Enable
            //
            this.Enable.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Enable.DataPropertyName = "Enabled";
            this.Enable.HeaderText = "Enable";
            this.Enable.Name = "Enable";
            this.Enable.Resizable = DataGridViewTriState.False;
            this.Enable.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.Enable.Width = 65;
            //
            // uninstallDataGridViewButtonColumn
            //
            this.uninstallDataGridViewButtonColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.uninstallDataGridViewButtonColumn.HeaderText = "";
            this.uninstallDataGridViewButtonColumn.MinimumWidth = 80;
            this.uninstallDataGridViewButtonColumn.Name = UninstallColumnName;
            this.uninstallDataGridViewButtonColumn.Resizable = DataGridViewTriState.False;
            this.uninstallDataGridViewButtonColumn.Text = "Uninstall";
            this.uninstallDataGridViewButtonColumn.UseColumnTextForButtonValue = true;
            this.uninstallDataGridViewButtonColumn.Width = 80;
            //
            // AddInManagerDialog
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(734, 425);
            this.Controls.Add(this.panelMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(650, 249);
            this.Name = "AddInManagerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.AddInManagerDialog_Load);
            this.Layout += new LayoutEventHandler(this.AddInManagerDialog_Layout);
            ((ISupportInitialize)(this.dataGrid)).EndInit();
            ((ISupportInitialize)(this.addInBindingSource)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
