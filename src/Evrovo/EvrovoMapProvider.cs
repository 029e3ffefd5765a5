/*
 * Keeps a named list of map implementations, each pairing a display name with a type name, stored
 * in an XML file beside the executing assembly. Load reads the file and, when the list is empty,
 * seeds two entries and saves them back. Callers choose an entry with Find or Default and call
 * GetProvider, which creates the named type by reflection as an IEvrovoMap.
 */
using Evrovo.Utility;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evrovo
{
    public class EvrovoMapProvider
    {
        #region Constructor

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild entries when the list is
        /// deserialised.
        /// </summary>
        public EvrovoMapProvider()
        {
        }

        public EvrovoMapProvider(string name, string className, string pathname)
        {
            this.name = name;
            this.className = className;
            this.pathname = pathname;
        }

        #endregion



        #region Properties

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

        #endregion

        /// <summary>
        /// Creates the map named by ClassName through reflection. On any failure it falls back to
        /// PeldaRix.OpenLayers, so it never returns null.
        /// </summary>
        public IEvrovoMap GetProvider()
        {
            try
            {
                Type provider;
                // An unqualified type name is only looked up in the calling assembly and mscorlib;
                // a null result skips creation and returns the fallback below.
                provider = Type.GetType(this.className);
                if (provider != null)
                {
                    return (IEvrovoMap)Activator.CreateInstance(provider);
                }
            }
            catch (Exception e)
            {
            }
            return new PeldaRix.OpenLayers();
        }
    }


    /// <summary>
    /// Sets the XML root element name so Save and Load agree on the file's shape.
    /// </summary>
    [XmlRoot("EvrovoMapProviders")]
    public class EvrovoMapProviders : List<EvrovoMapProvider>
    {
        #region Constructor

        public EvrovoMapProviders() : base()
        {
        }
        #endregion

        #region Properties
        public EvrovoMapProvider Default
        {
            get
            {
                // Prefers the second entry, which after seeding is OpenLayers; a one-entry list
                // gives its only entry, and an empty list makes the indexer throw.
                return Count > 1 ? this[1] : this[0];
            }
        }
        #endregion

        #region Methods
        public EvrovoMapProvider Find(string name)
        {
            if (name != null)
            {
                foreach (EvrovoMapProvider provider in this)
                {
                    // Ordinal, case-sensitive match; the first entry with that name wins, and a
                    // null name or no match returns null.
                    if (provider.Name == name)
                    {
                        return provider;
                    }
                }
            }
            return null;
        }
        public static EvrovoMapProviders Load()
        {
            // Joined to the assembly directory by the leading backslash; Save uses the same path.
            const string FILENAME = @"\EvrovoMapProviders.xml";

            EvrovoMapProviders providers = (EvrovoMapProviders)Utility.Utility.LoadFromXml(Utility.Utility.GetExecutingAssemblyLocation() + FILENAME, typeof(EvrovoMapProviders));
            providers.Clear();
            if (providers.Count == 0)
            {
                // Order matters here, because Default returns the entry at index 1.
                providers.Add(new EvrovoMapProvider("Bing", "PeldaRix.BingMapBuilder", null));
                providers.Add(new EvrovoMapProvider("OpenLayers", "PeldaRix.OpenLayers", null));
                providers.Save();
            }
            return providers;
        }

        public void Save()
        {
            const string FILENAME = @"\EvrovoMapProviders.xml";

            Utility.Utility.SaveAsXml(this, Utility.Utility.GetExecutingAssemblyLocation() + FILENAME);
        }

        #endregion
    }

}
