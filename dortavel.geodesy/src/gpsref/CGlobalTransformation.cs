using System;
using System.Linq;
namespace dortavel.geodesy.gpsref
{
    /// <summary>
    /// Static helpers for datum shifts, geocentric and geographic conversions, and the Swiss plane
    /// projections. Angles are in radians unless stated otherwise.
    /// </summary>
    public class CGlobalTransformation
    {
        #region member declaration
        /// <summary>
        /// Shared by all static methods that use the lock, so they never run concurrently with one
        /// another.
        /// </summary>
        private static object _threadLock = new object();

        private static double m_East = 0;
        private static double m_North = 0;
        private static double m_Height = 0;
        private static double m_EastCorr = 0;
        private static double m_NorthCorr = 0;
        private static double m_HeightCorr = 0;

        private static double E;
        private static double R;
        private static double alpha;
        private static double b0;
        private static double K;
        /// <summary>
        /// The projection constants below are computed once and reused; SwissLV95ToGeographic
        /// recomputes them on every call.
        /// </summary>
        private static bool swissProjInitDone = false;
        #endregion

        public CGlobalTransformation() { }

        #region DeltaTransformations
        /// <summary>
        /// Position vector transformation from global CTS to CHTRF
        /// </summary>
        /// <param name="X"> Position vector X</param>
        /// <param name="Y"> Position vector Y</param>
        /// <param name="Z"> Position vector Z</param>
        public static void ChtrfTo1903Plus(ref double X, ref double Y, ref double Z)
        {
            X = X - DELTAX;
            Y = Y - DELTAY;
            Z = Z - DELTAZ;
        }

        /// <summary>
        /// Position vector transformation from CHTRF to global CTS
        /// </summary>
        /// <param name="X"> Position vector X</param>
        /// <param name="Y"> Position vector Y</param>
        /// <param name="Z"> Position vector Z</param>
        public static void Plus1903ToChtrf(ref double X, ref double Y, ref double Z)
        {
            X = X + DELTAX;
            Y = Y + DELTAY;
            Z = Z + DELTAZ;
        }
        #endregion

