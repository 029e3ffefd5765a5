/*
 * Implements the Evrovo geocoder interface against the MapQuest open geocoding service, reading
 * the API key from settings loaded once in the constructor. Geocode sends a free-text address,
 * parses the XML reply and fills a dictionary keyed by the labels in GeocodeResultFieldLabels,
 * returning a confidence score, or -1 when the request or parsing fails. Find sends the same kind
 * of request but returns coordinates and a zoom level through out parameters, and lets any
 * exception reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Xml;
using Evrovo;
using System.Windows.Forms;

namespace MapQuest
{
    class Geocoder : IEvrovoGeocoder
    {
        /// <summary>
        /// Loaded from disk once per instance, so a key saved through the configuration dialog is
        /// seen only by geocoders created afterwards.
        /// </summary>
        private Settings settings;

        public Geocoder()
        {
            geocodeColumnHeadings = new List<string>(new string[] { "latitude", "longitude", "Match", "geocodeServiceAccuracy", "Address" });
            settings = Settings.Load();
        }
        /// <summary>
        /// Keys that Geocode may add to its results dictionary; any of them can be absent for a
        /// given address.
        /// </summary>
        private List<string> geocodeColumnHeadings;
        /// <summary>
        /// Returns the same list instance on every call, so changes a caller makes to it are seen
        /// by later callers.
        /// </summary>
        public List<string> GeocodeResultFieldLabels
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return geocodeColumnHeadings; }
        }

        public bool HasConfigurationUI
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public string APIKey
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return settings.APIKey; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsValidAPIKey()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DialogResult ShowConfigurationUI()
        {
            return new MapQuestGeocodeConfiguration().ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Geocode(string searchAddress, out Dictionary<string, string> results)
        {
            // Any key written here is added at most once, so the catch block can still add "Match"
            // when a failure happens before the distance qualifier is read.
            results = new Dictionary<string, string>();
            double matchConfidence = 0;
            string optionalSearch = "";
            // The address is percent-escaped, but the API key is appended as stored, so it must
            // already be safe to place in a query string.
            string restString = "http://open.mapquestapi.com/geocoding/v1/address?address=" + Uri.EscapeDataString(searchAddress) + "&key=" + settings.APIKey;
            try
            {
                string responseFromServer;
                using (WebClient wc = new WebClient())
                {
                    responseFromServer = wc.DownloadString(restString);
                }
                XmlDocument xmlDoc = new XmlDocument();                
                xmlDoc.LoadXml(responseFromServer);
                XmlNodeList nodeList;
                XmlNodeList lngList;
                
                // Only the first lat and lng elements are used, so when the reply holds several
                // locations the first one wins.
                if ((nodeList = xmlDoc.GetElementsByTagName("lat")).Count > 0)
                {
                    lngList = xmlDoc.GetElementsByTagName("lng");
                    results.Add("latitude", nodeList[0].InnerText);
                    results.Add("longitude", lngList[0].InnerText);
                } else {
                    throw new Exception("Lat/Long not returned.");
                }                
                // The first two characters of the qualifier are dropped before matching; the rest
                // maps "exact" to 1, "close" to 0.7 and "far" to 0.3, and anything else to 0. Text
                // shorter than two characters makes Substring throw, which the catch turns into
                // -1.
                if ((nodeList = xmlDoc.GetElementsByTagName("distanceQualifier")).Count > 0)
                {
                    optionalSearch = nodeList[0].InnerText.Substring(2);
                    matchConfidence = optionalSearch.Contains("exact") ? 1 : optionalSearch.Contains("close") ? 0.7 : optionalSearch.Contains("far") ? 0.3 : 0;
                    results.Add("Match", nodeList[0].InnerText);
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("distanceQuantity")).Count > 0)
                {
                    results.Add("geocodeServiceAccuracy", nodeList[0].InnerText);
                }
                // Reused here as the accumulator for the display address.
                optionalSearch = "";
                // Address parts are joined with ", " in the order street, adminArea5 down to
                // adminArea1, then postalCode, skipping empty ones; a street "1 Main St",
                // adminArea5 "Town" and postalCode "12345" give "1 Main St, Town, 12345".
                if ((nodeList = xmlDoc.GetElementsByTagName("street")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("adminArea5")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("adminArea4")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("adminArea3")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("adminArea2")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("adminArea1")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }
                if ((nodeList = xmlDoc.GetElementsByTagName("postalCode")).Count > 0 && nodeList[0].InnerText != "")
                {
                    optionalSearch += (optionalSearch != "" ? ", " : "") + nodeList[0].InnerText;
                }

                // When every part is empty, no "Address" key is written.
                if (optionalSearch != "")
                {
                    results.Add("Address", optionalSearch);
                }
            }
            catch (Exception ex)
            {
                // The failure text goes under "Match" so the caller sees it in the same column as
                // the qualifier; -1 keeps a failure apart from a reply with no recognised
                // qualifier, which scores 0.
                results.Add("Match", ex.Message);
                return -1;
            }

            return matchConfidence;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Find(string searchAddress, out LatitudeLongitude latLong, out List<LatitudeLongitude> boundingBox, out int zoomLevel)
        {
            // Network, XML and number-format errors are not caught here and reach the caller.
            string restString = "http://open.mapquestapi.com/geocoding/v1/address?address=" + Uri.EscapeDataString(searchAddress) + "&maxResults=2&key=" + settings.APIKey;
            latLong = new LatitudeLongitude();
            boundingBox = new List<LatitudeLongitude>();
            // Default zoom, used whenever the reply has no usable zoom hint.
            zoomLevel = 16;            

            WebClient wc = new WebClient();
            string responseFromServer = wc.DownloadString(restString);
            XmlDocument xmlDoc = new XmlDocument();            
            xmlDoc.LoadXml(responseFromServer);
            XmlNodeList nodeList;                        
            // Coordinates are parsed with the invariant culture, so a dot decimal separator is
            // expected whatever the local settings are.
            if ((nodeList = xmlDoc.GetElementsByTagName("lat")).Count > 0)
            {
                latLong.Latitude = Convert.ToDouble(nodeList[0].InnerText, CultureInfo.InvariantCulture);
                nodeList = xmlDoc.GetElementsByTagName("lng");
                latLong.Longitude = Convert.ToDouble(nodeList[0].InnerText, CultureInfo.InvariantCulture);
                // The zoom is taken from the text after "name=" up to the next "/>" and must be an
                // integer, otherwise Convert.ToInt32 throws.
                if ((nodeList = xmlDoc.GetElementsByTagName("substituted1")).Count > 0)
                {
                    string optionalSearch = nodeList[0].InnerText;
                    int index = optionalSearch.IndexOf("name=");
                    if (index > -1)
                    {
                        optionalSearch = optionalSearch.Substring(index + 5);
                        int endIndex = optionalSearch.IndexOf("/>");
                        if (endIndex > -1)
                            zoomLevel = Convert.ToInt32(optionalSearch.Substring(0, endIndex));
                    }
                }
                return 1;
            }
            // On this path latLong keeps its default values; boundingBox stays empty on both
            // return paths.
            return 0;
        }
    }
}
