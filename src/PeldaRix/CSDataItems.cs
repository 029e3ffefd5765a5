/*
 * Parses and formats the identifiers that tie a data item to a sheet and its latitude and
 * longitude cells, and declares the list type that holds the items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
	public class EvrovoDataItemIdentifier
	{
		private string _sheetName;
		private string _latFieldRef;
		private string _lonFieldRef;
		[MethodImpl(MethodImplOptions.NoInlining)]
public EvrovoDataItemIdentifier(string dataItemId)
		{
			// Splits from the right, so the sheet name may itself contain commas: "My,Sheet,B5,C5"
			// gives sheet "My,Sheet", latitude "B5" and longitude "C5". With fewer than two
			// commas, Substring gets a length of -1 and throws.
			int idx = dataItemId.LastIndexOf(',');
			_lonFieldRef = dataItemId.Substring(idx + 1);
			dataItemId = dataItemId.Substring(0, idx);
			idx = dataItemId.LastIndexOf(',');
			_latFieldRef = dataItemId.Substring(idx + 1);
			dataItemId = dataItemId.Substring(0, idx);
			_sheetName = dataItemId;
		}
		public string SheetName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				return _sheetName;
			}
		}
		public string LatitudeFieldRef
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				return _latFieldRef;
			}
		}
		public string LongitudeFieldRef
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				return _lonFieldRef;
			}
		}
		public int RowNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
	get
			{
				// Takes the first run of digits in the latitude reference, so "$B$12" gives 12. A
				// reference with no digits gives an empty match, and Convert then throws.
				return Convert.ToInt32(Regex.Match(_latFieldRef, @"\d+").Value);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
public override string ToString()
		{
			// Joins the parts in the order the constructor reads them, so passing this string back
			// to the constructor recreates the same identifier.
			return (_sheetName + "," + _latFieldRef + "," + _lonFieldRef);
		}
	}

	/// <summary>
	/// Collection of data items associated with their Bing map pushpins.
	/// </summary>
	public class EvrovoDataItems : List<EvrovoDataItem>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
public EvrovoDataItems()
		{
		}
	}
}
