using System;
using System.Text;
using System.IO;
using System.Reflection;
using dortavel.geodesy.reframe;
using dortavel.geodesy.resources;

namespace dortavel.geodesy.chgeo.v04r
{
    #region CGeoid

    /// <summary>
    /// Class used to transform ellipsoidal and orthometric heights
    /// </summary>
    public class CGeoid
        {
        #region IMPORT AND ENUMERATIONS

        /// <summary>
        /// Possible height transformations
        /// </summary>
        public enum HeightTransformation
        {
            /// <summary>LHN95 Quote To Ellipsoid Height transformation</summary>
            LHN95toEllipsoid = 0,
            /// <summary>Ellipsoid Height To LHN95 Quote transformation</summary>
            EllipsoidtoLHN95 = 1,
            /// <summary>Compute Delta Only</summary>
            ComputeQuoteOnly = 2
        }        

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
          /// One lock per class serialises the one-time grid load and every computation, because
          /// the header and grid are shared static state.
          /// </summary>
          private static object _threadLock = new object();
          /// <summary>
          /// Set only after ReadData returns, so a failed load is retried on the next call instead
          /// of leaving an empty grid marked as read.
          /// </summary>
          private static bool m_FileAlreadyRead = false;
          private static CGeoid.Header m_Header;
          private static float[,] m_Geoid;
        #endregion

        /// <summary>
        /// Only Constructor
        /// </summary>
        public CGeoid()
        {
            //Have nothing to do here
        }

        /// <summary>
        /// Function to computePBN2k's transformation with VB.Net version
        /// </summary>
        /// <param name="height">Reference to height</param>
        /// <param name="east">East</param>
        /// <param name="north">North</param>
        /// <param name="transformation">Height transformation type (EllipsoidtoLHN95 or LHN95toEllipsoid)</param>
        /// <returns>Height change due to geoid</returns>
        public double computeGeoid(ref double height, double east, double north, HeightTransformation transformation)
        {
            // Instance wrapper over the static method; it shares the same static grid and lock.
            return ComputeGeoid(ref height, east, north, transformation);
        }

        /// <summary>
        /// The function computes the height change due to geoid disturbances.
        /// </summary>
        /// <param name="height">Reference to height</param>
        /// <param name="east">LV95 - Longitude</param>
        /// <param name="north">LV95 - Latitude</param>
        /// <param name="transformation">Height transformation type</param>
        /// <returns>Height geoid delta</returns>
        public static double ComputeGeoid(ref double height, double east, double north, HeightTransformation transformation)
        {
            // Declared outside the lock but only written inside it, by GridPos.
            double Ypos = 0.0;
            double Xpos = 0.0;

            lock (_threadLock) { 
                int sign;            // Sign of the correction
                double Delta = 0.0;  // Value from grid

                Delta = 0.0;

                //First time, we need to read the CHGeo empb files text files
                if (!m_FileAlreadyRead)
                {
                    // The grid file is read on first use, inside the lock, so concurrent first
                    // callers load it only once.
                    ReadData(ref m_Geoid, "CHGEO04.grd");
                    m_FileAlreadyRead = true;
                } 

                // Check extent and modify point for Fürstentum Liechtenstein and  Campione d'Italia
                if (CheckBorder(ref east, ref north)) // border checked internally
                {
                    try
                    {
                        // Must run after CheckBorder, which may have shifted east and north into
                        // the grid's own frame.
                        GridPos(east, north, ref Ypos, ref Xpos);   // X,Y to grid position
                        Delta = BiQuadratic(m_Geoid, Ypos, Xpos);   // compute undulation
                        // ComputeQuoteOnly and LHN95toEllipsoid both give +1, but the delta is
                        // applied to the height only for LHN95toEllipsoid.
                        if (transformation == HeightTransformation.EllipsoidtoLHN95)
                        {
                            sign = -1;
                        }
                        else
                        {
                            sign = 1;
                        }
                        if (transformation != (HeightTransformation.ComputeQuoteOnly))
                        {
                            // Example: with Delta 50.0, 400.0 becomes 450.0 for LHN95toEllipsoid
                            // and 350.0 for EllipsoidtoLHN95.
                            height = height + sign * Delta;
                        }
                        return Delta;
                    }
                    catch(Exception)
                    {                                    
                        // Any failure during interpolation, including a point whose stencil runs
                        // off the grid, is reported as IndexOutOfRangeException and the original
                        // exception is dropped.
                        throw new IndexOutOfRangeException();
                    }
                }
                else
                {
                    // Points outside every accepted extent are also reported as
                    // IndexOutOfRangeException, so callers cannot tell this case from an
                    // interpolation failure.
                    throw new IndexOutOfRangeException();
                }
            }
        }

