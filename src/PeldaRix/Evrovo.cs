/*
 * Hosts the map browser and its menus for the add-in, and turns menu clicks into calls on the
 * shared add-in state, the ribbon and the map object. The map context menu is rebuilt on every
 * open: the fixed items are synced from the ribbon toggles, and then map-type and layer entries
 * are appended. Toggle handlers flip the ribbon's checked state before reloading the map, so the
 * ribbon stays the single source for those switches. Selection actions are gated by row limits for
 * the Lite and Viewer versions. Capture, print and Word export all go through the clipboard, so
 * the image must be captured before it is read back or pasted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using BingMaps;
using Evrovo;
using Evrovo.Utility;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Office.Interop.Word;


namespace PeldaRix
{
    public partial class Evrovo : UserControl
    {
        public Evrovo()
        {
            // Must run first, since every control touched below is created here.
            InitializeComponent();

            // Wired here rather than in the designer, so the limit check runs on mouse down before
            // the Select drop-down opens.
            selectMenuItem.MouseDown += new MouseEventHandler(selectMenuItem_MouseDown);

            menuPanel.Visible = false;
            mainMenuStrip.Visible = false;
            
            //Enlarge the map size so we don't see long/lat data.
            MapBrowser.Width += MapBrowser.Left * 2;
            // Width is grown before Left is reset, because it reads the old Left. With the
            // designer values (Left 3, width 394), the width becomes 400.
            MapBrowser.Left = 0;
            // Height is grown before Top is reset for the same reason: with Top 26 and height 544
            // it becomes 580, so the browser overflows the bottom edge.
            MapBrowser.Height += MapBrowser.Top + 10;
            MapBrowser.Top = 0;

            //Turn off right click contextmenu.  This would look messy.
            MapBrowser.IsWebBrowserContextMenuEnabled = false;
        }

        /// <summary>
        /// Shows the same upgrade prompt as selectionMenuItem_Click when the version's row limit is
        /// exceeded; otherwise it does nothing.
        /// </summary>
        private void selectMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            //Limit check
            EvrovoDataTables evrovoDataTables = new EvrovoDataTables();
            // Lite allows up to 300 rows and Viewer up to 100 in total. Any other version, or a
            // count at or under the limit, skips the prompt.
            if ((Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite && evrovoDataTables.TotalRowCount > 300) ||
                    (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer && evrovoDataTables.TotalRowCount > 100))
            {
                //Since Lite doesn't add datatables, we need to present an upgrade message if they have too many.
                string msg = WorksheetRangeUtility.GetString(11237);
                msg = msg.Replace(WorksheetRangeUtility.GetString(10493), Globals.ThisAddIn.prodVersionName());
                // The placeholder is replaced with the limit for the current version, formatted
                // with a resource format string.
                msg = msg.Replace(WorksheetRangeUtility.GetString(7113), (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite ? 300 : 100).ToString(WorksheetRangeUtility.GetString(19)));
                if (MessageBox.Show(msg, WorksheetRangeUtility.GetString(46), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Opens the resource target through the shell only when the user answers Yes.
                    Process.Start(WorksheetRangeUtility.GetString(11109));
                }
                return;
            }
        }

        /// <summary>
        /// Stores the current Latitude and Longitude as a Document Property
        /// </summary>
        void copyLocationMenuItem_Click(object sender, EventArgs e)
        {
            // Stores Globals.ThisAddIn.CurLatLng as it stands, under a resource-string property
            // name.
            global::Evrovo.Utility.Utility.SetDocumentProperty(WorksheetRangeUtility.GetString(7), Globals.ThisAddIn.CurLatLng);
        }
        /// <summary>
        /// Turns on the pin selection tool
        /// </summary>
        void enableSelectionMenuItem_Click(object sender, EventArgs e)
        {
            Globals.ThisAddIn.evrovoMap.EnablePinSelection();
        }
        /// <summary>
        /// Disables the pin selection tool
        /// </summary>
        void disableSelectionMenuItem_Click(object sender, EventArgs e)
        {
            Globals.ThisAddIn.evrovoMap.DisablePinSelection();
        }

        void bingKeyButton_Click(object sender, EventArgs e)
        {
            BingMapsConfiguration bmLoginForm = new BingMapsConfiguration();
            if (bmLoginForm.ShowDialog() == DialogResult.OK)
            {
                BMSettings bmSettings = BMSettings.Load();
                // An empty stored key falls back to BMSettings.EvrovoKey, so the built-in key is
                // tested when the user saved none. The button is hidden only when the check
                // passes.
                if (bingstuff.CheckKey(bmSettings.MapKey != "" ? bmSettings.MapKey : BMSettings.EvrovoKey))
                {
                    bingKeyButton.Visible = false;
                }
            }
            // Runs whether the dialog returned OK or not.
            bmLoginForm.Dispose();
        }
        
        /// <summary>
        /// Checks the validity of the key and the current map type and shows or hides the button accordingly
        /// </summary>
        public void ValidateBingMap()
        {
            // The key is checked only when the active provider's name matches the resource string.
            // For any other provider the button stays hidden.
            if (Globals.ThisAddIn.mapProvider.Name == WorksheetRangeUtility.GetString(5295))
            {
                BMSettings bmSettings = BMSettings.Load();
                // An empty stored key hides the button; it is shown only for a non-empty key that
                // fails the check.
                if (bmSettings.MapKey != "" && !bingstuff.CheckKey(bmSettings.MapKey))
                {
                    this.bingKeyButton.Visible = true;
                }
                else
                {
                    this.bingKeyButton.Visible = false;
                }
            }
            else
            {
                this.bingKeyButton.Visible = false;
            }
        }

        void copyImageMenuItem_Click(object sender, EventArgs e)
        {
            Export.captureImage();
        }
        /// <summary>
        /// Prints the given bitmap.
        /// </summary>
        void PrintBitmap(Bitmap bitmap)
        {
            // A fresh document and dialog are built on each call, separate from the designer's
            // printDocument and printDialog fields.
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrintPage += (sender, args) =>
            {
                // Draws the bitmap once at the graphics origin. Setting HasMorePages to false
                // makes it a single-page job, however large the image is.
                args.Graphics.DrawImage(bitmap, Point.Empty);
                args.HasMorePages = false;
            };
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = printDocument;
            // Nothing prints if the dialog is cancelled.
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDocument.Print();
            }
        }
        void printMenuItem_Click(object sender, EventArgs e)
        {
            // Capture must come first, because the bitmap is then read back from the clipboard.
            Export.captureImage();
            Bitmap bitmap = (Bitmap)Clipboard.GetImage();
            // Printing goes through Export.PrintBitmap, not the PrintBitmap method of this
            // control.
            Export.PrintBitmap(bitmap);
        }
        void captureMenuItem_Click(object sender, EventArgs e)
        {
            Export.captureImage();
        }
        void exportWordMenuItem_Click(object sender, EventArgs e)
        {
            //Copy the map image to the clipboard
            Export.captureImage();

            //Create new word application
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();
            // wrap all Nothing for optional parameters
            Microsoft.Office.Interop.Word.Documents wordDocs = wordApp.Documents;
            // Missing.Value fills each optional COM parameter, so Word uses its defaults for the
            // new document.
            Microsoft.Office.Interop.Word.Document wordDoc = null;
            wordDoc = wordDocs.Add(Missing.Value, Missing.Value, Missing.Value, Missing.Value);

            Microsoft.Office.Interop.Word.Range Rng;
            object missType = Type.Missing;

            // Passing Missing for both ends yields the document's whole range, which is empty in a
            // new document, so the paste goes at the start.
            Rng = wordDoc.Range(missType, missType);
            object iconIndex = Missing.Value;
            object link = Missing.Value;
            object placement = Missing.Value;
            object displayAsIcon = Missing.Value;
            object dataType = Missing.Value;
            object iconFileName = Missing.Value;
            object iconLabel = Missing.Value;
            // Pastes whatever captureImage put on the clipboard, with every paste option left at
            // its default.
            Rng.PasteSpecial(ref iconIndex, ref link, ref placement, ref displayAsIcon, ref dataType, ref iconFileName, ref iconLabel);

            // Word is shown only after the paste has finished.
            wordApp.Visible = true;
        }
        
        /// <summary>
        /// Shows the context menu at a specific point
        /// </summary>
        /// <param name="x">Point x</param>
        /// <param name="y">Point y</param>
        public void ShowContextMenu(int x, int y)
        {
            // x and y are relative to this control, so they are converted to screen coordinates
            // before showing the menu.
            mapContextMenu.Show(this.PointToScreen(new Point(x, y)));
        }
        
        void mapContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu checks mirror the ribbon toggles. The click handlers depend on this,
            // because they set the ribbon to the inverse of these checks.
            showPinsMenuItem.Checked = Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked;
            labelsMenuItem.Checked = Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked;
            clusterMenuItem.Checked = Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked;
            heatmapMenuItem.Checked = Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked;
            // Labels and clustering entries are shown only while pins are shown.
            labelsMenuItem.Visible = clusterMenuItem.Visible = showPinsMenuItem.Checked;

            if (Globals.ThisAddIn.evrovoMap.IsDrawingSelection)
            {
                // selectionMenuItem_Click compares this text with GetString(159) to pick between
                // enabling and disabling, so the label set here controls what the next click does.
                selectionMenuItem.Text = WorksheetRangeUtility.GetString(140);
            }
            else
            {
                selectionMenuItem.Text = WorksheetRangeUtility.GetString(159);
            }

            // The designer adds 10 fixed items. Anything past them was appended by an earlier open
            // and is removed here, so entries don't pile up.
            while (mapContextMenu.Items.Count > 10)
            {
                mapContextMenu.Items.RemoveAt(mapContextMenu.Items.Count - 1);
            }
            //Available Map types
            List<string> MapTypes = Globals.ThisAddIn.evrovoMap.AvailableMapTypes;
            // With a null list, no map-type submenu or its separator is added.
            if (MapTypes != null)
            {
               ToolStripMenuItem menuItem = new ToolStripMenuItem(WorksheetRangeUtility.GetString(162));
               for (int i = 0; i < MapTypes.Count; i++)
               {
                    ToolStripMenuItem menuChild = new ToolStripMenuItem(MapTypes[i]);
                    // Only the entry equal to the current map type is checked. The Tag holds the
                    // index, but the click handler reads the Text.
                    menuChild.Checked = Globals.ThisAddIn.evrovoMap.CurrentMapType == MapTypes[i];
                    menuChild.Tag = i;
                    menuChild.Click += new System.EventHandler(mapTypeMenuItem_Click);
                    menuItem.DropDownItems.Add(menuChild);
               }

               mapContextMenu.Items.Add(new ToolStripSeparator());
               mapContextMenu.Items.Add(menuItem);
            }
            
            //Add Layers
            EvrovoDataTables currentTables = new EvrovoDataTables();
            if (currentTables.Count > 0)
            {
                mapContextMenu.Items.Add(new ToolStripSeparator());
                
                for (int i = 0; i < currentTables.Count; i++)
                {
                    // At most 16 rows follow the separator. With 16 tables, all 16 are listed.
                    // With 17, indexes 0 to 14 are listed, and at index 15 the manage-layers item
                    // is added and the loop stops.
                    if (i > 15 || i == 15 && currentTables.Count > 16)
                    {
                        ToolStripMenuItem menuManageLayers = new ToolStripMenuItem(WorksheetRangeUtility.GetString(184));
                        // Marks the manage-layers entry, which layerMenuItem_Click handles before
                        // treating the Tag as a layer index.
                        menuManageLayers.Tag = 999;
                        menuManageLayers.Click += new EventHandler(layerMenuItem_Click);

                        mapContextMenu.Items.Add(menuManageLayers);
                        break;
                    }
                    ToolStripMenuItem menuChild = new ToolStripMenuItem(currentTables[i].name);
                    // The Tag is the table's position, which layerMenuItem_Click uses to index a
                    // freshly loaded EvrovoDataTables.
                    menuChild.Tag = i;
                    menuChild.Checked = currentTables[i].enabled;
                    menuChild.Click += new EventHandler(layerMenuItem_Click);
                    mapContextMenu.Items.Add(menuChild);
                }
            }
        }
        void mapTypeMenuItem_Click(object sender, EventArgs e)
        {
            //change map type and refresh the map.
            Globals.ThisAddIn.evrovoMap.CurrentMapType = (sender as ToolStripMenuItem).Text;
            // The map type is set from the clicked item's Text before the ribbon redraws the map.
            Globals.Ribbons.EvrovoRibbon.RefreshMap();
        }
        void layerMenuItem_Click(object sender, EventArgs e)
        {
            //Layer Items... If a layer tag is "999" then it's the open manage data item..
            if ((sender as ToolStripMenuItem).Tag.ToString() == WorksheetRangeUtility.GetString(95))
            {
                // This entry only opens the manage-data window; no layer is changed.
                Globals.Ribbons.EvrovoRibbon.OpenManageDataWindow();
                return;
            }


            EvrovoDataTables datatables = new EvrovoDataTables();
            // Assumes the tables load in the same order as when the menu was built, so the Tag
            // index still points to the same layer.
            EvrovoDataTable table = datatables[(int)((sender as ToolStripMenuItem).Tag)];
            // The new state is the inverse of the item's check, which was set from the table's
            // enabled flag when the menu opened.
            table.enabled = !(sender as ToolStripMenuItem).Checked;
            // Saved before the refresh, so the redraw sees the toggled layer.
            table.Save();

            //Autozoom to the map if user preference
            if (EvrovoSettings.Default.AutoZoomMap)
            {
                // CurLatLng is set to a resource value when the auto-zoom setting is on, before
                // the refresh.
                Globals.ThisAddIn.CurLatLng = WorksheetRangeUtility.GetString(20);
            }
            //Autozoom End

            Globals.Ribbons.EvrovoRibbon.RefreshMap();
            // Every layer change ends any pin selection in progress.
            DisableSelection();
        }

        void labelsMenuItem_Click(object sender, EventArgs e)
        {
            // The ribbon toggle is set to the inverse of the menu check, which mirrors it, and
            // then the map is reloaded with the new label state.
            Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked = !this.labelsMenuItem.Checked;
            Globals.Ribbons.EvrovoRibbon.loadmap();
            DisableSelection();


        }
        void clusterMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the ribbon's cluster toggle and applies it through toggleClusters, without a
            // full reload.
            Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked = !this.clusterMenuItem.Checked;
            Globals.Ribbons.EvrovoRibbon.toggleClusters();
            DisableSelection();
        }
        void showPinsMenuItem_Click(object sender, EventArgs e)
        {
            Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked = !this.showPinsMenuItem.Checked;
            // Labels and clustering are shown only when pins end up on, matching the rule used
            // when the menu opens.
            labelsMenuItem.Visible = clusterMenuItem.Visible = !showPinsMenuItem.Checked;
            // Applies the ribbon's new pin state, then reloads the map.
            Globals.Ribbons.EvrovoRibbon.ShowPins(Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked);
            Globals.Ribbons.EvrovoRibbon.loadmap();
            DisableSelection();
        }
        void heatmapMenuItem_Click(object sender, EventArgs e)
        {
            Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked = !this.heatmapMenuItem.Checked;
            // This visibility is keyed to the heatmap check as it was before the click.
            labelsMenuItem.Visible = clusterMenuItem.Visible = this.heatmapMenuItem.Checked;
            // Pins are hidden when the heatmap is turned on and shown again when it is turned off.
            Globals.Ribbons.EvrovoRibbon.ShowPins(!Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked);
            Globals.Ribbons.EvrovoRibbon.loadmap();
            DisableSelection();
        }
        void selectionMenuItem_Click(object sender, EventArgs e)
        {
            //Limit check
            EvrovoDataTables evrovoDataTables;
            // The row-count check applies only to the Lite and Viewer versions; others go straight
            // to the toggle.
            if (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite || Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer)
            {
                evrovoDataTables = new EvrovoDataTables();
                // Lite is limited to 300 rows and Viewer to 100, counted across all data tables.
                // Going over shows the upgrade prompt and cancels the selection change.
                if ((Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite && evrovoDataTables.TotalRowCount > 300) ||
                        (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Viewer && evrovoDataTables.TotalRowCount > 100))
                {
                    //Since Lite doesn't add datatables, we need to present an upgrade message if they have too many.
                    string msg = WorksheetRangeUtility.GetString(11237);
                    msg = msg.Replace(WorksheetRangeUtility.GetString(10493), Globals.ThisAddIn.prodVersionName());
                    msg = msg.Replace(WorksheetRangeUtility.GetString(7113), (Globals.ThisAddIn.CurrentVersion == ThisAddIn.EvrovoVersion.Lite ? 300 : 100).ToString(WorksheetRangeUtility.GetString(19)));
                    if (MessageBox.Show(msg, WorksheetRangeUtility.GetString(46), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start(WorksheetRangeUtility.GetString(11109));
                    }
                    return;
                }
                //Limit check End
            }

            ToolStripMenuItem menuitem = (ToolStripMenuItem)sender;
            // The item's text, set in mapContextMenu_Opening, decides the action: the
            // GetString(159) label enables selection, and any other label disables it.
            if (menuitem.Text == WorksheetRangeUtility.GetString(159))
            {
                Globals.ThisAddIn.evrovoMap.EnablePinSelection();
            }
            else
            {
                DisableSelection();

            }
        }
        /// <summary>
        /// Shared by the toggle handlers, so changing layers, labels, clusters, pins or the heatmap
        /// ends any selection in progress.
        /// </summary>
        private void DisableSelection()
        {
            Globals.ThisAddIn.evrovoMap.DisablePinSelection();
        }
        void zoomInMenuItem_Click(object sender, EventArgs e)
        {
            Globals.ThisAddIn.evrovoMap.Zoom(ZoomMethod.ZoomIn);
        }
        void zoomOutMenuItem_Click(object sender, EventArgs e)
        {
            Globals.ThisAddIn.evrovoMap.Zoom(ZoomMethod.ZoomOut);
        }
        void zoomAllMenuItem_Click(object sender, EventArgs e)
        {
            // Called with no zoom method, unlike the zoom-in and zoom-out items.
            Globals.ThisAddIn.evrovoMap.Zoom();
        }
        void dropPinMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is added when no drop location has been recorded.
            if (Globals.ThisAddIn.dropPinLocation.IsEmpty)
                return;

            EvrovoDataTables dataTables = Globals.ThisAddIn.evrovoMap.DataTables;

            Excel.Worksheet worksheet;
            try
            {
                // Indexing a worksheet that doesn't exist throws through COM, so the catch below
                // creates it instead.
                worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[WorksheetRangeUtility.GetString(152)];

            }
            catch (System.Exception) //if it doesn't exist work around.  sheet is already created when user clicks add new pin.
            {
                // The new sheet is named after the pin table, and its first column is widened to
                // 14 characters.
                worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                worksheet.Name = WorksheetRangeUtility.GetString(152);
                ((Excel.Range)worksheet.Columns.get__Default(1, Missing.Value)).ColumnWidth = 14;
            }

            int firstFreeRow;

            //See if table exists in the data tables xml...
            EvrovoDataTable dataTable = dataTables.Find(WorksheetRangeUtility.GetString(152));
            // A new table uses column 0 for the label, 1 for latitude and 2 for longitude,
            // matching the three headings written in row 1.
            if (dataTable == null)
            {
                //Add new table data
                dataTable = new EvrovoDataTable();
                dataTables.Add(dataTable);
                dataTable.name = dataTable.sheet = WorksheetRangeUtility.GetString(152);
                dataTable.PinIcon = EvrovoSettings.Default.DefaultPin;
                dataTable.LabelFieldId = 0;
                dataTable.latFieldId = 1;
                dataTable.lngFieldId = 2;
                dataTable.InfoboxColumns = WorksheetRangeUtility.GetString(191);
                dataTable.firstRowHeadings = true;

                //Add Headings
                worksheet.Cells[1, 1] = WorksheetRangeUtility.GetString(14);
                worksheet.Cells[1, 2] = WorksheetRangeUtility.GetString(36);
                worksheet.Cells[1, 3] = WorksheetRangeUtility.GetString(37);

                //Insert new table after the first row
                firstFreeRow = 2;
                // Row 1 holds the headings, so the first pin goes in row 2, and the range is set
                // from a resource string.
                dataTable.dataRange = WorksheetRangeUtility.GetString(163);
            }
            else //edit range
            {
                // The range must look like "$A$1:$C$5". Splitting on ':' gives the end "$C$5", and
                // splitting that on '$' gives "", "C" and "5", so the new row is 6.
                string[] RowColSplitter = dataTable.dataRange.Split(':');
                string[] RowSignSplitter = RowColSplitter[1].Split('$');

                //Get last row and add new row to the end...
                firstFreeRow = Convert.ToInt32(RowSignSplitter[2]) + 1;

                //Save new range...
                dataTable.dataRange = RowColSplitter[0] + WorksheetRangeUtility.GetString(30) + RowSignSplitter[1] + WorksheetRangeUtility.GetString(5) + firstFreeRow;

                //Clear out data just in case
                dataTable.DataItems.Clear();
            }
            // Saved before the cells are written, so the stored range already includes the new
            // row.
            dataTables.Save();

            //Create name label
            string name_label = WorksheetRangeUtility.GetString(38) + (firstFreeRow - 1);

            //Add new row
            worksheet.Cells[firstFreeRow, 1] = name_label;
            // Columns 2 and 3 hold latitude and longitude, matching latFieldId 1 and lngFieldId 2.
            worksheet.Cells[firstFreeRow, 2] = Globals.ThisAddIn.dropPinLocation.Latitude;
            worksheet.Cells[firstFreeRow, 3] = Globals.ThisAddIn.dropPinLocation.Longitude;

            //Add pin to current cluster or not depending on the menu setting...
            EvrovoMapItemIdentifier itemidentifier = new EvrovoMapItemIdentifier(WorksheetRangeUtility.GetString(152), firstFreeRow - 1);
            // The identifier uses firstFreeRow - 1, so the data row is counted from 1 below the
            // heading (row 2 gives 1), matching the number in the label. The label is passed only
            // while the ribbon's pin-label toggle is checked; otherwise an empty string is passed.
            Globals.ThisAddIn.evrovoMap.DropPin(itemidentifier, dataTable.PinIcon, Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked ? name_label : "", Globals.ThisAddIn.dropPinLocation);
        }
    }
}
