/*
 * Reads a binary grid-shift file of labelled 8-byte records into sub-grids of node shifts, then
 * shifts a longitude and latitude by bilinear interpolation between the four nodes around the
 * point. ComputeTransformation loads the file on first use through ReadData, converts radians to
 * arc seconds with longitude counted positive west, picks a sub-grid with CheckBorder, finds the
 * cell with GridPos and takes the interpolated shift from BiLinear. ToXYZ shares the same lazy
 * load and writes every node of one sub-grid as a text row. Nodes of a sub-grid are stored line by
 * line from the south, each line running from the east edge westward, so a node's index is its
 * column plus its line times the column count.
 */
using System;
using System.Text;
using System.IO;
namespace dortavel.geodesy.grid
{
    public class NTv2
    {
        /// <summary>
        /// One grid node: latitude and longitude shift plus two accuracy values, all read from the
        /// file as 4-byte floats; only the two shifts are exposed.
        /// </summary>
        private class NodeValues
        {
            double lat_shift_val, long_shift_val, lat_shift_acc, long_shift_acc;

            public NodeValues(double lat_shift_val, double long_shift_val, double lat_shift_acc, double long_shift_acc)
            {
                this.lat_shift_val = lat_shift_val;
                this.long_shift_val = long_shift_val;
                this.lat_shift_acc = lat_shift_acc;
                this.long_shift_acc = long_shift_acc;
            }

            public double GetLatShift()
            {
                return lat_shift_val;
            }

            public double GetLonShift()
            {
                return long_shift_val;
            }
        }

        class SubGrid
        {
            string sub_name, parent, created, updated;
            /// <summary>
            /// Bounds and increments are in arc seconds as read from the file, with longitude
            /// counted positive west, so a sub-grid that can contain a point has w_long at least
            /// e_long.
            /// </summary>
            public double s_lat, n_lat, e_long, w_long, lat_inc, long_inc;
            public int l_count, c_count;
            public double gs_count;
            NodeValues[] node_values;

            public SubGrid(string sub_name, string parent, string created, string updated,
            double s_lat, double n_lat, double e_long, double w_long,
            double lat_inc, double long_inc, double gs_count, NodeValues[] node_values)
            {
                this.sub_name = sub_name;
                this.parent = parent;
                this.created = created;
                this.updated = updated;
                this.s_lat = s_lat;
                this.n_lat = n_lat;
                this.e_long = e_long;
                this.w_long = w_long;
                this.lat_inc = lat_inc;
                this.long_inc = long_inc;
                // Convert.ToInt32 rounds to nearest, which absorbs small floating errors in the
                // ratio: n_lat − s_lat = 3600 with lat_inc = 300 gives 13 lines.
                l_count = Convert.ToInt32(1.0 + ((n_lat - s_lat) / lat_inc));
                c_count = Convert.ToInt32(1.0 + ((w_long - e_long) / long_inc));
                this.gs_count = gs_count;
                this.node_values = node_values;
            }

            public NodeValues GetNode(int grid_col, int grid_line)
            {
                return node_values[grid_col + (grid_line * c_count)];
            }

            /// <summary>
            /// Raw index in file order, used by ToXYZ to walk every node in sequence.
            /// </summary>
            public NodeValues GetNode(int cellId)
            {
                return node_values[cellId];
            }
        }
        string gridfile;
        /// <summary>
        /// Set only after ReadData returns 0; while it is false, ComputeTransformation and ToXYZ
        /// each call ReadData again, so a missing or bad file is retried on every call.
        /// </summary>
        private bool m_FileAlreadyRead;
        private int num_orec;
        private int num_srec;
        private int num_file;
        private string gs_type;
        private string version;
        private string system_f;
        private string system_t;
        private double major_f;
        private double minor_f;
        private double major_t;
        private double minor_t;
        /// <summary>
        /// Filled in file order; CheckBorder scans it up to num_file and keeps the last sub-grid
        /// whose bounds contain the point, so a later record wins where bounds overlap.
        /// </summary>
        private SubGrid[] sub_grids;

        /// <summary>
        /// Static, so ComputeTransformation calls on all NTv2 instances run one at a time,
        /// including the first-use file read inside them.
        /// </summary>
        private static object _threadLock = new object();

