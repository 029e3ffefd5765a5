/*
 * Persists the Bing Maps provider settings as XML in a file next to the executing assembly. Load
 * reads that file, blanks a map key that matches the retired one and forces the dashboard off.
 * Save writes the public fields back to the same file. Properties marked XmlIgnore are derived
 * from those fields or fixed, so they are never stored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Evrovo;
using Evrovo.Utility;

namespace BingMaps
{
	public class BMSettings : IEvrovoProviderSettings
	{
		public string DefaultMapType;
		public string MapKey;
		public bool ShareKey;
		public bool ShowDashboard;
		[XmlIgnore()]
		public static string EvrovoKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				return "";
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
public static bool IsPreviousEvrovoKey(string key)
		{
			return (key == "PREVIOUS_MAP_KEY_PLACEHOLDER");
		}
		[XmlIgnore()]
		public string GeocodeKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				// Returns "" for an empty MapKey and MapKey in every other case, null included, so
				// the getter always equals MapKey.
				if (!(MapKey != ""))
					return "";
				return MapKey;
			}
			// The geocode key is the map key, so setting it sets the map key.
			[MethodImpl(MethodImplOptions.NoInlining)]
	set
			{
				MapKey = value;
			}
		}
		[XmlIgnore()]
		public bool ShowLabels
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				// Tests for the substring "Labels": "AerialWithLabels" gives true, but
				// "LabelMapColored" gives false because it contains only "Label". A null
				// DefaultMapType throws here.
				if (!DefaultMapType.Contains("Labels"))
					return false;
				return true;
			}
		}
		[XmlIgnore()]
		public List<string> AvailableMapTypes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				return new List<string>(new string[] {
					"AerialWithLabels",
					"LabelMapColored",
					"Aerial"
				});
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
public static BMSettings Load()
		{
			BMSettings bmSettings = (BMSettings)Utility.LoadFromXml(Utility.GetExecutingAssemblyLocation() + "evrovoBMSettings.xml", typeof(BMSettings));
			if (IsPreviousEvrovoKey(bmSettings.MapKey))
			{
				// no longer works
				bmSettings.MapKey = "";
			}
			// This is reset on every load whatever the file holds, so the dashboard starts hidden
			// even after Save stored true.
			bmSettings.ShowDashboard = false;
			return bmSettings;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
public void Save()
		{
			Utility.SaveAsXml(this, Utility.GetExecutingAssemblyLocation() + "evrovoBMSettings.xml");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
public BMSettings()
		{
			DefaultMapType = "AerialWithLabels";
			MapKey = "";
			ShareKey = true;
		}
	}
}
