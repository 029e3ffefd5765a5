using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;

namespace Evrovo.Folders
{
    static class Utility
    {
        /// <summary>
        /// Create (if missing) and return path to the user's Application Data folder
        /// </summary>
        public static string GetApplicationDataFolder()
        {
            string appDataFolder;

            // Per-user roaming folder, so every Windows user gets separate maps.
            appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            appDataFolder = System.IO.Path.Combine(appDataFolder, "Evrovo");


            // Creating the folder here lets callers combine paths under it without checking first.
            if (!System.IO.Directory.Exists(appDataFolder))
                System.IO.Directory.CreateDirectory(appDataFolder);

            return appDataFolder;
        }

        public static void deleteMapsFolder(string applicationDataFolder)
        {

        }

        /// <summary>
        /// Create (if missing) and return path to Map Folder to which pages can be downloaded
        /// </summary>
        public static string GetDownloadedMapFolder()
        {
            // Every folder getter goes through GetApplicationDataFolder, so the parent "Evrovo"
            // folder is always created before its subfolder.
            string mapFolder = System.IO.Path.Combine(GetApplicationDataFolder(), "DownloadedMaps");

            if (!System.IO.Directory.Exists(mapFolder))
                System.IO.Directory.CreateDirectory(mapFolder);

            return mapFolder;
        }

        /// <summary>
        /// Create (if missing) and return path to MyMap Folder to which pages can be downloaded
        /// </summary>
        public static string GetDownloadedMyMapFolder()
        {
            string myMapFolder = System.IO.Path.Combine(GetApplicationDataFolder(), @"DownloadedMyMaps");

            if (!System.IO.Directory.Exists(myMapFolder))
                System.IO.Directory.CreateDirectory(myMapFolder);

            return myMapFolder;
        }

        public static string GetDownloadedGoogleMapFolder()
        {
            string googleMapFolder = System.IO.Path.Combine(GetApplicationDataFolder(), @"DownloadedGoogleMaps");

            if (!System.IO.Directory.Exists(googleMapFolder))
                System.IO.Directory.CreateDirectory(googleMapFolder);

            return googleMapFolder;
        }

        /// <summary>
        /// Get path to folder from which the executing assembly is located
        /// </summary>
        public static string GetExecutingAssemblyLocation()
        {
            Assembly exAssembly = Assembly.GetExecutingAssembly();
            // CodeBase is a file URI; its LocalPath gives a plain Windows path to the assembly's
            // location.
            Uri uri = new Uri(exAssembly.CodeBase);
            string localAssemblyFolderPath = System.IO.Path.GetDirectoryName(uri.LocalPath);
            // Combining with an empty string returns the folder path unchanged.
            return System.IO.Path.Combine(localAssemblyFolderPath, @"");
        }
    }
}