        public NTv2(string gridfile)
        {
            this.gridfile = gridfile;
        }

        /// <summary>
        /// Returns 0 on success, −1 if the file does not exist, and otherwise the step counter at
        /// the failing record. Steps 1 to 11 are the header records and each sub-grid adds eleven
        /// more, so a bad SUB_NAME label on the first sub-grid returns 12 and on the second returns
        /// 23.
        /// </summary>
        public int ReadData()
        {
            if (System.IO.File.Exists(gridfile))
            {
                int step = 1;

                FileStream fs = null;
                BinaryReader br = null;
				string sgrid_name = "";
				string strTmp = "";
				string ssParent = "";
				string ssCreated = "";
				string ssUpdated = "";
				double ds_slat = 0;
				double ds_nlat = 0;
				double de_long = 0;
				double dw_long = 0;
				double dlat_inc = 0; 
				double dlong_inc = 0; 
				int iCount = 0;
                int i;
				double dLat = 0;
				double dLon = 0;
				double dAcc1 = 0;
				double dAcc2 = 0;
				NodeValues[] nvNodeValue = null;

				int  j;
                try
                {
                    fs = new System.IO.FileStream(gridfile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    br = new System.IO.BinaryReader(fs);
                    // Each record is an 8-character label followed by an 8-byte value; a short
                    // file makes a label mismatch or a later read throw, and both end in a step
                    // code.
                    if (new string(br.ReadChars(8)) != "NUM_OREC") return step;
                    num_orec = br.ReadInt32();      				//num of bytes per record
				    br.ReadInt32();         						//empty int
                    step++;
                    if (new string(br.ReadChars(8)) != "NUM_SREC") return step;
                    num_srec = br.ReadInt32();       				//num of bytes in sub-grid record
                    br.ReadInt32();        							//empty int
                    step++;
                    if (new string(br.ReadChars(8)) != "NUM_FILE") return step;
                    num_file = br.ReadInt32();						//number of file records following 'main'
                    br.ReadInt32();       						    //empty int
                    this.sub_grids = new SubGrid[num_file];
                    step++;
                    if (new string(br.ReadChars(8)) != "GS_TYPE ") return step;
                    gs_type = new string(br.ReadChars(8));			//grid shift type (SECONDS or MINUTES)
                    // Only arc-second grids are accepted, since ComputeTransformation converts
                    // radians with the arc-seconds-per-radian factor; any other type returns 4.
                    if (gs_type != "SECONDS ") return step;
                    step++;
                
                    if (new string(br.ReadChars(8)) != "VERSION ") return step;
                    version = new string(br.ReadChars(8));         	//grid file description
                    step++;
                
					strTmp = new string(br.ReadChars(8));
                    // Either label spelling is accepted for the source system name, and likewise
                    // for the target below.
                    if (strTmp != "SYSTEM_F" && strTmp != "DATUM_F ") return step;
                    system_f = new string(br.ReadChars(8));

                    step++;
                	strTmp = new string(br.ReadChars(8));
                    if (strTmp != "SYSTEM_T" && strTmp != "DATUM_T ") return step;
                    system_t = new string(br.ReadChars(8));
                
                    step++;
                    if (new string(br.ReadChars(8)) != "MAJOR_F ") return step;
                    major_f = br.ReadDouble();						//semi-major axis of current ellipsoid
                    step++;
                    if (new string(br.ReadChars(8)) != "MINOR_F ") return step;
                    minor_f = br.ReadDouble();						//semi-minor " 				"			
                    step++;
                    if (new string(br.ReadChars(8)) != "MAJOR_T ") return step;
                    major_t = br.ReadDouble(); 						//semi-major " 				"
                    step++;
                    if (new string(br.ReadChars(8)) != "MINOR_T ") return step;
                    minor_t = br.ReadDouble();						//semi-minor " 				"
                    step++;
					sub_grids = new SubGrid[num_file];

					for (i = 0; i < num_file; i++)
                    {
                        if (new string(br.ReadChars(8)) != "SUB_NAME") return step;
						sgrid_name = new string(br.ReadChars(8));
						
                        step++;
                        if (new string(br.ReadChars(8)) != "PARENT  ") return step;
						ssParent = new string(br.ReadChars(8));
                        step++;
                        if (new string(br.ReadChars(8)) != "CREATED ") return step;
                        ssCreated = new string(br.ReadChars(8));
                        step++;
                        if (new string(br.ReadChars(8)) != "UPDATED ") return step;
                        ssUpdated = new string(br.ReadChars(8));
                        step++;
                        if (new string(br.ReadChars(8)) != "S_LAT   ") return step;
						ds_slat = br.ReadDouble();
						step++;
                        if (new string(br.ReadChars(8)) != "N_LAT   ") return step;
						ds_nlat = br.ReadDouble();
						step++;
                        if (new string(br.ReadChars(8)) != "E_LONG  ") return step;
						de_long = br.ReadDouble();
						step++;
                        if (new string(br.ReadChars(8)) != "W_LONG  ") return step;
						dw_long = br.ReadDouble();
						step++;
                        if (new string(br.ReadChars(8)) != "LAT_INC ") return step;
						dlat_inc = br.ReadDouble();
						step++;
                        if (new string(br.ReadChars(8)) != "LONG_INC") return step;
						dlong_inc = br.ReadDouble();
						step++;
                        if (new string(br.ReadChars(8)) != "GS_COUNT")return step;
                        // The count is a 4-byte integer padded to 8 bytes, hence the extra
                        // ReadInt32.
                        iCount = br.ReadInt32();
						br.ReadInt32(); 
						step++;
                      
						nvNodeValue = new NodeValues[iCount];

						for(j = 0; j < iCount; j++)
						{
							// Each node is four 4-byte floats, 16 bytes in all, widened to double.
							dLat		= br.ReadSingle();
							dLon		= br.ReadSingle();
							dAcc1		= br.ReadSingle();
							dAcc2		= br.ReadSingle();
                            nvNodeValue[j] = new NodeValues(dLat, dLon, dAcc1, dAcc2);
                         }

						// SubGrid derives its line and column counts from the bounds and
						// increments, not from iCount.
						sub_grids[i] = new SubGrid( sgrid_name, ssParent, ssCreated,
							ssUpdated, ds_slat, ds_nlat, de_long, dw_long, dlat_inc, dlong_inc,
							iCount, nvNodeValue);
                    }

					// The trailing END record's 8-byte value is read and discarded; matching its
					// label confirms every sub-grid record was consumed.
					if (new string(br.ReadChars(8)) != "END     ") return step;
					br.ReadDouble();
                    step++;

                    br.Close();
					fs.Close();
					
					//return success
                    return 0;
                }
                catch (Exception e)
                {
                    if (br != null) br.Close();
                    if (fs != null) fs.Close();

                    return step;
                }
                finally
                {
                    // Also closes the file on the early returns for a bad label or shift type.
                    if (br != null) br.Close();
                    if (fs != null) fs.Close();
                }
            }
            else
            {
                return -1;
            }
        }

        public String GetSystemF()
        {
            return system_f;
        }

        public String GetSystemT()
        {
            return system_t;
        }

        public String GetVersion()
        {
            return version;
        }

        public double GetMajorF()
        {
            return major_f;
        }
        public double GetMinorF()
        {
            return minor_f;
        }
        public double GetMajorT()
        {
            return major_t;
        }
        public double GetMinorT()
        {
            return minor_t;
        }

        /// <summary>
        /// Writes a UTF-16 text file with one row per node of sub-grid subGridId. If the lazy read
        /// fails it returns before the output file is created.
        /// </summary>
        public void ToXYZ(int subGridId, string filename)
        {
            if (!m_FileAlreadyRead)
            {
                if (ReadData() != 0)
                {
                    return;
                }
                else
                {
                    m_FileAlreadyRead = true;
                }
            }

            FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create);
            StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.Unicode);
            try
            {

                double long_e = sub_grids[subGridId].e_long;
                double lat_s = sub_grids[subGridId].s_lat;
                double long_c = 0.0;
                double lat_c = 0.0;

                // Same rounding as the SubGrid counts; col_count decides where each line of nodes
                // wraps.
                int col_count = Convert.ToInt32(1.0 + (((sub_grids[subGridId].w_long - sub_grids[subGridId].e_long) / sub_grids[subGridId].long_inc)));
                int line_count = Convert.ToInt32(1.0 + (((sub_grids[subGridId].n_lat - sub_grids[subGridId].s_lat) / sub_grids[subGridId].lat_inc)));
                int current_col = 1;
                int current_line = 1;
                //write xyz header
                sw.WriteLine("ID Lon Lat Lon1 Lat1 Lon2 Lat2 Lon3 Lat3 Line Col");
                for (int i = 0; i < sub_grids[subGridId].gs_count; i++)
                {
                    NodeValues nodeValues = sub_grids[subGridId].GetNode(i);
                    long_c = long_e + nodeValues.GetLonShift();
                    lat_c = lat_s + nodeValues.GetLatShift();			
					// Columns: node index, node lon/lat in degrees, shifted lon/lat in degrees,
					// the same two pairs in arc seconds, then 1-based line and column; longitudes
					// are negated to read positive east.
					sw.WriteLine(i + " " + ((-1*long_e)/ 3600.0).ToString("0.000000") + " " + (lat_s/ 3600.0).ToString("0.000000") + " " + 
						((-1*long_c)/ 3600.0).ToString("0.000000") + " " + (lat_c/ 3600.0).ToString("0.000000") + " "+ 
						((-1 *long_e)).ToString("0.000000") + " " + (lat_s).ToString("0.000000") + " " + 
						((-1*long_c)).ToString("0.000000") + " " + (lat_c).ToString("0.000000") + " " + current_line + " " + current_col);
                    if (current_col == col_count)
                    {
                        current_line++;
                        current_col = 1;
                        long_e = sub_grids[subGridId].e_long;
                        lat_s = lat_s + sub_grids[subGridId].lat_inc;
                    }
                    else
                    {
                        // Longitudes count positive west, so adding long_inc moves one column
                        // west.
                        long_e = long_e + sub_grids[subGridId].long_inc;
                        current_col++;
                    }
                }
            }
            catch (Exception e)
            {
                // The caller is told of a sub-grid index out of range or a write error.
                sw.Close();
                fs.Close();
                throw;
            }
            sw.Close();
            fs.Close();
        }

