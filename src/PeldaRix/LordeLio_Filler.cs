using System;

namespace PeldaRix {
	/// <summary>
	/// Exposed to COM through IDispatch only, so callers bind members by name at run time.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public  interface IAddInVSTO {
		#region Properties
		/// <summary>
		/// Base Map
		/// </summary>
		Map Map { get; }

		/// <summary>
		/// Table of output/data markers and details.
		/// </summary>
		DataSets DataSets { get; }
		#endregion
	}

	#region Enumerations
	/// <summary>
	/// Jpeg is the only format defined.
	/// </summary>
	public enum EvrovoImageFormat {
		/// <summary>
		/// Being the first member, it is also the default value.
		/// </summary>
		Jpeg
	}

	/// <summary>
	/// Delegate that returns a string as part of a method being executed on a background
	/// thread to an input method.
	/// </summary>
	/// <param name="html"></param>
	public delegate void ReturnResult(string html);
	#endregion
}
