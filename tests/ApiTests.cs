/*
 * Drives the add-in's macro-facing API against a workbook of five capitals whose table starts in
 * column B. Every test goes through WithCapitals, which opens and saves the workbook, switches the
 * add-in to the Developer edition, creates and saves a data set over B1:E6, and runs the test
 * body. Afterwards it closes the workbook and restores the previous edition, even when an
 * assertion throws. Tests that change add-in state outliving the workbook, such as ribbon
 * selections, the dock position or the task pane, put it back in their own finally blocks.
 */
using System;
using System.IO;
using PeldaRix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The automation object a macro gets from Application.COMAddIns.Item("Evrovo").Object. It answers
    /// only in the Developer edition: each test sets that edition for its duration (behind the check).
    /// </summary>
    public class ApiTests
    {
        /// <summary>
        /// The object is looked up through the host's COM add-in collection on every access rather
        /// than cached, and the cast throws if it is not an API.
        /// </summary>
        private static API Api { get { return (API)Host.ExcelHost.ComAddIns["Evrovo"].Object; } }

        /// <summary>The five places in columns B to E (column A is empty), saved as a workbook.</summary>
        private static Excel.Workbook OpenPlacesFromB(string name)
        {
            // Each CSV line starts with a comma, so Excel leaves column A empty and the heading
            // and places land in B to E; the range and column indices below are therefore read
            // relative to B.
            Excel.Workbook wb = Loaded.App.Workbooks.Open(Loaded.WriteCsv(name + ".csv", ",Name,Latitude,Longitude,Country\n" +
                ",Paris,48.8566,2.3522,France\n,Berlin,52.52,13.405,Germany\n,Madrid,40.4168,-3.7038,Spain\n" +
                ",Rome,41.9028,12.4964,Italy\n,Vienna,48.2082,16.3738,Austria\n"));
            // Saving as .xlsx in the test folder turns the opened CSV into a workbook with its own
            // workbook-format path.
            wb.SaveAs(Path.Combine(Path.GetTempPath(), "evrovo-tests", name + ".xlsx"));
            return wb;
        }

        /// <summary>Runs act in the Developer edition with a saved data set "Capitals" over $B$1:$E$6 (latitude C, longitude D).</summary>
        private static void WithCapitals(string name, Action<Excel.Workbook, DataSet> act)
        {
            Excel.Workbook wb = OpenPlacesFromB(name);
            // The current edition is captured before switching, so the finally block can put back
            // whatever the add-in was running.
            ThisAddIn.EvrovoVersion edition = Globals.ThisAddIn.CurrentVersion;
            Globals.ThisAddIn.CurrentVersion = ThisAddIn.EvrovoVersion.Developer;
            try
            {
                // 4 is the pin icon, the address covers the heading plus five places, and 2 and 3
                // pick latitude column C and longitude column D counting B as 1.
                DataSet set = Api.DataSets.Create("Capitals", ((Excel.Worksheet)wb.Worksheets[1]).Name, 4, "$B$1:$E$6", 2, 3, dataType: 0);
                // Saving before act runs means Find and the stored tables already see the set.
                set.Save();
                act(wb, set);
            }
            finally
            {
                // The workbook is closed before the edition is restored, whether act succeeded or
                // threw.
                wb.Close();
                Globals.ThisAddIn.CurrentVersion = edition;
            }
        }

        [Fact]
        public void A_data_set_from_column_B_is_saved_found_disabled_enabled_and_deleted()
        {
            WithCapitals("ApiDataSet", (wb, created) =>
            {
                DataSets sets = Api.DataSets;
                DataSet found = sets.Find("Capitals");
                // Find reports the icon as the same index 4 that was given to Create.
                Assert.Equal(4, found.PinIcon);
                // the table keeps its pin as a file name, as the data-set dialog and the maps take it
                Assert.Equal("BlueRing.png", new EvrovoDataTables().Find("Capitals").PinIcon);
                sets.DisableAll();
                // Each flag is checked through a fresh Find, not on the object returned by Create.
                Assert.False(sets.Find("Capitals").Enabled);
                sets.EnableAll();
                Assert.True(sets.Find("Capitals").Enabled);
                sets.Delete("Capitals");
                // After Delete, Find returns null rather than throwing.
                Assert.Null(sets.Find("Capitals"));
            });
        }

        [Fact]
        public void The_rows_inside_a_box_are_extracted_into_a_new_sheet()
        {
            WithCapitals("ApiExtract", (wb, set) =>
            {
                // Box latitude 45 to 55, longitude 0 to 20: Paris (48.86, 2.35), Berlin (52.52,
                // 13.41) and Vienna (48.21, 16.37) fall inside, Madrid and Rome south of 45, so
                // the result is the heading plus three rows, B1:E4.
                Assert.Equal("$B$1:$E$4", set.ExtractSubset("45:55", "0:20", "Central"));
                Excel.Worksheet central = wb.Worksheets["Central"];
                // Row 5 must be empty, and the copied table still starts in column B.
                Assert.Equal(new object[] { "Name", "Paris", "Berlin", "Vienna", null },
                    new object[] { central.Cells[1, 2].Value, central.Cells[2, 2].Value, central.Cells[3, 2].Value, central.Cells[4, 2].Value, central.Cells[5, 2].Value });
            });
        }

        [Fact]
        public void Extracting_refuses_the_data_sets_own_sheet_and_clears_an_existing_one()
        {
            WithCapitals("ApiExtractOver", (wb, set) =>
            {
                // The data set's own sheet as target gives null, and Madrid still being in row 4
                // shows the source rows were not touched.
                Assert.Null(set.ExtractSubset("45:55", "0:20", set.Worksheet));
                Assert.Equal("Madrid", ((Excel.Worksheet)wb.Worksheets[set.Worksheet]).Cells[4, 2].Value);
                set.ExtractSubset("45:55", "0:20", "Central");
                // The narrower box keeps only Berlin, so row 3, which held Berlin after the first
                // extract, must now be empty: the old contents are cleared, not overwritten in
                // place.
                set.ExtractSubset("50:55", "0:20", "Central");
                Assert.Null(((Excel.Worksheet)wb.Worksheets["Central"]).Cells[3, 2].Value);
            });
        }

        [Fact]
        public void The_map_takes_heatmap_size_dock_position_and_map_position()
        {
            WithCapitals("ApiMap", (wb, set) =>
            {
                Map map = Api.Map;
                // Heatmap size and dock position belong to the ribbon and the task pane, so both
                // are recorded here and restored in finally.
                int size = Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex;
                int dock = map.DockPosition;
                try
                {
                    map.HeatmapSize = 5;
                    Assert.Equal(5, map.HeatmapSize);
                    map.DockPosition = (int)Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft;
                    // The dock position set through the API is read back from the task pane
                    // itself.
                    Assert.Equal(Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft, Globals.ThisAddIn.TaskPaneValue.DockPosition);
                    map.SetMapPosition("48.5", "2.25");
                    map.ZoomLevel = 9;
                    Assert.Equal(9, map.ZoomLevel);
                    // CurLatLng holds the view as latitude|longitude|zoom; the position strings
                    // appear as given, and the later zoom changes only the third part.
                    Assert.Equal("48.5|2.25|9", Globals.ThisAddIn.CurLatLng);
                }
                finally
                {
                    Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex = size;
                    map.DockPosition = dock;
                }
            });
        }

        [Fact]
        public void Saving_the_map_image_where_it_cannot_be_written_fails_to_the_macro()
        {
            WithCapitals("ApiImage", (wb, set) =>
            {
                EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
                // Both the ribbon toggle and the pane visibility are recorded, so the map can be
                // forced into view for the save and then returned to how it was.
                bool shown = ribbon.cmdToggleMap.Checked, visible = Globals.ThisAddIn.TaskPane.Visible;
                // The folder named here does not exist, so the image cannot be written.
                string file = Path.Combine(Path.GetTempPath(), "evrovo-tests", "no such folder", "map.jpg");
                try
                {
                    ribbon.cmdToggleMap.Checked = Globals.ThisAddIn.TaskPane.Visible = true;
                    // The failure has to reach the caller as an exception, and no file may be left
                    // behind.
                    Assert.ThrowsAny<Exception>(() => Api.Map.SaveImage(file, delay: 0));
                    Assert.False(File.Exists(file));
                }
                finally
                {
                    ribbon.cmdToggleMap.Checked = shown;
                    Globals.ThisAddIn.TaskPane.Visible = visible;
                }
            });
        }

        [Fact]
        public void The_zoom_level_is_1_until_one_is_set_and_stays_within_1_to_20()
        {
            WithCapitals("ApiZoom", (wb, set) =>
            {
                Map map = Api.Map;
                // On a fresh workbook no zoom has been set and the getter reports 1, and it does
                // the same when CurLatLng holds All instead of three parts.
                Assert.Equal(1, map.ZoomLevel);
                Globals.ThisAddIn.CurLatLng = "All";
                Assert.Equal(1, map.ZoomLevel);
                Globals.ThisAddIn.CurLatLng = "48.5|2.25|9";
                // 25 is above the maximum, so the stored zoom becomes 20 while latitude and
                // longitude stay as they were.
                map.ZoomLevel = 25;
                Assert.Equal("48.5|2.25|20", Globals.ThisAddIn.CurLatLng);
            });
        }

        [Fact]
        public void Centring_the_map_reads_the_places_from_the_data_sets_columns()
        {
            WithCapitals("ApiCentre", (wb, set) =>
            {
                // A known centre and zoom are set first, so any change to CurLatLng can only come
                // from CentreMap.
                Globals.ThisAddIn.CurLatLng = "0|0|17";
                Api.Map.CentreMap();
                string[] centre = Globals.ThisAddIn.CurLatLng.Split('|');
                Assert.Equal(46.4686, double.Parse(centre[0]), 3);
                // 6.335 is the midpoint of Madrid's -3.7038 and Vienna's 16.3738, so the
                // coordinates come from columns C and D; both values are compared to three
                // decimals.
                Assert.Equal(6.335, double.Parse(centre[1]), 3);
            });
        }
    }
}
