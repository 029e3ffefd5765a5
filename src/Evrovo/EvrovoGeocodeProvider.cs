/*
 * Keeps a named list of geocoder entries, each pairing a display name with a type name, read from
 * and written to an XML file beside the executing assembly. Load deserialises the list and, when
 * it comes back empty, seeds two entries and saves them at once. Callers pick an entry with Find
 * or Default and call GetProvider, which creates the named type by reflection and casts it to
 * IEvrovoGeocoder.
 */
using Evrovo.Utility;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evrovo
{
    public class EvrovoGeocodeProvider
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild entries from the file; the
        /// three-argument constructor is what Load uses for seeding.
        /// </summary>
        public EvrovoGeocodeProvider()
        {
        }

        public EvrovoGeocodeProvider(string name, string className, string pathname)
        {
            this.name = name;
            this.className = className;
            this.pathname = pathname;
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private string className;
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                className = value;
            }
        }
        private string pathname;
        public string Pathname
        {
            get
            {
                return pathname;
            }
            set
            {
                pathname = value;
            }
        }

        /// <summary>
        /// Creates the geocoder named by ClassName through reflection. If the type cannot be
        /// resolved, or construction or the cast throws, the built-in PeldaRix.Geocoding is returned
        /// instead, so this never returns null.
        /// </summary>
        public IEvrovoGeocoder GetProvider()
        {
            try
            {
                Type provider;
                // Type.GetType with a name that has no assembly qualifier only searches the
                // calling assembly and mscorlib, so a value like PeldaRix.Geocoding resolves only
                // if the type is found there; an unresolved name gives null and drops to the
                // fallback below.
                provider = Type.GetType(this.className);
                if (provider != null)
                {
                    return (IEvrovoGeocoder)Activator.CreateInstance(provider);
                }
            }
            catch (Exception e)
            {
            }
            return new PeldaRix.Geocoding();
        }
    }

    
    /// <summary>
    /// Fixes the XML root element name, so the file written by Save is read back by Load as this
    /// list type.
    /// </summary>
    [XmlRoot("EvrovoGeocodeProviders")]
    public class EvrovoGeocodeProviders : List<EvrovoGeocodeProvider>
    {
        public EvrovoGeocodeProvider Default
        {
            get
            {
                // Returns the first entry; on an empty list the List indexer throws
                // ArgumentOutOfRangeException, which Load's seeding keeps from happening after a
                // normal load.
                return this[0];
            }
        }

        public EvrovoGeocodeProvider Find(string name)
        {
            if (name != null)
            {
                foreach (EvrovoGeocodeProvider provider in this)
                {
                    // Plain string equality is ordinal and case-sensitive; when names repeat the
                    // first entry wins, and a null name or no match gives null.
                    if (provider.Name == name)
                    {
                        return provider;
                    }
                }
            }
            return null;
        }
        public static EvrovoGeocodeProviders Load()
        {
            // The leading backslash joins the name to the directory returned by
            // GetExecutingAssemblyLocation; Save builds the same path, so both touch one file.
            const string FILENAME = @"\EvrovoGeocodeProviders.xml";

            EvrovoGeocodeProviders providers = (EvrovoGeocodeProviders)Utility.Utility.LoadFromXml(Utility.Utility.GetExecutingAssemblyLocation() + FILENAME, typeof(EvrovoGeocodeProviders));
            // An empty list gets two entries, Evrovo first, and is written back straight away so
            // the next Load reads them from the file.
            if (providers.Count == 0)
            {
                providers.Add(new EvrovoGeocodeProvider("Evrovo", "PeldaRix.Geocoding", null));
                providers.Add(new EvrovoGeocodeProvider("Bing", "PeldaRix.BingMapRequest", null));
                providers.Save();
            }
            return providers;
        }

        public void Save()
        {
            const string FILENAME = @"\EvrovoGeocodeProviders.xml";

            Utility.Utility.SaveAsXml(this, Utility.Utility.GetExecutingAssemblyLocation() + FILENAME);
        }
    }
}
