using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Evrovo;
using System.Collections.Generic;
using PeldaRix;

/// <summary>
/// Contains data returned for a geocoding operation
/// </summary>
public struct GeocodeData {
	/// <summary>
	/// Special address passed into geocoder such as locationutil
	/// </summary>
	public String SearchAddress;
	/// <summary>
	/// Dictionary of data names and data ranges.
	/// </summary>
	public Dictionary<string, Range> OutputCells;
}
