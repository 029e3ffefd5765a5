using System;

namespace Evrovo
{
	/// <summary>
	/// Container for a (latitude, longitude) pair.
	/// </summary>
	public struct LatitudeLongitude
	{
		public double Latitude;
		public double Longitude;
		
		// Constructor needs to reset parameters otherwise will get compile error:
		// error cs0165: use of unassigned local variable
		public LatitudeLongitude(double latitude, double longitude)
		{
			this.Latitude = latitude; this.Longitude = longitude;
		}
		
		public LatitudeLongitude(string location)
		{
			// A doubled comma is collapsed before splitting, but only the pipe separates latitude
			// from longitude.
			location = location.Replace(",,", ",");
			
			string[] latlng = location.Split('|');
			// Parsing uses the current culture, and input with fewer than two parts throws
			// IndexOutOfRangeException.
			Latitude = Convert.ToDouble(latlng[0]);
			Longitude = Convert.ToDouble(latlng[1]);
		}
		
		public bool IsEmpty 
		{
			get 
			{
				// A point at exactly 0,0 counts as empty, even though it is a real location.
				if (this.Latitude != 0 || this.Longitude != 0) return false;
				return true;
			} 		
		}
		
		override public string ToString()
		{
			// Uses a comma separator and the current culture, so its output is not in the pipe
			// format the string constructor reads.
			return this.Latitude.ToString() + "," + this.Longitude.ToString();
		}		
	}

	/// <summary>
	/// The event that is dipatched when the map is moved.
	/// </summary>
	public class EvrovoMapMoveEventArgs : EventArgs
	{
		LatitudeLongitude latlng;
		int zoomLevel;
	
		public EvrovoMapMoveEventArgs(double latitude, double longitude, int zoomLevel)
		{
			this.latlng.Latitude = latitude;
			this.latlng.Longitude = longitude;
			this.zoomLevel = zoomLevel;
		}
			
		public LatitudeLongitude LatitudeLongitude
		{
			get { return latlng; }
		}
		public int ZoomLevel
		{
			get { return zoomLevel; }
		}
	}
}
