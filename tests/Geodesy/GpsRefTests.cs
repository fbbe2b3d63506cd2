using dortavel.geodesy.gpsref;
using Xunit;

namespace Program.Tests.Geodesy
{
    public class GpsRefTests
    {
        [Fact]
        public void Wgs84DegreesNearBernProjectToLv95AndBack()
        {
            double east = 7.438632, north = 46.951083, height = 550.0;
            CGPSref.ComputeGPSref(ref east, ref north, ref height, CGPSref.ProjectionChange.WGS84GeographicDeg_to_LV95);
            Assert.InRange(east, 2599998.0, 2600002.0);
            Assert.InRange(north, 1199998.0, 1200002.0);

            CGPSref.ComputeGPSref(ref east, ref north, ref height, CGPSref.ProjectionChange.LV95_to_WGS84GeographicDeg);
            Assert.Equal(7.438632, east, 6);
            Assert.Equal(46.951083, north, 6);
            Assert.Equal(550.0, height, 3);
        }
    }
}
