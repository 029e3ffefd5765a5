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
            this.m_removeDataTable.Location = new Point(0x1e7, 0x13);
            this.m_removeDataTable.Name = "m_remove_dataTable";
            this.m_removeDataTable.Size = new Size(0x63, 0x17);
            this.m_removeDataTable.TabIndex = 3;
            this.m_removeDataTable.Text = "Remove!";
            this.m_removeDataTable.UseVisualStyleBackColor = true;
            this.m_removeDataTable.Click += new EventHandler(this.m_removeDataTable_Click);

            this.m_dataTables.FormattingEnabled = true;
            this.m_dataTables.Location = new Point(8, 0x13);
            this.m_dataTables.Name = "m_dataTables";
            this.m_dataTables.Size = new Size(0x1d9, 0x8b);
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
            this.m_redX.Images.SetKeyName(0x10, "Titania");
            this.m_redX.Images.SetKeyName(0x11, "Earth");
            this.m_redX.Images.SetKeyName(0x12, "Charon");
            this.m_redX.Images.SetKeyName(0x13, "Rhea");
            this.m_redX.Images.SetKeyName(20, "Mimas");
            this.m_redX.Images.SetKeyName(0x15, "Neso");
            this.m_redX.Images.SetKeyName(0x16, "Binary");
            this.m_redX.Images.SetKeyName(0x17, "Add dt");
            this.m_redX.Images.SetKeyName(0x18, "Hydra");
            this.m_redX.Images.SetKeyName(0x19, "Tethys");
            this.m_redX.Images.SetKeyName(0x1a, "Phoebe");
            this.m_redX.Images.SetKeyName(0x1b, "Edit dt");
            this.m_redX.Images.SetKeyName(0x1c, "Oberon");
            this.m_redX.Images.SetKeyName(0x1d, "Pasiphae");
            this.m_redX.Images.SetKeyName(30, "Hermippe");
            this.m_redX.Images.SetKeyName(0x1f, "Ariel");
            this.m_redX.Images.SetKeyName(0x20, "Umbriel");
            this.m_redX.Images.SetKeyName(0x21, "Phobos");
            this.m_redX.Images.SetKeyName(0x22, "Psamathe");
            this.m_redX.Images.SetKeyName(0x23, "Quaoar");
            this.m_redX.Images.SetKeyName(0x24, "Jupiter");
            this.m_redX.Images.SetKeyName(0x25, "Euphrosyne");
            this.m_redX.Images.SetKeyName(0x26, "Sinope");
            this.m_redX.Images.SetKeyName(0x27, "Himalia");
            this.m_redX.Images.SetKeyName(40, "Triton");
            this.m_redX.Images.SetKeyName(0x29, "Cordelia");
            this.m_redX.Images.SetKeyName(0x2a, "Pan");
            this.m_redX.Images.SetKeyName(0x2b, "Miranda");
            this.m_redX.Images.SetKeyName(0x2c, "Clymene");
            this.m_redX.Images.SetKeyName(0x2d, "asteroid");
            this.m_redX.Images.SetKeyName(0x2e, "Adrastea");
            this.m_redX.Images.SetKeyName(0x2f, "Iocaste");
            this.m_redX.Images.SetKeyName(0x30, "Kore");
            this.m_redX.Images.SetKeyName(0x31, "comet");
            this.m_redX.Images.SetKeyName(50, "Ceres");
            this.m_redX.Images.SetKeyName(0x33, "Chiron");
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
            this.m_planetIcons.Images.SetKeyName(0x10, "Titania");
            this.m_planetIcons.Images.SetKeyName(0x11, "Earth");
            this.m_planetIcons.Images.SetKeyName(0x12, "Charon");
            this.m_planetIcons.Images.SetKeyName(0x13, "Rhea");
            this.m_planetIcons.Images.SetKeyName(20, "Mimas");
            this.m_planetIcons.Images.SetKeyName(0x15, "Neso");
            this.m_planetIcons.Images.SetKeyName(0x16, "Binary");
            this.m_planetIcons.Images.SetKeyName(0x17, "Add dt");
            this.m_planetIcons.Images.SetKeyName(0x18, "Hydra");
            this.m_planetIcons.Images.SetKeyName(0x19, "Tethys");
            this.m_planetIcons.Images.SetKeyName(0x1a, "Phoebe");
            this.m_planetIcons.Images.SetKeyName(0x1b, "Edit dt");
            this.m_planetIcons.Images.SetKeyName(0x1c, "Oberon");
            this.m_planetIcons.Images.SetKeyName(0x1d, "Pasiphae");
            this.m_planetIcons.Images.SetKeyName(30, "Hermippe");
            this.m_planetIcons.Images.SetKeyName(0x1f, "Ariel");
            this.m_planetIcons.Images.SetKeyName(0x20, "Umbriel");
            this.m_planetIcons.Images.SetKeyName(0x21, "Phobos");
            this.m_planetIcons.Images.SetKeyName(0x22, "Psamathe");
            this.m_planetIcons.Images.SetKeyName(0x23, "Quaoar");
            this.m_planetIcons.Images.SetKeyName(0x24, "Jupiter");
            this.m_planetIcons.Images.SetKeyName(0x25, "Euphrosyne");
            this.m_planetIcons.Images.SetKeyName(0x26, "Sinope");
            this.m_planetIcons.Images.SetKeyName(0x27, "Himalia");
            this.m_planetIcons.Images.SetKeyName(40, "Triton");
            this.m_planetIcons.Images.SetKeyName(0x29, "Cordelia");
            this.m_planetIcons.Images.SetKeyName(0x2a, "Pan");
            this.m_planetIcons.Images.SetKeyName(0x2b, "Miranda");
            this.m_planetIcons.Images.SetKeyName(0x2c, "Clymene");
            this.m_planetIcons.Images.SetKeyName(0x2d, "asteroid");
            this.m_planetIcons.Images.SetKeyName(0x2e, "Adrastea");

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
            this.m_panelHelp.Location = new Point(0x2fb, 12);
            this.m_panelHelp.Name = "m_panel_help";
            this.m_panelHelp.Size = new Size(0x101, 430);
            this.m_panelHelp.TabIndex = 0x10;
            this.m_panelHelp.Visible = false;

            this.m_bullet3.AutoSize = true;
            this.m_bullet3.Font = new Font("Microsoft Sans Serif", 9.75f,
                 FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_bullet3.Location = new Point(0x11, 0x110);
            this.m_bullet3.Name = "m_label_bottom2";
            this.m_bullet3.Size = new Size(14, 0x10);
            this.m_bullet3.TabIndex = 8;
            this.m_bullet3.Text = "•";
            this.m_bullet2.AutoSize = true;
            this.m_bullet2.Font = new Font("Microsoft Sans Serif", 9.75f,
                FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_bullet2.Location = new Point(0x11, 0xe9);
            this.m_bullet2.Name = "m_label_bottom1";
            this.m_bullet2.Size = new Size(14, 0x10);
            this.m_bullet2.TabIndex = 7;
            this.m_bullet2.Text = "•";
            this.m_bullet1.AutoSize = true;
            this.m_bullet1.Font = new Font("Microsoft Sans Serif", 9.75f,
                    FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_bullet1.Location = new Point(0x11, 0xbb);
            this.m_bullet1.Name = "m_label_middle1";
            this.m_bullet1.Size = new Size(14, 0x10);
            this.m_bullet1.TabIndex = 6;
            this.m_bullet1.Text = "•";
            this.m_labelBottom3.Location = new Point(0x25, 270);
            this.m_labelBottom3.Name = "m_label_bottom3";
            this.m_labelBottom3.Size = new Size(210, 0x30);
            this.m_labelBottom3.TabIndex = 5;
            this.m_labelBottom3.Text = "You may edit the columns in a EvroVo data format (alpha only)";
            this.m_labelBottom2.Location = new Point(0x25, 0xe8);
            this.m_labelBottom2.Name = "m_label_bottom2";
            this.m_labelBottom2.Size = new Size(210, 0x30);
            this.m_labelBottom2.TabIndex = 4;
            this.m_labelBottom2.Text = "-Adding text after the columns.  This may override data!";
            this.m_labelMiddle1.Location = new Point(0x25, 0xb8);
            this.m_labelMiddle1.Name = "m_label_middle1";
            this.m_labelMiddle1.Size = new Size(210, 0x30);
            this.m_labelMiddle1.TabIndex = 3;
            this.m_labelMiddle1.Text = "sheet (Numbers may be deleted and cut)";
            this.m_labelTop2.Font = new Font("Microsoft Sans Serif", 8.25f,
                    FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_labelTop2.Location = new Point(11, 0x89);
            this.m_labelTop2.Name = "m_label_top2.label";
            this.m_labelTop2.Size = new Size(0xe4, 0x1c);
            this.m_labelTop2.TabIndex = 2;
           this.m_labelTop2.Text = "-Adding a new worksheet anywhere. Edit the text without touching the maxLabelWidth";
            this.m_labelTop1.Location = new Point(11, 0x38);
            this.m_labelTop1.Name = "m_label_top1";
            this.m_labelTop1.Size = new Size(0xec, 0x34);
            this.m_labelTop1.TabIndex = 1;
            this.m_labelTop1.Text = "You can't delete these values for the given context in a sheet that you are trying to import:";
            this.m_labelPermanent.AutoSize = true;
            this.m_labelPermanent.Font = new Font("Microsoft Sans Serif", 8.25f,
                 FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_labelPermanent.Location = new Point(8, 0x21);
            this.m_labelPermanent.Name = "m_label_permanent";
            this.m_labelPermanent.Size = new Size(0x67, 13);
            this.m_labelPermanent.TabIndex = 0;
            this.m_labelPermanent.Text = "Permanent values:";

            this.m_ok.Location = new Point(0x1c0, 0x1d7);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new Size(0x4b, 0x17);
            this.m_ok.TabIndex = 0x65;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new EventHandler(this.m_ok_Click);

            this.m_groupBox1.Controls.Add(this.m_dataTables);
            this.m_groupBox1.Controls.Add(this.m_removeDataTable);
            this.m_groupBox1.Font = new Font("Microsoft Sans Serif", 8.25f,
                  FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_groupBox1.Location = new Point(12, 12);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new Size(0x250, 170);
            this.m_groupBox1.TabIndex = 1;
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = "Alternative data grids";

            this.m_cancel.DialogResult = DialogResult.Cancel;
            this.m_cancel.Location = new Point(0x211, 0x1d7);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new Size(0x4b, 0x17);
            this.m_cancel.TabIndex = 0x66;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;

            m_editDataSet.Location = new Point(12, 0xbc);
            m_editDataSet.Mdt = null;
            m_editDataSet.Name = "dt";
            m_editDataSet.Size = new Size(0x253, 278);
            m_editDataSet.TabIndex = 4;

            base.AcceptButton = this.m_ok;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.m_cancel;
            base.ClientSize = new Size(0x268, 0x1fa);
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
