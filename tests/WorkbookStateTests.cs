/*
 * Checks how map and ribbon state belong to each workbook. Saved settings return on reopen, each
 * workbook has its own pane and heatmap size, an edit triggers a reload only inside a table while
 * auto refresh is on, and the ribbon follows pane changes. Last used row and column lookups are
 * also checked. Opened is the shared helper, also used by the other test classes: it runs an
 * action while a timer closes and records any new windows, and because a map load opens the
 * licence check window, a non-empty result means a reload was requested. Reset puts the ribbon
 * back to its defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PeldaRix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class WorkbookStateTests
    {
        /// <summary>Each test here starts from the ribbon, which is there once the add-in is loaded.</summary>
        public WorkbookStateTests()
        {
            var app = Loaded.App;
        }

        /// <summary>Runs act, closing the windows it opens, and returns their types (the licence check's window means a map load was asked for).</summary>
        internal static List<Type> Opened(Action act)
        {
            // Forms open before the call are excluded, so only windows the action opens are
            // recorded and closed.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            List<Type> opened = new List<Type>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToArray())
                {
                    opened.Add(f.GetType());
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                act();
                // After act returns, messages are pumped for 300 ms so windows that open a little
                // later still show up and get closed. The timer is stopped in finally even if act
                // throws.
                DateTime until = DateTime.Now.AddMilliseconds(300);
                while (DateTime.Now < until) Application.DoEvents();
            }
            finally
            {
                timer.Stop();
            }
            return opened;
        }

        private static void Reset(EvrovoRibbon ribbon)
        {
            // The defaults are pins shown, heatmap size index 2, clustering on, and labels and
            // auto map off. Clustering is set on both the ribbon toggle and ThisAddIn because each
            // holds its own value.
            ribbon.ShowPins(true);
            ribbon.Heatmapsize.SelectedItemIndex = 2;
            ribbon.cmdToggleCluster.Checked = Globals.ThisAddIn.Clustering = true;
            ribbon.cmdTogglePinLabels.Checked = false;
            ribbon.cmdToggleAutoMap.Checked = false;
        }

        [Fact]
        public void Saved_map_settings_come_back_when_the_workbook_is_reopened()
        {
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            Excel.Workbook wb = DataTablesTests.OpenPlaces("Settings");
            string path = wb.FullName;
            Globals.ThisAddIn.TaskPane.Visible = true;
            ribbon.cmdDockLeft.PerformClick();
            ribbon.ShowPins(false);
            ribbon.Heatmapsize.SelectedItemIndex = 4;
            ribbon.cmdToggleCluster.Checked = Globals.ThisAddIn.Clustering = false;
            ribbon.cmdTogglePinLabels.Checked = true;
            ribbon.cmdToggleAutoMap.Checked = true;
            // what cmdSave_Click runs once the user confirms
            ribbon.SaveSettings();
            wb.Save();
            // The ribbon is reset before closing, so the values asserted after reopening must come
            // from what was saved in the workbook.
            Reset(ribbon);
            wb.Close();

            Excel.Workbook again = null;
            // Opening goes through Opened because the saved visible pane loads the map and its
            // licence check window must be closed. A non-empty result confirms that load.
            List<Type> opened = Opened(() => again = Loaded.App.Workbooks.Open(path));
            try
            {
                Assert.True(Globals.ThisAddIn.TaskPane.Visible);
                Assert.True(ribbon.cmdToggleMap.Checked);
                Assert.NotEmpty(opened);
                Assert.Equal(MsoCTPDockPosition.msoCTPDockPositionLeft, Globals.ThisAddIn.TaskPane.DockPosition);
                Assert.True(ribbon.cmdToggleHeatmap.Checked);
                Assert.True(Globals.ThisAddIn.Heatmap);
                Assert.Equal(4, ribbon.Heatmapsize.SelectedItemIndex);
                Assert.False(Globals.ThisAddIn.Clustering);
                Assert.True(ribbon.cmdTogglePinLabels.Checked);
                Assert.True(ribbon.cmdToggleAutoMap.Checked);
            }
            finally
            {
                Reset(ribbon);
                again.Close();
            }
        }

        [Fact]
        public void Each_workbook_keeps_its_own_pane_and_ribbon_state()
        {
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            Excel.Workbook first = DataTablesTests.OpenPlaces("First");
            // Index 5 is set while First is active, then 1 after Second opens. Activating each
            // workbook must bring back its own value.
            ribbon.Heatmapsize.SelectedItemIndex = 5;
            Excel.Workbook second = DataTablesTests.OpenPlaces("Second");
            try
            {
                Assert.NotSame(Host.ExcelHost.PanesOf(first).Single(), Host.ExcelHost.PanesOf(second).Single());
                ribbon.Heatmapsize.SelectedItemIndex = 1;
                Loaded.App.Activate(first);
                Assert.Equal(5, ribbon.Heatmapsize.SelectedItemIndex);
                Loaded.App.Activate(second);
                Assert.Equal(1, ribbon.Heatmapsize.SelectedItemIndex);
            }
            finally
            {
                second.Close();
                first.Close();
                Reset(ribbon);
            }
        }

        [Fact]
        public void With_auto_refresh_on_an_edit_inside_a_table_asks_for_a_map_reload()
        {
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            Excel.Workbook wb = DataTablesTests.OpenPlaces("AutoRefresh");
            Excel.Worksheet ws = wb.Worksheets[1];
            string message;
            DataTablesTests.AddData(wb, "A1:D6", "Refresh", 2, 3, out message);
            // what cmdAddData_Click runs after the dialog
            Globals.ThisAddIn.loadRanges();
            try
            {
                ribbon.cmdToggleAutoMap.Checked = true;
                // F9 lies outside the table range A1:D6, so the edit requests nothing. B3 is
                // inside it, so with auto refresh on a reload is requested.
                Assert.Empty(Opened(() => { ws.Cells[9, 6] = 1.0; Loaded.App.OnSheetChange(ws, ws.Range["F9"]); }));
                // the map load stops at the licence check, whose window shows
                Assert.NotEmpty(Opened(() => { ws.Cells[3, 2] = 52.6; Loaded.App.OnSheetChange(ws, ws.Range["B3"]); }));
                ribbon.cmdToggleAutoMap.Checked = false;
                // With auto refresh off, the same change inside the table opens no window.
                Assert.Empty(Opened(() => Loaded.App.OnSheetChange(ws, ws.Range["B3"])));
            }
            finally
            {
                Reset(ribbon);
                wb.Close();
            }
        }

        [Fact]
        public void The_ribbon_follows_the_pane_when_it_is_closed_or_moved()
        {
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            Excel.Workbook wb = DataTablesTests.OpenPlaces("Follow");
            Microsoft.Office.Tools.CustomTaskPane pane = Globals.ThisAddIn.TaskPane;
            try
            {
                // Turning the map on may load it, hence Opened. The pane's properties are then set
                // directly to check that the ribbon toggles follow pane events, with exactly one
                // dock toggle left checked.
                Opened(() => ribbon.cmdToggleMap.PerformClick());
                Assert.True(pane.Visible);
                pane.Visible = false;
                Assert.False(ribbon.cmdToggleMap.Checked);
                pane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionTop;
                Assert.True(ribbon.cmdDockTop.Checked);
                Assert.False(ribbon.cmdDockRight.Checked || ribbon.cmdDockLeft.Checked || ribbon.cmdDockBottom.Checked || ribbon.cmdDockFloat.Checked);
            }
            finally
            {
                pane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                wb.Close();
            }
        }

        [Fact]
        public void The_last_used_row_and_column_of_a_sheet_are_found_and_an_empty_sheet_has_none()
        {
            Excel.Workbook wb = DataTablesTests.OpenPlaces("LastUsed");
            try
            {
                Excel.Worksheet empty = (Excel.Worksheet)wb.Worksheets.Add();
                empty.Name = "Empty";
                // The sheet opened by OpenPlaces uses six rows and four columns. The new sheet has
                // nothing used, so both lookups return 0.
                Assert.Equal(6, global::Evrovo.Utility.Utility.GetLastRowUsed("LastUsed"));
                Assert.Equal(4, global::Evrovo.Utility.Utility.GetLastColumnUsed("LastUsed"));
                Assert.Equal(0, global::Evrovo.Utility.Utility.GetLastRowUsed("Empty"));
                Assert.Equal(0, global::Evrovo.Utility.Utility.GetLastColumnUsed("Empty"));
            }
            finally
            {
                wb.Close();
            }
        }
    }
}
