namespace Nominatim
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net;
    using System.Windows.Forms;
    using System.Xml;

    using Evrovo;
    using Evrovo.Utility;

    /// <summary>
    /// A geocode query provider using the OpenStreet Maps API as provided by Nominatim.
    /// </summary>
    internal class Geocoder : IEvrovoGeocoder
    {
        /// <summary>
        /// Holds the same labels, in the same order, as the keys that Geocode adds to its results.
        /// </summary>
        private List<string> geocodeColumnHeadings;        // the headings for the results columns of the geocoded data

        /// <summary>
        /// Constructor.
        /// </summary>
        public Geocoder()
        {
            // These seven names must match the keys added in Geocode, or result columns will not
            // line up with their headings.
            geocodeColumnHeadings = new List<string>(new string[] { "Latitude", "Longitude", "Display Name", "Class", "Type", "Place ID", "Importance" });
        }

        /// <summary>
        /// Returns the address field labels for the results of the geocode operation.
        /// </summary>
        public List<string> GeocodeResultFieldLabels { get { return geocodeColumnHeadings; } }

        /// <summary>
        /// Returns true if the provider has a configuration UI, false otherwise.
        /// </summary>
        public bool HasConfigurationUI
        {
            // With this false, ShowConfigurationUI is not expected to be called; it throws.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The API key to the geocoding service.
        /// </summary>
        public string APIKey
        {
            get
            {
                // An empty key; no key is sent in the requests built below.
                return "";
            }
        }

        // A key isn't required for Nominatim, so always return true.
        public bool IsValidAPIKey()
        {
            return true;
        }

        /// <summary>
        /// Shows the configuration form for the geocoding source.
        /// </summary>
        /// <returns>An error, as there is no configuration option.</returns>
        public DialogResult ShowConfigurationUI()
        {
            // Throws because HasConfigurationUI reports false.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Geocodes a text address.
        /// </summary>
        /// <param name="searchAddress">The address.</param>
        /// <param name="results">On out, the geocoded address fields and their results.</param>
        /// <returns>1 if a result was found, 0 if none was found and -1 if there was an error.</returns>
        public double Geocode(string searchAddress, out Dictionary<string, string> results)
        {
            // Nominatim geocoding URL
            results = new Dictionary<string, string>();
            // The address is escaped so spaces, commas and ampersands in it cannot break the query
            // string.
            string requestUrl = @"http://open.mapquestapi.com/geocoding/v1/address?location=" + Uri.EscapeDataString(searchAddress) + "&format=xml";
            try
            {
                string xmlResponse;
                using (WebClient webClient = new WebClient())
                {
                    xmlResponse = webClient.DownloadString(requestUrl);
                }

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlResponse);

                // Only the first result element is used when several come back.
                XmlNodeList resultInfo = xmlDocument.GetElementsByTagName("result");
                if (resultInfo.Count > 0)
                {
                    // A missing attribute makes Attributes[...] return null, and .Value then
                    // throws; the catch turns that into a -1 result.
                    results.Add("Latitude", resultInfo[0].Attributes["lat"].Value);
                    results.Add("Longitude", resultInfo[0].Attributes["lon"].Value);
                    results.Add("Display Name", resultInfo[0].Attributes["display_name"].Value);
                    results.Add("Class", resultInfo[0].Attributes["class"].Value);
                    results.Add("Type", resultInfo[0].Attributes["type"].Value);
                    results.Add("Place ID", resultInfo[0].Attributes["place_id"].Value);
                    results.Add("Importance", resultInfo[0].Attributes["importance"].Value);
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception error)
            {
                // On error the dictionary holds only this key, not the column headings.
                results.Add("Geocode Error", error.Message);
                return -1;
            }
        }

        /// <summary>
        /// Finds an address.
        /// </summary>
        /// <param name="searchAddress">The address.</param>
        /// <param name="latLong">On out, the location found.</param>
        /// <param name="boundingBox">On out, the bounding box of the location found.</param>
        /// <param name="zoomLevel">On out, the zoom level for the location.</param>
        /// <returns>1 if the address was found, otherwise 0.</returns>
        public double Find(string searchAddress,
                           out LatitudeLongitude latLong,
                           out List<LatitudeLongitude> boundingBox,
                           out int zoomLevel)
        {
            // The URL for the Nominatim API.
            string requestUrl = @"http://open.mapquestapi.com/geocoding/v1/address?location=" + Uri.EscapeDataString(searchAddress) + "&format=xml";

            // The out values are set before any request, so on a 0 return the caller gets an empty
            // point, an empty box and zoom 16.
            latLong = new LatitudeLongitude();
            boundingBox = new List<LatitudeLongitude>();
            zoomLevel = 16;

            // Unlike Geocode, nothing is caught here: network, XML and parse failures reach the
            // caller as exceptions.
            string xmlResponse;
            using (var webClient = new WebClient())
            {
                xmlResponse = webClient.DownloadString(requestUrl);
            }

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlResponse);

            XmlNodeList resultInfo = xmlDocument.GetElementsByTagName("result");
            if (resultInfo.Count > 0)
            {
                // Invariant culture is used because the service writes decimals with a dot; a
                // locale with a comma separator would misread them.
                latLong.Latitude = Convert.ToDouble(resultInfo[0].Attributes["lat"].Value, CultureInfo.InvariantCulture);
                latLong.Longitude = Convert.ToDouble(resultInfo[0].Attributes["lon"].Value, CultureInfo.InvariantCulture);

                string bb = resultInfo[0].Attributes["boundingbox"].Value;
                // The box is read as four comma-separated numbers; index 0 pairs with 2 and 1
                // pairs with 3. For "51.1,51.2,-0.2,-0.1" the corners are (51.1,-0.2) and
                // (51.2,-0.1).
                string[] bbArray = bb.Split(',');
                boundingBox.Add(new LatitudeLongitude(Convert.ToDouble(bbArray[0], CultureInfo.InvariantCulture), Convert.ToDouble(bbArray[2], CultureInfo.InvariantCulture)));
                boundingBox.Add(new LatitudeLongitude(Convert.ToDouble(bbArray[1], CultureInfo.InvariantCulture), Convert.ToDouble(bbArray[3], CultureInfo.InvariantCulture)));

                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
