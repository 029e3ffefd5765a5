/*
 * Sets up an OpenLayers-based map provider for OS tiles by building the CSS and JavaScript the
 * base map page uses, with the tile URL taken from OSSettings and the chosen map type. Selecting
 * an area opens a dialog for new places. Info boxes gain an Insights button that calls back into
 * this object through the browser's scripting bridge. Setting the map type rebuilds the script,
 * and DisableCustomDraw removes the layer that script creates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Evrovo;
using PeldaRix;
using PeldaRix.Properties;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace OS
{
    /// <summary>
    /// COM visibility lets the WebBrowser expose this object to page script as window.external,
    /// which the Insights button depends on.
    /// </summary>
    [ComVisible(true)]
    public class OrdnanceSurvey : OpenLayers
    {
        // Extra Settings specific to a mapping API
        private OSSettings OSSettings;
        /// <summary>
        /// This stays null until a map type is set, and the getter then falls back to the settings
        /// default.
        /// </summary>
        private string _currentMapType;

        // public constructor
        public OrdnanceSurvey()
        {
            // load the settings
            OSSettings = OSSettings.Load();

            // build the javascript
            buildJS();

            // Set a default map location
            EmptyMapLocation = new double[] { 51.93788, -1.470625, 7 };

            // Hook up the MapSelectionChanged event() to this class's function.
            MapSelectionChanged += new EventHandler<EvrovoMapSelectionChangeEventArgs>(OS_MapSelectionChanged);
        }

        /// <summary>
        /// Without a places API key this warns and stops; otherwise it opens the new-places dialog
        /// for the selection's center and radius.
        /// </summary>
        private void OS_MapSelectionChanged(Object sender, EvrovoMapSelectionChangeEventArgs e)
        {

            // if they have not set the API key then we cannot use OS data
            if (OSSettings.PlacesAPIKey == "")
            {
                MessageBox.Show(Resources.OrdinanceSuvey_PlacesAPIKeyRequired, Resources.OrdinanceSuvey_PlacesAPIKeyRequiredTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            OSNewPlaces places = new OSNewPlaces(e.Center, e.Radius);
            if (places.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result refreshes the map through the ribbon, so cancelling leaves the
                // shown data as it was.
                Globals.Ribbons.EvrovoRibbon.RefreshMap();
            }
        }

        /// <summary>
        /// This rebuilds the CSS and script strings from the current settings, both at construction
        /// and whenever CurrentMapType is set.
        /// </summary>
        private void buildJS()
        {
            AdditionalCss = Resources.OrdinanceSuvey_InfoWindowCSS;

            InitialJS = Resources.OrdinanceSuvey_InitialJS;

            // Declares a global mapLayer as a spherical-mercator XYZ base layer whose tile URL
            // carries the map key and the current map type as the WMTS layer; DisableCustomDraw
            // later destroys this variable by name.
            MapLayerJS = "var mapLayer = new OpenLayers.Layer.XYZ('Map Data', '" + OSSettings.MapUrl + "?key=" + OSSettings.MapKey + "&style=default&tilematrixset=default027mm&Service=WMTS&REQUEST=GetTile&Version=1.0.0&Format=image/png&Layer=" + CurrentMapType + "', { isBaseLayer: true, sphericalMercator: true });";

            StringBuilder bannerJs = new StringBuilder();

            // When the page is ready, this adds a banner holding a logo link to the body, places
            // it 43 pixels right of the zoom control at the same top, and appends a link button
            // inside the zoom control.
            bannerJs.AppendLine("$(document).ready(function () {");
            bannerJs.AppendLine("    var $infoWindow = $('.olPopup');");
            bannerJs.AppendLine("    var $banner = $('<div/>',{id: 'os-banner'});");
            bannerJs.AppendLine("    var $statement = $('<a/>',{href: 'http://www.ordnancesurvey.co.uk/about/terms-and-conditions/best-practice.html', title:'Ordnance Survey Best Practise', html:'' });");
            bannerJs.AppendLine("    var $copyright = $('<div/>', {html:'' });");
            bannerJs.AppendLine("    var $button = $('<a/>',{href: 'http://www.mapprovider.example/government/', title:'view more detail', text:'' });");
            bannerJs.AppendLine("    $('body').append($banner);");
            bannerJs.AppendLine("    $('#os-banner').append($statement);");
            bannerJs.AppendLine("    $('#os-banner').append($copyright);");
            bannerJs.AppendLine("    var $olControlZoom = $('div.olControlZoom');");
            bannerJs.AppendLine("    var os_position = $olControlZoom.position();");
            bannerJs.AppendLine("    $banner.css('left', os_position.left + 43);");
            bannerJs.AppendLine("    $banner.css('top', os_position.top);");
            bannerJs.AppendLine("    var os_logo = $('<img/>',{src: 'http://layers.mapprovider.example/lanes/OS/OS_OpenData_Logo.png'});");
            bannerJs.AppendLine("    $statement.append(os_logo);");
            bannerJs.AppendLine("    $olControlZoom.append($button);");
            bannerJs.AppendLine("});");

            AdditionalJS = bannerJs.ToString();
        }

        #region Standard Map Provider Functions

        /// <summary>
        /// Set this to true if you have custom configuration in ShowConfigurationUI()
        /// </summary>
        public override bool HasConfigurationUI
        {
            get { return true; }
        }

        /// <summary>
        /// Override this to show a configuration UI, either using a modal or modeless display
        /// </summary>
        public override DialogResult ShowConfigurationUI()
        {
            OSMapConfiguration modal = new OSMapConfiguration();
            return modal.ShowDialog();
        }

        /// <summary>
        /// Get the list of available map types
        /// </summary>
        public override List<string> AvailableMapTypes
        {
            get { return OSSettings.AvailableMapTypes; }
        }

        /// <summary>
        /// The current or default map type
        /// </summary>
        public override string CurrentMapType
        {
            get
            {
                if (_currentMapType == null)
                {
                    return OSSettings.DefaultMapType;
                }
                return _currentMapType;
            }
            set
            {
                _currentMapType = value;
                // The layer script embeds the map type, so it must be rebuilt before the change
                // can take effect.
                buildJS();
            }
        }

        public override WebBrowser MapBrowser
        {
            get
            {
                return base.MapBrowser;
            }
            set
            {
                // After the browser is set, this object is registered as its scripting object so
                // that window.external calls reach OSInsightClick.
                base.MapBrowser = value;

                // Add this class visible to the webbrowser component
                value.ObjectForScripting = this;
            }
        }

        /// <summary>
        /// The Insights button is added only when an Insight API key is set and the item built from
        /// the id and DataTables has a non-empty Id.
        /// </summary>
        public override string GetInfoboxContent(string mapItemId)
        {
            string html = base.GetInfoboxContent(mapItemId);

            if (OSSettings.InsightAPIKey != "")
            {
                // build the Map Item that JS passed in, with our C# object
                EvrovoMapItem mapitem = new EvrovoMapItem(mapItemId, DataTables);

                if (mapitem.Id != null && mapitem.Id != "")
                {
                    // add the Insights button
                    html = html + "<input type='button' value='View Insights' onclick='window.external.OSInsightClick(\"" + EscapeJsString(mapitem.Id) + "\");' />";
                    // Removes every closing apE tag and appends a single one, so the button ends
                    // up inside that element.
                    html = html.Replace("</apE>", "") + "</apE>";
                }

            }

            return html;
        }

        private static string EscapeJsString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Called when the user clicks on the OS Insights button
        /// </summary>
        public void OSInsightClick(String itemId)
        {
            OSInsights insights = new OSInsights(itemId);
            insights.ShowDialog();
        }

        public override void DisableCustomDraw()
        {
            // Evaluates script in the page to destroy the mapLayer variable that MapLayerJS
            // declared.
            MapBrowser.Document.InvokeScript("eval", new object[] { "mapLayer.destroy();" });
        }

        #endregion

    }
}
