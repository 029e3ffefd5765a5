using System;
using System.Windows.Forms;


namespace PeldaRix
{
    public partial class frmGeo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets the cancel flag before closing, so a geocoding loop that checks it can stop at its
        /// next row instead of running on after the dialog is gone.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancel = true;
            this.Close();
        }

        private void dataGridView1_DataSourceChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                // Sorting is turned off so the preview keeps the worksheet's row order.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (Globals.ThisAddIn.evrovoGeocoder.ShowConfigurationUI() == System.Windows.Forms.DialogResult.OK)
            {
                // The geocoder is fetched again from the provider after the configuration is
                // accepted, so the settings just entered take effect.
                Globals.ThisAddIn.evrovoGeocoder = Globals.ThisAddIn.geocodeProvider.GetProvider();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblAdminRegion = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbLocality = new System.Windows.Forms.ComboBox();
            this.cmbPostcode = new System.Windows.Forms.ComboBox();
            this.cmbAdminRegion = new System.Windows.Forms.ComboBox();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.cmbStreetAdd1 = new System.Windows.Forms.ComboBox();
            this.chkHeaders = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbStreetAdd2 = new System.Windows.Forms.ComboBox();
            this.cmbStreetAdd3 = new System.Windows.Forms.ComboBox();
            this.chkUse3LineAddresses = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnConfig = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSelectHeaders
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(9, 19);
            this.label7.Name = "lblSelectHeaders";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 24;
            this.label7.Text = "1. Select Columns";
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 35);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(847, 128);
            this.dataGridView1.TabIndex = 10;
            this.dataGridView1.TabStop = false;
            this.dataGridView1.DataSourceChanged += new System.EventHandler(this.dataGridView1_DataSourceChanged);
            // 
            // lblPostcode
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 310);
            this.label8.Name = "lblPostcode";
            this.label8.Size = new System.Drawing.Size(43, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Country";
            // 
            // lblStreetAdd1
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 283);
            this.label9.Name = "lblStreetAdd1";
            this.label9.Size = new System.Drawing.Size(100, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Country/Region Col";
            // 
            // lblAdminRegion
            // 
            this.lblAdminRegion.AutoSize = true;
            this.lblAdminRegion.Location = new System.Drawing.Point(11, 256);
            this.lblAdminRegion.Name = "lblAdminRegion";
            this.lblAdminRegion.Size = new System.Drawing.Size(181, 13);
            this.lblAdminRegion.TabIndex = 20;
            this.lblAdminRegion.Text = "State/Prov/County Postcode Col";
            // 
            // lblLocality
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 229);
            this.label11.Name = "lblLocality";
            this.label11.Size = new System.Drawing.Size(101, 13);
            this.label11.TabIndex = 19;
            this.label11.Text = "Suburb/Locality Col";
            // 
            // lblCountry
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 202);
            this.label12.Name = "lblCountry";
            this.label12.Size = new System.Drawing.Size(76, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Street Line 1 Col";
            // 
            // cmbLocality
            // 
            this.cmbLocality.FormattingEnabled = true;
            this.cmbLocality.Location = new System.Drawing.Point(226, 226);
            this.cmbLocality.Name = "cmbLocality";
            this.cmbLocality.Size = new System.Drawing.Size(207, 21);
            this.cmbLocality.TabIndex = 5;
            // 
            // cmbPostcode
            // 
            this.cmbPostcode.FormattingEnabled = true;
            this.cmbPostcode.Location = new System.Drawing.Point(226, 280);
            this.cmbPostcode.Name = "cmbPostcode";
            this.cmbPostcode.Size = new System.Drawing.Size(207, 21);
            this.cmbPostcode.TabIndex = 7;
            // 
            // cmbAdminRegion
            // 
            this.cmbAdminRegion.FormattingEnabled = true;
            this.cmbAdminRegion.Location = new System.Drawing.Point(226, 253);
            this.cmbAdminRegion.Name = "cmbAdminRegion";
            this.cmbAdminRegion.Size = new System.Drawing.Size(207, 21);
            this.cmbAdminRegion.TabIndex = 6;
            // 
            // cmbCountry
            // 
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Location = new System.Drawing.Point(226, 307);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(207, 21);
            this.cmbCountry.TabIndex = 8;
            // 
            // cmbStreetAdd1
            // 
            this.cmbStreetAdd1.FormattingEnabled = true;
            this.cmbStreetAdd1.Location = new System.Drawing.Point(226, 199);
            this.cmbStreetAdd1.Name = "cmbStreetAdd1";
            this.cmbStreetAdd1.Size = new System.Drawing.Size(207, 21);
            this.cmbStreetAdd1.TabIndex = 2;
            // 
            // ckcBatch
            // 
            this.chkHeaders.AutoSize = true;
            this.chkHeaders.Checked = true;
            this.chkHeaders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHeaders.Location = new System.Drawing.Point(12, 169);
            this.chkHeaders.Name = "ckcBatch";
            this.chkHeaders.Size = new System.Drawing.Size(191, 17);
            this.chkHeaders.TabIndex = 1;
            this.chkHeaders.Text = "2. Select Geocoding Address Type";
            this.chkHeaders.UseVisualStyleBackColor = true;
            this.chkHeaders.CheckedChanged += new System.EventHandler(this.ckcBatch_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(704, 329);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ProgressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(68, 337);
            this.progressBar1.Name = "ProgressBar1";
            this.progressBar1.Size = new System.Drawing.Size(531, 13);
            this.progressBar1.TabIndex = 29;
            this.progressBar1.Visible = false;
            // 
            // lblOutOf
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(608, 337);
            this.label3.Name = "lblOutOf";
            this.label3.Size = new System.Drawing.Size(16, 13);
            this.label3.TabIndex = 30;
            this.label3.Text = "...";
            this.label3.Visible = false;
            // 
            // cmbStreetAdd2
            // 
            this.cmbStreetAdd2.FormattingEnabled = true;
            this.cmbStreetAdd2.Location = new System.Drawing.Point(439, 199);
            this.cmbStreetAdd2.Name = "cmbStreetAdd2";
            this.cmbStreetAdd2.Size = new System.Drawing.Size(207, 21);
            this.cmbStreetAdd2.TabIndex = 3;
            // 
            // cmbStreetAdd3
            // 
            this.cmbStreetAdd3.FormattingEnabled = true;
            this.cmbStreetAdd3.Location = new System.Drawing.Point(652, 199);
            this.cmbStreetAdd3.Name = "cmbStreetAdd3";
            this.cmbStreetAdd3.Size = new System.Drawing.Size(207, 21);
            this.cmbStreetAdd3.TabIndex = 4;
            // 
            // chkUse3LineAddresses
            // 
            this.chkUse3LineAddresses.AutoSize = true;
            this.chkUse3LineAddresses.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkUse3LineAddresses.Location = new System.Drawing.Point(687, 12);
            this.chkUse3LineAddresses.Name = "chkUse3LineAddresses";
            this.chkUse3LineAddresses.Size = new System.Drawing.Size(172, 17);
            this.chkUse3LineAddresses.TabIndex = 0;
            this.chkUse3LineAddresses.Text = "Use 3-line address structure";
            this.chkUse3LineAddresses.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkUse3LineAddresses.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(784, 329);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblTotal
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(11, 337);
            this.lblProgress.Name = "lblTotal";
            this.lblProgress.Size = new System.Drawing.Size(51, 13);
            this.lblProgress.TabIndex = 31;
            this.lblProgress.Text = "Progress";
            this.lblProgress.Visible = false;
            // 
            // btnConnect
            // 
            this.btnConfig.Location = new System.Drawing.Point(782, 283);
            this.btnConfig.Name = "btnConnect";
            this.btnConfig.Size = new System.Drawing.Size(75, 23);
            this.btnConfig.TabIndex = 9;
            this.btnConfig.Text = "Connect";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Visible = false;
            this.btnConfig.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // frmGeo
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(869, 364);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chkUse3LineAddresses);
            this.Controls.Add(this.cmbStreetAdd3);
            this.Controls.Add(this.cmbStreetAdd2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkHeaders);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblAdminRegion);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cmbLocality);
            this.Controls.Add(this.cmbPostcode);
            this.Controls.Add(this.cmbAdminRegion);
            this.Controls.Add(this.cmbCountry);
            this.Controls.Add(this.cmbStreetAdd1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Batch Geocode";
            this.Load += new System.EventHandler(this.frmGeo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