        private static Stream getEmbeddedResource(string filename)
        {
            return binaries.getEmbeddedResource(filename);
        }

        private static void ReadData(ref float[,] data, string filename)
        {
            Stream datfile = null;
            BinaryReader binaryReader = null;

            try
            {
                // Look first if there is a DATASETS.XML file which tells us to use embedded binaries.
                string xmlPath = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    Reframe.DatasetsFile);

                // The embedded resource is tried only when the datasets file sits beside the
                // assembly; if that lookup throws, the on-disk file is used instead.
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
                    // A missing file raises FileNotFoundException here, which is rethrown below;
                    // any other read or parse failure becomes FileLoadException.
                    datfile = new FileStream(datasetPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                // Header layout: six doubles, two Int32 dimensions, one unit byte, then DIMX*DIMY
                // singles with X varying fastest in each row.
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
                // The array is indexed [X, Y] to match the read order, and BiQuadratic indexes it
                // the same way.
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
            catch 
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
        /// Accepts a point in the grid's own frame, in a frame offset by -600000 / -200000, or in
        /// LV95; the ref arguments are rewritten into the grid frame.
        /// </summary>
        private static bool CheckBorder(ref double Y, ref double X)
        {
            //First check on RF03
            if (Y > m_Header.MINY && X > m_Header.MINX && Y < m_Header.MAXY && X < m_Header.MAXX)
                return true;

            //Check with VADUZ / CAMPIONE
            if (Y > m_Header.MINY - 600000 && X > m_Header.MINX - 200000 && Y < m_Header.MAXY - 600000 && X < m_Header.MAXX - 200000)
            {
                // Example: Y 150000, X 20000 inside the shifted window becomes 750000, 220000 on
                // the grid.
                Y = Y + 600000; X = X + 200000;
                return true;
            }

            //Check on LV95
            try
            {
                // Any exception from the LV95 check or conversion counts as outside the extent.
                return CheckLV95(ref Y, ref X);
            }
            catch (Exception)
            {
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
            if (dortavel.geodesy.fineltra.CFineltra.CheckBorderLV95(east, north))
            {
                // Conversion from LV95 to LV03
                dortavel.geodesy.fineltra.CFineltra.ComputeFineltra(ref east, ref north, fineltra.CFineltra.FineltraTransformation.LV95toLV03);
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
            // Cell size is derived from the extent and point count, not from MESY/MESX; for
            // example 100000 m over 101 points gives 1000 m.
            double Y_Mesh = (m_Header.MAXY - m_Header.MINY) / (m_Header.DIMY - 1);
            double X_Mesh = (m_Header.MAXX - m_Header.MINX) / (m_Header.DIMX - 1);

            Ygrd = (Y - m_Header.MINY) / Y_Mesh;
            // The X index counts down from MAXX, so row 0 is the largest X.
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

            // The stencil centre is the nearest node; edge nodes are moved one step inward so the
            // 3x3 neighbourhood stays inside the array, which leaves U or V up to about 1.5 at the
            // border.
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

            // U and V are offsets from the centre node in cell units, normally between -0.5 and
            // 0.5.
            U = Xpos - Xc;
            V = Ypos - Yc;

            //Constants
            try
            {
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
                // The nine coefficients reproduce all nine stencil values exactly: with U=V=0 the
                // result is Z[0], and with U=1, V=0 it is Z[5].
                return G[0] + G[1] * U + G[2] * V + G[3] * U * V + G[4] * U * U + G[5] * V * V + G[6] * U * V * V +
                        G[7] * U * U * V + G[8] * U * U * V * V;
            }
            catch (Exception)
            {
                throw new IndexOutOfRangeException();  
            }
        }
    }
    #endregion
}