        private int CheckBorder(double longitude, double latitude)
        {
            int subGrid = -1;
            for (int i = 0; i < num_file; i++)
            {
                // Bounds are inclusive on all four sides; if nothing matches, −1 is returned.
                if (sub_grids[i].e_long <= longitude && sub_grids[i].w_long >= longitude && sub_grids[i].s_lat <= latitude && sub_grids[i].n_lat >= latitude)
                {
                    subGrid = i;
                }
                else if (subGrid > i)
                {
                    return subGrid;
                }
            }
            return subGrid;
        }

        private void GridPos(double lon, double lat, int subGrid, ref int grid_col, ref int grid_line)
        {
            // Column and line of the node at the south-east corner of the cell holding the point;
            // a point exactly on the west or north edge is kept in the last cell, so that BiLinear
            // does not read one step past the last node.
            grid_col = Math.Min(Convert.ToInt32(Math.Floor(Math.Abs((sub_grids[subGrid].e_long - lon) / sub_grids[subGrid].long_inc))), sub_grids[subGrid].c_count - 2);
            // With lat − s_lat = 650 and lat_inc = 300 the line is 2; at lat = n_lat the ratio
            // equals l_count − 1 and the cap pulls it back to l_count − 2.
            grid_line = Math.Min(Convert.ToInt32(Math.Floor((lat - sub_grids[subGrid].s_lat) / sub_grids[subGrid].lat_inc)), sub_grids[subGrid].l_count - 2);
        }

