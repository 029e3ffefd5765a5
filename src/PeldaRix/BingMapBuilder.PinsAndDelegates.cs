/*
 * Builds the script text that places map data. Each enabled data table adds either its pins or its
 * polygon or route with pins, and calls that fetch extra blocks follow. The delegate types give
 * the signatures for callbacks that page script invokes on pin, polygon and map-type events.
 */
using System.Deployment.Application;
using System.Net.Cache;
using System.Net.Security;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using BingMaps;
using Evrovo.Utility;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Evrovo;

namespace PeldaRix
{
	public partial class BingMapBuilder : IEvrovoMap
	{
		private string getPins()
		{
			StringBuilder pins = new StringBuilder();
			foreach (EvrovoDataTable dataTable in dataTables)
			{
				if (dataTable.enabled)
				{
					// Only Pin, Route and Polygon tables produce output, and tables of any other
					// data type are skipped silently.
					switch ((EvrovoDataType)dataTable.datatype)
					{
						case EvrovoDataType.Pin:
							pins.Append(getPinsDT(dataTable));
							break;
						case EvrovoDataType.Route:
						case EvrovoDataType.Polygon:
							pins.Append(getPolyWithPins(dataTable));
							break;
					}
				}
			}
			// Appends one line per block, numbered from 1. With numblock 3 this adds
			// getMoreStuff(1); through getMoreStuff(3);, and with 0 it adds none.
			for (int x = 1; x <= numblock; x++)
				pins.AppendLine("getMoreStuff(" + x + ");");
			return pins.ToString();
		}
		////////////////////////////////////////////
		// DELEGATES CALLED BY JAVA SCRIPT ON EVENTS
		////////////////////////////////////////////
		public delegate void PinClickDelegate(string pinRef, bool clickToDataRow, int clickHyperlinkColumn);
		public delegate void PinMoveDelegate(string pinRef, string newLocation);
		public delegate void PolyUpdateDelegate(string poly);
		public delegate void MapTypeChangedDelegate(string mapTypeId, bool showLabels);
		public delegate string GetPinInfoboxDelegate(string pinRef, string infoboxColumns);
		public delegate string GetPinTitleDelegate(string pinRef, string infoboxColumns);
		private void changesRange_Change()
		{
		}
	}
}
