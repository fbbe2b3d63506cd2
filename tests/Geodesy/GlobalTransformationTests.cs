/*
 * Checks the Swiss projection formulas of CGlobalTransformation and its geocentric conversions
 * through known points and round trips, with no datasets involved.
 */
using System;
using dortavel.geodesy.gpsref;
using Xunit;

namespace Program.Tests.Geodesy
{
    public class GlobalTransformationTests
    {
        /// <summary>
        /// Turns degrees into radians, the unit the transformation methods take and return.
        /// </summary>
        private const double Rad = Math.PI / 180;

        [Fact]
        public void BernOriginProjectsToTheFalseOriginAndBack()
        {
            // The projection origin 46 deg 57' 08.66" N / 7 deg 26' 22.50" E on Bessel.
            double east = 0, north = 0, lat = 0, lon = 0;
            CGlobalTransformation.GeographicToSwissLV95(46.952405556 * Rad, 7.439583333 * Rad, ref east, ref north);
            Assert.Equal(2600000, east, 2);
            Assert.Equal(1200000, north, 2);
            // The approximate Gruenig formula must meet the same false origin to 2 decimals.
            CGlobalTransformation.SwissProjection_Approx_Gruenig(46.952405556 * Rad, 7.439583333 * Rad, ref east, ref north);
            Assert.Equal(2600000, east, 2);
            Assert.Equal(1200000, north, 2);

            CGlobalTransformation.SwissLV95ToGeographic(2650000, 1250000, ref lat, ref lon);
            CGlobalTransformation.GeographicToSwissLV95(lat, lon, ref east, ref north);
            Assert.Equal(2650000, east, 4);
            Assert.Equal(1250000, north, 4);
            double approxLat = 0, approxLon = 0;
            // The LV03 point 650000 / 250000 is the LV95 one less 2000000 / 1000000, so its
            // inverse must give the same latitude and longitude to 8 decimals.
            CGlobalTransformation.InverseSwissProjectionLV03_Approx_Gruenig(650000, 250000, ref approxLat, ref approxLon);
            Assert.Equal(lat, approxLat, 8);
            Assert.Equal(lon, approxLon, 8);
        }

        [Theory]
        [InlineData(7.44)]
        [InlineData(120)]
        [InlineData(-150)]
        public void GeocentricAndGeographicWithTheDatumShiftReturnTheInput(double longitude)
        {
            double x = 0, y = 0, z = 0, lat = 0, lon = 0, h = 0;
            // A GRS80 point at 550 m goes to geocentric, through the datum shift and back, then to
            // geographic by two methods. The longitudes 120 and -150 lie beyond ±90°, far from
            // Bern.
            CGlobalTransformation.GeographicToGeocentric(46.95 * Rad, longitude * Rad, 550, "grs80", ref x, ref y, ref z);
            CGlobalTransformation.ChtrfTo1903Plus(ref x, ref y, ref z);
            CGlobalTransformation.Plus1903ToChtrf(ref x, ref y, ref z);
            CGlobalTransformation.GeocentricToGeographic(x, y, z, "grs80", ref lat, ref lon, ref h);
            Assert.Equal(46.95, lat / Rad, 9);
            Assert.Equal(longitude, lon / Rad, 9);
            Assert.Equal(550, h, 4);
            CGlobalTransformation.GeocentricToGeographic_Gruenig(x, y, z, "grs80", ref lat, ref lon, ref h);
            Assert.Equal(46.95, lat / Rad, 9);
            Assert.Equal(longitude, lon / Rad, 9);
            Assert.Equal(550, h, 4);
        }
    }
}