        #region GeocentricGeographic
        #region GeocentricToGeographic
        /// <summary>
        /// This function converts geocentric coordinates to geographic cooridnates
        /// </summary>
        /// <param name="X">X coordinate of a global cartesian coordinate system</param>
        /// <param name="Y">Y coordinate of a global cartesian coordinate system</param>
        /// <param name="Z">Z coordinate of a global cartesian coordinate system</param>
        /// <param name="ellipsoid">String value (parameter exists because of older versions)</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="height">Ellipsoidal height</param>
        public static void GeocentricToGeographic_Gruenig(double X, double Y, double Z, string ellipsoid, ref double lat, ref double lon, ref double height)
        {
            double major = 0;
            double minor = 0;
            CheckEllipsoid(ellipsoid, ref major, ref minor);


            double rho;
            /*Helper functions*/
            double Rn, D, flag;
            double detX = Z / Math.Sqrt(X * X + Y * Y);

            // First eccentricity squared, e² = (a² - b²) / a².
            rho = (major * major - minor * minor) / (major * major);

            Rn = major / (Math.Sqrt(1 - rho * Math.Pow(Math.Sin(detX), 2)));
            D = detX;
            flag = Math.Atan(detX / (1 - (Rn * rho) / (Math.Sqrt(X * X + Y * Y) / Math.Cos(D))));
            /*latitude*/
            while (Math.Abs(D - flag) > 1e-11)
            {
                D = flag;
                Rn = major / (Math.Sqrt(1 - rho * (Math.Sin(D) * Math.Sin(D))));
                flag = Math.Atan(detX / (1 - (Rn * rho) / (Math.Sqrt(X * X + Y * Y) / Math.Cos(D))));
            }
            lat = flag;
            /* longitude*/
            lon = Math.Atan2(Y, X);
            /* ellipsoidal height*/
            height = (Math.Sqrt(X * X + Y * Y)) / Math.Cos(flag) - Rn;
        }
        /// <summary>
        /// This function converts geocentric coordinates to geographic cooridnates
        /// </summary>
        /// <param name="X">X coordinate of a global cartesian coordinate system</param>
        /// <param name="Y">Y coordinate of a global cartesian coordinate system</param>
        /// <param name="Z">Z coordinate of a global cartesian coordinate system</param>
        /// <param name="ellipsoid">String value (parameter exists because of older versions)</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="height">Ellipsoidal height</param>
        public static void GeocentricToGeographic(double X, double Y, double Z, string ellipsoid, ref double lat, ref double lon, ref double height)
        {
            lock (_threadLock)
            {
                double major, minor, detX, detLat, Rn, rho, flag;
                major = 0;
                minor = 0;
                height = 0;
                // An unknown ellipsoid name leaves major and minor at 0, so the results become NaN
                // rather than raising an error.
                CheckEllipsoid(ellipsoid, ref major, ref minor);

                detX = Math.Atan(Z / Math.Sqrt(X * X + Y * Y));
                rho = (major * major - minor * minor) / (major * major);
                for (int i = 0; i < 100000; i++)
                {
                    detLat = detX;
                    Rn = major / (Math.Sqrt(1 - rho * Math.Pow(Math.Sin(detX), 2)));
                    height = Math.Sqrt(X * X + Y * Y) / Math.Cos(detX) - Rn;
                    // tan(lat) = Z / p / (1 - e² N / (N + h)), where p is the distance from the
                    // axis.
                    detX = Math.Atan(Z / Math.Sqrt(X * X + Y * Y) / (1 - Rn * rho / (Rn + height)));
                    if (Math.Abs(detX - detLat) < 1e-11)
                    {
                        break;
                    }
                }
                lat = detX;
                lon = Math.Atan2(Y, X);
            }
        }
        #endregion
        #region GeographicToGeocentric
        /// <summary>
        /// This function converts geographic coordinates to geocentric cooridnates
        /// </summary>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="h">Ellipsoidal height</param>
        /// <param name="ellipsoid">String value (parameter exists because of older versions)</param>
        /// <param name="X">X coordinate of a global cartesian coordinate system</param>
        /// <param name="Y">Y coordinate of a global cartesian coordinate system</param>
        /// <param name="Z">Z coordinate of a global cartesian coordinate system</param>
        public static void GeographicToGeocentric(double lat, double lon, double h, string ellipsoid, ref double X, ref double Y, ref double Z)
        {
            lock (_threadLock)
            {
                double major, minor, rho, Rn;
                major = 0;
                minor = 0;
                CheckEllipsoid(ellipsoid, ref major, ref minor);


                rho = (major * major - minor * minor) / (major * major);
                Rn = major / (Math.Sqrt(1 - rho * Math.Pow(Math.Sin(lat), 2)));
                X = (Rn + h) * (Math.Cos(lat) * Math.Cos(lon));
                Y = (Rn + h) * (Math.Cos(lat) * Math.Sin(lon));
                Z = ((Rn * (1 - rho)) + h) * Math.Sin(lat);
            }
        }
        /// <summary>
        /// This function sets major and minor axis
        /// </summary>
        /// <param name="ellipsoid">Defines reference ell see must be one of the following
        ///  BESSEL ///
        ///  WGS84 ///
        ///  GRS80 ///</param>
        /// <param name="a">semimajor axis</param>
        /// <param name="b">semiminor axis</param>
        /// <returns>true if success false otherwose</returns>
        private static bool CheckEllipsoid(string ellipsoid, ref double a, ref double b)
        {
            switch (ellipsoid.ToLower())
            {
                case "bessel":
                    {
                        a = BIGSEMIAXE_BESSEL;
                        b = SMALLSEMIAXE_BESSEL;
                        return true;
                    }
                case "wgs84":
                    {
                        a = BIGSEMIAXE_WGS84;
                        b = SMALLSEMIAXE_WGS84;
                        return true;
                    }
                case "grs80":
                    {
                        a = BIGSEMIAXE_GRS80;
                        b = SMALLSEMIAXE_GRS80;
                        return true;
                    }
                default: return false;
            }
        }
        #endregion
        #endregion
        #region Cylindric projection

