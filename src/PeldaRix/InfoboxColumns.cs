/*
 * A modal picker that maps up to five display fields to spreadsheet columns, each as a data column
 * plus a display-name column. The fields are URL/title, then four numbered pairs. All ten
 * drop-downs list the caller's AvailableColumns, and index 0 means unset. SelectedColumns carries
 * the choices as a comma-separated string of "data/name" index pairs. Load parses that string into
 * the boxes, and OK rebuilds it from them, so the caller presets it, shows the dialog and reads it
 * back after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    public class InfoboxColumns : System.Windows.Forms.Form
    {

        private IContainer components;

        private Button ok;

        private Button cancel;

        private Label label1;

        /// <summary>
        /// Holds pairs in order: URL/title, then boxes 1 to 4. An unset pair is written as "/" or
        /// left empty. For example, "2/3,,5/1," sets URL 2 and title 3, and sets box 2 to 5 with
        /// name 1.
        /// </summary>
        public string SelectedColumns;

        /// <summary>
        /// Every drop-down gets the same items, so all ten share one Items.Count.
        /// </summary>
        public List<string> AvailableColumns;

        private ComboBox cbUrlColumn;
        private ComboBox cbTitleColumn;

        private Label label2;

        private ComboBox cbDesColumn;

        private ComboBox cbDesName;

        private ComboBox cbImgColumn;

        private ComboBox cbImgName;

        private ComboBox cbLink1Column;

        private ComboBox cbLink1Name;

        private ComboBox cbLink2Column;

        private ComboBox cbLink2Name;

        private Label label3;

        private Label label5;

        public InfoboxColumns()
        {
            this.InitializeComponent();
            this.AvailableColumns = new List<string>();
        }

        private void InfoboxColumns_Load(object sender, EventArgs e)
        {
            // Any exception, such as non-numeric text or an empty list making SelectedIndex = 0
            // throw, ends the restore silently and keeps the selections made so far.
            try
            {
                for (int i = 0; i < this.AvailableColumns.Count; i++)
                {
                    this.cbUrlColumn.Items.Add(this.AvailableColumns[i]);
                    this.cbTitleColumn.Items.Add(this.AvailableColumns[i]);
                    this.cbDesColumn.Items.Add(this.AvailableColumns[i]);
                    this.cbDesName.Items.Add(this.AvailableColumns[i]);
                    this.cbImgColumn.Items.Add(this.AvailableColumns[i]);
                    this.cbImgName.Items.Add(this.AvailableColumns[i]);
                    this.cbLink1Column.Items.Add(this.AvailableColumns[i]);
                    this.cbLink1Name.Items.Add(this.AvailableColumns[i]);
                    this.cbLink2Column.Items.Add(this.AvailableColumns[i]);
                    this.cbLink2Name.Items.Add(this.AvailableColumns[i]);

                }
                // Every box starts at index 0, the unset value that ok_Click turns into empty
                // pairs.
                this.cbUrlColumn.SelectedIndex = this.cbTitleColumn.SelectedIndex = this.cbDesColumn.SelectedIndex = this.cbDesName.SelectedIndex = this.cbImgColumn.SelectedIndex = this.cbImgName.SelectedIndex = this.cbLink1Column.SelectedIndex = this.cbLink1Name.SelectedIndex = this.cbLink2Column.SelectedIndex = this.cbLink2Name.SelectedIndex = 0;
                if (this.SelectedColumns != "")
                {
                    // Tracing "2/3,,5/1," gives the pairs "2/3", "", "5/1" and "". Empty pairs and
                    // "/" pairs have no numbers, so those boxes stay at 0.
                    string[] tmpCols = this.SelectedColumns.Split(',');
                    for (int i = 0; i <= tmpCols.GetUpperBound(0); i++)
                    {
                        string[] selItem = tmpCols[i].Split('/');
                        if (i == 0)
                        {
                            // Indexes at or beyond the item count are skipped rather than set.
                            if (selItem[0] != "" && Convert.ToInt32(selItem[0]) < this.cbUrlColumn.Items.Count)
                            {
                                this.cbUrlColumn.SelectedIndex = Convert.ToInt32(selItem[0]);
                            }
                            if (selItem.GetUpperBound(0) > 0)
                            {
                                // This compares against the URL box's count, which equals the
                                // title box's because both hold the same items.
                                if (selItem[1] != "" && Convert.ToInt32(selItem[1])< this.cbUrlColumn.Items.Count)
                                {
                                    this.cbTitleColumn.SelectedIndex = Convert.ToInt32(selItem[1]);
                                }
                            }
                        }
                        else
                        {
                            if (selItem[0] != "")
                            {
                                // Pairs 1 to 4 reach their boxes by the Name set in
                                // InitializeComponent, not by field. A fifth pair finds no
                                // control, so indexing [0] throws and the catch ends the loop.
                                ComboBox col = (ComboBox)this.Controls.Find("cbColumn" + i, false)[0];
                                if (Convert.ToInt32(selItem[0]) < col.Items.Count)
                                {
                                    col.SelectedIndex = Convert.ToInt32(selItem[0]);
                                }
                            }
                            if (selItem.GetUpperBound(0) > 0)
                            {
                                if (selItem[1] != "")
                                {
                                    ComboBox col = (ComboBox)this.Controls.Find("cbColumn" + i + "Name", false)[0];
                                    if (Convert.ToInt32(selItem[1]) < col.Items.Count)
                                    {
                                        col.SelectedIndex = Convert.ToInt32(selItem[1]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Enter also runs this because it is the AcceptButton. If a step throws, the dialog stays
        /// open and SelectedColumns may be left partly built.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the pair "url/title," and turns an all-unset "0/0" into a bare "/", e.g.
                // indexes 0 and 0 give "/,", while 10 and 0 stay "10/0,".
                this.SelectedColumns = (this.cbUrlColumn.SelectedIndex == 0 && this.cbTitleColumn.SelectedIndex == 0 ? "/" : this.cbUrlColumn.SelectedIndex + "/" + this.cbTitleColumn.SelectedIndex) + ",";
                // The range 1 to 4 matches the designer names cbColumn1 to cbColumn4 and their
                // Name twins.
                for (int i = 1; i < 5; i++)
                {
                    ComboBox colIndex = (ComboBox)this.Controls.Find("cbColumn" + i, false)[0];
                    ComboBox colName = (ComboBox)this.Controls.Find("cbColumn" + i + "Name", false)[0];
                    this.SelectedColumns += colIndex.SelectedIndex + "/" + colName.SelectedIndex + ",";
                }
                // Empties unset "0/0" pairs so later pairs keep their positions, then drops the
                // trailing empty ones; e.g. "2/3,0/0,5/1,0/0,0/0," becomes "2/3,,5/1,".
                this.SelectedColumns = this.SelectedColumns.Replace(",0/0", ",");
                this.SelectedColumns = this.SelectedColumns.TrimEnd(',') + ",";
                // Collapses any doubled slash.
                this.SelectedColumns = this.SelectedColumns.Replace("//", "/");

                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            catch
            {
            }  
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Load and ok_Click find the four numbered pairs through the Name values "cbColumn1" to
        /// "cbColumn4Name" assigned here, so renaming those names breaks both lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cbUrlColumn = new ComboBox();
            this.cbTitleColumn = new ComboBox();
            this.label2 = new Label();
            this.cbDesColumn = new ComboBox();
            this.cbDesName = new ComboBox();
            this.cbImgColumn = new ComboBox();
            this.cbImgName = new ComboBox();
            this.cbLink1Column = new ComboBox();
            this.cbLink1Name = new ComboBox();
            this.cbLink2Column = new ComboBox();
            this.cbLink2Name = new ComboBox();
            this.ok = new Button();
            this.cancel = new Button();
            this.label3 = new Label();
            this.label5 = new Label();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 32);
            this.label1.Name = "label1";
            this.label1.Size = new Size(30, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "URL:";
            this.cbUrlColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUrlColumn.FormattingEnabled = true;
            this.cbUrlColumn.Location = new Point(52, 28);
            this.cbUrlColumn.Name = "cbUrlColumn";
            this.cbUrlColumn.Size = new Size(156, 21);
            this.cbUrlColumn.TabIndex = 1;
            this.cbTitleColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTitleColumn.FormattingEnabled = true;
            this.cbTitleColumn.Location = new Point(230, 28);
            this.cbTitleColumn.Name = "cbTitleColumn";
            this.cbTitleColumn.Size = new Size(156, 21);
            this.cbTitleColumn.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 64);
            this.label2.Name = "label2";
            this.label2.Size = new Size(36, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Des1:";
            this.cbDesColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDesColumn.FormattingEnabled = true;
            this.cbDesColumn.Location = new Point(52, 60);
            this.cbDesColumn.Name = "cbColumn1";
            this.cbDesColumn.Size = new Size(156, 21);
            this.cbDesColumn.TabIndex = 4;
            this.cbDesName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDesName.FormattingEnabled = true;
            this.cbDesName.Location = new Point(230, 60);
            this.cbDesName.Name = "cbColumn1Name";
            this.cbDesName.Size = new Size(156, 21);
            this.cbDesName.TabIndex = 5;
            this.cbImgColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbImgColumn.FormattingEnabled = true;
            this.cbImgColumn.Location = new Point(52, 87);
            this.cbImgColumn.Name = "cbColumn2";
            this.cbImgColumn.Size = new Size(156, 21);
            this.cbImgColumn.TabIndex = 6;
            this.cbImgName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbImgName.FormattingEnabled = true;
            this.cbImgName.Location = new Point(230, 87);
            this.cbImgName.Name = "cbColumn2Name";
            this.cbImgName.Size = new Size(156, 21);
            this.cbImgName.TabIndex = 7;
            this.cbLink1Column.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLink1Column.FormattingEnabled = true;
            this.cbLink1Column.Location = new Point(52, 114);
            this.cbLink1Column.Name = "cbColumn3";
            this.cbLink1Column.Size = new Size(156, 21);
            this.cbLink1Column.TabIndex = 8;
            this.cbLink1Name.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLink1Name.FormattingEnabled = true;
            this.cbLink1Name.Location = new Point(230, 114);
            this.cbLink1Name.Name = "cbColumn3Name";
            this.cbLink1Name.Size = new Size(156, 21);
            this.cbLink1Name.TabIndex = 9;
            this.cbLink2Column.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLink2Column.FormattingEnabled = true;
            this.cbLink2Column.Location = new Point(52, 141);
            this.cbLink2Column.Name = "cbColumn4";
            this.cbLink2Column.Size = new Size(156, 21);
            this.cbLink2Column.TabIndex = 10;
            this.cbLink2Name.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLink2Name.FormattingEnabled = true;
            this.cbLink2Name.Location = new Point(230, 141);
            this.cbLink2Name.Name = "cbColumn4Name";
            this.cbLink2Name.Size = new Size(156, 21);
            this.cbLink2Name.TabIndex = 11;
            this.ok.Location = new Point(229, 178);
            this.ok.Name = "ok";
            this.ok.Size = new Size(75, 23);
            this.ok.TabIndex = 101;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new EventHandler(this.ok_Click);
            this.cancel.DialogResult = DialogResult.Cancel;
            this.cancel.Location = new Point(312, 178);
            this.cancel.Name = "cancel";
            this.cancel.Size = new Size(75, 23);
            this.cancel.TabIndex = 102;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(87, 9);
            this.label3.Name = "label3";
            this.label3.Size = new Size(79, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Data Colummns";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(259, 9);
            this.label5.Name = "label5";
            this.label5.Size = new Size(89, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Display Name(s)";
            base.AcceptButton = this.ok;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancel;
            base.ClientSize = new Size(399, 215);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.cancel);
            base.Controls.Add(this.ok);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.cbLink2Name);
            base.Controls.Add(this.cbLink2Column);
            base.Controls.Add(this.cbLink1Name);
            base.Controls.Add(this.cbLink1Column);
            base.Controls.Add(this.cbImgName);
            base.Controls.Add(this.cbImgColumn);
            base.Controls.Add(this.cbDesName);
            base.Controls.Add(this.cbDesColumn);
            base.Controls.Add(this.cbTitleColumn);
            base.Controls.Add(this.cbUrlColumn);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "UseHyperlinkInfoboxFrm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Use Mouseover Image & Links";
            base.Load += new EventHandler(this.InfoboxColumns_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
