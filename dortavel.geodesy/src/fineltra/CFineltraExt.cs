using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using dortavel.geodesy.resources;
using dortavel.geodesy.reframe;

namespace dortavel.geodesy.fineltra
{
    /// <summary>
    /// Holds one static triangle network, index and extent set for the whole process. Loading a
    /// dataset replaces them for every caller, and conversions serialize on _threadLock.
    /// </summary>
    public class CFineltraExt
    {
        /// <summary>
        /// Guards ComputeFineltra only. The load and build methods run outside this lock.
        /// </summary>
        private static object _threadLock = new object();

        // Structure used to store the extents (maximum and minimum coordinates) of LV03 and LV95
        public struct CoordExtents
        {
            // minimum Y LV03
            public static double LV03MinY;

            // maximum Y LV03
            public static double LV03MaxY;

            // minimum X LV03
            public static double LV03MinX;

            // maximum X LV03
            public static double LV03MaxX;

            // minimum Y LV95
            public static double LV95MinY;

            // maximum Y LV95
            public static double LV95MaxY;

            // minimum X LV95
            public static double LV95MinX;

            // maximum X LV95
            public static double LV95MaxX;
        }

        // structure containing triangle information (LV03 & LV95 coordinates + triangle code numbers)
        public struct Triangle
        {
            public string TIN;     // triangle name
            public string T1;      // point 1
            public string T2;      // point 2
            public string T3;      // point 3
            public double YL1;     // Easting LV03
            public double XL1;     // Northing LV03
            public double YL2;     // Easting LV03
            public double XL2;     // Northing LV03
            public double YL3;     // Easting LV03
            public double XL3;     // Northing LV03
            public double YG1;     // Easting LV95
            public double XG1;     // Northing LV95
            public double YG2;     // Easting LV95
            public double XG2;     // Northing LV95
            public double YG3;     // Easting LV95
            public double XG3;     // Northing LV95
        }

        // structure containing information about the rectangle (max & min of the easting and northing
        // for the rectangle being searched)
        public struct Rectangle
        {
            public double maxXRect; // northing maximum
            public double minXRect; // northing minimum
            public double maxYRect; // easting maximum
            public double minYRect; // easting minimum
        }

        // structure containing the spatial index records
        public struct SpatialIndex
        {
            public int[] indextriangle; // array of index triangles included in the rectangle
        }

        /// <summary>
        /// Set only by EndOfFineltraExtInit and cleared by ClearInputFineltra and LoadDatasetFile.
        /// While true, ComputeFineltra skips the bundled-dataset load.
        /// </summary>
        private static bool m_FileAlreadyRead = false;

        // spatial index related vars
        private static Triangle[] m_alltriangle;
        /// <summary>
        /// Indexed [northing cell, easting cell]. Each cell holds the positions in m_alltriangle of
        /// the triangles whose box touches that cell.
        /// </summary>
        private static SpatialIndex[,] m_spatialindex;
        private static Rectangle m_rectangle;
        /// <summary>
        /// Cell edge length in metres. DimensionGrid starts it at 10000 and divides it by 10 while
        /// either grid dimension comes out as zero.
        /// </summary>
        private static double SIZERECTANGLE = 0;

        /// <summary>
        /// Three weights for the last triangle tested. FindTriangleLV03/LV95 write them and
        /// PerformFineltra* read them, so a search must come directly before its interpolation.
        /// </summary>
        private static double[] m_surf;
        private static int m_DIMY;
        private static int m_DIMX;
        /// <summary>
        /// Triangle count read from the binary dataset. It is the length of m_alltriangle and the
        /// bound of the index-building loop.
        /// </summary>
        private static int NT;

        public static bool checkLVExtents = true;

        // FINELTRA geodetic frame names read from the ASCII dataset
        private static string inputFrameName = "";

        private static string outputFrameName = "";

        // added for user defined LV95 to LV03 remote transformation
        private static double outTtnOffsetE = 0.0;
        private static double outTtnOffsetN = 0.0;

        /// <summary>
        /// Instance wrapper over the static converter. All instances share the same loaded dataset.
        /// </summary>
        public void computeFineltra(ref double east, ref double north, bool forwardTransformation)
        {
            ComputeFineltra(ref east, ref north, forwardTransformation);
        }

        //***************************************************************************************************
        //METHOD :       ComputeFineltra
        //
        //DESCRIPTION :  Compute the fineltra from LV03 to LV95 and LV95 to LV03
        //               < Double _
        //               East, Double _  ' 2000000
        //               North, Double _  ' 1200000
        //               forwardTransformation)      ' True for LV03 to LV95, false fot LV95 to LV03
        //
        //PARAMETERS: <b>
        //              var Pt1 : LV03 or LV95 coordinates to be compute</b>
        //
        //RETURNS: <b>
        //              var Pt1 : new LV95 or new LV03 coordinates</b>
        //***************************************************************************************************
        private static void ComputeFineltra(ref double east, ref double north, bool forwardTransformation)
        {
            // The lock covers the lazy load as well as the search, because the search writes the
            // shared m_surf and m_rectangle.
            lock (_threadLock)
            {
                int index;
                double gridx = 0; // grid position along X (northing) of the point
                double gridy = 0; // grid position along Y (easting) of the point
                m_rectangle = new Rectangle();

                // The first call loads the bundled dataset. These steps must run in order:
                // triangles, then extents, then grid size, then index, then the flag and overlap
                // check.
                if (!m_FileAlreadyRead)
                {
                    // A failed load is reported; the flag stays false, so the next call retries.
                    if (ReadInputFineltra() != 0)
                        throw new System.IO.FileLoadException("FINELTRA dataset CHENyx06.bin could not be loaded");
                    GetCoordExtents();
                    DimensionGrid();
                    ReadSpatialIndexBin();
                    EndOfFineltraExtInit();
                }

                // The extent test uses the bounding box of all vertices. A point can pass it and
                // still fall in no triangle; that case reaches the catch below.
                if (forwardTransformation && east >= CFineltraExt.CoordExtents.LV03MinY &&
                    east <= CFineltraExt.CoordExtents.LV03MaxY &&
                    north >= CFineltraExt.CoordExtents.LV03MinX && north <= CFineltraExt.CoordExtents.LV03MaxX)
                {
                    GridPosLV03(east, north, ref gridy, ref gridx);

                    try
                    {
                        // The search must run before the interpolation because it leaves the
                        // chosen triangle's weights in m_surf.
                        index = ApproximateSearchLV03(gridy, gridx, east, north);
                        PerformFineltraLV03toLV95(ref east, ref north, m_alltriangle[index]);
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        // IndexOutOfRangeException is the search's only "not found" signal. It
                        // covers cells off the grid, empty cells and cells with no containing
                        // triangle.
                        ApplyOutTtnOffset(ref east, ref north, forwardTransformation);
                    }
                }
                else if (!forwardTransformation && east >= CFineltraExt.CoordExtents.LV95MinY &&
                         east <= CFineltraExt.CoordExtents.LV95MaxY &&
                         north >= CFineltraExt.CoordExtents.LV95MinX &&
                         north <= CFineltraExt.CoordExtents.LV95MaxX)
                {
                    // The LV95 grid position is measured from the LV95 minimum corner, not from
                    // the LV03 one.
                    GridPosLV95(east, north, ref gridy, ref gridx);

                    try
                    {
                        index = ApproximateSearchLV95(gridy, gridx, east, north);
                        PerformFineltraLV95toLV03(ref east, ref north, m_alltriangle[index]);
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        ApplyOutTtnOffset(ref east, ref north, forwardTransformation);
                    }
                }
                else
                {
                    // Points outside the extents for the requested direction get only the user
                    // offset. This throws ArgumentException when no offset is set.
                    ApplyOutTtnOffset(ref east, ref north, forwardTransformation);
                }
            }
        }

