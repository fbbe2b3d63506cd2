using System;
using System.IO;
using System.Reflection;
using System.Text;
using dortavel.geodesy.reframe;

namespace dortavel.geodesy.chgeo.v98r
{

	/// <summary><b>CHGeo98</b> computes geoid undulations with the grid file CHGeo98.grd
	/// and transforms ellipsoidal heights to levelled levels and the other way round</summary>
	///
	/// <remarks>
	/// <b>Changes history</b>
	/// 
	/// <b>Version 1.1.0 (04.11.2008)</b> - Added new function to only compute geoid
	/// undulations. Converted VB.NET code base to C#
	/// 
	/// <b>Version 2.0.0 (01.04.2010)</b> - Embedded grid file in library to ensure the full
	/// package approach.
	/// 
	/// <b>Version 2.1.0 (14.10.2014)</b> - Allow users to use grid files from a folder
	/// for <i>computeGeoid</i>. Code uses by default folder embedded resource files.
	/// </remarks>
	public class CGeoid98
	{

		// object to override default locking mechanism if the binary is reentrant or not
		private static object _threadLock = new object();

		/// <summary>Transformation
		/// Transformation from height above geoid to ellipsoidal height.
		/// Transformation of ellipsoidal height to height above geoid.
		/// Compute the geoid only</summary>
		///
		/// <remarks>
		/// This only gets used by the method ComputeGeoid
		/// </remarks>
		public enum HeightTransformation
		{
			/// <remarks>Transformation from height above geoid to ellipsoidal height</remarks>
			CHGeo98toEllipsoid = 0,
			/// <remarks>Transformation of ellipsoidal height to height above geoid.</remarks>
			EllipsoidtoCHGeo98 = 1,
			/// <remarks>Compute the geoid only</remarks>
			ComputeQuoteOnly = 2
		}

		/// <summary>
		/// Field order matches the byte order ReadData reads: six doubles, two Int32 values and one
		/// byte, 57 bytes in total.
		/// </summary>
		private struct Header
		{

			/// <summary>Y minimum in metres</summary>
			public double MINY;
			/// <summary>Y maximum in metres</summary>
			public double MAXY;
			/// <summary>X minimum in metres</summary>
			public double MINX;
			/// <summary>X maximum in metres</summary>
			public double MAXX;
			/// <summary>Resolution of grid in y in metres</summary>
			public double MESY;
			/// <summary>Resolution of grid in x in metres</summary>
			public double MESX;
			/// <summary>Matrix dimension in y</summary>
			public Int32 DIMY;
			/// <summary>Matrix dimension in x</summary>
			public Int32 DIMX;
			/// <summary>Value is always 1 = northing, easting</summary>
			public byte UNIT; // always 1 for northing easting
		}

		// needed as both geoid and geoidside functions need this information
		private static Header m_Header;
		// needed as both geoid and geoidside functions need this information
		private static float[,] m_Geoid;
		// needed as both geoid and geoidside functions need this information
		private static bool m_FileAlreadyRead = false;

		/// <summary>Compute the ellipsoidal height or quote</summary>
		///
		/// <param name="height">h in Ellipsoidal or HN in levelled quote/height</param>
		/// <param name="east">Easting in Y</param>
		/// <param name="north">Northing in X</param>
		/// <param name="transformation">Type of transformation</param>
		///
		/// <returns>Returns geoid by CHGeo97 for CH1903+</returns>
		//
		// 0 = quote zu ellipsoide: h = HN + N
		// 1 = ellipsoide zu quote: HN = h - N
		// 2 = only Geoid Undulation
		public double computeGeoid(ref double height,
			double east, double north, HeightTransformation transformation)
		{
			// Instance wrapper; all state is static, so every instance shares the same loaded
			// grid.
			return ComputeGeoid(ref height, east, north, transformation);
		}

		public static double ComputeGeoid(ref double height,
			double east, double north, HeightTransformation transformation)
		{
			double Ygrd, Xgrd, Geo;
			int HoeVz;

			// The lock guards both the lazy grid load and the static header. Without it, two first
			// callers could read the file at the same time.
			lock (_threadLock)
			{ // force thread safety - prevent re-entrancy
				Ygrd = 0.0;
				Xgrd = 0.0;

				// Read file only if not already initialized ones
				if (!(m_FileAlreadyRead))
				{
					// If ReadData throws, the flag stays false and the next call tries the load
					// again.
					ReadData(ref m_Geoid, "CHGEO98.grd");
					m_FileAlreadyRead = true;
				}

				// check coordinates if in border and fix them if allowed
				if (CheckBorder(ref east, ref north))
				{
					// consider the grid zero position
					GridPos(east, north, ref Ygrd, ref Xgrd);

					// Do the interpolation in 8 directions
					Geo = BiQuadratic(m_Geoid, Ygrd, Xgrd);

					// The undulation N is returned in every mode. In the two conversion modes,
					// height is also adjusted in place.

					// EllipsoidtoCHGeo98 computes HN = h - N; CHGeo98toEllipsoid computes h = HN +
					// N.
					if (transformation == HeightTransformation.EllipsoidtoCHGeo98)
						HoeVz = -1;
					else
						HoeVz = 1;

					if (transformation != HeightTransformation.ComputeQuoteOnly)
						height = height + HoeVz * Geo;
				}
				else
				{
					// A point outside the grid, and outside any shifted or LV95 fallback, is
					// reported as IndexOutOfRangeException, with height left unchanged.
					throw new IndexOutOfRangeException();
				}

			} // end lock
			return Geo;
		}

