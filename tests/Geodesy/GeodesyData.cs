using System;
using System.IO;
using dortavel.geodesy.reframe;

namespace Program.Tests.Geodesy
{
    /// <summary>
    /// Where the build put the made-up datasets: the test run loads the assemblies from a shadow
    /// copy, so the folders are found from the code base and the datasets folder is handed to the
    /// library through Reframe.DatasetsDir.
    /// </summary>
    internal static class GeodesyData
    {
        internal static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(GeodesyData).Assembly.CodeBase).LocalPath);

        internal static string Data(string name)
        {
            return Path.Combine(Dir, "data", name);
        }

        internal static void UseShippedDatasets()
        {
            Reframe.DatasetsDir = Path.Combine(Dir, "datasets");
        }

        internal static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "geodesy-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
