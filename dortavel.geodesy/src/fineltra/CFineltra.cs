/*
 * Converts plane coordinates between LV03 and LV95 by finding the triangle of a mesh that holds
 * the point and interpolating inside the matching triangle of the other frame; it also converts
 * the fixed-width text mesh into the binary form it loads. On the first call to ComputeFineltra,
 * under a static lock, the binary triangle file is read into m_alltriangle, the grid size is
 * derived from the LV03 border constants, and a per-cell triangle index is read or, if its file is
 * missing, built. Every transform then maps the point to a grid cell, tests only the triangles
 * listed for that cell, leaves the three area weights of the hit in m_surf, and applies them to
 * the other frame's vertices. When the point is outside the border or no triangle holds it, only
 * the false easting and northing are shifted and false is returned. All state is static and
 * shared, so the lock keeps one call's weights from being overwritten by another.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Reflection;
using dortavel.geodesy.resources;
using dortavel.geodesy.reframe;


namespace dortavel.geodesy.fineltra
{

    /// <summary>
    /// Holds no instance state: every member works on the static tables declared at the end, so all
    /// instances share one loaded mesh and one index.
    /// </summary>
    public class CFineltra
    {
        /// <summary>
        /// Serialises the lazy load and every transform, because the search writes its weights into
        /// the shared m_surf array and the interpolation reads them back afterwards.
        /// </summary>
        private static Object _threadLock = new Object();

        public CFineltra()
        {
        }


        // ======================  Funktionen  ======================

        /// <summary>
        /// Public calling method for computing the Fineltra transformation 
        /// </summary>
        public bool computeFineltra(ref double east, ref double north, FineltraTransformation transformationSense)
        {
            // Thin instance wrapper; the result and the in-place coordinate update come from the
            // static method.
            return CFineltra.ComputeFineltra(ref east, ref north, transformationSense);
        }


        /// <summary>
        /// Static calling method for computing the Fineltra transformation 
        /// </summary>
        /// <param name="east">Input/Output East-Coordinate</param>
        /// <param name="nord">Input/Output North-Coordinate</param>
        /// <param name="transformationSense">Specifies the transformation direction</param>
        static internal bool ComputeFineltra(ref double east, ref double nord, FineltraTransformation transformationSense)
        {
            // The lock covers the whole call, including the one-time load, so a second thread
            // waits until the tables are complete instead of reading a half-filled mesh.
            lock(_threadLock)
            {
                int n;
                double x;
                double y;

                // Init parameters
                x = 0;
                y = 0;
                // Clears the shared scratch rectangle that CreateRectangle fills while the index
                // is being built.
                m_rectangle = new Rectangle();


                // read file and create spatial index
                if (m_FileAlreadyRead == false)
                {
                    // Read Fineltra file and copy in Memory
                    ReadInputFineltra();

                    //Dimensioning the grid
                    DimensionGrid();

                    //Reading spatial index binary file
                    ReadSpatialIndexBin();

                    //Intialize the surfaces
                    m_surf=new Double[3];

                    // The flag is set only after all load steps return; if one throws, it stays
                    // false and the next call repeats the whole load. The order matters: triangles
                    // must exist before the index can be built, DimensionGrid must run before the
                    // index file's sizes are checked against m_DIMX and m_DIMY, and m_surf must
                    // exist before the first search.
                    m_FileAlreadyRead = true;
                }


                //Execute fineltra
                if (transformationSense == FineltraTransformation.LV95toLV03)
                {
                    // The accepted LV95 range is the LV03 border moved by the false offsets, for
                    // example east 2460000 to 2868000 and north 1042000 to 1322000, both ends
                    // included.
                    if (CheckBorderLV95(east, nord))
                    {
                        //Find the position in the grid
                        GridPosLV95(east, nord, out y, out x);

                        // The search throws IndexOutOfRangeException for any miss, whether the
                        // cell lies outside the index array, has no list, or holds no triangle
                        // containing the point.
                        try
                        {
                            //Execute the Approximate Search
                            n = ApproximateSearchLV95(y, x, east, nord);
                            //Fineltra transformation
                            PerformFineltraLV95toLV03(ref east, ref nord, m_alltriangle[n]);
                            // On success east and nord now hold the interpolated LV03 values and
                            // the caller gets true.
                            return true;
                        }
                        catch (IndexOutOfRangeException)
                        {
                            //Transformation failed, only the false easting/northing is removed
                            east = east - CFineltra.EASTFALSING;
                            // Fallback example: east 2600000 and north 1200000 become 600000 and
                            // 200000, with no mesh correction applied.
                            nord = nord - CFineltra.NORTHFALSING;
                            return false;
                        }
                    }
                    else
                    {
                        // Outside the LV95 border the same offset-only result is returned without
                        // touching the grid.
                        east = east - CFineltra.EASTFALSING;
                        nord = nord - CFineltra.NORTHFALSING;
                        return false;
                    }
                }
                else
                {
                    // Any direction value other than LV95toLV03 takes this LV03 to LV95 branch.
                    if (CheckBorderLV03(east, nord))
                    {
                        //Find the position in the grid
                        GridPosLV03(east, nord, out y, out x);

                        // A miss in the LV03 search ends in the catch below, exactly as in the
                        // LV95 branch.
                        try
                        {
                            //Execute the Approximate Search
                            n = ApproximateSearchLV03(y, x, east, nord);
                            //Fineltra transformation
                            PerformFineltraLV03toLV95(ref east, ref nord, m_alltriangle[n]);
                            // On success east and nord hold interpolated LV95 values.
                            return true;
                        }
                        catch (IndexOutOfRangeException)
                        {
                            //Transformation failed, only the false easting/northing is added
                            east = east + CFineltra.EASTFALSING;
                            // Fallback example: 600000 and 200000 become 2600000 and 1200000.
                            nord = nord + CFineltra.NORTHFALSING;
                            return false;
                        }
                    }
                    else
                    {
                        // Outside the LV03 border only the offsets are added and false is
                        // returned.
                        east = east + CFineltra.EASTFALSING;
                        nord = nord + CFineltra.NORTHFALSING;
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Both loaders wrap this call in a catch-all, so any exception it raises only makes them
        /// fall back to the file in the datasets directory.
        /// </summary>
        private static System.IO.Stream getEmbeddedResource(string filename)
        {
            return resources.binaries.getEmbeddedResource(filename);

        }

        /// <summary>
        /// Read the binary Fineltra file, from the embedded resources or from the datasets directory
        /// </summary>
        private static void ReadInputFineltra()
        {
            // Stays null unless the embedded resource or the dataset file was opened.
            System.IO.Stream fs=null;
            try
            {
                // The presence of this file next to the assembly is the switch that makes the
                // loader try the embedded copy first.
                string configFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile);

                if (File.Exists(configFilePath))
                {
                    try
                    {
                        fs = getEmbeddedResource("CHENyx06.bin");

                    }
                    catch (Exception) { };
                }

                // Reached when the config file is absent, or the resource call threw or gave back
                // null.
                if (fs == null)
                {
                    // An explicit datasets directory wins; without one, a "datasets" folder beside
                    // the assembly is used.
                    string datasetsPath = Reframe.DatasetsDir;
                    if (datasetsPath == null)
                    {
                        datasetsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets");
                    }
                    string locationTriangle = Path.Combine(datasetsPath, "CHENyx06.bin");
                    // FileShare.Read lets other readers open the same file while it is being
                    // parsed.
                    fs = new FileStream(locationTriangle, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }
            catch (FileNotFoundException e)
            {
                System.Console.WriteLine(e.ToString());
                // The original exception is printed and replaced by a bare FileNotFoundException,
                // so the caller receives neither path nor message.
                throw new System.IO.FileNotFoundException();
            }
            catch
            {
                // Every other failure while locating or opening the data is reported as
                // FileLoadException.
                throw new System.IO.FileLoadException();
            }

            if (fs != null)
            {
                // The parsing overload fills m_alltriangle and NT; the stream is closed once that
                // returns.
                ReadInputFineltra(fs);
                fs.Close();
                return;
            }
            else
            {
                throw new System.IO.FileLoadException();
            }
        }

        /// <summary>
        /// Read the binary Fineltra data file and save in data global structure 
        /// </summary>
        private static void ReadInputFineltra(System.IO.Stream fs)
        {
            char[] HEADER;

            System.IO.BinaryReader br = null;
            // Expected layout: four 80-byte header lines, an Int32 triangle count, then per
            // triangle 6 plus three times 14 characters and two Int32 values, then a block of six
            // doubles per triangle in LV03, then the same block in LV95.
            try
            {
                //Create binary reader
                br = new BinaryReader(fs, System.Text.Encoding.ASCII);

                //The header consists of 4 lines, 80 characters per line
                HEADER = br.ReadChars(80);
                string header1 = new string(HEADER);
                // Only the first 13 characters of the first header line are checked; the converter
                // writes this marker padded with spaces to 80.
                if (header1.Substring(0, 13) != "COMPILED FILE")
                {
                    // This message does not reach the caller: the bare catch below replaces it
                    // with a plain FileLoadException.
                    throw new FileLoadException("Incorrect file header");
                }
                // The other three header lines are read only to advance the stream to byte 320,
                // where the count starts.
                HEADER = br.ReadChars(80);
                HEADER = br.ReadChars(80);
                HEADER = br.ReadChars(80);

                //End header

                //Read the number of triangle
                NT = br.ReadInt32();

                //dimension the instance array that would hold the triangle
                m_alltriangle = new Triangle[NT];

                //Read the attributes of triangle
                for (int i = 0; i < NT; i++)
                {
                    //To all the triangle set the attributes
                    HEADER = br.ReadChars(6);
                    // Widths 6, 14, 14, 14 match the substrings written by
                    // convertAsciiToBinaryBin; the vertex names keep their padding spaces.
                    m_alltriangle[i].TIN = new string(HEADER);

                    HEADER = br.ReadChars(14);
                    m_alltriangle[i].T1 = new string(HEADER);

                    HEADER = br.ReadChars(14);
                    m_alltriangle[i].T2 = new string(HEADER);

                    HEADER = br.ReadChars(14);
                    m_alltriangle[i].T3 = new string(HEADER);

                    // The two integer fields the converter writes after the names are skipped and
                    // not stored.
                    br.ReadInt32();
                    br.ReadInt32();
                }

                //Read the values of the triangle in LV03

                for (int j = 0; j < NT; j++)
                {
                    // For each triangle the vertices follow as Y then X for vertex 1, 2 and 3; Y
                    // is the easting, since the converter writes e before n.
                    m_alltriangle[j].YL1 = br.ReadDouble();
                    m_alltriangle[j].XL1 = br.ReadDouble();
                    m_alltriangle[j].YL2 = br.ReadDouble();
                    m_alltriangle[j].XL2 = br.ReadDouble();
                    m_alltriangle[j].YL3 = br.ReadDouble();
                    m_alltriangle[j].XL3 = br.ReadDouble();
                }

                //Read the values of the triangle in LV95
                for (int j = 0; j < NT; j++)
                {
                    // The second block lists the same triangles in the same order, so index j
                    // pairs an LV03 triangle with its LV95 counterpart.
                    m_alltriangle[j].YG1 = br.ReadDouble();
                    m_alltriangle[j].XG1 = br.ReadDouble();
                    m_alltriangle[j].YG2 = br.ReadDouble();
                    m_alltriangle[j].XG2 = br.ReadDouble();
                    m_alltriangle[j].YG3 = br.ReadDouble();
                    m_alltriangle[j].XG3 = br.ReadDouble();
                }
            }
            catch (FileNotFoundException e)
            {
                System.Console.WriteLine(e.ToString());
                // Same handling as the outer loader: print, then rethrow a bare
                // FileNotFoundException.
                throw new FileNotFoundException();
            }
            catch
            {
                // Any parse failure, including a short file or the header mismatch, ends as
                // FileLoadException.
                throw new FileLoadException();
            }
            finally
            {
                // Closing the reader also closes the stream it wraps.
                if (br != null)
                {
                    br.Close();
                }
            }
        }

        /// <summary>
        /// Converting an existing Fineltra txt file to binary format
        /// </summary>
        /// <param name="asciiFile">Input txt file</param>
        /// <param name="binFile">Output Fineltra Binary file</param>
        public static int convertAsciiToBinaryBin(string asciiFile, string binFile)
        {
            // Returns 0 on success, -1 if the text file cannot be opened, -4 if the output cannot
            // be created, -2 if a header or section marker is wrong, and -3 if a triangle names a
            // point missing from a point table.
            FileStream fileStreamAscii = null;
            FileStream fileStreamBin = null;
            StreamReader textReader = null;
            BinaryWriter binWriter = null;
            UTF8Encoding utf8NoBom = new UTF8Encoding(false);

            #region Create ascii reader
            try
            {
                //Create file stream object of input ASCII file
                fileStreamAscii = new FileStream(asciiFile, FileMode.Open, FileAccess.Read);


                //Create text reader
                textReader = new StreamReader(fileStreamAscii, utf8NoBom);

            }
            catch (System.Exception)
            {
                //Error while open file
                return -1;
            }
            #endregion


            #region Create binary stream & writer
            try
            {
                //Create file stream object of binary file
                fileStreamBin = new FileStream(binFile, FileMode.Create, FileAccess.ReadWrite);

                //Create binary writer
                binWriter = new BinaryWriter(fileStreamBin, utf8NoBom);
            }
            catch (System.Exception)
            {
                // no create permissions
                textReader.Close();
                // Both text objects are closed before reporting -4, because no writer exists yet.
                fileStreamAscii.Close();
                return -4;
            }
            #endregion

            byte[] b;
            string line;
            // encoding of ascii file is utf-8, but they didn't bother to fill
            // up the 8 bit with 0s, so ascicode == utf-8 code!
            UTF8Encoding utf8 = new UTF8Encoding();

            // the header starts with a line COMPILED FILE, followed by
            // the first three lines of the input file, 80 characters each
            b = utf8.GetBytes("COMPILED FILE" + new string(' ', 67));
            // The marker is padded with 67 spaces to the 80 bytes that the reader checks and
            // skips.
            binWriter.Write(b);

            int i;
            for (i = 0; i < 3; i++)
            {
                // Padding, then cutting to 80 characters gives every header line the same fixed
                // width whatever its original length.
                line = textReader.ReadLine().PadRight(80, ' ').Substring(0, 80);

                //Checking the header
                if (i == 2 && line.Substring(0, 30).ToUpper() != "DREIECKSVERMASCHUNGSDEFINITION")
                {
                    // A third line not starting with this keyword, compared in upper case, aborts
                    // with -2 and leaves a partly written output file.
                    textReader.Close();
                    fileStreamAscii.Close();
                    binWriter.Close();
                    fileStreamBin.Close();
                    return -2;
                }
                
                b = utf8.GetBytes(line);
                //write always 80 bytes!
                binWriter.Write(b);
            }


            // Kept triangle lines in file order; both coordinate loops below walk this same list,
            // so triangle k gets the same index in every section of the output.
            System.Collections.ArrayList alValid = new System.Collections.ArrayList();
            int NT = 0;
            while (true)
            {
                // file is fixed width, blank lines filled with space
                line = textReader.ReadLine().PadRight(67, ' ');
                // A line starting with -999 ends the triangle section.
                if (line.Substring(0, 4) == "-999")
                {//End of first part
                    break;
                }
                // Columns 57 to 60 hold a year; blank means the triangle has no end year.
                if (line.Substring(57, 4).Trim() != "")
                {
                    // we expect a float ending with a + Year,
                    // but it could be blank, this convention is used for control points
                    if (Convert.ToInt32(line.Substring(57, 4).Trim()) > System.DateTime.Now.Year)
                    {
                        // A triangle with a year is kept only when that year is later than the
                        // current one, so a year equal to the current one drops it.
                        alValid.Add(line);
                        NT++;
                    }
                }
                else
                {
                    // Triangles with a blank year field are always kept.
                    alValid.Add(line);
                    NT++;
                }
            }
            // Write NT
            binWriter.Write(NT); // 32 bits, but doesn't match with fixed length                

            foreach (string ss in alValid)
            {
                // Fixed columns, separated by one character: name 0-5, vertex names 7-20, 22-35
                // and 37-50, and integers at 52-55 and 57-60.
                string TIN = ss.Substring(0, 6);
                string T1 = ss.Substring(7, 14);
                string T2 = ss.Substring(22, 14);
                string T3 = ss.Substring(37, 14);
                string strVDP1 = ss.Substring(52, 4).Trim();
                string strVDP2 = ss.Substring(57, 4).Trim();

                // Converting to Bin;
                // fixed fields
                binWriter.Write(utf8.GetBytes(TIN));
                binWriter.Write(utf8.GetBytes(T1));
                binWriter.Write(utf8.GetBytes(T2));
                binWriter.Write(utf8.GetBytes(T3));
                if (strVDP1 != "")
                {
                    // The two integer fields are written after the names and skipped again when
                    // the file is read.
                    binWriter.Write(Convert.ToInt32(strVDP1));
                } else 
                {
                    // Convert.ToInt32 of null yields 0, so a blank field is written as zero.
                    binWriter.Write(Convert.ToInt32(null));
                }
                if (strVDP2 != "")
                {
                    binWriter.Write(Convert.ToInt32(strVDP2));
                }
                else
                {
                    binWriter.Write(Convert.ToInt32(null));
                }
            }

            line = textReader.ReadLine().PadRight(4, ' ');
            // Each point table must be preceded by a line starting with $$PK, otherwise -2.
            if (line.Substring(0, 4) != "$$PK")
            {
                textReader.Close();
                fileStreamAscii.Close();
                binWriter.Close();
                fileStreamBin.Close();
                return -2;
            }

            #region Read in the Hashtable
            //Read in the Hashtable
            Hashtable ht = new Hashtable();
            // The struct is reused for each line; Hashtable stores a boxed copy, so later changes
            // to bp do not alter entries already added.
            binPoint bp = new binPoint();

            while (true)
            {
                // Padding to 44 keeps the column substrings below from throwing on short lines.
                line = textReader.ReadLine().PadRight(44, ' ');
                if (line.Substring(0, 4) == "-999")
                {
                    break;
                }
                bp.name = line.Substring(0, 14);
                // InvariantCulture makes the dot the decimal separator regardless of the machine's
                // locale.
                bp.e = Convert.ToDouble(line.Substring(15, 12), System.Globalization.CultureInfo.InvariantCulture);
                bp.n = Convert.ToDouble(line.Substring(27, 12), System.Globalization.CultureInfo.InvariantCulture);
                bp.yearAdd = line.Substring(40, 4).Trim();
                if (bp.yearAdd == "")
                {
                    // A blank year is stored as null so the duplicate check below reads it as 0.
                    bp.yearAdd = null;
                }
                try
                {
                    // Point names are keys; a repeated name throws ArgumentException and is
                    // resolved in the catch.
                    ht.Add(bp.name, bp);
                }
                catch (ArgumentException)
                {
                    binPoint bpbefore = (binPoint)ht[bp.name];
                    // The later year wins: a non-blank year replaces a blank one, which counts as
                    // 0, while an equal or smaller year keeps the earlier entry.
                    if (Convert.ToInt32(bp.yearAdd) > Convert.ToInt32(bpbefore.yearAdd))
                    {
                        ht[bp.name] = bp;
                    }
                }
            }
            line = textReader.ReadLine().PadRight(4, ' ');
            // A second $$PK line separates the first point table from the second.
            if (line.Substring(0, 4) != "$$PK")
            {
                textReader.Close();
                fileStreamAscii.Close();
                binWriter.Close();
                fileStreamBin.Close();
                return -2;
            }
            #endregion

            #region Create 02-table
            // The second table supplies the coordinates written into the LV95 block.
            Hashtable ht02 = new Hashtable();

            // Peek returns -1 at the end of the stream, which stops the loop.
            while (textReader.Peek() > 0)
            {
                line = textReader.ReadLine().PadRight(44, ' ');
                // A blank line, such as one at the end of the file, holds no point.
                if (line.Trim() == "")
                {
                    // Blank lines, such as one at the end of the file, are skipped instead of
                    // being parsed.
                    continue;
                }
                bp.name = line.Substring(0, 14);
                bp.e = Convert.ToDouble(line.Substring(15, 12), System.Globalization.CultureInfo.InvariantCulture);
                bp.n = Convert.ToDouble(line.Substring(27, 12), System.Globalization.CultureInfo.InvariantCulture);
                bp.yearAdd = line.Substring(40, 4).Trim();
                if (bp.yearAdd == "")
                {
                    bp.yearAdd = null;
                }
                try
                {
                    ht02.Add(bp.name, bp);
                }
                catch (ArgumentException)
                {
                    binPoint bpbefore = (binPoint)ht02[bp.name];
                    // Same duplicate rule as the first table: a larger year replaces the stored
                    // point.
                    if (Convert.ToInt32(bp.yearAdd) > Convert.ToInt32(bpbefore.yearAdd))
                    {
                        ht02[bp.name] = bp;
                    }
                }
            }
            #endregion

            #region Write the points to file
            binPoint bpW01 = new binPoint();
            binPoint bpW02 = new binPoint();
            binPoint bpW03 = new binPoint();
            try
            {
                foreach (string ss in alValid)
                {
                    string T1 = ss.Substring(7, 14);
                    string T2 = ss.Substring(22, 14);
                    string T3 = ss.Substring(37, 14);

                    // Coordinates from the first table fill the block the reader stores as LV03.
                    bpW01 = (binPoint)ht[T1];
                    bpW02 = (binPoint)ht[T2];
                    bpW03 = (binPoint)ht[T3];
                    // Easting is written before northing, matching the reader's Y-then-X order.
                    binWriter.Write(bpW01.e);
                    binWriter.Write(bpW01.n);
                    binWriter.Write(bpW02.e);
                    binWriter.Write(bpW02.n);
                    binWriter.Write(bpW03.e);
                    binWriter.Write(bpW03.n);
                }
                foreach (string ss in alValid)
                {
                    string T1 = ss.Substring(7, 14);
                    string T2 = ss.Substring(22, 14);
                    string T3 = ss.Substring(37, 14);

                    // Coordinates from the second table fill the block the reader stores as LV95.
                    bpW01 = (binPoint)ht02[T1];
                    bpW02 = (binPoint)ht02[T2];
                    bpW03 = (binPoint)ht02[T3];
                    binWriter.Write(bpW01.e);
                    binWriter.Write(bpW01.n);
                    binWriter.Write(bpW02.e);
                    binWriter.Write(bpW02.n);
                    binWriter.Write(bpW03.e);
                    binWriter.Write(bpW03.n);
                }
            }
            catch (System.Exception)
            {
                // A vertex name missing from a table makes the lookup return null, and unboxing it
                // throws; this ends with -3 and a partial output file.
                textReader.Close();
                fileStreamAscii.Close();
                binWriter.Close();
                fileStreamBin.Close();
                return -3;
            }
            #endregion
            // Every reader and writer is closed before the success code is returned.
            textReader.Close();
            fileStreamAscii.Close();
            binWriter.Close();
            fileStreamBin.Close();
            return 0;

        }

        /// <summary>
        /// Read the binary spatial index file, otherwise compute the spatial index
        /// </summary>
        private static void ReadSpatialIndexBin()
        {
            System.IO.Stream fs = null;
            try
            {
                string configFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile);

                if (File.Exists(configFilePath))
                {
                    try
                    {
                        // The index file is located by the same rules as the triangle file.
                        fs = getEmbeddedResource("CHENyx06_sidx.bin");

                    }
                    catch (Exception) { };
                }

                if (fs == null)
                {
                    string datasetsPath = Reframe.DatasetsDir;
                    if (datasetsPath == null)
                    {
                        datasetsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets");
                    }
                    string locationIndex = Path.Combine(datasetsPath, "CHENyx06_sidx.bin");
                    fs = new FileStream(locationIndex, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }
            catch (FileNotFoundException)
            {
                // A missing index file is not an error: the index is computed in memory from the
                // loaded triangles and is not written back.
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                //Create spatial index
                CreateSpatialIndex();
            }
            catch (ArgumentNullException)
            {
                // An ArgumentNullException, for example from a null path part given to
                // Path.Combine, also leads to computing the index.
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                //Create spatial index
                CreateSpatialIndex();
            }
            catch
            {
                // Any other failure closes what was opened and reports FileLoadException.
                if (fs != null)
                {
                    fs.Close();
                }
                throw new System.IO.FileLoadException("Spatial index could not be loaded");
            }
            if (fs != null)
            {
                // Only reached with an open stream; after a rebuild fs is still null and this step
                // is skipped.
                ReadSpatialIndexFromFile(fs);
                fs.Close();
            }
        }

        /// <summary>
        /// Read the binary spatial index file 
        /// </summary>
        private static void ReadSpatialIndexFromFile(System.IO.Stream fs)
        {
            System.IO.BinaryReader br = null;
            try
            {
                //Read input file
                br = new BinaryReader(fs, System.Text.Encoding.ASCII);

                //Read dimensions
                int DIMX, DIMY;
                // Layout: Int32 grid size in X, Int32 grid size in Y, then for each cell an Int32
                // count followed by that many Int32 triangle indices.
                DIMX = br.ReadInt32();
                DIMY = br.ReadInt32();

                // The stored sizes must equal those from DimensionGrid, 28 in X and 41 in Y with
                // the current border constants.
                if (DIMX == m_DIMX && DIMY == m_DIMY)
                {

                    //Read spatial index over the x,y grid
                    m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                    // Cells are stored with X as the outer loop and Y as the inner one, the same
                    // order CreateSpatialIndex fills them.
                    for (int j = 0; j < m_DIMX; j++)
                    {
                        for (int h = 0; h < m_DIMY; h++)
                        {
                            int numberindexelement = br.ReadInt32();
                            int[] indextriangle_tmp = new int[numberindexelement];
                            for (int k = 0; k < numberindexelement; k++)
                            {
                                indextriangle_tmp[k] = br.ReadInt32();
                            }
                            // A count of zero yields an empty array, not null.
                            m_spatialindex[j, h].indextriangle = indextriangle_tmp;
                        }
                    }
                }
                else
                {
                    // A size mismatch is caught by the bare catch below and surfaces as a load
                    // failure, so the index is not rebuilt in that case.
                    throw new System.IO.FileLoadException("Spatial index file doesn't matches current triangular network");
                }
            }
            catch (FileNotFoundException)
            {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                //Create spatial index
                CreateSpatialIndex();
            }
            catch (ArgumentNullException)
            {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                //Create spatial index
                CreateSpatialIndex();
            }
            catch
            {
                // Failure path: the reader is closed here because the close at the end is not
                // reached.
                if (br != null)
                {
                    br.Close();
                }
                throw new System.IO.FileLoadException("Spatial index could not be loaded");
            }
            if (br != null)
            {
                br.Close();
            }
        }

        /// <summary>
        /// Checking if the coordinates are in LV95 reference system 
        /// </summary>
        private static bool IsLV95(double east, double nord)
        {
            // Accepts east from 2000000 up to, but not including, 3000000 and north from 1000000
            // up to, but not including, 2000000.
            if (east >= CFineltra.EASTFALSING && east < (CFineltra.EASTFALSING + 1000000) && nord >= CFineltra.NORTHFALSING && nord < CFineltra.EASTFALSING) 
            {
                return true;
            }
            return false;
        }

        public static bool checkLVExtents = true;

        /// <summary>
        /// Computing the dimensions of the grid.
        /// The grid dimension must be two time bigger than the number of triangle.
        /// </summary>
        private static void DimensionGrid()
        {

            // Cell size in metres; the grid origin is the LV03 lower-left corner.
            SIZERECTANGLE = 10000;   //Size of the rectangle = 10000x10000 meters

            //The dimensions are computed dividing the full region with the size of the rectangle (10000m)
            //In the case where a rectangle should be zero, accomplishments is that the size of the rectangle
            //It is divided by 10.

            while (true)
            {
                // Worked example: (868000 - 460000) / 10000 = 40.8, rounded up to 41 cells along
                // Y, the easting.
                m_DIMY = (Int32)Math.Ceiling((CFineltra.MAXY - CFineltra.MINY) / SIZERECTANGLE);
                // (322000 - 42000) / 10000 = 28 cells along X, the northing.
                m_DIMX = (Int32)Math.Ceiling((CFineltra.MAXX - CFineltra.MINX) / SIZERECTANGLE);

                // With the current constants both sizes are non-zero after the first pass, so the
                // cell size stays at 10000.
                if (m_DIMY != 0 && m_DIMX != 0)
                {
                    break;
                }
                else
                {
                    // Each further pass divides the cell size by ten before the sizes are computed
                    // again.
                    SIZERECTANGLE = SIZERECTANGLE / 10;
                }
            }
        }

        /// <summary>
        /// Computing position in the grid
        /// </summary>
        private static void GridPosLV95(double Y, double X, out double Ygrd, out double Xgrd)
        {
            double xbezug,ybezug;
            xbezug = 1042000;
            // These references are the LV03 minima plus the false northing and easting, so an LV95
            // point and its LV03 counterpart land in the same or a nearby cell.
            ybezug = 2460000;

            // Example: east 2600000 gives (2600000 - 2460000) / 10000 = 14.0.
            Ygrd = (Y - ybezug) / SIZERECTANGLE;
            // Example: north 1200000 gives 15.8, so the point lies in cell [15, 14] of the index,
            // which is indexed by X first.
            Xgrd = (X - xbezug) / SIZERECTANGLE;
        }

        /// <summary>
        /// Computing position in the grid
        /// </summary>
        private static void GridPosLV03(double Y, double X, out double Ygrd, out double Xgrd)
        {
            // Example: 600000 and 200000 give 14.0 and 15.8, the same cell as the LV95 example.
            Ygrd = (Y - CFineltra.MINY) / SIZERECTANGLE;
            Xgrd = (X - CFineltra.MINX) / SIZERECTANGLE;
        }

        /// <summary>
        /// Checking if it is inside the boundary
        /// </summary>
        public static bool CheckBorderLV03(double Y, double X)
        {
            // Both bounds are inclusive, so points lying exactly on the border count as inside.
            if (Y >= CFineltra.MINY &&
                X >= CFineltra.MINX &&
                Y <= CFineltra.MAXY &&
                X <= CFineltra.MAXX)
            {
                return true;
            }
            return false;
        }

        ///<summary>
        ///Zero-Iteration check: LV03-Region
        ///</summary>
        public static bool CheckBorderLV03ZI(double Y, double X)
        {
            // The Z limits equal the LV03 border minus 600000 in Y and minus 200000 in X; both
            // bounds are inclusive.
            if (Y >= ZMINY &&
                X >= ZMINX &&
                Y <= ZMAXY &&
                X <= ZMAXX)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checking if the actual coordinates(Y,X) are inside the boundary
        /// </summary>
        public static bool CheckBorderLV95(double Y, double X)
        {
            double xbezug, ybezug;
            double MAXXLV95;
            double MAXYLV95;
            
            xbezug = 1042000;
            ybezug = 2460000;
            // These maxima are the LV03 maxima plus the false offsets, matching the references
            // above.
            MAXXLV95 = 1322000;
            MAXYLV95 = 2868000;

            if (Y >= ybezug &&
                X >= xbezug &&
                Y <= MAXYLV95 &&
                X <= MAXXLV95)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creating bounding rectangle of the actual triangle
        /// </summary>
        private static Rectangle CreateRectangle(Triangle triangle)
        {
            Double minXrec, maxXrec;
            // The bounding box is taken from the LV95 vertices only; the resulting index also
            // serves LV03 searches through the shared grid origin.
            minXrec = Math.Min(triangle.XG1, triangle.XG2);
            maxXrec = Math.Max(triangle.XG1, triangle.XG2);

            minXrec = Math.Min(triangle.XG3, minXrec);
            maxXrec = Math.Max(triangle.XG3, maxXrec);

            Double minYrec, maxYrec;
            minYrec = Math.Min(triangle.YG1, triangle.YG2);
            maxYrec = Math.Max(triangle.YG1, triangle.YG2);

            minYrec = Math.Min(triangle.YG3, minYrec);
            maxYrec = Math.Max(triangle.YG3, maxYrec);


            // The box corners are converted to grid units, so a box covering cells 15 to 16 in X
            // has a min between 15 and 16 and a max between 16 and 17.
            GridPosLV95(minYrec, minXrec, out m_rectangle.minYRect, out m_rectangle.minXRect);

            GridPosLV95(maxYrec, maxXrec, out m_rectangle.maxYRect, out m_rectangle.maxXRect);

            // The struct is returned by value, so the caller holds a copy while the static field
            // is overwritten for the next triangle.
            return m_rectangle;
        }

        /// <summary>
        /// Computing the spatial index
        /// </summary>
        private static void CreateSpatialIndex()
        {
            Rectangle myrectangle;
            // Reused buffer holding the triangle indices for one cell; it is cleared after each
            // cell.
            ArrayList al = new ArrayList();

            //Map to create index
            for (int i = 0; i < m_DIMX; i++)
            {
                for (int j = 0; j < m_DIMY; j++)
                {
                    //Map rectangle and the x,y grid position
                    for (int k = 0; k < NT; k++)   //k-th triangle loop
                    {
                        myrectangle = CreateRectangle(m_alltriangle[k]);
                        // Per axis the box touches cell [i, i+1] if its max or min lies inside it
                        // or the box spans it; ends are inclusive, so a box with min 15.8 and max
                        // 16.3 in X is listed in cells 15 and 16.
                        if (((myrectangle.maxXRect >= i && myrectangle.maxXRect <= i + 1) ||
                           (myrectangle.minXRect >= i && myrectangle.minXRect <= i + 1) ||
                           (myrectangle.minXRect <= i && myrectangle.maxXRect >= i + 1)) &&
                           ((myrectangle.maxYRect >= j && myrectangle.maxYRect <= j + 1) ||
                           (myrectangle.minYRect >= j && myrectangle.minYRect <= j + 1) ||
                           (myrectangle.minYRect <= j && myrectangle.maxYRect >= j + 1)))
                        {
                            //update index
                            al.Add(k);
                        }
                    }
                    // Indices keep triangle order, which sets the order the search tests them in;
                    // a cell with no triangle gets an empty array.
                    m_spatialindex[i, j].indextriangle = new int[al.Count];
                    al.CopyTo(m_spatialindex[i, j].indextriangle, 0);
                    al.Clear();
                }
            }


        }

        /// <summary>
        /// Approximate searching method compatible with Fineltra
        /// </summary>
        private static int ApproximateSearchLV95(double gridy, double gridx, double Y, double X)
        {
            int i;
            int y, x;

            //Computing x,y integers
            y = (Int32)Math.Floor(gridy);
            // Floor turns the fractional grid position into a cell index, for example 15.8 becomes
            // 15.
            x = (Int32)Math.Floor(gridx);

            try
            {
                // Null only for a cell that was never filled; an index outside the array throws
                // IndexOutOfRangeException on its own.
                if (m_spatialindex[x, y].indextriangle == null)
                {
                    throw new IndexOutOfRangeException();
                }
                for (i = 0; i < m_spatialindex[x, y].indextriangle.Length; i++)
                {
                    //Check the actual triangle and the actual position
                    if (FindTriangleLV95(Y, X, m_alltriangle[m_spatialindex[x, y].indextriangle[i]]))
                    {
                        // The first triangle in the list that contains the point wins, so a point
                        // on a shared edge takes the lower-indexed triangle.
                        return m_spatialindex[x, y].indextriangle[i];
                    }
                }
                throw new IndexOutOfRangeException();
            }
            catch (Exception)
            {
                // Every error inside the search is turned into IndexOutOfRangeException, the
                // single type ComputeFineltra catches to use its fallback.
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Approximate searching method compatible with Fineltra
        /// </summary>
        private static int ApproximateSearchLV03(double gridy, double gridx, double Y, double X)
        {
            int i;
            int y, x;

            //Computing x,y integers
            y = (Int32)Math.Floor(gridy);
            x = (Int32)Math.Floor(gridx);

            try
            {
                // Same cell lookup as the LV95 search; the grid origin at the LV03 minima places
                // the point in the same cell as its LV95 counterpart.
                if (m_spatialindex[x, y].indextriangle == null)
                {
                    throw new IndexOutOfRangeException();
                }
                for (i = 0; i < m_spatialindex[x, y].indextriangle.Length; i++)
                {
                    //Check the actual triangle and the actual position
                    if (FindTriangleLV03(Y, X, m_alltriangle[m_spatialindex[x, y].indextriangle[i]]))
                    {
                        return m_spatialindex[x, y].indextriangle[i];
                    }
                }
                throw new IndexOutOfRangeException();
            }
            catch (Exception)
            {
                // All errors become IndexOutOfRangeException so the caller's fallback applies.
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Perform Fineltra transformation LV95->LV03
        /// </summary>
        private static void PerformFineltraLV95toLV03(ref double YP, ref double XP, Triangle triangle)
        {
            double Y1, Y2, Y3;
            double X1, X2, X3;

            Y1 = triangle.YL1;
            Y2 = triangle.YL2;
            Y3 = triangle.YL3;

            X1 = triangle.XL1;
            X2 = triangle.XL2;
            X3 = triangle.XL3;

            // The weights are twice the areas of the sub-triangles opposite each vertex, and their
            // sum is twice the whole area. For a point on vertex 1 the weights are (A, 0, 0), so
            // the result is exactly the LV03 vertex 1.
            YP = (Y1 * m_surf[0] + Y2 * m_surf[1] + Y3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);

            // The same weights also interpolate the northing, so the point keeps its relative
            // position within the triangle.
            XP = (X1 * m_surf[0] + X2 * m_surf[1] + X3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
        }

        /// <summary>
        /// Perform Fineltra transformation LV03->LV95
        /// </summary>
        private static void PerformFineltraLV03toLV95(ref double YP, ref double XP, Triangle triangle)
        {
            double Y1, Y2, Y3;
            double X1, X2, X3;

            Y1 = triangle.YG1;
            Y2 = triangle.YG2;
            Y3 = triangle.YG3;

            X1 = triangle.XG1;
            X2 = triangle.XG2;
            X3 = triangle.XG3;

            // The weights come from the LV03 test and are applied to the LV95 vertices.
            YP = (Y1 * m_surf[0] + Y2 * m_surf[1] + Y3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);

            XP = (X1 * m_surf[0] + X2 * m_surf[1] + X3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
        }

        /// <summary>
        /// Check if the point is in the triangle
        /// </summary>
        private static bool FindTriangleLV95(double YP, double XP, Triangle triangle)
        {
            double yg1, yg2, yg3;
            double xg1, xg2, xg3;

            yg1 = triangle.YG1;
            yg2 = triangle.YG2;
            yg3 = triangle.YG3;

            xg1 = triangle.XG1;
            xg2 = triangle.XG2;
            xg3 = triangle.XG3;

            // Each weight is a cross-product determinant of the point with two vertices; for the
            // point placed on vertex 1, weights 2 and 3 become zero.
            m_surf[0] = XP * (yg3 - yg2) + xg2 * (YP - yg3) + xg3 * (yg2 - YP);
            m_surf[1] = XP * (yg1 - yg3) + xg3 * (YP - yg1) + xg1 * (yg3 - YP);
            m_surf[2] = XP * (yg2 - yg1) + xg1 * (YP - yg2) + xg2 * (yg1 - YP);

            // All three weights must be non-negative, so a point on an edge or a vertex is
            // accepted with a zero weight.
            if (m_surf[0] >= 0 && m_surf[1] >= 0 && m_surf[2] >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if the point is in the triangle
        /// </summary>
        private static bool FindTriangleLV03(double YP, double XP, Triangle triangle)
        {
            double yg1, yg2, yg3;
            double xg1, xg2, xg3;

            yg1 = triangle.YL1;
            yg2 = triangle.YL2;
            yg3 = triangle.YL3;

            xg1 = triangle.XL1;
            xg2 = triangle.XL2;
            xg3 = triangle.XL3;

            // Same determinants as the LV95 test, using the LV03 vertices.
            m_surf[0] = XP * (yg3 - yg2) + xg2 * (YP - yg3) + xg3 * (yg2 - YP);
            m_surf[1] = XP * (yg1 - yg3) + xg3 * (YP - yg1) + xg1 * (yg3 - YP);
            m_surf[2] = XP * (yg2 - yg1) + xg1 * (YP - yg2) + xg2 * (yg1 - YP);

            // If the point lies outside, m_surf holds unusable weights, but the search moves on
            // without reading them.
            if (m_surf[0] >= 0 && m_surf[1] >= 0 && m_surf[2] >= 0)
            {
                return true;
            }

            return false;
        }


        // ======================  Datenstrukturen  ======================

        #region Enumeration
        /// <summary>
        /// Transformation direction
        /// </summary>
        public enum FineltraTransformation
        {
            /// <summary>
            /// Only LV95toLV03 is tested for; this value is the one that reaches the else branch.
            /// </summary>
            LV03toLV95,
            LV95toLV03
        }
        #endregion

        #region Structures
        /// <summary>
        /// Bounding rectangle
        /// </summary>
        public struct Rectangle
        {
            /// <summary>
            /// Corners are in grid units from GridPosLV95, not in metres.
            /// </summary>
            public double maxXRect;
            public double minXRect;
            public double maxYRect;
            public double minYRect;
        }

        /// <summary>
        /// Spatial index
        /// </summary>
        public struct SpatialIndex
        {
            /// <summary>
            /// Indices into m_alltriangle of every triangle whose bounding box touches this cell.
            /// </summary>
            public Int32[] indextriangle;
        }

        /// <summary>
        /// Triangle structure.
        /// Triangle is the geographical unit (mesh).
        /// Fineltra is a triangular networks (triangulation)
        /// </summary>
        public struct Triangle
        {
            /// <summary>
            /// Fixed-width text fields from the binary file, keeping their padding; only the
            /// coordinates take part in the transform.
            /// </summary>
            public string TIN;
            public string T1;
            public string T2;
            public string T3;
            /// <summary>
            /// Y holds the easting and X the northing of each vertex, for example YL1 pairs with
            /// XL1.
            /// </summary>
            public double YL1;//LV03
            public double XL1;//LV03
            public double YL2;
            public double XL2;
            public double YL3;
            public double XL3;
            /// <summary>
            /// G fields hold the same triangle in LV95; the spatial index is built from them.
            /// </summary>
            public double YG1;//LV95
            public double XG1;//LV95
            public double YG2;
            public double XG2;
            public double YG3;
            public double XG3;
        }

        /// <summary>
        /// One row of a point table in the converter: name, easting, northing and a year string,
        /// which is null when blank.
        /// </summary>
        private struct binPoint
        {
            public string name;
            public double e;
            public double n;
            public string yearAdd;
        }

        #endregion

        #region Private values
        /// <summary>
        /// Filled once by the loader; a triangle's index here is the value stored in the spatial
        /// index.
        /// </summary>
        private static Triangle[] m_alltriangle;
        /// <summary>
        /// Dimensioned [m_DIMX, m_DIMY], with the northing cell first.
        /// </summary>
        private static SpatialIndex[,] m_spatialindex;
        private static Rectangle m_rectangle;
        /// <summary>
        /// Three weights written by the FindTriangle methods and read by the Perform methods in the
        /// same locked call.
        /// </summary>
        private static Double[] m_surf;
        private static Int32 m_DIMY;
        private static Int32 m_DIMX;
        private static bool m_FileAlreadyRead = false;
        /// <summary>
        /// Triangle count read from the file; CreateSpatialIndex loops over it.
        /// </summary>
        private static Int32 NT;
        /// <summary>
        /// Stays 0 until DimensionGrid sets it, so the grid methods need the load to have run
        /// first.
        /// </summary>
        private static Double SIZERECTANGLE = 0;
         
        // Border of current LV03 
        private const Double MINY = 460000;
        private const Double MINX = 42000;
        private const Double MAXY = 868000;
        private const Double MAXX = 322000;
        /// <summary>
        ///  Border of tabel for zero iteration (Z.I.) separated per coordinate
        /// </summary>
        private const Double ZMINY = -140000;
        private const Double ZMINX = -158000;
        private const Double ZMAXY = 268000;
        private const Double ZMAXX = 122000;
        /// <summary>
        /// LV95 equals LV03 plus these offsets; the fallback shifts by them alone.
        /// </summary>
        private const Double EASTFALSING = 2000000;
        private const Double NORTHFALSING = 1000000;
        #endregion

    }
}
