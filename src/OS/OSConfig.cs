/*
 * Holds the OS endpoint URLs and Insight request items, stored as XML in a config folder beside
 * the executing assembly. Refresh downloads a new copy over that file, loads it, and copies its
 * map, places and insight URLs into OSSettings, which is saved on its own.
 */
using System;
using System.Collections.Generic;
using Evrovo.Utility;
using System.Net;

namespace OS
{
    public class InsightApiItem
    {
        public String Description;
        public String RequestType;
        public String RequestData;
        public String Url;
    }

    public class OSConfig
    {
        public String Version;
        public String MapUrl;
        public String PlacesUrl;
        public String InsightUrl;
        public List<InsightApiItem> InsightApiItems;
        /// <summary>
        /// This path is relative to the assembly location; Load and Save both append it, and
        /// Refresh downloads to the same path.
        /// </summary>
        private static string _filename = @"\config\OS.config";

        /// <summary>
        /// These are the default values, and the item list starts empty rather than null.
        /// </summary>
        public OSConfig()
        {
            Version = "2.0.01";
            MapUrl = "http://os.openspace.ordnancesurvey.co.uk/osmapapi/wmts";
            PlacesUrl = "http://www.ordnancesurvey.co.uk/ps/httpi/opennames/nameSearch/1.0";
            InsightUrl = "http://www.ordnancesurvey.co.uk/ps/httpi/insightAPI";
            InsightApiItems = new List<InsightApiItem>();
        }

        public void Refresh()
        {
            // download the updated config from our server
            using (WebClient wc = new WebClient())
            {
                wc.DownloadFile("https://config.mapprovider.example/addin/config/OS.config", Utility.GetExecutingAssemblyLocation() + @"\config\OS.config");
            }
            // This reads back the file just downloaded, so the download must finish first; Version
            // and InsightApiItems are not copied into the settings.
            OSConfig temp = OSConfig.Load();

            // now also save these config items into the OS settings file
            OSSettings settings = OSSettings.Load();
            settings.MapUrl = temp.MapUrl;
            settings.PlacesUrl = temp.PlacesUrl;
            settings.InsightUrl = temp.InsightUrl;
            settings.Save();
        }

        public static OSConfig Load()
        {
            return (OSConfig)Utility.LoadFromXml(Utility.GetExecutingAssemblyLocation() + _filename, typeof(OSConfig));
        }

        public void Save()
        {
            Utility.SaveAsXml(this, Utility.GetExecutingAssemblyLocation() + _filename);
        }

    }
}
