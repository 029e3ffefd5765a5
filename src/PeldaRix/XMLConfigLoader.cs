using System.IO;

namespace PeldaRix
{
    public static class XMLConfigLoader
    {
        /// <summary>
        /// Create (if missing) and return the folder of data tables saved as XML files.
        /// </summary>
        public static string XmlFolderPath()
        {
            string folder = Path.Combine(global::Evrovo.Folders.Utility.GetApplicationDataFolder(), "DataTables");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
