/*
 * Keeps the OpenLayers provider settings: Load reads a whole OLSettings from an XML file in the
 * executing assembly's folder, Save writes this instance back to the same path, and the
 * constructor gives a new instance its defaults.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Evrovo;
using Evrovo.Utility;

namespace PeldaRix
{
    /// <summary>
    /// Settings of the OpenLayers map provider, kept in evrovoOLSettings.xml beside the add-in.
    /// </summary>
    public class OLSettings : IEvrovoProviderSettings
    {
        private string[] availMapTypes = { "Road", "Aerial" };

        public string DefaultMapType;
        /// <summary>
        /// Each read returns a new copy of availMapTypes, so callers cannot change the fixed list,
        /// and XmlIgnore keeps it out of the XML file.
        /// </summary>
        [XmlIgnore]
        public List<string> AvailableMapTypes { get { return new List<string>(availMapTypes); } }
        public string MapTile;
        public string BingMapsKey;

        public static OLSettings Load()
        {
            return (OLSettings)Utility.LoadFromXml(Utility.GetExecutingAssemblyLocation() + "evrovoOLSettings.xml", typeof(OLSettings));
        }

        public void Save()
        {
            Utility.SaveAsXml(this, Utility.GetExecutingAssemblyLocation() + "evrovoOLSettings.xml");
        }

        public OLSettings()
        {
            // "Road" is one of availMapTypes, so the dialog's list can select this default.
            DefaultMapType = "Road";
            MapTile = "";
            BingMapsKey = "";
        }
    }
}
