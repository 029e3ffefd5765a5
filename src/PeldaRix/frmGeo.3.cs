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
            D87wGWRL2k = true;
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
            if (ThisAddIn.evrovoGeocoder.ShowConfigurationUI() == System.Windows.Forms.DialogResult.OK)
            {
                // The geocoder is fetched again from the provider after the configuration is
                // accepted, so the settings just entered take effect.
                ThisAddIn.evrovoGeocoder = ThisAddIn.geocodeProvider.GetProvider();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (zQrwAwOYT2 != null))
            {
                zQrwAwOYT2.Dispose();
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
            this.ywDwv6t1I9 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.wi9wTEJC9N = new System.Windows.Forms.Label();
            this.a8Iw7qKCJP = new System.Windows.Forms.Label();
            this.PyCwOSIDMq = new System.Windows.Forms.Label();
            this.J3FwNOn0kp = new System.Windows.Forms.Label();
            this.oT3wLjreSC = new System.Windows.Forms.Label();
            this.cmbLocality = new System.Windows.Forms.ComboBox();
            this.cmbPostcode = new System.Windows.Forms.ComboBox();
            this.cmbAdminRegion = new System.Windows.Forms.ComboBox();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.cmbStreetAdd1 = new System.Windows.Forms.ComboBox();
            this.yddwJ7b0ML = new System.Windows.Forms.CheckBox();
            this.sPgwkkXP79 = new System.Windows.Forms.Button();
            this.IUewC8DBK2 = new System.Windows.Forms.ProgressBar();
            this.zyGwiivld1 = new System.Windows.Forms.Label();
            this.cmbStreetAdd2 = new System.Windows.Forms.ComboBox();
            this.cmbStreetAdd3 = new System.Windows.Forms.ComboBox();
            this.MEewRkWplt = new System.Windows.Forms.CheckBox();
            this.UAuwXYx1T8 = new System.Windows.Forms.Button();
            this.agyw5L24nZ = new System.Windows.Forms.Label();
            this.T0xwS8pfvR = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSelectHeaders
            // 
            this.ywDwv6t1I9.AutoSize = true;
            this.ywDwv6t1I9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ywDwv6t1I9.Location = new System.Drawing.Point(9, 19);
            this.ywDwv6t1I9.Name = "lblSelectHeaders";
            this.ywDwv6t1I9.Size = new System.Drawing.Size(88, 13);
            this.ywDwv6t1I9.TabIndex = 24;
            this.ywDwv6t1I9.Text = "1. Select Columns";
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
            this.wi9wTEJC9N.AutoSize = true;
            this.wi9wTEJC9N.Location = new System.Drawing.Point(11, 310);
            this.wi9wTEJC9N.Name = "lblPostcode";
            this.wi9wTEJC9N.Size = new System.Drawing.Size(43, 13);
            this.wi9wTEJC9N.TabIndex = 22;
            this.wi9wTEJC9N.Text = "Country";
            // 
            // lblStreetAdd1
            // 
            this.a8Iw7qKCJP.AutoSize = true;
            this.a8Iw7qKCJP.Location = new System.Drawing.Point(11, 283);
            this.a8Iw7qKCJP.Name = "lblStreetAdd1";
            this.a8Iw7qKCJP.Size = new System.Drawing.Size(100, 13);
            this.a8Iw7qKCJP.TabIndex = 21;
            this.a8Iw7qKCJP.Text = "Country/Region Col";
            // 
            // lblAdminRegion
            // 
            this.PyCwOSIDMq.AutoSize = true;
            this.PyCwOSIDMq.Location = new System.Drawing.Point(11, 256);
            this.PyCwOSIDMq.Name = "lblAdminRegion";
            this.PyCwOSIDMq.Size = new System.Drawing.Size(181, 13);
            this.PyCwOSIDMq.TabIndex = 20;
            this.PyCwOSIDMq.Text = "State/Prov/County Postcode Col";
            // 
            // lblLocality
            // 
            this.J3FwNOn0kp.AutoSize = true;
            this.J3FwNOn0kp.Location = new System.Drawing.Point(11, 229);
            this.J3FwNOn0kp.Name = "lblLocality";
            this.J3FwNOn0kp.Size = new System.Drawing.Size(101, 13);
            this.J3FwNOn0kp.TabIndex = 19;
            this.J3FwNOn0kp.Text = "Suburb/Locality Col";
            // 
            // lblCountry
            // 
            this.oT3wLjreSC.AutoSize = true;
            this.oT3wLjreSC.Location = new System.Drawing.Point(11, 202);
            this.oT3wLjreSC.Name = "lblCountry";
            this.oT3wLjreSC.Size = new System.Drawing.Size(76, 13);
            this.oT3wLjreSC.TabIndex = 18;
            this.oT3wLjreSC.Text = "Street Line 1 Col";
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
            this.yddwJ7b0ML.AutoSize = true;
            this.yddwJ7b0ML.Checked = true;
            this.yddwJ7b0ML.CheckState = System.Windows.Forms.CheckState.Checked;
            this.yddwJ7b0ML.Location = new System.Drawing.Point(12, 169);
            this.yddwJ7b0ML.Name = "ckcBatch";
            this.yddwJ7b0ML.Size = new System.Drawing.Size(191, 17);
            this.yddwJ7b0ML.TabIndex = 1;
            this.yddwJ7b0ML.Text = "2. Select Geocoding Address Type";
            this.yddwJ7b0ML.UseVisualStyleBackColor = true;
            this.yddwJ7b0ML.CheckedChanged += new System.EventHandler(this.ckcBatch_CheckedChanged);
            // 
            // btnOk
            // 
            this.sPgwkkXP79.Location = new System.Drawing.Point(704, 329);
            this.sPgwkkXP79.Name = "btnOk";
            this.sPgwkkXP79.Size = new System.Drawing.Size(74, 23);
            this.sPgwkkXP79.TabIndex = 10;
            this.sPgwkkXP79.Text = "Ok";
            this.sPgwkkXP79.UseVisualStyleBackColor = true;
            this.sPgwkkXP79.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ProgressBar1
            // 
            this.IUewC8DBK2.Location = new System.Drawing.Point(68, 337);
            this.IUewC8DBK2.Name = "ProgressBar1";
            this.IUewC8DBK2.Size = new System.Drawing.Size(531, 13);
            this.IUewC8DBK2.TabIndex = 29;
            this.IUewC8DBK2.Visible = false;
            // 
            // lblOutOf
            // 
            this.zyGwiivld1.AutoSize = true;
            this.zyGwiivld1.Location = new System.Drawing.Point(608, 337);
            this.zyGwiivld1.Name = "lblOutOf";
            this.zyGwiivld1.Size = new System.Drawing.Size(16, 13);
            this.zyGwiivld1.TabIndex = 30;
            this.zyGwiivld1.Text = "...";
            this.zyGwiivld1.Visible = false;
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
            this.MEewRkWplt.AutoSize = true;
            this.MEewRkWplt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MEewRkWplt.Location = new System.Drawing.Point(687, 12);
            this.MEewRkWplt.Name = "chkUse3LineAddresses";
            this.MEewRkWplt.Size = new System.Drawing.Size(172, 17);
            this.MEewRkWplt.TabIndex = 0;
            this.MEewRkWplt.Text = "Use 3-line address structure";
            this.MEewRkWplt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MEewRkWplt.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.UAuwXYx1T8.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.UAuwXYx1T8.Location = new System.Drawing.Point(784, 329);
            this.UAuwXYx1T8.Name = "btnCancel";
            this.UAuwXYx1T8.Size = new System.Drawing.Size(75, 23);
            this.UAuwXYx1T8.TabIndex = 11;
            this.UAuwXYx1T8.Text = "Cancel";
            this.UAuwXYx1T8.UseVisualStyleBackColor = true;
            this.UAuwXYx1T8.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblTotal
            // 
            this.agyw5L24nZ.AutoSize = true;
            this.agyw5L24nZ.Location = new System.Drawing.Point(11, 337);
            this.agyw5L24nZ.Name = "lblTotal";
            this.agyw5L24nZ.Size = new System.Drawing.Size(51, 13);
            this.agyw5L24nZ.TabIndex = 31;
            this.agyw5L24nZ.Text = "Progress";
            this.agyw5L24nZ.Visible = false;
            // 
            // btnConnect
            // 
            this.T0xwS8pfvR.Location = new System.Drawing.Point(782, 283);
            this.T0xwS8pfvR.Name = "btnConnect";
            this.T0xwS8pfvR.Size = new System.Drawing.Size(75, 23);
            this.T0xwS8pfvR.TabIndex = 9;
            this.T0xwS8pfvR.Text = "Connect";
            this.T0xwS8pfvR.UseVisualStyleBackColor = true;
            this.T0xwS8pfvR.Visible = false;
            this.T0xwS8pfvR.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // frmGeo
            // 
            this.AcceptButton = this.sPgwkkXP79;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.UAuwXYx1T8;
            this.ClientSize = new System.Drawing.Size(869, 364);
            this.Controls.Add(this.T0xwS8pfvR);
            this.Controls.Add(this.agyw5L24nZ);
            this.Controls.Add(this.UAuwXYx1T8);
            this.Controls.Add(this.MEewRkWplt);
            this.Controls.Add(this.cmbStreetAdd3);
            this.Controls.Add(this.cmbStreetAdd2);
            this.Controls.Add(this.zyGwiivld1);
            this.Controls.Add(this.IUewC8DBK2);
            this.Controls.Add(this.sPgwkkXP79);
            this.Controls.Add(this.yddwJ7b0ML);
            this.Controls.Add(this.ywDwv6t1I9);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.wi9wTEJC9N);
            this.Controls.Add(this.a8Iw7qKCJP);
            this.Controls.Add(this.PyCwOSIDMq);
            this.Controls.Add(this.J3FwNOn0kp);
            this.Controls.Add(this.oT3wLjreSC);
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
