/*
 * Exposes the map pane to COM callers such as macros, as properties and methods that read and
 * drive the add-in's ribbon controls and task pane. Most getters return the state of a ribbon
 * control, and most setters change that control and, where needed, call the ribbon method that
 * applies the change. The map view is held in one shared string, ThisAddIn.CurLatLng, as
 * "lat|lng|zoom"; ZoomLevel, SetMapPosition and CenterMap all read or rewrite it. CenterMap and
 * SetBestZoomLevel first scan the visible rows of enabled datasets for their bounding box.
 * SaveImage waits for the map page, captures it through the clipboard and writes it to a file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, and ComVisible makes
    /// the type reachable from COM.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Map
    {
        public bool Visible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The map's visibility is the ribbon toggle's checked state, so the ribbon and
                // this property never disagree.
                return Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The checkbox is set first because ToggleMap is then called to apply it, the same
                // sequence that Show and Hide use.
                Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked = value;
                Globals.Ribbons.EvrovoRibbon.ToggleMap();
            }
        }

        public bool ShowPins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Globals.Ribbons.EvrovoRibbon.cmdTogglePins.Checked = value;
                // Besides updating the checkbox, the setter calls the ribbon so the pins are shown
                // or hidden at once.
                Globals.Ribbons.EvrovoRibbon.ShowPins(value);
            }
        }

        public bool ShowHeatmap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Globals.Ribbons.EvrovoRibbon.cmdToggleHeatmap.Checked = value;
                // Turning the heatmap on calls ShowPins(false), and turning it off calls
                // ShowPins(true), so the pins and the heatmap are not shown together.
                Globals.Ribbons.EvrovoRibbon.ShowPins(!value);
            }
        }

        public bool PinClustering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The chained assignment gives the add-in's Clustering flag and the ribbon
                // checkbox the same value.
                Globals.Ribbons.EvrovoRibbon.cmdToggleCluster.Checked = Globals.ThisAddIn.Clustering = value;
            }
        }

        public bool PinLabels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Globals.Ribbons.EvrovoRibbon.cmdTogglePinLabels.Checked = value;
            }
        }

        public bool AutoRefresh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Globals.Ribbons.EvrovoRibbon.cmdToggleAutoMap.Checked = value;
            }
        }

        public int HeatmapSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The size is parsed from the label text of the selected dropdown item.
                return Convert.ToInt32(Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItem.Label);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Values outside 1 to 7 are ignored without an error, leaving the current
                // selection unchanged.
                if (value < 1 || value > 7)
                    return;

                // The 1-based value becomes a 0-based item index, so a size of 3 selects item 2.
                Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex = value - 1;
            }
        }

        public int HeatmapIntensity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Convert.ToInt32(Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.SelectedItem.Label);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // As with HeatmapSize, an out-of-range value does nothing, and a value of 1 to 7
                // selects index value-1.
                if (value < 1 || value > 7)
                    return;

                Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.SelectedItemIndex = value - 1;
            }
        }

        public int DockPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (int)Globals.ThisAddIn.TaskPaneValue.DockPosition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only 0 to 4 are cast to MsoCTPDockPosition, and any other number is ignored.
                if (value < 0 || value > 4)
                    return;

                Globals.ThisAddIn.TaskPaneValue.DockPosition = (Microsoft.Office.Core.MsoCTPDockPosition)value;
            }
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.ThisAddIn.TaskPaneValue.Width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A pane docked at the top or bottom takes its width from the window, so a width
                // set in that state is skipped.
                if (Globals.ThisAddIn.TaskPaneValue.DockPosition != Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionTop && Globals.ThisAddIn.TaskPaneValue.DockPosition != Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionBottom)
                    Globals.ThisAddIn.TaskPaneValue.Width = value;
            }
        }

        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Globals.ThisAddIn.TaskPaneValue.Height;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A height set while the pane is docked left or right is skipped in the same way.
                if (Globals.ThisAddIn.TaskPaneValue.DockPosition != Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft && Globals.ThisAddIn.TaskPaneValue.DockPosition != Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionRight)
                    Globals.ThisAddIn.TaskPaneValue.Height = value;
            }
        }

        public int ZoomLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // CurLatLng is kept as "lat|lng|zoom", and the zoom is the text after the last
                // pipe. With no zoom ("All" or empty: fit to the items) it is 1, the lowest the
                // setter allows.
                int index = Globals.ThisAddIn.CurLatLng.LastIndexOf("|") + 1;
                int zoom;
                return int.TryParse(Globals.ThisAddIn.CurLatLng.Substring(index), out zoom) ? zoom : 1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The zoom is clamped to 1 to 20, so 25 becomes 20 and 0 becomes 1.
                int zoom = value < 1 ? 1 : (value > 20 ? 20 : value);
                // Everything up to and including the last pipe is kept, and only the trailing
                // zoom is replaced.
                int index = Globals.ThisAddIn.CurLatLng.LastIndexOf("|") + 1;
                // If the string has no pipe, index is 0 and the whole string is replaced by the
                // zoom alone.
                Globals.ThisAddIn.CurLatLng = Globals.ThisAddIn.CurLatLng.Substring(0, index) + zoom;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMapPosition(string lattidue, string longitude)
        {
            // The coordinates are joined as given, without parsing, and the current ZoomLevel is
            // appended so the zoom is kept.
            Globals.ThisAddIn.CurLatLng = lattidue + "|" + longitude + "|" + ZoomLevel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CentreMap()
        {
            // Both spellings are offered to callers, and they share one implementation.
            CenterMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CenterMap()
        {
            float startLat;
            float maxLat;
            float startLng;
            float maxLng;

            this.GetGeoExtentOfVisiblePoints(out startLat, out maxLat, out startLng, out maxLng);
           
            // At zoom 17 the offset is 0.000375 degrees, and it doubles for each level below 17,
            // so zoom 15 gives 0.0015; at zoom 17 or above the loop does not run.
            float coords = 0.000375f;

            for (int i = 17; i > ZoomLevel; i--)
            {
                coords *= 2;
            }

            // Raising the lower latitude by the offset moves the midpoint north by half of it, as
            // long as the lower latitude stays below maxLat.
            startLat += coords;

            float midLat = startLat + Math.Abs(maxLat - startLat)/2;

            float midLng = startLng + Math.Abs(maxLng - startLng)/2;

            // The centre is written with the current zoom, so calling SetBestZoomLevel first
            // centres the map at the zoom that was just chosen.
            Globals.ThisAddIn.CurLatLng = midLat + "|" + midLng + "|" + ZoomLevel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBestZoomLevel()
        {
            float startLat;
            float maxLat;
            float startLng;
            float maxLng;

            this.GetGeoExtentOfVisiblePoints(out startLat, out maxLat, out startLng, out maxLng);

            float lngDiff = Math.Abs(maxLng - startLng);
            float latDiff = Math.Abs(maxLat - startLat);

            int zoomX = 17;
            // At zoom 17 a longitude span of Width/100000 degrees fits, and each halving of the
            // zoom doubles that span. With Width 400 the fit starts at 0.004; a span of 0.01 takes
            // two doublings (0.008, then 0.016), which gives zoom 15.
            double coords = Convert.ToDouble(this.Width) / 100000.0;

            while (lngDiff > coords)
            {
                coords *= 2;
                zoomX--;
            }

            int zoomY = 17;
            // Latitude uses the pane Height with a divisor of 165000, in the same way.
            coords = Convert.ToDouble(this.Height) / 165000.0;

            while (latDiff > coords)
            {
                coords *= 2;
                zoomY--;
            }

            // The smaller zoom, the more zoomed-out one, is used so that both spans fit, and the
            // ZoomLevel setter then clamps it to 1 to 20.
            this.ZoomLevel = (zoomY < zoomX) ? zoomY : zoomX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetGeoExtentOfVisiblePoints(out float startLat, out float maxLat, out float startLng, out float maxLng)
        {
            // These sentinels are returned unchanged if no row parses, leaving the minimum above
            // the maximum.
            startLat = 999;
            maxLat = -999;
            startLng = 999;
            maxLng = -999;
            float latValue;
            float lngValue;

            // The extents are accumulated across all enabled datasets, so the box covers every one
            // of them.
            foreach (var dataset in new EvrovoDataTables())
            {
                if (dataset.enabled)
                {
                    for (int i = 1; i <= Globals.ThisAddIn.Application.ThisWorkbook.Worksheets.Count; i++)
                    {
                        Worksheet ws = Globals.ThisAddIn.Application.ThisWorkbook.Worksheets[i];
                        // Sheet names are compared case-insensitively, and the break below means
                        // only the first matching sheet is read.
                        if (ws.Name.ToLower() == dataset.sheet.ToLower())
                        {
                            // SpecialCells keeps only the visible cells, so hidden or filtered-out
                            // rows do not widen the box. The result can be non-contiguous, which
                            // is why it is walked by Areas.
                            Microsoft.Office.Interop.Excel.Range range = ws.Range[dataset.dataRange].SpecialCells(XlCellType.xlCellTypeVisible, System.Reflection.Missing.Value);

                            foreach (Microsoft.Office.Interop.Excel.Range area in range.Areas)
                            {
                                foreach (Microsoft.Office.Interop.Excel.Range row in area.Rows)
                                {
                                    // For example, a data range that starts in column C with
                                    // latFieldId 4 reads Cells[3], which is column E. An empty
                                    // cell becomes "" and fails to parse.
                                    latValue = 0;
                                    lngValue = 0;

                                    // Field ids are zero-based sheet columns and Cells is 1-based
                                    // from the row's first column. Rows whose lat or lng is
                                    // missing or not a number are skipped.
                                    if (float.TryParse("" + row.Cells[dataset.latFieldId + 2 - row.Column].Value, out latValue) && float.TryParse("" + row.Cells[dataset.lngFieldId + 2 - row.Column].Value, out lngValue))
                                    {
                                        if (latValue < startLat) startLat = latValue;

                                        if (latValue > maxLat) maxLat = latValue;

                                        if (lngValue < startLng) startLng = lngValue;

                                        if (lngValue > maxLng) maxLng = lngValue;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Refresh()
        {
            // All of these simple commands pass straight to the ribbon, so their behaviour is the
            // ribbon's.
            Globals.Ribbons.EvrovoRibbon.RefreshMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show()
        {
            Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked = true;
            Globals.Ribbons.EvrovoRibbon.ToggleMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Hide()
        {
            Globals.Ribbons.EvrovoRibbon.cmdToggleMap.Checked = false;
            Globals.Ribbons.EvrovoRibbon.ToggleMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveSettings()
        {
            Globals.Ribbons.EvrovoRibbon.SaveSettings();
        }

        /// <summary>
        /// Pumps messages until the map browser reports Complete; it stops after 10 seconds, so a
        /// page that never completes does not hang the caller.
        /// </summary>
        internal static void WaitForMapPage()
        {
            DateTime loading = DateTime.Now;
            // The loop ends when the browser is Complete or when ten seconds have passed since the
            // start. Each pass pumps messages so the page can go on loading, then sleeps 10 ms.
            while (Globals.ThisAddIn.TaskPaneControl1.MapBrowser.ReadyState != WebBrowserReadyState.Complete && DateTime.Now.AddSeconds(-10) < loading)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveImage(string filename, EvrovoImageFormat format = EvrovoImageFormat.Jpeg, int quality = 50, int delay = 1)
        {
            try
            {
                // A hidden map has nothing to capture, so no file is written and no error is
                // raised.
                if (this.Visible == false)
                    return;

                // The capture waits for the map page to load.
                WaitForMapPage();

                // A negative delay is treated as 0, and quality is clamped to the 1 to 100 range
                // of the encoder's Quality parameter.
                delay = (delay < 0) ? 0 : delay;
                quality = (quality < 1) ? 1 : ((quality > 100) ? 100 : quality);
                DateTime start = DateTime.Now;

                // This loop pumps messages for delay seconds with no sleep, giving the map time to
                // draw before the capture.
                while (DateTime.Now.AddSeconds(-delay) < start)
                    System.Windows.Forms.Application.DoEvents();

                Export.captureImage();

                // The capture is read back from the clipboard, where Export.captureImage is
                // expected to place it.
                Bitmap img = (Bitmap)Clipboard.GetImage();

                EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                EncoderParameters encoderParams = new EncoderParameters(1);
                encoderParams.Param[0] = qualityParam;

                ImageCodecInfo info = GetImageEncodersInfo(ImageFormat.Jpeg);

                // The using blocks dispose of the bitmap and the encoder parameters once the file
                // is saved, and also if the save throws.
                using (img)
                using (encoderParams)
                    img.Save(filename, info, encoderParams);
            }
            catch (Exception)
            {
                // The macro caller gets the error, so it knows no file was written.
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ImageCodecInfo GetImageEncodersInfo(ImageFormat format)
        {
            // List.Find returns the first encoder whose FormatID matches the format's Guid, or
            // null if none does.
            return ImageCodecInfo.GetImageEncoders().ToList().Find(delegate(ImageCodecInfo ici)
            {
                return ici.FormatID == format.Guid;
            });
        }
    }
}