		private static Stream getEmbeddedResource(string filename)
		{
			return resources.binaries.getEmbeddedResource(filename);
		}

		/// <summary> Read the grid file into data</summary>
		///
		/// <param name="data">Return the raw data float array</param>
		/// <param name="filename">Filename as string if not in current module directory</param>
		///
		private static void ReadData(ref float[,] data, string filename)
		{
			Stream stream = null;
			BinaryReader reader = null;

			try
			{
				// The embedded copy is tried only when the datasets file exists next to the
				// assembly.
				var location = Path.Combine(
					Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
					Reframe.DatasetsFile);
				if (File.Exists(location))
				{
					// there is a text file with embedded resources so first try that
					// except if it doesn't exist, just fall through to read from disk
					try
					{
						// Any failure here is swallowed, so the code falls through to reading from
						// disk.
						stream = getEmbeddedResource(filename);
					}
					catch (Exception)
					{
						// silent failure
					}
				}
				if (stream == null)
				{

					//Setting default /reframelib/datasets folder. If path is not set, set to code bin path
					string datasetsdir;
					// Reframe.DatasetsDir overrides the default "datasets" folder next to the
					// assembly.
					datasetsdir = Reframe.DatasetsDir;

					if (datasetsdir == null)
					{
						datasetsdir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets");
					}

					//Computing path to the file
					datasetsdir = Path.Combine(datasetsdir, filename);

					//Reading grid into memory
					stream = new FileStream(datasetsdir, FileMode.Open, FileAccess.Read,
						FileShare.Read);
				}

				// BinaryReader reads little-endian values, so the grid file must use that layout.
				reader = new BinaryReader(stream, Encoding.ASCII);

				m_Header.MINY = reader.ReadDouble();
				m_Header.MAXY = reader.ReadDouble();
				m_Header.MINX = reader.ReadDouble();
				m_Header.MAXX = reader.ReadDouble();
				m_Header.MESY = reader.ReadDouble();
				m_Header.MESX = reader.ReadDouble();
				m_Header.DIMY = reader.ReadInt32();
				m_Header.DIMX = reader.ReadInt32();
				m_Header.UNIT = reader.ReadByte();
				// Indexed [x, y], where x runs along northing rows and y along easting columns.
				data = new float[m_Header.DIMX, m_Header.DIMY];

				// The file stores DIMX values per y column, one column after another.
				for (Int32 y = 0; y <= m_Header.DIMY - 1; y++)
				{
					for (Int32 x = 0; x <= m_Header.DIMX - 1; x++)
					{
						data[x, y] = reader.ReadSingle();
					}
				}
			}
			catch (FileNotFoundException ex)
			{
				// A missing file is rethrown as-is. Any other read or format error becomes
				// IndexOutOfRangeException.
				throw ex;
			}
			catch
			{
				throw new IndexOutOfRangeException();
			}
			finally
			{
				// The reader is closed before the stream, and the stream is closed even when the
				// reader was never created.
				if (reader != null)
				{
					reader.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
			}
		}

		/// <summary> <b>CheckBorder</b> validates if the coordinates entered are in the border of the grid CHGeo98.
		/// Coordinates outside the grid are shifted from LV95 to LV03 if possible.</summary>
		///
		/// <remarks>
		/// This only gets used by the method ComputeGeoid
		/// </remarks>
		/// <param name="Y">Input Y coordinate east</param>
		/// <param name="X">Input X coordinate north</param>
		///
		/// <returns><b>True</b> if in border, otherwise <b>False</b></returns>
		private static bool CheckBorder(ref double Y, ref double X)
		{
			// Bounds are exclusive, so a point exactly on the grid edge is rejected by this test.
			if ((Y > m_Header.MINY) && (X > m_Header.MINX) && (Y < m_Header.MAXY)
				&& (X < m_Header.MAXX))
			{
				return true;
			}
			// An input 600 000 / 200 000 below the grid range is shifted up by those amounts, and
			// the shifted values are written back to the caller's variables.
			if ((Y > m_Header.MINY - 600000) && (X > m_Header.MINX - 200000)
				&& (Y < m_Header.MAXY - 600000) && (X < m_Header.MAXX - 200000))
			{
				Y = Y + 600000;
				X = X + 200000;
				return true;
			}

			try
			{
				// Any exception from the LV95 conversion counts as out of border.
				return CheckLV95(ref Y, ref X);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary><b>CheckLV95</b> converts LV95 coordinates into LV03 if they are in the LV95 border</summary>
		///
		/// <param name="east">Input coordinate east, return LV03 east</param>
		/// <param name="north">Input coordinate north, return LV03 north</param>
		///
		/// <returns>True if in border, otherwise False</returns>
		///
		/// <remarks>
		/// This only gets used by the method CheckBorder
		/// </remarks>
		//
		private static bool CheckLV95(ref double east, ref double north)
		{
			// Same border-and-convert logic as CGPSref.CheckLV95; on success, east and north
			// become LV03.
			if (fineltra.CFineltra.CheckBorderLV95(east, north))
			{
				fineltra.CFineltra.ComputeFineltra(ref east, ref north, fineltra.CFineltra.FineltraTransformation.LV95toLV03);
				return true;
			}
			return false;
		}

		/// <summary> <b>GridPos</b> Compute the grid position X, Y from grid beginning point.</summary>
		///
		/// <param name="Y">Easting in grid Y</param>
		/// <param name="X">Northing in grid X</param>
		/// <param name="Ygrd">Easting gridY in grid Y</param>
		/// <param name="Xgrd">Northing in grid X</param>
		///
		/// <remarks>
		/// return long/lat grid position
		/// This only gets used by the method ComputeGeoid
		/// </remarks>
		//
		private static void GridPos(double Y, double X, ref double Ygrd, ref double Xgrd)
		{
			double ResY, ResX;

			// The cell size is derived from the extent and the node count, not from MESY or MESX.
			// For example, an extent of 100 over 11 nodes gives a cell size of 10.
			ResY = (m_Header.MAXY - m_Header.MINY) / (m_Header.DIMY - 1);
			ResX = (m_Header.MAXX - m_Header.MINX) / (m_Header.DIMX - 1);

			Ygrd = (Y - m_Header.MINY) / ResY;
			// The X index counts down from MAXX, so row 0 is the northern edge.
			Xgrd = (m_Header.MAXX - X) / ResX;
		}

		/// <summary> <b>BiQuadratic</b> Do the interpolation from value in grid for value along X, Y.
		/// </summary>
		///
		/// <param name="Ypos">Easting in grid position</param>
		/// <param name="Xpos">Northing in grid position</param>
		/// <param name="grid">Raw grid read from file</param>
		///
		/// <returns>Interpolated geoid undulation</returns>
		//
		private static double BiQuadratic(float[,] grid, double Ypos, double Xpos)
		{
			Int32 CX, CY;

			double dX, dY;
			double[] a = new double[9];
			double[] c = new double[9];

			// Calculate internal rounding
			CX = (int)System.Math.Round(Xpos);
			// Round to the nearest node, which becomes the centre of a 3x3 stencil.
			CY = (int)System.Math.Round(Ypos);

			// The centre is clamped one node inside each edge so that the neighbours at index -1
			// and +1 stay within the array.
			if (CX == 0)
				CX = 1;
			if (CX == m_Header.DIMX - 1)
				CX = m_Header.DIMX - 2;
			if (CY == 0)
				CY = 1;
			if (CY == m_Header.DIMY - 1)
				CY = m_Header.DIMY - 2;

			// compute distance between grid point and displayed point
			dX = Xpos - CX;
			dY = Ypos - CY;

			// get value from different directions
			a[0] = grid[CX, CY];
			// The neighbours a[1] to a[8] go around the centre node; c[] below depends on this
			// exact order.
			a[1] = grid[CX - 1, CY];
			a[2] = grid[CX - 1, CY + 1];
			a[3] = grid[CX, CY + 1];
			a[4] = grid[CX + 1, CY + 1];
			a[5] = grid[CX + 1, CY];
			a[6] = grid[CX + 1, CY - 1];
			a[7] = grid[CX, CY - 1];
			a[8] = grid[CX - 1, CY - 1];

			// Coefficients of a biquadratic surface passing exactly through all nine nodes. At dX
			// = dY = 0 the result equals the centre value a[0].
			c[0] = a[0];
			c[1] = (a[5] - a[1]) / 2.0;
			c[2] = (a[3] - a[7]) / 2.0;
			c[3] = (a[4] - a[2] + a[8] - a[6]) / 4.0;
			c[4] = (a[1] + a[5]) / 2.0 - a[0];
			c[5] = (a[3] + a[7]) / 2.0 - a[0];
			c[6] = (a[1] - a[5]) / 2.0 + (a[4] - a[2] - a[8] + a[6]) / 4.0;
			c[7] = (a[7] - a[3]) / 2.0 + (a[2] + a[4] - a[6] - a[8]) / 4.0;
			c[8] = a[0] - (a[1] + a[3] + a[5] + a[7]) / 2.0 + (a[2] + a[4] + a[6] + a[8]) / 4.0;

			// compute quadratic element to get value
			return c[0] + c[1] * dX + c[2] * dY + c[3] * dX * dY + c[4] * dX * dX
				+ c[5] * dY * dY + c[6] * dX * dY * dY + c[7] * dX * dX * dY
				+ c[8] * dX * dX * dY * dY;
		}

	}
}
