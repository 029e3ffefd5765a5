using System.Collections.Generic;

namespace Evrovo
{
	/// <summary>
	/// Map Provider Settings API
	/// This should be implemented by each Evrovo mapping provider
	/// and provides and interface for settings that can be queried
	/// from the map to be across online and raster maps
	/// </summary>
	public interface IEvrovoProviderSettings {
		/// <summary>
		/// List of available map types for the provider.
		/// </summary>
		List<string> AvailableMapTypes { get; }

	}
}
