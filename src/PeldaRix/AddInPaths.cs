namespace PeldaRix
{
    public static class AddInPaths
    {
        /// <summary>
        /// The folder where the add-in keeps the files it makes, such as exported images.
        /// </summary>
        public static string GetPath()
        {
            return global::Evrovo.Folders.Utility.GetApplicationDataFolder();
        }
    }
}
