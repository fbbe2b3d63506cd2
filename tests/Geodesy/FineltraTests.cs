/*
 * Checks the two Fineltra entry points, CFineltra and CFineltraExt, both ways across the shipped
 * network and for points outside it. The tests also load named and user .dat networks, read a .dat
 * under a comma-decimal culture, and check how missing files are reported. Finally they serve the
 * network from the resources assembly. Reframe.DatasetsDir is static state shared across the
 * collection, so the constructor resets it and every test that changes it restores it in finally.
 * The last test runs the conversions in a separate AppDomain and gets the result back through
 * SetData.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using dortavel.geodesy.chgeo.v04r;
using dortavel.geodesy.fineltra;
using dortavel.geodesy.reframe;
using Xunit;

namespace Program.Tests.Geodesy
{
    /// <summary>
    /// LV03 &lt;-&gt; LV95 through the shipped made-up network around Bern and out to the corners of
    /// CFineltra's LV03 frame: LV95 = LV03 + 2000000 / 1000000 + a shift that is 0.30 / -0.20 m at
    /// 600000 / 200000 and changes linearly.
    /// </summary>
    [Collection("Geodesy datasets")]
    public class FineltraTests
    {
        public FineltraTests()
        {
            GeodesyData.UseShippedDatasets();
        }

        [Fact]
        public void BundledNetworkTurnsLv03IntoLv95AndBack()
        {
            double east = 605000, north = 195500;
            Assert.True(new CFineltra().computeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV03toLV95));
            // 605000 / 195500 gains the false origin 2000000 / 1000000 plus a shift of 0.3275 /
            // -0.225 m, giving 2605000.3275 / 1195499.775; the way back must return the input to 6
            // decimals.
            Assert.Equal(2605000.3275, east, 6);
            Assert.Equal(1195499.775, north, 6);

            Assert.True(new CFineltra().computeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV95toLV03));
            Assert.Equal(605000, east, 6);
            Assert.Equal(195500, north, 6);
        }

        [Fact]
        public void OutsideTheNetworkOnlyTheFalseOriginIsApplied()
        {
            double east = 900000, north = 250000;
            // The call returns false here, yet east and north still gain 2000000 and 1000000.
            Assert.False(new CFineltra().computeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV03toLV95));
            Assert.Equal(2900000, east);
            Assert.Equal(1250000, north);
        }

        [Fact]
        public void ExtLoadsTheBundledNetworkAndConvertsBothWays()
        {
            object[] summary = null;
            // A bare name is looked up through Reframe.DatasetsDir, and summary is filled with six
            // values, the last a date.
            CFineltraExt.LoadDataset("CHENyx06", ref summary);
            Assert.Equal(new object[] { 460000.0, 42000.0, 868000.0, 322000.0, 20, new DateTime(2007, 3, 29) }, summary);

            double east = 605000, north = 195500;
            new CFineltraExt().computeFineltra(ref east, ref north, true);
            Assert.Equal(2605000.3275, east, 6);
            Assert.Equal(1195499.775, north, 6);
            new CFineltraExt().computeFineltra(ref east, ref north, false);
            Assert.Equal(605000, east, 6);
            Assert.Equal(195500, north, 6);

            // Outside the network an offset would be needed, and none has been set.
            east = 900000;
            Assert.Throws<ArgumentException>(() => new CFineltraExt().computeFineltra(ref east, ref north, true));
        }

        [Theory]
        [InlineData("bern-local.dat", "bern-local.bin")]
        [InlineData("bernlocal", "bernlocal.bin")]
        public void ExtLoadsAUserDatNetworkIntoBinAndIndexFiles(string name, string bin)
        {
            // The .bin takes the .dat's name with the extension replaced, or with .bin appended
            // when there is none. An index named after it with .sidx added lies in the same
            // folder.
            string dir = GeodesyData.TempDir();
            string dat = Path.Combine(dir, name);
            File.Copy(GeodesyData.Data("bern-local.dat"), dat);
            object[] summary = null;
            CFineltraExt.LoadDataset(dat, ref summary);
            // Only the first five entries are compared; 600000 / 200000 is the middle of both
            // ranges, 596000 to 604000 and 196000 to 204000.
            Assert.Equal(new object[] { 596000.0, 196000.0, 604000.0, 204000.0, 2 }, new[] { summary[0], summary[1], summary[2], summary[3], summary[4] });
            Assert.True(File.Exists(Path.Combine(dir, bin)));
            Assert.True(File.Exists(Path.Combine(dir, bin + ".sidx")));

            // The middle of the square lies on the diagonal U1-U3: the mean of their LV95 points.
            double east = 600000, north = 200000;
            new CFineltraExt().computeFineltra(ref east, ref north, true);
            Assert.Equal(2600000.15, east, 6);
            Assert.Equal(1200000.09, north, 6);
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConvertersReadTheDatWithItsDecimalPointUnderAnyCulture(bool ext)
        {
            string bin = Path.Combine(GeodesyData.TempDir(), "net.bin");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as decimal separator, so parsing by the current culture would
            // misread the dat's decimal points; the culture is restored in finally so later tests
            // on this thread keep theirs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                if (ext)
                    CFineltraExt.ConvertAsciiToBinaryBin(GeodesyData.Data("bern-local.dat"), bin);
                else
                    Assert.Equal(0, CFineltra.convertAsciiToBinaryBin(GeodesyData.Data("bern-local.dat"), bin));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(bin)))
            {
                // The count read at offset 320 places the later reads: 324 + 56 × count for the
                // point 596000 / 196000 and 324 + 104 × count for 2596000.12 / 1196000.08. A count
                // of 2, for example, gives offsets 436 and 532.
                reader.BaseStream.Position = 320;
                int triangles = reader.ReadInt32();
                reader.BaseStream.Position = 324 + 56 * triangles;
                Assert.Equal(new[] { 596000.0, 196000.0 }, new[] { reader.ReadDouble(), reader.ReadDouble() });
                reader.BaseStream.Position = 324 + 104 * triangles;
                Assert.Equal(new[] { 2596000.12, 1196000.08 }, new[] { reader.ReadDouble(), reader.ReadDouble() });
            }
            Directory.Delete(Path.GetDirectoryName(bin), true);
        }

        [Fact]
        public void MissingNetworkFilesAreReported()
        {
            string empty = GeodesyData.TempDir();
            object[] summary = null;
            // A path to a missing .dat throws FileNotFoundException, while a name looked up in an
            // empty DatasetsDir throws FileLoadException.
            Assert.Throws<FileNotFoundException>(() => CFineltraExt.LoadDataset(Path.Combine(empty, "none.dat"), ref summary));
            Reframe.DatasetsDir = empty;
            try
            {
                Assert.Throws<FileLoadException>(() => CFineltraExt.LoadDataset("CHENyx06", ref summary));
            }
            finally
            {
                GeodesyData.UseShippedDatasets();
                Directory.Delete(empty);
            }
        }

        [Fact]
        public void WithDatasetsXmlTheNetworkComesFromTheResourcesAssembly()
        {
            string xml = Path.Combine(Path.GetDirectoryName(typeof(CFineltraExt).Assembly.Location), Reframe.DatasetsFile);
            string empty = GeodesyData.TempDir();
            // With the datasets file beside the library assembly and DatasetsDir empty, the 20 in
            // the summary has to come from the resources assembly; the file is deleted in finally
            // so later tests don't see it.
            File.WriteAllText(xml, "<datasets />");
            Reframe.DatasetsDir = empty;
            try
            {
                object[] summary = null;
                CFineltraExt.LoadDataset("CHENyx06", ref summary);
                Assert.Equal(20, summary[4]);
            }
            finally
            {
                File.Delete(xml);
                GeodesyData.UseShippedDatasets();
                Directory.Delete(empty);
            }
        }

        [Fact]
        public void WithDatasetsXmlAndNoDatasetsFolderTheEmbeddedDataServeTheTransformations()
        {
            // A copy of the assemblies with DATASETS.XML beside them and no datasets folder, run in
            // its own AppDomain so that the loaded datasets of the other tests stay as they are.
            string dir = GeodesyData.TempDir();
            foreach (string name in new[] { "dortavel.geodesy.dll", "dortavel.geodesy.resources.dll", "Program.Tests.dll" })
                File.Copy(Path.Combine(GeodesyData.Dir, name), Path.Combine(dir, name));
            File.WriteAllText(Path.Combine(dir, Reframe.DatasetsFile), "<datasets />");
            // ApplicationBase makes the new domain load the copied assemblies from dir, where the
            // datasets file lies beside them and no datasets folder exists.
            AppDomain domain = AppDomain.CreateDomain("embedded datasets", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                // DoCallBack runs the static method inside the new domain. Its result comes back
                // either as the rounded array or as an exception's text. The text fails the
                // comparison and shows up in the failure message.
                domain.DoCallBack(ConvertOnEmbeddedDatasets);
                Assert.Equal<object>(new[] { 2605000.3275, 1195499.775, 2605000.3275, 1195499.775, 2.5 }, domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(dir, true);
            }
        }

        private static void ConvertOnEmbeddedDatasets()
        {
            double east = 605000, north = 195500, extEast = 605000, extNorth = 195500, height = 550;
            try
            {
                new CFineltra().computeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV03toLV95);
                new CFineltraExt().computeFineltra(ref extEast, ref extNorth, true);
                // ComputeQuoteOnly returns the undulation, 2.5 at this point, and leaves height as
                // it is.
                double undulation = new CGeoid().computeGeoid(ref height, 2600000.3, 1199999.8, CGeoid.HeightTransformation.ComputeQuoteOnly);
                // Rounding to 4 decimals keeps the exact comparison in the test from failing on
                // the last bits of the floating-point results.
                AppDomain.CurrentDomain.SetData("result", Array.ConvertAll(new[] { east, north, extEast, extNorth, undulation }, v => Math.Round(v, 4)));
            }
            catch (Exception ex)
            {
                // Handed back as text: an exception leaving the domain makes Mono abort when it is unloaded.
                AppDomain.CurrentDomain.SetData("result", ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