        /// <summary>
        /// This function converts geographic coordinates to swiss projection coordinates 
        /// </summary>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="east">East coordinate</param>
        /// <param name="north">North coordinate</param>
        public static void SwissProjection_Approx_Gruenig(double lat, double lon, ref double east, ref double north)
        {
            double lat_t, lon_t;
            // Radians to arc seconds: multiply by 180/pi, then by 3600.
            lat_t = (lat * 180 / Math.PI * 3600 - B0);
            lon_t = (lon * 180 / Math.PI * 3600 - L0);

            east = EASTFALSINGLV95 + 21.1428534 * lon_t - 0.0001093961 * lon_t * lat_t - 4.4233e-11 * lon_t * lon_t * lon_t - 2.66e-12 * lon_t * lat_t * lat_t - 8.54e-16 * lon_t * lat_t * lat_t * lat_t + 4.2920e-16 * lon_t * lon_t * lon_t * lat_t - 3.0000e-21 * lon_t * lon_t * lon_t * lat_t * lat_t + 2.0000e-22 * lon_t * lon_t * lon_t * lon_t * lon_t;
            north = NORTHFALSINGLV95 + 30.8770746 * lat_t + 0.0000374541 * lon_t * lon_t - 1.93793e-10 * lon_t * lon_t * lat_t + 0.0000007503 * lat_t * lat_t + 1.2043e-10 * lat_t * lat_t * lat_t + 4.3400e-16 * lon_t * lon_t * lat_t * lat_t - 3.7600e-21 * lon_t * lon_t * lat_t * lat_t * lat_t - 7.3500e-17 * lon_t * lon_t * lon_t * lon_t + 1.4400e-21 * lon_t * lon_t * lon_t * lon_t * lat_t;
        }
        /// <summary>
        /// This function converts geographic coordinates to swiss projection coordinates 
        /// </summary>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="east">East coordinate</param>
        /// <param name="north">North coordinate</param>
        public static void GeographicToSwissLV95(double lat, double lon, ref double east, ref double north)
        {
            lock (_threadLock)
            {
                double detX, detLat, detLon, lambda, fi_st, bigL90; ;
                // The constants depend only on fixed values, so computing them once and caching
                // them in static fields is valid across calls.
                if (!swissProjInitDone)
                {
                    fi_st = 0.8194740686761219; // = 46.952405556 * pi / 180
                    E = Math.Sqrt(E2_BESSEL);
                    // R: Erdkrümmungsradius
                    R = BIGSEMIAXE_BESSEL * Math.Sqrt(1 - E2_BESSEL) / (1 - E2_BESSEL * (Math.Pow(Math.Sin(fi_st), 2)));
                    //alpha : Krümmung der Laengenlinie (Meridianbogens) in der Breite fi_st
                    alpha = Math.Sqrt(1 + (Math.Pow(Math.Cos(fi_st), 4)) * E2_BESSEL / (1 - E2_BESSEL));
                    // b0 : Breite des Bessel-Stereographie-Urpunktes
                    b0 = Math.Asin(Math.Sin(fi_st) / alpha);
                    // K makes the ellipsoid-to-sphere latitude mapping send fi_st to b0.
                    K = Math.Log(Math.Tan(Math.PI / 4 + b0 / 2)) - alpha * Math.Log(Math.Tan(Math.PI / 4 + fi_st / 2)) + Math.Log((1 + E * Math.Sin(fi_st)) / (1 - E * Math.Sin(fi_st))) * alpha * E / 2;
                    swissProjInitDone = true;
                }
                detLat = alpha * Math.Log(Math.Tan(Math.PI / 4 + lat / 2)) - alpha * E / 2 * Math.Log((1 + E * Math.Sin(lat)) / (1 - E * Math.Sin(lat))) + K;
                // Inverts the isometric latitude on the sphere: lat = 2(atan(e^q) - pi/4).
                detX = 2 * (Math.Atan(Math.Pow(Math.E, detLat)) - Math.PI / 4);
                detLon = alpha * (lon - 0.12984522414316146); // 7°26'22.5" in radians
                // lambda and bigL90 are the rotated spherical coordinates with the pole moved to
                // the origin; east is the arc length R*lambda.
                lambda = Math.Atan(Math.Sin(detLon) / (Math.Sin(b0) * Math.Tan(detX) + Math.Cos(b0) * Math.Cos(detLon)));
                bigL90 = Math.Asin(Math.Cos(b0) * Math.Sin(detX) - Math.Sin(b0) * Math.Cos(detX) * Math.Cos(detLon));
                // Rechtswert von primaerem Startpunkt (bei east: = CH_LV95_FE)
                east = R * lambda + EASTFALSINGLV95;
                // Hochwert von primaerem Startpunkt (bei north: = CH_LV95_FN)
                north = R / 2 * Math.Log((1 + Math.Sin(bigL90)) / (1 - Math.Sin(bigL90))) + NORTHFALSINGLV95;

            }
        }

