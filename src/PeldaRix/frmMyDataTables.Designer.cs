namespace PeldaRix
{
    using global::Evrovo.Utility;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmMyDataTables : Form
    {
        private EvrovoDataTables m_tables;
        private int m_lastSelectedIndex;
        private IContainer components;
        private Button m_removeDataTable;
        private CheckedListBox m_dataTables;
        private ImageList m_planetIcons;
        private Panel m_panelHelp;
        private Label m_bullet3;
        private Label m_bullet2;
        private Label m_bullet1;
        private Label m_labelBottom3;
        private Label m_labelBottom2;
        private Label m_labelMiddle1;
        private Label m_labelTop2;
        private Label m_labelTop1;
        private Label m_labelPermanent;
        private Button m_ok;
        private ImageList m_redX;
        private GroupBox m_groupBox1;
        private Button m_cancel;
        private EditDataSet m_editDataSet;
       
        public frmMyDataTables()
        {
            this.m_lastSelectedIndex = -1;
            InitializeComponent();
        }

        private void frmMyDataTables_Load(object sender, EventArgs e)
        {
            try { LoadDataTables(); } catch (Exception ex) { new UnexpectedError(ex).ShowDialog(); }
        }

        private void LoadDataTables()
        {
            this.m_tables = new EvrovoDataTables();
            this.m_dataTables.Items.Clear();
            foreach (EvrovoDataTable table in this.m_tables)
                try { this.m_dataTables.Items.Add(table.name, table.enabled); }
                catch { }
            if (m_dataTables.Items.Count > 0) m_dataTables.SelectedIndex = 0;

            ToolTip toolTip = new ToolTip(this.components);
            toolTip.SetToolTip(this.m_dataTables, "Enable which data tables will appear when importing a spreadsheet.");
        }

        private void m_removeDataTable_Click(object sender, EventArgs e)
        {
            this.m_tables.Delete((string)this.m_dataTables.SelectedItem);
            this.LoadDataTables();
        }

        private void m_dataTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_lastSelectedIndex != -1 && m_editDataSet.Enabled && !m_editDataSet.IsValid())
            {
                m_dataTables.SelectedIndexChanged -= m_dataTables_SelectedIndexChanged;
                m_dataTables.SelectedIndex = m_lastSelectedIndex;
                m_dataTables.SelectedIndexChanged += m_dataTables_SelectedIndexChanged;
                MessageBox.Show(m_editDataSet.ValidationText, "Question", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (m_lastSelectedIndex != -1 && m_editDataSet.Enabled && m_editDataSet.Mdt.name != m_editDataSet.OriginalName)
            {
                m_dataTables.SelectedIndexChanged -= m_dataTables_SelectedIndexChanged;
                int index = m_dataTables.SelectedIndex;
                m_dataTables.Items.Clear();
                foreach (EvrovoDataTable table in this.m_tables)
                    try { this.m_dataTables.Items.Add(table.name, table.enabled); }
                    catch { }
                m_dataTables.SelectedIndex = index;
                m_dataTables.SelectedIndexChanged += m_dataTables_SelectedIndexChanged;
            }

            m_lastSelectedIndex = m_dataTables.SelectedIndex;
            m_editDataSet.Enabled = true;
            EvrovoDataTable mdt = m_tables.Find((string)m_dataTables.SelectedItem);
            try
            {
                m_editDataSet.Mdt = mdt;
            }
            catch (Exception ex)
            {
                if (ex.Message == "Sorry, the worksheet could not be found.")
                {
                    if (mdt.enabled)
                    {
                        mdt.enabled = false;
                        mdt.Save();
                        m_dataTables.SetItemCheckState(m_dataTables.SelectedIndex, CheckState.Unchecked);
                    }
                    m_editDataSet.Enabled = false;
                    MessageBox.Show("Unable to edit this data table from this sheet.\r\n\r\nIt has been disabled.", "Question", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    new UnexpectedError(ex).ShowDialog();
                }
            }
        }

        private void m_dataTables_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                EvrovoDataTable mdt = this.m_tables.Find((string)m_dataTables.Items[e.Index]);
                mdt.enabled = e.NewValue == CheckState.Checked;
            }
            catch { }
        }

        private void m_ok_Click(object sender, EventArgs e)
        {
            if (!m_editDataSet.IsValid())
            {
                MessageBox.Show(m_editDataSet.ValidationText, "Question", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!Utility.IsActionAllowedForVersion(m_tables.TotalRowCount, 0))
            {
                return;
            }

            m_editDataSet.WillSave();
            this.m_tables.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmMyDataTables));
            this.m_removeDataTable = new Button();
            this.m_dataTables = new CheckedListBox();
            this.m_redX = new ImageList(this.components);
            this.m_planetIcons = new ImageList(this.components);
            this.m_panelHelp = new Panel();
            this.m_bullet3 = new Label();
            this.m_bullet2 = new Label();
            this.m_bullet1 = new Label();
            this.m_labelBottom3 = new Label();
            this.m_labelBottom2 = new Label();
            this.m_labelMiddle1 = new Label();
            this.m_labelTop2 = new Label();
            this.m_labelTop1 = new Label();
            this.m_labelPermanent = new Label();
            this.m_ok = new Button();
            this.m_groupBox1 = new GroupBox();
            this.m_cancel = new Button();
            m_editDataSet = new EditDataSet();
            m_panelHelp.SuspendLayout();
            m_groupBox1.SuspendLayout();
            this.SuspendLayout();

            this.m_removeDataTable.Font = new Font("Microsoft Sans Serif", 8.25f,
                 FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_removeDataTable.Location = new Point(487, 19);
            this.m_removeDataTable.Name = "m_remove_dataTable";
            this.m_removeDataTable.Size = new Size(99, 23);
            this.m_removeDataTable.TabIndex = 3;
            this.m_removeDataTable.Text = "Remove!";
            this.m_removeDataTable.UseVisualStyleBackColor = true;
            this.m_removeDataTable.Click += new EventHandler(this.m_removeDataTable_Click);

            this.m_dataTables.FormattingEnabled = true;
            this.m_dataTables.Location = new Point(8, 19);
            this.m_dataTables.Name = "m_dataTables";
            this.m_dataTables.Size = new Size(473, 139);
            this.m_dataTables.TabIndex = 2;
            this.m_dataTables.ItemCheck += new ItemCheckEventHandler(this.m_dataTables_ItemCheck);
            this.m_dataTables.SelectedIndexChanged += new EventHandler(this.m_dataTables_SelectedIndexChanged);

            this.m_redX.ImageStream = ((ImageListStreamer)manager.GetObject("m_redX.ImageStream"));
            this.m_redX.TransparentColor = Color.Transparent;
            this.m_redX.Images.SetKeyName(0, "Pluto");
            this.m_redX.Images.SetKeyName(1, "Neptune");
            this.m_redX.Images.SetKeyName(2, "Uranus");
            this.m_redX.Images.SetKeyName(3, "Venus");
            this.m_redX.Images.SetKeyName(4, "Moon");
            this.m_redX.Images.SetKeyName(5, "Mercury");
            this.m_redX.Images.SetKeyName(6, "Eris");
            this.m_redX.Images.SetKeyName(7, "Europa");
            this.m_redX.Images.SetKeyName(8, "Iapetus");
            this.m_redX.Images.SetKeyName(9, "Ganymede");
            this.m_redX.Images.SetKeyName(10, "Makemake");
            this.m_redX.Images.SetKeyName(11, "Saturn");
            this.m_redX.Images.SetKeyName(12, "Callisto");
            this.m_redX.Images.SetKeyName(13, "Dione");
            this.m_redX.Images.SetKeyName(14, "Haumea");
            this.m_redX.Images.SetKeyName(15, "Mars");
            this.m_redX.Images.SetKeyName(16, "Titania");
            this.m_redX.Images.SetKeyName(17, "Earth");
            this.m_redX.Images.SetKeyName(18, "Charon");
            this.m_redX.Images.SetKeyName(19, "Rhea");
            this.m_redX.Images.SetKeyName(20, "Mimas");
            this.m_redX.Images.SetKeyName(21, "Neso");
            this.m_redX.Images.SetKeyName(22, "Binary");
            this.m_redX.Images.SetKeyName(23, "Add dt");
            this.m_redX.Images.SetKeyName(24, "Hydra");
            this.m_redX.Images.SetKeyName(25, "Tethys");
            this.m_redX.Images.SetKeyName(26, "Phoebe");
            this.m_redX.Images.SetKeyName(27, "Edit dt");
            this.m_redX.Images.SetKeyName(28, "Oberon");
            this.m_redX.Images.SetKeyName(29, "Pasiphae");
            this.m_redX.Images.SetKeyName(30, "Hermippe");
            this.m_redX.Images.SetKeyName(31, "Ariel");
            this.m_redX.Images.SetKeyName(32, "Umbriel");
            this.m_redX.Images.SetKeyName(33, "Phobos");
            this.m_redX.Images.SetKeyName(34, "Psamathe");
            this.m_redX.Images.SetKeyName(35, "Quaoar");
            this.m_redX.Images.SetKeyName(36, "Jupiter");
            this.m_redX.Images.SetKeyName(37, "Euphrosyne");
            this.m_redX.Images.SetKeyName(38, "Sinope");
            this.m_redX.Images.SetKeyName(39, "Himalia");
            this.m_redX.Images.SetKeyName(40, "Triton");
            this.m_redX.Images.SetKeyName(41, "Cordelia");
            this.m_redX.Images.SetKeyName(42, "Pan");
            this.m_redX.Images.SetKeyName(43, "Miranda");
            this.m_redX.Images.SetKeyName(44, "Clymene");
            this.m_redX.Images.SetKeyName(45, "asteroid");
            this.m_redX.Images.SetKeyName(46, "Adrastea");
            this.m_redX.Images.SetKeyName(47, "Iocaste");
            this.m_redX.Images.SetKeyName(48, "Kore");
            this.m_redX.Images.SetKeyName(49, "comet");
            this.m_redX.Images.SetKeyName(50, "Ceres");
            this.m_redX.Images.SetKeyName(51, "Chiron");
            this.m_planetIcons.ImageStream = ((ImageListStreamer)manager.GetObject("m_planetIcons.ImageStream"));
            this.m_planetIcons.TransparentColor = Color.Transparent;
            this.m_planetIcons.Images.SetKeyName(0, "Pluto");
            this.m_planetIcons.Images.SetKeyName(1, "Neptune");
            this.m_planetIcons.Images.SetKeyName(2, "Uranus");
            this.m_planetIcons.Images.SetKeyName(3, "Venus");
            this.m_planetIcons.Images.SetKeyName(4, "Moon");
            this.m_planetIcons.Images.SetKeyName(5, "Mercury");
            this.m_planetIcons.Images.SetKeyName(6, "Eris");
            this.m_planetIcons.Images.SetKeyName(7, "Europa");
            this.m_planetIcons.Images.SetKeyName(8, "Iapetus");
            this.m_planetIcons.Images.SetKeyName(9, "Ganymede");
            this.m_planetIcons.Images.SetKeyName(10, "Makemake");
            this.m_planetIcons.Images.SetKeyName(11, "Saturn");
            this.m_planetIcons.Images.SetKeyName(12, "Callisto");
            this.m_planetIcons.Images.SetKeyName(13, "Dione");
            this.m_planetIcons.Images.SetKeyName(14, "Haumea");
            this.m_planetIcons.Images.SetKeyName(15, "Mars");
            this.m_planetIcons.Images.SetKeyName(16, "Titania");
            this.m_planetIcons.Images.SetKeyName(17, "Earth");
            this.m_planetIcons.Images.SetKeyName(18, "Charon");
            this.m_planetIcons.Images.SetKeyName(19, "Rhea");
            this.m_planetIcons.Images.SetKeyName(20, "Mimas");
            this.m_planetIcons.Images.SetKeyName(21, "Neso");
            this.m_planetIcons.Images.SetKeyName(22, "Binary");
            this.m_planetIcons.Images.SetKeyName(23, "Add dt");
            this.m_planetIcons.Images.SetKeyName(24, "Hydra");
            this.m_planetIcons.Images.SetKeyName(25, "Tethys");
            this.m_planetIcons.Images.SetKeyName(26, "Phoebe");
            this.m_planetIcons.Images.SetKeyName(27, "Edit dt");
            this.m_planetIcons.Images.SetKeyName(28, "Oberon");
            this.m_planetIcons.Images.SetKeyName(29, "Pasiphae");
            this.m_planetIcons.Images.SetKeyName(30, "Hermippe");
            this.m_planetIcons.Images.SetKeyName(31, "Ariel");
            this.m_planetIcons.Images.SetKeyName(32, "Umbriel");
            this.m_planetIcons.Images.SetKeyName(33, "Phobos");
            this.m_planetIcons.Images.SetKeyName(34, "Psamathe");
            this.m_planetIcons.Images.SetKeyName(35, "Quaoar");
            this.m_planetIcons.Images.SetKeyName(36, "Jupiter");
            this.m_planetIcons.Images.SetKeyName(37, "Euphrosyne");
            this.m_planetIcons.Images.SetKeyName(38, "Sinope");
            this.m_planetIcons.Images.SetKeyName(39, "Himalia");
            this.m_planetIcons.Images.SetKeyName(40, "Triton");
            this.m_planetIcons.Images.SetKeyName(41, "Cordelia");
            this.m_planetIcons.Images.SetKeyName(42, "Pan");
            this.m_planetIcons.Images.SetKeyName(43, "Miranda");
            this.m_planetIcons.Images.SetKeyName(44, "Clymene");
            this.m_planetIcons.Images.SetKeyName(45, "asteroid");
            this.m_planetIcons.Images.SetKeyName(46, "Adrastea");

            this.m_panelHelp.BackColor = SystemColors.Info;
            this.m_panelHelp.BorderStyle = BorderStyle.FixedSingle;
            this.m_panelHelp.Controls.Add(this.m_bullet3);
            this.m_panelHelp.Controls.Add(this.m_bullet2);
            this.m_panelHelp.Controls.Add(this.m_bullet1);
            this.m_panelHelp.Controls.Add(this.m_labelBottom3);
            this.m_panelHelp.Controls.Add(this.m_labelBottom2);
            this.m_panelHelp.Controls.Add(this.m_labelMiddle1);
            this.m_panelHelp.Controls.Add(this.m_labelTop2);
            this.m_panelHelp.Controls.Add(this.m_labelTop1);
            this.m_panelHelp.Controls.Add(this.m_labelPermanent);
            this.m_panelHelp.Location = new Point(763, 12);
            this.m_panelHelp.Name = "m_panel_help";
            this.m_panelHelp.Size = new Size(257, 430);
            this.m_panelHelp.TabIndex = 16;
            this.m_panelHelp.Visible = false;

            this.m_bullet3.AutoSize = true;
            this.m_bullet3.Font = new Font("Microsoft Sans Serif", 9.75f,
                 FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_bullet3.Location = new Point(17, 272);
            this.m_bullet3.Name = "m_label_bottom2";
            this.m_bullet3.Size = new Size(14, 16);
            this.m_bullet3.TabIndex = 8;
            this.m_bullet3.Text = "•";
            this.m_bullet2.AutoSize = true;
            this.m_bullet2.Font = new Font("Microsoft Sans Serif", 9.75f,
                FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_bullet2.Location = new Point(17, 233);
            this.m_bullet2.Name = "m_label_bottom1";
            this.m_bullet2.Size = new Size(14, 16);
            this.m_bullet2.TabIndex = 7;
            this.m_bullet2.Text = "•";
            this.m_bullet1.AutoSize = true;
            this.m_bullet1.Font = new Font("Microsoft Sans Serif", 9.75f,
                    FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_bullet1.Location = new Point(17, 187);
            this.m_bullet1.Name = "m_label_middle1";
            this.m_bullet1.Size = new Size(14, 16);
            this.m_bullet1.TabIndex = 6;
            this.m_bullet1.Text = "•";
            this.m_labelBottom3.Location = new Point(37, 270);
            this.m_labelBottom3.Name = "m_label_bottom3";
            this.m_labelBottom3.Size = new Size(210, 48);
            this.m_labelBottom3.TabIndex = 5;
            this.m_labelBottom3.Text = "You may edit the columns in a EvroVo data format (alpha only)";
            this.m_labelBottom2.Location = new Point(37, 232);
            this.m_labelBottom2.Name = "m_label_bottom2";
            this.m_labelBottom2.Size = new Size(210, 48);
            this.m_labelBottom2.TabIndex = 4;
            this.m_labelBottom2.Text = "-Adding text after the columns.  This may override data!";
            this.m_labelMiddle1.Location = new Point(37, 184);
            this.m_labelMiddle1.Name = "m_label_middle1";
            this.m_labelMiddle1.Size = new Size(210, 48);
            this.m_labelMiddle1.TabIndex = 3;
            this.m_labelMiddle1.Text = "sheet (Numbers may be deleted and cut)";
            this.m_labelTop2.Font = new Font("Microsoft Sans Serif", 8.25f,
                    FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_labelTop2.Location = new Point(11, 137);
            this.m_labelTop2.Name = "m_label_top2.label";
            this.m_labelTop2.Size = new Size(228, 28);
            this.m_labelTop2.TabIndex = 2;
           this.m_labelTop2.Text = "-Adding a new worksheet anywhere. Edit the text without touching the maxLabelWidth";
            this.m_labelTop1.Location = new Point(11, 56);
            this.m_labelTop1.Name = "m_label_top1";
            this.m_labelTop1.Size = new Size(236, 52);
            this.m_labelTop1.TabIndex = 1;
            this.m_labelTop1.Text = "You can't delete these values for the given context in a sheet that you are trying to import:";
            this.m_labelPermanent.AutoSize = true;
            this.m_labelPermanent.Font = new Font("Microsoft Sans Serif", 8.25f,
                 FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_labelPermanent.Location = new Point(8, 33);
            this.m_labelPermanent.Name = "m_label_permanent";
            this.m_labelPermanent.Size = new Size(103, 13);
            this.m_labelPermanent.TabIndex = 0;
            this.m_labelPermanent.Text = "Permanent values:";

            this.m_ok.Location = new Point(448, 471);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new Size(75, 23);
            this.m_ok.TabIndex = 101;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new EventHandler(this.m_ok_Click);

            this.m_groupBox1.Controls.Add(this.m_dataTables);
            this.m_groupBox1.Controls.Add(this.m_removeDataTable);
            this.m_groupBox1.Font = new Font("Microsoft Sans Serif", 8.25f,
                  FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_groupBox1.Location = new Point(12, 12);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new Size(592, 170);
            this.m_groupBox1.TabIndex = 1;
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = "Alternative data grids";

            this.m_cancel.DialogResult = DialogResult.Cancel;
            this.m_cancel.Location = new Point(529, 471);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new Size(75, 23);
            this.m_cancel.TabIndex = 102;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;

            m_editDataSet.Location = new Point(12, 188);
            m_editDataSet.Mdt = null;
            m_editDataSet.Name = "dt";
            m_editDataSet.Size = new Size(595, 278);
            m_editDataSet.TabIndex = 4;

            base.AcceptButton = this.m_ok;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.m_cancel;
            base.ClientSize = new Size(616, 506);
            base.Controls.Add(this.m_editDataSet);
            base.Controls.Add(this.m_cancel);
            base.Controls.Add(this.m_groupBox1);
            base.Controls.Add(this.m_ok);
            base.Controls.Add(this.m_panelHelp);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.HelpButton = true;
            base.Name = "frmMyDataTables";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Managed Spreadsheet";
            base.Load += new EventHandler(frmMyDataTables_Load);


            m_panelHelp.ResumeLayout(false);
            m_panelHelp.PerformLayout();
            m_groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
