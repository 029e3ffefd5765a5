/*
 * Drives the add-in's geocoding inside one loaded Excel host: looking up an address from the
 * ribbon, geocoding a selected range into sheet cells, the edition row limit, each listed geocoder
 * provider, culture-independent number parsing, the key settings dialogs, the locator parsers and
 * the column listing of the geocode form. Modal dialogs block the calling code, so Dialogs answers
 * them from a timer that polls the open forms, and each test passes an answer function that
 * decides per form. KeepingSettings wraps tests that write provider settings files so those files
 * are put back afterwards. All tests share the add-in's static Globals, so each one saves the map,
 * geocoder, provider, ribbon and welcome-window state it changes and restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Evrovo;
using PeldaRix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class GeocodingTests
    {
        [Fact]
        public void Find_zooms_the_map_to_a_gazetteer_place_and_says_when_a_place_is_unknown()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            IEvrovoMap map = Globals.ThisAddIn.evrovoMap;
            IEvrovoGeocoder geocoder = Globals.ThisAddIn.evrovoGeocoder;
            // These ribbon values and the setting are written back in the outer finally. The pane
            // is put back after the hidden-map step, since the watchdog may clear it.
            bool shown = ribbon.cmdToggleMap.Checked;
            string text = ribbon.myAddress.Text;
            bool suppress = EvrovoSettings.Default.SuppressWelcomeWindow;
            PeldaRix.Evrovo pane = Globals.ThisAddIn.TaskPaneControl1;
            // Each entry is the argument array of one recorded Zoom call. So zooms.Count counts
            // zooms, and zooms[i][0] is that call's first argument.
            var zooms = new List<object[]>();
            KeepingSettings(() =>
            {
                try
                {
                    // The default geocoder gets a key through its own dialog before any lookup is
                    // made.
                    TypeBingKey();
                    // The map is replaced by a recording proxy, so Zoom calls are captured instead
                    // of acting on a page.
                    Globals.ThisAddIn.evrovoMap = Recorder.Of(zooms);
                    // With the map already shown, the lookup can zoom straight away instead of
                    // first showing the map.
                    ribbon.cmdToggleMap.Checked = true;

                    // A known place typed into the address box must raise no dialog at all. Close
                    // dismisses any that do appear, so the test cannot block.
                    Assert.Empty(Dialogs(() => ribbon.myAddress.PerformTextChange("Eiffel Tower"), Close));
                    // The single Zoom call's first argument is a list of two corners. The midpoint
                    // of their latitudes and of their longitudes must match the gazetteer point to
                    // four decimal places.
                    List<LatitudeLongitude> box = (List<LatitudeLongitude>)zooms.Single()[0];
                    Assert.Equal(48.85837, (box[0].Latitude + box[1].Latitude) / 2, 4);
                    Assert.Equal(2.29448, (box[0].Longitude + box[1].Longitude) / 2, 4);

                    ribbon.myAddress.Text = "Atlantis Avenue";
                    // An unknown address sent through the Map button must show exactly the
                    // not-found message. It must add no zoom, so the count stays at one.
                    Assert.Equal(new[] { PeldaRix.Properties.Resources.MessageBoxAddressNotFound }, Dialogs(() => ribbon.cmdMapAddress.PerformClick(), Close));
                    Assert.Single(zooms);

                    // With the map hidden, Map shows it and waits for its page, which never completes
                    // under Mono, then zooms all the same. A wait that never ends is broken off after
                    // half a minute (the pane is taken away), so it fails here instead of hanging.
                    ribbon.cmdToggleMap.Checked = false;
                    ribbon.myAddress.Text = "Eiffel Tower";
                    // This is the Windows Forms timer, so it ticks on the UI thread while the
                    // modal loop behind the click pumps messages.
                    var watchdog = new Timer { Interval = 30000 };
                    watchdog.Tick += (s, e) => { watchdog.Stop(); Globals.ThisAddIn.TaskPaneControl1 = null; };
                    watchdog.Start();
                    // The finally disposes the watchdog on every path and puts back the pane that
                    // a tick may have set to null.
                    try { Dialogs(() => ribbon.cmdMapAddress.PerformClick(), Close); }
                    finally { watchdog.Dispose(); Globals.ThisAddIn.TaskPaneControl1 = pane; }
                    // The second zoom comes from the path that first shows the hidden map.
                    Assert.Equal(2, zooms.Count);
                }
                finally
                {
                    // Closing the welcome window, which the licence check in loadmap shows, suppresses it.
                    if (EvrovoSettings.Default.SuppressWelcomeWindow != suppress) { EvrovoSettings.Default.SuppressWelcomeWindow = suppress; EvrovoSettings.Save(); }
                    // The geocoder is restored too, because TypeBingKey replaced it with a freshly
                    // built one.
                    Globals.ThisAddIn.evrovoMap = map;
                    Globals.ThisAddIn.evrovoGeocoder = geocoder;
                    ribbon.cmdToggleMap.Checked = shown;
                    ribbon.myAddress.Text = text;
                }
            });
        }

        [Fact]
        public void Geocode_data_writes_the_coordinates_of_the_known_rows_of_the_selection()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            var provider = Globals.ThisAddIn.mapProvider;
            IEvrovoMap map = Globals.ThisAddIn.evrovoMap;
            MyMap myMap = Globals.ThisAddIn.map;
            IEvrovoGeocoder geocoder = Globals.ThisAddIn.evrovoGeocoder;
            bool suppress = EvrovoSettings.Default.SuppressWelcomeWindow;
            // A header and three rows, the middle row being an address the gazetteer does not
            // know. Only rows 2 and 4 should get coordinates.
            Excel.Workbook book = app.Workbooks.Open(Loaded.WriteCsv("Addresses.csv",
                "Place,City,Country\n10 Downing Street,London,United Kingdom\n1 Nowhere Lane,Atlantis,Nowhere\nEmpire State Building,New York,United States\n"));
            Excel.Worksheet sheet = book.ActiveSheet;
            KeepingSettings(() =>
            {
                try
                {
                    TypeBingKey();
                    // A1:C4 covers the header and all three data rows.
                    sheet.Range["A1:C4"].Select();
                    // Forms other than frmGeo are handled here: the Bing key-needed message is
                    // answered Yes and anything else is closed. frmGeo is answered only once its
                    // street combo is filled; returning false lets the next tick try again.
                    var seen = Dialogs(() => ribbon.GeocodeSelection(), f =>
                    {
                        frmGeo geo = f as frmGeo;
                        if (geo == null) { if (Message(f) == PeldaRix.Properties.Resources.BingMapNeedsKey) f.DialogResult = DialogResult.Yes; else f.Close(); return true; }
                        if (geo.cmbStreetAdd1.Items.Count == 0) return false;
                        // The indexes pick the columns in CSV order: Place as street, City as
                        // locality, Country as country.
                        geo.cmbStreetAdd1.SelectedIndex = 0;
                        geo.cmbLocality.SelectedIndex = 1;
                        geo.cmbCountry.SelectedIndex = 2;
                        ((Button)geo.Controls.Find("btnOk", true).Single()).PerformClick();
                        return true;
                    });
                    Assert.Contains("Completed GeoCoding process! Kindly check results in excel file.", seen);
                    // The results go into the first columns after the data: latitude in D and
                    // longitude in E, with a header in row 1. The unknown row 3 stays empty.
                    Assert.Equal("Latitude", sheet.Cells[1, 4].Value2);
                    Assert.Equal("51.5034", sheet.Cells[2, 4].Value2);
                    Assert.Equal("-0.12763", sheet.Cells[2, 5].Value2);
                    Assert.Null(sheet.Cells[3, 4].Value2);
                    Assert.Null(sheet.Cells[3, 5].Value2);
                    Assert.Equal("40.74844", sheet.Cells[4, 4].Value2);
                }
                finally
                {
                    // Every add-in field saved above is put back, whatever the geocoding path
                    // replaced.
                    Globals.ThisAddIn.mapProvider = provider;
                    Globals.ThisAddIn.evrovoMap = map;
                    Globals.ThisAddIn.map = myMap;
                    Globals.ThisAddIn.evrovoGeocoder = geocoder;
                    // Closing the welcome window, which the licence check in loadmap shows, suppresses it.
                    if (EvrovoSettings.Default.SuppressWelcomeWindow != suppress) { EvrovoSettings.Default.SuppressWelcomeWindow = suppress; EvrovoSettings.Save(); }
                    // Close(false) discards changes, so the sheet with its results is not saved.
                    book.Close(false);
                }
            });
        }

        [Fact]
        public void Geocode_data_refuses_a_selection_over_the_edition_row_limit()
        {
            var app = Loaded.App;
            // The test expects the Viewer edition, whose limit of 100 rows the message must name.
            Assert.Equal(ThisAddIn.EvrovoVersion.Viewer, Globals.ThisAddIn.CurrentVersion);
            // 101 lines of one city make the selection exceed the limit by exactly one row.
            Excel.Workbook book = app.Workbooks.Open(Loaded.WriteCsv("ManyRows.csv", string.Concat(Enumerable.Repeat("Paris\n", 101))));
            try
            {
                ((Excel.Worksheet)book.ActiveSheet).Range["A1:A101"].Select();
                // Exactly one dialog must appear, and it is closed. Its text must name both the
                // selected count and the limit.
                string said = Dialogs(() => Globals.Ribbons.EvrovoRibbon.GeocodeSelection(), Close).Single();
                Assert.Contains("101", said);
                Assert.Contains("100", said);
            }
            finally
            {
                book.Close(false);
            }
        }

        /// <summary>
        /// Each row gives the provider name, the expected concrete type, a gazetteer address and
        /// its coordinates.
        /// </summary>
        [Theory]
        [InlineData("Nominatim", "Nominatim.Geocoder", "Eiffel Tower", 48.85837, 2.29448)]
        [InlineData("MapQuest", "MapQuest.Geocoder", "Reichstag Building", 52.51862, 13.37618)]
        [InlineData("OS", "OS.OSGeocoder", "Empire State Building", 40.74844, -73.98566)]
        public void Each_listed_geocoder_finds_the_gazetteer_coordinates_and_nothing_for_an_unknown_address(string name, string className, string address, double lat, double lng)
        {
            var app = Loaded.App;
            KeepingSettings(() =>
            {
                // Both keys are saved so that the MapQuest and OS providers can be built.
                // KeepingSettings restores the files afterwards.
                new MapQuest.Settings { APIKey = "mapquest-key" }.Save();
                new OS.OSSettings { PlacesAPIKey = "places-key" }.Save();
                // The provider is found by name in the loaded provider list and built, and its
                // type must match the row.
                IEvrovoGeocoder geocoder = EvrovoGeocodeProviders.Load().Find(name).GetProvider();
                Assert.Equal(className, geocoder.GetType().FullName);

                Dictionary<string, string> found, none;
                // Geocode returns a positive count on a match and fills found. Every key it writes
                // must be one of the labels the geocoder advertises.
                Assert.True(geocoder.Geocode(address, out found) > 0);
                Assert.Subset(new HashSet<string>(geocoder.GeocodeResultFieldLabels), new HashSet<string>(found.Keys));
                Assert.Equal(lat, Number(found, "Latitude"), 5);
                Assert.Equal(lng, Number(found, "Longitude"), 5);
                // An unknown address must return zero or less and must yield no latitude key, in
                // any letter case.
                Assert.True(geocoder.Geocode("Atlantis Avenue", out none) <= 0);
                Assert.DoesNotContain(none.Keys, k => k.ToLower() == "latitude");

                LatitudeLongitude point;
                List<LatitudeLongitude> box;
                int zoom;
                // Find also returns a box and a zoom, but only the point is compared here.
                Assert.True(geocoder.Find(address, out point, out box, out zoom) > 0);
                Assert.Equal(lat, point.Latitude, 5);
                Assert.Equal(lng, point.Longitude, 5);
            });
        }

        [Fact]
        public void Find_reads_the_same_coordinates_under_a_comma_decimal_culture()
        {
            var app = Loaded.App;
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            KeepingSettings(() =>
            {
                new MapQuest.Settings { APIKey = "mapquest-key" }.Save();
                new OS.OSSettings { PlacesAPIKey = "places-key" }.Save();
                try
                {
                    // de-DE uses a comma as its decimal separator and a dot for grouping. Under
                    // it, double.Parse("40.74844") without a culture reads 4074844, so this
                    // catches providers that parse with the current culture.
                    System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    foreach (string name in new[] { "MapQuest", "OS" })
                    {
                        LatitudeLongitude point;
                        List<LatitudeLongitude> box;
                        int zoom;
                        Assert.True(EvrovoGeocodeProviders.Load().Find(name).GetProvider().Find("Empire State Building", out point, out box, out zoom) > 0);
                        Assert.Equal(40.74844, point.Latitude, 5);
                        Assert.Equal(-73.98566, point.Longitude, 5);
                    }
                }
                finally
                {
                    // The culture is restored even on failure, because later tests run on the same
                    // thread.
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            });
        }

        /// <summary>
        /// Each row gives the dialog's type name, a function that opens it modally and returns its
        /// result, the key box, the OK button, and a function that reads the saved key back.
        /// </summary>
        public static IEnumerable<object[]> SettingsDialogs()
        {
            yield return new object[] { "BingGeocodeConfiguration", (Func<DialogResult>)(() => new Geocoding().ShowConfigurationUI()), "tbKey", "btnOK", (Func<string>)(() => BingMaps.BMSettings.Load().GeocodeKey) };
            yield return new object[] { "MapQuestGeocodeConfiguration", (Func<DialogResult>)(() => new MapQuest.Geocoder().ShowConfigurationUI()), "textBoxAPIKey", "saveAndCloseButton", (Func<string>)(() => MapQuest.Settings.Load().APIKey) };
            yield return new object[] { "OSGeocodeConfiguration", (Func<DialogResult>)(() => new OS.OSGeocoder().ShowConfigurationUI()), "textBoxKey", "buttonOK", (Func<string>)(() => OS.OSSettings.Load().PlacesAPIKey) };
            yield return new object[] { "OSMapConfiguration", (Func<DialogResult>)(() => new OS.OrdnanceSurvey().ShowConfigurationUI()), "textBoxMapKey", "buttonUpdate", (Func<string>)(() => OS.OSSettings.Load().MapKey) };
            // a stored map type that is not among the dialog's types
            yield return new object[] { "BingMapsConfiguration", (Func<DialogResult>)(() => { new BingMaps.BMSettings { DefaultMapType = "Road" }.Save(); return new BingMapBuilder().ShowConfigurationUI(); }), "tbKey", "btnOK", (Func<string>)(() => BingMaps.BMSettings.Load().MapKey) };
        }

        [Theory]
        [MemberData(nameof(SettingsDialogs))]
        public void Each_settings_dialog_keeps_the_key_typed_into_it(string name, Func<DialogResult> open, string box, string ok, Func<string> stored)
        {
            var app = Loaded.App;
            KeepingSettings(() =>
            {
                DialogResult result = DialogResult.None;
                // Only the named dialog may appear; any other form is closed but still recorded,
                // which fails the comparison. Type fills the box and clicks OK.
                Assert.Equal(new[] { name }, Dialogs(() => result = open(), f => f.GetType().Name == name ? Type(f, box, "typed-key", ok) : Close(f)));
                Assert.Equal(DialogResult.OK, result);
                // The key must be read back from the stored settings, not just from the dialog's
                // box.
                Assert.Equal("typed-key", stored());
            });
        }

        [Fact]
        public void The_locator_parsers_write_the_row_send_the_address_encoded_with_its_country_code_and_take_a_better_later_match()
        {
            var app = Loaded.App;
            // The workbook holds only a header. Row lays each address's result cells along rows 2
            // to 4.
            Excel.Workbook book = app.Workbooks.Open(Loaded.WriteCsv("Locator.csv", "Street,City\n"));
            frmGeo geo = new frmGeo();
            try
            {
                // The leading # must reach the request URL-encoded, and the country must travel as
                // its code. CalculationMethodCell holds the request text the method built.
                addressData gws = Row(book.ActiveSheet, 2, "#10 Downing Street", "London", "SW1A 2AA", "United Kingdom");
                geo.geocodeMethod2(gws, "gws-key");
                Assert.Equal("51.5034", gws.latcell.Value2);
                Assert.Equal("-0.12763", gws.lngcell.Value2);
                Assert.Contains("%2CGB&culture=", (string)gws.CalculationMethodCell.Value2);

                addressData hk = Row(book.ActiveSheet, 3, "#1 Expo Drive", "Hong Kong", "", "Hong Kong");
                // geocodeMethod1 sends the country as a separate country parameter instead of
                // inside the address.
                geo.geocodeMethod1(hk, "locator-key");
                Assert.Equal("22.283", hk.latcell.Value2);
                Assert.Equal("114.1733", hk.lngcell.Value2);
                Assert.Contains("&country=HK", (string)hk.CalculationMethodCell.Value2);

                // The city alone gives a Medium match; the whole address then gives a High one.
                addressData later = Row(book.ActiveSheet, 4, "10 Downing Street", "London", "", "United Kingdom");
                geo.geocodeMethod5(later, "gws-key");
                Assert.Equal("51.5074", later.latcell.Value2);
                geo.geocodeMethod2(later, "gws-key");
                Assert.Equal("51.5034", later.latcell.Value2);
                // After the second call the confidence cell must read High, from the better match.
                Assert.Equal("High", later.ConfiedenceCell.Value2);
            }
            finally
            {
                // The form was never shown, so it is disposed here along with closing the
                // workbook.
                geo.Dispose();
                book.Close(false);
            }
        }

        [Fact]
        public void Geocode_data_form_lists_the_columns_with_any_map_and_keeps_the_used_rows_and_columns_below_blank_ones()
        {
            var app = Loaded.App;
            IEvrovoMap map = Globals.ThisAddIn.evrovoMap;
            IEvrovoGeocoder geocoder = Globals.ThisAddIn.evrovoGeocoder;
            // Rows 1-2 and column A are blank; the selection A1:E6 reaches past the data at B3:D5.
            Excel.Workbook book = app.Workbooks.Open(Loaded.WriteCsv("BlankTop.csv", "\n\n,Street,City,Country\n,10 Downing Street,London,United Kingdom\n,Eiffel Tower,Paris,France\n"));
            Excel.Worksheet sheet = book.ActiveSheet;
            // The selection and names are given to the form directly instead of through the
            // ribbon.
            frmGeo geo = new frmGeo { GeoSelectedData = sheet.Range["A1:E6"], Geosheet = sheet.Name, Geoworkbook = book.Name };
            try
            {
                // A different map and the Bing geocoder are set, so the column listing is checked
                // apart from the add-in's current map.
                Globals.ThisAddIn.evrovoMap = new OpenLayers();
                Globals.ThisAddIn.evrovoGeocoder = new Geocoding();
                int listed = -1, rows = -1;
                // The counts are read once the form shows, and then it is closed. Any other form
                // is closed too but is recorded in seen, which fails the next assertion.
                var seen = Dialogs(() => geo.ShowDialog(), f =>
                {
                    if (f != geo) return Close(f);
                    listed = geo.cmbStreetAdd1.Items.Count;
                    rows = ((System.Data.DataTable)geo.dataGridView1.DataSource).Rows.Count;
                    return Close(f);
                });
                Assert.Equal(new[] { "frmGeo" }, seen);
                // Both counts must come from the data at B3:D5, not from the blank rows and
                // columns the selection also covers.
                Assert.Equal(4, listed);
                Assert.Equal(4, rows);
            }
            finally
            {
                geo.Dispose();
                Globals.ThisAddIn.evrovoMap = map;
                Globals.ThisAddIn.evrovoGeocoder = geocoder;
                book.Close(false);
            }
        }

        // ----------------------------------------------------------------- helpers

        /// <summary>
        /// The user types a Bing key into the default geocoder's settings, and the geocoder is made
        /// again from its provider to take it up, as the settings dialogs do.
        /// </summary>
        static void TypeBingKey()
        {
            // Type clicks OK through BeginInvoke, so the dialog closes and ShowConfigurationUI
            // returns.
            Dialogs(() => Globals.ThisAddIn.evrovoGeocoder.ShowConfigurationUI(), f => Type(f, "tbKey", "bing-key", "btnOK"));
            Globals.ThisAddIn.evrovoGeocoder = Globals.ThisAddIn.geocodeProvider.GetProvider();
        }

        static double Number(Dictionary<string, string> results, string key)
        {
            // The key is matched without regard to case, and Single throws if it is absent or
            // appears twice. Parsing with the invariant culture reads "48.85837" the same under
            // any thread culture.
            return double.Parse(results.Single(r => r.Key.ToLower() == key.ToLower()).Value, CultureInfo.InvariantCulture);
        }

        /// <summary>An address of a sheet row, with its result cells in that row.</summary>
        static addressData Row(Excel.Worksheet sheet, int row, string street, string locality, string postcode, string country)
        {
            // The address fields are filled from the arguments, and the result cells are set up
            // below.
            var add = new addressData { StreetAddress = street, Locality = locality, Postalcode = postcode, Country = country };
            int col = 1;
            // Each Excel.Range field is given the next cell of the row, starting at column A, in
            // the order GetFields returns the fields.
            foreach (var field in typeof(addressData).GetFields().Where(f => f.FieldType == typeof(Excel.Range)))
                field.SetValue(add, sheet.Cells[row, col++]);
            return add;
        }

        /// <summary>
        /// Runs open, which shows modal dialogs, while a timer hands each new form to answer until
        /// answer returns true (half a minute at most; a form it fails on is closed); returns what each
        /// form said (a message box's message, else the form's type).
        /// </summary>
        static List<string> Dialogs(Action open, Func<Form, bool> answer)
        {
            // Forms already open when Dialogs starts are never answered or recorded.
            var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var noted = new HashSet<Form>();
            var done = new HashSet<Form>();
            var seen = new List<string>();
            DateTime start = DateTime.Now;
            // A Windows Forms timer ticks inside the modal loop that open starts, so answers run
            // while open is still blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || before.Contains(f)) continue;
                    // After 30 seconds every new visible form is closed on each tick, so a stuck
                    // open can return and the test fails instead of hanging.
                    if (DateTime.Now - start > TimeSpan.FromSeconds(30)) { f.Close(); continue; }
                    // done holds the forms that have been answered. When answer returns false the
                    // form is taken out again, so the next tick retries it.
                    if (!done.Add(f)) continue;
                    // noted makes sure a retried form is recorded only once.
                    if (noted.Add(f)) seen.Add(Message(f) ?? f.GetType().Name);
                    try { if (!answer(f)) done.Remove(f); }
                    catch (Exception ex) { seen.Add(ex.Message); f.Close(); }
                }
            };
            timer.Start();
            try { open(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        static string Message(Form f)
        {
            // The text is read from a private field through reflection. A form without that field
            // yields null, and Dialogs then records the form's type name.
            var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(f);
        }

        /// <summary>
        /// Returning true tells Dialogs that this form is finished.
        /// </summary>
        static bool Close(Form f) { f.Close(); return true; }

        /// <summary>
        /// Types text into a dialog's box and clicks its button, as the user does; the click runs
        /// after the timer's tick, so a dialog it opens gets answered too.
        /// </summary>
        static bool Type(Form f, string box, string text, string button)
        {
            // Single throws if the name matches no control or several, and Dialogs records the
            // exception and closes the form.
            f.Controls.Find(box, true).Single().Text = text;
            Button b = (Button)f.Controls.Find(button, true).Single();
            f.BeginInvoke((Action)b.PerformClick);
            return true;
        }

        /// <summary>Runs action, then puts the geocoders' settings files beside the add-in back as they were.</summary>
        static void KeepingSettings(Action action)
        {
            string dir = global::Evrovo.Utility.Utility.GetExecutingAssemblyLocation();
            // The paths are built by joining the directory and the names as they are given.
            var files = new[] { "evrovoBMSettings.xml", "MapQuest.xml", @"\ArcGIS.cfg" }.Select(n => dir + n).ToList();
            // A file that existed is kept as bytes. A file that was absent is recorded as null and
            // deleted afterwards, removing any file the action created.
            var kept = files.Select(p => File.Exists(p) ? File.ReadAllBytes(p) : null).ToList();
            try { action(); }
            finally
            {
                for (int i = 0; i < files.Count; i++)
                    if (kept[i] != null) File.WriteAllBytes(files[i], kept[i]); else File.Delete(files[i]);
            }
        }

        /// <summary>A map that records its zoom calls, since under Mono the page itself cannot move.</summary>
        class Recorder : RealProxy
        {
            /// <summary>
            /// The list is owned by the test, which reads it after the calls.
            /// </summary>
            private readonly List<object[]> zooms;
            /// <summary>
            /// Passing IEvrovoMap makes the transparent proxy castable to that interface.
            /// </summary>
            private Recorder(List<object[]> zooms) : base(typeof(IEvrovoMap)) { this.zooms = zooms; }
            public static IEvrovoMap Of(List<object[]> zooms) { return (IEvrovoMap)new Recorder(zooms).GetTransparentProxy(); }

            /// <summary>
            /// Every call on the proxy arrives here as a message. Only Zoom's arguments are kept,
            /// and every call, Zoom or not, completes without doing anything and returns null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "Zoom") zooms.Add(call.Args);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