        //***************************************************************************************************
        //METHOD :       GetCoordExtents
        //
        //DESCRIPTION :  Get & set extents values into structure CoordExtents
        //                      including values in LV03 and LV95
        //
        //PARAMETERS: <b>
        //              None</b>
        //
        //RETURNS: <b>
        //              none</b>
        //***************************************************************************************************
        private static void GetCoordExtents()
        {
            // m_alltriangle must be non-empty here, because element 0 seeds every minimum and
            // maximum.
            if (m_alltriangle != null)
            {
                CFineltraExt.CoordExtents.LV03MinY = m_alltriangle[0].YL1; // LV03
                CFineltraExt.CoordExtents.LV03MaxY = m_alltriangle[0].YL1; // LV03
                CFineltraExt.CoordExtents.LV03MinX = m_alltriangle[0].XL1; // LV03
                CFineltraExt.CoordExtents.LV03MaxX = m_alltriangle[0].XL1; // LV03
                CFineltraExt.CoordExtents.LV95MinY = m_alltriangle[0].YG1; // LV95
                CFineltraExt.CoordExtents.LV95MaxY = m_alltriangle[0].YG1; // LV95
                CFineltraExt.CoordExtents.LV95MinX = m_alltriangle[0].XG1; // LV95
                CFineltraExt.CoordExtents.LV95MaxX = m_alltriangle[0].XG1; // LV95

                // The else-if chains are sound because each minimum and maximum starts at an
                // actual vertex, so a value cannot be below the minimum and above the maximum at
                // once.
                foreach (Triangle triangle in m_alltriangle)
                {
                    //Process Easting in LV03 in grade triangle structure
                    if (triangle.YL1 < CFineltraExt.CoordExtents.LV03MinY)
                        CFineltraExt.CoordExtents.LV03MinY = triangle.YL1;
                    else if (triangle.YL1 > CFineltraExt.CoordExtents.LV03MaxY)
                        CFineltraExt.CoordExtents.LV03MaxY = triangle.YL1;

                    if (triangle.YL2 < CFineltraExt.CoordExtents.LV03MinY)
                        CFineltraExt.CoordExtents.LV03MinY = triangle.YL2;
                    else if (triangle.YL2 > CFineltraExt.CoordExtents.LV03MaxY)
                        CFineltraExt.CoordExtents.LV03MaxY = triangle.YL2;

                    if (triangle.YL3 < CFineltraExt.CoordExtents.LV03MinY)
                        CFineltraExt.CoordExtents.LV03MinY = triangle.YL3;
                    else if (triangle.YL3 > CFineltraExt.CoordExtents.LV03MaxY)
                        CFineltraExt.CoordExtents.LV03MaxY = triangle.YL3;

                    //Process Northing in LV03 in grade triangle structure
                    if (triangle.XL1 < CFineltraExt.CoordExtents.LV03MinX)
                        CFineltraExt.CoordExtents.LV03MinX = triangle.XL1;
                    else if (triangle.XL1 > CFineltraExt.CoordExtents.LV03MaxX)
                        CFineltraExt.CoordExtents.LV03MaxX = triangle.XL1;

                    if (triangle.XL2 < CFineltraExt.CoordExtents.LV03MinX)
                        CFineltraExt.CoordExtents.LV03MinX = triangle.XL2;
                    else if (triangle.XL2 > CFineltraExt.CoordExtents.LV03MaxX)
                        CFineltraExt.CoordExtents.LV03MaxX = triangle.XL2;

                    if (triangle.XL3 < CFineltraExt.CoordExtents.LV03MinX)
                        CFineltraExt.CoordExtents.LV03MinX = triangle.XL3;
                    else if (triangle.XL3 > CFineltraExt.CoordExtents.LV03MaxX)
                        CFineltraExt.CoordExtents.LV03MaxX = triangle.XL3;
                    //'''''end of process in grade values''''''


                    //Process Easting in LV95 in grade triangle structure
                    if (triangle.YG1 < CFineltraExt.CoordExtents.LV95MinY)
                        CFineltraExt.CoordExtents.LV95MinY = triangle.YG1;
                    else if (triangle.YG1 > CFineltraExt.CoordExtents.LV95MaxY)
                        CFineltraExt.CoordExtents.LV95MaxY = triangle.YG1;

                    if (triangle.YG2 < CFineltraExt.CoordExtents.LV95MinY)
                        CFineltraExt.CoordExtents.LV95MinY = triangle.YG2;
                    else if (triangle.YG2 > CFineltraExt.CoordExtents.LV95MaxY)
                        CFineltraExt.CoordExtents.LV95MaxY = triangle.YG2;

                    if (triangle.YG3 < CFineltraExt.CoordExtents.LV95MinY)
                        CFineltraExt.CoordExtents.LV95MinY = triangle.YG3;
                    else if (triangle.YG3 > CFineltraExt.CoordExtents.LV95MaxY)
                        CFineltraExt.CoordExtents.LV95MaxY = triangle.YG3;

                    //Process Northing in LV95 in grade triangle structure
                    if (triangle.XG1 < CFineltraExt.CoordExtents.LV95MinX)
                        CFineltraExt.CoordExtents.LV95MinX = triangle.XG1;
                    else if (triangle.XG1 > CFineltraExt.CoordExtents.LV95MaxX)
                        CFineltraExt.CoordExtents.LV95MaxX = triangle.XG1;

                    if (triangle.XG2 < CFineltraExt.CoordExtents.LV95MinX)
                        CFineltraExt.CoordExtents.LV95MinX = triangle.XG2;
                    else if (triangle.XG2 > CFineltraExt.CoordExtents.LV95MaxX)
                        CFineltraExt.CoordExtents.LV95MaxX = triangle.XG2;

                    if (triangle.XG3 < CFineltraExt.CoordExtents.LV95MinX)
                        CFineltraExt.CoordExtents.LV95MinX = triangle.XG3;
                    else if (triangle.XG3 > CFineltraExt.CoordExtents.LV95MaxX)
                        CFineltraExt.CoordExtents.LV95MaxX = triangle.XG3;
                    //'''''end of process in grade values''''''
                }
            }
        }

        //***************************************************************************************************
        //METHOD :       GetTriangles
        //
        //DESCRIPTION :  Gets an array of all the triangles from the dataset
        //
        //PARAMETERS: <b>
        //              None</b>
        //
        //RETURNS: <b>
        //              Triangle() : Triangle array</b>
        //***************************************************************************************************
        public static Triangle[] GetTriangles()
        {
            return m_alltriangle;
        }

        //***************************************************************************************************
        //METHOD :       GetSpatialIndex
        //
        //DESCRIPTION :  Gets the spatial index data after is has been created
        //
        //PARAMETERS: <b>
        //              y0 (double) : Easting of the western border of the spatial index grid
        //              x0 (double) : Northing of the southern border of the spatial index grid
        //              dimy (int)  : Number of columns (easting cells) in the spatial index grid
        //              dimx (int)  : Number of rows (northing cells) in the spatial index grid
        //              cellsize(double) : The width of a spatial index cell in meters</b>
        //
        //RETURNS: <b>
        //              SpatialIndex() : SpatialIndex array</b>
        //***************************************************************************************************
        public static SpatialIndex[,] GetSpatialIndex(ref double y0, ref double x0, ref int dimy, ref int dimx,
            ref double cellsize)
        {
            // The origin returned is the LV03 minimum corner, matching the LV03 extents that
            // DimensionGrid sized the grid from.
            y0 = CFineltraExt.CoordExtents.LV03MinY;
            x0 = CFineltraExt.CoordExtents.LV03MinX;
            dimy = m_DIMY;
            dimx = m_DIMX;
            cellsize = SIZERECTANGLE;
            return m_spatialindex;
        }

