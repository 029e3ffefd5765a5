/*
 * Drives the add-in's data-table dialogs and helpers through Windows Forms and Excel interop
 * against a workbook of five places. Drive shows a dialog modally and uses a 50 ms timer inside
 * the modal loop. The timer starts the test's actions once the dialog is visible and reads and
 * closes any message box that comes up. Field reaches the dialogs' private controls by reflection.
 * AddData combines the two to fill in and confirm the add-data dialog the way the ribbon does.
 * Several tests then save, close and reopen the workbook to check what the tables keep.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PeldaRix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// Each test opens a workbook under its own name, so the files saved in the shared temp folder
    /// don't overwrite one another.
    /// </summary>
    public class DataTablesTests
    {
        /// <summary>
        /// Heading plus five places from column A: latitude is the second column, longitude the
        /// third.
        /// </summary>
        private const string Places = "Name,Latitude,Longitude,Country\n" +
            "Paris,48.8566,2.3522,France\nBerlin,52.52,13.405,Germany\nMadrid,40.4168,-3.7038,Spain\n" +
            "Rome,41.9028,12.4964,Italy\nVienna,48.2082,16.3738,Austria\n";

        /// <summary>A workbook of the five places, saved in the stand-in's own form (an Excel workbook).</summary>
        internal static Excel.Workbook OpenPlaces(string name)
        {
            Excel.Workbook wb = Loaded.App.Workbooks.Open(Loaded.WriteCsv(name + ".csv", Places));
            // Excel names the sheet of an opened CSV after the file, so the first sheet is called
            // name; tests that save tables with a sheet name of their own depend on this.
            wb.SaveAs(Path.Combine(Path.GetTempPath(), "evrovo-tests", name + ".xlsx"));
            return wb;
        }

        internal static T Field<T>(object o, string name)
        {
            // An unknown name makes GetField return null and the call throw
            // NullReferenceException; a field of another type throws InvalidCastException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Shows a dialog modally while act drives it once it is up; a message box that comes up is
        /// read and closed (then the dialog too, if it stays open). Returns the message box's text.
        /// </summary>
        internal static string Drive(Form dialog, Action<Form> act)
        {
            string message = null;
            bool started = false;
            // A Windows Forms timer raises Tick on the UI thread, and ShowDialog keeps pumping
            // messages, so the ticks run while the dialog is modal.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Message boxes are found among the open forms by type name. This branch comes
                // first, so a box raised by act is closed before anything else is done.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box != null)
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    // The private msgbox_text field gives the body text where the box type has it;
                    // otherwise the caption is taken. If several boxes appear, only the last one's
                    // text is kept.
                    message = text != null ? (string)text.GetValue(box) : box.Text;
                    box.Close();
                }
                else if (!started && dialog.Visible)
                {
                    // started makes act run only once, on the first tick after the dialog is
                    // visible.
                    started = true;
                    // BeginInvoke queues act to run after this tick returns, so act runs in the
                    // dialog's message loop rather than inside the Tick handler.
                    dialog.BeginInvoke((Action)(() => act(dialog)));
                }
                else if (message != null && dialog.Visible)
                {
                    // A dialog still open after a message box, as after a refusal, is closed here
                    // so ShowDialog returns; act must otherwise close the dialog itself, or
                    // ShowDialog never returns.
                    dialog.Close();
                }
            };
            timer.Start();
            dialog.ShowDialog();
            // The timer is stopped once ShowDialog returns, so its ticks don't act on later
            // dialogs.
            timer.Stop();
            return message;
        }

        internal static EvrovoDataTable AddData(Excel.Workbook wb, string address, string name, int latIndex, int lngIndex, out string message)
        {
            // The dialog always works on the workbook's first sheet, and address is read on that
            // sheet.
            Excel.Worksheet ws = wb.Worksheets[1];
            // what cmdAddData_Click runs after the licence check
            frmAddData form = new frmAddData();
            form.SelectedData = ws.Range[address];
            form.sheet = ws.Name;
            form.workbook = wb.Name;
            message = Drive(form, f =>
            {
                EditDataSet edit = Field<EditDataSet>(f, "editDataSet1");
                Field<TextBox>(edit, "txtName").Text = name;
                // Index 0 of each field box is the empty choice, so indices 2 and 3 pick the
                // second and third columns, which are stored as field ids 1 and 2.
                Field<ComboBox>(edit, "cmbLatField").SelectedIndex = latIndex;
                Field<ComboBox>(edit, "cmbLngField").SelectedIndex = lngIndex;
                Field<Button>(f, "btnOK").PerformClick();
            });
            // Find returns null when the dialog refused the data; the refusal's text comes back
            // through message.
            return new EvrovoDataTables().Find(name);
        }

        [Fact]
        public void Add_data_saves_the_chosen_columns_of_five_places_as_a_table()
        {
            Excel.Workbook wb = OpenPlaces("AddData");
            try
            {
                string message;
                EvrovoDataTable table = AddData(wb, "A1:D6", "Capitals", 2, 3, out message);
                Assert.Null(message);
                Assert.NotNull(table);

                Excel.Worksheet tables = MapRibbonHelper.Sheet();
                // The tables live on a very hidden sheet, one row per table: column 1 holds the
                // name, 5 the range, and 8 and 9 the latitude and longitude field ids, read back
                // as the doubles 1.0 and 2.0.
                Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, tables.Visible);
                Assert.Equal("Capitals", tables.Cells[1, 1].Value);
                Assert.Equal("$A$1:$D$6", tables.Cells[1, 5].Value);
                Assert.Equal(1.0, tables.Cells[1, 8].Value);
                Assert.Equal(2.0, tables.Cells[1, 9].Value);
                // Five map items means the five places in rows 2 to 6; the heading row is not
                // counted.
                Assert.Equal(5, new EvrovoDataTables().TotalMapItemCount);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void Add_data_refuses_a_table_without_a_latitude_column()
        {
            Excel.Workbook wb = OpenPlaces("NoLatitude");
            try
            {
                string message;
                // Index 0 leaves latitude unchosen, so the dialog shows a message instead of
                // saving, and Drive then closes it.
                EvrovoDataTable table = AddData(wb, "A1:D6", "Nowhere", 0, 3, out message);
                Assert.Null(table);
                Assert.Contains("latitude and longitude", message);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void Tables_are_kept_with_their_checksums_and_come_back_when_the_workbook_is_reopened()
        {
            Excel.Workbook wb = OpenPlaces("RoundTrip");
            string path = wb.FullName;
            string message;
            EvrovoDataTable table = AddData(wb, "A1:D6", "Trip", 2, 3, out message);
            Assert.Null(message);
            // Label field 0 is the Name column, so after reopening the first item's label is
            // Paris.
            table.LabelFieldId = 0;
            table.Save();
            // the Viewer edition writes nothing back when the workbook is saved: begin behind that check
            ThisAddIn.EvrovoVersion edition = Globals.ThisAddIn.CurrentVersion;
            Globals.ThisAddIn.CurrentVersion = ThisAddIn.EvrovoVersion.Lite;
            try
            {
                wb.Save();
            }
            finally
            {
                Globals.ThisAddIn.CurrentVersion = edition;
            }
            wb.Close();

            Excel.Workbook again = Loaded.App.Workbooks.Open(path);
            try
            {
                EvrovoDataTable back = new EvrovoDataTables().Find("Trip");
                Assert.NotNull(back);
                Assert.Equal("$A$1:$D$6", back.dataRange);
                Assert.Equal(1, back.latFieldId);
                Assert.Equal(2, back.lngFieldId);
                Assert.Equal(0, back.LabelFieldId);
                // Options never set come back as -1 for the click-through column and null for the
                // line colour.
                Assert.Equal(-1, back.ClickHyperlinkColumn);
                Assert.Null(back.LineColor);
                Assert.Equal("Paris", back.DataItems[0].PinLabel);
                // The checksum is split over two custom document properties; joined in order, they
                // must equal what the utility's checksum method returns.
                Assert.Equal(global::Evrovo.Utility.Utility.GetEvrovoChecksum(),
                    (string)again.CustomDocumentProperties["EvrovoChecksum"].Value + again.CustomDocumentProperties["EvrovoChecksumLong"].Value);
            }
            finally
            {
                again.Close();
            }
        }

        [Fact]
        public void Manage_data_removes_disables_and_renames_tables_and_keeps_the_changes()
        {
            Excel.Workbook wb = OpenPlaces("Manage");
            string path = wb.FullName;
            string message;
            AddData(wb, "A1:D3", "North", 2, 3, out message);
            // North covers the heading, Paris and Berlin; South covers Madrid, Rome and Vienna,
            // without a heading.
            AddData(wb, "A4:D6", "South", 2, 3, out message);

            // what OpenManageDataWindow runs after the licence check
            message = Drive(new frmMyDataTables(), f =>
            {
                CheckedListBox list = Field<CheckedListBox>(f, "m_dataTables");
                Field<Button>(f, "m_removeDataTable").PerformClick();
                // Removing drops North, leaving South as the only item in the list.
                Assert.Equal(new object[] { "South" }, list.Items.Cast<object>());
                // Unchecking the item disables the table, and the name typed into the edit control
                // renames it; OK then keeps both changes.
                list.SetItemChecked(0, false);
                Field<TextBox>(Field<EditDataSet>(f, "m_editDataSet"), "txtName").Text = "Renamed";
                Field<Button>(f, "m_ok").PerformClick();
            });
            Assert.Null(message);
            wb.Save();
            wb.Close();

            Excel.Workbook again = Loaded.App.Workbooks.Open(path);
            try
            {
                // Single throws unless exactly one table comes back, which shows the removal was
                // stored.
                EvrovoDataTable table = new EvrovoDataTables().Single();
                Assert.Equal("Renamed", table.name);
                Assert.False(table.enabled);
                Assert.Equal("$A$4:$D$6", table.dataRange);
            }
            finally
            {
                again.Close();
            }
        }

        [Fact]
        public void Load_gpx_reads_waypoints_route_and_track_points_into_a_new_sheet()
        {
            // WriteCsv here just writes the text to a file: two waypoints and a track of three
            // points.
            string gpx = Loaded.WriteCsv("Walk.gpx", "<gpx xmlns=\"http://www.topografix.com/GPX/1/1\" version=\"1.1\">" +
                "<wpt lat=\"51.5\" lon=\"-0.12\"><name>Start</name></wpt><wpt lat=\"51.51\" lon=\"-0.1\"><name>End</name></wpt>" +
                "<trk><trkseg><trkpt lat=\"51.5\" lon=\"-0.12\"><ele>10</ele></trkpt><trkpt lat=\"51.505\" lon=\"-0.11\"/>" +
                "<trkpt lat=\"51.51\" lon=\"-0.1\"/></trkseg></trk></gpx>");
            Excel.Workbook wb = OpenPlaces("Gpx");
            try
            {
                // what the ribbon's Load GPX runs after the licence check and the file dialog
                Globals.Ribbons.EvrovoRibbon.LoadGpxFile(gpx);
                // The new sheet is named after the file without its extension.
                Excel.Worksheet sheet = wb.Worksheets["Walk"];
                // Column 2 of the heading row is empty; latitude and longitude sit in columns 3
                // and 4.
                Assert.Equal(new object[] { "Evrovo Type", null, "Latitude", "Longitude" }, Enumerable.Range(1, 4).Select(c => (object)sheet.Cells[1, c].Value));
                // Rows 2 to 6 hold the two waypoints and then the three track points, in file
                // order, with coordinates kept as text; row 7 is empty, so nothing else was added.
                Assert.Equal(new object[] { "51.5", "51.51", "51.5", "51.505", "51.51", null }, Enumerable.Range(2, 6).Select(r => (object)sheet.Cells[r, 3].Value));
                // A waypoint's name goes in column 6 of its row.
                Assert.Equal("Start", sheet.Cells[2, 6].Value);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void Reopening_a_workbook_drops_a_table_whose_sheet_is_gone()
        {
            Excel.Workbook wb = OpenPlaces("SheetGone");
            string path = wb.FullName;
            // Tables are saved without the dialog: Lost points at a sheet Gone that the workbook
            // lacks, while SheetGone is the name Excel gave the CSV's sheet.
            new EvrovoDataTable { name = "Lost", sheet = "Gone", dataRange = "$A$1:$B$2" }.Save();
            new EvrovoDataTable { name = "Kept", sheet = "SheetGone", dataRange = "$A$1:$D$6" }.Save();
            wb.Save();
            wb.Close();

            Excel.Workbook again = Loaded.App.Workbooks.Open(path);
            try
            {
                // Only the table whose sheet exists comes back after reopening.
                Assert.Equal(new[] { "Kept" }, new EvrovoDataTables().Select(t => t.name));
            }
            finally
            {
                again.Close();
            }
        }

        [Fact]
        public void Infobox_columns_come_back_in_their_own_boxes()
        {
            // Entry 0 is empty, so it can stand for no column, as in the combo boxes; the others
            // are Column1 to Column11.
            string[] columns = Enumerable.Range(0, 12).Select(i => i == 0 ? "" : "Column" + i).ToArray();
            InfoboxColumns pick = new InfoboxColumns { SelectedColumns = "" };
            pick.AvailableColumns.AddRange(columns);
            // URL column 10 with no title, no description row, an image column
            Drive(pick, f =>
            {
                Field<ComboBox>(f, "cbUrlColumn").SelectedIndex = 10;
                Field<ComboBox>(f, "cbImgColumn").SelectedIndex = 3;
                Field<Button>(f, "ok").PerformClick();
            });
            // A second dialog built from the first one's SelectedColumns string must show the same
            // choices.
            InfoboxColumns again = new InfoboxColumns { SelectedColumns = pick.SelectedColumns };
            again.AvailableColumns.AddRange(columns);
            int[] shown = null;
            Drive(again, f =>
            {
                shown = new[] { "cbUrlColumn", "cbTitleColumn", "cbDesColumn", "cbImgColumn" }.Select(n => Field<ComboBox>(f, n).SelectedIndex).ToArray();
                f.Close();
            });
            // Title and description stay at 0 while URL and image keep 10 and 3, so an unset box
            // doesn't shift the boxes after it.
            Assert.Equal(new[] { 10, 0, 0, 3 }, shown);
        }

        [Fact]
        public void Add_data_previews_the_selected_columns_and_keeps_the_last_rows_of_whole_columns()
        {
            Excel.Workbook wb = OpenPlaces("Preview");
            try
            {
                // two blank rows above a heading and 27 places
                Excel.Worksheet ws = wb.Worksheets.Add();
                ws.Name = "Long";
                ws.Cells[3, 1] = "Name"; ws.Cells[3, 2] = "Latitude"; ws.Cells[3, 3] = "Longitude"; ws.Cells[3, 4] = "Country";
                // Rows 4 to 30 give 27 places, with latitudes 40.4 to 43.0 and longitudes 0.4 to
                // 3.0.
                for (int r = 4; r <= 30; r++)
                {
                    ws.Cells[r, 1] = "Town" + r; ws.Cells[r, 2] = 40.0 + r / 10.0; ws.Cells[r, 3] = r / 10.0; ws.Cells[r, 4] = "Land";
                }
                int previewed = 0;
                string range = null;
                // The sheet is opened twice: first a two-column selection for the preview, then
                // whole columns A:D for the stored range.
                foreach (string address in new[] { "A3:B30", "A:D" })
                {
                    frmAddData form = new frmAddData { SelectedData = ws.Range[address], sheet = ws.Name, workbook = wb.Name };
                    Drive(form, f =>
                    {
                        // The preview grid's table has one column for each selected column, two
                        // for A3:B30.
                        if (address == "A3:B30") previewed = ((System.Data.DataTable)form.dataGridView1.DataSource).Columns.Count;
                        else range = Field<EditDataSet>(f, "editDataSet1").Mdt.dataRange;
                        // The dialog is closed without OK, so nothing is saved.
                        f.Close();
                    });
                }
                Assert.Equal(2, previewed);
                Assert.Equal("$A$1:$D$30", range);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void Counting_pins_in_a_polygon_finds_the_places_inside_and_copies_their_rows()
        {
            Excel.Workbook wb = OpenPlaces("PolyPins");
            Excel.Worksheet places = wb.Worksheets[1];
            try
            {
                string message;
                AddData(wb, "A1:D6", "Capitals", 2, 3, out message);
                // a second table whose rows are all hidden by a filter
                Excel.Worksheet other = wb.Worksheets.Add();
                other.Name = "Filtered";
                other.Cells[1, 1] = "Oslo"; other.Cells[1, 2] = 59.91; other.Cells[1, 3] = 10.75;
                other.Range["A1:C1"].EntireRow.Hidden = true;
                // Its only row is hidden, as a filter would hide it, and it is saved with latitude
                // in field 1 and longitude in field 2.
                new EvrovoDataTable { name = "Filtered", sheet = "Filtered", dataRange = "$A$1:$C$1", latFieldId = 1, lngFieldId = 2 }.Save();

                // Paris, Berlin and Vienna lie inside, Madrid and Rome outside
                Globals.ThisAddIn.Polygon = new System.Collections.Generic.List<global::Evrovo.LatitudeLongitude> {
                    // The four corners form a box from latitude 45 to 55 and longitude 0 to 20.
                    new global::Evrovo.LatitudeLongitude(45, 0), new global::Evrovo.LatitudeLongitude(45, 20),
                    new global::Evrovo.LatitudeLongitude(55, 20), new global::Evrovo.LatitudeLongitude(55, 0) };
                // The count of 3 is Paris, Berlin and Vienna; Madrid (40.42) and Rome (41.90) lie
                // south of 45.
                Assert.Equal(3, myData.countPinsInPoly(Globals.ThisAddIn.Polygon));
                Excel.Worksheet pins = wb.Worksheets["DFPolyPins"];
                // The rows of the pins found are copied to the DFPolyPins sheet from row 1, in the
                // same order as on their source sheet.
                Assert.Equal(new object[] { "Paris", "Berlin", "Vienna" }, Enumerable.Range(1, 3).Select(r => (object)pins.Cells[r, 1].Value));
                // B2 is Paris's latitude cell, and its font turns red on the source sheet.
                Assert.Equal(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red), (object)places.Cells[2, 2].Font.Color);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void An_item_id_names_the_sheet_and_the_latitude_and_longitude_cells_of_its_row()
        {
            // The sheet name itself contains a comma, yet the last two parts must still be read as
            // the latitude and longitude cells, with the rest as the sheet name.
            EvrovoDataItemIdentifier id = new EvrovoDataItemIdentifier("My, sheet,$B$12,$C$12");
            Assert.Equal("My, sheet", id.SheetName);
            Assert.Equal("$B$12", id.LatitudeFieldRef);
            Assert.Equal("$C$12", id.LongitudeFieldRef);
            // The row number, 12, is the row of the cell references, and ToString rebuilds the
            // same text.
            Assert.Equal(12, id.RowNumber);
            Assert.Equal("My, sheet,$B$12,$C$12", id.ToString());
        }
    }
}
