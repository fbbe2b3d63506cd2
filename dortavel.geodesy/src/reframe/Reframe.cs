using System;

namespace dortavel.geodesy.reframe
{
    /// <summary>
    /// Where the transformation classes find their datasets.
    /// </summary>
    public class Reframe
    {
        /// <summary>
        /// Name of the file whose presence beside the geodesy assembly tells the classes to use
        /// the binaries embedded in dortavel.geodesy.resources.
        /// </summary>
        public static string DatasetsFile
        {
            get { return "DATASETS.XML"; }
        }

        /// <summary>
        /// Folder of the datasets; null means the "datasets" folder beside the geodesy assembly.
        /// </summary>
        public static string DatasetsDir { get; set; }
    }
}
