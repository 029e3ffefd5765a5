/*
 * Exposes a COM-visible entry object whose Map and DataSets only work in the Developer version and
 * return null otherwise. Map is created once in the constructor, while DataSets builds a fresh
 * object on every read.
 */
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Runtime.InteropServices;

namespace PeldaRix
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class API : IAddInVSTO
    {
        private Map map;

        public Map Map 
        { 
            get
            {
                if (Globals.ThisAddIn.CurrentVersion != ThisAddIn.EvrovoVersion.Developer)
                {
                    return null;
                }
                return map; 
            }
        }

        public DataSets DataSets 
        {
            get
            {
                if (Globals.ThisAddIn.CurrentVersion != ThisAddIn.EvrovoVersion.Developer)
                {
                    return null;
                }
                return new DataSets(); 
            }
        }

        public API() : base()
        {
            map = new Map();
        }
    }
}
