using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrovo;

namespace PeldaRix
{
    /// <summary>
    /// Evrovo Map Provider class for Bing
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public partial class BingMapBuilder : IEvrovoMap
    {
        #region Constructor
        public BingMapBuilder()
        {
            // Settings are loaded once per instance and are never reloaded here, so changes made
            // later through the configuration dialog do not reach an instance that already exists.
            this.settings = BingMaps.BMSettings.Load();
        }
        #endregion

        #region Variables
        private WebBrowser mapBrowser;
        private EvrovoDataTables dataTables;
        private EvrovoMapOptions options;
        private int itemCount;
        private int numblock;
        private BingMaps.BMSettings settings;
        private string currentMapType;
        private double maxHeatmapValue;
        #endregion

        #region Events
        public event EventHandler<EvrovoMapMoveEventArgs> MapMoved;
        public event EventHandler<EvrovoMapRightClickEventArgs> MapRightClicked;
        public event EventHandler<EvrovoMapItemClickEventArgs> MapItemClicked;
        public event EventHandler<EvrovoMapItemMoveEventArgs> MapItemMoved;
        public event EventHandler<EvrovoMapItemSelectionChangeEventArgs> MapItemSelectionChanged;
        public event EventHandler<EvrovoMapSelectionChangeEventArgs> MapSelectionChanged;
        #endregion

        #region Properties
        /// <summary>
        /// The browser component the map is being drawn in to
        /// </summary>
        public WebBrowser MapBrowser
        {
            get
            {
                return this.mapBrowser;
            }
            set
            {
                mapBrowser = value;
                // Registering this object for scripting is what lets the page call back into
                // MapMove, pinClick, pinMove, polyUpdate and the other public methods, so the
                // browser must be assigned here before the page raises any events.
                value.ObjectForScripting = this;
            }
        }

		    public bool IsDrawingSelection
		    {
			    get
			    {
				    // Any scripting failure reads as "not drawing a selection", which also covers
				    // a browser or document that is not ready yet.
				    try
				    {
					    return (bool) (this.mapBrowser.Document.InvokeScript("GetSelectionMode"));
				    }
				    catch
				    {
					    return false;
				    }
		    }
		    }

		    /// <summary>
        /// Called from the browser map when the map is moved
        /// </summary>
        public void MapMove(double latitude, double longitude, int zoomLevel)
        {
            // The check against null leaves a move from the page ignored when nobody is listening.
            if (this.MapMoved != null)
                MapMoved(this, new EvrovoMapMoveEventArgs(latitude, longitude, zoomLevel));
        }

        /// <summary>
        /// Called from the browser map when the user right-clicks the map
        /// </summary>
        public void MapRightClick(int x, int y, double latitude, double longitude)
        {
            if (this.MapRightClicked != null)
                MapRightClicked(this, new EvrovoMapRightClickEventArgs(x, y, latitude, longitude));
        }

        /// <summary>
        /// Called from the browser map when the user click on a map item
        /// </summary>
        public void MapItemClick(string itemId)
        {
            // A subscribed handler makes this method throw, so attaching to MapItemClicked turns
            // every item click from the page into an exception.
            if (this.MapItemClicked != null)
                throw new NotImplementedException();
        }

        /// <summary>
        /// Called from the browser map when the user moves a map item
        /// </summary>
        public void MapItemMove(string itemId, double latitude, double longitude)
        {
            // A subscribed handler makes this method throw, just as MapItemClick does.
            if (this.MapItemMoved != null)
                throw new NotImplementedException();
        }

        public string GetInfoboxContent(string itemId)
        {
            throw new NotImplementedException();
        }


        #region function declarations for moving pins and retrieving info about pins

        /// <summary>
        /// function that gets called when a user clicks a map pin
        /// </summary>
        /// <param name="pinRef">id of the pin</param>
        /// <param name="clickToDataRow">bool determining whether to select the corresponding row in the data table</param>
        /// <param name="clickToHyperlinkColumn">determines the column that will open a hyperlink upon the pinClick</param>
        public void pinClick(string pinRef, bool clickToDataRow, int clickToHyperlinkColumn)
        {
            // Each callback from the page is ignored quietly when no delegate has been attached,
            // so the page can raise it before the workbook side is wired up.
            if (this.pinClickDelegate != null)
            {
                this.pinClickDelegate(pinRef, clickToDataRow, clickToHyperlinkColumn);
            }
        }

        /// <summary>
        /// function that gets called when a user drags and drops a map pin
        /// </summary>
        /// <param name="pinRef">id of the pin</param>
        /// <param name="newLocation">string containing the new coordinates for the pin</param>
        public void pinMove(string pinRef, string newLocation)
        {
            if (this.pinMoveDelegate != null)
            {
                this.pinMoveDelegate(pinRef, newLocation);
            }
        }

        /// <summary>
        /// function that gets called when the user clicks a pin
        /// </summary>
        /// <param name="pinRef">id of the pin</param>
        /// <param name="infoboxColumns">the name of the pin</param>
        /// <returns>a string of the value of this pin on the indicated column</returns>
        public string getPinTitle(string pinRef, string infoboxColumns)
        {
            // An empty string is returned when no delegate is attached, so the page always gets
            // text back and never null.
            if (this.getPinTitleDelegate != null)
            {
                return this.getPinTitleDelegate(pinRef, infoboxColumns);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// function that gets called when the user clicks a pin.
        /// </summary>
        /// <param name="pinRef">id of the pin</param>
        /// <param name="infoboxColumns">the name of the pin</param>
        /// <returns>returns a table of all the columns that are not hyperlinks and not the infobox columns, made pretty </returns>
        public string getPinInfo(string pinRef, string infoboxColumns)
        {
            if (this.getPinInfoboxDelegate != null)
            {
                return this.getPinInfoboxDelegate(pinRef, infoboxColumns);
            }
            else
            {
                return "";
            }
        }

        public void polyUpdate(string poly)
        {
            if (this.polyUpdateDelegate != null)
            {
                this.polyUpdateDelegate(poly);
            }
        }

        public void mapTypeChanged(string mapTypeId, bool showLabels)
        {
            if (this.mapTypeChangedDelegate != null)
            {
                this.mapTypeChangedDelegate(mapTypeId, showLabels);
            }
        }

        public string MapTypeId
        {
            get
            {
                // The order of checks matters: every "road..." and "aerial..." variant (in any
                // case, as the settings name them "Aerial...") matches by prefix first,
                // "canvasDark" must match exactly, and anything else falls through to the last id.
                if (this.CurrentMapType.ToLower().StartsWith("road"))
                    return "Microsoft.Maps.MapTypeId.r";
                else if (this.CurrentMapType.ToLower().StartsWith("aerial"))
                    return "Microsoft.Maps.MapTypeId.a";
                else if (this.CurrentMapType == "canvasDark")
                    return "Microsoft.Maps.MapTypeId.d";
                else
                    return "Microsoft.Maps.MapTypeId.c";
            }
        }

        // event handlers for functions declared above
        public PinClickDelegate pinClickDelegate;
        public PinMoveDelegate pinMoveDelegate;
        public GetPinTitleDelegate getPinTitleDelegate;
        public GetPinInfoboxDelegate getPinInfoboxDelegate;
        public PolyUpdateDelegate polyUpdateDelegate;
        public MapTypeChangedDelegate mapTypeChangedDelegate;
        #endregion


        /// <summary>
        /// The DataTables containing the data displayed on the map
        /// </summary>
        public virtual EvrovoDataTables DataTables
        {
            get { return dataTables; }
            set { dataTables = value; }
        }

        public string CurrentMapType
        {
            get
            {
                // A null current type falls back to the saved default, so this getter never
                // returns null as long as the settings supply a default.
                return (currentMapType != null) ? currentMapType : settings.DefaultMapType;
            }
            set
            {
                this.currentMapType = value;
            }
        }

        public bool ShowLabels
        {
            get
            {
                // Labels are on whenever the map type name contains "Labels" anywhere, as
                // "AerialWithLabels" does, so the naming of map types carries this flag.
                if (!this.CurrentMapType.Contains("Labels"))
                    return false;
                else
                    return true;
            }
        }

        public List<string> AvailableMapTypes
        {
            get
            {
                return settings.AvailableMapTypes;
            }
        }

        public IEvrovoProviderSettings Settings
        {
            get
            {
                return this.settings;
            }
        }

        public bool HasConfigurationUI
        {
            get { return true; }
        }

        #endregion

        #region Methods

        public DialogResult ShowConfigurationUI()
        {
            using (BingMaps.BingMapsConfiguration configuration = new BingMaps.BingMapsConfiguration())
                return configuration.ShowDialog();
        }

        /// <summary>
        /// Zooms to fit
        /// </summary>
        public void Zoom()
        {
            // With no argument, a zoom means zoom to fit all items.
            this.Zoom(ZoomMethod.ZoomToFit);
        }

        public string GetMapSessionKey()
        {
            object o = (this.mapBrowser == null || this.mapBrowser.Document == null) ? null : (this.mapBrowser.Document.InvokeScript("Photon.Settings.getSessionKey"));
            // A page not loaded yet has no key, and the script call can return null or DBNull when
            // no key is set; all are reported to the caller as null.
            if ((o == null) || (o.GetType() == typeof(System.DBNull)))
                return null;
            else
                return (string)o;
        }

        /// <summary>
        /// Performs a zoom action on the map.
        /// </summary>
        /// <param name="zoomMethod">The type of action to perform</param>
        public void Zoom(ZoomMethod zoomMethod)
        {
            if (zoomMethod == ZoomMethod.ZoomToFit)
            {
                this.mapBrowser.Document.InvokeScript("zoomToFit");
            }
            else
            {
                // Every method other than ZoomToFit is treated as a single step, and only
                // ZoomIn gives +1; all other values give -1.
                this.mapBrowser.Document.InvokeScript("MapZoom",
                    new object[] { (zoomMethod == ZoomMethod.ZoomIn) ? 1 : -1 });
            }
        }

        /// <summary>
        /// Zooms around a given central location to a certain zoom level in the map
        /// </summary>
        /// <param name="latLong">The central location to which we want to zoom</param>
        /// <param name="zoomLevel">The zoom-level we want to be at after we zoom</param>
        public void Zoom(LatitudeLongitude latLong, int zoomLevel)
        {
            this.mapBrowser.Document.InvokeScript("MapZoomAround",
                new object[] { latLong.Latitude, latLong.Longitude, zoomLevel });
        }

        /// <summary>
        /// Zooms such that all listed latitude and longitude points in the given list are covered.
        /// </summary>
        /// <param name="boundingBox">All latitude and longitudes to which we want to zoom</param>
        public void Zoom(List<LatitudeLongitude> boundingBox)
        {
            // The page receives a flat argument list that alternates latitude and longitude, so
            // two points become four arguments: lat1, lon1, lat2, lon2.
            List<object> latLongParams = new List<object>();
            foreach (LatitudeLongitude latLong in boundingBox)
            {
                latLongParams.Add(latLong.Latitude);
                latLongParams.Add(latLong.Longitude);
            }

            // An empty list still makes the script call, just with no arguments.
            this.mapBrowser.Document.InvokeScript("MapZoomBbox", latLongParams.ToArray());
        }

        /// <summary>
        /// Sets the heatmap size, used in "building" a renderer.
        /// </summary>
        /// <param name="size">Size, an integer, to which to set the heatmap</param> 
        public void SetHeatmapSize(int size)
        {
            this.mapBrowser.Document.InvokeScript("Weatherhead", new object[] { size });
        }

        /// <summary>
        /// Sets the heatmap intensity, used in "building" a renderer.
        /// </summary>
        /// <param name="intensity">Intensity, an integer, to which to set the heatmap in the range 1-7</param>
        public void SetHeatmapIntensity(int intensity)
        {
            double intense = 0.0;
            switch (intensity)
            {
                case 1:
                    intense = 0.1;
                    break;
                case 2:
                    intense = 0.15;
                    break;
                case 3:
                    intense = 0.25;
                    break;
                case 4:
                    intense = 0.4;
                    break;
                case 5:
                    intense = 0.45;
                    break;
                case 6:
                    intense = 0.5;
                    break;
                case 7:
                    intense = 1.5;
                    break;
                // Any value outside 1-7, including zero and negatives, is sent as 0.0 rather than
                // rejected.
                default:
                    intense = 0.0;
                    break;
            }
            this.mapBrowser.Document.InvokeScript("Typhoon", new object[] { intense });
        }

        /// <summary>
        /// Tells javascript to enable the clicking of pins
        /// </summary>
        public void EnablePinSelection()
        {
            // The flag is passed as 1 or 0, not as a bool, and DisablePinSelection sends 0 to the
            // same function.
            this.mapBrowser.Document.InvokeScript("ClickPins", new object[] { 1 });
        }

        /// <summary>
        /// Tells javascript to disable the clicking of pins
        /// </summary>
        public void DisablePinSelection()
        {
            this.mapBrowser.Document.InvokeScript("ClickPins", new object[] { 0 });
        }

        public void DropPin(EvrovoMapItemIdentifier mapItemId, string pinIcon, string label, LatitudeLongitude location)
        {
            // The identifier goes to the page as a string, and pins are later reported back by
            // that same string in pinClick and pinMove.
            this.mapBrowser.Document.InvokeScript("createPin",
                new object[] { mapItemId.ToString(), pinIcon, label, location.Latitude, location.Longitude });
        }

        public void CreateMap(EvrovoDataTables dataTables, EvrovoMapOptions options)
        {
            // This overload passes null as the third argument to the wider CreateMap overload.
            CreateMap(dataTables, options, null);
        }
        #endregion

        public string sessionKey;
    }
}