        /// <summary>
        /// Shifts longitude and latitude, both in radians, in place. Math.Sign(flag − 0.5) is +1
        /// for flag ≥ 1, so the interpolated shift is subtracted, and −1 for flag ≤ 0, so it is
        /// added. Returns 0 on success, −2 outside every sub-grid, or ReadData's code; in both
        /// failure cases the inputs come back unchanged.
        /// </summary>
        public int ComputeTransformation(ref double longitude, ref double latitude, int flag)
        {
            lock (_threadLock)
            {
                int grid_col = 0, grid_line = 0, result = 0, subgrid = 0;

                double lon_corr = 0.0, lat_corr = 0.0;
                if (!m_FileAlreadyRead)
                {
                    result = ReadData();
                    if (result != 0)
                    {
                        return result;
                    }
                    else
                    {
                        m_FileAlreadyRead = true;
                    }
                }
                // 206264.806... is the number of arc seconds in one radian; the minus sign
                // switches longitude to the file's positive-west convention. The input is kept to
                // hand back unchanged for a point outside every sub-grid.
                double lon_in = longitude, lat_in = latitude;
                longitude = longitude * -206264.80624709636;
                latitude = latitude * 206264.80624709636;
                subgrid = CheckBorder(longitude, latitude);
                if (subgrid > -1)
                {
                    GridPos(longitude, latitude, subgrid, ref grid_col, ref grid_line);
                    BiLinear(subgrid, grid_col, grid_line, longitude, latitude, out lon_corr, out lat_corr);
                    // Both corrections are in arc seconds, the same units as the converted point.
                    longitude = longitude - (Math.Sign(flag - 0.5) * lon_corr);
                    latitude = latitude - (Math.Sign(flag - 0.5) * lat_corr);
                    // Back to radians, with the sign flip restoring longitude to positive east.
                    longitude = longitude * (-1.0 / 206264.80624709637);
                    latitude = latitude * (1.0 / 206264.80624709637);
                    return 0;
                }
                longitude = lon_in;
                latitude = lat_in;
                return -2;
            }
        }

