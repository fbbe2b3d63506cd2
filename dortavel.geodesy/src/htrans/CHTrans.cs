using System;
using System.Text;
using System.IO;
using dortavel.geodesy.fineltra;
using dortavel.geodesy.reframe;
using dortavel.geodesy.resources;

namespace dortavel.geodesy.htrans
{
    #region CHtrans
    /// <summary>
    /// Class used to transform ellipsoidal and orthometric heights
    /// </summary>
    public class CHtrans
    {
        #region IMPORT AND ENUMERATIONS

        /// <summary>
        /// Possible height transformations
        /// </summary>
        public enum HeightTransformation
        {
            /// <summary>LN02 To LHN95 Quote transformation</summary>
            LN02toLHN95 = 0,
            /// <summary>LHN95 Quote To LN02 transformation</summary>
            LHN95toLN02 = 1
        }
        //Const 
        private const double SCHWERE = 980000d;

        /// <summary>
        /// Structure that holds the height grid description
        /// </summary>
        private struct Header
        {
            /// <summary>Minimum Y value</summary>
            public double MINY;
            /// <summary>Maximum Y value</summary>
            public double MAXY;
            /// <summary>Minimum X value</summary>
            public double MINX;
            /// <summary>Maximum X value</summary>
            public double MAXX;
            /// <summary>Y mesh size</summary>
            public double MESY;
            /// <summary>X mesh size</summary>
            public double MESX;
            /// <summary>Y dimension</summary>
            public int DIMY;
            /// <summary>X dimension</summary>
            public int DIMX;
            /// <summary>Mesh unit</summary>
            public byte UNIT;
        }
        #endregion

        #region PRIVATE VARIABLE DECLARATION
        /// <summary>
        /// This lock guards the three grids and their single shared header across loading and
        /// computing.
        /// </summary>
        private static object _threadLock = new object();
        /// <summary>
        /// Set only after all three files are read; if any fails, they are all read again on the
        /// next call.
        /// </summary>
        private static bool m_FileAlreadyRead = false;
        private static CHtrans.Header m_Header;
        private static float[,] m_Bougan;
        /// <summary>
        /// All three grids share m_Header, which holds the values from the last file read, so they
        /// must have the same extent and dimensions.
        /// </summary>
        private static float[,] m_NormLN02;
        private static float[,] m_Korrektur;
        #endregion

        /// <summary>
        /// Function to compute's transformation with VB.Net version
        /// </summary>
        /// <param name="height">Reference to height</param>
        /// <param name="east">East</param>
        /// <param name="north">North</param>
        /// <param name="transformation">Height transformation type (LN02toLHN95 or LHN95toLN02)</param>
        public void computeHtrans(ref double height, double east, double north, HeightTransformation transformation)
        {
            ComputeHtrans(ref height, east, north, transformation);
        }


        /// <summary>
        /// The function computes the height transformation between LN02 and LHN95 grid solutions.
        /// </summary>
        /// <param name="height">Reference of height</param>
        /// <param name="east">LV95 - East</param>
        /// <param name="north">LV95 - North</param>
        /// <param name="transformation">Transformation type</param>
        private static void ComputeHtrans(ref double height, double east, double north, HeightTransformation transformation)
        {
            double Ypos = 0.0;
            double Xpos = 0.0;
            lock (_threadLock)
            {
                int sign;
                double Delta = 0.0;
                double B = 0.0;
                double Korr = 0.0;
                //First time, we need to read the CHGeo empb files text files
                if (!m_FileAlreadyRead)
                {
                    ReadData(ref m_Korrektur,  "korrektur.grd");
                    ReadData(ref m_NormLN02,  "norm-ln02.grd");
                    // bougan.grd is read last, so its header is the one CheckBorder, GridPos and
                    // BiQuadratic use.
                    ReadData(ref m_Bougan,  "bougan.grd");
                    m_FileAlreadyRead = true;
                }
                // Check extent and modify point for Fürstentum Liechtenstein and  Campione d'Italia
                if (CheckBorder(ref east, ref north)) //check the LV95 border too!
                {
                    try
                    {
                        // Uses the coordinates as CheckBorder left them, which may be shifted or
                        // converted from LV95.
                        GridPos(east, north, ref Ypos, ref Xpos);   // LV03 to grid position
                        Delta = BiQuadratic(m_NormLN02, Ypos, Xpos);
                        B = BiQuadratic(m_Bougan, Ypos, Xpos);
                        Korr = BiQuadratic(m_Korrektur, Ypos, Xpos);

                        if (transformation == HeightTransformation.LHN95toLN02)
                        {
                            sign = -1;
                        }
                        else
                        {
                            sign = 1;
                        }
                        // The correction is applied as delta minus Korr minus B times the current
                        // height over SCHWERE; the reverse uses the same terms with the opposite
                        // sign. Example: Delta 0.1, Korr 0.02, B 9.8, height 1000 gives 1000 +
                        // (0.1 - 0.02 - 0.01) = 1000.07.
                        height = height + sign * (Delta - Korr - B * height / SCHWERE);
                    }
                    catch (Exception)
                    {
                        // Errors from index lookups or grid evaluation are all reported as
                        // IndexOutOfRangeException.
                        throw new IndexOutOfRangeException();
                    }
                }
                else
                {
                    throw new IndexOutOfRangeException();
                }
            }
        }

