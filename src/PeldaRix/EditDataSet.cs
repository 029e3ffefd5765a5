/*
 * Hosts a WinForms editor for one EvrovoDataTable that is backed by a range on an Excel worksheet.
 * Assigning Mdt turns the table's column ids from sheet-based numbers into range-relative ones. It
 * then fills the column combos from the range's header row and copies the table's settings into
 * the controls. From there, change handlers write each edit straight back into that same table
 * object. IsValid checks the name and coordinates, and WillSave has to run before the table is
 * persisted, because it turns the ids back into sheet-based numbers and writes the polygon line
 * and fill colors. Two hidden list views supply the symbol and icon choices that cmbPinIcon
 * mirrors and draws.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Evrovo.Utility;
using Excel = Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    /// <summary>
    /// Edits one EvrovoDataTable. Column ids are range-based while the table is loaded here and
    /// are converted back by WillSave.
    /// </summary>
    public class EditDataSet : UserControl
    {
        /// <summary>
        /// The table being edited; the change handlers write into this object directly.
        /// </summary>
        private EvrovoDataTable mdt_;
        /// <summary>
        /// Name as it was when the table was loaded, before txtName_TextChanged strips characters
        /// from it. IsValid compares against it to skip the duplicate-name check when the name is
        /// unchanged apart from letter case.
        /// </summary>
        private string orgname_;
        /// <summary>
        /// Message built by the last IsValid call; it is empty when that call passed.
        /// </summary>
        private string valtext_;

        private IContainer components;
        private GroupBox GBSymbols;
        private GroupBox GBEntities;
        private Label label3;
        private TextBox txtName;
        private ComboBox cmbLabelField;
        private Label label4;
        private ComboBox cmbNumericField;
        private Label label6;
        private Label label8;
        private ComboBox cbType;
        private ComboBox cmbLngField;
        private ComboBox cmbLatField;
        private Label lbWorkSheet;
        private Label label5;
        private Label lbSymbol;
        private LinkLabel linkHyperlinkColumn;
        private ComboBox cmbPinIcon;
        private CheckBox chkHyperlinkColumn;
        public CheckBox chkScrollToDataRow;
        private LinkLabel linkInfoBoxColumns;
        public CheckBox chkShowInfoBox;
        private Label label14;
        public CheckBox chkAllowPinMove;
        private Label lbRange;
        private Label label2;
        private Label lbSheet;
        private Label lbWorksheet;
        private ListView lvSymbols;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ListView lvIcons;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ImageList imageSymbols;
        private ImageList imageIcons;
        private Panel pnlInfoBox;
        private ComboBox cmbIDField;
        private Label label9;
        private Button btnExtendRange;
        private Panel grpSymbols;
        private Panel groupPolygon;
        private ComboBox cmbPolColor;
        private Label label10;
        private ComboBox cmbPolWidth;
        private Label label13;
        private LinkLabel linkPolColor;
        private LinkLabel linkFillColor;
        private TrackBar tbTransparency;
        private Label label11;
        private ComboBox cmbFillColor;
        private Label label12;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditDataSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Properties
        /// </summary>
        public EvrovoDataTable Mdt
        {
            // A previous table, if any, is finished with WillSave first so its ids go back to
            // sheet-based numbers; then the new table is converted and bound to the controls. A
            // null value is ignored and keeps the current table.
            set
            {
                if (value == null) return;
                if (mdt_ != null) WillSave();
                
                // Only on the first load of a non-pin table: moves the symbol label down 5 pixels
                // to pair with the 5-pixel upward move that the non-pin branch of
                // cbType_SelectedIndexChanged makes when it changes the icon combo's row height.
                if(mdt_==null && value.datatype!=(int)EvrovoDataType.Pin)
                {
                    this.lbSymbol.Top += 5;
                }

                this.mdt_ = value;
                string dataRange = mdt_.dataRange;
                char[] del = { '$' };
                // dataRange is expected as an absolute A1 address, so splitting on '$' makes
                // element 1 the first column's letters. For $C$2:$H$50 that is C, column 3, so
                // offset is 2, and sheet-based id 4 (column E) becomes 2, the third column of the
                // range. A range starting in column A gives offset 0 and leaves the ids as they
                // are.
                int offset = Utility.GetExcelColumnNumber(dataRange.Split(del)[1]) - 1;
                if (offset > 0)
                {
                    // -1 means no column is selected, and it is not shifted.
                    if (mdt_.latFieldId > -1) mdt_.latFieldId -= offset;
                    if (mdt_.lngFieldId > -1) mdt_.lngFieldId -= offset;
                    if (mdt_.IDFieldId > -1) mdt_.IDFieldId -= offset;
                    if (mdt_.LabelFieldId > -1) mdt_.LabelFieldId -= offset;
                    if (mdt_.NumericFieldId > -1) mdt_.NumericFieldId -= offset;
                    if (mdt_.ClickHyperlinkColumn > -1) mdt_.ClickHyperlinkColumn -= offset;
                    string infoStr = "";
                    // InfoboxColumns holds "a/b," pairs and ends with a comma, so the last split
                    // element is empty and the loop stops before it. Either side of a pair may be
                    // empty and is kept empty, and so is an empty entry that holds a pair's place.
                    string[] columns = mdt_.InfoboxColumns.Split(',');
                    // Example with offset 2: "4/5,6/,x," splits into four pieces and the loop
                    // handles the first three, giving "2/3,4/,,"; the piece without a slash keeps
                    // only its comma.
                    for (int i = 0; i < columns.Length - 1; i++)
                    {
                        string[] c = columns[i].Split('/');
                        if (c.GetUpperBound(0) > 0 && c[0] != "")
                        {
                            infoStr += Convert.ToInt32(c[0]) - offset;
                        }
                        if (c.GetUpperBound(0) > 0) infoStr += "/";
                        if (c.GetUpperBound(0) > 0 && c[1] != "")
                        {
                            infoStr += Convert.ToInt32(c[1]) - offset;
                        }
                        infoStr += ",";
                    }
                    mdt_.InfoboxColumns = infoStr;
                }
                // Index 0 of every column combo is a blank entry meaning no column, so range
                // column i sits at index i+1 and a field id maps to SelectedIndex id+1.
                cmbLatField.Items.Clear();
                cmbLngField.Items.Clear();
                cmbNumericField.Items.Clear();
                cmbLabelField.Items.Clear();
                cmbIDField.Items.Clear();
                cmbLatField.Items.Add("");
                cmbLngField.Items.Add("");
                cmbNumericField.Items.Add("");
                cmbLabelField.Items.Add("");
                cmbIDField.Items.Add("");

                lbSheet.Text = mdt_.sheet;
                lbRange.Text = mdt_.dataRange;
                // The assignment runs right to left: orgname_ takes the raw name, then setting
                // txtName fires txtName_TextChanged, which can store a stripped version in
                // mdt_.name.
                txtName.Text = orgname_ = mdt_.name;

                Excel.Worksheet ws = Utility.GetWorksheet(mdt_.sheet);
                // If the sheet is not found, the load ends with an exception; by then mdt_ has
                // already been replaced and its ids already shifted.
                if (ws == null) throw new Exception("Sorry, the worksheet could not be found.");
                Excel.Range range = ws.get_Range(mdt_.dataRange, System.Reflection.Missing.Value);

                // Reads the header row of the range; an empty header cell becomes an empty entry,
                // so positions stay aligned with column numbers.
                for (int col = 1; col <= range.Columns.Count; col++)
                {
                    string colName = (range.Rows[1].Cells[col].Value2 != null) ? range.Rows[1].Cells[col].Value2.ToString() : "";

                    cmbLatField.Items.Add(colName);
                    cmbLngField.Items.Add(colName);
                    cmbNumericField.Items.Add(colName);
                    cmbLabelField.Items.Add(colName);
                    cmbIDField.Items.Add(colName);

                    // Auto-picks unset coordinates by a lower-cased header match. With the
                    // handlers from EditDataSet_Load attached, selecting index col stores col - 1
                    // in latFieldId, so the assignment below reselects the same entry. Without
                    // those handlers, the assignment below replaces it with the blank entry.
                    if (mdt_.latFieldId == -1 && colName.ToLower() == "latitude")
                    {
                        cmbLatField.SelectedIndex = col;
                    }

                    if (mdt_.lngFieldId == -1 && colName.ToLower() == "longitude")
                    {
                        cmbLngField.SelectedIndex = col;
                    }
                }

                // Restores the stored selections; -1 maps to the blank entry at index 0.
                cmbLatField.SelectedIndex = mdt_.latFieldId + 1;
                cmbLngField.SelectedIndex = mdt_.lngFieldId + 1;
                cmbNumericField.SelectedIndex = mdt_.NumericFieldId + 1;
                cmbLabelField.SelectedIndex = mdt_.LabelFieldId + 1;
                cmbIDField.SelectedIndex = mdt_.IDFieldId + 1;
                // Setting cbType fires cbType_SelectedIndexChanged, which can refill cmbPinIcon
                // and select item 0; cmbPinIcon_SelectedIndexChanged would then overwrite PinIcon
                // with the first entry. The handler is detached around that call when a PinIcon is
                // already stored, so only an empty PinIcon takes the default.
                if (mdt_.PinIcon != "") cmbPinIcon.SelectedIndexChanged -= new EventHandler(cmbPinIcon_SelectedIndexChanged);
                cbType.SelectedIndex = mdt_.datatype;
                if (mdt_.PinIcon != "") cmbPinIcon.SelectedIndexChanged += new EventHandler(cmbPinIcon_SelectedIndexChanged);
            
                // cmbPinIcon lists the same items, in the same order, as the list view for the
                // current type. The index of the list-view item whose zero-width second column
                // equals PinIcon is therefore also the combo index. Selecting it fires the
                // reattached handler, which stores the same value and updates the panels; with no
                // match, the earlier selection stays.
                ListView lv = (mdt_.datatype == (int)EvrovoDataType.Pin) ? lvSymbols : lvIcons;
                for (int i = 0; i < lv.Items.Count; i++)
                {
                    if (lv.Items[i].SubItems[1].Text == mdt_.PinIcon)
                    {
                        cmbPinIcon.SelectedIndex = lv.Items[i].Index;
                        break;
                    }
                }

                chkAllowPinMove.Checked = mdt_.AllowPinDrag;
                chkShowInfoBox.Checked = mdt_.DisplayInfobox;
                chkScrollToDataRow.Checked = mdt_.ClickToDataRow;
                // The box reflects only whether a column is stored; the column itself is picked
                // through linkHyperlinkColumn.
                chkHyperlinkColumn.Checked = (mdt_.ClickHyperlinkColumn > -1);

                // pol color combo
                {
                    // Colors are stored as eight hex digits with the alpha pair first, and
                    // Substring(2) drops that pair so the RRGGBB part can be matched against the
                    // combo items. "00EE9445" gives "EE9445", found at index 2. A value not in the
                    // list is appended and selected, and with no stored color the second entry is
                    // chosen.
                    if (mdt_.LineColor != null)
                    {
                        int n = FindColorInCombo(cmbPolColor, mdt_.LineColor.Substring(2));
                        if (n > -1)
                        {
                            cmbPolColor.SelectedIndex = n;
                        }
                        else
                        {
                            cmbPolColor.Items.Add(mdt_.LineColor.Substring(2));
                            cmbPolColor.SelectedIndex = cmbPolColor.Items.Count - 1;
                        }
                    }
                    else
                    {
                        cmbPolColor.SelectedIndex = 1;
                    }

                    {
                        // Same matching as for the line color; the fill's alpha pair is read
                        // separately below.
                        if (mdt_.FillColor != null)
                        {
                            int n = FindColorInCombo(cmbFillColor, mdt_.FillColor.Substring(2));
                            if (n > -1)
                                cmbFillColor.SelectedIndex = n;
                            else
                            {
                                cmbFillColor.Items.Add(mdt_.FillColor.Substring(2));
                                cmbFillColor.SelectedIndex = cmbFillColor.Items.Count - 1;
                            }
                        }
                        else
                        {
                            cmbFillColor.SelectedIndex = 1;
                        }

                        // Width items are "1" to "5", so width w sits at index w - 1; a width of 0
                        // or less keeps the current selection.
                        if (mdt_.LineWidth > 0)
                        {
                            cmbPolWidth.SelectedIndex = mdt_.LineWidth - 1;
                        }
                        if (mdt_.FillColor != null)
                        {
                            // The fill color's alpha pair becomes the opacity slider value:
                            // "80EA9274" sets 128. Two hex digits cannot exceed the slider's
                            // maximum of 255.
                            tbTransparency.Value = int.Parse(mdt_.FillColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                        }

                        // to show or hide Polygon option
                        setPolygonOption();
                    }
                }
            }
            // Returns the table as edited, which holds range-relative ids until WillSave runs.
            get
            {
                return mdt_;
            }
        }

        /// <summary>
        /// Shows or hides the Refresh Range button; the getter reports that button's Visible flag.
        /// </summary>
        public bool AllowExtendRange
        {
            set
            {
                btnExtendRange.Visible = value;
            }
            get
            {
                return btnExtendRange.Visible;
            }
        }

        /// <summary>
        /// Find color entry in combo box
        /// </summary>
        /// <param name="p_combo"></param>
        /// <param name="p_body"></param>
        /// <returns></returns>
        private int FindColorInCombo(ComboBox p_combo, string p_body)
        {
            // Uses an exact, case-sensitive comparison and returns the first match. So "ee9445"
            // does not match "EE9445", and the Mdt setter appends it as a new entry.
            for (int i = 0; i < p_combo.Items.Count; i++)
            {
                if ((string)p_combo.Items[i] == p_body)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>        
        /// Convenient accessor
        /// </summary>
        public string OriginalName
        {
            // The name as loaded, before any edits or character stripping.
            get { return orgname_; }
        }

        /// <summary>
        /// Get validation text
        /// </summary>
        public string ValidationText
        {
            // Text left by the most recent IsValid call.
            get { return valtext_; }
        }

        /// <summary>
        /// Validate form entries
        /// </summary>
        public bool IsValid()
        {
            // The message is rebuilt on every call. Any exception with a table loaded adds its
            // message to the text, and the form counts as valid only when that text is empty.
            valtext_ = "";
            try
            {
                // With no table loaded, this line throws; the catch then adds nothing, so the
                // method returns true.
                if (mdt_.name == "")
                {
                    valtext_ = "Please enter a name for the dataset.";
                    this.ActiveControl = txtName;
                }
                else if (mdt_.name.ToLower() != orgname_.ToLower())
                {
                    // The duplicate lookup runs only when the name differs from the loaded one by
                    // more than letter case, so keeping or re-casing the original name is not
                    // counted as a clash with itself.
                    EvrovoDataTables mdts = new EvrovoDataTables();
                    if (mdts.Exists(mdt_.name))
                    {
                        valtext_ = "A dataset with this name already exists.";
                        this.ActiveControl = txtName;
                    }
                }
                // Missing coordinates either start the message and move focus to the first empty
                // coordinate combo, or are appended to an existing name error, whose focus on
                // txtName is kept.
                if (mdt_.latFieldId == -1 || mdt_.lngFieldId == -1)
                {
                    if (valtext_ == "")
                    {
                        valtext_ += "Please select the latitude and longitude columns.";
                        this.ActiveControl = (cmbLatField.Text.Trim() == "") ? cmbLatField : cmbLngField;
                    }
                    else
                    {
                        valtext_ += " The latitude and longitude columns are also required.";
                    }
                }
            }
            catch (Exception ex) { if (mdt_ != null) valtext_ += ex.Message; }
            if (valtext_ == "") return true;
            else return false;
        }

        /// <summary>
        /// Apply form entries before saving
        /// </summary>
        public void WillSave()
        {
            // Reverses the shift made when the table was loaded, turning range-relative ids back
            // into sheet-based ones. With range $C$2:$H$50, id 2 becomes 4 again, and the info box
            // string "2/3,4/," becomes "4/5,6/,". A second call without a new Mdt assignment adds
            // the offset a second time.
            if (mdt_ != null)
            {
                string dataRange = mdt_.dataRange;
                char[] del = { '$' };
                int offset = Utility.GetExcelColumnNumber(dataRange.Split(del)[1]) - 1;
                if (offset > 0)
                {
                    if (mdt_.latFieldId > -1) mdt_.latFieldId += offset;
                    if (mdt_.lngFieldId > -1) mdt_.lngFieldId += offset;
                    if (mdt_.IDFieldId > -1) mdt_.IDFieldId += offset;
                    if (mdt_.LabelFieldId > -1) mdt_.LabelFieldId += offset;
                    if (mdt_.NumericFieldId > -1) mdt_.NumericFieldId += offset;
                    if (mdt_.ClickHyperlinkColumn > -1) mdt_.ClickHyperlinkColumn += offset;
                    string infoStr = "";
                    string[] columns = mdt_.InfoboxColumns.Split(',');
                    for (int i = 0; i < columns.Length - 1; i++)
                    {
                        string[] c = columns[i].Split('/');
                        if (c.GetUpperBound(0) > 0 && c[0] != "")
                        {
                            infoStr += Convert.ToInt32(c[0]) + offset;
                        }
                        if (c.GetUpperBound(0) > 0) infoStr += "/";
                        if (c.GetUpperBound(0) > 0 && c[1] != "")
                        {
                            infoStr += Convert.ToInt32(c[1]) + offset;
                        }
                        infoStr += ",";
                    }
                    mdt_.InfoboxColumns = infoStr;
                }
            }

            // Polygon Layer color
            if (mdt_.datatype != (int)EvrovoDataType.Pin)
            {
                mdt_.LineColor = "00" + cmbPolColor.Items[cmbPolColor.SelectedIndex];
                mdt_.LineWidth = cmbPolWidth.SelectedIndex + 1;
                mdt_.FillColor = tbTransparency.Value.ToString("X2") + cmbFillColor.Items[cmbFillColor.SelectedIndex];
            }
        }


        #region "Form Event Handlers"

        /// <summary>
        /// Background GUI updated
        /// </summary>
        private void EditDataSet_Load(object sender, EventArgs e)
        {
            // Puts the polygon panel where the symbol panel sits; setPolygonOption later moves it
            // below that panel when both are shown.
            groupPolygon.Top = grpSymbols.Top;
            groupPolygon.Left = grpSymbols.Left;

            // The latitude, longitude, label and numeric combo handlers are attached only here.
            // Until the control has loaded, selections made by the Mdt setter in those combos do
            // not write back into the table.
            cmbLatField.SelectedIndexChanged += new EventHandler(cmbLatField_SelectedIndexChanged);
            cmbLngField.SelectedIndexChanged += new EventHandler(cmbLngField_SelectedIndexChanged);
            cmbLabelField.SelectedIndexChanged += new EventHandler(cmbLabelField_SelectedIndexChanged);
            cmbNumericField.SelectedIndexChanged += new EventHandler(cmbNumericField_SelectedIndexChanged);
            cmbIDField.SelectedIndexChanged += new EventHandler(cmbIDField_SelectedIndexChanged);

            // Each control gets its own ToolTip object carrying a fixed "not set" text.
            ToolTip tt = new ToolTip();
            tt.SetToolTip(lbSheet, "displayID not set");

            tt = new ToolTip();
            tt.SetToolTip(lbRange, "dataRange not set");

            tt = new ToolTip();
            tt.SetToolTip(txtName, "datasetName not set");

            tt = new ToolTip();
            tt.SetToolTip(cmbLatField, "latColumn not set");

            tt = new ToolTip();
            tt.SetToolTip(cmbLngField, "longColumn not set");

            tt = new ToolTip();
            tt.SetToolTip(cbType, "symbolType not set");

            tt = new ToolTip();
            tt.SetToolTip(cmbNumericField, "valueColumn not set");

            tt = new ToolTip();
            tt.SetToolTip(cmbLabelField, "labelColumn not set");

            tt = new ToolTip();
            tt.SetToolTip(cmbIDField, "idColumn not set");

            tt = new ToolTip();
            tt.SetToolTip(cmbPinIcon, "pinIcon not set");

            tt = new ToolTip();
            tt.SetToolTip(chkAllowPinMove, "allowPinDrag not set");

            tt = new ToolTip();
            tt.SetToolTip(chkShowInfoBox, "displayInfobox not set");

            tt = new ToolTip();
            tt.SetToolTip(chkScrollToDataRow, "clickToDataRow not set");

            tt = new ToolTip();
            tt.SetToolTip(chkHyperlinkColumn, "clickHyperlinkColumn not set");


            string[] defBmpNames = { "lubrication", "Nutrition", "Breastfeeding", "TB", "MalariaInfecteds", "HIVAdultWomen",
                                       "HIVAdultMen", "Diarrhea"};

            // Adds 32 symbol entries by cycling the eight base names four times. The display text
            // gets "Small" for i below 8 and for i from 16 to 23. The file name gets the suffix
            // Name, Blue, Green or Red for each block of eight, and the image index is 47 + i. For
            // example, i = 9 gives text "Nutrition", file "NutritionBlue.png" and image 56, while
            // i = 31 uses image 78, the last key set on imageSymbols.
            for (int i = 0; i < 32; i++)
            {
                string imageName = defBmpNames[i % 8] + (i < 8 ? "Name" : i < 16 ? "Blue" : i < 24 ? "Green" : "Red");
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[] { defBmpNames[i % 8] + ((i < 8 || (i >= 16 && i < 24)) ? "Small" : ""), imageName + ".png" }, 47 + i);
                this.lvSymbols.Items.Add(item);
            }

            // Defaults are width 2, the second color in each list and opacity 50. They overwrite
            // whatever the Mdt setter selected if the table was assigned before the control
            // loaded.
            cmbPolWidth.SelectedIndex = cmbPolColor.SelectedIndex = cmbFillColor.SelectedIndex = 1;
            tbTransparency.Value = 50;
        }

        /// <summary>
        /// Triggered when dataset name was changed
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // The name is stored without commas, double quotes or percent signs and trimmed, while
            // the text box keeps what was typed: A, "B" 5% is stored as A B 5.
            mdt_.name = txtName.Text.Replace(",", "").Replace("\"", "").Replace("%", "").Trim();
        }

        /// <summary>
        /// Triggered when lat field was changed
        /// </summary>
        private void cmbLatField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the blank entry, so choosing it stores -1 for no column.
            mdt_.latFieldId = cmbLatField.SelectedIndex - 1;
        }

        /// <summary>
        /// Triggered when lng field was changed
        /// </summary>
        private void cmbLngField_SelectedIndexChanged(object sender, EventArgs e)
        {
            mdt_.lngFieldId = cmbLngField.SelectedIndex - 1;
        }

        /// <summary>
        /// Triggered when data type was changed
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is stored as the data type itself, so cbType's item order (Pins,
            // Proportional, Polygon) has to follow EvrovoDataType's values.
            mdt_.datatype = cbType.SelectedIndex;
            if (mdt_.datatype == (int)EvrovoDataType.Pin)
            {
                // Pin symbols use 26-pixel rows. The label and symbol panel move only when the row
                // height actually switches, so repeated selections of the same kind do not shift
                // them again.
                if (cmbPinIcon.ItemHeight != 26)
                {
                    cmbPinIcon.ItemHeight = 26;
                    lbSymbol.Top += 5;
                    grpSymbols.Top += 8;
                }
                // Clearing the selection first makes cmbPinIcon_SelectedIndexChanged see -1 and
                // skip; selecting 0 afterwards stores the first symbol's value as PinIcon.
                cmbPinIcon.SelectedIndex = -1;
                cmbPinIcon.Items.Clear();
                foreach (ListViewItem item in lvSymbols.Items)
                {
                    cmbPinIcon.Items.Add(item.Text);
                }
                cmbPinIcon.SelectedIndex = 0;
            }
            else
            {
                // Icons use 18-pixel rows. The icon list is rebuilt only on a switch from another
                // row height, so moving between Proportional and Polygon keeps the chosen icon.
                if (cmbPinIcon.ItemHeight != 18)
                {
                    cmbPinIcon.ItemHeight = 18;
                    lbSymbol.Top -= 5;
                    grpSymbols.Top -= 8;
                    cmbPinIcon.SelectedIndex = -1;
                    cmbPinIcon.Items.Clear();
                    foreach (ListViewItem item in lvIcons.Items)
                    {
                        cmbPinIcon.Items.Add(item.Text);
                    }
                    cmbPinIcon.SelectedIndex = 0;
                }
            }
            // Fill color and opacity are editable only for polygons.
            cmbFillColor.Enabled = tbTransparency.Enabled = (mdt_.datatype == (int)EvrovoDataType.Polygon) ? true : false;
        }

        private void cmbNumericField_SelectedIndexChanged(object sender, EventArgs e)
        {
            mdt_.NumericFieldId = cmbNumericField.SelectedIndex - 1;
        }

        private void cmbLabelField_SelectedIndexChanged(object sender, EventArgs e)
        {
            mdt_.LabelFieldId = cmbLabelField.SelectedIndex - 1;
        }

        private void cmbIDField_SelectedIndexChanged(object sender, EventArgs e)
        {
            mdt_.IDFieldId = cmbIDField.SelectedIndex - 1;
        }

        private void cmbPinIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPinIcon.SelectedIndex > -1)
            {
                // The combo index is also the index into the current type's list view; PinIcon
                // takes that item's second column, not its displayed text.
                mdt_.PinIcon = (mdt_.datatype == (int)EvrovoDataType.Pin) ? lvSymbols.Items[cmbPinIcon.SelectedIndex].SubItems[1].Text : lvIcons.Items[cmbPinIcon.SelectedIndex].SubItems[1].Text;

                // to show or hide Polygon option
                setPolygonOption();
            }
        }

        /// <summary>
        ///  To show or hide Polygon option
        /// </summary>
        private void setPolygonOption()
        {
            // The symbol panel shows for pins, and for other types unless the blank icon is
            // chosen; the polygon panel shows for every non-pin type, placed below the symbol
            // panel when that panel is visible. GBSymbols is then resized to fit. With grpSymbols
            // at Top 56 and Height 114 and a polygon panel 108 high, a pin gives 176, a non-pin
            // with an icon gives 284, and a non-pin with the blank icon gives 170.
            grpSymbols.Visible = (mdt_.datatype == (int)EvrovoDataType.Pin || mdt_.PinIcon != Constant.BLANK_ICON) ? true : false;
            groupPolygon.Visible = (mdt_.datatype == (int)EvrovoDataType.Pin) ? false : true;
            groupPolygon.Top = (grpSymbols.Visible) ? grpSymbols.Bottom : grpSymbols.Top;
            GBSymbols.Height = grpSymbols.Top + 6 + (grpSymbols.Visible ? grpSymbols.Height : 0) + (groupPolygon.Visible ? groupPolygon.Height : 0);
        }

        private void chkAllowPinMove_CheckedChanged(object sender, EventArgs e)
        {
            mdt_.AllowPinDrag = chkAllowPinMove.Checked;
        }

        private void chkShowInfoBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking also disables the link that opens the column picker.
            mdt_.DisplayInfobox = linkInfoBoxColumns.Enabled = chkShowInfoBox.Checked;
        }

        private void linkInfoBoxColumns_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The picker gets the same list as the column combos, blank first, so its positions
            // line up with combo indexes; the stored string is passed in and replaced only on OK.
            InfoboxColumns fm = new InfoboxColumns();
            foreach (var value in cmbLatField.Items)
            {
                fm.AvailableColumns.Add((string)value);
            }
            fm.AvailableColumns[0] = "";
            fm.SelectedColumns = mdt_.InfoboxColumns;
            if (fm.ShowDialog() == DialogResult.OK)
            {
                mdt_.InfoboxColumns = fm.SelectedColumns;
            }
        }

        private void chkScrollToDataRow_CheckedChanged(object sender, EventArgs e)
        {
            mdt_.ClickToDataRow = chkScrollToDataRow.Checked;
        }

        private void chkHyperlinkColumn_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears the stored column. Checking only enables the link, leaving the id
            // at -1 until a column is picked.
            this.linkHyperlinkColumn.Enabled = chkHyperlinkColumn.Checked;
            if (!chkHyperlinkColumn.Checked)
                mdt_.ClickHyperlinkColumn = -1;
        }

        private void linkHyperlinkColumn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HyperlinkColumn fm = new HyperlinkColumn();
            foreach (var value in cmbLatField.Items)
            {
                fm.AvailableColumns.Add((string)value);
            }
            fm.AvailableColumns[0] = "";
            // The dialog works in combo positions where 0 is blank: stored id 2 is passed as 3,
            // and a returned 0 stores -1.
            fm.SelectedColumn = mdt_.ClickHyperlinkColumn + 1;
            if (fm.ShowDialog() == DialogResult.OK)
            {
                mdt_.ClickHyperlinkColumn = fm.SelectedColumn - 1;
            }
        }

        /// <summary>
        /// Rows are painted by hand: background, then focus rectangle, then the image and text of
        /// the list-view item at the same index as the combo row. The offsets suit 26-pixel symbol
        /// rows or 18-pixel icon rows. Index -1 gets only the background and focus rectangle.
        /// </summary>
        private void cmbPinIcon_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            e.DrawFocusRectangle();
            if (e.Index > -1)
            {
                if (mdt_.datatype == (int)EvrovoDataType.Pin)
                {
                    e.Graphics.DrawImage(lvSymbols.SmallImageList.Images[lvSymbols.Items[e.Index].ImageIndex], new PointF(e.Bounds.X, e.Bounds.Y));
                    e.Graphics.DrawString(lvSymbols.Items[e.Index].Text, cmbPinIcon.Font, SystemBrushes.WindowText, new PointF(e.Bounds.X + 25, e.Bounds.Y + 6));
                }
                else
                {
                    e.Graphics.DrawImage(lvIcons.SmallImageList.Images[lvIcons.Items[e.Index].ImageIndex], new PointF(e.Bounds.X, e.Bounds.Y + 4));
                    e.Graphics.DrawString(lvIcons.Items[e.Index].Text, cmbPinIcon.Font, SystemBrushes.WindowText, new PointF(e.Bounds.X + 11, e.Bounds.Y + 2));
                }
            }
        }

        private void btnRefreshRange_Click(object sender, EventArgs e)
        {
            // Resets the range to the sheet's used range. When the first cell of its last row
            // contains "Lat", that row is left out. For example, $A$1:$H$51 splits into $A$1 and
            // $H$51, the latter splits into "", "H" and "51", and the result is $A$1:$H$50.
            Excel.Worksheet ws = Utility.GetWorksheet(mdt_.sheet);
            
            Excel.Range usedRange = ws.UsedRange;
            
            String rangeAdjust;
            String valid = usedRange.Rows[usedRange.Rows.Count].Cells[1].Text;
            if (valid.Contains("Lat"))
            {
                string[] rs = usedRange.get_Address(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Excel.XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value).Split(':');
                string[] lastCol = rs[1].Split(new char[]{'$'});
                rangeAdjust = rs[0] + ":$" + lastCol[1] + "$" + (Convert.ToInt32(lastCol[2]) - 1);
                lbRange.Text = mdt_.dataRange = rangeAdjust;
            }
            else
            {
                lbRange.Text = mdt_.dataRange = ws.UsedRange.get_Address(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Excel.XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }
            
            RefreshFieldLists();
        }

        /// <summary>
        /// Reload the column lists from the current data range, keeping the selections
        /// </summary>
        private void RefreshFieldLists()
        {
            // Rebuilds the five combos with the same blank-first layout as the Mdt setter.
            Excel.Worksheet ws = Utility.GetWorksheet(mdt_.sheet);
            if (ws == null) throw new Exception("Sorry, the worksheet could not be found.");
            Excel.Range range = ws.get_Range(mdt_.dataRange, System.Reflection.Missing.Value);

            // Selections are kept by position, not by header name, so after a range change they
            // point at whatever column now sits at those positions.
            int latIndex = cmbLatField.SelectedIndex;
            int lngIndex = cmbLngField.SelectedIndex;
            int numericIndex = cmbNumericField.SelectedIndex;
            int labelIndex = cmbLabelField.SelectedIndex;
            int idIndex = cmbIDField.SelectedIndex;

            cmbLatField.Items.Clear();
            cmbLngField.Items.Clear();
            cmbNumericField.Items.Clear();
            cmbLabelField.Items.Clear();
            cmbIDField.Items.Clear();
            cmbLatField.Items.Add("");
            cmbLngField.Items.Add("");
            cmbNumericField.Items.Add("");
            cmbLabelField.Items.Add("");
            cmbIDField.Items.Add("");

            for (int col = 1; col <= range.Columns.Count; col++)
            {
                string colName = (range.Rows[1].Cells[col].Value2 != null) ? range.Rows[1].Cells[col].Value2.ToString() : "";

                cmbLatField.Items.Add(colName);
                cmbLngField.Items.Add(colName);
                cmbNumericField.Items.Add(colName);
                cmbLabelField.Items.Add(colName);
                cmbIDField.Items.Add(colName);

                if (mdt_.latFieldId == -1 && colName.ToLower() == "latitude")
                {
                    cmbLatField.SelectedIndex = col;
                }

                if (mdt_.lngFieldId == -1 && colName.ToLower() == "longitude")
                {
                    cmbLngField.SelectedIndex = col;
                }
            }

            // Restoring the saved indexes replaces any latitude or longitude auto-pick made in the
            // loop.
            cmbLatField.SelectedIndex = latIndex;
            cmbLngField.SelectedIndex = lngIndex;
            cmbNumericField.SelectedIndex = numericIndex;
            cmbLabelField.SelectedIndex = labelIndex;
            cmbIDField.SelectedIndex = idIndex;
        }

        private void cmbPolColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index > -1)
            {
                // Items are RRGGBB strings; the swatch fills the row inset by one pixel on each
                // side.
                int color = int.Parse("00" + cmbPolColor.Items[e.Index], System.Globalization.NumberStyles.HexNumber);
                using (Brush brush = new SolidBrush(Color.FromArgb(color)))
                    e.Graphics.FillRectangle(brush, new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
            }
        }

        private void cmbPolWidth_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index > -1)
            {
                // The item text is the line width in pixels, drawn as a black bar centred
                // vertically: with a 15-pixel row and width 3, the bar starts 6 pixels down.
                int height = Convert.ToInt32(cmbPolWidth.Items[e.Index]);
                e.Graphics.FillRectangle(Brushes.Black, new Rectangle(e.Bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - height) / 2, e.Bounds.Width - 2, height));
            }
        }

        private void cmbFillColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index > -1)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);

                // Each swatch uses the current opacity as alpha: slider value 50 becomes "32", and
                // item EA9274 is parsed as 0x32EA9274.
                string f = tbTransparency.Value.ToString("X2");
                int color = int.Parse(f + cmbFillColor.Items[e.Index], System.Globalization.NumberStyles.HexNumber);
                using (Brush brush = new SolidBrush(Color.FromArgb(color)))
                    e.Graphics.FillRectangle(brush, new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
            }
        }

        private void tbTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Repaints the fill swatches so they follow the new opacity.
            cmbFillColor.Invalidate();
        }

        private void linkPolColor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditPolygonColor(cmbPolColor);
        }

        private void linkFillColor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditPolygonColor(cmbFillColor);
        }

        /// <summary>
        /// Edit polygon color
        /// </summary>
        /// <param name="p_combo"></param>
        private void EditPolygonColor(ComboBox p_combo)
        {
            // Opens the color dialog on the selected entry; on OK it appends the chosen color as
            // RRGGBB and selects it. An opaque color whose ToArgb prints as FF336699 is added as
            // 336699. The value is appended even when the list already holds it.
            ColorDialog cd = new ColorDialog();
            cd.Color = Color.FromArgb(int.Parse("00" + (string)p_combo.Items[p_combo.SelectedIndex], System.Globalization.NumberStyles.HexNumber));
            cd.FullOpen = true;

            if (cd.ShowDialog() == DialogResult.OK)
            {
                p_combo.Items.Add(cd.Color.ToArgb().ToString("X2").Substring(2));
                p_combo.SelectedIndex = p_combo.Items.Count - 1;
            }
        }


        #endregion

        #region --- Dispose() ---
        /// <summary>
        /// Override dispose method to clean up component-designer generated unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns both image lists, before the base class
            // disposes the controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Form Designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDataSet));
            ListViewItem listViewItem1 = new ListViewItem(new String[2] { "canvas5.png", "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas5.png" }, 46);
            ListViewItem listViewItem2 = new ListViewItem(new String[2] { "canvas12.png", "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas12.png" }, 47);
            ListViewItem listViewItem3 = new ListViewItem(new String[2] { "canvas07.png", "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas07.png" }, 48);
            ListViewItem listViewItem4 = new ListViewItem(new String[2] { "canvas09.png", "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas09.png" }, 49);
            ListViewItem listViewItem5 = new ListViewItem(new String[2] { "canvas10.png", "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas10.png" }, 50);
            ListViewItem listViewItem6 = new ListViewItem(new String[2] { "canvas06.png", "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas06.png" }, 51);
            ListViewItem listViewItem7 = new ListViewItem(new String[2] { "canvas11.png", Constant.BLANK_ICON }, 52);
            this.GBSymbols = new GroupBox();
            this.groupPolygon = new Panel();
            this.linkFillColor = new LinkLabel();
            this.linkPolColor = new LinkLabel();
            this.tbTransparency = new TrackBar();
            this.cmbPolWidth = new ComboBox();
            this.label13 = new Label();
            this.label11 = new Label();
            this.cmbFillColor = new ComboBox();
            this.label12 = new Label();
            this.cmbPolColor = new ComboBox();
            this.label10 = new Label();
            this.grpSymbols = new Panel();
            this.pnlInfoBox = new Panel();
            this.label14 = new Label();
            this.linkHyperlinkColumn = new LinkLabel();
            this.chkShowInfoBox = new CheckBox();
            this.linkInfoBoxColumns = new LinkLabel();
            this.chkHyperlinkColumn = new CheckBox();
            this.chkScrollToDataRow = new CheckBox();
            this.chkAllowPinMove = new CheckBox();
            this.lbSymbol = new Label();
            this.cmbPinIcon = new ComboBox();
            this.GBEntities = new GroupBox();
            this.btnExtendRange = new Button();
            this.cmbIDField = new ComboBox();
            this.label9 = new Label();
            this.lbRange = new Label();
            this.label2 = new Label();
            this.lbSheet = new Label();
            this.lbWorksheet = new Label();
            this.cmbLabelField = new ComboBox();
            this.label3 = new Label();
            this.txtName = new TextBox();
            this.label4 = new Label();
            this.cmbLatField = new ComboBox();
            this.lbWorkSheet = new Label();
            this.cmbNumericField = new ComboBox();
            this.cbType = new ComboBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.cmbLngField = new ComboBox();
            this.label8 = new Label();
            this.lvSymbols = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.imageSymbols = new ImageList(this.components);
            this.lvIcons = new ListView();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.imageIcons = new ImageList(this.components);
            this.GBSymbols.SuspendLayout();
            this.groupPolygon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbTransparency)).BeginInit();
            this.grpSymbols.SuspendLayout();
            this.pnlInfoBox.SuspendLayout();
            this.GBEntities.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBSymbols
            // 
            this.GBSymbols.Controls.Add(this.groupPolygon);
            this.GBSymbols.Controls.Add(this.grpSymbols);
            this.GBSymbols.Controls.Add(this.lbSymbol);
            this.GBSymbols.Controls.Add(this.cmbPinIcon);
            this.GBSymbols.Location = new System.Drawing.Point(355, 0);
            this.GBSymbols.Name = "GBSymbols";
            this.GBSymbols.Size = new System.Drawing.Size(237, 292);
            this.GBSymbols.TabIndex = 19;
            this.GBSymbols.TabStop = false;
            this.GBSymbols.Text = "Symbols";
            // 
            // groupPolygon
            // 
            this.groupPolygon.Controls.Add(this.linkFillColor);
            this.groupPolygon.Controls.Add(this.linkPolColor);
            this.groupPolygon.Controls.Add(this.tbTransparency);
            this.groupPolygon.Controls.Add(this.cmbPolWidth);
            this.groupPolygon.Controls.Add(this.label13);
            this.groupPolygon.Controls.Add(this.label11);
            this.groupPolygon.Controls.Add(this.cmbFillColor);
            this.groupPolygon.Controls.Add(this.label12);
            this.groupPolygon.Controls.Add(this.cmbPolColor);
            this.groupPolygon.Controls.Add(this.label10);
            this.groupPolygon.Location = new System.Drawing.Point(6, 174);
            this.groupPolygon.Name = "groupPolygon";
            this.groupPolygon.Size = new System.Drawing.Size(225, 108);
            this.groupPolygon.TabIndex = 27;
            this.groupPolygon.Visible = false;
            // 
            // linkFillColor
            // 
            this.linkFillColor.AutoSize = true;
            this.linkFillColor.Location = new System.Drawing.Point(171, 59);
            this.linkFillColor.Name = "linkFillColor";
            this.linkFillColor.Size = new System.Drawing.Size(42, 13);
            this.linkFillColor.TabIndex = 16;
            this.linkFillColor.TabStop = true;
            this.linkFillColor.Text = "Import";
            this.linkFillColor.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkFillColor_LinkClicked);
            // 
            // linkPolColor
            // 
            this.linkPolColor.AutoSize = true;
            this.linkPolColor.Location = new System.Drawing.Point(171, 5);
            this.linkPolColor.Name = "linkPolColor";
            this.linkPolColor.Size = new System.Drawing.Size(42, 13);
            this.linkPolColor.TabIndex = 15;
            this.linkPolColor.TabStop = true;
            this.linkPolColor.Text = "Import";
            this.linkPolColor.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkPolColor_LinkClicked);
            // 
            // tbTransparency
            // 
            this.tbTransparency.AutoSize = false;
            this.tbTransparency.Location = new System.Drawing.Point(73, 84);
            this.tbTransparency.Maximum = 255;
            this.tbTransparency.Name = "tbTransparency";
            this.tbTransparency.Size = new System.Drawing.Size(148, 25);
            this.tbTransparency.TabIndex = 14;
            this.tbTransparency.TickStyle = TickStyle.None;
            this.tbTransparency.Value = 1;
            this.tbTransparency.ValueChanged+=new EventHandler(this.tbTransparency_ValueChanged);
            // 
            // cmbPolWidth
            // 
            this.cmbPolWidth.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbPolWidth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPolWidth.FormattingEnabled = true;
            this.cmbPolWidth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cmbPolWidth.Location = new System.Drawing.Point(38, 28);
            this.cmbPolWidth.Name = "cmbPolWidth";
            this.cmbPolWidth.Size = new System.Drawing.Size(159, 21);
            this.cmbPolWidth.TabIndex = 13;
            this.cmbPolWidth.DrawItem+=new DrawItemEventHandler(this.cmbPolWidth_DrawItem);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(0, 31);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(38, 13);
            this.label13.TabIndex = 12;
            this.label13.Text = "Width";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(0, 84);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(75, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "Opacity (0-255)";
            // 
            // cmbFillColor
            // 
            this.cmbFillColor.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbFillColor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFillColor.FormattingEnabled = true;
            this.cmbFillColor.Items.AddRange(new object[] {
            "EA9274",
            "EFC09C",
            "EE9445",
            "FEC668",
            "D6BE30",
            "7C9E77",
            "9BA746",
            "808080"});
            this.cmbFillColor.Location = new System.Drawing.Point(38, 55);
            this.cmbFillColor.Name = "cmbFillColor";
            this.cmbFillColor.Size = new System.Drawing.Size(127, 21);
            this.cmbFillColor.TabIndex = 9;
            this.cmbFillColor.DrawItem+=new DrawItemEventHandler(this.cmbFillColor_DrawItem);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(0, 59);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(22, 13);
            this.label12.TabIndex = 8;
            this.label12.Text = "Fill";
            // 
            // cmbPolColor
            // 
            this.cmbPolColor.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbPolColor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPolColor.FormattingEnabled = true;
            this.cmbPolColor.Items.AddRange(new object[] {
            "EA9274",
            "EFC09C",
            "EE9445",
            "FEC668",
            "D6BE30",
            "7C9E77",
            "9BA746",
            "808080"});
            this.cmbPolColor.Location = new System.Drawing.Point(38, 1);
            this.cmbPolColor.Name = "cmbPolColor";
            this.cmbPolColor.Size = new System.Drawing.Size(127, 21);
            this.cmbPolColor.TabIndex = 7;
            this.cmbPolColor.DrawItem+=new DrawItemEventHandler(this.cmbPolColor_DrawItem);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(0, 5);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Line";
            // 
            // grpSymbols
            // 
            this.grpSymbols.Controls.Add(this.pnlInfoBox);
            this.grpSymbols.Controls.Add(this.chkAllowPinMove);
            this.grpSymbols.Location = new System.Drawing.Point(6, 56);
            this.grpSymbols.Name = "grpSymbols";
            this.grpSymbols.Size = new System.Drawing.Size(225, 114);
            this.grpSymbols.TabIndex = 25;
            // 
            // pnlInfoBox
            // 
            this.pnlInfoBox.Controls.Add(this.label14);
            this.pnlInfoBox.Controls.Add(this.linkHyperlinkColumn);
            this.pnlInfoBox.Controls.Add(this.chkShowInfoBox);
            this.pnlInfoBox.Controls.Add(this.linkInfoBoxColumns);
            this.pnlInfoBox.Controls.Add(this.chkHyperlinkColumn);
            this.pnlInfoBox.Controls.Add(this.chkScrollToDataRow);
            this.pnlInfoBox.Location = new System.Drawing.Point(1, 23);
            this.pnlInfoBox.Name = "pnlInfoBox";
            this.pnlInfoBox.Size = new System.Drawing.Size(221, 86);
            this.pnlInfoBox.TabIndex = 23;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(0, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(120, 13);
            this.label14.TabIndex = 23;
            this.label14.Text = "When a pin is clicked";
            // 
            // linkHyperlinkColumn
            // 
            this.linkHyperlinkColumn.AutoSize = true;
            this.linkHyperlinkColumn.Enabled = false;
            this.linkHyperlinkColumn.Location = new System.Drawing.Point(170, 68);
            this.linkHyperlinkColumn.Name = "linkHyperlinkColumn";
            this.linkHyperlinkColumn.Size = new System.Drawing.Size(42, 13);
            this.linkHyperlinkColumn.TabIndex = 28;
            this.linkHyperlinkColumn.TabStop = true;
            this.linkHyperlinkColumn.Text = "Import";
            this.linkHyperlinkColumn.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkHyperlinkColumn_LinkClicked);
            // 
            // chkShowInfoBox
            // 
            this.chkShowInfoBox.AutoSize = true;
            this.chkShowInfoBox.Checked = true;
            this.chkShowInfoBox.CheckState = CheckState.Checked;
            this.chkShowInfoBox.Location = new System.Drawing.Point(19, 21);
            this.chkShowInfoBox.Name = "chkShowInfoBox";
            this.chkShowInfoBox.Size = new System.Drawing.Size(146, 17);
            this.chkShowInfoBox.TabIndex = 24;
            this.chkShowInfoBox.Text = "Show info box columns";
            this.chkShowInfoBox.UseVisualStyleBackColor = true;
            this.chkShowInfoBox.CheckedChanged+=new EventHandler(this.chkShowInfoBox_CheckedChanged);
            // 
            // linkInfoBoxColumns
            // 
            this.linkInfoBoxColumns.AutoSize = true;
            this.linkInfoBoxColumns.Location = new System.Drawing.Point(170, 21);
            this.linkInfoBoxColumns.Name = "linkInfoBoxColumns";
            this.linkInfoBoxColumns.Size = new System.Drawing.Size(47, 13);
            this.linkInfoBoxColumns.TabIndex = 25;
            this.linkInfoBoxColumns.TabStop = true;
            this.linkInfoBoxColumns.Text = "Import";
            this.linkInfoBoxColumns.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkInfoBoxColumns_LinkClicked);
            // 
            // chkHyperlinkColumn
            // 
            this.chkHyperlinkColumn.AutoSize = true;
            this.chkHyperlinkColumn.Location = new System.Drawing.Point(19, 67);
            this.chkHyperlinkColumn.Name = "chkHyperlinkColumn";
            this.chkHyperlinkColumn.Size = new System.Drawing.Size(103, 17);
            this.chkHyperlinkColumn.TabIndex = 27;
            this.chkHyperlinkColumn.Text = "Hyperlink column";
            this.chkHyperlinkColumn.UseVisualStyleBackColor = true;
            this.chkHyperlinkColumn.CheckedChanged+=new EventHandler(this.chkHyperlinkColumn_CheckedChanged);
            // 
            // chkScrollToDataRow
            // 
            this.chkScrollToDataRow.AutoSize = true;
            this.chkScrollToDataRow.Checked = true;
            this.chkScrollToDataRow.CheckState = CheckState.Checked;
            this.chkScrollToDataRow.Location = new System.Drawing.Point(19, 44);
            this.chkScrollToDataRow.Name = "chkScrollToDataRow";
            this.chkScrollToDataRow.Size = new System.Drawing.Size(149, 17);
            this.chkScrollToDataRow.TabIndex = 26;
            this.chkScrollToDataRow.Text = "Scroll to data row on click";
            this.chkScrollToDataRow.UseVisualStyleBackColor = true;
            this.chkScrollToDataRow.CheckedChanged+=new EventHandler(this.chkScrollToDataRow_CheckedChanged);
            // 
            // chkAllowPinMove
            // 
            this.chkAllowPinMove.AutoSize = true;
            this.chkAllowPinMove.Checked = true;
            this.chkAllowPinMove.CheckState = CheckState.Checked;
            this.chkAllowPinMove.Location = new System.Drawing.Point(3, 0);
            this.chkAllowPinMove.Name = "chkAllowPinMove";
            this.chkAllowPinMove.Size = new System.Drawing.Size(137, 17);
            this.chkAllowPinMove.TabIndex = 22;
            this.chkAllowPinMove.Text = "Allow user to move pins";
            this.chkAllowPinMove.UseVisualStyleBackColor = true;
            this.chkAllowPinMove.CheckedChanged+=new EventHandler(this.chkAllowPinMove_CheckedChanged);
            // 
            // lbSymbol
            // 
            this.lbSymbol.AutoSize = true;
            this.lbSymbol.Location = new System.Drawing.Point(6, 25);
            this.lbSymbol.Name = "foro";
            this.lbSymbol.Size = new System.Drawing.Size(25, 13);
            this.lbSymbol.TabIndex = 20;
            this.lbSymbol.Text = "Pin";
            // 
            // cmbPinIcon
            // 
            this.cmbPinIcon.DrawMode = DrawMode.OwnerDrawVariable;
            this.cmbPinIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPinIcon.FormattingEnabled = true;
            this.cmbPinIcon.Location = new System.Drawing.Point(44, 20);
            this.cmbPinIcon.Name = "cmbPinIcon";
            this.cmbPinIcon.Size = new System.Drawing.Size(159, 21);
            this.cmbPinIcon.TabIndex = 21;
            this.cmbPinIcon.DrawItem+=new DrawItemEventHandler(this.cmbPinIcon_DrawItem);
            this.cmbPinIcon.SelectedIndexChanged+=new EventHandler(this.cmbPinIcon_SelectedIndexChanged);
            // 
            // GBEntities
            // 
            this.GBEntities.Controls.Add(this.btnExtendRange);
            this.GBEntities.Controls.Add(this.cmbIDField);
            this.GBEntities.Controls.Add(this.label9);
            this.GBEntities.Controls.Add(this.lbRange);
            this.GBEntities.Controls.Add(this.label2);
            this.GBEntities.Controls.Add(this.lbSheet);
            this.GBEntities.Controls.Add(this.lbWorksheet);
            this.GBEntities.Controls.Add(this.cmbLabelField);
            this.GBEntities.Controls.Add(this.label3);
            this.GBEntities.Controls.Add(this.txtName);
            this.GBEntities.Controls.Add(this.label4);
            this.GBEntities.Controls.Add(this.cmbLatField);
            this.GBEntities.Controls.Add(this.lbWorkSheet);
            this.GBEntities.Controls.Add(this.cmbNumericField);
            this.GBEntities.Controls.Add(this.cbType);
            this.GBEntities.Controls.Add(this.label6);
            this.GBEntities.Controls.Add(this.label5);
            this.GBEntities.Controls.Add(this.cmbLngField);
            this.GBEntities.Controls.Add(this.label8);
            this.GBEntities.Location = new System.Drawing.Point(0, 0);
            this.GBEntities.Name = "GBEntities";
            this.GBEntities.Size = new System.Drawing.Size(346, 276);
            this.GBEntities.TabIndex = 0;
            this.GBEntities.TabStop = false;
            this.GBEntities.Text = "Data";
            // 
            // btnExtendRange
            // 
            this.btnExtendRange.Location = new System.Drawing.Point(246, 44);
            this.btnExtendRange.Name = "btnExtendRange";
            this.btnExtendRange.Size = new System.Drawing.Size(93, 23);
            this.btnExtendRange.TabIndex = 19;
            this.btnExtendRange.Text = "Refresh Range";
            this.btnExtendRange.UseVisualStyleBackColor = true;
            this.btnExtendRange.Click += new EventHandler(this.btnRefreshRange_Click);
            // 
            // cmbIDField
            // 
            this.cmbIDField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIDField.FormattingEnabled = true;
            this.cmbIDField.Location = new System.Drawing.Point(107, 236);
            this.cmbIDField.Name = "cmbIDField";
            this.cmbIDField.Size = new System.Drawing.Size(232, 21);
            this.cmbIDField.TabIndex = 18;
            this.cmbIDField.SelectedIndexChanged+=new EventHandler(this.cmbIDField_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 239);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "Hover label";
            // 
            // lbRange
            // 
            this.lbRange.AutoSize = true;
            this.lbRange.Location = new System.Drawing.Point(107, 51);
            this.lbRange.Name = "lbRange";
            this.lbRange.Size = new System.Drawing.Size(0, 13);
            this.lbRange.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Range";
            // 
            // lbSheet
            // 
            this.lbSheet.AutoSize = true;
            this.lbSheet.Location = new System.Drawing.Point(107, 25);
            this.lbSheet.Name = "lbSheet";
            this.lbSheet.Size = new System.Drawing.Size(0, 13);
            this.lbSheet.TabIndex = 2;
            // 
            // lbWorksheet
            // 
            this.lbWorksheet.AutoSize = true;
            this.lbWorksheet.Location = new System.Drawing.Point(6, 25);
            this.lbWorksheet.Name = "lbWorksheet";
            this.lbWorksheet.Size = new System.Drawing.Size(62, 13);
            this.lbWorksheet.TabIndex = 1;
            this.lbWorksheet.Text = "displayName";
            // 
            // cmbLabelField
            // 
            this.cmbLabelField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLabelField.FormattingEnabled = true;
            this.cmbLabelField.Location = new System.Drawing.Point(107, 208);
            this.cmbLabelField.Name = "cmbLabelField";
            this.cmbLabelField.Size = new System.Drawing.Size(232, 21);
            this.cmbLabelField.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(106, 73);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(233, 20);
            this.txtName.TabIndex = 6;
            this.txtName.TextChanged+=new EventHandler(this.txtName_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 211);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Hover number";
            // 
            // cmbLatField
            // 
            this.cmbLatField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLatField.FormattingEnabled = true;
            this.cmbLatField.Location = new System.Drawing.Point(107, 99);
            this.cmbLatField.Name = "cmbLatField";
            this.cmbLatField.Size = new System.Drawing.Size(232, 21);
            this.cmbLatField.TabIndex = 8;
            // 
            // lbWorkSheet
            // 
            this.lbWorkSheet.AutoSize = true;
            this.lbWorkSheet.Location = new System.Drawing.Point(6, 129);
            this.lbWorkSheet.Name = "lbWorkSheet";
            this.lbWorkSheet.Size = new System.Drawing.Size(95, 13);
            this.lbWorkSheet.TabIndex = 9;
            this.lbWorkSheet.Text = "Symbology Column";
            // 
            // cmbNumericField
            // 
            this.cmbNumericField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNumericField.FormattingEnabled = true;
            this.cmbNumericField.Location = new System.Drawing.Point(107, 181);
            this.cmbNumericField.Name = "cmbNumericField";
            this.cmbNumericField.Size = new System.Drawing.Size(232, 21);
            this.cmbNumericField.TabIndex = 14;
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Items.AddRange(new object[] {
            "Pins",
            "Proportional",
            "Polygon"});
            this.cbType.Location = new System.Drawing.Point(107, 154);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(232, 21);
            this.cbType.TabIndex = 12;
            this.cbType.SelectedIndexChanged+=new EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 184);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Longitude Column";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Symbology Value";
            // 
            // cmbLngField
            // 
            this.cmbLngField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLngField.FormattingEnabled = true;
            this.cmbLngField.Location = new System.Drawing.Point(107, 126);
            this.cmbLngField.Name = "cmbLngField";
            this.cmbLngField.Size = new System.Drawing.Size(232, 21);
            this.cmbLngField.TabIndex = 10;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 157);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "Symbol type";
            // 
            // lvSymbols
            // 
            this.lvSymbols.Columns.AddRange(new ColumnHeader[2] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvSymbols.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvSymbols.FullRowSelect = true;
            this.lvSymbols.HeaderStyle = ColumnHeaderStyle.None;
            this.lvSymbols.Location = new System.Drawing.Point(622, 6);
            this.lvSymbols.MultiSelect = false;
            this.lvSymbols.Name = "lvSymbols";
            this.lvSymbols.Size = new System.Drawing.Size(214, 117);
            this.lvSymbols.SmallImageList = this.imageSymbols;
            this.lvSymbols.TabIndex = 21;
            this.lvSymbols.UseCompatibleStateImageBehavior = false;
            this.lvSymbols.View = View.Details;
            this.lvSymbols.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 0;
            // 
            // imageSymbols
            // 
            this.imageSymbols.ImageStream = ((ImageListStreamer)(resources.GetObject("imageSymbols.ImageStream")));
            this.imageSymbols.TransparentColor = Color.Transparent;
            this.imageSymbols.Images.SetKeyName(0, "Companies");
            this.imageSymbols.Images.SetKeyName(1, "ReachInterventions");
            this.imageSymbols.Images.SetKeyName(2, "Customers");
            this.imageSymbols.Images.SetKeyName(3, "Buyers");
            this.imageSymbols.Images.SetKeyName(4, "Hospitals");
            this.imageSymbols.Images.SetKeyName(5, "Agents");
            this.imageSymbols.Images.SetKeyName(6, "Distributors");
            this.imageSymbols.Images.SetKeyName(7, "Labs");
            this.imageSymbols.Images.SetKeyName(8, "Peppy");
            this.imageSymbols.Images.SetKeyName(9, "Thumbsup");
            this.imageSymbols.Images.SetKeyName(10, "DentalCare");
            this.imageSymbols.Images.SetKeyName(11, "Safety");
            this.imageSymbols.Images.SetKeyName(12, "Electricity");
            this.imageSymbols.Images.SetKeyName(13, "C2chat");
            this.imageSymbols.Images.SetKeyName(14, "AgriCulture");
            this.imageSymbols.Images.SetKeyName(15, "Deliver");
            this.imageSymbols.Images.SetKeyName(16, "Brochure");
            this.imageSymbols.Images.SetKeyName(17, "Bulb");
            this.imageSymbols.Images.SetKeyName(18, "Cylinder");
            this.imageSymbols.Images.SetKeyName(19, "DefaultImage");
            this.imageSymbols.Images.SetKeyName(20, "DL");
            this.imageSymbols.Images.SetKeyName(21, "DLAccepted");
            this.imageSymbols.Images.SetKeyName(22, "Education");
            this.imageSymbols.Images.SetKeyName(23, "Housing");
            this.imageSymbols.Images.SetKeyName(24, "Education");
            this.imageSymbols.Images.SetKeyName(25, "EHealth");
            this.imageSymbols.Images.SetKeyName(26, "FGD");
            this.imageSymbols.Images.SetKeyName(27, "OHealth");
            this.imageSymbols.Images.SetKeyName(28, "FacilityWater");
            this.imageSymbols.Images.SetKeyName(29, "Coupon");
            this.imageSymbols.Images.SetKeyName(30, "Sanitation");
            this.imageSymbols.Images.SetKeyName(31, "Electricity");
            this.imageSymbols.Images.SetKeyName(32, "PindClinic");
            this.imageSymbols.Images.SetKeyName(33, "Vendors");
            this.imageSymbols.Images.SetKeyName(34, "Male Business");
            this.imageSymbols.Images.SetKeyName(35, "Female Business");
            this.imageSymbols.Images.SetKeyName(36, "Companies");
            this.imageSymbols.Images.SetKeyName(37, "Male Households");
            this.imageSymbols.Images.SetKeyName(38, "Female Households");
            this.imageSymbols.Images.SetKeyName(39, "Male Sanitation");
            this.imageSymbols.Images.SetKeyName(40, "Germs");
            this.imageSymbols.Images.SetKeyName(41, "D2D");
            this.imageSymbols.Images.SetKeyName(42, "Female Sanitation");
            this.imageSymbols.Images.SetKeyName(43, "HandWashing");
            this.imageSymbols.Images.SetKeyName(44, "SchoolWater");
            this.imageSymbols.Images.SetKeyName(45, "Brochure");
            this.imageSymbols.Images.SetKeyName(46, "Nutrition");
            this.imageSymbols.Images.SetKeyName(47, "Breastfeeding");
            this.imageSymbols.Images.SetKeyName(48, "TB");
            this.imageSymbols.Images.SetKeyName(49, "MalariaInfecteds");
            this.imageSymbols.Images.SetKeyName(50, "HIVAdultWomen");
            this.imageSymbols.Images.SetKeyName(51, "HIVAdultMen");
            this.imageSymbols.Images.SetKeyName(52, "Diarrhea");
            this.imageSymbols.Images.SetKeyName(53, "Lubrication");
            this.imageSymbols.Images.SetKeyName(54, "Nutrition2");
            this.imageSymbols.Images.SetKeyName(55, "Breastfeeding2");
            this.imageSymbols.Images.SetKeyName(56, "TB2");
            this.imageSymbols.Images.SetKeyName(57, "MalariaInfecteds2");
            this.imageSymbols.Images.SetKeyName(58, "HIVAdultWomen2");
            this.imageSymbols.Images.SetKeyName(59, "HIVAdultMen2");
            this.imageSymbols.Images.SetKeyName(60, "Diarrhea2");
            this.imageSymbols.Images.SetKeyName(61, "Lubrication2");
            this.imageSymbols.Images.SetKeyName(62, "Nutrition3");
            this.imageSymbols.Images.SetKeyName(63, "Breastfeeding3");
            this.imageSymbols.Images.SetKeyName(64, "TB3");
            this.imageSymbols.Images.SetKeyName(65, "MalariaInfecteds3");
            this.imageSymbols.Images.SetKeyName(66, "HIVAdultWomen3");
            this.imageSymbols.Images.SetKeyName(67, "HIVAdultMen3");
            this.imageSymbols.Images.SetKeyName(68, "Diarrhea3");
            this.imageSymbols.Images.SetKeyName(69, "Lubrication3");
            this.imageSymbols.Images.SetKeyName(70, "Nutrition4");
            this.imageSymbols.Images.SetKeyName(71, "Breastfeeding4");
            this.imageSymbols.Images.SetKeyName(72, "TB4");
            this.imageSymbols.Images.SetKeyName(73, "MalariaInfecteds4");
            this.imageSymbols.Images.SetKeyName(74, "HIVAdultWomen4");
            this.imageSymbols.Images.SetKeyName(75, "HIVAdultMen4");
            this.imageSymbols.Images.SetKeyName(76, "Diarrhea4");
            this.imageSymbols.Images.SetKeyName(77, "Lubrication4");
            this.imageSymbols.Images.SetKeyName(78, "Nutrition5");
            // 
            // lvIcons
            // 
            this.lvIcons.Columns.AddRange(new ColumnHeader[2] {
            this.columnHeader3,
            this.columnHeader4});
            this.lvIcons.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvIcons.FullRowSelect = true;
            this.lvIcons.HeaderStyle = ColumnHeaderStyle.None;
            this.lvIcons.Items.AddRange(new ListViewItem[7] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7});
            this.lvIcons.Location = new System.Drawing.Point(622, 129);
            this.lvIcons.MultiSelect = false;
            this.lvIcons.Name = "lvIcons";
            this.lvIcons.Size = new System.Drawing.Size(214, 76);
            this.lvIcons.SmallImageList = this.imageIcons;
            this.lvIcons.TabIndex = 22;
            this.lvIcons.UseCompatibleStateImageBehavior = false;
            this.lvIcons.View = View.Details;
            this.lvIcons.Visible = false;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Width = 0;
            // 
            // imageIcons
            // 
            this.imageIcons.ImageStream = ((ImageListStreamer)(resources.GetObject("imageIcons.ImageStream")));
            this.imageIcons.TransparentColor = Color.Transparent;
            this.imageIcons.Images.SetKeyName(0, "Companies");
            this.imageIcons.Images.SetKeyName(1, "ReachInterventions");
            this.imageIcons.Images.SetKeyName(2, "Customers");
            this.imageIcons.Images.SetKeyName(3, "Buyers");
            this.imageIcons.Images.SetKeyName(4, "Hospitals");
            this.imageIcons.Images.SetKeyName(5, "Agents");
            this.imageIcons.Images.SetKeyName(6, "Distributors");
            this.imageIcons.Images.SetKeyName(7, "Labs");
            this.imageIcons.Images.SetKeyName(8, "Peppy");
            this.imageIcons.Images.SetKeyName(9, "Thumbsup");
            this.imageIcons.Images.SetKeyName(10, "DentalCare");
            this.imageIcons.Images.SetKeyName(11, "Safety");
            this.imageIcons.Images.SetKeyName(12, "Electricity");
            this.imageIcons.Images.SetKeyName(13, "C2chat");
            this.imageIcons.Images.SetKeyName(14, "AgriCulture");
            this.imageIcons.Images.SetKeyName(15, "Deliver");
            this.imageIcons.Images.SetKeyName(16, "Brochure");
            this.imageIcons.Images.SetKeyName(17, "Bulb");
            this.imageIcons.Images.SetKeyName(18, "Cylinder");
            this.imageIcons.Images.SetKeyName(19, "DefaultImage");
            this.imageIcons.Images.SetKeyName(20, "DL");
            this.imageIcons.Images.SetKeyName(21, "DLAccepted");
            this.imageIcons.Images.SetKeyName(22, "Education");
            this.imageIcons.Images.SetKeyName(23, "Housing");
            this.imageIcons.Images.SetKeyName(24, "Education");
            this.imageIcons.Images.SetKeyName(25, "EHealth");
            this.imageIcons.Images.SetKeyName(26, "FGD");
            this.imageIcons.Images.SetKeyName(27, "OHealth");
            this.imageIcons.Images.SetKeyName(28, "FacilityWater");
            this.imageIcons.Images.SetKeyName(29, "Coupon");
            this.imageIcons.Images.SetKeyName(30, "Sanitation");
            this.imageIcons.Images.SetKeyName(31, "Electricity");
            this.imageIcons.Images.SetKeyName(32, "PindClinic");
            this.imageIcons.Images.SetKeyName(33, "Vendors");
            this.imageIcons.Images.SetKeyName(34, "Male Business");
            this.imageIcons.Images.SetKeyName(35, "Female Business");
            this.imageIcons.Images.SetKeyName(36, "Companies");
            this.imageIcons.Images.SetKeyName(37, "Male Households");
            this.imageIcons.Images.SetKeyName(38, "Female Households");
            this.imageIcons.Images.SetKeyName(39, "Male Sanitation");
            this.imageIcons.Images.SetKeyName(40, "Germs");
            this.imageIcons.Images.SetKeyName(41, "D2D");
            this.imageIcons.Images.SetKeyName(42, "Female Sanitation");
            this.imageIcons.Images.SetKeyName(43, "HandWashing");
            this.imageIcons.Images.SetKeyName(44, "SchoolWater");
            this.imageIcons.Images.SetKeyName(45, "Brochure");
            this.imageIcons.Images.SetKeyName(46, "Nutrition");
            this.imageIcons.Images.SetKeyName(47, "Nutrition");
            this.imageIcons.Images.SetKeyName(48, "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas07.png");
            this.imageIcons.Images.SetKeyName(49, "TB");
            this.imageIcons.Images.SetKeyName(50, "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas10.png");
            this.imageIcons.Images.SetKeyName(51, "D:\\Users\\jdoe\\Documents\\Images\\<256kb\\canvas06.png");
            this.imageIcons.Images.SetKeyName(52, Constant.BLANK_ICON);
            // 
            // EditDataSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvSymbols);
            this.Controls.Add(this.lvIcons);
            this.Controls.Add(this.GBSymbols);
            this.Controls.Add(this.GBEntities);
            this.Name = "FormDataSet";
            this.Size = new System.Drawing.Size(845, 450);
            this.Load+=new EventHandler(this.EditDataSet_Load);
            this.GBSymbols.ResumeLayout(false);
            this.GBSymbols.PerformLayout();
            this.groupPolygon.ResumeLayout(false);
            this.groupPolygon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbTransparency)).EndInit();
            this.grpSymbols.ResumeLayout(false);
            this.grpSymbols.PerformLayout();
            this.pnlInfoBox.ResumeLayout(false);
            this.pnlInfoBox.PerformLayout();
            this.GBEntities.ResumeLayout(false);
            this.GBEntities.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