        /// <summary>
        /// Interpolates the shift at the point from the four corners of its cell. nodeVal_lo is the
        /// node at grid_col, grid_line, the cell's south-east corner; nodeVal_lu lies one line
        /// north, nodeVal_ro one column west, and nodeVal_ru one of each.
        /// </summary>
        private void BiLinear(int subGridId, int grid_col, int grid_line, double lon_p, double lat_p, out double lon_corr, out double lat_corr)
        {
            NodeValues nodeVal_ru = sub_grids[subGridId].GetNode(grid_col + 1, grid_line + 1);
            NodeValues nodeVal_lu = sub_grids[subGridId].GetNode(grid_col, grid_line + 1);
            NodeValues nodeVal_ro = sub_grids[subGridId].GetNode(grid_col + 1, grid_line);
            NodeValues nodeVal_lo = sub_grids[subGridId].GetNode(grid_col, grid_line);
            double lat_s = sub_grids[subGridId].s_lat + ((grid_line) * sub_grids[subGridId].lat_inc);
            double lat_n = lat_s + sub_grids[subGridId].lat_inc;
            double long_e = sub_grids[subGridId].e_long + ((grid_col) * sub_grids[subGridId].long_inc);
            double long_w = long_e + sub_grids[subGridId].long_inc;
            // fx is the fraction of the way north across the cell and fy the fraction west, each
            // from 0 to 1 for a point inside it.
            double fx = (lat_p - lat_s) / (lat_n - lat_s);
            double fy = (lon_p - long_e) / (long_w - long_e);
            // With lo = 1, lu = 3, ro = 2, ru = 6 and fx = fy = 0.5 this gives 1 + 1 + 0.5 + 2 ×
            // 0.25 = 3, the mean of the four corners; at fx = fy = 0 it is exactly lo.
            lon_corr = nodeVal_lo.GetLonShift() + ((nodeVal_lu.GetLonShift() - nodeVal_lo.GetLonShift()) * fx)
                + ((nodeVal_ro.GetLonShift() - nodeVal_lo.GetLonShift()) * fy)
                + ((nodeVal_lo.GetLonShift() - nodeVal_lu.GetLonShift() + nodeVal_ru.GetLonShift() - nodeVal_ro.GetLonShift()) * fx * fy);

            lat_corr = nodeVal_lo.GetLatShift() + ((nodeVal_lu.GetLatShift() - nodeVal_lo.GetLatShift()) * fx)
                + ((nodeVal_ro.GetLatShift() - nodeVal_lo.GetLatShift()) * fy)
                + ((nodeVal_lo.GetLatShift() - nodeVal_lu.GetLatShift() + nodeVal_ru.GetLatShift() - nodeVal_ro.GetLatShift()) * fx * fy);
        }
    }
}
