/*
 * Drives the OrdnanceSurvey provider's place lookup and insight window against configured service
 * URLs. The dialogs open while the call under test is still running, so a WinForms timer answers
 * them. Each test saves the loaded OSSettings first and writes them back in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OS;
using PeldaRix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class OSPlacesTests
    {
        [Fact]
        public void A_selection_on_the_OS_map_adds_the_ticked_places_around_it_to_the_workbook()
        {
            Excel.Workbook wb = DataTablesTests.OpenPlaces("OSPlaces");
            // Two copies are loaded: saved stays untouched so it can be written back, and settings
            // is changed for the test.
            OSSettings saved = OSSettings.Load();
            OSSettings settings = OSSettings.Load();
            settings.PlacesAPIKey = "places-key";
            settings.PlacesUrl = new OSConfig().PlacesUrl; // what a refresh of the server config stores
            settings.Save();
            // the dialog the selection opens: tick every place, OK; any other window (the licence
            // check's, which RefreshMap opens next) is closed
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            // Every 50 ms the timer looks at forms that were not open before. A visible
            // OSNewPlaces without a result gets every place ticked and OK pressed, and any other
            // new form is closed.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToArray())
                {
                    if (!(f is OSNewPlaces)) f.Close();
                    else if (f.Visible && f.DialogResult == DialogResult.None)
                    {
                        foreach (ListViewItem item in DataTablesTests.Field<ListView>(f, "listViewPlaces").Items) item.Checked = true;
                        DataTablesTests.Field<Button>(f, "buttonOK").PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                // the page calls this with lng,lat pairs and the radius in metres
                new OrdnanceSurvey().MapSelectionChange("-0.1276,51.5034", 500);
                Excel.Worksheet sheet = wb.Worksheets["OS Places"];
                Assert.StartsWith("10 Downing Street", sheet.Cells[2, 1].Value);
                Assert.Equal(51.5034, sheet.Cells[2, 2].Value);
                Assert.Equal("100002", Convert.ToString(sheet.Cells[2, 4].Value));
                Assert.Null(sheet.Cells[3, 1].Value);
                // A header plus one place gives the range A1:D2, and row 3 stays empty.
                Assert.Equal("$A$1:$D$2", new EvrovoDataTables().Find("OS Places").dataRange);
            }
            finally
            {
                timer.Stop();
                saved.Save();
                wb.Close();
            }
        }

        [Fact]
        public void OS_insights_report_a_server_error_whose_body_has_another_shape()
        {
            var app = Loaded.App;
            OSSettings saved = OSSettings.Load();
            OSSettings settings = OSSettings.Load();
            settings.PlacesAPIKey = "places-key";
            // a places service whose refusal is an XML body of its own shape
            settings.PlacesUrl = "http://geocoder.example/02/gws.svc/Locate?Address=";
            settings.Save();
            var seen = new List<string>();
            DateTime start = DateTime.Now;
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToArray())
                {
                    // Forms that are hidden or already answered are skipped, so each window is
                    // handled once.
                    if (!f.Visible || f.DialogResult != DialogResult.None) continue;
                    // Windows other than OSInsights are recorded with the text of their lblMessage
                    // control. The insights window is closed once an error has been recorded, or
                    // after 10 seconds, so the call can return.
                    if (!(f is OSInsights)) seen.Add(f.GetType().Name + ": " + f.Controls.Find("lblMessage", true).Select(c => c.Text).FirstOrDefault());
                    if (!(f is OSInsights) || seen.Count > 0 || DateTime.Now - start > TimeSpan.FromSeconds(10)) f.Close();
                }
            };
            timer.Start();
            try
            {
                new OrdnanceSurvey().OSInsightClick("100002");
            }
            finally
            {
                timer.Stop();
                saved.Save();
            }
            // Exactly one error window must have appeared: an UnexpectedError whose message starts
            // with the insights prefix.
            Assert.StartsWith("UnexpectedError: OS Insights returned an unexpected error: ", seen.Single());
        }
    }
}
