/*
 * Builds an HTML and JavaScript map page as text from a set of data tables and map options, shows
 * it in a Windows Forms WebBrowser and can save the same text to a file. CreateMap drives the
 * build by appending the init header, header, pin selection block, one body (plain pins, clusters
 * or heatmap) and the footer to a single StringBuilder, in that order. The object registers itself
 * as the browser's ObjectForScripting, so script in the page can call its public callback methods,
 * which turn page actions into .NET events. In the other direction, the Zoom, heatmap and pin
 * methods call page functions through InvokeScript. MapBrowser must be set before any of this,
 * callbacks resolve item ids against the tables stored by the last CreateMap, and item moves are
 * buffered and raised together through a 300 ms timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Evrovo;
using EvrovoUtility = Evrovo.Utility.Utility;

namespace PeldaRix
{
    /// <summary>
    /// Map provider that renders the data tables into an OpenLayers page hosted in a web browser control.
    /// </summary>
    [ComVisible(true)]
    public class OpenLayers : IEvrovoMap
    {
        /// <summary>
        /// Host of the generated page; CreateMap and every InvokeScript call dereference it, so
        /// MapBrowser has to be assigned before either is used.
        /// </summary>
        private WebBrowser mapBrowser;
        /// <summary>
        /// Tables from the last CreateMap or the DataTables setter; every callback that builds an
        /// EvrovoMapItem from an id passes these tables along with it.
        /// </summary>
        private EvrovoDataTables dataTables;
        /// <summary>
        /// Set by CreateMap to the caller's options, or to new defaults when the caller passes
        /// null, so the page builders that read it get a non-null value during a build.
        /// </summary>
        private EvrovoMapOptions options;
        /// <summary>
        /// Loaded in the constructor so the map type properties work before any build, and loaded
        /// again at the start of each CreateMap so changed settings apply to the next page.
        /// </summary>
        private OLSettings settings;
        /// <summary>
        /// Item total captured once per CreateMap; the header writes it into the page and the
        /// footer chooses its initial view by whether it is zero, one or more.
        /// </summary>
        private int itemCount;
        /// <summary>
        /// Stays null until a caller sets it; the CurrentMapType getter then falls back to the
        /// settings default, while part of CreateHeader reads this field directly and sees the
        /// null.
        /// </summary>
        private string currentMapType;
        /// <summary>
        /// Largest heatmap value, refreshed only on heatmap builds, just before CreateHeatmapBody
        /// divides item values by it.
        /// </summary>
        private double maxHeatmapValue;
        /// <summary>
        /// This fragment and the three below are appended to the page verbatim when not null;
        /// nothing in this class escapes them, so each must already be valid at the point where it
        /// lands.
        /// </summary>
        private string mapLayerJS;
        private string additionalCss;
        private string initialJS;
        private string additionalJS;
        /// <summary>
        /// Holds latitude, longitude and zoom in indexes 0, 1 and 2; CreateFooter writes index 1
        /// before index 0, so the page receives longitude first.
        /// </summary>
        private double[] emptyMapLocation;
        private Timer pendingItemMoveTimer;
        /// <summary>
        /// Latest reported position per item id, waiting for the timer tick; a second move of the
        /// same item replaces its entry rather than adding one.
        /// </summary>
        private Dictionary<string, LatitudeLongitude> pendingItemMove;

        /// <summary>
        /// These events are raised only from the public callback methods that the page script
        /// invokes; each callback checks for subscribers first and does no work when there are
        /// none.
        /// </summary>
        public event EventHandler<EvrovoMapMoveEventArgs> MapMoved;
        public event EventHandler<EvrovoMapRightClickEventArgs> MapRightClicked;
        public event EventHandler<EvrovoMapItemClickEventArgs> MapItemClicked;
        public event EventHandler<EvrovoMapItemMoveEventArgs> MapItemMoved;
        public event EventHandler<EvrovoMapItemSelectionChangeEventArgs> MapItemSelectionChanged;
        public event EventHandler<EvrovoMapSelectionChangeEventArgs> MapSelectionChanged;

        public OpenLayers()
        {
            // Default view, latitude 20, longitude -40 and zoom 2, used by CreateFooter when there
            // is no valid explicit position and no items.
            emptyMapLocation = new double[] { 20d, -40d, 2d };
            pendingItemMove = new Dictionary<string, LatitudeLongitude>();
            // Loaded here as well as in CreateMap, so CurrentMapType, AvailableMapTypes and
            // Settings return values before the first page is built.
            settings = OLSettings.Load();
        }

        public virtual WebBrowser MapBrowser
        {
            get
            {
                return mapBrowser;
            }
            set
            {
                mapBrowser = value;
                // Exposing this object to the page is what lets its script reach the callback
                // methods; the WebBrowser accepts such an object only when it is COM visible,
                // which is why the class carries ComVisible.
                mapBrowser.ObjectForScripting = this;
            }
        }

        public string InitialJS
        {
            get { return initialJS; }
            set { initialJS = value; }
        }

        public string MapLayerJS
        {
            get { return mapLayerJS; }
            set { mapLayerJS = value; }
        }

        public string AdditionalJS
        {
            get { return additionalJS; }
            set { additionalJS = value; }
        }

        /// <summary>
        /// Latitude, longitude and zoom level used when there is nothing to show.
        /// </summary>
        public double[] EmptyMapLocation
        {
            get { return emptyMapLocation; }
            set { emptyMapLocation = value; }
        }

        public string AdditionalCss
        {
            get { return additionalCss; }
            set { additionalCss = value; }
        }

        public bool IsDrawingSelection
        {
            get
            {
                // Calls a page function with no arguments and unboxes the result as bool, so the
                // page must return a boolean; a null or non-boolean result makes the cast throw.
                return (bool)mapBrowser.Document.InvokeScript("");
            }
        }

        public void MapMove(double latitude, double longitude, int zoomLevel)
        {
            if (MapMoved != null)
            {
                // Called by page script when the view changes; the centre and zoom are forwarded
                // unchanged.
                MapMoved(this, new EvrovoMapMoveEventArgs(latitude, longitude, zoomLevel));
            }
        }

        public void MapRightClick(int x, int y, double latitude, double longitude)
        {
            if (MapRightClicked != null)
            {
                // The screen x and y travel together with the latitude and longitude of the same
                // click.
                MapRightClicked(this, new EvrovoMapRightClickEventArgs(x, y, latitude, longitude));
            }
        }

        public void MapItemClick(string mapItemId)
        {
            if (MapItemClicked != null)
            {
                // The item is built from the id and the tables of the last build, and only when a
                // handler is attached.
                EvrovoMapItem mapItem = new EvrovoMapItem(mapItemId, dataTables);
                MapItemClicked(this, new EvrovoMapItemClickEventArgs(mapItem));
            }
        }

        /// <summary>
        /// Collects item moves and raises them together once the dragging has settled.
        /// </summary>
        public void MapItemMove(string mapItemId, double latitude, double longitude)
        {
            // Without a MapItemMoved handler the move is dropped, not buffered, so a handler
            // attached later never sees earlier drags.
            if (MapItemMoved != null)
            {
                if (pendingItemMoveTimer == null)
                {
                    // Created on the first buffered move only, with the Tick handler attached
                    // once; later moves reuse this Windows Forms timer, whose ticks arrive on the
                    // UI thread.
                    pendingItemMoveTimer = new Timer();
                    pendingItemMoveTimer.Tick += new EventHandler(pendingItemMoveTimer_Tick);
                    pendingItemMoveTimer.Interval = 300;
                }
                else
                {
                    // Stopping a running timer here and starting it again below restarts the 300
                    // ms countdown, so the tick comes only after moves pause: moves at 0, 100 and
                    // 250 ms give a single tick near 550 ms.
                    pendingItemMoveTimer.Enabled = false;
                }

                // Linear search for an item that is already waiting; the method returns straight
                // after changing its value, so the key enumeration never advances once the
                // dictionary has been written to.
                foreach (string pendingId in pendingItemMove.Keys)
                {
                    if (pendingId == mapItemId)
                    {
                        pendingItemMove[pendingId] = new LatitudeLongitude(latitude, longitude);
                        pendingItemMoveTimer.Enabled = true;
                        return;
                    }
                }

                // Reached only for ids not yet waiting, so Add cannot meet a duplicate key.
                pendingItemMove.Add(mapItemId, new LatitudeLongitude(latitude, longitude));
                pendingItemMoveTimer.Enabled = true;
            }
        }

        private void pendingItemMoveTimer_Tick(object sender, EventArgs e)
        {
            // Disabling first makes each pause produce a single tick; the timer stays idle until
            // the next move re-enables it.
            pendingItemMoveTimer.Enabled = false;
            foreach (string pendingId in pendingItemMove.Keys)
            {
                // One event per waiting item, each carrying its last reported position, in the
                // dictionary's enumeration order.
                MapItemMoved(this, new EvrovoMapItemMoveEventArgs(new EvrovoMapItem(pendingId, dataTables), pendingItemMove[pendingId]));
            }
            // Emptied after raising so the next burst starts fresh and no move is reported twice.
            pendingItemMove.Clear();
        }

        public void MapItemSelectionChange(string selectedMapItemIds)
        {
            if (MapItemSelectionChanged != null)
            {
                List<EvrovoMapItem> selectedItems = new List<EvrovoMapItem>();
                // Ids arrive separated by newline characters; "a\nb\n" splits into "a", "b" and an
                // empty entry that the following check skips.
                string[] ids = selectedMapItemIds.Split(new char[] { '\n' });
                foreach (string id in ids)
                {
                    if (id != "")
                    {
                        bool alreadySelected = false;
                        EvrovoMapItem mapItem = new EvrovoMapItem(id, dataTables);
                        foreach (EvrovoMapItem selected in selectedItems)
                        {
                            // && binds tighter than ||, so an item counts as a duplicate when both
                            // table name and item number match, or when the DataItemId alone
                            // matches; the first occurrence is kept and the original order is
                            // preserved.
                            if (selected.MapItemId.DataTableName == mapItem.MapItemId.DataTableName && selected.MapItemId.DataItemNumber == mapItem.MapItemId.DataItemNumber || selected.DataItemId == mapItem.DataItemId)
                            {
                                alreadySelected = true;
                                break;
                            }
                        }
                        if (!alreadySelected)
                        {
                            selectedItems.Add(mapItem);
                        }
                    }
                }
                // Raised even when every id was empty, in which case the list is empty.
                MapItemSelectionChanged(this, new EvrovoMapItemSelectionChangeEventArgs(selectedItems));
            }
        }

        /// <summary>
        /// Coordinates come in as a comma separated list of longitude, latitude pairs.
        /// </summary>
        public void MapSelectionChange(string coordinates, double radius)
        {
            if (MapSelectionChanged != null)
            {
                List<LatitudeLongitude> points = new List<LatitudeLongitude>();
                // An odd number of values leaves the last value without a partner, and it is
                // skipped. The page writes the numbers with dot decimals.
                string[] values = coordinates.Split(new char[] { ',' });
                // "10.5,50.1,11,51" gives two points, latitude 50.1 with longitude 10.5 and
                // latitude 51 with longitude 11; an empty string splits into one value and yields
                // an empty list.
                for (int i = 0; i + 1 < values.Length; i += 2)
                {
                    points.Add(new LatitudeLongitude(Convert.ToDouble(values[i + 1], CultureInfo.InvariantCulture), Convert.ToDouble(values[i], CultureInfo.InvariantCulture)));
                }
                // The radius is passed through untouched.
                MapSelectionChanged(this, new EvrovoMapSelectionChangeEventArgs(points, radius));
            }
        }

        public virtual string GetInfoboxContent(string mapItemId)
        {
            // Called by page script for an item's infobox; the id is resolved against the tables
            // of the last build and the item's content is returned as one string.
            EvrovoMapItem mapItem = new EvrovoMapItem(mapItemId, dataTables);
            return "" + mapItem.GetInfoboxContent() + "";
        }

        /// <summary>
        /// Does nothing in this provider; it is virtual so a subclass can supply behaviour.
        /// </summary>
        public virtual void DisableCustomDraw()
        {
        }

        public virtual EvrovoDataTables DataTables
        {
            get { return dataTables; }
            // Setting this does not rebuild the page; it only changes the tables that later
            // callbacks resolve ids against.
            set { dataTables = value; }
        }

        public virtual string CurrentMapType
        {
            get
            {
                // A null field means no explicit choice, so the settings default is reported
                // instead.
                if (currentMapType == null)
                {
                    return settings.DefaultMapType;
                }
                return currentMapType;
            }
            set
            {
                // Takes effect only on the next CreateMap, when CreateHeader reads it.
                currentMapType = value;
            }
        }

        public virtual List<string> AvailableMapTypes
        {
            // Comes from whichever settings object is current, and that object is replaced on
            // every CreateMap.
            get { return settings.AvailableMapTypes; }
        }

        public IEvrovoProviderSettings Settings
        {
            // CreateMap replaces the settings object, so a reference taken from here before a
            // build keeps the older values.
            get { return settings; }
        }

        public virtual bool HasConfigurationUI
        {
            get { return true; }
        }

        public virtual DialogResult ShowConfigurationUI()
        {
            // The dialog is modal and disposed on return; this method does not reload settings,
            // which happens on the next CreateMap.
            using (OpenLayersConfiguration configuration = new OpenLayersConfiguration())
                return configuration.ShowDialog();
        }

        public void Zoom()
        {
            // The parameterless overload always asks for a fit to the content.
            Zoom(ZoomMethod.ZoomToFit);
        }

        public void Zoom(ZoomMethod zoomMethod)
        {
            // ZoomOut sends -1 and ZoomIn sends 1; every other value, ZoomToFit included, falls to
            // the default and sends 99.
            int zoom;
            switch (zoomMethod)
            {
                case ZoomMethod.ZoomOut:
                    zoom = -1;
                    break;
                case ZoomMethod.ZoomIn:
                    zoom = 1;
                    break;
                default:
                    zoom = 99;
                    break;
            }
            mapBrowser.Document.InvokeScript("", new object[] { zoom });
        }

        public void Zoom(LatitudeLongitude latLong, int zoomLevel)
        {
            // Latitude, longitude and zoom level go to the page as three separate arguments.
            mapBrowser.Document.InvokeScript("", new object[] { latLong.Latitude, latLong.Longitude, zoomLevel });
        }

        public void Zoom(List<LatitudeLongitude> boundingBox)
        {
            // Corners are flattened to latitude, longitude, latitude, longitude and so on; two
            // corners give four arguments, and an empty list calls the page function with none.
            List<object> corners = new List<object>();
            foreach (LatitudeLongitude corner in boundingBox)
            {
                corners.Add(corner.Latitude);
                corners.Add(corner.Longitude);
            }
            mapBrowser.Document.InvokeScript("", corners.ToArray());
        }

        public void SetHeatmapSize(int size)
        {
            // Levels 1 to 6 map to 6, 15, 20, 25, 30 and 35; any other value, including 0 and 7,
            // gets 40, which is larger than level 6 gives.
            switch (size)
            {
                case 6:
                    size = 35;
                    break;
                case 5:
                    size = 30;
                    break;
                case 4:
                    size = 25;
                    break;
                case 3:
                    size = 20;
                    break;
                case 2:
                    size = 15;
                    break;
                case 1:
                    size = 6;
                    break;
                default:
                    size = 40;
                    break;
            }
            mapBrowser.Document.InvokeScript("", new object[] { size });
        }

        public void SetHeatmapIntensity(int intensity)
        {
            int value;
            // Levels 1, 2, 3, 5, 6 and 7 map to 100, 90, 80, 60, 50 and 40; level 4 has no case
            // and takes the default 70, which fits that series, as does every value outside 1 to
            // 7.
            switch (intensity)
            {
                case 1:
                    value = 100;
                    break;
                case 2:
                    value = 90;
                    break;
                case 3:
                    value = 80;
                    break;
                case 5:
                    value = 60;
                    break;
                case 6:
                    value = 50;
                    break;
                case 7:
                    value = 40;
                    break;
                default:
                    value = 70;
                    break;
            }
            mapBrowser.Document.InvokeScript("", new object[] { value });
        }

        public void EnablePinSelection()
        {
            // This method and DisablePinSelection switch the page's pin selection mode; neither
            // keeps any state on the .NET side.
            mapBrowser.Document.InvokeScript("");
        }

        public void DisablePinSelection()
        {
            mapBrowser.Document.InvokeScript("");
        }

        public void DropPin(EvrovoMapItemIdentifier mapItemId, string pinIcon, string label, LatitudeLongitude location)
        {
            // The values travel as InvokeScript arguments rather than as script text, so they are
            // not run through EscapeJSString; the identifier is sent in its ToString form.
            mapBrowser.Document.InvokeScript("", new object[] { mapItemId.ToString(), pinIcon, label, location.Latitude, location.Longitude });
        }

        public void CreateMap(EvrovoDataTables dataTables, EvrovoMapOptions options)
        {
            // Builds and shows the page without saving it.
            CreateMap(dataTables, options, null);
        }

        /// <summary>
        /// Builds the map page, shows it in the browser and optionally saves it to a file.
        /// </summary>
        public void CreateMap(EvrovoDataTables dataTables, EvrovoMapOptions options, string saveFilePath)
        {
            // Stored before building so callbacks from the new page resolve ids against these
            // tables.
            this.dataTables = dataTables;
            // Null options become defaults here, so the builders below read this field without
            // null checks.
            this.options = options != null ? options : new EvrovoMapOptions();
            // Fresh settings for each build, so changes made through the configuration dialog show
            // up in the new page.
            settings = OLSettings.Load();
            // Read once; CreateHeader and CreateFooter both use this cached total.
            itemCount = dataTables.TotalMapItemCount;

            StringBuilder page = new StringBuilder();
            // Each builder continues the text where the previous one stopped, so the call order
            // here is the order of the page.
            CreateInitHeader(page);
            CreateHeader(page);
            CreatePinSelection(page);
            // Pins, clustered or not, exclude the heatmap: exactly one body is written per page.
            if (this.options.ShowPins)
            {
                if (this.options.PinClusters)
                {
                    CreateClustersBody(page);
                }
                else
                {
                    CreatePinsBody(page);
                }
            }
            else
            {
                // Must be set before CreateHeatmapBody, which divides each item's value by it.
                maxHeatmapValue = dataTables.MaxHeatmapValue;
                CreateHeatmapBody(page);
            }
            CreateFooter(page);

            string html = page.ToString();
            // The WebBrowser loads this text asynchronously; page functions are reachable through
            // InvokeScript only after loading has finished, which the control signals with
            // DocumentCompleted.
            mapBrowser.DocumentText = html;
            if (saveFilePath != null)
            {
                // The exact text that is shown gets saved, replacing any existing file at that
                // path.
                File.WriteAllText(saveFilePath, html);
            }
        }

        /// <summary>
        /// Writes the opening part of the page, with the optional extra CSS inserted between the
        /// fixed lines that surround it.
        /// </summary>
        private void CreateInitHeader(StringBuilder header)
        {
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            if (additionalCss != null)
            {
                // Inserted unchanged, so it must be valid at this point of the page.
                header.AppendLine(additionalCss);
            }
            header.AppendLine("");
            header.AppendLine("");
        }

        /// <summary>
        /// Writes the main header script: fixed lines, optional initialJS, the map layer, an
        /// optional auto-pan block, the item count and, last, optional additionalJS.
        /// </summary>
        private void CreateHeader(StringBuilder header)
        {
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            if (initialJS != null)
            {
                // Placed before the map layer setup that follows.
                header.AppendLine(initialJS);
            }
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");

            // Map layer: custom script, or one of the configured tile sources.
            if (mapLayerJS != null)
            {
                // A custom layer script replaces every configured tile source; settings.MapTile is
                // not consulted in that case.
                header.AppendLine(mapLayerJS);
            }
            else if (settings.MapTile == "")
            {
                header.AppendLine("");
                header.Append("");
                // These tests read the currentMapType field, not the property, so while it is null
                // none of them match and the else paths are taken, unlike the next branch, which
                // uses the CurrentMapType property and its settings default.
                if (currentMapType == "" || currentMapType == "")
                {
                    header.Append("");
                }
                else
                {
                    header.Append("");
                }
                header.AppendLine("");
                if (currentMapType == "")
                {
                    header.Append("");
                    header.AppendLine("");
                    header.Append("");
                    header.AppendLine("");
                }
            }
            else if (settings.MapTile == "")
            {
                header.AppendLine("");
                header.AppendLine("");
                // The key from the current settings is written into the page text.
                header.AppendLine("" + settings.BingMapsKey + "");
                // Uses the property, so an unset map type falls back to the settings default here.
                header.AppendLine("" + CurrentMapType.Replace("", "") + "");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
            }
            else
            {
                // Used when neither a custom layer script nor either MapTile test applies.
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
            }

            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            // A global setting read at build time; changing it affects only pages built
            // afterwards.
            if (EvrovoSettings.Default.AutoPanForInfobox)
            {
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
                header.AppendLine("");
            }
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            if (itemCount > 0)
            {
                // Emitted only when there is at least one item; a map with no items leaves it out.
                header.AppendLine("");
            }
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            // The cached total is written into the script as a number.
            header.AppendLine("" + itemCount + "");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            if (additionalJS != null)
            {
                // Appended after everything else in the header, so it precedes only the pin
                // selection block, the body and the footer.
                header.AppendLine(additionalJS);
            }
        }

        /// <summary>
        /// Writes a fixed block that depends on neither the tables nor the options; CreateMap
        /// writes it for pin and heatmap pages alike.
        /// </summary>
        private void CreatePinSelection(StringBuilder header)
        {
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
            header.AppendLine("");
        }

        private void CreateFooter(StringBuilder footer)
        {
            // An explicit position wins only when it is non-empty and passes IsValidCoordinates;
            // otherwise the item count decides the initial view.
            if (!options.MapPosition.IsEmpty && EvrovoUtility.IsValidCoordinates(options.MapPosition.Latitude, options.MapPosition.Longitude))
            {
                // Longitude goes first; both values use the current culture's ToString before
                // ConvertToJS, unlike the invariant-culture numbers in the empty-map branch.
                footer.AppendLine("" + EvrovoUtility.ConvertToJS(options.MapPosition.Longitude.ToString()) + "" + EvrovoUtility.ConvertToJS(options.MapPosition.Latitude.ToString()) + "");
                // The zoom from the options is used only together with an explicit position.
                footer.AppendLine("" + options.MapZoom + "");
            }
            else if (itemCount > 0)
            {
                footer.AppendLine("");
                if (itemCount == 1)
                {
                    // A single item gets one more line than several items do.
                    footer.AppendLine("");
                }
            }
            else
            {
                // Written with dot decimals, as the script reads them.
                footer.AppendLine("" + emptyMapLocation[1].ToString(CultureInfo.InvariantCulture) + "" + emptyMapLocation[0].ToString(CultureInfo.InvariantCulture) + "");
                // Index 2 holds the zoom of the empty-map view.
                footer.AppendLine("" + emptyMapLocation[2].ToString(CultureInfo.InvariantCulture) + "");
            }
            // CreateMap calls the footer last, so this append closes the page text.
            footer.Append("");
        }

        private void CreatePinsBody(StringBuilder body)
        {
            body.AppendLine("");
            // Disabled tables are skipped completely, including their features, shapes and
            // styling.
            foreach (EvrovoDataTable table in dataTables)
            {
                if (table.enabled)
                {
                    body.AppendLine("");
                    if (table.datatype != (int)EvrovoDataType.Pin)
                    {
                        // Non-pin tables also collect their item coordinates into a shape, which
                        // AddPolyWithPin completes after the loop.
                        body.AppendLine("");
                    }
                    foreach (EvrovoDataItem item in table.DataItems)
                    {
                        // Items must pass IsValidCoordinates, and the checks below also skip an
                        // exact 0,0 position, so a point at exactly 0,0 is never drawn.
                        if (item.IsValidCoordinates())
                        {
                            if (table.PinIcon != "")
                            {
                                if (item.Latitude != 0d || item.Longitude != 0d)
                                {
                                    // The item number written is ItemIndex + 1, so the first item
                                    // appears as 1; table name and icon go through EscapeJSString
                                    // because they are embedded in script text.
                                    body.Append("" + EvrovoUtility.ConvertToJS(item.Longitude.ToString()) + "" + EvrovoUtility.ConvertToJS(item.Latitude.ToString()) + "" + EscapeJSString(table.name) + "" + (item.ItemIndex + 1) + "" + EscapeJSString(table.PinIcon) + "");
                                    // A label is added only when labels are enabled in the options
                                    // and the item's label passes the check.
                                    if (options.ShowPinLabels && item.PinLabel != "")
                                    {
                                        body.Append("" + EscapeJSString(item.PinLabel) + "");
                                    }
                                    body.AppendLine("");
                                    // Per-feature dragging is written only for tables that allow
                                    // it.
                                    if (table.AllowPinDrag)
                                    {
                                        body.AppendLine("");
                                    }
                                    body.AppendLine("");
                                }
                            }
                            if (table.datatype != (int)EvrovoDataType.Pin)
                            {
                                if (item.Latitude != 0d || item.Longitude != 0d)
                                {
                                    // Vertex coordinates are collected whether or not a pin
                                    // feature was written for the item.
                                    body.AppendLine("" + EvrovoUtility.ConvertToJS(item.Longitude.ToString()) + "" + EvrovoUtility.ConvertToJS(item.Latitude.ToString()) + "");
                                }
                            }
                        }
                    }
                    body.AppendLine("");
                    body.AppendLine("");
                    // The table's styling text from GetStyling follows the fixed lines before it.
                    body.AppendLine("" + GetStyling(table));
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    if (table.datatype != (int)EvrovoDataType.Pin)
                    {
                        // Routes and polygons get their joined shape after their pin features.
                        AddPolyWithPin(body, table);
                    }
                    // The drag handling lines need both AllowPinDrag and the same PinIcon test
                    // that gated the features above.
                    if (table.AllowPinDrag && table.PinIcon != "")
                    {
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                    }
                }
            }
            body.AppendLine("");
        }

        /// <summary>
        /// Follows the same per-table structure as CreatePinsBody but builds clustered features;
        /// unlike it, items are not checked with IsValidCoordinates, only against 0,0.
        /// </summary>
        private void CreateClustersBody(StringBuilder body)
        {
            body.AppendLine("");
            int featureIndex;
            foreach (EvrovoDataTable table in dataTables)
            {
                if (table.enabled)
                {
                    if (table.datatype != (int)EvrovoDataType.Pin)
                    {
                        body.AppendLine("");
                    }
                    body.AppendLine("");
                    // Counts the pin features actually written for this table, restarting at 0 per
                    // table: if item 1 of four sits at 0,0, items 0, 2 and 3 get indices 0, 1 and
                    // 2.
                    featureIndex = 0;
                    foreach (EvrovoDataItem item in table.DataItems)
                    {
                        if (table.PinIcon != "")
                        {
                            if (item.Latitude != 0d || item.Longitude != 0d)
                            {
                                body.Append("" + EvrovoUtility.ConvertToJS(item.Longitude.ToString()) + "" + EvrovoUtility.ConvertToJS(item.Latitude.ToString()) + "" + EscapeJSString(table.name) + "" + (item.ItemIndex + 1) + "" + EscapeJSString(table.PinIcon) + "");
                                if (options.ShowPinLabels && item.PinLabel != "")
                                {
                                    body.Append("" + EscapeJSString(item.PinLabel) + "");
                                }
                                body.AppendLine("");
                                if (table.AllowPinDrag)
                                {
                                    // The index written is the feature's position among this
                                    // table's written features, not the item's ItemIndex.
                                    body.AppendLine("" + featureIndex + "");
                                }
                                // Advanced after every written feature, whether or not dragging is
                                // allowed, so the count stays in step with the features.
                                featureIndex++;
                            }
                        }
                        if (table.datatype != (int)EvrovoDataType.Pin)
                        {
                            if (item.Latitude != 0d || item.Longitude != 0d)
                            {
                                body.AppendLine("" + EvrovoUtility.ConvertToJS(item.Longitude.ToString()) + "" + EvrovoUtility.ConvertToJS(item.Latitude.ToString()) + "");
                            }
                        }
                    }
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    // The table's styling text from GetStyling is appended here, as in
                    // CreatePinsBody.
                    body.AppendLine("" + GetStyling(table));
                    body.AppendLine("");
                    body.AppendLine("");
                    body.AppendLine("");
                    if (table.datatype != (int)EvrovoDataType.Pin)
                    {
                        // Routes and polygons get their joined shape after the clustered features.
                        AddPolyWithPin(body, table);
                    }
                    if (table.AllowPinDrag && table.PinIcon != "")
                    {
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                        body.AppendLine("");
                    }
                }
            }
            body.AppendLine("");
        }

        /// <summary>
        /// Writes one weighted point per located item of every enabled table, then the layer
        /// settings from the options; route and polygon tables are treated like pin tables here.
        /// </summary>
        private void CreateHeatmapBody(StringBuilder body)
        {
            body.AppendLine("");
            body.AppendLine("");
            double weight;
            foreach (EvrovoDataTable table in dataTables)
            {
                if (table.enabled)
                {
                    foreach (EvrovoDataItem item in table.DataItems)
                    {
                        // Tables without a numeric field, NumericFieldId of -1 or below, give
                        // every point weight 1.
                        weight = 1d;
                        if (table.NumericFieldId > -1)
                        {
                            // The value is scaled against the largest one: with a maximum of 200,
                            // a value of 50 gives 0.25, and a value of 10 gives 0.05, which the
                            // floor below raises to 0.1.
                            weight = item.HeatmapValue / maxHeatmapValue;
                            if (weight < 0.1)
                            {
                                weight = 0.1;
                            }
                        }
                        // An exact 0,0 position is skipped as in the pin bodies; there is no
                        // IsValidCoordinates check here.
                        if (item.Latitude != 0d || item.Longitude != 0d)
                        {
                            // The weight is written with dot decimals, as the script reads it.
                            body.AppendLine("" + EvrovoUtility.ConvertToJS(item.Longitude.ToString()) + "" + EvrovoUtility.ConvertToJS(item.Latitude.ToString()) + "" + EscapeJSString(table.name) + "" + (item.ItemIndex + 1) + "" + weight.ToString(CultureInfo.InvariantCulture) + "");
                            body.AppendLine("");
                        }
                    }
                }
            }
            body.AppendLine("");
            body.AppendLine("");
            // Convert.ToInt32 rounds a fractional radius to the nearest integer with halves going
            // to even, so 2.5 becomes 2.
            body.AppendLine("" + Convert.ToInt32(options.HeatmapRadius) + "");
            // The blur is written with its default ToString, not with the invariant culture used
            // for the weight.
            body.AppendLine("" + options.HeatmapBlur);
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
        }

        /// <summary>
        /// Adds the polyline (datatype 1) or polygon (datatype 2) joining the pins of a table.
        /// </summary>
        private void AddPolyWithPin(StringBuilder body, EvrovoDataTable mdt)
        {
            // Route tables get one opening line and every other table the other; only Polygon
            // tables get a fill below.
            if (mdt.datatype == (int)EvrovoDataType.Route)
            {
                body.AppendLine("");
            }
            else
            {
                body.AppendLine("");
            }
            body.AppendLine("");
            body.AppendLine("");
            if (mdt.datatype == (int)EvrovoDataType.Polygon)
            {
                if (mdt.FillColor != null)
                {
                    // FillColor is read as eight hex digits with alpha first: "80FF0000" gives
                    // opacity 128/255, about 0.502, with red 255, green 0 and blue 0; a shorter
                    // string makes Substring throw, and non-hex digits make int.Parse throw.
                    double opacity = int.Parse(mdt.FillColor.Substring(0, 2), NumberStyles.HexNumber) / 255d;
                    // The opacity is written with the invariant culture, so it keeps a dot
                    // decimal.
                    string rgba = int.Parse(mdt.FillColor.Substring(2, 2), NumberStyles.HexNumber) + "" + int.Parse(mdt.FillColor.Substring(4, 2), NumberStyles.HexNumber) + "" + int.Parse(mdt.FillColor.Substring(6, 2), NumberStyles.HexNumber) + "" + opacity.ToString(CultureInfo.InvariantCulture);
                    body.AppendLine("" + rgba + "");
                }
                else
                {
                    body.AppendLine("");
                }
            }
            if (mdt.LineColor != null)
            {
                // Substring(2) drops the first two characters, the alpha pair in the same layout
                // as FillColor, so "FF0000FF" is written as "0000FF", followed by LineWidth.
                body.AppendLine("" + mdt.LineColor.Substring(2) + "" + mdt.LineWidth + "");
            }
            else
            {
                body.AppendLine("");
            }
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            body.AppendLine("");
            // Whether this extra line is written depends on the table's PinIcon test.
            if (mdt.PinIcon == "")
            {
                body.AppendLine("");
            }
            body.AppendLine("");
        }

        /// <summary>
        /// Escapes text for embedding in a JavaScript string literal inside the page; null is
        /// returned as it is.
        /// </summary>
        internal static string EscapeJSString(string value)
        {
            if (value == null)
            {
                return value;
            }
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Backslash, both quote marks, <, >, &, /, every control character below space and
                // the separators U+2028 and U+2029 are replaced, so the result holds no literal
                // quote, backslash, angle bracket or line break.
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c == '/' || c < ' ' || c == '\u2028' || c == '\u2029')
                {
                    escaped.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                }
                else
                {
                    // All other characters, including both halves of surrogate pairs, are copied
                    // unchanged.
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Picks a style fragment from the start of the table's PinIcon and builds the table's
        /// styling text; the prefix tests run in order and the first match wins, so their order
        /// matters whenever one prefix could begin another.
        /// </summary>
        private string GetStyling(EvrovoDataTable mdt)
        {
            string styling = "";
            string pinStyle;
            if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else if (mdt.PinIcon.StartsWith(""))
            {
                pinStyle = "";
            }
            else
            {
                // Used when no prefix test matches.
                pinStyle = "";
            }
            // Pin tables get 25 and route or polygon tables get 6 in this fragment.
            styling = styling + "" + pinStyle + "" + (mdt.datatype == (int)EvrovoDataType.Pin ? 25 : 6) + "";
            // A second PinIcon prefix test chooses between the two endings.
            if (!mdt.PinIcon.StartsWith(""))
            {
                styling += "";
            }
            else
            {
                styling += "";
            }
            styling += "";
            return styling;
        }
    }
}
