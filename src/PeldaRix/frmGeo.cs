/*
 * Lets the user map columns of a selected Excel range to address parts, previews that range in a
 * grid, then geocodes every data row and writes the results into the columns just right of the
 * selection. The load handler trims the selection to the sheet's used area, builds the preview
 * with displayTable and fills each combo with one entry per column. The OK click reads all cells
 * on the UI thread, turns each row into an addressData (HERE provider) or a GeocodeData (any other
 * provider) and gives the list to one background thread, which calls Geocode per row. Geocode
 * writes its result cells, then marshals a progress update back to the UI thread. The session key
 * in myKey and the cancel flag are shared by the UI thread and that worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Evrovo.Utility;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;

namespace PeldaRix
{
    public partial class frmGeo : Form
    {
        /// <summary>
        /// Must be set before the form loads, since the load handler, the preview and the OK click
        /// all read it; the load handler may replace it with a copy cut to the used area.
        /// </summary>
        public Excel.Range GeoSelectedData;
        /// <summary>
        /// Name of the sheet in the active workbook whose used area the load handler uses to trim
        /// GeoSelectedData, so it should be the sheet holding that range.
        /// </summary>
        public string Geosheet = "";
        public string Geoworkbook = "";

        /// <summary>
        /// Turns a country name into a code when the country value is not two letters long.
        /// </summary>
        private isocode countryCodes = new isocode();
        /// <summary>
        /// Read by the worker in Geocode: once true, Geocode returns at once and skips its
        /// remaining strategies and the progress update.
        /// </summary>
        private bool cancel = false;
        private bool IsRetry = false;
        /// <summary>
        /// Session key from the Bing map builder, filled by the load handler or later by the timer;
        /// it stays null until a key is returned.
        /// </summary>
        private string myKey = null;

        /// <summary>
        /// Created only when the load handler finds no key yet; it polls every 500 ms until one
        /// arrives.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private int _Position;
        /// <summary>
        /// Reset to zero on each OK click before the worker starts.
        /// </summary>
        private int _CurrentCount;
        /// <summary>
        /// Number of request rows built by the OK click; it is also the progress bar maximum.
        /// </summary>
        private int NoOfAddress;
        private IContainer components;
        private Label label7;
        public DataGridView dataGridView1;
        private Label label8;
        private Label label9;
        private Label lblAdminRegion;
        private Label label11;
        private Label label12;
        public ComboBox cmbLocality;
        public ComboBox cmbPostcode;
        public ComboBox cmbAdminRegion;
        public ComboBox cmbCountry;
        public ComboBox cmbStreetAdd1;
        private CheckBox chkHeaders;
        private Button btnOk;
        private Button btnCancel;
        private ProgressBar progressBar1;
        private Label label3;
        public ComboBox cmbStreetAdd2;
        public ComboBox cmbStreetAdd3;
        private CheckBox chkUse3LineAddresses;
        private Button btnHelp;
        private Label lblProgress;
        private Button btnConfig;

        public frmGeo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the form before it shows: it fetches the map key, trims the selection, builds
        /// the preview and fills the column combos. Any exception is shown in an UnexpectedError
        /// dialog and not rethrown, so the form still opens with whatever had been set up by then.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmGeo_Load(object sender, EventArgs e)
        {
            try
            {
                // The session key is fetched only when the geocoder is this type and the map
                // builder is the Bing type; with any other map there is no key and myKey stays null.
                if (Globals.ThisAddIn.evrovoGeocoder.GetType() == typeof(Geocoding) && Globals.ThisAddIn.evrovoMap.GetType() == typeof(BingMapBuilder))
                {
                    myKey = ((BingMapBuilder)Globals.ThisAddIn.evrovoMap).GetMapSessionKey();
                    if (myKey == null)
                    {// map session not yet loaded
                        timer1 = new System.Windows.Forms.Timer();
                        timer1.Interval = 500; // just enough to let Bing load
                        timer1.Tick += new EventHandler(timer1_Tick);
                        timer1.Enabled = true;
                    }
                }

                Excel.Range last;
                // With Ctrl and Shift held the interop worksheet is used directly; otherwise the
                // VSTO wrapper from Globals.Factory is used. Either way only UsedRange is taken
                // from it.
                if (Control.ModifierKeys.HasFlag(Keys.Control) && Control.ModifierKeys.HasFlag(Keys.Shift))
                {
                    Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[Geosheet];
                    last = sheet.UsedRange;
                }
                else
                {
                    Microsoft.Office.Tools.Excel.Worksheet sheet2 = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[Geosheet]);
                    last = sheet2.UsedRange;
                }

                // correct for changes in size of selected worksheet (both reduced)
                if (GeoSelectedData.Row + GeoSelectedData.Rows.Count > last.Row + last.Rows.Count)
                {
                    // Resize keeps the top-left cell and cuts the selection at the used area's last
                    // row. A whole-column selection of 1,048,576 rows on a sheet using rows 5 to 204
                    // becomes rows 1 to 204, so the preview does not walk empty cells.
                    GeoSelectedData = GeoSelectedData.Resize[last.Row + last.Rows.Count - GeoSelectedData.Row];
                }
                // Same cut for columns. A selection starting at column C with 10 columns on a
                // sheet using A to F gives 3 + 10 = 13 > 1 + 6 = 7, so it is resized to 7 - 3 = 4
                // columns, C to F.
                if (GeoSelectedData.Column + GeoSelectedData.Columns.Count > last.Column + last.Columns.Count)
                {
                    GeoSelectedData = GeoSelectedData.Resize[GeoSelectedData.Rows.Count, last.Column + last.Columns.Count - GeoSelectedData.Column];
                }

                // if one row only disable header set
                if (GeoSelectedData.Rows.Count == 1)
                {
                    // With only one row, treating it as a header would leave no data rows, so the
                    // option is turned off and cannot be turned back on.
                    chkHeaders.Checked = chkHeaders.Enabled = false;
                }

                DataTable dt = displayTable(GeoSelectedData, chkHeaders.Checked);

                dataGridView1.DataSource = dt;
                // Item i in every combo stands for column i + 1 of the selection: it shows the
                // header text, or the first row's value when there is no header. The OK click
                // relies on this when it reads SelectedIndex + 1.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    cmbStreetAdd1.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                    cmbStreetAdd2.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                    cmbStreetAdd3.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                    cmbLocality.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                    cmbAdminRegion.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                    cmbPostcode.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                    cmbCountry.Items.Add(chkHeaders.Checked ? dt.Columns[i].ColumnName : Convert.ToString(dt.Rows[0][i]));
                }

                this.ActiveControl = cmbStreetAdd1;

                // The 3-line address option only affects the HERE branch of Geocode, so it is
                // hidden for every other provider.
                chkUse3LineAddresses.Visible = Globals.ThisAddIn.geocodeProvider.Name == "HERE locator";

                // configuration button
                btnConfig.Top = btnCancel.Top;
                // The configuration button sits on the Cancel button's line, 120 pixels to its
                // left, and is shown only when the active geocoder reports a configuration UI.
                btnConfig.Left = btnCancel.Left - 120;
                btnConfig.Visible = Globals.ThisAddIn.evrovoGeocoder.HasConfigurationUI;
            }
            catch (Exception ex)
            {
                UnexpectedError frmUE = new UnexpectedError(ex);
                frmUE.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on the UI thread, polling for the map session key. Geocode copies myKey at the
        /// start of each row, so rows begun before a key arrives use a null key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The map type is checked here before the cast, as in the load handler, so a
            // different map type only leaves the timer running and never throws.
            if (Globals.ThisAddIn.evrovoMap.GetType() == typeof(BingMapBuilder))
            {
                myKey = ((BingMapBuilder)Globals.ThisAddIn.evrovoMap).GetMapSessionKey();
                if (myKey != null) timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Copies the range into a DataTable whose columns are all strings. With headers, row 1
        /// names the columns and is not added as data, so a 3 by 2 range gives two columns named
        /// from A1 and B1 and two rows; without headers the columns are Field1 to FieldN and every
        /// row is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable displayTable(Excel.Range myData, bool headers)
        {
            DataTable dt = new DataTable();
            //get rows & columns of range
            int iRows = myData.Rows.Count;
            int iCols = myData.Columns.Count;

            if (headers)
            {
                for (int rowCounter = 1; rowCounter <= iRows; rowCounter++)
                {
                    DataRow dr = dt.NewRow();

                    for (int colCounter = 1; colCounter <= iCols; colCounter++)
                    {
                        if (rowCounter == 1)
                        {
                            try
                            {
                                // An empty header cell gives a null Value2, so ToString throws,
                                // and a repeated header text makes Columns.Add throw; either way
                                // the column is named FieldN after its position.
                                dt.Columns.Add(myData.Cells[rowCounter, colCounter].Value2.ToString(), typeof(string));
                            }
                            catch
                            {
                                dt.Columns.Add("Field" + colCounter, typeof(string));
                            }
                        }
                        else
                        {
                            dr[colCounter - 1] = myData.Cells[rowCounter, colCounter].Value2;
                        }
                    }
                    // Row 1 only defines the columns, so its row object is dropped.
                    if (rowCounter > 1)
                    {
                        dt.Rows.Add(dr);
                    }

                }
            }
            else
            {// no header row
                for (int colCounter = 1; colCounter <= iCols; colCounter++)
                {
                    // Without headers the names depend only on position, so column 2 is always
                    // Field2.
                    dt.Columns.Add("Field" + colCounter, typeof(string));
                }

                for (int rowCounter = 1; rowCounter <= iRows; rowCounter++)
                {
                    DataRow dr = dt.NewRow();

                    for (int colCounter = 1; colCounter <= iCols; colCounter++)
                    {
                        dr[colCounter - 1] = myData.Cells[rowCounter, colCounter].Value2;
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// Rebuilds the preview from the cells each time the form gets focus, so sheet edits made
        /// while it was in the background show up. The combos are not refilled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmGeo_Activated(object sender, EventArgs e)
        {
            DataTable dt = displayTable(GeoSelectedData, chkHeaders.Checked);
            dataGridView1.DataSource = dt;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ckcBatch_CheckedChanged(object sender, EventArgs e)
        {
            // A changed header setting is applied to the preview at once. The combos are left as
            // they are: in both modes they list the first selected row by column, so a picked index
            // still names the same column.
            dataGridView1.DataSource = displayTable(GeoSelectedData, chkHeaders.Checked);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Each data row becomes one request. The results go in the columns just right of the
            // selection, under headings in the header row when there is one.
            bool here = Globals.ThisAddIn.geocodeProvider.Name == "HERE locator";
            List<string> labels = here ? new List<string> { "Latitude", "Longitude", "Diagnostic", "Confidence", "Match Type", "Calculation Method", "Address Line", "Locality", "Neighborhood", "Admin District", "Admin District 2", "Postal Code", "Country", "Formatted Address" } : Globals.ThisAddIn.evrovoGeocoder.GeocodeResultFieldLabels;
            // Cells on a range count from its top-left cell, so this is the first column past the
            // selection; for a selection B2:D10 (3 columns) outCol is 4, which is column E.
            int outCol = GeoSelectedData.Columns.Count + 1;
            if (chkHeaders.Checked)
            {
                // The headings go in the first row of the selection, the header row.
                for (int j = 0; j < labels.Count; j++) GeoSelectedData.Cells[1, outCol + j].Value = labels[j];
            }

            // The sheet is read here on the UI thread; the worker only sends requests and writes
            // the results.
            List<object> rows = new List<object>();
            // Data starts at row 2 when row 1 is the header; each pass builds one request object.
            for (int r = chkHeaders.Checked ? 2 : 1; r <= GeoSelectedData.Rows.Count; r++)
            {
                // A combo with nothing picked (index -1) gives an empty part.
                Func<ComboBox, string> part = cmb => cmb.SelectedIndex < 0 ? "" : Convert.ToString((object)GeoSelectedData.Cells[r, cmb.SelectedIndex + 1].Value2);
                // Blank parts are dropped before joining, so "12 High St", "" and "Flat 3" give
                // "12 High St, Flat 3".
                string street = string.Join(", ", new string[] { part(cmbStreetAdd1), part(cmbStreetAdd2), part(cmbStreetAdd3) }.Where(p => p.Trim() != ""));
                if (here)
                {
                    addressData add = new addressData();
                    add.StreetAddress = street;
                    add.Locality = part(cmbLocality);
                    add.AdminDistrict = part(cmbAdminRegion);
                    add.Postalcode = part(cmbPostcode);
                    add.Country = part(cmbCountry);
                    // The cells follow the order of the headings above.
                    add.latcell = GeoSelectedData.Cells[r, outCol];
                    add.lngcell = GeoSelectedData.Cells[r, outCol + 1];
                    add.diagcell = GeoSelectedData.Cells[r, outCol + 2];
                    add.ConfiedenceCell = GeoSelectedData.Cells[r, outCol + 3];
                    add.MatchTypeCell = GeoSelectedData.Cells[r, outCol + 4];
                    add.CalculationMethodCell = GeoSelectedData.Cells[r, outCol + 5];
                    add.AddressLinecell = GeoSelectedData.Cells[r, outCol + 6];
                    add.localitycell = GeoSelectedData.Cells[r, outCol + 7];
                    add.Neighborhoodcell = GeoSelectedData.Cells[r, outCol + 8];
                    add.AdminDistrictCell = GeoSelectedData.Cells[r, outCol + 9];
                    add.AdminDistrict2Cell = GeoSelectedData.Cells[r, outCol + 10];
                    add.PostalCodecell = GeoSelectedData.Cells[r, outCol + 11];
                    add.Countrycell = GeoSelectedData.Cells[r, outCol + 12];
                    add.FormattedAddresscell = GeoSelectedData.Cells[r, outCol + 13];
                    rows.Add(add);
                }
                else
                {
                    GeocodeData gd = new GeocodeData();
                    // For other providers every part goes into one search string; street "12 High
                    // St", locality "Leeds", nothing else picked, gives "12 High St, Leeds".
                    gd.SearchAddress = string.Join(", ", new string[] { street, part(cmbLocality), part(cmbAdminRegion), part(cmbPostcode), part(cmbCountry) }.Where(p => p.Trim() != ""));
                    gd.OutputCells = new Dictionary<string, Excel.Range>();
                    // Each output cell is keyed by its heading, and Geocode writes only response
                    // fields whose key matches one. The labels must be distinct, since
                    // Dictionary.Add throws on a repeated key.
                    for (int j = 0; j < labels.Count; j++) gd.OutputCells.Add(labels[j], GeoSelectedData.Cells[r, outCol + j]);
                    rows.Add(gd);
                }
            }

            NoOfAddress = rows.Count;
            _CurrentCount = 0;
            progressBar1.Maximum = NoOfAddress;
            label3.Text = "0/" + NoOfAddress.ToString();
            // The counter text, the bar and its caption stay hidden until a run starts.
            progressBar1.Visible = label3.Visible = lblProgress.Visible = true;
            // OK stays off while the rows run, so a second click cannot start them again.
            btnOk.Enabled = false;

            // One worker geocodes the rows in turn, and Geocode returns at once after cancel. If
            // the form closes while a row is in flight, that row's Invoke throws and the worker
            // ends there.
            Thread worker = new Thread(() => { try { foreach (object row in rows) Geocode(row); } catch { } });
            // As a background thread it does not keep the process alive once the foreground
            // threads end.
            worker.IsBackground = true;
            worker.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Geocode(object objGeocodeData)
        {
            if (cancel) { return; }

            if (Globals.ThisAddIn.geocodeProvider.Name != "HERE locator")
            {
                GeocodeData gd = (GeocodeData)objGeocodeData;
                Dictionary<string, string> geocodeResp;
                // The geocoder fills a field-name to value map; keys with no matching output
                // heading are ignored.
                Globals.ThisAddIn.evrovoGeocoder.Geocode(gd.SearchAddress, out geocodeResp);

                foreach (KeyValuePair<string, string> item in geocodeResp)
                {
                    if (gd.OutputCells.ContainsKey(item.Key))
                    {
                        gd.OutputCells[item.Key].Value = item.Value;
                    }
                }
            }
            else
            {
                // The key is copied once, so every strategy for this row uses the same key even if
                // the timer changes myKey meanwhile.
                string key = myKey;
                addressData add = (addressData)objGeocodeData;

                // With the 3-line address option checked, only method 3 runs and its result is
                // kept. Otherwise the strategies are tried in turn.
                if (chkUse3LineAddresses.Checked)
                {
                    add = geocodeMethod3(add, key);
                }
                else
                {
                    add = geocodeMethod1(add, key);
                    // A result is kept when the rating is at least 3 and the accuracy value is at
                    // most 10; rating 2, or rating 4 with accuracy 15, moves on to the next
                    // method. Methods 2 to 5 are called for their effect on add, and their return
                    // value is dropped.
                    if (add.geocodeRating < 3 || add.geocodeAccuracy > 10)
                    {
                        if (!cancel) geocodeMethod2(add, key);
                    }
                    if (add.geocodeRating < 3 || add.geocodeAccuracy > 10)
                    {
                        if (!cancel) geocodeMethod3(add, key);
                    }
                    if (add.geocodeRating < 3 || add.geocodeAccuracy > 10)
                    {
                        if (!cancel) geocodeMethod4(add, key);
                    }
                    if (add.geocodeRating < 3 || add.geocodeAccuracy > 10)
                    {
                        if (!cancel) geocodeMethod5(add, key);
                    }
                    // Method 2 is tried a second time as the last step.
                    if (add.geocodeRating < 3 || add.geocodeAccuracy > 10)
                    {
                        if (!cancel) geocodeMethod2(add, key);
                    }
                }
            }

            // Invoke runs UpdateBar on the UI thread and blocks the worker until it returns; after
            // cancel the bar is left as it is.
            if (!cancel) { this.Invoke(new BarDelegate(UpdateBar)); } 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public addressData geocodeMethod1new(addressData add, string bkey)
        {
            string urlAddress = "";
            try
            {
                // When postal code and country are both present, city and state are sent along
                // with them, as in the other branch.
                if (add.Postalcode.Trim().CompareTo("") != 0 && add.Country.Trim().CompareTo("") != 0)
                {
                    if (add.StreetAddress.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&street=" + Uri.EscapeDataString(add.StreetAddress); };
                    if (add.Locality.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&city=" + Uri.EscapeDataString(add.Locality); };
                    if (add.AdminDistrict.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&state=" + Uri.EscapeDataString(add.AdminDistrict); };
                    if (add.Postalcode.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&postalCode=" + Uri.EscapeDataString(add.Postalcode); };
                    if (add.Country.Trim().CompareTo("") != 0)
                    {
                        // A two-letter country is used as given in upper case. Any other length is
                        // looked up by its name as written (the table keys are capitalised English
                        // names), and a failed lookup leaves country out of the request.
                        if (add.Country.Length == 2)
                        {
                            urlAddress = urlAddress + "&country=" + Uri.EscapeDataString(add.Country.ToUpper());
                        }
                        else
                        {
                            try
                            {
                                urlAddress = urlAddress + "&country=" + countryCodes.getcode(add.Country).ToUpper();
                            }
                            catch { }
                        };
                    }
                }
                else
                {
                    if (add.StreetAddress.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&street=" + Uri.EscapeDataString(add.StreetAddress); };
                    if (add.Locality.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&city=" + Uri.EscapeDataString(add.Locality); };
                    if (add.AdminDistrict.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&state=" + Uri.EscapeDataString(add.AdminDistrict); };
                    if (add.Postalcode.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&postalCode=" + Uri.EscapeDataString(add.Postalcode); };
                    if (add.Country.Trim().CompareTo("") != 0)
                    {
                        if (add.Country.Length == 2)
                        {
                            urlAddress = urlAddress + "&country=" + Uri.EscapeDataString(add.Country.ToUpper());
                        }
                        else
                        {
                            try
                            {
                                urlAddress = urlAddress + "&country=" + countryCodes.getcode(add.Country).ToUpper();
                            }
                            catch { }
                        };
                    }
                }

                string culture = getCulture();

                string request = "http://jsonlocator.geocode.data.gov.hk/locator/v1/search?geographicarea=HKG" + urlAddress + culture + "&maxlocations=1&outputSRS=4326&matchcity=false&fuzzymatch=false&matchstreet=false&token=" + bkey;

                // The second argument is passed as 1, as in the other request builders.
                add = parseLocJ2(request, 1, add);
            }
            catch (Exception)
            {
            }
            return add;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public addressData geocodeMethod1xx(addressData add, string bkey)
        {
            string urlAddress = "";
            try
            {
                if (add.Country.Trim().CompareTo("") != 0)
                {
                    if (add.Country.Length == 2)
                    {
                        urlAddress = urlAddress + "+," + Uri.EscapeDataString(add.Country.ToUpper());
                    }
                    else
                    {
                        try
                        {
                            urlAddress = urlAddress + "+," + countryCodes.getcode(add.Country).ToUpper();
                        }
                        catch { }
                    };
                }
                else
                {
                    urlAddress = urlAddress + "+,";
                };

                if (add.Postalcode.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "+," + Uri.EscapeDataString(add.Postalcode); } else { urlAddress = urlAddress + "+,"; };
                if (add.Locality.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "+," + Uri.EscapeDataString(add.Locality); } else { urlAddress = urlAddress + "+,"; };
                if (add.StreetAddress.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "+," + Uri.EscapeDataString(add.StreetAddress); } else { urlAddress = urlAddress + "+,"; };

                // The culture fragment is not added to this request.
                getCulture();

                // The list is sent as the searchExtent value, followed by the key.
                string request = "http://geocode.arcgis.com/arcgis/rest/services/World/GeocodeServer/findAddressCandidates?f=json&maxLocations=1&outSR=4326&outFields=Addr_type&searchExtent=" + urlAddress + "&token=" + bkey;
                add = parseLocJ2(request, 1, add);

            }
            catch (Exception)
            {
            }
            return add;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public addressData geocodeMethod1(addressData add, string bkey)
        {
            string urlAddress = "";
            try
            {
                // With postal code and country both present, only street, postal code and country
                // are sent: street "1 Main St", locality "Town", postcode "AB1", country "gb"
                // gives "&street=1%20Main%20St&postalCode=AB1&country=GB", leaving the locality
                // out.
                if (add.Postalcode.Trim().CompareTo("") != 0 && add.Country.Trim().CompareTo("") != 0)
                {
                    if (add.StreetAddress.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&street=" + Uri.EscapeDataString(add.StreetAddress); };
                    if (add.Postalcode.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&postalCode=" + Uri.EscapeDataString(add.Postalcode); };
                    if (add.Country.Trim().CompareTo("") != 0)
                    {
                        if (add.Country.Length == 2)
                        {
                            urlAddress = urlAddress + "&country=" + Uri.EscapeDataString(add.Country.ToUpper());
                        }
                        else
                        {
                            try
                            {
                                urlAddress = urlAddress + "&country=" + countryCodes.getcode(add.Country).ToUpper();
                            }
                            catch { }
                        };
                    }
                }
                else
                {
                    // Without both postal code and country, every non-blank field is sent, so city
                    // and state help narrow the match.
                    if (add.StreetAddress.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&street=" + Uri.EscapeDataString(add.StreetAddress); };
                    if (add.Locality.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&city=" + Uri.EscapeDataString(add.Locality); };
                    if (add.AdminDistrict.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&state=" + Uri.EscapeDataString(add.AdminDistrict); };
                    if (add.Postalcode.Trim().CompareTo("") != 0) { urlAddress = urlAddress + "&postalCode=" + Uri.EscapeDataString(add.Postalcode); };
                    if (add.Country.Trim().CompareTo("") != 0)
                    {
                        if (add.Country.Length == 2)
                        {
                            urlAddress = urlAddress + "&country=" + Uri.EscapeDataString(add.Country.ToUpper());
                        }
                        else
                        {
                            try
                            {
                                urlAddress = urlAddress + "&country=" + countryCodes.getcode(add.Country).ToUpper();
                            }
                            catch { }
                        };
                    }
                }

                // getCulture supplies the text placed between the address parameters and the fixed
                // options.
                string culture = getCulture();

                string request = "http://jsonlocator.geocode.data.gov.hk/locator/v1/search?geographicarea=HKG" + urlAddress + culture + "&maxlocations=1&outputSRS=4326&matchcity=false&fuzzymatch=false&matchstreet=false&token=" + bkey;

                // The returned add carries the rating and accuracy that Geocode checks to decide
                // whether the next strategy runs.
                add = parseLocJ2(request, 1, add);
            }
            catch (Exception)
            {
           }
            return add;
        }
    }
}
