using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PeldaRix;

namespace Evrovo {
	/// <summary>
	/// Evrovo Excel Mapping API
	/// Each Evrovo mapping provider is expected to have an associated mapping engine
	/// that adheres to this interface.
	/// </summary>
	public interface IEvrovoMap {
		#region Map Options

		/// <summary>
		/// Creates a new map.
		/// </summary>
		/// <param name="dataTables">Tables holding the data that should be drawn as map items</param>
		/// <param name="options">Default options for the map</param>
		void CreateMap(EvrovoDataTables dataTables, EvrovoMapOptions options);
		/// <summary>
		/// Creates a new map.
		/// </summary>
		/// <param name="dataTables">Tables holding the data that should be drawn as map items</param>
		/// <param name="options">Default options for the map</param>
		/// <param name="saveFilePath">File to save the map output to. Must be an html file.</param>
		void CreateMap(EvrovoDataTables dataTables, EvrovoMapOptions options, string saveFilePath);

		/// <summary>
		/// Displays a dialog that allows the user to edit some basic configuration options
		/// for the provider
		/// </summary>
		/// <returns>Dialog return result</returns>
		DialogResult ShowConfigurationUI();

		/// <summary>
		/// Gets whether or not the specific online map provider provides a configuration UI
		/// </summary>
		bool HasConfigurationUI { get; }

		/// <summary>
		/// Data tables to be used to create the markers/regions on the map. 
		/// Setting this property will NOT redraw the map, this must be called
		/// by hand.
		/// </summary>
		EvrovoDataTables DataTables { get; set; }

		/// <summary>
		/// Extractor for all configurable System Options.
		/// </summary>
		IEvrovoProviderSettings Settings { get; }

		/// <summary>
		/// The list of available maps supplied by the provider. This will 
		/// usually contain all the items along the Settings.AvailableMapTypes
		/// list, but this is not a hard restriction if an alternative has been
		/// generated.
		/// </summary>
		List<string> AvailableMapTypes { get; }

		/// <summary>
		/// The current map type being displayed in the given Excel Map
		/// </summary>
		string CurrentMapType { get; set; }
		#endregion
		
		#region Event Handlers

		/// <summary>
		/// The map has moved
		/// </summary>
		event System.EventHandler<EvrovoMapMoveEventArgs> MapMoved;

		/// <summary>
		/// The empty space on the map has been right clicked.
		/// 
		/// This event will NOT fire if an existing map item has been right clicked, only
		/// if empty space has been clicked.
		/// </summary>
		event System.EventHandler<EvrovoMapRightClickEventArgs> MapRightClicked;
		
		/// <summary>
		/// A map item has been clicked
		/// </summary>
		event System.EventHandler<EvrovoMapItemClickEventArgs> MapItemClicked;

		/// <summary>
		/// A map item has been moved
		/// </summary>
		event System.EventHandler<EvrovoMapItemMoveEventArgs> MapItemMoved;

		/// <summary>
		/// A map item selection has changed.
		/// </summary>
		event System.EventHandler<EvrovoMapItemSelectionChangeEventArgs> MapItemSelectionChanged;
		
		/// <summary>
		/// Selection Changed event
		/// </summary>
		event System.EventHandler<EvrovoMapSelectionChangeEventArgs> MapSelectionChanged;
		#endregion

		#region Zoom Methods
		/// <summary>
		/// Zoom in one level
		/// </summary>
		void Zoom();
		/// <summary>
		/// Zoom in one level or to fit all items on map
		/// </summary>
		void Zoom(ZoomMethod zoomType);
		/// <summary>
		/// Zoom to a specific level that will contain the pased latitude/longitude
		/// </summary>
		/// <param name="latLong">Latitude/Longitude of the content that should be visible at the zoom level</param>
		/// <param name="zoomLevel">Zoom Level</param>
		void Zoom(LatitudeLongitude latLong, int zoomLevel);
		/// <summary>
		/// Zoom to a specificy bounding box
		/// </summary>
		/// <param name="boundingBox">Bounday box to zoom to</param>
		void Zoom(List<LatitudeLongitude> boundingBox);
		#endregion

		#region Heat Map Methods
		/// <summary>
		/// Set the heatmap effect size
		/// </summary>
		/// <param name="size">Size of the heatmap effect (in pixels)</param>
		void SetHeatmapSize(int size);

		/// <summary>
		/// Set the heatmap effect intensity
		/// </summary>
		/// <param name="intensity">Heatmap effect intensity (from 1 to 10)</param>
		void SetHeatmapIntensity(int intensity);
		#endregion

		#region Selection & Data Management Methods
		/// <summary>
		/// Enter pin selection mode
		/// </summary>
		void EnablePinSelection();
		/// <summary>
		/// Leave pin selection mode
		/// </summary>
		void DisablePinSelection();
		/// <summary>
		/// Drop a virtual pin on to the map
		/// </summary>
		/// <param name="mapItemId">Map Item ID mapping</param>
		/// <param name="pinIcon">Icon to use for pin</param>
		/// <param name="label">Label for pin</param>
		/// <param name="location">Location of the pin</param>
		void DropPin(EvrovoMapItemIdentifier mapItemId, string pinIcon, string label, LatitudeLongitude location);
		#endregion

		/// <summary>
		/// Control housing the given map
		/// </summary>
		System.Windows.Forms.WebBrowser MapBrowser { get; set; }

		/// <summary>
		/// The map is currently drawing a selection region
		/// </summary>
		bool IsDrawingSelection { get; }
	}
}