        /// <summary>
        /// This function converts swiss projection coordinates to geographic coordinates 
        /// </summary>
        /// <param name="east">East coordinate</param>
        /// <param name="north">North coordinate</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        public static void SwissLV95ToGeographic(double east, double north, ref double lat, ref double lon)
        {
            lock (_threadLock)
            {
                double fi_st, flag, dn, detLambda, detL90, detX, detLon, flag2, detL;
                fi_st = 0.8194740686761219; // = 46.952405556 * pi / 180
                E = Math.Sqrt(E2_BESSEL);
                R = BIGSEMIAXE_BESSEL * Math.Sqrt(1 - E2_BESSEL) / (1 - E2_BESSEL * (Math.Pow(Math.Sin(fi_st), 2)));
                alpha = Math.Sqrt(1 + (Math.Pow(Math.Cos(fi_st), 4)) * E2_BESSEL / (1 - E2_BESSEL));
                b0 = Math.Asin(Math.Sin(fi_st) / alpha);
                K = Math.Log(Math.Tan(Math.PI / 4 + b0 / 2)) - alpha * Math.Log(Math.Tan(Math.PI / 4 + fi_st / 2)) + Math.Log((1 + E * Math.Sin(fi_st)) / (1 - E * Math.Sin(fi_st))) * alpha * E / 2;
                swissProjInitDone = true;
                // flag starts as the easting offset and is reused below for the latitude; dn is the
                // northing offset.
                flag = east - EASTFALSINGLV95;
                dn = north - NORTHFALSINGLV95;
                detLambda = flag / R;
                detL90 = 2 * (Math.Atan(Math.Pow(Math.E, dn / R)) - Math.PI / 4);
                detX = Math.Asin(Math.Cos(b0) * Math.Sin(detL90) + Math.Sin(b0) * Math.Cos(detL90) * Math.Cos(detLambda));
                detLon = Math.Atan(Math.Sin(detLambda) / (Math.Cos(b0) * Math.Cos(detLambda) - Math.Sin(b0) * Math.Tan(detL90)));
                lon = 0.12984522414316146 + detLon / alpha; // 7°26'22.5" in radians
                flag = detX;
                for (int i = 0; i < 100000; i++)
                {
                    flag2 = flag;
                    // Latitude recovered by fixed-point iteration, because the isometric latitude
                    // of the ellipsoid has no closed-form inverse.
                    detL = ((Math.Log(Math.Tan((Math.PI / 4) + (detX / 2))) - K) / alpha) + E * Math.Log(Math.Tan((Math.PI / 4) + (Math.Asin(E * Math.Sin(flag))) / 2));
                    flag = 2 * Math.Atan(Math.Pow(Math.E, detL)) - Math.PI / 2;
                    if (Math.Abs(flag - flag2) < 1e-13)
                    {
                        break;
                    }
                }
                lat = flag;
            }

        }

