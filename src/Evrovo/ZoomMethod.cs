/*
 * Selects the zoom action passed to IEvrovoMap.Zoom(ZoomMethod): in, out, or fit.
 */
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace Evrovo {
	/// <summary>
	/// Zoom Intensity
	/// </summary>
	public enum ZoomMethod
	{
		ZoomIn,
		ZoomOut,
		ZoomToFit
	}
}
