/*
 * Ribbon handlers for the Excel add-in that put worksheet data on a map pane and act on that map.
 * Nearly every entry point calls CheckLicense first, then works through the shared state on
 * Globals.ThisAddIn (TaskPane, map, evrovoMap, evrovoGeocoder, Clustering, Heatmap, CurLatLng),
 * and most map changes end in a call to loadmap. loadmap enforces the Lite and Viewer row limits
 * with checksum checks, opens a progress window for large loads, and hands CheckReturnedResult to
 * the map as its callback so that window can be closed. The export handlers first let
 * Export.captureImage put the map image on the clipboard, then read it back or paste it into Word,
 * Outlook or PowerPoint. The toggle states are kept in step with each other and are written to
 * document properties by SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Deployment.Application;
using GalreBex;
using Evrovo.Utility;
using Evrovo;
using System.Drawing;
using System.DirectoryServices;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Utility = Evrovo.Utility;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PeldaRix {
    public partial class EvrovoRibbon {
        /// <summary>
        /// Only loadmap assigns this field, and only when it loads more than 5000 map items.
        /// CheckReturnedResult reads it to close the window. Nothing shown here sets it back to
        /// null, so after one large load it keeps pointing at that window.
        /// </summary>
        private Progress progressWindow;

        /// <summary>
        /// Sets the default heatmap size and intensity
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void EvrovoRibbon_Load(object sender, RibbonUIEventArgs e) {
            // Index 2 is the third item, whose label is "3". The selection handlers add 1 to the
            // index, so this choice stands for level 3 of the 1 to 7 range.
            Heatmapsize.SelectedItemIndex = 2;
            HeatmapIntensity.SelectedItemIndex = 2;
        }

        /// <summary>
        /// adds a data table to the map
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdAddData_Click(object sender, RibbonControlEventArgs e) {
            // Any exception is shown in the UnexpectedError dialog instead of reaching the ribbon.
            try {
                // CheckLicense shows its own dialog when the licence check fails, so this handler
                // just returns.
                if (! CheckLicense()) return;
                if (Globals.ThisAddIn.Application.Workbooks.Count > 0) {

                    // The VSTO worksheet wrapper is used only to pass the sheet's name to the
                    // dialog.
                    Worksheet sheet = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet);
                    Range range = Globals.ThisAddIn.Application.Selection;
                    // Passes the number of rows already in all data tables and the number of rows
                    // selected. When the helper refuses, no dialog opens.
                    if (!Utility.Utility.IsActionAllowedForVersion(new EvrovoDataTables().TotalRowCount, range.Rows.Count)) return;
                    frmAddData myAddData = new frmAddData();
                    myAddData.SelectedData = range;
                    myAddData.sheet = sheet.Name;
                    myAddData.workbook = Globals.ThisAddIn.Application.ActiveWorkbook.Name;
                    // Nothing is reloaded unless the user confirms the dialog with OK.
                    if (myAddData.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        // Clustering that is already on is left alone. The count is taken after
                        // the dialog has added the new table, and clustering is only ever switched
                        // on here, never off.
                        if (!Globals.ThisAddIn.Clustering) {
                            EvrovoDataTables t = new EvrovoDataTables();
                            // For example, 10001 map items turn clustering on, while exactly 10000
                            // do not. The ribbon toggle and the add-in flag are set in one
                            // statement so they stay in step.
                            if (t.TotalMapItemCount > 10000) cmdToggleCluster.Checked = Globals.ThisAddIn.Clustering = true;
                        }


                        // This must come before loadmap so that the load about to start sees the
                        // new centre value.
                        if (EvrovoSettings.Default.AutoZoomMap) Globals.ThisAddIn.CurLatLng = "All";
                        
                        // The map is reloaded before loadRanges runs.
                        loadmap();
                        
                        Globals.ThisAddIn.loadRanges();
                        
                    }
                }
            }
            catch (System.Exception ex) {
                (new Utility.UnexpectedError(ex)).ShowDialog();
            }
        }

        /// <summary>
        /// Opens the manage data window
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdMyData_Click(object sender, RibbonControlEventArgs e) {
            // The public method holds the logic so other code can open the window without a ribbon
            // event.
            OpenManageDataWindow();
        }

        /// <summary>
        /// Opens the Manage Data window
        /// </summary>
        public void OpenManageDataWindow() {
            try {
                if (!CheckLicense()) return;
                if (Globals.ThisAddIn.Application.Workbooks.Count > 0) {
                    // Takes a snapshot of the enabled table set before the dialog, so the set can
                    // be compared with the one after it.
                    string s = new EvrovoDataTables().GetEnabledMapSetString();
                    frmMyDataTables myDataTables = new frmMyDataTables();
                    if (myDataTables.ShowDialog() == DialogResult.OK) {
                        // A hidden map is not reloaded here. The next ToggleMap that shows it
                        // calls loadmap.
                        if (cmdToggleMap.Checked) {
                            // Zoom is reset only when the enabled set actually changed, for
                            // example when a table was disabled. Other edits reload the map at the
                            // current position.
                            if (EvrovoSettings.Default.AutoZoomMap && new EvrovoDataTables().GetEnabledMapSetString() != s) Globals.ThisAddIn.CurLatLng = "All";
                            loadmap();
                        }
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Shows the progress window as a dialog
        /// </summary>
        private void ShowProgress() {
            // ShowDialog blocks until the window closes. loadmap uses the non-modal Show instead.
            progressWindow.ShowDialog();
        }

        /// <summary>
        /// Loads map
        /// </summary>
        public void loadmap()
        {
            // Errors are shown in the UnexpectedError dialog. The licence gate returns before any
            // map work.
            try {
                if (!CheckLicense()) return;
                String VersionMessage;
                VersionMessage = Properties.Resources.UpgradeMessage;
                // Fills the two placeholders: {0} with the edition name and {1} with the row
                // limit, which is 300 for Lite and 100 for any other edition.
                VersionMessage = VersionMessage.Replace("{0}",Globals.ThisAddIn.prodVersionName());
                VersionMessage = VersionMessage.Replace("{1}", (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite ? 300 : 100).ToString());

                EvrovoDataTables tab = new EvrovoDataTables();
                // Only Lite above 300 rows or Viewer above 100 rows needs the checksum checks. For
                // example, Lite with 300 rows skips them and Lite with 301 rows enters them. Other
                // editions are never checked.
                if ((Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite && tab.TotalRowCount > 300) || (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer && tab.TotalRowCount > 100)) {
                    // A workbook with no stored checksum gets a warning and no map.
                    if (Utility.Utility.GetDocumentProperty("EvrovoChecksum") == null)
                    {
                        MessageBox.Show(Properties.Resources.MessageBoxEvrovoAllDataTablesNotFoundInfo, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The two stored checksum parts are joined and compared with a value computed
                    // from the workbook. On a mismatch the user is offered the upgrade page, and
                    // the map is not loaded.
                    if (Utility.Utility.GetDocumentProperty("EvrovoChecksum") + Utility.Utility.GetDocumentProperty("EvrovoChecksumLong") != Utility.Utility.GetEvrovoChecksum()) {
                        if (MessageBox.Show(VersionMessage, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                            Process.Start("https://www.mapshop.example/Evrovo/buyEvrovoPro.aspx");
                        }
                        return;
                    }
                    // Every data table must carry a non-empty checksum that equals the one
                    // computed from its contents. The first table that fails stops the load.
                    foreach (EvrovoDataTable dataTab in tab) {
                        if (dataTab.Checksum == null || dataTab.Checksum == "")
                        {
                            MessageBox.Show(Properties.Resources.MessageBoxEvrovoAllDataTablesNotFoundInfo, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dataTab.Checksum != Utility.Utility.GetChecksum(dataTab)) {
                            if (MessageBox.Show(VersionMessage, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                                Process.Start("https://www.mapshop.example/Evrovo/buyEvrovoPro.aspx");
                            }
                            return;
                        }
                    }
                }

                // The row limits above use TotalRowCount, while the progress threshold and LoadMap
                // use TotalMapItemCount.
                int rowct = tab.TotalMapItemCount;
                // For example, 5001 items open the window and 5000 do not. Show is non-modal, so
                // the load continues while the window is visible.
                if (rowct > 5000) {
                    progressWindow = new Progress();
                    progressWindow.label2.Text = Properties.Resources.MessageBoxLoadingItemsInfo1 + rowct.ToString() + Properties.Resources.MessageBoxLoadingItemsInfo2;
                    progressWindow.Show();
                }

                    // The callback is set before LoadMap starts, so the result reaches
                    // CheckReturnedResult, which closes the progress window.
                    Globals.ThisAddIn.map.ReturnResultDelegate = new ReturnResult(CheckReturnedResult);
                    Globals.ThisAddIn.map.LoadMap(rowct);

                    // The designer starts the six export buttons disabled. A successful call to
                    // LoadMap turns them on.
                    cmdExportImage.Enabled = true;
                    cmdCopyOutlook.Enabled = true;
                    cmdCopyWord.Enabled = true;
                    cmdCopyPowerPoint.Enabled = true;
                    cmdPrint.Enabled = true;
                    cmdSavePdf.Enabled = true;

            }
            catch (Exception ex) {
                (new Utility.UnexpectedError(ex)).ShowDialog();
            }

        }

        /// <summary>
        /// Refreshes the map
        /// </summary>
        public void RefreshMap() {
            // This only avoids calling loadmap when the check fails. loadmap checks the licence
            // again, so a licensed user passes twice.
            if (CheckLicense()) loadmap();
        }

        /// <summary>
        /// Refreshes the map, triggered from the ribbon
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdRefreshPins_Click(object sender, RibbonControlEventArgs e) {
            // The "Refresh map" button simply delegates to RefreshMap.
            RefreshMap();
        }

        /// <summary>
        /// loadmap sets this as the map's ReturnResultDelegate. The html argument is not read.
        /// </summary>
        public void CheckReturnedResult(string html) {
            try {
                // progressWindow is only created when more than 5000 items are loaded, so it may be
                // null here. A progress window that is already closed is tolerated, because any
                // exception is swallowed.
                if (progressWindow != null) progressWindow.Close();
            }
            catch {
            }
        }
        
        /// <summary>
        /// Toggles the map view, triggered from the ribbon
        /// </summary>
        public void ToggleMap() {
            try {
                // The ribbon has already flipped Checked when this runs. The chained assignment
                // copies that one value to the pane's visibility and to all six export buttons, so
                // hiding the map also disables exporting.
                Globals.ThisAddIn.TaskPane.Visible = cmdExportImage.Enabled = cmdCopyOutlook.Enabled = cmdCopyWord.Enabled = cmdCopyPowerPoint.Enabled = cmdPrint.Enabled = cmdSavePdf.Enabled = Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked;
                // Only showing the map triggers a load. Hiding it just makes the pane invisible.
                if (Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked) {
                    loadmap();
                }
            }
            catch {
            }
        }

        /// <summary>
        /// shows the map or hides the map
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        public void cmdToggleMap_Click(object sender, RibbonControlEventArgs e) {
            // The public method lets other code toggle the map without a ribbon event.
            ToggleMap();
        }

        /// <summary>
        /// Save settings for print and export
        /// </summary>
        public void SaveSettings() {
            // Booleans are stored with ToString, so they become "True" or "False".
            Utility.Utility.SetDocumentProperty("EvrovoTaskPaneVisible", Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoHeatmapMode", Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoLabels", Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoCluster", Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoAutoZoom", Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked.ToString());
            // Drop-down indexes are stored 0-based, so size label "3" is stored as "2".
            Utility.Utility.SetDocumentProperty("EvrovoHeatmapSize", Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoHeatmapIntensity", Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.SelectedItemIndex.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoMapCenter", Globals.ThisAddIn.CurLatLng);
            // The dock position is stored as the enum member's name, and width and height as whole
            // numbers.
            Utility.Utility.SetDocumentProperty("EvrovoTaskPanePosition", (Globals.ThisAddIn.TaskPaneValue.DockPosition).ToString());
            Utility.Utility.SetDocumentProperty("EvrovoTaskPaneWidth", Globals.ThisAddIn.TaskPaneValue.Width.ToString());
            Utility.Utility.SetDocumentProperty("EvrovoTaskPaneHeight", Globals.ThisAddIn.TaskPaneValue.Height.ToString());
        }

        /// <summary>
        /// Saves the current sheet
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdSave_Click(object sender, RibbonControlEventArgs e) {
            try {
                // The settings are written before the question is asked, so they reach the
                // document properties even when the user answers No. Only the workbook save itself
                // depends on Yes.
                SaveSettings();
                if (MessageBox.Show(Properties.Resources.MessageBoxAreYouSureYouWantToSaveTheMap, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) Globals.ThisAddIn.Application.ActiveWorkbook.Save();
            }
            catch (System.Exception ) {
            }
        }

        /// <summary>
        /// Toggles Clustering
        /// </summary>
        public void toggleClusters() {
            try {
                
                // The add-in flag follows the toggle before the reload. If loadmap's licence check
                // fails, the flag has still changed.
                Globals.ThisAddIn.Clustering = cmdToggleCluster.Checked;
                loadmap();
            }
            catch {
            }
        }

        /// <summary>
        /// Toggles cluster
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void ToggleCluster(object sender, RibbonControlEventArgs e) {
            // This is the cluster toggle's click handler, wired by its own name in the designer.
            toggleClusters();
        }

        /// <summary>
        /// Shows the map if needed and zooms to the address
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdMapAddress_Click(object sender, RibbonControlEventArgs e) {
            // Exceptions from showing the map or zooming are swallowed here.
            try {
                // The map is shown and loaded only if it is hidden. If it is already visible, the
                // method zooms straight away. The wait for the page ends after 10 seconds, so a page
                // that never completes does not hang the ribbon.
                if (!cmdToggleMap.Checked) {
                    cmdToggleMap.Checked = true;
                    loadmap();
                    // The address is not looked up until the map page has finished loading or the
                    // wait has run out.
                    Map.WaitForMapPage();
                }
                ZoomToAddress();
            }
            catch {
            }
        }

        /// <summary>
        /// The geocoder gives one best point, a list of candidates and a suggested zoom. Its double
        /// return value decides between found and not found. A geocoder that denies access gets its
        /// message with a hint about the cache appended. Any other error goes to UnexpectedError.
        /// </summary>
        private void ZoomToAddress() {
            try {
                LatitudeLongitude ll;
                List<LatitudeLongitude> lls;
                int zoom;
                // A return value of 0.0 or less counts as not found and leads to the information
                // message below.
                if (Globals.ThisAddIn.evrovoGeocoder.Find(myAddress.Text, out ll, out lls, out zoom) > 0.0) {
                    // With more than one candidate, the map is zoomed to fit all of them.
                    // Otherwise it is zoomed to the single point.
                    if (lls.Count > 1)
                        Globals.ThisAddIn.evrovoMap.Zoom(lls);
                    else {
                        // A zoom of 0 or less is replaced by 14. For example, a returned zoom of
                        // 10 is used as is, and 0 becomes 14.
                        Globals.ThisAddIn.evrovoMap.Zoom(ll, zoom > 0 ? zoom : 14);
                    }
                }
                else {
                    MessageBox.Show(Properties.Resources.MessageBoxAddressNotFound, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (UnauthorizedAccessException ex) {
                MessageBox.Show(ex.Message + Properties.Resources.MessageBoxConsiderClearingYourCache, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (System.Exception ex) {
                (new Utility.UnexpectedError(ex)).ShowDialog();
            }
        }

        /// <summary>
        /// Maps address
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void myAddress_TextChanged(object sender, RibbonControlEventArgs e) {
            try {
                // Unlike the Find button, this does not show or load the map first; it zooms
                // whatever map is current.
                ZoomToAddress();
            }
            catch {
            }
        }

        /// <summary>
        /// Displays or hides the heatmap, triggered from the ribbon
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdToggleHeatmap_Click(object sender, RibbonControlEventArgs e) {
            // The click has already flipped the heatmap toggle. Passing its inverse turns pins off
            // whenever the heatmap turns on, and back on when it turns off.
            ShowPins(!cmdToggleHeatmap.Checked);
            loadmap();
        }

        /// <summary>
        /// Changes the heatmap size
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cboHeatmapsize_SelectionChanged(object sender, RibbonControlEventArgs e) {
            // Drop-down indexes run 0 to 6 and the map expects levels 1 to 7. For example, item
            // "5" at index 4 sends 5.
            Globals.ThisAddIn.evrovoMap.SetHeatmapSize(Heatmapsize.SelectedItemIndex + 1);
        }

        /// <summary>
        /// Changes the heatmap intensity
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cboHeatmapIntensity_SelectionChanged(object sender, RibbonControlEventArgs e) {
            // Same 0-based to 1-based shift as the size drop-down.
            Globals.ThisAddIn.evrovoMap.SetHeatmapIntensity(HeatmapIntensity.SelectedItemIndex + 1);
        }

        /// <summary>
        /// Keeps pins and heatmap as opposite states. The legend and cluster toggles are visible
        /// only in pin mode, and the size and intensity drop-downs only in heatmap mode. For
        /// example, ShowPins(false) checks the heatmap toggle, shows both drop-downs, hides the
        /// legend and sets Heatmap to true. It does not reload the map; both callers run loadmap
        /// right after it.
        /// </summary>
        public void ShowPins(bool value) {
            cmdTogglePins.Checked = value;
            cmdToggleHeatmap.Checked = !cmdTogglePins.Checked;
            cmdLegend.Visible = cmdToggleCluster.Visible = cmdTogglePins.Checked;
            Heatmapsize.Visible = !cmdTogglePins.Checked;
            HeatmapIntensity.Visible = !cmdTogglePins.Checked;
            Globals.ThisAddIn.Heatmap = cmdToggleHeatmap.Checked;
        }

        /// <summary>
        /// Displays or hides pins, triggered from the ribbon
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdTogglePins_Click(object sender, RibbonControlEventArgs e) {
            // Unchecking pins therefore switches to heatmap mode, because ShowPins keeps the two
            // toggles opposite.
            ShowPins(cmdTogglePins.Checked);
            loadmap();
        }

        /// <summary>
        /// Opens the Options dialog window
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdSettings_Click(object sender, RibbonControlEventArgs e) {
            frmProviderSettings dialog = new frmProviderSettings();
            // Only OK replaces the map object and refreshes it. Cancel keeps the current map.
            if (dialog.ShowDialog() == DialogResult.OK) {
                Globals.ThisAddIn.map = new MyMap();
                RefreshMap();
            }
        }

        /// <summary>
        /// Geocodes selected data
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdGeocodeData_Click(object sender, RibbonControlEventArgs e) {
            // The licence is checked here, so GeocodeSelection itself runs unchecked when called
            // from elsewhere.
            if (CheckLicense()) GeocodeSelection();
        }

        /// <summary>
        /// Geocodes the selected rows once the licence has been checked
        /// </summary>
        internal void GeocodeSelection() {
            // Without an open workbook nothing happens and no message is shown.
            if (Globals.ThisAddIn.Application.Workbooks.Count > 0) {
                try {
                    Worksheet sheet = Globals.Factory.GetVstoObject(Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet);
                    Range range = Globals.ThisAddIn.Application.Selection;

                    // && binds tighter than ||, so this reads as (Lite and more than 300 rows) or
                    // (Viewer and more than 100 rows). For example, Viewer with 150 selected rows
                    // gets the message with the limit 100 and no geocoding.
                    if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite && range.Rows.Count > 300 || Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer && range.Rows.Count > 100) {
                        MessageBox.Show(Properties.Resources.MessageBoxForYourSelectedCountIs + Convert.ToString(range.Rows.Count) + Properties.Resources.MessageBoxOnlyCanBeMapped + Globals.ThisAddIn.prodVersionName() + Properties.Resources.MessageBoxInYourMapEdition + (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite ? 300 : 100).ToString() + Properties.Resources.MessageBoxItemsWillBeMapped, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (range.Rows.Count > ThisAddIn.GeocodeLimit) {
                        MessageBox.Show(Properties.Resources.MessageBoxForYourSelectedCountIs + Convert.ToString(range.Rows.Count) + Properties.Resources.MessageBoxIsTooLarge + ThisAddIn.GeocodeLimit.ToString() + Properties.Resources.MessageBoxItemsWillBeMapped, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else {
                        // Both checks compare exact runtime types, so subclasses of these types do
                        // not match. Answering Yes loads the provider list, selects the provider
                        // named Bing, and replaces both evrovoMap and map before loading.
                        // Answering No leaves without geocoding.
                        if (Globals.ThisAddIn.evrovoGeocoder.GetType() == typeof(Geocoding) && Globals.ThisAddIn.evrovoMap.GetType() != typeof(BingMapBuilder)) {
                            if (MessageBox.Show(Properties.Resources.BingMapNeedsKey, Properties.Resources.MessageBoxEvrovoCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                                EvrovoMapProviders evrovoMapProviders;
                                evrovoMapProviders = EvrovoMapProviders.Load();
                                Globals.ThisAddIn.mapProvider = evrovoMapProviders.Find("Bing");
                                Globals.ThisAddIn.evrovoMap = Globals.ThisAddIn.mapProvider.GetProvider();
                                Globals.ThisAddIn.map = new MyMap();
                                loadmap();
                            }
                            else
                                return;
                        }
                        else if (Globals.ThisAddIn.evrovoGeocoder.GetType() == typeof(Geocoding)  && ! Globals.ThisAddIn.TaskPane.Visible) {
                            loadmap();
                        }

                        // The dialog gets the selected range, sheet name and workbook name. Its
                        // result is not checked.
                        frmGeo myGeo = new frmGeo();
                        myGeo.GeoSelectedData = range;
                        myGeo.Geosheet = sheet.Name;
                        myGeo.Geoworkbook = Globals.ThisAddIn.Application.ActiveWorkbook.Name;
                        myGeo.ShowDialog();
                    }
                }
                catch (System.Exception ex) {
                    (new Utility.UnexpectedError(ex)).ShowDialog();
                }
            }
        }

        /// <summary>
        /// loads gpx file into spreadsheet
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdLoadGpx_Click(object sender, RibbonControlEventArgs e) {
            if (!CheckLicense()) return;
            // With all validation off, the dialog accepts a name for a file that does not exist.
            // The ShowDialog result is ignored; a cancelled dialog leaves FileName empty, which
            // the next check catches.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = false;
            dlg.ValidateNames = false;
            dlg.ShowDialog();
            if (dlg.FileName == "") return;
            // LoadGpxFile is internal so it can also be called without the dialog.
            LoadGpxFile(dlg.FileName);
        }

        /// <summary>
        /// Writes the points of a GPX file onto a sheet named after it, once the licence has been
        /// checked and the file chosen
        /// </summary>
        internal void LoadGpxFile(string fileName) {
            try {
                // Creates a workbook when none is open, because createSheet needs one.
                if (Globals.ThisAddIn.Application.Workbooks.Count == 0) Globals.ThisAddIn.Application.Workbooks.Add();
                Microsoft.Office.Tools.Excel.Worksheet fsheet = null;
                GPXLoader loader = new GPXLoader();
                loader.loadGPX(fileName);
                if (loader.recs.Count > 0) {
                    // The sheet is named after the file without its extension and is cleared, so
                    // any earlier content of a sheet with that name is lost.
                    fsheet = myData.createSheet(Path.GetFileNameWithoutExtension(fileName));
                    fsheet.Cells.Clear();
                }
                // A file with no points writes nothing, as there is no sheet to write on.
                else
                    return;
                // Row 1 holds the headers. Column B stays empty.
                fsheet.Range["A1", Type.Missing].Value2 = "Evrovo Type";
                fsheet.Range["C1", Type.Missing].Value2 = "Latitude";
                fsheet.Range["D1", Type.Missing].Value2 = "Longitude";
                fsheet.Range["E1", Type.Missing].Value2 = "Elevation";
                fsheet.Range["F1", Type.Missing].Value2 = "Name";
                fsheet.Range["G1", Type.Missing].Value2 = "Time";
                // Record i goes to row i + 2. For example, the first record lands on row 2, and
                // 100 records fill rows 2 to 101.
                for (int i = 0; i < loader.recs.Count; i++) {
                    fsheet.Range["A" + (i + 2).ToString(), Type.Missing].Value2 = loader.recs[i].type;
                    fsheet.Range["C" + (i + 2).ToString(), Type.Missing].Value2 = loader.recs[i].lat;
                    fsheet.Range["D" + (i + 2).ToString(), Type.Missing].Value2 = loader.recs[i].lng;
                    fsheet.Range["E" + (i + 2).ToString(), Type.Missing].Value2 = loader.recs[i].ele;
                    fsheet.Range["F" + (i + 2).ToString(), Type.Missing].Value2 = loader.recs[i].name;
                    fsheet.Range["G" + (i + 2).ToString(), Type.Missing].Value2 = loader.recs[i].time;
                }

            }
            catch (System.Exception ex) {
                (new Utility.UnexpectedError("Unable to open gpx file", ex)).ShowDialog();
            }
        }

        /// <summary>
        /// The About button is hidden in the designer, and this handler does nothing.
        /// </summary>
        private void cmdAbout_Click(object sender, RibbonControlEventArgs e) {
        }

        /// <summary>
        /// copies the image
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdExportImage_Click(object sender, RibbonControlEventArgs e) {
            // captureImage leaves the map image on the clipboard, as the print handler shows by
            // reading it from there.
            Export.captureImage();
        }

        /// <summary>
        /// copies the map to microsoft word
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdCopyWord_Click(object sender, RibbonControlEventArgs e) {
            // Any failure while starting Word or pasting is swallowed without a message.
            try {
                Export.captureImage();
                // A new Word application is started. The image pasted there comes from the
                // clipboard, which captureImage has just filled.
                Microsoft.Office.Interop.Word.Application app = new Microsoft.Office.Interop.Word.Application();
                Microsoft.Office.Interop.Word.Documents books = app.Documents;
                Microsoft.Office.Interop.Word.Document book = books.Add();
                book.Range().PasteSpecial();
                // Word is made visible only after the paste, so the user sees a document that
                // already holds the map.
                app.Visible = true;
            }
            catch {
            }
        }

        /// <summary>
        /// prints the map
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdPrint_Click(object sender, RibbonControlEventArgs e) {
            Export.captureImage();
            // The clipboard image is the one that captureImage has just placed there.
            Bitmap bmp = (Bitmap)Clipboard.GetImage();
            Export.PrintBitmap(bmp);
        }

        /// <summary>
        /// copies the map to outlook
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdCopyOutlook_Click(object sender, RibbonControlEventArgs e) {
            try {
                // The image travels through a file: the clipboard image is saved as
                // EvrovoExport.png in the add-in path and attached from there. The same name is
                // overwritten on each export.
                Export.captureImage();
                Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MailItem msg = app.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);

                System.Drawing.Image img = Clipboard.GetImage();
                img.Save(AddInPaths.GetPath() + "\\EvrovoExport.png");
                msg.Attachments.Add(AddInPaths.GetPath() + "\\EvrovoExport.png");
                // The mail is saved before it is displayed. Errors are swallowed.
                msg.Save();
                
                msg.Display(Type.Missing);
            }
            catch {
            }
        }

        /// <summary>
        /// Only .png attachments are changed. The property is read as bytes, decoded as UTF-16
        /// text, upper-cased, encoded back and written to the same property.
        /// </summary>
        private void Item_AttachmentAdd(Microsoft.Office.Interop.Outlook.Attachment attachment, Microsoft.Office.Interop.Outlook.MailItem mailItem) {
            if (System.IO.Path.GetExtension(attachment.FileName) == ".png") {
                object o = attachment.PropertyAccessor.GetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x370E001F");
                o = System.Text.Encoding.Unicode.GetString((byte[])o);
                o = ((string)o).ToUpper();
                o = System.Text.Encoding.Unicode.GetBytes((string)o);
                attachment.PropertyAccessor.SetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x370E001F",(byte[])o);
            }
        }

        /// <summary>
        /// copies the map to powerpoint
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void cmdCopyPowerPoint_Click(object sender, RibbonControlEventArgs e) {
            // Errors from starting PowerPoint or building the slide are swallowed.
            try {
                Export.captureImage();
                // A new PowerPoint application is started. A single text-layout slide is
                // added, its first shape is given the title, and the clipboard image is pasted
                // onto it.
                Microsoft.Office.Interop.PowerPoint.Application powerPoint = new Microsoft.Office.Interop.PowerPoint.Application();
                Microsoft.Office.Interop.PowerPoint.Presentation objPres = powerPoint.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
                Microsoft.Office.Interop.PowerPoint.CustomLayout objLayout = objPres.SlideMaster.CustomLayouts[Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutText];
                Microsoft.Office.Interop.PowerPoint.Slide objSlide = objPres.Slides.AddSlide(1, objLayout);
                Microsoft.Office.Interop.PowerPoint.TextRange title = objSlide.Shapes[1].TextFrame.TextRange;
                title.Text = "Evrovo export";
                title.Font.Name = "Arial";
                title.Font.Size = 32;
                // Pastes with the default data type, not as a link and not as an icon.
                objSlide.Shapes.PasteSpecial(Microsoft.Office.Interop.PowerPoint.PpPasteDataType.ppPasteDefault, Microsoft.Office.Core.MsoTriState.msoFalse, "", 0, "", Microsoft.Office.Core.MsoTriState.msoFalse);
                
            }
            catch {
            }
        }

        private void cmdSavePdf_Click(object sender, RibbonControlEventArgs e) {
            try {
                // Any failure of the PDF export is swallowed without a message.
                Export.exportToPdf();
            }
            catch {
            }
        }

        /// <summary>
        /// Each dock handler only moves the pane. None of them changes the Checked state of the
        /// dock toggles. The four corner toggles are disabled in the designer and have no handlers.
        /// </summary>
        private void cmdDockLeft_Click(object sender, RibbonControlEventArgs e) {
            Globals.ThisAddIn.TaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft;
        }

        private void cmdDockRight_Click(object sender, RibbonControlEventArgs e) {
            Globals.ThisAddIn.TaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionRight;
        }
        private void cmdDockBottom_Click(object sender, RibbonControlEventArgs e) {
            Globals.ThisAddIn.TaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionBottom;
        }

        private void cmdDockFloat_Click(object sender, RibbonControlEventArgs e) {
            Globals.ThisAddIn.TaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionFloating;
        }

        private void cmdDockTop_Click(object sender, RibbonControlEventArgs e) {
            Globals.ThisAddIn.TaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionTop;
        }

        /// <summary>
        /// The designer wires this handler to the legend, pin label and pin tooltip toggles. It
        /// only reloads the map, so each of them takes effect through loadmap.
        /// </summary>
        private void cmdLegend_Click(object sender, RibbonControlEventArgs e) {
            loadmap();
        }

        private void btnGetPro_Click(object sender, RibbonControlEventArgs e) {
            // Unless the registration window is suppressed, the welcome window opens. Otherwise
            // the Get Pro window opens.
            if (!EvrovoSettings.Default.SuppressRegistrationWindow) {
                frmWelcomeToEvrovo myWin = new frmWelcomeToEvrovo(true);
                myWin.ShowDialog();
            }
            else {
                frmGetProVersion myWin = new frmGetProVersion();
                myWin.ShowDialog();
            }
        }

        private void cmdPrediction_Click(object sender, RibbonControlEventArgs e) {
            // Runs only the licence check, which shows its dialog when the check fails; the
            // returned value is not used.
            CheckLicense();
        }

        /// <summary>
        /// The auto-refresh toggle's state is read only by SaveSettings, stored as EvrovoAutoZoom.
        /// </summary>
        private void cmdToggleAutoMap_Click(object sender, RibbonControlEventArgs e) {
        }

        /// <summary>
        /// Disposes the designer's component container, if there is one, before the base ribbon.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Returns true only when the licence accepts the stored product key. Otherwise it shows
        /// the welcome window, or the expired dialog when the welcome window is suppressed, and
        /// returns false. Callers can therefore return silently, since the user has already been
        /// told.
        /// </summary>
        private bool CheckLicense()
        {
            if (!GalreBex.EvrovoLicense.license.IsLicensedForKey(EvrovoSettings.Default.ProductKey))
            {
                if (!EvrovoSettings.Default.SuppressWelcomeWindow)
                {
                    frmWelcomeToEvrovo welcomeEvrovo;
                    welcomeEvrovo = new frmWelcomeToEvrovo();
                    welcomeEvrovo.ShowDialog();
                    return false;
                }
                else
                {
                    frmExpired theDialog;
                    theDialog = new frmExpired();
                    theDialog.ShowDialog();
                    return false;
                }
            }
            return true;
        }
    }
}
