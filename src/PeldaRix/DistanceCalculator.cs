using System;

namespace PeldaRix
{
    /// <summary>
    /// Great-circle distance between two points in decimal degrees, by the haversine formula on a
    /// sphere of the mean Earth radius (6371 km).
    /// </summary>
    public static class DistanceCalculator
    {
        /// <summary>
        /// unit 'K' gives kilometres, 'N' nautical miles and anything else statute miles.
        /// </summary>
        public static double distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double dLat = (lat2 - lat1) * Math.PI / 180.0;
            double dLon = (lon2 - lon1) * Math.PI / 180.0;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * Math.PI / 180.0) * Math.Cos(lat2 * Math.PI / 180.0) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Min guards against rounding taking a just above 1 for antipodal points.
            double km = 6371.0 * 2 * Math.Asin(Math.Min(1.0, Math.Sqrt(a)));
            if (unit == 'K') return km;
            if (unit == 'N') return km / 1.852;
            return km / 1.609344;
        }
    }
}
