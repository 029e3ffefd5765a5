/*
 * Checks the HTML map page that each map provider builds from the workbook's data tables, as seen
 * through the loaded add-in. Most tests call TwoTables to open a workbook with a North and a South
 * data table. They then change ribbon, pane or table settings and call LoadPage, which installs a
 * provider, captures the page that LoadMap produces and searches it for coordinates, labels and
 * script fragments. The add-in, the ribbon and the current provider are global state shared by all
 * tests, so each test restores what it changed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrovo;
using PeldaRix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class MapTests
    {
        /// <summary>What loadmap runs after its licence and edition checks: the map loaded into the pane by the given provider.</summary>
        private static string LoadPage(IEvrovoMap provider)
        {
            // The provider is swapped in only for this one load. The previous provider is put back
            // even if LoadMap throws, so a test that needs its own provider afterwards must set it
            // again.
            IEvrovoMap before = Globals.ThisAddIn.evrovoMap;
            Globals.ThisAddIn.evrovoMap = provider;
            string page = null;
            try
            {
                // LoadMap hands the finished HTML to ReturnResultDelegate instead of returning it.
                // If the callback never runs, page stays null and the comparison below fails.
                Globals.ThisAddIn.map.ReturnResultDelegate = html => page = html;
                Globals.ThisAddIn.map.LoadMap(new EvrovoDataTables().TotalMapItemCount);
            }
            finally
            {
                Globals.ThisAddIn.evrovoMap = before;
            }
            // The delivered page must equal the EvrovoMap.html in the downloaded map folder, so
            // one assertion checks both the callback and the written file.
            Assert.Equal(page, File.ReadAllText(Path.Combine(global::Evrovo.Folders.Utility.GetDownloadedMapFolder(), "EvrovoMap.html")));
            return page;
        }

        /// <summary>
        /// North covers A1:D3 and South covers A4:D6. Only North gets label field 0, and it is
        /// saved so that a later EvrovoDataTables sees it. The message returned by AddData is not
        /// checked.
        /// </summary>
        private static Excel.Workbook TwoTables(string name)
        {
            Excel.Workbook wb = DataTablesTests.OpenPlaces(name);
            string message;
            EvrovoDataTable north = DataTablesTests.AddData(wb, "A1:D3", "North", 2, 3, out message);
            north.LabelFieldId = 0;
            north.Save();
            DataTablesTests.AddData(wb, "A4:D6", "South", 2, 3, out message);
            return wb;
        }

        [Fact]
        public void Loading_the_map_writes_a_page_of_the_places_for_each_provider()
        {
            Excel.Workbook wb = TwoTables("MapPage");
            // The pin-label toggle is global ribbon state, so its current value is kept here and
            // restored in finally.
            bool labels = Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked;
            try
            {
                Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked = true;
                // Both providers must write both tables. 48.8566 falls inside North's range, while
                // 16.3738 lies beyond North's largest longitude of 13.405 (see the bounds test),
                // so it has to come from South.
                foreach (IEvrovoMap provider in new IEvrovoMap[] { new OpenLayers(), new BingMapBuilder() })
                {
                    string page = LoadPage(provider);
                    Assert.Contains("48.8566", page);
                    Assert.Contains("16.3738", page);
                }
                // The label text appears only while the pin-label toggle is checked. After
                // unchecking it, the same provider's page must no longer contain it.
                Assert.Contains("Berlin", LoadPage(new OpenLayers()));
                Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked = false;
                Assert.DoesNotContain("Berlin", LoadPage(new OpenLayers()));
            }
            finally
            {
                Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked = labels;
                wb.Close();
            }
        }

        [Fact]
        public void Heatmap_its_size_and_clustering_change_what_the_map_gets()
        {
            Excel.Workbook wb = TwoTables("Heatmap");
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            try
            {
                // ShowPins(false) switches the ribbon to heatmap mode, which is what puts a radius
                // into the page.
                ribbon.ShowPins(false);
                // Size index 4 must give radius 50, both in the Bing script and in the options
                // returned by MyMap.GetOptions.
                ribbon.Heatmapsize.SelectedItemIndex = 4;
                Assert.Contains("radius: 50", LoadPage(new BingMapBuilder()));
                Assert.Equal(50, MyMap.GetOptions().HeatmapRadius);
                Assert.False(MyMap.GetOptions().ShowPins);
                // The click runs inside Opened so that any window it opens, such as the licence
                // check of a map reload, is closed automatically.
                WorkbookStateTests.Opened(() => ribbon.cmdToggleCluster.PerformClick());
                Assert.False(MyMap.GetOptions().PinClusters);
            }
            finally
            {
                // The values restored here (clustering on, pins shown, size index 2) are the
                // defaults that WorkbookStateTests.Reset also sets.
                ribbon.cmdToggleCluster.Checked = Globals.ThisAddIn.Clustering = true;
                ribbon.ShowPins(true);
                ribbon.Heatmapsize.SelectedItemIndex = 2;
                wb.Close();
            }
        }

        [Fact]
        public void The_map_centre_is_kept_as_lat_lng_zoom_or_All_to_fit()
        {
            Excel.Workbook wb = DataTablesTests.OpenPlaces("Centre");
            try
            {
                // CurLatLng holds latitude, longitude and zoom separated by pipes. So
                // "48.5|2.25|9" gives latitude 48.5, longitude 2.25 and zoom 9, and a new Map
                // reads the same zoom.
                Globals.ThisAddIn.CurLatLng = "48.5|2.25|9";
                EvrovoMapOptions options = MyMap.GetOptions();
                Assert.Equal(48.5, options.MapPosition.Latitude);
                Assert.Equal(2.25, options.MapPosition.Longitude);
                Assert.Equal(9, options.MapZoom);
                Assert.Equal(9, new Map().ZoomLevel);
                // All stands for no fixed centre: MapPosition comes back empty instead of holding
                // a point.
                Globals.ThisAddIn.CurLatLng = "All";
                Assert.True(MyMap.GetOptions().MapPosition.IsEmpty);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void The_bounds_of_the_map_span_only_the_enabled_places()
        {
            Excel.Workbook wb = TwoTables("Bounds");
            try
            {
                EvrovoDataTables tables = new EvrovoDataTables();
                // With South disabled, the bounds are North's extremes alone. Latitudes run from
                // 48.8566 to 52.52 and longitudes from 2.3522 to 13.405, returned in the order
                // minLat, maxLat, minLng, maxLng.
                tables.Find("South").enabled = false;
                double minLat, maxLat, minLng, maxLng;
                global::Evrovo.Utility.Utility.GetMinMaxLatLngs(tables, out minLat, out maxLat, out minLng, out maxLng);
                Assert.Equal(new[] { 48.8566, 52.52, 2.3522, 13.405 }, new[] { minLat, maxLat, minLng, maxLng });
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void The_pane_menu_layer_and_map_type_items_change_the_next_page()
        {
            Excel.Workbook wb = TwoTables("Layers");
            IEvrovoMap before = Globals.ThisAddIn.evrovoMap;
            BingMapBuilder bing = new BingMapBuilder();
            // The Bing builder is installed before the menu is used, so the layer and map-type
            // clicks change this same instance, which LoadPage then renders.
            Globals.ThisAddIn.evrovoMap = bing;
            try
            {
                // The pane keeps its context menu in a private field, which is read through
                // DataTablesTests.Field.
                ContextMenuStrip menu = DataTablesTests.Field<ContextMenuStrip>(Globals.ThisAddIn.TaskPaneControl1, "mapContextMenu");
                // under Mono the calls into the page throw after each item has done its part; the host logs them
                WorkbookStateTests.Opened(() =>
                {
                    Host.ExcelHost.Guard("opening the menu", () => menu.Show(0, 0));
                    // The South item is a top-level layer entry. Aerial sits in a submenu, so the
                    // search goes through every top-level item's drop-down items.
                    Host.ExcelHost.Guard("a layer item", () => menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "South").PerformClick());
                    Host.ExcelHost.Guard("a map type item", () => menu.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == "Aerial").PerformClick());
                    menu.Close();
                });
                // The page must show the Aerial map type and still include North's 52.52, but
                // South's 16.3738 must be gone now that its layer is off.
                string page = LoadPage(bing);
                Assert.Contains("mapTypeId: Microsoft.Maps.MapTypeId.a ", page);
                Assert.Contains("52.52", page);
                Assert.DoesNotContain("16.3738", page);
            }
            finally
            {
                Globals.ThisAddIn.evrovoMap = before;
                wb.Close();
            }
        }

        [Fact]
        public void Dropping_a_pin_where_the_map_was_right_clicked_adds_a_row_to_the_pin_sheet()
        {
            Excel.Workbook wb = TwoTables("DropPin");
            OpenLayers provider = new OpenLayers();
            try
            {
                // LoadPage puts the previous provider back, so this provider is installed again
                // for the right click and the menu to act on.
                LoadPage(provider);
                Globals.ThisAddIn.evrovoMap = provider;
                ToolStripMenuItem drop = DataTablesTests.Field<ToolStripMenuItem>(Globals.ThisAddIn.TaskPaneControl1, "dropPinMenuItem");
                // the page calls MapRightClick on a right click; the pane's menu opens there
                Host.ExcelHost.Guard("a right click", () => provider.MapRightClick(10, 10, 47.5, 19.04));
                Host.ExcelHost.Guard("dropping a pin", () => drop.PerformClick());
                // The pin sheet's name comes from WorksheetRangeUtility.GetString(152), the same
                // source the add-in is expected to use.
                Excel.Worksheet pins = wb.Worksheets[WorksheetRangeUtility.GetString(152)];
                Assert.Equal(47.5, pins.Cells[2, 2].Value);
                Assert.Equal(19.04, pins.Cells[2, 3].Value);
                // the new sheet's first column gets its width, not a value in every cell
                Assert.Null(pins.Cells[3, 1].Value);
                Assert.Equal(14.0, pins.Columns[1].ColumnWidth);
            }
            finally
            {
                // The menu opened by the right click is closed, and the host's configured provider
                // is reinstated so later tests do not see this OpenLayers instance.
                DataTablesTests.Field<ContextMenuStrip>(Globals.ThisAddIn.TaskPaneControl1, "mapContextMenu").Close();
                Globals.ThisAddIn.evrovoMap = Host.ExcelHost.AddIn.mapProvider.GetProvider();
                wb.Close();
            }
        }

        [Fact]
        public void The_bing_page_escapes_labels_numbers_its_blocks_reads_fill_alpha_first_skips_a_hidden_polygon_and_shows_labels_of_a_labelled_type()
        {
            Excel.Workbook wb = TwoTables("BingScript");
            try
            {
                Excel.Worksheet sheet = wb.Worksheets[1];
                sheet.Cells[2, 1].Value = "Paris \"l'été\"";
                sheet.Cells[5, 1].Value = "Rome \"Roma\"";
                EvrovoDataTables tables = new EvrovoDataTables();
                EvrovoDataTable north = tables.Find("North");
                // Datatype 2 draws North as a polygon. FillColor is read alpha first: FF336699
                // gives alpha FF (1) and RGB 33, 66, 99 (51, 102, 153), which is expected as
                // rgba(51,102,153,1).
                north.datatype = 2;
                north.FillColor = "FF336699";
                north.Save();
                EvrovoDataTable south = tables.Find("South");
                // South gets a label field here, so its labels appear even though its type differs
                // from North's.
                south.LabelFieldId = 0;
                south.Save();
                // AerialWithLabels must not hide the label overlay, while the plain Aerial load
                // below must hide it.
                string page = LoadPage(new BingMapBuilder { CurrentMapType = "AerialWithLabels" });
                Assert.DoesNotContain("LabelOverlay.hidden", page);
                Assert.Contains("Paris \\u0022l\\u0027été\\u0022", page);
                Assert.Contains("Rome \\u0022Roma\\u0022", page);
                Assert.DoesNotContain("\"Roma\"", page);
                Assert.Contains("dataArrayHeader[b1] = North;", page);
                Assert.Contains("fillColorArray.push('rgba(51,102,153,1)')", page);

                // with every row of the polygon hidden by a filter, the other table is still drawn
                sheet.Rows[2].Hidden = true;
                sheet.Rows[3].Hidden = true;
                // Rows 2 and 3 are North's data rows, so North disappears entirely while South's
                // 16.3738 is still drawn and the page is still complete through its closing html
                // tag.
                page = LoadPage(new BingMapBuilder { CurrentMapType = "Aerial" });
                Assert.Contains("LabelOverlay.hidden", page);
                Assert.DoesNotContain("North", page);
                Assert.Contains("16.3738", page);
                Assert.EndsWith("</html>" + Environment.NewLine, page);
            }
            finally
            {
                wb.Close();
            }
        }

        [Fact]
        public void Under_a_comma_decimal_culture_the_pages_and_a_selection_from_the_page_keep_dot_decimals()
        {
            Excel.Workbook wb = TwoTables("CommaCulture");
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                EvrovoDataTables tables = new EvrovoDataTables();
                EvrovoDataTable north = tables.Find("North");
                // Numeric field 1 gives North a value for the heatmap. With pins hidden, the
                // OpenLayers page carries 48.8566 / 52.52 and the Bing page carries the raw
                // 48.8566, both with dot decimals.
                north.NumericFieldId = 1;
                north.Save();
                EvrovoDataTable south = tables.Find("South");
                south.datatype = 2;
                // 80FF0000 starts with alpha 0x80 (128), so the OpenLayers page must contain the
                // opacity 128/255 in invariant form.
                south.FillColor = "80FF0000";
                south.Save();
                // de-DE writes decimals with a comma, so any number formatted with the current
                // culture would break the invariant-culture strings searched for below.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Contains((128 / 255d).ToString(CultureInfo.InvariantCulture), LoadPage(new OpenLayers()));
                ribbon.ShowPins(false);
                Assert.Contains((48.8566 / 52.52).ToString(CultureInfo.InvariantCulture), LoadPage(new OpenLayers()));
                Assert.Contains("\"Intensity\":48.8566}", LoadPage(new BingMapBuilder()));

                // the page reports a selection as longitude, latitude pairs with dot decimals
                OpenLayers provider = new OpenLayers();
                List<LatitudeLongitude> points = null;
                provider.MapSelectionChanged += (s, e) => points = e.Coordinates;
                // The string holds longitude,latitude pairs and ends with a comma. The points come
                // back latitude first, so "2.35,48.85" becomes (48.85, 2.35). The second argument
                // is the radius.
                provider.MapSelectionChange("2.35,48.85,13.4,52.52,", 500);
                Assert.Equal(new[] { 48.85, 2.35, 52.52, 13.4 }, points.SelectMany(p => new[] { p.Latitude, p.Longitude }));
                // An empty selection raises the event with an empty list, not null.
                provider.MapSelectionChange("", 500);
                Assert.Empty(points);

                // with nothing to show, the Ordnance Survey map opens at its own fractional place
                Excel.Workbook empty = DataTablesTests.OpenPlaces("CommaEmpty");
                try
                {
                    Assert.Contains("-1.470625", LoadPage(new OS.OrdnanceSurvey()));
                }
                finally
                {
                    empty.Close();
                }
            }
            finally
            {
                // The thread culture is restored in finally because it would otherwise change
                // number formatting for every later test on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                ribbon.ShowPins(true);
                wb.Close();
            }
        }

        [Fact]
        public void Each_provider_settings_dialog_saves_what_it_shows()
        {
            // Drive shows each settings form and runs the callback on it. Pressing OK must persist
            // the entered values, which is checked by loading the settings again.
            DataTablesTests.Drive(new OpenLayersConfiguration(), f =>
            {
                DataTablesTests.Field<ComboBox>(f, "cbMapType").SelectedItem = "Aerial";
                DataTablesTests.Field<TextBox>(f, "tbKey").Text = "ol-key";
                DataTablesTests.Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal("Aerial", OLSettings.Load().DefaultMapType);
            Assert.Equal("ol-key", OLSettings.Load().BingMapsKey);
            // Saving a new settings object writes defaults back, so the test keys do not remain
            // for later tests.
            new OLSettings().Save();

            DataTablesTests.Drive(new BingMaps.BingMapsConfiguration(), f =>
            {
                DataTablesTests.Field<TextBox>(f, "tbKey").Text = "bing-key";
                DataTablesTests.Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal("bing-key", BingMaps.BMSettings.Load().MapKey);
            new BingMaps.BMSettings().Save();
        }
    }
}