        //**********************************************************************************************
        //
        //METHOD:           ApplyOutTtnOffset
        //
        //DESCRIPTION:      Apply offset selected by user when point is out bondary of FINELTRA triangles
        //
        //PARAMETERS:       <b>
        //                  East ref Double</b> Easting.
        //
        //                  <b>North ref Double</b> Northing.
        //
        //                  <b>forwardTransformation True</b> False
        //
        //RETURNS:          <b>Nothing</b>
        //**********************************************************************************************
        private static void ApplyOutTtnOffset(ref double east, ref double north, bool forwardTransformation)
        {
            // Zero in both components means "no offset configured" and is an error. A real shift
            // of (0, 0) cannot be expressed.
            if (outTtnOffsetE == 0 && outTtnOffsetN == 0)
            {
                throw new ArgumentException("Offset values have not been defined");
            }
            else
            {
                // The reverse direction subtracts the same offset, so forward then reverse returns
                // the input unchanged. Example: with an offset of (2000000, 1000000), point
                // 600000/200000 goes to 2600000/1200000 and back.
                if (forwardTransformation)
                {
                    east = east + outTtnOffsetE;
                    north = north + outTtnOffsetN;
                }
                else
                {
                    east = east - outTtnOffsetE;
                    north = north - outTtnOffsetN;
                }
            }
        }

        private static System.IO.Stream getEmbeddedResource(string filename)
        {
            return binaries.getEmbeddedResource(filename);
        }

        /// <summary>
        /// Opens the bundled dataset and returns 0 on success, -2 when the file is missing, and -3
        /// for any other failure or a bad header.
        /// </summary>
        private static int ReadInputFineltra()
        {
            System.IO.Stream fs = null;

            try
            {
                string configFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile);
                // The embedded resource is tried only when the datasets config file sits beside
                // the assembly. Otherwise the code goes straight to the dataset directory.
                if (System.IO.File.Exists(configFilePath))
                {
                    try
                    {
                        // A failure here is swallowed on purpose. fs stays null and the external
                        // file below is tried instead.
                        fs = getEmbeddedResource("CHENyx06.bin");
                    }
                    catch (Exception ex) //probably too big to be an embedded resource. Try external file now.
                    {
                        //ex is handled later when checking for null inputstream
                    }
                }

                if (fs == null)
                {
                    String datasetFile = Reframe.DatasetsDir;
                    //'''default dataset
                    if (datasetFile == null)
                    {
                        // With no configured directory, the code uses a "datasets" folder next to
                        // the executing assembly.
                        datasetFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "datasets");
                    }
                    datasetFile = System.IO.Path.Combine(datasetFile, "CHENyx06.bin");
                    fs = new System.IO.FileStream(datasetFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                System.Console.WriteLine(ex.ToString());
                return -2;
            }
            catch
            {
                return -3;
            }
            if (fs != null)
            {
                int retval = ReadInputFineltra(fs);
                fs.Close();
                return retval;
            }
            else
            {
                return -3;
            }
        }

