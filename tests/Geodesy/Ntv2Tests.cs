/*
 * Checks the NTv2 grid shift on a small test grid. Shift turns a position in degrees into radians,
 * lets a freshly loaded NTv2 shift it in place, and reports the change in arc seconds. The tests
 * compare these shifts with the grid's linear pattern, check the return codes for a point off the
 * grid and for a missing file, and check the node listing that ToXYZ writes.
 */
using System;
using System.IO;
using dortavel.geodesy.grid;
using Xunit;

namespace Program.Tests.Geodesy
{
    /// <summary>
    /// The example's made-up bern.gsb: 3 x 3 nodes over 7-8 E / 46.5-47.5 N whose shifts grow
    /// linearly, latitude 0.5" + 0.25" per row north + 0.125" per column west, longitude (east)
    /// 1.0" - 0.25" per row north + 0.5" per column west.
    /// </summary>
    public class Ntv2Tests
    {
        /// <summary>
        /// Converts degrees to radians; ComputeTransformation takes radians and returns radians.
        /// </summary>
        private const double Rad = Math.PI / 180;

        private static void Shift(double lon, double lat, int flag, out double dLon, out double dLat, out int result)
        {
            double lonRad = lon * Rad, latRad = lat * Rad;
            result = new NTv2(GeodesyData.Data("bern.gsb")).ComputeTransformation(ref lonRad, ref latRad, flag);
            // Radians back to degrees, minus the input, times 3600 gives the shift in arc seconds.
            dLon = (lonRad / Rad - lon) * 3600;
            dLat = (latRad / Rad - lat) * 3600;
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(1, -1)]
        public void ShiftsAPointNearBernForwardAndReverse(int flag, int sign)
        {
            double dLon, dLat;
            int result;
            Shift(7.4, 47.1, flag, out dLon, out dLat, out result);
            Assert.Equal(0, result);
            // 1.2 rows north and 1.2 columns west of the south-east node.
            Assert.Equal(sign * (1.0 - 0.25 * 1.2 + 0.5 * 1.2), dLon, 5);
            // Here 1.2 = 0.6° / 0.5° spacing, so dLon = 1.3" and dLat = 0.95"; flag 1 gives the
            // same numbers negated.
            Assert.Equal(sign * (0.5 + 0.25 * 1.2 + 0.125 * 1.2), dLat, 5);
        }

        [Fact]
        public void PointsOnTheNorthAndWestEdgeGetTheEdgeShift()
        {
            double dLon, dLat;
            int result;
            Shift(7.0, 47.5, 0, out dLon, out dLat, out result);
            Assert.Equal(0, result);
            // 7 E 47.5 N is the north-west node, 2 rows north and 2 columns west: 1.0 - 0.5 + 1.0
            // = 1.5 and 0.5 + 0.5 + 0.25 = 1.25.
            Assert.Equal(1.5, dLon, 5);
            Assert.Equal(1.25, dLat, 5);
        }

        [Fact]
        public void PointOutsideTheGridIsReturnedUnchanged()
        {
            double lon = 9.0 * Rad, lat = 46.0 * Rad;
            Assert.Equal(-2, new NTv2(GeodesyData.Data("bern.gsb")).ComputeTransformation(ref lon, ref lat, 0));
            // Compared exactly: on -2 the coordinates are left as they were.
            Assert.Equal(9.0 * Rad, lon);
            Assert.Equal(46.0 * Rad, lat);
        }

        [Fact]
        public void MissingGridFileIsReported()
        {
            double lon = 7.4 * Rad, lat = 47.1 * Rad;
            Assert.Equal(-1, new NTv2(GeodesyData.Data("none.gsb")).ComputeTransformation(ref lon, ref lat, 0));
        }

        [Fact]
        public void ToXyzListsEveryNode()
        {
            string file = Path.GetTempFileName();
            new NTv2(GeodesyData.Data("bern.gsb")).ToXYZ(0, file);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            Assert.Equal(10, lines.Length);
            // The last of the ten lines is node 8, the north-west corner, with its shifted
            // position: 0.000417° is 1.5" and 0.000347° is 1.25".
            Assert.StartsWith("8 7.000000 47.500000 7.000417 47.500347 ", lines[9]);
        }
    }
}
