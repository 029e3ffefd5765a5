/*
 * Drives the add-in's licence check, its encryption helper, the edition limits and the COM API,
 * the settings dialog, and online activation through the ribbon. Drive runs a ribbon action or
 * call while a timer hands the topmost visible modal dialog to a handler, and it returns the order
 * in which dialogs appeared. Answer clicks a message-box button by its caption. Each test saves
 * the EvrovoSettings values and add-in fields it changes and restores them in finally, calling
 * EvrovoSettings.Save so the stored file matches too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Evrovo.Utility;
using GalreBex;
using Host;
using PeldaRix;
using Xunit;

namespace Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// Runs the action while a timer hands the topmost open modal dialog to onForm; returns the
        /// type names of the dialogs it handed over, in order (a dialog handed over twice running
        /// counts once).
        /// </summary>
        private static List<string> Drive(Action action, Action<Form> onForm)
        {
            var seen = new List<Form>();
            // A 200 ms Windows Forms timer keeps ticking inside the modal loops that the action
            // opens.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form in OpenForms is taken as the topmost dialog.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal && o.Visible);
                if (f == null) return;
                // A dialog still open on the next tick is found again, so only a change of form
                // adds an entry.
                if (seen.Count == 0 || seen[seen.Count - 1] != f) seen.Add(f);
                // handed over after the tick, so that a dialog it opens lets the timer tick again
                f.BeginInvoke(new Action(() => { if (f.Visible) onForm(f); }));
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            // The forms are turned into type names only at the end, after all of them have closed.
            return seen.Select(f => f.GetType().Name).ToList();
        }

        private static void Answer(Form box, string button)
        {
            // An & in a caption marks the mnemonic letter, so it is dropped before comparing.
            // First throws if no button matches.
            box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        [Fact]
        public void Licence_check_shows_welcome_first_then_expired_and_refuses_unusable_licences()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            EvrovoSettings s = EvrovoSettings.Default;
            bool suppress = s.SuppressWelcomeWindow;
            // The stored key, licence and licence file path are kept so they can be restored.
            string key = s.ProductKey, licence = s.License, file = LicenseStorage.GetLicenseFilePath();
            try
            {
                // With the welcome window allowed, the first click shows it.
                s.SuppressWelcomeWindow = false;
                EvrovoLicense.license.Unload();
                // The licence is reloaded so that its state comes only from the current settings
                // and file.
                EvrovoLicense.license.Load();
                Action click = () => ribbon.cmdAddData.PerformClick();
                // Closing the welcome form must set SuppressWelcomeWindow. So the second click
                // skips it and shows only the expired form.
                Assert.Equal(new[] { "frmWelcomeToEvrovo" }, Drive(click, f => f.Close()));
                Assert.True(s.SuppressWelcomeWindow);
                Assert.Equal(new[] { "frmExpired" }, Drive(click, f => f.Close()));

                // a licence file in plain text, which this machine can't decrypt
                File.WriteAllText(file, "0*TESTKEY*" + EvrovoLicense.ThisMachineId + "*2099-12-31");
                // The product key matches the key written inside the licence file.
                s.ProductKey = "TESTKEY";
                EvrovoLicense.license.Load();
                Assert.Equal(new[] { "frmExpired" }, Drive(click, f => f.Close()));

                // no product key and no licence loaded
                s.ProductKey = null;
                EvrovoLicense.license.Unload();
                Assert.Equal(new[] { "frmExpired" }, Drive(click, f => f.Close()));
            }
            finally
            {
                // The written licence file is deleted, the settings are saved back, and the
                // licence is reloaded from them.
                File.Delete(file);
                s.SuppressWelcomeWindow = suppress;
                s.ProductKey = key;
                s.License = licence;
                EvrovoSettings.Save();
                EvrovoLicense.license.Unload();
                EvrovoLicense.license.Load();
            }
        }

        [Fact]
        public void CipherUtility_round_trips_and_refuses_foreign_text()
        {
            // The same text and arguments must encrypt to the same result. A different second
            // argument must fail with CryptographicException, and text that was never encrypted
            // must fail as well.
            string secret = CipherUtility.Encrypt<AesManaged>("0*KEY*machine*2030-01-01", "machine", "pass");
            Assert.Equal(secret, CipherUtility.Encrypt<AesManaged>("0*KEY*machine*2030-01-01", "machine", "pass"));
            Assert.Equal("0*KEY*machine*2030-01-01", CipherUtility.Decrypt<AesManaged>(secret, "machine", "pass"));
            Assert.ThrowsAny<CryptographicException>(() => CipherUtility.Decrypt<AesManaged>(secret, "other machine", "pass"));
            Assert.ThrowsAny<Exception>(() => CipherUtility.Decrypt<AesManaged>("0*KEY*machine*2030-01-01", "machine", "pass"));
        }

        [Fact]
        public void Editions_limit_rows_for_Lite_and_Viewer_and_keep_the_API_for_Developer()
        {
            var app = Loaded.App;
            ThisAddIn.EvrovoVersion version = Globals.ThisAddIn.CurrentVersion;
            // The API object is the one the add-in publishes through its COM add-in entry.
            API api = (API)ExcelHost.ComAddIns["Evrovo"].Object;
            try
            {
                bool allowed = true;
                Globals.ThisAddIn.CurrentVersion = ThisAddIn.EvrovoVersion.Lite;
                // Under Lite, (200, 100) passes with no dialog. (200, 101) shows one dialog, which
                // is answered No, and returns false; the API's Map is null.
                Assert.Empty(Drive(() => allowed = Utility.IsActionAllowedForVersion(200, 100), f => Answer(f, "No")));
                Assert.True(allowed);
                Assert.Single(Drive(() => allowed = Utility.IsActionAllowedForVersion(200, 101), f => Answer(f, "No")));
                Assert.False(allowed);
                Assert.Null(api.Map);

                Globals.ThisAddIn.CurrentVersion = ThisAddIn.EvrovoVersion.Viewer;
                // Viewer uses the one-argument form: 100 passes, and 101 is refused after one
                // dialog. DataSets is null.
                Assert.True(Utility.IsActionAllowedForVersion(100));
                Assert.Single(Drive(() => allowed = Utility.IsActionAllowedForVersion(101), f => Answer(f, "No")));
                Assert.False(allowed);
                Assert.Null(api.DataSets);

                Globals.ThisAddIn.CurrentVersion = ThisAddIn.EvrovoVersion.Developer;
                // Developer must allow a large count without any dialog, since no Drive answers
                // here, and it exposes both Map and DataSets.
                Assert.True(Utility.IsActionAllowedForVersion(100000));
                Assert.NotNull(api.Map);
                Assert.NotNull(api.DataSets);
            }
            finally
            {
                Globals.ThisAddIn.CurrentVersion = version;
            }
        }

        [Fact]
        public void Settings_OK_saves_the_map_provider_and_pin_and_rebuilds_the_map()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            EvrovoSettings s = EvrovoSettings.Default;
            ThisAddIn addIn = Globals.ThisAddIn;
            // Everything the OK button may change, both settings and add-in fields, is saved here
            // for the finally.
            string mapName = s.MapProvider, geocodeName = s.GeocodeProvider, pin = s.DefaultPin;
            bool suppress = s.SuppressWelcomeWindow, zoom = s.AutoZoomMap, pan = s.AutoPanForInfobox;
            var mapProvider = addIn.mapProvider; var geocodeProvider = addIn.geocodeProvider;
            var evrovoMap = addIn.evrovoMap; var evrovoGeocoder = addIn.evrovoGeocoder; var map = addIn.map;
            string chosen = null;
            int providers = 0, geocoders = 0;
            try
            {
                List<string> seen = Drive(() => ribbon.cmdSettings.PerformClick(), f =>
                {
                    // Any form other than the settings dialog is closed.
                    if (!(f is frmProviderSettings)) { f.Close(); return; }
                    // Field is a helper from DataTablesTests that fetches the dialog's controls by
                    // field name.
                    ComboBox maps = DataTablesTests.Field<ComboBox>(f, "cboMapProvider"), pins = DataTablesTests.Field<ComboBox>(f, "cboInfoboxPin");
                    providers = maps.Items.Count;
                    geocoders = DataTablesTests.Field<ComboBox>(f, "cboGeocodeProvider").Items.Count;
                    maps.SelectedIndex = 1 - maps.SelectedIndex;
                    chosen = ((Evrovo.EvrovoMapProvider)maps.SelectedItem).Name;
                    pins.SelectedIndex = 2;
                    DataTablesTests.Field<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal(2, providers);
                Assert.Equal(global::Evrovo.EvrovoGeocodeProviders.Load().Count, geocoders);
                // A different provider must be chosen, the add-in must switch to it, and it must
                // build a new map object.
                Assert.NotEqual(mapName, chosen);
                Assert.Equal(chosen, addIn.mapProvider.Name);
                Assert.NotSame(map, addIn.map);
                // the rebuilt map is loaded behind the licence check, which refuses here
                Assert.Equal("frmProviderSettings", seen[0]);
                Assert.Contains(seen[1], new[] { "frmWelcomeToEvrovo", "frmExpired" });

                // The XML file is read straight from disk to check that OK persisted the choices,
                // not only changed the in-memory settings.
                var saved = (EvrovoSettings)Utility.LoadFromXml(Utility.GetExecutingAssemblyLocation() + "\\EvrovoSettings.xml", typeof(EvrovoSettings));
                Assert.Equal(chosen, saved.MapProvider);
                Assert.NotEqual(pin, saved.DefaultPin);
                // The saved pin must differ from the old one and match the in-memory setting.
                Assert.Equal(s.DefaultPin, saved.DefaultPin);
            }
            finally
            {
                // All the saved values are written back and saved, and then the add-in fields are
                // restored.
                s.MapProvider = mapName; s.GeocodeProvider = geocodeName; s.DefaultPin = pin;
                s.SuppressWelcomeWindow = suppress; s.AutoZoomMap = zoom; s.AutoPanForInfobox = pan;
                EvrovoSettings.Save();
                addIn.mapProvider = mapProvider; addIn.geocodeProvider = geocodeProvider;
                addIn.evrovoMap = evrovoMap; addIn.evrovoGeocoder = evrovoGeocoder; addIn.map = map;
            }
        }

        [Fact]
        public void Get_Pro_online_activation_reaches_the_licence_server_and_is_refused()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            EvrovoSettings s = EvrovoSettings.Default;
            bool suppressWelcome = s.SuppressWelcomeWindow, suppressRegistration = s.SuppressRegistrationWindow;
            bool sent = false;
            string error = null;
            try
            {
                // With registration allowed, Get Pro shows the welcome form with its activation
                // fields.
                s.SuppressRegistrationWindow = false;
                List<string> seen = Drive(() => ribbon.btnGetPro.PerformClick(), f =>
                {
                    // The error dialog's text is captured. The welcome form is filled and sent
                    // only once; when it appears again it is closed.
                    if (f is UnexpectedError) { error = f.Controls.Find("lblMessage", false)[0].Text; f.Close(); }
                    else if (f is frmWelcomeToEvrovo && !sent)
                    {
                        sent = true;
                        f.Controls.Find("tbAdminId", true)[0].Text = "admin";
                        f.Controls.Find("tbAdminPass", true)[0].Text = "password";
                        f.Controls.Find("tbEmail", true)[0].Text = "user@mail.example";
                        ((Button)f.Controls.Find("btnOnlineActivate", true)[0]).PerformClick();
                    }
                    else f.Close();
                });
                // The expected order is the welcome form, the error raised by the refused
                // activation, then the welcome form again.
                Assert.Equal(new[] { "frmWelcomeToEvrovo", "UnexpectedError", "frmWelcomeToEvrovo" }, seen);
                Assert.StartsWith("An error occurred while activating the license.", error);
                // WebLog is locked while it is read because other code writes to it. It must
                // record the CONNECT to the licence server refused with 403.
                lock (Loaded.WebLog) Assert.Contains("CONNECT activation.example:443 -> 403", Loaded.WebLog.ToString());
            }
            finally
            {
                s.SuppressWelcomeWindow = suppressWelcome;
                s.SuppressRegistrationWindow = suppressRegistration;
                EvrovoSettings.Save();
            }
        }
    }
}
