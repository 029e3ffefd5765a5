using System.Collections.Generic;
using System.Windows.Forms;

namespace Evrovo {
	/// <summary>
	/// Evrovo Geocoding interface
	/// Each Evrovo mapping provider is expected to have an assoicated Geocoder that adhers
	/// to this interface.
	/// </summary>
	public interface IEvrovoGeocoder {
		/// <summary>
		/// Displays a dialog that allows the user to edit some basic configuraiton options
		/// for the geocoder
		/// </summary>
		DialogResult ShowConfigurationUI();

		/// <summary>
		/// Gets whether or not the specific geocoder provides a configuration UI
		/// </summary>
		bool HasConfigurationUI { get; }

		/// <summary>
		/// Gets a list of all the fields labels the geocoder contains results for.
		/// </summary>
		List<string> GeocodeResultFieldLabels { get; }

		/// <summary>
		/// Gets the API key associated with the current provider. If no API key is 
		/// available will return a null value.
		/// </summary>
		string APIKey { get; }

		/// <summary>
		/// Validates the current API key. In the event of no API key returns false.
		/// </summary>
		bool IsValidAPIKey();

		/// <summary>
		/// Attempts to find the given address within the provider's web service.
		/// </summary>
		/// <param name="searchAddress">Address to find within the web service</param>
		/// <param name="longLat"> Returned center of the result</param>
		/// <param name="boundingBox">Returned bounding box of the result</param>
		/// <param name="zoomLevel">Returned zoom level of the result</param>
		/// <returns>Returns the execution time of the search.</returns>
		double Find(string searchAddress, out LatitudeLongitude longLat, out List<LatitudeLongitude> boundingBox, out int zoomLevel);


		/// <summary>
		/// Attempts to geocode the given street address within the provider's webs ervice.
		/// </summary>
		/// <param name="searchAddress">Address to geocode</param>
		/// <param name="results">Returned results indexed by GeocodeResultFieldLabels entries.</param>
		double Geocode(string searchAddress, out Dictionary<string, string> results);
	}
}
