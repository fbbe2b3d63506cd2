/*
 * Checks CHtrans, CGeoid and CGeoid98 against the values in the class summary, in the modes
 * listed. It also checks that each grid throws IndexOutOfRangeException for a point outside it.
 * The constructor resets Reframe.DatasetsDir to the shipped datasets before each test.
 */
using System;
using dortavel.geodesy.chgeo.v04r;
using dortavel.geodesy.chgeo.v98r;
using dortavel.geodesy.htrans;
using Xunit;

namespace Program.Tests.Geodesy
{
    /// <summary>
    /// Heights on the shipped made-up grids; at LV03 605000 / 202500 (LV95 2605000.3625 /
    /// 1202499.845) they give CHGEO04 N 2.625, CHGEO98 N 2.525, Delta 0.1075, Korr 0.02, B -115.
    /// </summary>
    [Collection("Geodesy datasets")]
    public class HeightTests
    {
        public HeightTests()
        {
            GeodesyData.UseShippedDatasets();
        }

        [Theory]
        [InlineData(605000, 202500)]
        [InlineData(2605000.3625, 1202499.845)]
        public void HtransTurnsLn02IntoLhn95AndBack(double east, double north)
        {
            double height = 550;
            // The same point is given both in LV03 and in LV95. The expected height is 550 + Delta
            // - Korr - B × 550 / 980000 with B = -115, about 550 + 0.1075 - 0.02 + 0.0645 =
            // 550.152. The way back is checked to 3 decimals.
            new CHtrans().computeHtrans(ref height, east, north, CHtrans.HeightTransformation.LN02toLHN95);
            Assert.Equal(550 + 0.1075 - 0.02 + 115 * 550 / 980000.0, height, 5);
            new CHtrans().computeHtrans(ref height, east, north, CHtrans.HeightTransformation.LHN95toLN02);
            Assert.Equal(550, height, 3);
        }

        [Theory]
        [InlineData(CGeoid.HeightTransformation.LHN95toEllipsoid, 552.625)]
        [InlineData(CGeoid.HeightTransformation.EllipsoidtoLHN95, 547.375)]
        [InlineData(CGeoid.HeightTransformation.ComputeQuoteOnly, 550)]
        public void Chgeo04GivesTheUndulationInEachMode(CGeoid.HeightTransformation mode, double expected)
        {
            double height = 550;
            // The undulation 2.625 is returned in every mode. Toward the ellipsoid it is added,
            // giving 552.625, and from it subtracted, giving 547.375. ComputeQuoteOnly leaves 550.
            Assert.Equal(2.625, new CGeoid().computeGeoid(ref height, 605000, 202500, mode), 5);
            Assert.Equal(expected, height, 5);
        }

        [Theory]
        [InlineData(CGeoid98.HeightTransformation.CHGeo98toEllipsoid, 552.525)]
        [InlineData(CGeoid98.HeightTransformation.EllipsoidtoCHGeo98, 547.475)]
        [InlineData(CGeoid98.HeightTransformation.ComputeQuoteOnly, 550)]
        public void Chgeo98GivesTheUndulationInEachMode(CGeoid98.HeightTransformation mode, double expected)
        {
            double height = 550;
            Assert.Equal(2.525, new CGeoid98().computeGeoid(ref height, 2605000.3625, 1202499.845, mode), 5);
            Assert.Equal(expected, height, 5);
        }

        [Theory]
        [InlineData("htrans")]
        [InlineData("chgeo04")]
        [InlineData("chgeo98")]
        public void PointsOutsideTheGridsAreRejected(string grid)
        {
            double height = 550;
            // 620000 / 200000 is given to all three grids, and each must throw.
            Assert.Throws<IndexOutOfRangeException>(() =>
            {
                if (grid == "htrans")
                    new CHtrans().computeHtrans(ref height, 620000, 200000, CHtrans.HeightTransformation.LN02toLHN95);
                else if (grid == "chgeo04")
                    new CGeoid().computeGeoid(ref height, 620000, 200000, CGeoid.HeightTransformation.ComputeQuoteOnly);
                else
                    new CGeoid98().computeGeoid(ref height, 620000, 200000, CGeoid98.HeightTransformation.ComputeQuoteOnly);
            });
        }
    }
}
