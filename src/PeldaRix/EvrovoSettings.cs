using System;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using Evrovo.Utility;
using BingMaps;

namespace PeldaRix
{
    /// <summary>
    /// Serializable class which is saved to the folder specified in the installer
    /// </summary>

    public class EvrovoSettings
    {

        /// <summary>
        /// Stays false until a load or first-time save finishes, so after an exception the next
        /// access tries the whole load again.
        /// </summary>
        private static bool loaded = false;
        private static string fileFullName;
        //possible that AddInConfig exists but not these settings, then choose defaults
        public string ProductKey;
        public bool SuppressWelcomeWindow;
        public bool SuppressRegistrationWindow;
        /// <summary>
        /// These defaults remain when the XML file lacks the field, or when no file exists yet.
        /// </summary>
        public string MapProvider = "GoogleMaps";
        public string GeocodeProvider = "BingMaps";
        public bool AutoZoomMap = true;
        public bool AutoPanForInfobox = true;
        public string VersionNumber;
        public string DefaultPin = "Home.png";
        public string License; //empty string | "" = not entered; 0 = declined; length>=16 valid license	

        private static EvrovoSettings _Default = new EvrovoSettings();
        private EvrovoSettings() { }

        #region Default
        public static EvrovoSettings Default
        {
            get
            {
                try
                {
                    if (!loaded)
                    {
                        // The same path Save writes to, so a file saved on first run is found on
                        // later runs.
                        fileFullName = Utility.GetExecutingAssemblyLocation() + "\\EvrovoSettings.xml";
                        if (System.IO.File.Exists(fileFullName))
                        {
                            // Replaces the shared instance outright, so no value set on the old
                            // instance survives the load.
                            _Default = (EvrovoSettings)Utility.LoadFromXml(fileFullName, typeof(EvrovoSettings));
                        }
                        else
                        {
                            // Registration is suppressed unless the old Renewals setting is
                            // exactly "Renewal".
                            _Default.SuppressRegistrationWindow = Properties.Settings.Default.Renewals != "Renewal" ? true : false;
                            _Default.ProductKey = Properties.Settings.Default.productKey;
                            _Default.SuppressWelcomeWindow = Properties.Settings.Default.SuppressWelcomepopup;
                            

                            
                            // check only worst case scenario
                            // note now have the issue of transitioning to new style keys
                            if (Properties.Settings.Default.BMKey != "" && Properties.Settings.Default.BMKey != BMSettings.EvrovoKey && !BMSettings.IsPreviousEvrovoKey(Properties.Settings.Default.BMKey))
                            {
                                BMSettings bing = BMSettings.Load();
                                // The one carried-over key is used for both mapping and geocoding.
                                bing.MapKey = bing.GeocodeKey = Properties.Settings.Default.BMKey;
                                bing.Save();
                                _Default.MapProvider = "BingMaps";
                            }

                            // Writing the file here means this migration from the old settings
                            // runs only until a save succeeds.
                            Save();
                        }
                        loaded = true;
                    }

                }
                catch (Exception ex) 
                {
                    // After the error is shown, the file is left as it is, so the saved settings
                    // are not lost and the next access reads it again.
                    new global::Evrovo.Utility.UnexpectedError("Error in Evrovo.Settings", ex).ShowDialog();
                    //Hope you can do something like delete the file...
                }
                return EvrovoSettings._Default;
            }
        }
        #endregion

        /// <summary>
        /// Writes the shared instance only, stamping it with the running assembly version first.
        /// </summary>
        public static void Save()
        {
            //always update the version number when saved
            _Default.VersionNumber = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            global::Evrovo.Utility.Utility.SaveAsXml(_Default, Utility.GetExecutingAssemblyLocation() + "\\EvrovoSettings.xml");
        }

    }
}