        /// <summary>
        /// Reads the compiled layout written by ConvertAsciiToBinaryBin. That layout is an 80-char
        /// marker, three 80-char header lines and an Int32 count. Then come count name records,
        /// then all LV03 vertex blocks, then all LV95 vertex blocks.
        /// </summary>
        private static int ReadInputFineltra(System.IO.Stream fs)
        {
            System.IO.BinaryReader reader = null;
            try
            {
                reader = new System.IO.BinaryReader(fs, System.Text.Encoding.ASCII);
                var arr = reader.ReadChars(80);

                //Read the complete file in memory
                var header = new string(arr);
                // Only the first 13 characters are checked. The remaining 67 characters of the
                // marker line are padding.
                if (!header.Substring(0, 13).Equals("COMPILED FILE"))
                    return -3;

                arr = reader.ReadChars(80);
                arr = reader.ReadChars(80);
                arr = reader.ReadChars(80);
                NT = reader.ReadInt32();
                // Replaces the global triangle array before the records are read. A failure
                // partway through leaves a partly filled array in place.
                m_alltriangle = new Triangle[NT];

                for (int i = 0; i < NT; i++)
                {
                    // The field widths 6 and 14 must match the Substring widths used in
                    // ConvertAsciiToBinaryBin.
                    arr = reader.ReadChars(6);
                    m_alltriangle[i].TIN = new string(arr);
                    arr = reader.ReadChars(14);
                    m_alltriangle[i].T1 = new string(arr);
                    arr = reader.ReadChars(14);
                    m_alltriangle[i].T2 = new string(arr);
                    arr = reader.ReadChars(14);
                    m_alltriangle[i].T3 = new string(arr);
                    // These two Int32s are the added and removal years. They are read only to keep
                    // the stream aligned.
                    reader.ReadInt32();
                    reader.ReadInt32();
                }

                // All LV03 blocks come before any LV95 block. Each block is six doubles: vertex 1,
                // 2, 3 as easting, northing.
                for (int i = 0; i < NT; i++) //LV03 coordinates
                {
                    m_alltriangle[i].YL1 = reader.ReadDouble();
                    m_alltriangle[i].XL1 = reader.ReadDouble();
                    m_alltriangle[i].YL2 = reader.ReadDouble();
                    m_alltriangle[i].XL2 = reader.ReadDouble();
                    m_alltriangle[i].YL3 = reader.ReadDouble();
                    m_alltriangle[i].XL3 = reader.ReadDouble();
                }

                for (int i = 0; i < NT; i++) //LV95 coordinates
                {
                    m_alltriangle[i].YG1 = reader.ReadDouble();
                    m_alltriangle[i].XG1 = reader.ReadDouble();
                    m_alltriangle[i].YG2 = reader.ReadDouble();
                    m_alltriangle[i].XG2 = reader.ReadDouble();
                    m_alltriangle[i].YG3 = reader.ReadDouble();
                    m_alltriangle[i].XG3 = reader.ReadDouble();
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                System.Console.WriteLine(ex.ToString());
                return -2;
            }
            catch
            {
                return -3;
            }
            finally
            {
                // Closing the reader also closes the stream passed in, so the caller's later Close
                // acts on an already closed stream.
                if (reader != null)
                    reader.Close();
            }
            return 0;
        }

        //***************************************************************************************************
        //METHOD :       ClearInputFineltra
        //
        //DESCRIPTION :  clear input already read
        //
        //
        //
        //PARAMETERS: <b>
        //              None</b>
        //
        //RETURNS: <b>
        //
        //***************************************************************************************************
        public static void ClearInputFineltra()
        {
            // Only clears the flag. The next ComputeFineltra or LoadDataset call reloads data and
            // rebuilds the extents and grid.
            m_FileAlreadyRead = false;
        }

        //***************************************************************************************************
        //METHOD :       LoadDataset
        //
        //DESCRIPTION :  read the specified dataset and return a summary
        //               nameOrFile can be either a dataset name or a dataset filename
        //
        //PARAMETERS: <b>
        //              
        //            </b>
        //
        //RETURNS: <b>
        //            summary = (y0, x0, y1, x1, ntc, date):
        //            y0 = Easting of the lower left corner
        //            x0 = Northing of the lower left corner
        //            y1 = Easting of the upper right corner
        //            x1 = Northing of the upper right corner
        //            ntc = Number of triangles in the dataset
        //            date = Dataset date
        //***************************************************************************************************
        public static void LoadDataset(string nameOrFile, ref object[] summary)
        {
            // This fixed date is reported only for the bundled dataset. For a user file it is
            // replaced by the file's last write time.
            DateTime dataDate = new DateTime(2007, 3, 29);

            ClearInputFineltra();
            // Any name other than "CHENyx06" is treated as a file path.
            if (nameOrFile != "CHENyx06")
            {
                // LoadDatasetFile ends in EndOfFineltraExtInit, which sets m_FileAlreadyRead. The
                // bundled load below then runs only for "CHENyx06".
                LoadDatasetFile(nameOrFile);
                dataDate = System.IO.File.GetLastWriteTime(nameOrFile);
            }

            m_rectangle = new Rectangle();
            if (!m_FileAlreadyRead)
            {
                if (ReadInputFineltra() != 0)
                    throw new System.IO.FileLoadException("FINELTRA dataset CHENyx06.bin could not be loaded");
                GetCoordExtents();
                DimensionGrid();
                ReadSpatialIndexBin();
                EndOfFineltraExtInit();
            }

            // The summary uses LV03 extents only: minimum easting, minimum northing, maximum
            // easting, maximum northing, then the count and the date.
            summary = new object[6];
            summary[0] = CFineltraExt.CoordExtents.LV03MinY;
            summary[1] = CFineltraExt.CoordExtents.LV03MinX;
            summary[2] = CFineltraExt.CoordExtents.LV03MaxY;
            summary[3] = CFineltraExt.CoordExtents.LV03MaxX;
            summary[4] = NT;
            summary[5] = dataDate;
        } //LoadDataSet

        //***************************************************************************************************
        //METHOD :       LoadDatasetFile
        //
        //DESCRIPTION :  read specified dataset output file from Danepack
        //               if extension is not bin, convert datasetFile to binary and read binary
        //
        //
        //PARAMETERS: <b>
        //              datasetFile(string dataset.bin or dataset.dat or dataset)
        //
        //              go to EndOfFineltraExtInit();
        //****************************************************************************************************
        public static void LoadDatasetFile(string datasetFile)
        {
            // Forces a reload. If this method throws, the previous dataset stays marked as unread.
            m_FileAlreadyRead = false;

            string binFile = datasetFile;
            string sidxFN = $"{datasetFile}.sidx";
            bool oldFileExists = false;

            // The loop repeats only after a stale or unreadable .bin has been deleted. On the next
            // pass the .bin no longer exists, so it is rebuilt from the text file.
            while (true)
            {
                if (File.Exists(datasetFile))
                {
                    //to save load time, convert danepack ASCII dataset to binary (copy(binary output).
                    if (System.IO.Path.GetExtension(datasetFile).ToLower() != ".bin")
                    {
                        // The extension, if any, is replaced with ".bin". For example, "net.dat"
                        // and "net" become "net.bin" and the index becomes "net.bin.sidx".
                        binFile = System.IO.Path.ChangeExtension(datasetFile, ".bin");
                        sidxFN = $"{binFile}.sidx";
                        if (File.Exists(binFile))
                        {
                            var binFileWritetime = File.GetLastWriteTime(binFile);
                            var datasetFileWritetime = File.GetLastWriteTime(datasetFile);
                            var diff = binFileWritetime.Subtract(datasetFileWritetime);
                            // A negative difference means the .bin is older than the text dataset,
                            // so it is regenerated.
                            if (diff.TotalSeconds < 0) //need to overwrite if file seems too old. With error check.
                            {
                                ConvertAsciiToBinaryBin(datasetFile, binFile);

                                // A regenerated .bin makes any existing index invalid, so the
                                // index is removed. Failing to remove it is fatal because it could
                                // later be paired with the wrong triangles.
                                if (File.Exists(sidxFN)) //if overwritten .bin file, then also need to delete/overwrite .sidx and try..catch
                                {
                                    try
                                    {
                                        File.Delete(sidxFN);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new AccessViolationException("Spatial index file could not be overwritten (" + System.IO.Path.GetFileName(sidxFN) + ")");
                                    }
                                }
                            }
                            else
                            {
                                // An up-to-date .bin is kept. The flag allows one delete-and-retry
                                // if reading it fails.
                                oldFileExists = true;
                            }
                        }
                        else //create .bin and delete .sidx and try..catch
                        {
                            ConvertAsciiToBinaryBin(datasetFile, binFile);

                            if (File.Exists(sidxFN)) //if overwritten .bin file, then also need to delete/overwrite .sidx and try..catch
                            {
                                try
                                {
                                    File.Delete(sidxFN);
                                }
                                catch (Exception ex)
                                {
                                    throw new AccessViolationException("Spatial index file could not be overwritten (" + System.IO.Path.GetFileName(sidxFN) + ")");
                                }
                            }
                        }
                    }

                    // For a ".bin" input, binFile is the input path itself, and the index name is
                    // "<input>.bin.sidx".
                    System.IO.FileStream infs = new FileStream(binFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    if (ReadInputFineltra(infs) >= 0)
                    {
                        GetCoordExtents();
                        DimensionGrid();
                        // Extents and grid size must exist before any index is read or built,
                        // because both use m_DIMX and m_DIMY.
                        break;
                    }
                    else
                    {
                        if (oldFileExists) //try deleting .bin file, so it can be recreated
                        {
                            try
                            {
                                File.Delete(binFile);
                            }
                            catch (Exception ex)
                            {
                                throw new AccessViolationException("FINELTRA binary (BIN) file could not be overwritten (" + System.IO.Path.GetFileName(binFile) + ")");
                            }
                        }
                        else throw new System.IO.FileLoadException("Invalid FINELTRA binary (BIN) file");
                    }
                }
                else
                {
                    throw new System.IO.FileNotFoundException(datasetFile + " not found");
                }
            }

            if (File.Exists(sidxFN))
            {
                //check file integrity and if spatial index is up-to-date
                System.DateTime sidxDate = File.GetLastWriteTime(sidxFN);
                System.DateTime binDate = File.GetLastWriteTime(binFile);

                // The index is reused only if it was written no earlier than the .bin. Otherwise
                // it is rebuilt and overwritten.
                if (sidxDate.Subtract(binDate).TotalSeconds >= 0)
                {
                    System.IO.FileStream fs = new FileStream(sidxFN, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // ReadSpatialIndexFromFile rejects the file when its stored dimensions differ
                    // from the current grid.
                    ReadSpatialIndexFromFile(fs);
                    EndOfFineltraExtInit();
                    return;
                }
            }

            // Building the index tests every triangle against every cell, so time grows with cells
            // × triangles.
            BuildSpatialIndexFile(sidxFN);
            EndOfFineltraExtInit();
        }

        //***************************************************************************************************
        //METHOD :       EndOfFineltraExtInit
        //
        //DESCRIPTION :  finalize m_surf and m_FileAlreadyRead
        //               check if extents for LV03 and LV95 overlap and throw an exception if so
        //***************************************************************************************************
        private static void EndOfFineltraExtInit()
        {
            // A fresh 3-element weight buffer. FindTriangle* and PerformFineltra* need it to exist
            // before any conversion.
            m_surf = new double[3];
            // The flag is set before the overlap check. If that check throws, the dataset still
            // counts as loaded.
            m_FileAlreadyRead = true;

            GetCoordExtents(); //extents might have changed

            //user might have provided the wrong system
            if ((CFineltraExt.CoordExtents.LV03MinX <= CFineltraExt.CoordExtents.LV95MaxX &&
                 CFineltraExt.CoordExtents.LV03MaxX >= CFineltraExt.CoordExtents.LV95MinX) &&
                (CFineltraExt.CoordExtents.LV03MinY <= CFineltraExt.CoordExtents.LV95MaxY &&
                 CFineltraExt.CoordExtents.LV03MaxY >= CFineltraExt.CoordExtents.LV95MinY))
            {
                throw new System.IO.InternalBufferOverflowException(
                    "Transformation direction cannot be determined automatically: overlap between input and output systems extents");
            }
        }

        //***************************************************************************************************
        //METHOD :       ConvertAsciiToBinaryBin
        //
        //DESCRIPTION :  Convert specified ascii dataset to binary and save it in binFile
        //
        //
        //PARAMETERS: <b>
        //              asciiFile, binFile(string)
        //****************************************************************************************************
        public static void ConvertAsciiToBinaryBin(string asciiFile, string binFile)
        {
            System.IO.FileStream finf = null, foutf = null;
            System.IO.StreamReader sr = null;
            System.IO.BinaryWriter bw = null;
            // UTF-8 without a byte-order mark, so the binary output begins directly with the
            // "COMPILED FILE" marker.
            System.Text.UTF8Encoding utf8NoBom = new UTF8Encoding(false);

            try
            {
                finf = new System.IO.FileStream(asciiFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(finf, utf8NoBom);
            }
            catch (System.Exception ex)
            {
                throw new System.IO.FileLoadException("Invalid FINELTRA ASCII (DAT) file");
            }

            try
            {
                foutf = new System.IO.FileStream(binFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                bw = new System.IO.BinaryWriter(foutf, utf8NoBom);
            }
            catch (System.Exception ex)
            {
                if (sr != null) sr.Close();
                if (finf != null) finf.Close();
                throw new AccessViolationException();
            }

            //Write the dataset in binary format
            byte[] barr;
            string sTmp;
            string buff;
            UTF8Encoding enc = new UTF8Encoding();
            // The marker is padded to 80 bytes so the reader's fixed 80-char reads stay aligned.
            barr = enc.GetBytes("COMPILED FILE" + new string(' ', 67));
            bw.Write(barr);
            // Copies the first three text lines as 80-char records. The third must begin with the
            // triangle-definition keyword, case-insensitively.
            for (int i = 0; i < 3; i++) //Copy the header
            {
                // Each line is padded and cut to exactly 80 characters. Longer lines lose their
                // tail.
                buff = sr.ReadLine().PadRight(80).Substring(0, 80);
                if (i == 2 && buff.Substring(0, 30).ToUpper() != "DREIECKSVERMASCHUNGSDEFINITION")
                {
                    sr.Close();
                    finf.Close();
                    bw.Close();
                    foutf.Close();
                    throw new System.IO.FileLoadException(
                        "Invalid FINELTRA ASCII header: 'DREIECKSVERMASCHUNGSDEFINITION' missing");
                }
                bw.Write(enc.GetBytes(buff));
            }

            //get read triangles from .dat, skipping triangles whose removal year has already been reached
            System.Collections.ArrayList triangleList = new System.Collections.ArrayList();
            int nTriangles = 0;
            while (true)
            {
                // Padding to 67 keeps every Substring inside the line even when trailing fields
                // are blank.
                buff = sr.ReadLine().PadRight(67);
                if (buff.Substring(0, 4) == "-999") break;
                if (buff.Substring(57, 4).Trim() != "")
                {
                    // Triangles are kept only if the removal year is blank or later than the
                    // current year. The same text file can therefore give a different network in a
                    // different year.
                    if (Convert.ToInt32(buff.Substring(57, 4).Trim()) > DateTime.Now.Year)
                    {
                        triangleList.Add(buff);
                        nTriangles++;
                    }
                }
                else
                {
                    triangleList.Add(buff);
                    nTriangles++;
                }
            }
            // The count is written before the records and must equal the number of records written
            // below.
            bw.Write(nTriangles);

            string tTmp, p1, p2, p3, yearAddTmp, yearSubTmp;
            foreach (string tri in triangleList)
            {
                tTmp = tri.Substring(0, 6);
                p1 = tri.Substring(7, 14);
                p2 = tri.Substring(22, 14);
                p3 = tri.Substring(37, 14);
                yearAddTmp = tri.Substring(52, 4).Trim();
                yearSubTmp = tri.Substring(57, 4).Trim();

                bw.Write(enc.GetBytes(tTmp));
                bw.Write(enc.GetBytes(p1));
                bw.Write(enc.GetBytes(p2));
                bw.Write(enc.GetBytes(p3));
                if (yearAddTmp != "") bw.Write(Convert.ToInt32(yearAddTmp));
                else bw.Write(Convert.ToInt32(null));
                if (yearSubTmp != "") bw.Write(Convert.ToInt32(yearSubTmp));
                else bw.Write(Convert.ToInt32(null));
            }

            //get points, if they match to triangle
            buff = sr.ReadLine().PadRight(4);
            if (buff.Substring(0, 4) != "$$PK")
            {
                sr.Close();
                finf.Close();
                bw.Close();
                foutf.Close();
                throw new System.IO.FileLoadException("Invalid FINELTRA ASCII file: input '$$PK' missing");
            }
            inputFrameName = buff.Substring(4, buff.Length - 4).Trim();

            // Keys are the full 14-character name fields including spaces. They must match the
            // triangle point columns character for character.
            Hashtable inputPointList = new Hashtable();
            binPoint inputPointTmp = new binPoint();
            while (true)
            {
                // Point lines use fixed columns: name 0–13, easting 15–26, northing 27–38, added
                // year 40–43. Numbers are parsed with the invariant culture (decimal point).
                buff = sr.ReadLine().PadRight(44);
                if (buff.Substring(0, 4) == "-999") break;
                inputPointTmp.name = buff.Substring(0, 14);
                inputPointTmp.e = Convert.ToDouble(buff.Substring(15, 12), System.Globalization.CultureInfo.InvariantCulture);
                inputPointTmp.n = Convert.ToDouble(buff.Substring(27, 12), System.Globalization.CultureInfo.InvariantCulture);
                inputPointTmp.yearAdd = buff.Substring(40, 4).Trim();
                if (inputPointTmp.yearAdd == "") inputPointTmp.yearAdd = null;

                try
                {
                    inputPointList.Add(inputPointTmp.name, inputPointTmp);
                }
                catch (System.ArgumentException e1) //key already exists and is inserted twice, keep newer key
                {
                    binPoint keyValue = (binPoint)inputPointList[inputPointTmp.name];
                    if (Convert.ToInt32(inputPointTmp.yearAdd) > Convert.ToInt32(keyValue.yearAdd))
                        inputPointList[inputPointTmp.name] = inputPointTmp;
                }
            }

            buff = sr.ReadLine().PadRight(4);
            if (buff.Substring(0, 4) != "$$PK")
            {
                sr.Close();
                finf.Close();
                bw.Close();
                foutf.Close();
                throw new System.IO.FileLoadException("Invalid FINELTRA ASCII file: output '$$PK' missing");
            }
            // The output section has no terminator line. It runs until the reader reports end of
            // stream.
            outputFrameName = buff.Substring(4, buff.Length - 4).Trim();

            Hashtable outputPointList = new Hashtable();
            binPoint outputPointTmp = new binPoint();
            while (sr.Peek() > 0)
            {
                buff = sr.ReadLine().PadRight(44);
                // A blank line, such as one at the end of the file, holds no point.
                if (buff.Trim() == "") continue;
                outputPointTmp.name = buff.Substring(0, 14);
                outputPointTmp.e = Convert.ToDouble(buff.Substring(15, 12), System.Globalization.CultureInfo.InvariantCulture);
                outputPointTmp.n = Convert.ToDouble(buff.Substring(27, 12), System.Globalization.CultureInfo.InvariantCulture);
                outputPointTmp.yearAdd = buff.Substring(40, 4).Trim();
                if (outputPointTmp.yearAdd == "") outputPointTmp.yearAdd = null;

                try
                {
                    outputPointList.Add(outputPointTmp.name, outputPointTmp);
                }
                catch (System.ArgumentException e1) //key already exists and is inserted twice, keep newer key
                {
                    binPoint keyValue = (binPoint)outputPointList[outputPointTmp.name];
                    if (Convert.ToInt32(outputPointTmp.yearAdd) > Convert.ToInt32(keyValue.yearAdd))
                        outputPointList[outputPointTmp.name] = outputPointTmp;
                }
            }

            //concatenate all information and write binary
            try
            {
                string p1s, p2s, p3s;
                binPoint inp1, inp2, inp3;
                binPoint outp1, outp2, outp3;
                // All input-frame vertices are written before any output-frame vertex, matching
                // the two coordinate passes in ReadInputFineltra.
                foreach (string tri in triangleList)
                {
                    p1s = tri.Substring(7, 14);
                    p2s = tri.Substring(22, 14);
                    p3s = tri.Substring(37, 14);
                    inp1 = (binPoint)inputPointList[p1s];
                    inp2 = (binPoint)inputPointList[p2s];
                    inp3 = (binPoint)inputPointList[p3s];
                    bw.Write(inp1.e);
                    bw.Write(inp1.n);
                    bw.Write(inp2.e);
                    bw.Write(inp2.n);
                    bw.Write(inp3.e);
                    bw.Write(inp3.n);
                }

                foreach (string tri in triangleList)
                {
                    p1s = tri.Substring(7, 14);
                    p2s = tri.Substring(22, 14);
                    p3s = tri.Substring(37, 14);
                    outp1 = (binPoint)outputPointList[p1s];
                    outp2 = (binPoint)outputPointList[p2s];
                    outp3 = (binPoint)outputPointList[p3s];
                    bw.Write(outp1.e);
                    bw.Write(outp1.n);
                    bw.Write(outp2.e);
                    bw.Write(outp2.n);
                    bw.Write(outp3.e);
                    bw.Write(outp3.n);
                }
            }
            catch (System.Exception ex)
            {
                sr.Close();
                finf.Close();
                bw.Close();
                foutf.Close();
                throw new System.IO.FileLoadException(
                    "Invalid FINELTRA ASCII file: inconsistancy in triangles or points definition ");
            }

            sr.Close();
            finf.Close();
            bw.Close();
            foutf.Close();
        }

        /// <summary>
        /// Builds and save the spatial index data into the file
        /// </summary>
        /// <param name="output"> String the output file</param>
        public static void BuildSpatialIndexFile(string output)
        {
            // The grid is sized from the current m_DIMX and m_DIMY, so DimensionGrid must already
            // have run for this dataset.
            m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
            CreateSpatialIndex();
            WriteSpatialIndexToFile(output);
        }

        /// <summary>
        /// Write the spatial index into the file
        /// </summary>
        /// <param name="outputfile">String the output file</param>
        private static void WriteSpatialIndexToFile(string outputfile)
        {
            System.IO.FileStream fs = null;
            System.IO.BinaryWriter w = null;
            try
            {
                fs = new System.IO.FileStream(outputfile, System.IO.FileMode.Create);
                w = new System.IO.BinaryWriter(fs, System.Text.Encoding.ASCII);

                // Index file layout is DIMX, DIMY, then for each cell in [northing, easting] order
                // an Int32 count followed by that many Int32 triangle positions.
                w.Write(m_DIMX);
                w.Write(m_DIMY);
                for (int i = 0; i < m_DIMX; i++)
                {
                    for (int j = 0; j < m_DIMY; j++)
                    {
                        w.Write(m_spatialindex[i, j].indextriangle.Length);
                        for (int k = 0; k < m_spatialindex[i, j].indextriangle.Length; k++)
                            w.Write(m_spatialindex[i, j].indextriangle[k]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (w != null) w.Close();
                if (fs != null) fs.Close();
                throw new AccessViolationException("Spatial index file could not be written (" + System.IO.Path.GetFileName(outputfile) + ")");
            }

            w.Close();
            fs.Close();
        }

        //***************************************************************************************************
        //METHOD :       ReadSpatialIndexBin
        //
        //DESCRIPTION :  Read the built-in spatial index file
        //
        //PARAMETERS: <b>
        //              None</b>
        //
        //RETURNS: none
        //***************************************************************************************************
        private static void ReadSpatialIndexBin()
        {
            System.IO.Stream spatialIndexBin = null;
            try
            {
                // The same lookup as ReadInputFineltra: an embedded resource when the config file
                // exists, otherwise a file in the dataset directory.
                string configFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile);
                if (System.IO.File.Exists(configFilePath))
                {
                    try
                    {
                        spatialIndexBin = getEmbeddedResource("CHENyx06_sidx.bin");
                    }
                    catch (Exception ex) //probably too big to be an embedded resource. Try external file now.
                    {
                        //ex is handled later when checking for null inputstream
                    }
                }

                if (spatialIndexBin == null)
                {
                    String datasetFile = Reframe.DatasetsDir;
                    if (datasetFile == null)
                    {
                        datasetFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "datasets");
                    }
                    datasetFile = System.IO.Path.Combine(datasetFile, "CHENyx06_sidx.bin");
                    spatialIndexBin = new System.IO.FileStream(datasetFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // A missing index file is not an error. The index is built in memory and not
                // saved.
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();
            }
            catch (System.ArgumentNullException ex)
            {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();
            }
            catch (System.Exception ex)
            {
                if (spatialIndexBin != null) spatialIndexBin.Close();
                throw new System.IO.FileLoadException("Invalid spatial index file");
            }
            // When no stream was opened, a null stream reaches ReadSpatialIndexFromFile, whose
            // ArgumentNullException handler builds the index in memory.
            ReadSpatialIndexFromFile(spatialIndexBin);
            if (spatialIndexBin != null) spatialIndexBin.Close();
        }

        //***************************************************************************************************
        //METHOD :       ReadSpatialIndexFromFile
        //
        //DESCRIPTION :  Read the spatial index file
        //
        //PARAMETERS: <b>
        //              fs (Stream) : spatial index stream</b>
        //
        //RETURNS: none
        //***************************************************************************************************
        private static void ReadSpatialIndexFromFile(System.IO.Stream fs)
        {
            System.IO.BinaryReader reader = null;
            try
            {
                reader = new System.IO.BinaryReader(fs, System.Text.Encoding.ASCII);
                var XDIMIN = reader.ReadInt32();
                var YDIMIN = reader.ReadInt32();
                // A stored index is accepted only if its dimensions equal the grid derived from
                // the loaded triangles. An index from a different dataset with other dimensions is
                // rejected.
                if (XDIMIN == m_DIMX && YDIMIN == m_DIMY)
                {
                    m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                    for (int i = 0; i < m_DIMX; i++)
                    {
                        for (int j = 0; j < m_DIMY; j++)
                        {
                            var count = reader.ReadInt32();
                            var indextriangles = new int[count];
                            for (int k = 0; k < count; k++)
                            {
                                indextriangles[k] = reader.ReadInt32();
                            }
                            m_spatialindex[i, j].indextriangle = indextriangles;
                        }
                    }
                }
                else
                {
                    if (reader != null) reader.Close();
                    throw new System.IO.FileLoadException("Invalid spatial index file");
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();
            }
            catch (System.ArgumentNullException ex)
            {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();
            }
            catch (System.Exception ex)
            {
                if (reader != null) reader.Close();
                throw new System.IO.FileLoadException("Invalid spatial index file");
            }
            if (reader != null) reader.Close();
        }

        //***************************************************************************************************
        //METHOD :       IS_LV95
        //
        //             Check if the given lat and long are included in the LV95 area
        //
        //DESCRIPTION :
        //
        //          Warning:
        //                 - It is safer to use the inverse transformation for the
        //                   detection. Some coordinates in LV95 can very rarely be
        //                   falsely detected as LV03 because they are  out of the
        //                   extents of LV03 but not those of LV95.
        //                 - This function does not work if the coordinates come from
        //                   LV95 Plus !
        //
        //          LV95+ problem example:
        //                 - LV95+:  1'026'370.537  249'971.179
        //                 - LV03:     23'962.096 -242'736.461
        //
        //PARAMETERS: <b>
        //              east (double) : Easting
        //              north (double) : Northing</b>
        //
        //RETURNS: <b>
        //              Boolean : True if the coordinates are in LV95</b>
        //***************************************************************************************************
        private static bool IsLV95(double east, double north)
        {
            // Classifies by value range alone: easting in [2000000, 3000000) and northing in
            // [1000000, 2000000). Anything else is reported as LV03.
            if (east >= 2000000 && east < 3000000 && north >= 1000000 && north < 2000000)
                return true;

            return false; // LV03
        }

        //***************************************************************************************************
        //METHOD :        DimensionGrid
        //
        //DESCRIPTION :  Calculate total grid dimension for increment of 10x10km squares
        //
        //PARAMETERS: <b>
        //              None(Use CoordExtents structure values)</b>
        //
        //RETURNS: <b>
        //              none</b>
        //***************************************************************************************************
        private static void DimensionGrid()
        {
            // Example: an LV03 extent 350000 m wide gives Ceiling(35.0) = 35 columns, while 350001
            // m gives 36. The last column then reaches past the extent.
            SIZERECTANGLE = 10000;

            do
            {
                m_DIMY =
                    (int)
                        System.Math.Ceiling((CFineltraExt.CoordExtents.LV03MaxY - CFineltraExt.CoordExtents.LV03MinY) /
                                            SIZERECTANGLE);
                m_DIMX =
                    (int)
                        System.Math.Ceiling((CFineltraExt.CoordExtents.LV03MaxX - CFineltraExt.CoordExtents.LV03MinX) /
                                            SIZERECTANGLE);
                // A zero dimension only comes from an extent narrower than the cell on one axis
                // coming out as zero. Shrinking the cell tenfold is retried until both dimensions
                // are positive.
                if (m_DIMY == 0 || m_DIMX == 0) SIZERECTANGLE = SIZERECTANGLE / 10;
            } while (m_DIMY == 0 || m_DIMX == 0);
        }

        //***************************************************************************************************
        //METHOD :       GridPosLV95
        //
        //DESCRIPTION :  Calculate grid cell row and column number out input LV95 coordinates
        //
        //PARAMETERS: <b>
        //              Y Easting,
        //              X Northing,
        //              Ygrd Column number, by Ref
        //              Xgrd Row number, by Ref</b>
        //
        //RETURNS: <b>
        //              Ygrd, Xgrd are set in row column grid notation</b>
        //***************************************************************************************************
        private static void GridPosLV95(double Y, double X, ref double Ygrd, ref double Xgrd)
        {
            // Returns fractional cell positions. The integer part is the cell and the fraction is
            // the position inside it. Example: easting 25000 m past the minimum with 10000 m cells
            // gives 2.5, which is cell 2.
            Ygrd = (Y - CFineltraExt.CoordExtents.LV95MinY) / SIZERECTANGLE;
            Xgrd = (X - CFineltraExt.CoordExtents.LV95MinX) / SIZERECTANGLE;
        }

        //***************************************************************************************************
        //METHOD :       GridPosLV03
        //
        //DESCRIPTION :  Calculate grid cell row and column number out input LV03 coordinates
        //
        //PARAMETERS: <b>
        //              Y Easting,
        //              X Northing,
        //              Ygrd Column number, by Ref
        //              Xgrd Row number, by Ref</b>
        //
        //RETURNS: <b>
        //              Ygrd, Xgrd are set in row column grid notation</b>
        //***************************************************************************************************
        private static void GridPosLV03(double Y, double X, ref double Ygrd, ref double Xgrd)
        {
            Ygrd = (Y - CFineltraExt.CoordExtents.LV03MinY) / SIZERECTANGLE;
            Xgrd = (X - CFineltraExt.CoordExtents.LV03MinX) / SIZERECTANGLE;
        }

        //***************************************************************************************************
        //METHOD :       CreateRectangle
        //
        //DESCRIPTION :  Construct the rectangle created by each triangle coordinates
        //
        //PARAMETERS: <b>
        //              triangle Structure triangle containing extents of the triangle in LV95</b>
        //
        //RETURNS: <b>
        //              Returns a structure Rectangle</b>
        //***************************************************************************************************
        private static Rectangle CreateRectangle(Triangle triangle)
        {
            //Find the max and min of the northing
            double minx = System.Math.Min(triangle.XG1, triangle.XG2);
            double maxx = System.Math.Max(triangle.XG1, triangle.XG2);
            minx = System.Math.Min(triangle.XG3, minx);
            maxx = System.Math.Max(triangle.XG3, maxx);

            //Find the max and min of the easting
            double miny = System.Math.Min(triangle.YG1, triangle.YG2);
            double maxy = System.Math.Max(triangle.YG1, triangle.YG2);
            miny = System.Math.Min(triangle.YG3, miny);
            maxy = System.Math.Max(triangle.YG3, maxy);

            //Create the rectangle
            GridPosLV95(miny, minx, ref m_rectangle.minYRect, ref m_rectangle.minXRect); //Locate the min LV95 Point
            GridPosLV95(maxy, maxx, ref m_rectangle.maxYRect, ref m_rectangle.maxXRect); //Locate the max LV95 Point
            return m_rectangle;
        }

        //***************************************************************************************************
        //METHOD :       CreateSpatialIndex
        //
        //DESCRIPTION :  Creates a new Spatial index based on the LV95 rectangle
        //
        //PARAMETERS: <b>
        //              None</b>
        //
        //RETURNS: none
        //***************************************************************************************************
        private static void CreateSpatialIndex()
        {
            Rectangle rect;
            System.Collections.ArrayList triangles = new System.Collections.ArrayList();
            for (int i = 0; i < m_DIMX; i++)
            {
                for (int j = 0; j < m_DIMY; j++)
                {
                    for (int k = 0; k < NT; k++)
                    {
                        rect = CreateRectangle(m_alltriangle[k]);
                        // Cell i spans [i, i+1] with both ends inclusive. A box edge lying exactly
                        // on a cell boundary puts the triangle in both neighbouring cells. The
                        // third clause catches boxes that fully cover the cell.
                        if ((rect.maxXRect >= i && rect.maxXRect <= i + 1 || rect.minXRect >= i && rect.minXRect <= i + 1 || rect.minXRect <= i && rect.maxXRect >= i + 1))
                            if ((rect.maxYRect >= j && rect.maxYRect <= j + 1 || rect.minYRect >= j && rect.minYRect <= j + 1 || rect.minYRect <= j && rect.maxYRect >= j + 1))
                                triangles.Add(k);
                    }
                    // Every cell gets a non-null array, possibly empty, so the searches never see
                    // a null list from a built index.
                    m_spatialindex[i, j].indextriangle = new int[triangles.Count];
                    triangles.CopyTo(m_spatialindex[i, j].indextriangle, 0);
                    // The same list is reused for every cell, so it must be cleared after each
                    // copy.
                    triangles.Clear();
                }
            }
        }

        //***************************************************************************************************
        //METHOD :       ApproximateSearchLV95
        //
        //DESCRIPTION :  Search the approximate triangle for the given easting and northing in LV95
        //
        //PARAMETERS: <b>
        //              gridy (Double) : grid position of the easting
        //              gridx (Double) : grid position of the northing
        //              Y : Easting
        //              X : Northing</b>
        //
        //RETURNS: <b>
        //              index (Integer) : Triangle index</b>
        //***************************************************************************************************
        private static int ApproximateSearchLV95(double gridy, double gridx, double Y, double X)
        {
            // Floor gives the cell. A negative position or one at or beyond the grid size makes
            // the array access throw. The catch turns that into the "not found" signal.
            int Y1 = (int)System.Math.Floor(gridy);
            int X1 = (int)System.Math.Floor(gridx);

            try
            {
                if (m_spatialindex[X1, Y1].indextriangle == null)
                    throw new System.IndexOutOfRangeException();

                // Candidates are tried in index order, and the first triangle containing the point
                // wins. A point on a shared edge is therefore assigned to whichever triangle comes
                // first.
                for (int i = 0; i < m_spatialindex[X1, Y1].indextriangle.Length; i++)
                {
                    if (FindTriangleLV95(Y, X, m_alltriangle[m_spatialindex[X1, Y1].indextriangle[i]]))
                        return m_spatialindex[X1, Y1].indextriangle[i];
                }

                // The point lies in the cell's boxes but in none of its triangles, which is
                // reported the same way as being off the grid.
                throw new System.IndexOutOfRangeException();
            }
            catch (System.Exception ex)
            {
                throw new System.IndexOutOfRangeException();
            }
        }

        //***************************************************************************************************
        //METHOD :       ApproximateSearchLV03
        //
        //DESCRIPTION :  Search the approximate triangle for the given easting and northing in LV03
        //
        //PARAMETERS: <b>
        //              gridy (Double) : grid position of the easting
        //              gridx (Double) : grid position of the northing
        //              Y : Easting
        //              X : Northing</b>
        //
        //RETURNS: <b>
        //              index (Integer) : Triangle index</b>
        //***************************************************************************************************
        private static int ApproximateSearchLV03(double gridy, double gridx, double Y, double X)
        {
            int Y1 = (int)System.Math.Floor(gridy);
            int X1 = (int)System.Math.Floor(gridx);

            try
            {
                if (m_spatialindex[X1, Y1].indextriangle == null)
                    throw new System.IndexOutOfRangeException();

                for (int i = 0; i < m_spatialindex[X1, Y1].indextriangle.Length; i++)
                {
                    if (FindTriangleLV03(Y, X, m_alltriangle[m_spatialindex[X1, Y1].indextriangle[i]]))
                        return m_spatialindex[X1, Y1].indextriangle[i];
                }
                throw new System.IndexOutOfRangeException();
            }
            catch (System.Exception ex)
            {
                throw new System.IndexOutOfRangeException();
            }
        }

        //***************************************************************************************************
        //METHOD :       PerformFineltraLV95toLV03
        //
        //DESCRIPTION :  Interpolate the LV03 coordinates within the given triangle using the surface weights
        //
        //PARAMETERS: <b>
        //              YP Easting by Ref,
        //              XP Northing by Ref,
        //              triangle Structure Triangle - Representing a triangle</b>
        //
        //RETURNS: <b>
        //              YP, XP Updated Easting and Northing in LV03</b>
        //***************************************************************************************************
        private static void PerformFineltraLV95toLV03(ref double YP, ref double XP, Triangle triangle)
        {
            //local variable(s) to hold value(s) of par(s)
            double YL1 = triangle.YL1;
            double YL2 = triangle.YL2;
            double YL3 = triangle.YL3;
            double XL1 = triangle.XL1;
            double XL2 = triangle.XL2;
            double XL3 = triangle.XL3;

            //Calculate new LV03 coordinates in triangle
            YP = (YL1 * m_surf[0] + YL2 * m_surf[1] + YL3 * m_surf[2])
                 / (m_surf[0] + m_surf[1] + m_surf[2]);
            // The divisor is the sum of the three weights, which equals twice the signed triangle
            // area. A degenerate triangle with zero area would divide by zero.
            XP = (XL1 * m_surf[0] + XL2 * m_surf[1] + XL3 * m_surf[2])
                 / (m_surf[0] + m_surf[1] + m_surf[2]);
        } //PerformFineltraLV95toLV03

        //METHOD :       PerformFineltraLV03toLV95
        //
        //DESCRIPTION :  Interpolate the LV95 coordinates within the given triangle using the surface weights
        //
        //PARAMETERS: <b>
        //              YP Easting by Ref,
        //              XP Northing by Ref,
        //              triangle Structure Triangle - Representing a triangle</b>
        //
        //RETURNS: <b>
        //              YP, XP Updated Easting and Northing in LV95</b>
        //***************************************************************************************************
        private static void PerformFineltraLV03toLV95(ref double YP, ref double XP, Triangle triangle)
        {
            //local variable(s) to hold value(s) of par(s)
            double YG1 = triangle.YG1;
            double YG2 = triangle.YG2;
            double YG3 = triangle.YG3;
            double XG1 = triangle.XG1;
            double XG2 = triangle.XG2;
            double XG3 = triangle.XG3;

            //Calculate new LV95 coordinates in triangle
            YP = (YG1 * m_surf[0] + YG2 * m_surf[1] + YG3 * m_surf[2])
                 / (m_surf[0] + m_surf[1] + m_surf[2]);
            XP = (XG1 * m_surf[0] + XG2 * m_surf[1] + XG3 * m_surf[2])
                 / (m_surf[0] + m_surf[1] + m_surf[2]);
        } //PerformFineltraLV03toLV95

        //***************************************************************************************************
        //METHOD :       FindTriangleLV95
        //
        //DESCRIPTION :  Calculate the approximate surfaces to Spatially find which triangle
        //               the given LV95 coordinates(YP,XP) belongs
        //
        //PARAMETERS: <b>
        //              YP Easting,
        //              XP Northing,
        //              triangle Structure Triangle - Representing a triangle</b>
        //
        //RETURNS: <b>
        //              Boolean : (True) Coordinates found in specified triangle
        //                        (False)Coordinates not included in specified triangle</b>
        //***************************************************************************************************
        private static bool FindTriangleLV95(double YP, double XP, Triangle triangle)
        {
            //local variable(s) to hold value(s) of par(s)
            double YG1 = triangle.YG1;
            double YG2 = triangle.YG2;
            double YG3 = triangle.YG3;
            double XG1 = triangle.XG1;
            double XG2 = triangle.XG2;
            double XG3 = triangle.XG3;

            // Each weight is twice the signed area of the sub-triangle formed by the point and the
            // two vertices opposite that weight's vertex. Weight k therefore grows toward vertex
            // k+1, and the three always sum to twice the whole triangle's area.
            m_surf[0] = XP * (YG3 - YG2) + XG2 * (YP - YG3) + XG3 * (YG2 - YP);
            m_surf[1] = XP * (YG1 - YG3) + XG3 * (YP - YG1) + XG1 * (YG3 - YP);
            m_surf[2] = XP * (YG2 - YG1) + XG1 * (YP - YG2) + XG2 * (YG1 - YP);

            // All three weights are non-negative only for points inside or on the boundary of a
            // triangle whose vertex order gives a positive area. Boundary points, with a zero
            // weight, are accepted.
            if (m_surf[0] >= 0 && m_surf[1] >= 0 && m_surf[2] >= 0)
                return true;

            return false;
        }

        //***************************************************************************************************
        //METHOD :       FindTriangleLV03
        //
        //DESCRIPTION :  Calculate the approximate surfaces to Spatially find which triangle
        //               the given LV03 coordinates(YP,XP) belongs
        //
        //PARAMETERS: <b>
        //              YP Easting,
        //              XP Northing,
        //              triangle Structure Triangle - Representing a triangle</b>
        //
        //RETURNS: <b>
        //              Boolean : (True) Coordinates found in specified triangle
        //                        (False)Coordinates not included in specified triangle</b>
        //***************************************************************************************************
        private static bool FindTriangleLV03(double YP, double XP, Triangle triangle)
        {
            //local variable(s) to hold value(s) of par(s)
            double YL1 = triangle.YL1;
            double YL2 = triangle.YL2;
            double YL3 = triangle.YL3;
            double XL1 = triangle.XL1;
            double XL2 = triangle.XL2;
            double XL3 = triangle.XL3;

            // The same signed sub-areas as FindTriangleLV95, but on the LV03 vertices. The weights
            // left in m_surf are used by PerformFineltraLV03toLV95.
            m_surf[0] = XP * (YL3 - YL2) + XL2 * (YP - YL3) + XL3 * (YL2 - YP);
            m_surf[1] = XP * (YL1 - YL3) + XL3 * (YP - YL1) + XL1 * (YL3 - YP);
            m_surf[2] = XP * (YL2 - YL1) + XL1 * (YP - YL2) + XL2 * (YL1 - YP);

            if (m_surf[0] >= 0 && m_surf[1] >= 0 && m_surf[2] >= 0)
                return true;

            return false;
        }

        //definition for point records read from the ASCII dataset
        public struct binPoint
        {
            public string name;
            public double e;
            public double n;
            /// <summary>
            /// Kept as text and converted with Convert.ToInt32 only when resolving duplicates, so a
            /// null year compares as 0.
            /// </summary>
            public string yearAdd;
        }
    }
}
