/*
 * Round-trips points through CGPSref.ComputeGPSref between LV95 and the WGS84 and ETRF93 forms,
 * and checks its packing of angles into sexagesimal numbers and its region tests. The constructor
 * resets the datasets folder before each test.
 */
using dortavel.geodesy.gpsref;
using Xunit;

namespace Program.Tests.Geodesy
{
    [Collection("Geodesy datasets")]
    public class GpsRefTests
    {
        public GpsRefTests()
        {
            GeodesyData.UseShippedDatasets();
        }

        [Fact]
        public void Wgs84DegreesNearBernProjectToLv95AndBack()
        {
            double east = 7.438632, north = 46.951083, height = 550.0;
            CGPSref.ComputeGPSref(ref east, ref north, ref height, CGPSref.ProjectionChange.WGS84GeographicDeg_to_LV95);
            // The forward result is only checked to within 2 m of 2600000 / 1200000, while the way
            // back must match the input to 6 decimals and the height to 3.
            Assert.InRange(east, 2599998.0, 2600002.0);
            Assert.InRange(north, 1199998.0, 1200002.0);

            CGPSref.ComputeGPSref(ref east, ref north, ref height, CGPSref.ProjectionChange.LV95_to_WGS84GeographicDeg);
            Assert.Equal(7.438632, east, 6);
            Assert.Equal(46.951083, north, 6);
            Assert.Equal(550.0, height, 3);
        }

        [Theory]
        [InlineData(CGPSref.ProjectionChange.LV95_to_ETRF93Geocentric, CGPSref.ProjectionChange.ETRF93Geocentric_to_LV95)]
        [InlineData(CGPSref.ProjectionChange.LV95_to_ETRF93GeographicDeg, CGPSref.ProjectionChange.ETRF93GeographicDeg_to_LV95)]
        [InlineData(CGPSref.ProjectionChange.LV95_to_ETRF93GeographicGon, CGPSref.ProjectionChange.ETRF93GeographicGon_to_LV95)]
        [InlineData(CGPSref.ProjectionChange.LV95_to_WGS84Geocentric, CGPSref.ProjectionChange.WGS84Geocentric_to_LV95)]
        [InlineData(CGPSref.ProjectionChange.LV95_to_WGS84GeographicGon, CGPSref.ProjectionChange.WGS84GeographicGon_to_LV95)]
        public void EachFamilyReturnsToTheLv95Input(CGPSref.ProjectionChange from, CGPSref.ProjectionChange to)
        {
            // Each pair is a conversion out of LV95 and its inverse, and the height travels along
            // and must come back as 600.
            double east = 2600000, north = 1200000, height = 600;
            CGPSref.ComputeGPSref(ref east, ref north, ref height, from);
            CGPSref.ComputeGPSref(ref east, ref north, ref height, to);
            Assert.Equal(2600000, east, 3);
            Assert.Equal(1200000, north, 3);
            Assert.Equal(600, height, 3);
        }

        [Theory]
        [InlineData(CGPSref.ProjectionChange.LV95_to_WGS84GeographicDegMinSec, CGPSref.ProjectionChange.WGS84GeographicDegMinSec_to_LV95, "EL")]
        [InlineData(CGPSref.ProjectionChange.LV95_to_ETRF93GeographicDegMin, CGPSref.ProjectionChange.ETRF93GeographicDegMin_to_LV95, "EM")]
        public void SexagesimalMembersGiveAndTakeTheirDocumentedFormat(CGPSref.ProjectionChange from, CGPSref.ProjectionChange to, string format)
        {
            // LV95 2600000 / 1200000 is about 7.438632 E / 46.951083 N in decimal degrees.
            double east = 2600000, north = 1200000, height = 600, expectedEast = 0, expectedNorth = 0;
            // The expected values are the decimal degrees packed by DecToSexAngle in the same
            // format, so ComputeGPSref must pack its output the same way.
            CGPSref.DecToSexAngle(7.4386325, format, ref expectedEast);
            CGPSref.DecToSexAngle(46.951083, format, ref expectedNorth);
            CGPSref.ComputeGPSref(ref east, ref north, ref height, from);
            Assert.Equal(expectedEast, east, 5);
            Assert.Equal(expectedNorth, north, 5);

            CGPSref.ComputeGPSref(ref east, ref north, ref height, to);
            Assert.Equal(2600000, east, 2);
            Assert.Equal(1200000, north, 2);
        }

        [Theory]
        [InlineData("EL", -46.51, -46.3036)]
        [InlineData("EM", -46.51, -46.306)]
        [InlineData("EL", -46.5, -46.3)]
        public void NegativeAnglesArePackedAndUnpackedWithTheirSign(string format, double dec, double packed)
        {
            double result = 0;
            // 0.51° is 30.6′, that is 30′ 36″, so "EL" packs -46.51 as -46.3036. "EM" keeps
            // decimal minutes and gives -46.306. -46.5 is exactly 30′ and packs to -46.3, and the
            // minus sign covers the whole number.
            CGPSref.DecToSexAngle(dec, format, ref result);
            Assert.Equal(packed, result, 9);
            CGPSref.SexToDecAngle(packed, format, ref result);
            Assert.Equal(dec, result, 9);
        }

        [Theory]
        [InlineData(-0.5125)]
        [InlineData(-46.51)]
        public void NegativeAnglesRoundTripThroughDegreesMinutesAndSeconds(double dec)
        {
            double deg = 0, min = 0, sec = 0, result = 0;
            // For -0.5125 the degree part is 0, which carries no sign, so the round trip shows
            // whether the angle comes back negative anyway.
            CGPSref.DecToSexAngle(dec, ref deg, ref min, ref sec);
            CGPSref.SexToDecAngle(deg, min, sec, ref result);
            Assert.Equal(dec, result, 9);
        }

        [Fact]
        public void RegionChecks()
        {
            double east = 2605000.3625, north = 1202499.845;
            // CheckLV95 also turns the point into LV03 in place, here 605000 / 202500. 381000 /
            // 5201000 is accepted as UTM zone 32 and rejected as zone 31.
            Assert.True(CGPSref.CheckLV95(ref east, ref north));
            Assert.Equal(605000, east, 6);
            Assert.Equal(202500, north, 6);
            Assert.True(CGPSref.CheckETRF93_ED(7.44, 46.95));
            Assert.True(CGPSref.CheckUTM32(381000, 5201000));
            Assert.False(CGPSref.CheckUTM31(381000, 5201000));
        }
    }
}
