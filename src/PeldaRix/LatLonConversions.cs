/*
 * Converts a grid easting and northing in metres into latitude and longitude in degrees by
 * inverting a transverse Mercator projection on an ellipsoid. The northing first drives an
 * iterative solve for the latitude whose meridional arc matches it. Series terms in the easting
 * offset then correct that latitude and give the longitude.
 */
using System;

namespace PeldaRix
{
    public class LatLonConversions
    {
        /// <summary>
        /// The private constructor leaves the static method as the only entry point.
        /// </summary>
        private LatLonConversions() { }
        public static LatLon ConvertOSToLatLon(double E, double N)
        {
            // Semi-major and semi-minor axes in metres; e2 is the eccentricity squared, about
            // 0.00667.
            double a = 6377563.396;
            double b = 6356256.91;
            double e2 = (Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(a, 2);
            // Scale factor on the central meridian, and the true origin at 49 degrees latitude and
            // -2 degrees longitude, converted to radians.
            double F0 = 0.9996012717;
            double lat0 = 49 * ((2 * Math.PI) / 360);
            double lon0 = (-2) * ((2 * Math.PI) / 360);
            // False northing and easting in metres, the grid values at the true origin.
            double N0 = -100000;
            double E0 = 400000;

            double n = (a - b) / (a + b);

            double iniLat = 0;
            // The first guess ignores the ellipsoid's shape: e.g. N equal to N0 gives exactly
            // lat0.
            iniLat = ((N - N0) / (a * F0)) + lat0;

            // M is the meridional arc from lat0 to iniLat, scaled by F0, as a series in n.
            double M = b * F0 * (((1 + n + ((5 * Math.Pow(n, 2)) / 4) + ((5 * Math.Pow(n, 3)) / 4)) * (iniLat - lat0)) - (((3 * n) + (3 * (Math.Pow(n, 2))) + (21 * (Math.Pow(n, 3)) / 8)) * Math.Sin(iniLat - lat0) * Math.Cos(iniLat + lat0)) + ((((15 * Math.Pow(n, 2)) / 8) + ((15 * Math.Pow(n, 3)) / 8)) * Math.Sin(2 * (iniLat - lat0)) * Math.Cos(2 * (iniLat + lat0))) - (((35 * Math.Pow(n, 3)) / 24) * Math.Sin(3 * (iniLat - lat0)) * Math.Cos(3 * (iniLat + lat0))));


            // Moves iniLat by the leftover northing divided by a*F0 and recomputes M, repeating
            // while that leftover is 0.01 m or more.
            while ((N - N0 - M) >= 0.01)
            {
                iniLat = ((N - N0 - M) / (a * F0)) + iniLat;
                M = b * F0 * (((1 + n + ((5 * Math.Pow(n, 2)) / 4) + ((5 * Math.Pow(n, 3)) / 4)) * (iniLat - lat0)) - (((3 * n) + (3 * (Math.Pow(n, 2))) + (21 * (Math.Pow(n, 3)) / 8)) * Math.Sin(iniLat - lat0) * Math.Cos(iniLat + lat0)) + ((((15 * Math.Pow(n, 2)) / 8) + ((15 * Math.Pow(n, 3)) / 8)) * Math.Sin(2 * (iniLat - lat0)) * Math.Cos(2 * (iniLat + lat0))) - (((35 * Math.Pow(n, 3)) / 24) * Math.Sin(3 * (iniLat - lat0)) * Math.Cos(3 * (iniLat + lat0))));
            }

            // nu and rho are the radii of curvature across and along the meridian at iniLat; eta2
            // compares the two.
            double nu = a * F0 * Math.Pow((1 - (e2 * Math.Sin(iniLat) * Math.Sin(iniLat))), -0.5);
            double rho = a * F0 * Math.Pow((1 - (e2 * Math.Sin(iniLat) * Math.Sin(iniLat))), -1.5) * (1 - e2);
            double eta2 = (nu / rho) - 1;

            double VII = Math.Tan(iniLat) / (2 * rho * nu);
            double VIII = (Math.Tan(iniLat) / (24 * rho * nu * nu * nu)) * (5 + (3 * Math.Tan(iniLat) * Math.Tan(iniLat)) + eta2 - (9 * Math.Tan(iniLat) * Math.Tan(iniLat) * eta2));
            double IX = (Math.Tan(iniLat) / (720 * rho * nu * Math.Pow(nu, 4))) * (61 + (90 * Math.Tan(iniLat) * Math.Tan(iniLat)) + (45 * Math.Pow(Math.Tan(iniLat), 4)));
            double X = (1 / Math.Cos(iniLat)) / nu;
            double XI = ((1 / Math.Cos(iniLat)) / (6 * Math.Pow(nu, 3))) * ((nu / rho) + (2 * Math.Pow(Math.Tan(iniLat), 2)));
            double XII = ((1 / Math.Cos(iniLat)) / (120 * Math.Pow(nu, 5))) * (5 + (28 * Math.Pow(Math.Tan(iniLat), 2)) + (24 * Math.Pow(Math.Tan(iniLat), 4)));
            double XIIA = ((1 / Math.Cos(iniLat)) / (5040 * Math.Pow(nu, 7))) * (61 + (662 * Math.Pow(Math.Tan(iniLat), 2)) + (1320 * Math.Pow(Math.Tan(iniLat), 4)) + (720 * Math.Pow(Math.Tan(iniLat), 6)));

            // Offset from the central meridian: an E of 500000 gives a dE of 100000 m, and a dE of
            // 0 leaves latitude at iniLat and longitude at lon0.
            double dE = E - E0;

            double lat = iniLat - (VII * (Math.Pow(dE, 2))) + (VIII * (Math.Pow(dE, 4))) - (IX * (Math.Pow(dE, 6)));
            double lon = lon0 + (X * dE) - (XI * (Math.Pow(dE, 3))) + (XII * (Math.Pow(dE, 5))) - (XIIA * (Math.Pow(dE, 7)));

            // Converts radians back to degrees.
            lat = (lat * 180) / Math.PI;
            lon = (lon * 180) / Math.PI;

            return new LatLon(lat, lon);

        }
    }

    public class LatLon
    {
        //Currently supports latitudes and longitudes
        public double Latitude;
        public double Longitude;
        #region Constructors
        public LatLon()
        {
            Latitude = 0;
            Longitude = 0;
        }

        public LatLon(double lat, double lon)
        {
            Latitude = lat;
            Longitude = lon;
        }
        #endregion
    }
}