        private static Stream getEmbeddedResource(string filename)
        {
            return binaries.getEmbeddedResource(filename);
        }

        private static void ReadData(ref float[,] data,  string filename)
        {
            Stream datfile = null;
            BinaryReader binaryReader = null;

            try
            {
                // Look first if there is a DATASETS.XML file which tells us to use embedded binaries.
                string xmlPath = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    Reframe.DatasetsFile);

                // The embedded resource is tried only when the datasets file exists; otherwise, or
                // if that lookup throws, the file is read from the datasets directory.
                if (System.IO.File.Exists(xmlPath))
                {
                    try
                    {
                        datfile = getEmbeddedResource(filename);
                    }
                    catch (Exception)
                    {
                        // falls back to the normal path
                    }
                }

                // By default the binaries are expected in a subdirectory named "datasets"
                // beside this assembly, unless a directory has been set programmatically.
                if (datfile == null)
                {
                    string datasetPath = Reframe.DatasetsDir;
                    if (datasetPath == null)
                    {
                        datasetPath = System.IO.Path.Combine(
                            System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            "datasets");
                    }

                    datasetPath = System.IO.Path.Combine(datasetPath, filename);
                    datfile = new FileStream(datasetPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                // Same binary layout as the geoid grid: header, then rows of DIMX singles.
                binaryReader = new BinaryReader(datfile, Encoding.ASCII);
                m_Header.MINY = binaryReader.ReadDouble();
                m_Header.MAXY = binaryReader.ReadDouble();
                m_Header.MINX = binaryReader.ReadDouble();
                m_Header.MAXX = binaryReader.ReadDouble();
                m_Header.MESY = binaryReader.ReadDouble();
                m_Header.MESX = binaryReader.ReadDouble();
                m_Header.DIMY = binaryReader.ReadInt32();
                m_Header.DIMX = binaryReader.ReadInt32();
                m_Header.UNIT = binaryReader.ReadByte();
                // Each call overwrites the shared header with the header of the file being read.
                data = new float[m_Header.DIMX, m_Header.DIMY];
                for (int i = 0; i < m_Header.DIMY; i++)
                {
                    for (int j = 0; j < m_Header.DIMX; j++)
                    {
                        data[j, i] = binaryReader.ReadSingle();
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                throw new FileLoadException();
            }
            finally
            {
                if (binaryReader != null) binaryReader.Close();
                if (datfile != null) datfile.Close();
            }
        }
        
        /// <summary>
        /// Unlike the geoid version, this adds a fallback: if the LV95 check throws, LV95
        /// coordinates are mapped to the grid frame by subtracting 2000000 / 1000000.
        /// </summary>
        private static bool CheckBorder(ref double Y, ref double X)
        {
            //First check on RF03
            if (Y > m_Header.MINY && X > m_Header.MINX && Y < m_Header.MAXY && X < m_Header.MAXX)
                return true;

            //Check with VADUZ / CAMPIONE
            if (Y > m_Header.MINY - 600000 && X > m_Header.MINX - 200000 && Y < m_Header.MAXY - 600000 && X < m_Header.MAXX - 200000)
            {
                Y = Y + 600000; X = X + 200000;
                return true;
            }

            //Check on LV95
            try
            {
                return CheckLV95(ref Y, ref X);
            }
            catch (Exception)
            {
                // Example: 2600000, 1200000 becomes 600000, 200000.
                if (Y > m_Header.MINY + 2000000 && X > m_Header.MINX + 1000000 && Y < m_Header.MAXY + 2000000 && X< m_Header.MAXX + 1000000)
                {
                    Y = Y - 2000000; X = X - 1000000;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Check LV95 extent
        /// </summary>
        /// <param name="east">Value of east</param>
        /// <param name="north">Value of north</param>
        /// <returns>True if LV95 check is ok</returns>
        private static bool CheckLV95(ref double east, ref double north)
        {
            //Check extent with fineltra library EPSG:2056
            if (fineltra.CFineltra.CheckBorderLV95(east, north))
            {
                // Conversion from LV95 to LV03
                fineltra.CFineltra.ComputeFineltra(ref east, ref north, fineltra.CFineltra.FineltraTransformation.LV95toLV03);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the grid position of the a point (e,n)
        /// </summary>
        /// <param name="Y">East (in meters)</param>
        /// <param name="X">North (in meters)</param>
        /// <param name="Ygrd">Position on the grid (east axis grid)</param>
        /// <param name="Xgrd">Position on the grid (north axis grid)</param>
        private static void GridPos(double Y, double X, ref double Ygrd, ref double Xgrd)   //Attention: MINX  is in fact MAX ==> check asc file of grid!!!!
        {
            double Y_Mesh = (m_Header.MAXY - m_Header.MINY) / (m_Header.DIMY - 1);
            double X_Mesh = (m_Header.MAXX - m_Header.MINX) / (m_Header.DIMX - 1);
            // Y counts up from MINY, while X counts down from MAXX.
            Ygrd = (Y - m_Header.MINY) / Y_Mesh;
            Xgrd = (m_Header.MAXX - X) / X_Mesh;
        }

        /// <summary>
        /// Bi-Quadratic interpolation
        /// </summary>
        /// <param name="grid">Grid</param>
        /// <param name="Ypos">East</param>
        /// <param name="Xpos">North</param>
        /// <returns>Value</returns>
        private static double BiQuadratic(float[,] grid, double Ypos, double Xpos)
        {
            int Xc, Yc;
            double U, V;
            double[] Z = new double[9];
            double[] G = new double[9];

            // Edge nodes are moved one step inward so all nine stencil reads stay inside the
            // array.
            Xc = (int)Math.Round(Xpos);
            Yc = (int)Math.Round(Ypos);
            if (Xc == 0)
                Xc = 1;
            if (Xc == m_Header.DIMX - 1)
                Xc = m_Header.DIMX - 2;
            if (Yc == 0)
                Yc = 1;
            if (Yc == m_Header.DIMY - 1)
                Yc = m_Header.DIMY - 2;

            U = Xpos - Xc;
            V = Ypos - Yc;

            //Constants
            Z[0] = grid[Xc, Yc];
            Z[1] = grid[Xc - 1, Yc];
            Z[2] = grid[Xc - 1, Yc + 1];
            Z[3] = grid[Xc, Yc + 1];
            Z[4] = grid[Xc + 1, Yc + 1];
            Z[5] = grid[Xc + 1, Yc];
            Z[6] = grid[Xc + 1, Yc - 1];
            Z[7] = grid[Xc, Yc - 1];
            Z[8] = grid[Xc - 1, Yc - 1];
            G[0] = Z[0];
            G[1] = (Z[5] - Z[1]) / 2;
            G[2] = (Z[3] - Z[7]) / 2;
            G[3] = (Z[4] - Z[2] + Z[8] - Z[6]) / 4;
            G[4] = (Z[1] + Z[5]) / 2 - Z[0];
            G[5] = (Z[3] + Z[7]) / 2 - Z[0];
            G[6] = (Z[1] - Z[5]) / 2 + (Z[4] - Z[2] - Z[8] + Z[6]) / 4;
            G[7] = (Z[7] - Z[3]) / 2 + (Z[2] + Z[4] - Z[6] - Z[8]) / 4;
            G[8] = Z[0] - (Z[1] + Z[3] + Z[5] + Z[7]) / 2 + (Z[2] + Z[4] + Z[6] + Z[8]) / 4;
            return G[0] + G[1] * U + G[2] * V + G[3] * U * V + G[4] * U * U + G[5] * V * V + G[6] * U * V * V +
                    G[7] * U * U * V + G[8] * U * U * V * V;
        }
    }
    #endregion
}
