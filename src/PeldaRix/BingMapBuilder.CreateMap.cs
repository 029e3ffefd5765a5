/*
 * Builds one self-contained HTML page that shows the enabled data tables on a Bing Maps v7
 * control, loads it into mapBrowser, and writes it to saveFilePath when a path is given. It first
 * counts items in enabled tables and finds the largest heat map value. It then writes the head
 * script: helper functions, GetMap (which creates the map, the shared infobox, the pins from
 * getPins and an optional heat map layer), the infobox functions and the styles. Last come the
 * body with the map div, the startup script that runs GetMap on DOMContentLoaded, and the zoom and
 * map type buttons.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using BingMaps;
using Evrovo;
using Evrovo.Utility;
using System.Security.Permissions;

using System.Windows.Forms;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace PeldaRix
{
    public partial class BingMapBuilder : global::Evrovo.IEvrovoMap
    {
        /// <summary>
        /// Create a bing map with the given parameters.
        /// </summary>
        /// <param name="dataTables"></param>
        /// <param name="options"></param>
        /// <param name="saveFilePath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateMap(EvrovoDataTables dataTables, EvrovoMapOptions options, string saveFilePath)
        {
            // A null options argument is replaced by default options, so this.options is never
            // null below; settings are reloaded on every call, so changes saved between maps take
            // effect.
            this.dataTables = dataTables;
            this.options = options ?? new EvrovoMapOptions();
            settings = BMSettings.Load();

            // itemCount counts items of enabled tables only, and later decides whether the initial
            // view comes from the data bounds, a single point or a fixed default.
            itemCount = 0;

            // The maximum starts at 0, so items whose heat map values are all zero or negative
            // leave it at 0.
            maxHeatmapValue = 0;

            foreach(EvrovoDataTable dataTable in dataTables)
            {
                if (dataTable.enabled == true)
                {
                    itemCount += dataTable.DataItems.Count;
                    // Heat map values are scanned only when the heat map is switched on and the
                    // table has a numeric field (an id of -1 means none).
                    if(Globals.ThisAddIn.Heatmap && dataTable.NumericFieldId > -1)
                    { 
                        foreach (EvrovoDataItem item in dataTable.DataItems)
                        {
                            if (item.HeatmapValue > maxHeatmapValue)
                                maxHeatmapValue = item.HeatmapValue;
                        }
                    }
                    
                }
            }


            // Both counters are reset here, before getPins appends the pin script, so each call
            // starts from zero.
            numblock = 0;
            numPins = 0;
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<!DOCTYPE html >");
                sb.AppendLine("<html>");
                sb.AppendLine("  <head>");
                // Asks the browser control to render the page in IE9 standards mode.
                sb.AppendLine("    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=9\" />");
                sb.AppendLine("    <script type=\"text/javascript\" src=\"https://ecn.dev.virtualearth.net/mapcontrol/mapcontrol.ashx?v=7.0&s=1\"></script>");
                sb.Append(
@"    <script type=""text/javascript"">
        var map;
        var dataPointData = [];");

                // The heat map library resource is inlined as raw script text only when MapTypeId
                // is one of these two exact strings.
                if(MapTypeId == "Google" || MapTypeId == "GoogleRoad")
                {
                    sb.Append(PeldaRix.Properties.Resources.GoogleHeatmapLib);
                }



                sb.AppendLine("");
                sb.AppendLine("");

                // Highlight raises a pin above other entities when state is 1; any other state
                // leaves it as it is.
                sb.AppendLine("function Highlight(pinID, state)");
                sb.AppendLine("{");
                sb.AppendLine("    var pin = Microsoft.Maps.Map.getElementById(pinID);");
                sb.AppendLine("    if (state == 1) {");
                sb.AppendLine("        pin.setOptions({ zIndex: 999999 });");
                sb.AppendLine("    }");
                sb.AppendLine("}");

                // Zoom is needed only when the built-in dashboard is hidden, because the custom +
                // and - buttons written in the body call it.
                if (!settings.ShowDashboard)
                {
                    sb.AppendLine("function Zoom(step) { map.setView({ zoom: map.getZoom() + step }); }");
                }

                // ISNaN relies on NaN being the only value not equal to itself, so it returns true
                // only for NaN.
                sb.AppendLine("function ISNaN(obj) {");
                sb.AppendLine("    return obj !== obj;");
                sb.AppendLine("}");
                sb.AppendLine("");

                sb.AppendLine("function GetMap()");
                sb.AppendLine("{");

                double minLat, maxLat, minLng, maxLng;
                Utility.GetMinMaxLatLngs(dataTables, out minLat, out maxLat, out minLng, out maxLng);
                // Invariant culture keeps the decimal point as a dot; under a comma culture 51.5
                // would print as 51,5 and split into two JavaScript arguments.
                sb.AppendLine("    var x1 = new Microsoft.Maps.Location(" + Convert.ToString(minLat, CultureInfo.InvariantCulture) + ", " + Convert.ToString(minLng, CultureInfo.InvariantCulture) + ");");
                sb.AppendLine("    var x2 = new Microsoft.Maps.Location(" + Convert.ToString(maxLat, CultureInfo.InvariantCulture) + ", " + Convert.ToString(maxLng, CultureInfo.InvariantCulture) + ");");

                sb.AppendLine("    var viewBoundaries = Microsoft.Maps.LocationRect.fromLocations(x1, x2);");

                // A stored map position wins; otherwise the view depends on the item count, and
                // with more than one item neither center nor zoom is declared.
                if (!this.options.MapPosition.IsEmpty)
                {
                    sb.AppendLine("var center = new Microsoft.Maps.Location(" + Convert.ToString(this.options.MapPosition.Latitude, CultureInfo.InvariantCulture) + ", " + Convert.ToString(this.options.MapPosition.Longitude, CultureInfo.InvariantCulture) + ");");
                    sb.AppendLine("var zoom = " + this.options.MapZoom + ";");
                }
                else
                {
                    if (itemCount == 1)
                    {
                        // With one item the map centres on the minimum corner of the computed
                        // bounds at zoom 11.
                        sb.AppendLine("var center = new Microsoft.Maps.Location(" + Convert.ToString(minLat, CultureInfo.InvariantCulture) + ", " + Convert.ToString(minLng, CultureInfo.InvariantCulture) + ");");
                        sb.AppendLine("var zoom = 11;");
                    }
                    else if (itemCount == 0)
                    {
                        // With no items the map falls back to a fixed location at zoom 11.
                        sb.AppendLine("var center = new Microsoft.Maps.Location(22.57, 88.36);");
                        sb.AppendLine("var zoom = 11;");
                    }

                }

                sb.Append("    map = new Microsoft.Maps.Map(document.getElementById('BMap'), { enableSearchLogo: false, credentials: \"");
                // An empty MapKey setting falls back to the built-in BMSettings.EvrovoKey.
                sb.Append(settings.MapKey != "" ? settings.MapKey : BMSettings.EvrovoKey);
                sb.Append("\"");
                // Bounds are passed only in the case where no center was declared above, so the
                // two ways of setting the view never both apply.
                if (this.options.MapPosition.IsEmpty && itemCount > 1)
                {
                    sb.Append(", bounds: viewBoundaries");
                }
                if (!settings.ShowDashboard)
                {
                    sb.Append(", showDashboard: false");
                }
                if (!ShowLabels)
                {
                    sb.Append(", labelOverlay: Microsoft.Maps.LabelOverlay.hidden");
                }
                sb.Append(", mapTypeId: ");
                // MapTypeId already names the member with its enumeration,
                // Microsoft.Maps.MapTypeId.x.
                sb.Append(MapTypeId);
                sb.AppendLine(" });");
                // center is declared only in the stored-position, one-item and no-item cases;
                // typeof keeps the script from failing when it was not declared.
                sb.AppendLine("    if (typeof center !== 'undefined') map.setView({ center: center, zoom: zoom });");

                sb.AppendLine(@"// Configure an infobox.");
                // One hidden infobox is shared by all pins; ShowInfobox moves it to the chosen pin
                // and fills it in.
                sb.AppendLine(@"infobox = new Microsoft.Maps.Infobox(new Microsoft.Maps.Location(0, 0), { visible: false });");
                sb.AppendLine(@"map.entities.push(infobox);");

                // Pin script is inserted inside GetMap, after the map and infobox exist, so pins
                // can be added to map.entities.
                sb.Append(getPins());

                if(Globals.ThisAddIn.Heatmap)
                {
                    // Ribbon indices 0 to 6 become sizes 1 to 7, and any other index, including -1
                    // for no selection, becomes 4; the radius is the size times ten, so index 2
                    // gives 3 and a radius of 30.
                    int heatmapsize = 2;
                    heatmapsize = Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex;
                    switch (Globals.Ribbons.EvrovoRibbon.Heatmapsize.SelectedItemIndex)
                    {
                        case 0:
                            heatmapsize = 1;
                            break;
                        case 1:
                            heatmapsize = 2;
                            break;
                        case 2:
                            heatmapsize = 3;
                            break;
                        case 3:
                            heatmapsize = 4;
                            break;
                        case 4:
                            heatmapsize = 5;
                            break;
                        case 5:
                            heatmapsize = 6;
                            break;
                        case 6:
                            heatmapsize = 7;
                            break;
                        default:
                            heatmapsize = 4;
                            break;
                    }

                    string heatmapopacity = "";
                    // The intensity is chosen as a string and written straight into the script, so
                    // each value must be a valid JavaScript number literal; any other index gives
                    // 0.7.
                    switch (Globals.Ribbons.EvrovoRibbon.HeatmapIntensity.SelectedItemIndex)
                    {
                        case 0:
                            heatmapopacity = "0.6";
                            break;
                        case 1:
                            heatmapopacity = "0.7";
                            break;
                        case 2:
                            heatmapopacity = "0.8";
                            break;
                        case 3:
                            heatmapopacity = "0.9";
                            break;
                        case 4:
                            heatmapopacity = "0.9";
                            break;
                        case 5:
                            heatmapopacity = "1.1";
                            break;
                        case 6:
                            heatmapopacity = "1.2";
                            break;
                        default:
                            heatmapopacity = "0.7";
                            break;
                    }

                    // EvrovoHeatmapData must exist as a global when GetMap runs, or the script
                    // stops at this line.
                    sb.AppendLine("    var randomPoints = EvrovoHeatmapData;");
                    sb.AppendLine("    //Create the heat map layer.");
                    sb.AppendLine("    heatMapLayer = new Microsoft.Maps.HeatMapLayer(randomPoints, { radius: "
                        + Convert.ToString(heatmapsize * 10) + ", intensity: " + heatmapopacity + ", backColor: 'transparent' });");
                    sb.AppendLine("    map.layers.insert(heatMapLayer);");
                    sb.AppendLine("    map.entities.push(infobox);");
                }
                else
                {
                    sb.AppendLine("");
                }

                sb.AppendLine("}</script>");

                sb.AppendLine(@"<script type=""text/javascript"">");
                sb.AppendLine("function ShowInfobox(pin, title, description)");
                sb.AppendLine("{");
                sb.AppendLine("    infobox.setLocation(pin.getLocation());");
                sb.AppendLine("    infobox.setOptions({ visible: true, title: title, description: description });");
                // With auto-pan on, the map recentres on the pin when it lies within 50 px of the
                // left edge, 200 px of the top or 250 px of the right edge of the control.
                if (EvrovoSettings.Default.AutoPanForInfobox)
                {
                    sb.AppendLine("    var point = map.tryLocationToPixel(pin.getLocation(), Microsoft.Maps.PixelReference.control);");
                    sb.AppendLine("    if (point.x < 50 || point.y < 200 || point.x > map.getWidth() - 250)");
                    sb.AppendLine("    {");
                    sb.AppendLine("        map.setView({ center: pin.getLocation() });");
                    sb.AppendLine("    }");
                }
                sb.AppendLine("}");
                sb.AppendLine("function HideInfobox()");
                sb.AppendLine("{");
                sb.AppendLine("    infobox.setOptions({ visible: false });");
                sb.AppendLine("}");
                sb.AppendLine("</script>");
                // The html, body and #BMap rules give the map the full window; .mapButton places
                // the custom buttons absolutely above the map.
                sb.AppendLine("<style type=\"text/css\">");
                sb.AppendLine("    html, body { width: 100%; height: 100%; margin: 0; padding: 0; overflow: hidden; }");
                sb.AppendLine("    #BMap { position: relative; width: 100%; height: 100%; }");
                sb.AppendLine("    .mapButton { position: absolute; z-index: 10; }");
                sb.AppendLine("</style>");
                sb.AppendLine("  </head>");
                sb.AppendLine("  <body>");

                sb.AppendLine(
@"
<div id=""BMap""> </div>
");
                // The startup script runs GetMap once the document is parsed, and on each window
                // resize sets the map div's height in pixels from its offsetHeight.
                sb.AppendLine(
    @"
 <script>  
    var map;
    var enableAutoToolTip = true;
    
    document.addEventListener(""DOMContentLoaded"", GetMap);
    
    function resResize() {
        Microsoft.Maps.getHeight = function (element) {
        return parseInt(element.offsetHeight, 10);
        };
        document.getElementById(""BMap"").style.height = Microsoft.Maps.getHeight(document.getElementById(""BMap""))+ ""px""; //Bug fix for v7 API
	}
	window.onresize=resResize;
</script>
");

                int buttonTop1, buttonTop2, buttonLeft1, buttonLeft2;
                // With the dashboard shown, R and A sit side by side at top 4 px, left 294 and 326
                // px; without it they stack below + and - at left 10 px, at tops 58 and 90 px.
                if (settings.ShowDashboard)
                {
                    buttonTop1 = buttonTop2 = 4;
                    buttonLeft1 = 294;
                    buttonLeft2 = 326;
                }
                else
                {
                    sb.AppendLine("<div class=\"mapButton\" style=\"top: 10px; left: 10px;\">");
                    sb.AppendLine("    <button onclick=\"Zoom(1)\">+</button>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("<div class=\"mapButton\" style=\"top: 34px; left: 10px;\">");
                    sb.AppendLine("    <button onclick=\"Zoom(-1)\">-</button>");
                    sb.AppendLine("</div>");
                    buttonTop1 = 58;
                    buttonTop2 = 90;
                    buttonLeft1 = buttonLeft2 = 10;
                }
                // The R and A buttons switch the map type in the page itself, without rebuilding
                // it.
                sb.AppendLine("<div class=\"mapButton\" style=\"top: " + buttonTop1 + "px; left: " + buttonLeft1 + "px;\" id=\"roadButton\">");
                sb.AppendLine("    <button onclick=\"map.setView({ mapTypeId: Microsoft.Maps.MapTypeId.road })\">R</button>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"mapButton\" style=\"top: " + buttonTop2 + "px; left: " + buttonLeft2 + "px;\" id=\"aerialButton\">");
                sb.AppendLine("    <button onclick=\"map.setView({ mapTypeId: Microsoft.Maps.MapTypeId.aerial })\">A</button>");
                sb.AppendLine("</div>");
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");
            }
            catch (Exception)
            {
                // a failure part way through reaches the caller, which reports it, and no
                // truncated page is shown or saved
                throw;
            }

            // The page is shown, and optionally saved, only once it has been built in full.
            mapBrowser.DocumentText = sb.ToString();
            //If a save file location was supplied, save the .html file to that location.
            if (saveFilePath != null)
                File.WriteAllText(saveFilePath, sb.ToString());
        }
    }
}
