/*
 * Shows an Excel selection in a read-only grid and gathers the settings for saving it as an
 * EvrovoDataTable. The caller sets SelectedData and sheet before the form loads. Load trims the
 * selection to the sheet's used range, previews at most 20 rows through BuildDataTable, and hands
 * a new EvrovoDataTable to editDataSet1. The headings checkbox rebuilds the preview. OK validates
 * and saves that same table through editDataSet1. If the active workbook is not xlsx, xlsm or
 * xlsb, OK then offers a Save As in one of those formats before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Core;
using Evrovo.Utility;
using Microsoft.VisualBasic;
using System.IO;
using PeldaRix;
using DataTable = System.Data.DataTable;

namespace PeldaRix
{
    /// <summary>
    /// Dialog that previews a worksheet selection, builds a EvrovoDataTable from it for
    /// editDataSet1 and, on OK, saves it and offers to resave a workbook whose format is not xlsx,
    /// xlsm or xlsb.
    /// </summary>
    public class frmAddData : Form
    {

        #region variables

        /// <summary>
        /// Gets or sets the range of selected cells.
        /// </summary>
        /// <value>
        /// The selected data.
        /// </value>
        public Range SelectedData;

        /// <summary>
        /// Gets or sets the sheet.
        /// </summary>
        /// <value>
        /// The sheet.
        /// </value>
        public String sheet;

        /// <summary>
        /// Gets or sets the workbook name.
        /// </summary>
        /// <value>
        /// The workbook name.
        /// </value>
        public String workbook;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.CheckBox chkFirstRowHeadings;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlHelp;
        private System.Windows.Forms.Label lblHelpText;
        private System.Windows.Forms.Label lblHelpTitle;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Holds the EvrovoDataTable built in Load until btnOK_Click reads it back through Mdt.
        /// </summary>
        private EditDataSet editDataSet1;

        #endregion

        /// <summary>
        /// SelectedData and sheet must be assigned before the form is shown, because Load reads
        /// both. A missing value surfaces as an exception message from Load's catch.
        /// </summary>
        public frmAddData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Load event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void frmAddData_Load(object sender, EventArgs e)
        {
            try
            {
                // Looks the sheet up by name in the active workbook and uses its used range as the
                // bounds for trimming the selection below.
                Microsoft.Office.Tools.Excel.Worksheet s = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[sheet]);
                Range r = s.UsedRange;

                if (SelectedData.Row + SelectedData.Rows.Count > r.Row + r.Rows.Count)
                {
                    // The selection is cut at the used range's last row; the top-left corner of
                    // the selection stays where it is. For example, a whole-column selection
                    // against used rows 3 to 42 becomes rows 1 to 42.
                    SelectedData = SelectedData.Resize[r.Row + r.Rows.Count - SelectedData.Row];
                }

                // Both sides are one past the last column. For a selection from column B (2)
                // against used columns A to E (1 + 5 = 6), the width becomes 6 - 2 = 4, so B to E.
                if (SelectedData.Column + SelectedData.Columns.Count > r.Column + r.Columns.Count)
                {
                    SelectedData = SelectedData.Resize[SelectedData.Rows.Count, r.Column + r.Columns.Count - SelectedData.Column];
                }

                // Only the preview is cut to 20 rows; SelectedData keeps its full size and is what
                // gets saved as the data range.
                Range sd = SelectedData;
                if (SelectedData.Rows.Count > 20)
                {
                    sd = SelectedData.Resize[20, SelectedData.Columns.Count];
                }
                else if (SelectedData.Rows.Count == 1)
                {
                    // A single row cannot be both headings and data, so the option is switched off
                    // and locked. Clearing Checked raises CheckedChanged, which rebuilds the grid
                    // once before the line below sets it again.
                    chkFirstRowHeadings.Checked = chkFirstRowHeadings.Enabled = false;
                }

                // preview data
                DataTable dt = BuildDataTable(sd, chkFirstRowHeadings.Checked);

                // Assigning the source raises DataSourceChanged, handled below to turn off column
                // sorting.
                dataGridView1.DataSource = dt;

                // create EvrovoDataTable
                EvrovoDataTable mdt = new EvrovoDataTable();
                mdt.sheet = this.sheet;
                // Passing Type.Missing for the first two arguments keeps the default absolute
                // form, which the '$' split below depends on.
                mdt.dataRange = SelectedData.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1];

                // set default infobox columns
                string da = mdt.dataRange;
                // The address looks like "$B$2:$D$40", so Split('$')[1] is the first cell's column
                // letters. For "B" this gives 2, and the line below produces "2/,3/,4/,", the
                // selection's first three columns by number as "column/link column" pairs.
                int column = Utility.GetExcelColumnNumber(da.Split('$')[1]);
                // Post-increment makes each term use the current value before stepping it, so the
                // three numbers are consecutive and start at column itself.
                mdt.InfoboxColumns = (column++).ToString() + "/," + (column++).ToString() + "/," + (column++).ToString() + "/,";
                // btnOK_Click later validates and saves this same object through editDataSet1.
                editDataSet1.Mdt = mdt;

                ToolTip t = new ToolTip();
                t.SetToolTip(chkFirstRowHeadings, "Check this if the first row in your selection contains column headings.");
                // Focus starts on the settings control rather than on the grid, which has TabStop
                // off.
                this.ActiveControl = editDataSet1;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                // This sits after the catch, so it is applied even when the setup above failed.
                editDataSet1.AllowExtendRange = false;
        }

        /// <summary>
        /// Turns the range into a data table.
        /// </summary>
        /// <param name="r"><see cref="Microsoft.Office.Interop.Excel.Range"/>The range.</param>
        /// <param name="firstRowIsHeadings">if set to <c>true</c> [first row is headings].</param>
        /// <returns></returns>
        private DataTable BuildDataTable(Range r, bool firstRowIsHeadings)
        {
            // Every column is typed as string, whatever the cell values hold.
            DataTable d = new DataTable();

            // lets be a little selective here
            int row = r.Rows.Count;
            int col = r.Columns.Count;

            #region take only a maximum of 100 rows and 50 columns
            // With headings on, the first row is used for names, so at most 99 data rows remain.
            // For example, a 150 by 60 range is read as 100 by 50, giving 99 data rows.
            int maxrows = 100;
            int maxcols = 50;

            if (row > maxrows) row = maxrows;
            if (col > maxcols) col = maxcols;
            #endregion

            if (firstRowIsHeadings)
            {
                // The row created while i is 1 is never added. Later NewRow calls happen after all
                // columns exist, so their rows have the full width.
                for (int i = 1; i <= row; i++)
                {
                    DataRow dr = d.NewRow();

                    for (int j = 1; j <= col; j++)
                    {
                        if (i == 1)
                        {
                            // column headers
                            try
                            {
                                // An empty cell (null Value2) or a heading name already used by an
                                // earlier column makes this throw. The catch then names the column
                                // by its 1-based position, for example "Column3".
                                d.Columns.Add(((Range)r[i, j]).Value2.ToString(), typeof(string));
                            }
                            catch
                            {
                                d.Columns.Add("Column" + j, typeof(string));
                            }
                        }
                        else
                        {
                            // DataRow indexes are zero-based, while Range cell indexes are
                            // one-based.
                            dr[j - 1] = ((Range)r[i, j]).Value2;
                        }
                    }

                    if (i > 1)
                        d.Rows.Add(dr);
                }
            }
            else
            {
                // use generic headers
                for (int i = 1; i <= col; i++)
                {
                    // Generic names run from Column1 to ColumnN, so every cell row, including the
                    // first, becomes data.
                    d.Columns.Add("Column" + i, typeof(string));
                }

                for (int i = 1; i <= row; i++)
                {
                    DataRow dr = d.NewRow();

                    for (int j = 1; j <= col; j++)
                    {
                        dr[j - 1] = ((Range)r[i, j]).Value2;
                    }

                    d.Rows.Add(dr);
                }
            }

            return d;
        }


        /// <summary>
        /// Handles the CheckedChanged event of the chkFirstRowHeadings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkFirstRowHeadings_CheckedChanged(object sender, EventArgs e)
        {
            // This rebuild reads the whole SelectedData rather than the 20-row preview, so after a
            // toggle the grid can show up to 100 rows.
            DataTable dt = BuildDataTable(SelectedData, chkFirstRowHeadings.Checked);
            dataGridView1.DataSource = dt;
        }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                EvrovoDataTable mdt = editDataSet1.Mdt;
                // On a validation failure the dialog stays open with nothing saved, so the user
                // can correct the settings.
                if (!editDataSet1.IsValid())
                {
                    MessageBox.Show(editDataSet1.ValidationText, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The headings choice is copied into the table before WillSave and Save, so both
                // of them see it.
                mdt.firstRowHeadings = chkFirstRowHeadings.Checked;
                editDataSet1.WillSave();
                mdt.Save();
                // Marking the result does not stop this handler. The format check below still runs
                // before the form closes.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // A failure is shown and the dialog stays open, as for a validation problem.
                MessageBox.Show(ex.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Reached after a successful save.
            // xlExcel12 is the binary xlsb format.
            switch (Globals.ThisAddIn.Application.ActiveWorkbook.FileFormat)
            {
                // These three cases are the formats accepted without a prompt: binary, xlsx and
                // xlsm.
                case XlFileFormat.xlExcel12:
                case XlFileFormat.xlOpenXMLWorkbook:
                case XlFileFormat.xlOpenXMLWorkbookMacroEnabled:
                    break;
                default:
                    string mystr = "The workbook format is not appropriate for mapping." + Environment.NewLine + "The aggregation will not work." + Environment.NewLine + "Save this workbook as an Excel workbook (*.xlsx)?";
                    if (MessageBox.Show(mystr, "Problem", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The dialog starts in the workbook's folder, with the current name minus
                        // its extension.
                        saveFileDialog1.InitialDirectory = Path.GetDirectoryName(Globals.ThisAddIn.Application.ActiveWorkbook.FullName);
                        saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(Globals.ThisAddIn.Application.ActiveWorkbook.FullName);
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            // The array order must match saveFileDialog1.Filter: xlsx, xlsm, xlsb.
                            // FilterIndex is one-based, so picking the second filter gives af[1],
                            // which is xlsm.
                            XlFileFormat[] af = new XlFileFormat[] { XlFileFormat.xlOpenXMLWorkbook, XlFileFormat.xlOpenXMLWorkbookMacroEnabled, XlFileFormat.xlExcel12 };
                            // Only the file name, format and access mode are given; the remaining
                            // SaveAs arguments are passed as Missing, leaving them at their
                            // defaults.
                            Globals.ThisAddIn.Application.ActiveWorkbook.SaveAs(saveFileDialog1.FileName, af[saveFileDialog1.FilterIndex - 1], System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                        }
                    }
                    break;
            }
            // This is reached whether the user resaved, declined, or cancelled the file dialog.
            this.Close();
        }

        /// <summary>
        /// Handles the DataSourceChanged event of the dataGridView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void dataGridView1_DataSourceChanged(object sender, EventArgs e)
        {
            // Header clicks cannot reorder the preview, so its rows keep the sheet's order.
            foreach (DataGridViewColumn dgvc in this.dataGridView1.Columns)
            {
                dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the two image lists, which were created with it as their container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets the designer defaults that Load relies on. The headings box starts checked,
        /// editDataSet1.Mdt starts null, and Cancel closes the dialog with DialogResult.Cancel
        /// through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddData));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.chkFirstRowHeadings = new System.Windows.Forms.CheckBox();
            this.lblPreview = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHelp = new System.Windows.Forms.Panel();
            this.lblHelpText = new System.Windows.Forms.Label();
            this.lblHelpTitle = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.editDataSet1 = new EditDataSet();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.pnlHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(15, 28);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new System.Drawing.Size(565, 126);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.TabStop = false;
            this.dataGridView1.DataSourceChanged += new System.EventHandler(this.dataGridView1_DataSourceChanged);
            // 
            // chkFirstRowHeadings
            // 
            this.chkFirstRowHeadings.AutoSize = true;
            this.chkFirstRowHeadings.Checked = true;
            this.chkFirstRowHeadings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFirstRowHeadings.Location = new System.Drawing.Point(15, 160);
            this.chkFirstRowHeadings.Name = "chkFirstRowHeadings";
            this.chkFirstRowHeadings.Size = new System.Drawing.Size(191, 17);
            this.chkFirstRowHeadings.TabIndex = 2;
            this.chkFirstRowHeadings.Text = "First row contains column headings";
            this.chkFirstRowHeadings.UseVisualStyleBackColor = true;
            this.chkFirstRowHeadings.CheckedChanged += new System.EventHandler(this.chkFirstRowHeadings_CheckedChanged);
            // 
            // lblPreview
            // 
            this.lblPreview.AutoSize = true;
            this.lblPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreview.Location = new System.Drawing.Point(15, 9);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(184, 13);
            this.lblPreview.TabIndex = 0;
            this.lblPreview.Text = "Preview of the selected data";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(429, 449);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "image0");
            this.imageList2.Images.SetKeyName(1, "image1");
            this.imageList2.Images.SetKeyName(2, "image2");
            this.imageList2.Images.SetKeyName(3, "image3");
            this.imageList2.Images.SetKeyName(4, "image4");
            this.imageList2.Images.SetKeyName(5, "image5");
            this.imageList2.Images.SetKeyName(6, "image6");
            this.imageList2.Images.SetKeyName(7, "image7");
            this.imageList2.Images.SetKeyName(8, "image8");
            this.imageList2.Images.SetKeyName(9, "image9");
            this.imageList2.Images.SetKeyName(10, "image10");
            this.imageList2.Images.SetKeyName(11, "image11");
            this.imageList2.Images.SetKeyName(12, "image12");
            this.imageList2.Images.SetKeyName(13, "image13");
            this.imageList2.Images.SetKeyName(14, "image14");
            this.imageList2.Images.SetKeyName(15, "image15");
            this.imageList2.Images.SetKeyName(16, "image16");
            this.imageList2.Images.SetKeyName(17, "image17");
            this.imageList2.Images.SetKeyName(18, "image18");
            this.imageList2.Images.SetKeyName(19, "image19");
            this.imageList2.Images.SetKeyName(20, "image20");
            this.imageList2.Images.SetKeyName(21, "image21");
            this.imageList2.Images.SetKeyName(22, "image22");
            this.imageList2.Images.SetKeyName(23, "image23");
            this.imageList2.Images.SetKeyName(24, "image24");
            this.imageList2.Images.SetKeyName(25, "image25");
            this.imageList2.Images.SetKeyName(26, "image26");
            this.imageList2.Images.SetKeyName(27, "image27");
            this.imageList2.Images.SetKeyName(28, "image28");
            this.imageList2.Images.SetKeyName(29, "image29");
            this.imageList2.Images.SetKeyName(30, "image30");
            this.imageList2.Images.SetKeyName(31, "image31");
            this.imageList2.Images.SetKeyName(32, "image32");
            this.imageList2.Images.SetKeyName(33, "image33");
            this.imageList2.Images.SetKeyName(34, "image34");
            this.imageList2.Images.SetKeyName(35, "image35");
            this.imageList2.Images.SetKeyName(36, "image36");
            this.imageList2.Images.SetKeyName(37, "image37");
            this.imageList2.Images.SetKeyName(38, "image38");
            this.imageList2.Images.SetKeyName(39, "image39");
            this.imageList2.Images.SetKeyName(40, "image40");
            this.imageList2.Images.SetKeyName(41, "image41");
            this.imageList2.Images.SetKeyName(42, "image42");
            this.imageList2.Images.SetKeyName(43, "image43");
            this.imageList2.Images.SetKeyName(44, "image44");
            this.imageList2.Images.SetKeyName(45, "image45");
            this.imageList2.Images.SetKeyName(46, "image46");
            this.imageList2.Images.SetKeyName(47, "image47");
            this.imageList2.Images.SetKeyName(48, "image48");
            this.imageList2.Images.SetKeyName(49, "image49");
            this.imageList2.Images.SetKeyName(50, "image50");
            this.imageList2.Images.SetKeyName(51, "image51");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "image0");
            this.imageList1.Images.SetKeyName(1, "image1");
            this.imageList1.Images.SetKeyName(2, "image2");
            this.imageList1.Images.SetKeyName(3, "image3");
            this.imageList1.Images.SetKeyName(4, "image4");
            this.imageList1.Images.SetKeyName(5, "image5");
            this.imageList1.Images.SetKeyName(6, "image6");
            this.imageList1.Images.SetKeyName(7, "image7");
            this.imageList1.Images.SetKeyName(8, "image8");
            this.imageList1.Images.SetKeyName(9, "image9");
            this.imageList1.Images.SetKeyName(10, "image10");
            this.imageList1.Images.SetKeyName(11, "image11");
            this.imageList1.Images.SetKeyName(12, "image12");
            this.imageList1.Images.SetKeyName(13, "image13");
            this.imageList1.Images.SetKeyName(14, "image14");
            this.imageList1.Images.SetKeyName(15, "image15");
            this.imageList1.Images.SetKeyName(16, "image16");
            this.imageList1.Images.SetKeyName(17, "image17");
            this.imageList1.Images.SetKeyName(18, "image18");
            this.imageList1.Images.SetKeyName(19, "image19");
            this.imageList1.Images.SetKeyName(20, "image20");
            this.imageList1.Images.SetKeyName(21, "image21");
            this.imageList1.Images.SetKeyName(22, "image22");
            this.imageList1.Images.SetKeyName(23, "image23");
            this.imageList1.Images.SetKeyName(24, "image24");
            this.imageList1.Images.SetKeyName(25, "image25");
            this.imageList1.Images.SetKeyName(26, "image26");
            this.imageList1.Images.SetKeyName(27, "image27");
            this.imageList1.Images.SetKeyName(28, "image28");
            this.imageList1.Images.SetKeyName(29, "image29");
            this.imageList1.Images.SetKeyName(30, "image30");
            this.imageList1.Images.SetKeyName(31, "image31");
            this.imageList1.Images.SetKeyName(32, "image32");
            this.imageList1.Images.SetKeyName(33, "image33");
            this.imageList1.Images.SetKeyName(34, "image34");
            this.imageList1.Images.SetKeyName(35, "image35");
            this.imageList1.Images.SetKeyName(36, "image36");
            this.imageList1.Images.SetKeyName(37, "image37");
            this.imageList1.Images.SetKeyName(38, "image38");
            this.imageList1.Images.SetKeyName(39, "image39");
            this.imageList1.Images.SetKeyName(40, "image40");
            this.imageList1.Images.SetKeyName(41, "image41");
            this.imageList1.Images.SetKeyName(42, "image42");
            this.imageList1.Images.SetKeyName(43, "image43");
            this.imageList1.Images.SetKeyName(44, "image44");
            this.imageList1.Images.SetKeyName(45, "image45");
            this.imageList1.Images.SetKeyName(46, "image46");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(510, 449);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlHelp
            // 
            this.pnlHelp.BackColor = System.Drawing.SystemColors.Info;
            this.pnlHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHelp.Controls.Add(this.lblHelpText);
            this.pnlHelp.Controls.Add(this.lblHelpTitle);
            this.pnlHelp.Location = new System.Drawing.Point(654, 180);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new System.Drawing.Size(306, 204);
            this.pnlHelp.TabIndex = 8;
            // 
            // lblHelpText
            // 
            this.lblHelpText.Location = new System.Drawing.Point(4, 19);
            this.lblHelpText.Name = "lblHelpText";
            this.lblHelpText.Size = new System.Drawing.Size(298, 181);
            this.lblHelpText.TabIndex = 1;
            this.lblHelpText.Text = resources.GetString("lblHelpText.Text");
            // 
            // lblHelpTitle
            // 
            this.lblHelpTitle.AutoSize = true;
            this.lblHelpTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHelpTitle.Location = new System.Drawing.Point(3, 3);
            this.lblHelpTitle.Name = "lblHelpTitle";
            this.lblHelpTitle.Size = new System.Drawing.Size(60, 13);
            this.lblHelpTitle.TabIndex = 0;
            this.lblHelpTitle.Text = "Add Data";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm|Excel Binary Workbook (*.xlsb)|*.xlsb";
            // 
            // editDataSet1
            // 
            this.editDataSet1.Location = new System.Drawing.Point(15, 185);
            this.editDataSet1.Mdt = null;
            this.editDataSet1.Name = "editDataSet1";
            this.editDataSet1.Size = new System.Drawing.Size(573, 265);
            this.editDataSet1.TabIndex = 3;
            // 
            // frmAddData
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(597, 485);
            this.Controls.Add(this.editDataSet1);
            this.Controls.Add(this.pnlHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblPreview);
            this.Controls.Add(this.chkFirstRowHeadings);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmAddData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Data";
            this.Load += new System.EventHandler(this.frmAddData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.pnlHelp.ResumeLayout(false);
            this.pnlHelp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