        /// <summary>
        /// This function converts swiss projection coordinates to geographic coordinates 
        /// </summary>
        /// <param name="east">East coordinate</param>
        /// <param name="north">North coordinate</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        public static void InverseSwissProjectionLV95_Approx_Gruenig(double east, double north, ref double lat, ref double lon)
        {
            double lat_n, lon_n, de, dn;

            de = east - EASTFALSINGLV95;
            dn = north - NORTHFALSINGLV95;


            lat_n = 0.0323864878 * dn - 2.713538E-9 * de * de - 4.5044E-16 * de * de * dn - 2.5487E-11 * dn * dn - 1.3246E-16 * dn * dn * dn - 7.55E-23 * de * de * dn * dn + 2.4428E-23 * de * de * de * de + 1.32E-29 * de * de * de * de * dn - 2E-29 * de * de * dn * dn * dn;
            lon_n = 0.047297306 * de + 7.925715E-9 * de * dn - 4.4271E-16 * de * de * de + 1.3281E-15 * de * dn * dn + 2.55E-22 * de * dn * dn * dn - 2.55E-22 * de * de * de * dn + 5E-29 * de * dn * dn * dn * dn - 9.63E-29 * de * de * de * dn * dn + 9.63E-30 * de * de * de * de * de;

            lat = (lat_n + B0) / 3600 * Math.PI / 180;
            lon = (lon_n + L0) / 3600 * Math.PI / 180;
        }

        /// <summary>
        /// This function converts swiss projection coordinates to geographic coordinates 
        /// </summary>
        /// <param name="east">East coordinate</param>
        /// <param name="north">North coordinate</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        public static void InverseSwissProjectionLV03_Approx_Gruenig(double east, double north, ref double lat, ref double lon)
        {
            double lat_n, lon_n, de, dn;

            de = east - EASTFALSINGLV03;
            dn = north - NORTHFALSINGLV03;


            lat_n = 0.0323864878 * dn - 2.713538E-9 * de * de - 4.5044E-16 * de * de * dn - 2.5487E-11 * dn * dn - 1.3246E-16 * dn * dn * dn - 7.55E-23 * de * de * dn * dn + 2.4428E-23 * de * de * de * de + 1.32E-29 * de * de * de * de * dn - 2E-29 * de * de * dn * dn * dn;
            lon_n = 0.047297306 * de + 7.925715E-9 * de * dn - 4.4271E-16 * de * de * de + 1.3281E-15 * de * dn * dn + 2.55E-22 * de * dn * dn * dn - 2.55E-22 * de * de * de * dn + 5E-29 * de * dn * dn * dn * dn - 9.63E-29 * de * de * de * dn * dn + 9.63E-30 * de * de * de * de * de;

            lat = (lat_n + B0) / 3600 * Math.PI / 180;
            lon = (lon_n + L0) / 3600 * Math.PI / 180;
        }


        #endregion
        #region Get/Set methods
        /// <summary>
        /// These accessors return static fields that nothing shown ever assigns, so they keep their
        /// initial value of 0.
        /// </summary>
        public static double GetEastCoordinate()
        {
            return m_East;
        }

        public static double GetNorthCoordinate()
        {
            return m_North;
        }

        public static double GetHeight()
        {
            return m_Height;
        }

        public static double GetCorrectedEastCoordinate()
        {
            return m_EastCorr;
        }

        public static double GetCorrectedNorthCoordinate()
        {
            return m_NorthCorr;
        }

        public static double GetCorrectedHeight()
        {
            return m_HeightCorr;
        }

        #endregion
        #region Defined constants
        private const double DELTAX = 674.374;
        private const double DELTAY = 15.056;
        private const double DELTAZ = 405.346;

        private const double BIGSEMIAXE_BESSEL = 6377397.155;
        private const double SMALLSEMIAXE_BESSEL = 6356078.962822;
        private const double E2_BESSEL = 6.674372230614e-03;

        private const double BIGSEMIAXE_WGS84 = 6378137.000;
        private const double SMALLSEMIAXE_WGS84 = 6356752.314245;

        private const double BIGSEMIAXE_GRS80 = 6378137.000;
        private const double SMALLSEMIAXE_GRS80 = 6356752.31414;

        private const double EASTFALSINGLV95 = 2600000;
        private const double NORTHFALSINGLV95 = 1200000;
        private const double EASTFALSINGLV03 = 600000;
        private const double NORTHFALSINGLV03 = 200000;

        /// <summary>
        /// B0 and L0 are the projection origin in arc seconds; 26782.5" = 7°26'22.5".
        /// </summary>
        private const double B0 = 169028.66;
        private const double L0 = 26782.5;
        #endregion
    }
}
