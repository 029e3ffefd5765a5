/*
 * Looks up coordinates for address text through the Bing Maps REST Locations service and returns
 * them in several shapes. Geocode and Find both go through bingFindLocation. It sends a free-form
 * query and flattens the first match's point and bounding box into one comma-separated string,
 * which they split apart; an empty string from it means no result. bingGeocode and
 * addressData.Geocode instead send separate address fields as query parameters and read the single
 * returned location's point. Geocode takes its key from settings loaded once at construction,
 * while Find loads the settings again on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Net;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Interop;
using Evrovo;
using Evrovo.Utility;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
		internal class Geocoding : IEvrovoGeocoder
		{
			public Boolean HasConfigurationUI { get { return false; } }

			public List<string> GeocodeResultFieldLabels
			{
			// The keys Geocode puts in its results, in the same order.
			get { return new List<string> { "Latitude", "Longitude" }; }
			}
		/// <summary>
		/// Loaded once in the constructor and not reloaded afterwards; APIKey and IsValidAPIKey
		/// both read it.
		/// </summary>
		private BingMaps.BMSettings settings;

			public Geocoding()
			{
				// load the current API keys when the object is created
				this.settings = BingMaps.BMSettings.Load();
			}

			public string APIKey
			{
				get
				{
					// An empty saved key falls back to the shared EvrovoKey; any other value is
					// returned as is, even one IsValidAPIKey would reject.
					if (this.settings.GeocodeKey != "")
						return this.settings.GeocodeKey;
					else
						return BingMaps.BMSettings.EvrovoKey;
				}
			}




		/// <summary>
		/// Returns 1 with the first match's point under "Latitude" and "Longitude", or 0 with no
		/// results when Bing finds nothing or the request fails.
		/// </summary>
		public double Geocode(string searchAddress, out Dictionary<string, string> results)
		{
			results = new Dictionary<string, string>();
			string _result = bingFindLocation(searchAddress, APIKey);
			if (_result == "")
			{ return 0; }

			// Written as the service gives them; bingFindLocation puts lat first, then lng.
			string[] latlng = _result.Split(',');
			// Only the first two of the six fields from bingFindLocation are used, and they stay
			// as the service's text rather than being parsed to numbers.
			results.Add("Latitude", latlng[0]);
			results.Add("Longitude", latlng[1]);
			return 1;
		}

		public Boolean IsValidAPIKey()
		{
			// Checks the saved key itself rather than APIKey, so an empty saved key is sent as is
			// instead of being replaced by the fallback.
			return bingstuff.CheckKey(settings.GeocodeKey);
		}

		public DialogResult ShowConfigurationUI()
			{
				BingMaps.BingGeocodeConfiguration config = new BingMaps.BingGeocodeConfiguration();
				return config.ShowDialog();
			}

		public string bingGeocode(addressData a)
		{

			// Online geocoding access through Bing Maps

			string LatLng = "";
			try
			{
				// Always uses the shared key and ignores any saved GeocodeKey.
				string key = BingMaps.BMSettings.EvrovoKey;

				// The fields default to empty strings, so only a field set to null is left out; an
				// empty one is still sent as an empty parameter. If StreetAddress is null, the
				// string starts with '&', e.g. '&locality=...'.
				string address = "";
				if (a.StreetAddress != null)
				{
					address += "addressLine=" + Uri.EscapeDataString(a.StreetAddress);
				}

				if (a.Locality != null)
				{
					address += "&locality=" + Uri.EscapeDataString(a.Locality);
				}

				if (a.AdminDistrict != null)
				{
					address += "&adminDistrict=" + Uri.EscapeDataString(a.AdminDistrict);
				}

				if (a.Postalcode != null)
				{
					address += "&postalCode=" + Uri.EscapeDataString(a.Postalcode);
				}

				if (a.Country != null)
				{
					address += "&countryRegion=" + Uri.EscapeDataString(a.Country);
				}

				string findThisLocationUsingAddress =
					@"http://dev.virtualearth.net/REST/v1/Locations?" + address + "&key=" + key;

				WebClient webClient = new WebClient();
				System.Xml.Linq.XElement response =
					System.Xml.Linq.XElement.Parse(webClient.DownloadString(findThisLocationUsingAddress));
				var ns = (XNamespace)"http://schemas.microsoft.com/search/local/ws/rest/v1";
				// SingleOrDefault throws when more than one Location comes back. When there is
				// none, location is null and the next line throws. Both cases land in the catch,
				// and the method returns an empty string.
				var location = response.Descendants(ns + "Location").SingleOrDefault();
				var adressNode = location.Element(ns + "Address").Value;
				string latitude = location.Element(ns + "Point").Element(ns + "Latitude").Value;
				string longitude = location.Element(ns + "Point").Element(ns + "Longitude").Value;


				// Only the point is returned, as 'lat,lng', with no bounding box.
				LatLng = latitude + "," + longitude;
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}

			return LatLng;
		}

		public Double Find(string address,
				out LatitudeLongitude latLong,
				out List<LatitudeLongitude> boundingBox,
				out int zoomLevel)
			{
				latLong = new LatitudeLongitude();
				boundingBox = new List<LatitudeLongitude>();
				zoomLevel = 0;

				// Reads the settings afresh instead of using the field, so a key saved after
				// construction is used here.
				BingMaps.BMSettings settings = BingMaps.BMSettings.Load();
			string bkey;

			if (settings.GeocodeKey != "" )
			{ bkey = settings.GeocodeKey; }
			else
			{ bkey = BingMaps.BMSettings.EvrovoKey; }


			string _result = bingFindLocation(address, bkey);
			if (_result != "")

			{
				string bbres = _result;
				// Index order from bingFindLocation: 0 lat, 1 lng, 2 north, 3 west, 4 south, 5
				// east.
				string[] latlng = bbres.Split(',');
				latLong.Latitude = Convert.ToDouble(Utility.ConvertFromJS(latlng[0]));
				latLong.Longitude = Convert.ToDouble(Utility.ConvertFromJS(latlng[1]));

				// The two corners are (north, east) from indices 2 and 5, then (south, west) from
				// indices 4 and 3.
				boundingBox.Add(new LatitudeLongitude(Convert.ToDouble(Utility.ConvertFromJS(latlng[2])), Convert.ToDouble(Utility.ConvertFromJS(latlng[5]))));
				boundingBox.Add(new LatitudeLongitude(Convert.ToDouble(Utility.ConvertFromJS(latlng[4])), Convert.ToDouble(Utility.ConvertFromJS(latlng[3]))));
				return 1;
			}
			else
			{ return 0; }

			}


		/// <summary>
		/// Puts the escaped free-form query in the URL path, so spaces and commas survive, and
		/// reads the first Location from the XML reply.
		/// </summary>
		public string bingFindLocation(string query, string bkey)
		{
			string lt = "";
		try
			{
				string findThisLocation =
                @"http://dev.virtualearth.net/REST/v1/Locations/" + Uri.EscapeDataString(query) + "?key=" + bkey;

				WebClient webClient = new WebClient();
				System.Xml.Linq.XElement response = System.Xml.Linq.XElement.Parse(webClient.DownloadString(findThisLocation));
				var ns = (XNamespace)"http://schemas.microsoft.com/search/local/ws/rest/v1";
				// Takes the first of possibly several matches; with none, location is null and the
				// next line throws into the catch.
				var location = response.Descendants(ns + "Location").FirstOrDefault();

				string NorthLatitude = location.Element(ns + "BoundaryBox").Element(ns + "NorthLatitude").Value;
				string WestLongitude = location.Element(ns + "BoundaryBox").Element(ns + "WestLongitude").Value;
				string SouthLatitude = location.Element(ns + "BoundaryBox").Element(ns + "SouthLatitude").Value;
				string EastLongitude = location.Element(ns + "BoundaryBox").Element(ns + "EastLongitude").Value;

				string latitude = location.Element(ns + "Point").Element(ns + "Latitude").Value;
				string longitude = location.Element(ns + "Point").Element(ns + "Longitude").Value;
				// Six fields in a fixed order that Geocode and Find index by position, e.g.
				// 'lat,lng,N,W,S,E'.
				lt = latitude + "," + longitude + "," + NorthLatitude + "," + WestLongitude + "," + SouthLatitude + "," + EastLongitude;
			}
			catch
			{

			}
			// Empty when anything in the request or the parsing failed.
			return lt;
		}
	}

	/// <summary>
	/// Holds one address's parts, the worksheet cells that results go to, and the last coordinates
	/// found.
	/// </summary>
	public class addressData
	{
		public string StreetAddress = ""; //AddressLine
		public string Locality = ""; //Locality
		public string AdminDistrict = ""; //AdminDistrict
		public string Postalcode = ""; //Postalcode

		public string Country = "";

		public Excel.Range latcell;
		public Excel.Range lngcell;

		public Excel.Range diagcell;
		public Excel.Range ConfiedenceCell;
		public Excel.Range MatchTypeCell;
		public Excel.Range CalculationMethodCell;
		public Excel.Range AddressLinecell;
		public Excel.Range localitycell;
		public Excel.Range Neighborhoodcell;
		public Excel.Range AdminDistrictCell;
		public Excel.Range AdminDistrict2Cell;
		public Excel.Range PostalCodecell;
		public Excel.Range Countrycell;
		public Excel.Range FormattedAddresscell;


		public String lat = "";
		public String lng = "";
		public int geocodeRating;
		public double geocodeAccuracy = 10000;



		/// <summary>
		/// Builds the same structured query as Geocoding.bingGeocode, but stores the point in lat
		/// and lng and writes it to the two cells.
		/// </summary>
		public void Geocode()
		{

			// Online geocoding access to Bing Maps



			try
			{
				string key = BingMaps.BMSettings.EvrovoKey;

				string address = "";
				if (StreetAddress != null)
				{
					address += "addressLine=" + Uri.EscapeDataString(StreetAddress);
				}

				if (Locality != null)
				{
					address += "&locality=" + Uri.EscapeDataString(Locality);
				}

				if (AdminDistrict != null)
				{
					address += "&adminDistrict=" + Uri.EscapeDataString(AdminDistrict);
				}

				if (Postalcode != null)
				{
					address += "&postalCode=" + Uri.EscapeDataString(Postalcode);
				}

				if (Country != null)
				{
					address += "&countryRegion=" + Uri.EscapeDataString(Country);
				}

				string findThisLocationUsingAddress =
					@"http://dev.virtualearth.net/REST/v1/Locations?" + address + "&key=" + key;


				WebClient webClient = new WebClient();
				System.Xml.Linq.XElement response =
					System.Xml.Linq.XElement.Parse(webClient.DownloadString(findThisLocationUsingAddress));
				var ns = (XNamespace)"http://schemas.microsoft.com/search/local/ws/rest/v1";
				var location = response.Descendants(ns + "Location").SingleOrDefault();
				var adressNode = location.Element(ns + "Address").Value;
				lat = location.Element(ns + "Point").Element(ns + "Latitude").Value;
				lng = location.Element(ns + "Point").Element(ns + "Longitude").Value;
				// Missing.Value fills Range.set_Value's optional first argument. A null cell
				// throws here after lat and lng are already assigned, and the catch then hides the
				// error.
				latcell.set_Value(System.Reflection.Missing.Value, lat);
				lngcell.set_Value(System.Reflection.Missing.Value, lng);
			}
			catch (Exception ef)
			{
				string message = ef.Message;
			}

		}




	}

}
