using System;
using System.Globalization;
using System.IO;
using Evrovo;

namespace PeldaRix
{
    /// <summary>
    /// Joins the ribbon to the chosen map provider: it hands the workbook's tables and options
    /// made from the add-in's state to the provider, whose browser is the pane's, saves the page
    /// into the downloaded-maps folder and hands the page to ReturnResultDelegate.
    /// </summary>
    public class MyMap
    {
        public ReturnResult ReturnResultDelegate;

        public void LoadMap(int rowCount)
        {
            IEvrovoMap evrovoMap = Globals.ThisAddIn.evrovoMap;
            evrovoMap.MapBrowser = Globals.ThisAddIn.TaskPaneControl1.MapBrowser;
            // a right click on the map opens the pane's menu, whose "drop pin" uses the place clicked
            evrovoMap.MapRightClicked -= MapRightClicked;
            evrovoMap.MapRightClicked += MapRightClicked;

            string path = Path.Combine(global::Evrovo.Folders.Utility.GetDownloadedMapFolder(), "EvrovoMap.html");
            evrovoMap.CreateMap(new EvrovoDataTables(), GetOptions(), path);

            if (ReturnResultDelegate != null)
            {
                ReturnResultDelegate(File.Exists(path) ? File.ReadAllText(path) : "");
            }
        }

        private static void MapRightClicked(object sender, EvrovoMapRightClickEventArgs e)
        {
            Globals.ThisAddIn.dropPinLocation = new LatitudeLongitude(e.latitude, e.longitude);
            Globals.ThisAddIn.TaskPaneControl1.ShowContextMenu(e.x, e.y);
        }

        /// <summary>
        /// Pins or heatmap, clustering and labels as the ribbon shows them; the map centre and zoom
        /// from CurLatLng ("lat|lng|zoom"), or none ("All" or empty) to fit the map to the items.
        /// </summary>
        public static EvrovoMapOptions GetOptions()
        {
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            EvrovoMapOptions options = new EvrovoMapOptions();
            options.ShowPins = !Globals.ThisAddIn.Heatmap;
            options.PinClusters = Globals.ThisAddIn.Clustering;
            options.ShowPinLabels = ribbon.cmdTogglePinLabels.Checked;
            // the size level of the drop-down times ten, as the Bing page takes it
            options.HeatmapRadius = (ribbon.Heatmapsize.SelectedItemIndex + 1) * 10;

            string[] centre = (Globals.ThisAddIn.CurLatLng ?? "").Split('|');
            double lat, lng;
            int zoom;
            if (centre.Length == 3 && double.TryParse(centre[0], out lat) && double.TryParse(centre[1], out lng) && int.TryParse(centre[2], out zoom))
            {
                options.MapPosition = new LatitudeLongitude(lat, lng);
                options.MapZoom = zoom;
            }
            return options;
        }
    }
}
