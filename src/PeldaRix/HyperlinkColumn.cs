/*
 * A modal picker for which of the caller's columns holds link URLs. The caller fills
 * AvailableColumns and may preset SelectedColumn. On load the list is copied into the drop-down
 * and that index is selected. OK writes the chosen index back and returns DialogResult.OK. Cancel
 * closes without touching SelectedColumn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    public class HyperlinkColumn : System.Windows.Forms.Form
    {
        private IContainer components;

        private Button ok;

        private Button cancel;

        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Holds the drop-down index, which is also the position in AvailableColumns. It must be -1
        /// or below AvailableColumns.Count when the form loads, since an out-of-range SelectedIndex
        /// throws.
        /// </summary>
        public int SelectedColumn;

        public List<string> AvailableColumns;

        private ComboBox cbHyperlinkColumn;

        public HyperlinkColumn()
        {
            this.InitializeComponent();
            this.AvailableColumns = new List<string>();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Index 0 (the first available entry) and -1 (nothing chosen) both count as no column,
            // so only picks of 1 or higher are accepted.
            if (this.cbHyperlinkColumn.SelectedIndex < 1)
            {
                MessageBox.Show("No Column selected", "Use Hyperlinks", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.SelectedColumn = this.cbHyperlinkColumn.SelectedIndex;
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void HyperlinkColumn_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < this.AvailableColumns.Count; i++)
            {
                this.cbHyperlinkColumn.Items.Add(this.AvailableColumns[i]);
            }
            this.cbHyperlinkColumn.SelectedIndex = this.SelectedColumn;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ok = new Button();
            this.cancel = new Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbHyperlinkColumn = new ComboBox();
            base.SuspendLayout();
            this.ok.Location = new Point(258, 25);
            this.ok.Name = "ok";
            this.ok.Size = new Size(75, 23);
            this.ok.TabIndex = 101;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new EventHandler(this.ok_Click);
            this.cancel.DialogResult = DialogResult.Cancel;
            this.cancel.Location = new Point(258, 54);
            this.cancel.Name = "cancel";
            this.cancel.Size = new Size(75, 23);
            this.cancel.TabIndex = 102;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.label1.Location = new Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(227, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "Column containing link URL";
            this.cbHyperlinkColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbHyperlinkColumn.FormattingEnabled = true;
            this.cbHyperlinkColumn.Location = new Point(16, 56);
            this.cbHyperlinkColumn.Name = "cbHyperlinkColumn";
            this.cbHyperlinkColumn.Size = new Size(224, 21);
            this.cbHyperlinkColumn.TabIndex = 1;
            base.AcceptButton = this.ok;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancel;
            base.ClientSize = new Size(348, 93);
            base.Controls.Add(this.cbHyperlinkColumn);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.cancel);
            base.Controls.Add(this.ok);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "UseHyperlinkColumnFrm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Use Hyperlinks";
            base.Load += new EventHandler(this.HyperlinkColumn_Load);
            base.ResumeLayout(false);
        }
    }
}
