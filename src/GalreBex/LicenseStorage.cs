namespace GalreBex
{
    public static class LicenseStorage
    {
        /// <summary>
        /// The one licence file: License.lic in the add-in's application data folder.
        /// </summary>
        public static string GetLicenseFilePath()
        {
            return System.IO.Path.Combine(global::Evrovo.Folders.Utility.GetApplicationDataFolder(), "License.lic");
        }
    }
}
