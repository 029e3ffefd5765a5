namespace PeldaRix
{
    partial class frmMyMap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser webBrowser1;
        public System.Windows.Forms.ComboBox cmbSavedMaps;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnPlot;

        #region Windows Form Designer generated code

        public frmMyMap()
        {
            InitializeComponent();

        }

        #endregion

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
            this.cmbSavedMaps = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPlot = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbSavedMaps
            // 
            this.cmbSavedMaps.FormattingEnabled = true;
            this.cmbSavedMaps.Location = new System.Drawing.Point(12, 46);
            this.cmbSavedMaps.Name = "cmbSavedMaps";
            this.cmbSavedMaps.Size = new System.Drawing.Size(294, 21);
            this.cmbSavedMaps.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Saved Maps:";
            // 
            // btnPlot
            // 
            this.btnPlot.Location = new System.Drawing.Point(186, 73);
            this.btnPlot.Name = "btnPlot";
            this.btnPlot.Size = new System.Drawing.Size(120, 27);
            this.btnPlot.TabIndex = 2;
            this.btnPlot.Text = "Plot...";
            this.btnPlot.UseVisualStyleBackColor = true;
            this.btnPlot.Click += new System.EventHandler(this.btnPlot_Click);
            // 
            // frmMyMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 262);
            this.Controls.Add(this.btnPlot);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbSavedMaps);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmMyMap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MyMap Control";
            this.Load += new System.EventHandler(this.frmMyMap_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
