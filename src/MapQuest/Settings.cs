/*
 * Holds the MapQuest API key and stores it as XML in MapQuest.xml beside the executing assembly,
 * so Load reads back what Save wrote.
 */
using Evrovo.Utility;

namespace MapQuest
{
    public class Settings
    {
        public string APIKey;
        public Settings()
        {
            // An empty key is still appended to request URLs.
            APIKey = "";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Settings Load()
        {
            // The file name is appended directly to the returned location, so that location must
            // end with a path separator for the file to sit in its folder.
            return (Settings)Utility.LoadFromXml(Utility.GetExecutingAssemblyLocation() + @"MapQuest.xml", typeof(Settings));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Save()
        {
            Utility.SaveAsXml(this, Utility.GetExecutingAssemblyLocation() + @"MapQuest.xml");
        }
    }
}
