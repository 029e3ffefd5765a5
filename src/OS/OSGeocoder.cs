/*
 * Geocodes addresses through a findAddressCandidates REST endpoint, by default the ArcGIS
 * geocoding service, with settings kept in an XML config file beside the executing assembly.
 * OSGeocoder's constructor loads OSSettings, and each request appends the address, a fixed US
 * country code, output fields and the PlacesAPIKey token to PlacesUrl. Geocode reports failure as
 * -1 with a TextResult message and fills a string dictionary keyed like GeocodeResultFieldLabels.
 * Find returns typed coordinates and lets exceptions reach the caller. Both read only the first
 * element of each tag in the XML response.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Evrovo;
using Evrovo.Utility;

namespace OS
{
    public class OSSettings: IEvrovoProviderSettings
    {
        private string[] availMapTypes = { "Road", "Arial", "Pedestrian", "Dark" };

        public string DefaultMapType;
        /// <summary>
        /// Each read copies availMapTypes into a new list, so callers cannot change the array;
        /// XmlIgnore keeps the list out of the config file.
        /// </summary>
        [XmlIgnore]
        public List<string> AvailableMapTypes { get { return new List<string>(availMapTypes); } }
        public string MapKey;
        public string PlacesAPIKey;
        public string InsightAPIKey;
        public string MapUrl;
        public string PlacesUrl;
        public string InsightUrl;
        public string InsightWindowSize;

        public static OSSettings Load()
        {
            return (OSSettings)Utility.LoadFromXml(Utility.GetExecutingAssemblyLocation() + @"\ArcGIS.cfg", typeof(OSSettings));
        }

        public void Save()
        {
            Utility.SaveAsXml(this, Utility.GetExecutingAssemblyLocation() + @"\ArcGIS.cfg");
        }

        /// <summary>
        /// With these defaults the keys are empty, so Geocode returns -1 and Find throws until a
        /// Places key is set.
        /// </summary>
        public OSSettings()
        {
            DefaultMapType = "Road";
            MapKey = "";
            PlacesAPIKey = "";
            InsightAPIKey = "";
            MapUrl = "http://js.arcgis.com/3.12/";
            PlacesUrl = "http://geocode.arcgis.com/arcgis/rest/services/World/GeocodeServer/findAddressCandidates?singleLine=";
            InsightUrl = "http://places.arcgis.com/arcgis/rest/services/places-service/v1_beta3/category/";
            InsightWindowSize = "800,380/480,320";
        }
    }
    public class OSGeocoder : IEvrovoGeocoder
    {
        private List<string> geocodeColumnHeadings;

        private OSSettings settings;

        public OSGeocoder()
        {
            // These names match the keys Geocode writes into its results dictionary.
            geocodeColumnHeadings = new List<string>
            {
                "Latitude", "Longitude", "TextResult", "Confidence", "Country", "County"
            };
            settings = OSSettings.Load();
        }

        public List<string> GeocodeResultFieldLabels
        {
            get
            {
                // The same list instance is returned each time, so a caller that edits it changes
                // the labels of this geocoder.
                return geocodeColumnHeadings;
            }
        }
        public bool HasConfigurationUI { get { return true; } }

        public string APIKey
        {
            get
            {
                // Only the Places key is used in requests by this class; MapKey and InsightAPIKey
                // are not read here.
                return settings.PlacesAPIKey;
            }
        }
        public bool IsValidAPIKey()
        {
            try
            {
                WebClient webClient = new WebClient();
                // Searches for the literal address "test" as JSON and counts any completed
                // response as valid without reading it; WebClient throws WebException on network
                // failures and error HTTP statuses, which become false.
                webClient.DownloadString(settings.PlacesUrl + "test&countryCode=US&outFields=AddNum&f=json&forStorage=false&token=" + settings.PlacesAPIKey);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public DialogResult ShowConfigurationUI()
        {
            OSGeocodeConfiguration cfgForm = new OSGeocodeConfiguration();
            return cfgForm.ShowDialog();
        }

        public double Geocode(string searchAddress, out Dictionary<string, string> results)
        {
            results = new Dictionary<string, string>();

            // No request is sent without a key; the reason goes into TextResult.
            if (settings.PlacesAPIKey == "")
            {
                results.Add("TextResult", "API Key not set");
                return -1;
            }

            // Only partially qualified addresses seem to be handled correctly by the geocoder
            while (searchAddress.Contains(Environment.NewLine))
                searchAddress = searchAddress.Replace(Environment.NewLine, " ");

            // On success the Score branch below always sets this, so a successful call returns the
            // parsed score.
            double accuracy = 0;

            // EscapeDataString percent-encodes the address, the outFields commas are already
            // written as %2C, and f=xml makes the response XML for the parsing below.
            string url = settings.PlacesUrl + System.Uri.EscapeDataString(searchAddress) + "&countryCode=US&outFields=AddNum%2CCity%2CCntry_Name%2CGeneral_Flag%2CRegion&f=xml&forStorage=false&token=" + settings.PlacesAPIKey;
            try
            {
                string response;

                using (WebClient webClient = new WebClient())
                {
                    response = webClient.DownloadString(url);
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(response);
                XmlNodeList geoCandidate;
                XmlNodeList scoreCandidate;

                // GetElementsByTagName searches the whole response, so the first DisplayY in
                // document order is taken.
                if ((geoCandidate = xmlDoc.GetElementsByTagName("DisplayY")).Count>0)
                {
                    XmlNodeList lonCandidate = xmlDoc.GetElementsByTagName("DisplayX");
                    // Latitude is DisplayY and Longitude DisplayX. Only the first candidate is used.
                    results.Add("Latitude", geoCandidate[0].InnerText);
                    results.Add("Longitude", lonCandidate[0].InnerText);
                }
                else
                {
                    // Throwing here routes the message into TextResult through the catch below.
                    throw new Exception("No matching location found.");
                }

                // geoCandidate is reused for each optional field; GeneralFlag, CntryName and
                // County are added only when present, so callers cannot assume those keys exist.
                if ((geoCandidate=xmlDoc.GetElementsByTagName("GeneralFlag")).Count > 0)
                {
                    results.Add("TextResult", geoCandidate[0].InnerText);
                }

                if ((scoreCandidate = xmlDoc.GetElementsByTagName("Score")).Count > 0)
                {
                    // InvariantCulture parses a period as the decimal separator whatever the
                    // machine's locale.
                    accuracy = Convert.ToDouble(scoreCandidate[0].InnerText, CultureInfo.InvariantCulture);
                    // A score of 0.85 gives High, 0.5 gives Moderate and 0.2 gives Low.
                    results.Add("Confidence", accuracy>=0.8 ? "High" : accuracy>= 0.4 ? "Moderate" : "Low");
                }
                else
                {
                    throw new Exception("No confidence score returned.");
                }

                if ((geoCandidate = xmlDoc.GetElementsByTagName("CntryName")).Count > 0)
                {
                    results.Add("Country", geoCandidate[0].InnerText);
                }

                if ((geoCandidate = xmlDoc.GetElementsByTagName("County")).Count > 0)
                {
                    results.Add("County", geoCandidate[0].InnerText);
                }
            }
            catch (Exception ex)
            {
                // The indexer overwrites a TextResult already taken from GeneralFlag instead of
                // throwing on a duplicate key; Latitude and Longitude added before the failure
                // stay in results.
                results["TextResult"] = ex.Message;
                return -1;
            }

            return accuracy;
        }

        public double Find(string searchAddress, out LatitudeLongitude latLong, out List<LatitudeLongitude> boundingBox, out int zoomLevel)
        {
            // Unlike Geocode, Find signals a missing key with an exception, and network and XML
            // errors below also reach the caller.
            if (settings.PlacesAPIKey == "")
            {
                throw new UnauthorizedAccessException("API Key not set");
            }

            string url = settings.PlacesUrl + System.Uri.EscapeDataString(searchAddress) + "&countryCode=US&outFields=AddNum&f=xml&forStorage=false&token=" + settings.PlacesAPIKey;
            // On every return boundingBox stays empty and zoomLevel stays 15; only latLong is
            // filled from the response.
            latLong = new LatitudeLongitude();
            boundingBox = new List<LatitudeLongitude>();
            zoomLevel = 15;

            string response;

            using (WebClient webClient = new WebClient())
            {
                response = webClient.DownloadString(url);
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(response);
            XmlNodeList latCandidate;
            XmlNodeList lonCandidate;
            XmlNodeList scoreCandidate;

            if ((latCandidate = xmlDoc.GetElementsByTagName("DisplayY")).Count > 0)
            {
                lonCandidate = xmlDoc.GetElementsByTagName("DisplayX");
                latLong.Latitude = Convert.ToDouble(latCandidate[0].InnerText, CultureInfo.InvariantCulture);
                latLong.Longitude = Convert.ToDouble(lonCandidate[0].InnerText, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new Exception("No matching location found.");
            }

            if ((scoreCandidate = xmlDoc.GetElementsByTagName("Score")).Count > 0)
            {
                // The raw first Score is returned; 0 means a location came back without any Score
                // element.
                return Convert.ToDouble(scoreCandidate[0].InnerText, CultureInfo.InvariantCulture);
            }
            return 0;
        }
    }
}
