using System;
using dortavel.geodesy.chgeo.v98r;
using dortavel.geodesy.fineltra;

namespace dortavel.geodesy.gpsref
{
	/// <summary> <b>GPSref</b> provides functions for doing height changes or projections
	/// regarding GPS and Swiss LV95 coordinate systems.
	/// See <i>ComputeGPSref</i>.
	/// 
	/// <b>Changes history</b>
	/// 
	/// <b>Version 1.0.1 (24.06.2008)</b> - First release.
	/// 
	/// <b>Version 1.2.0 (17.11.2008)</b> - Added new functions with radian angels
	/// (GPSRef(double east, double north, double height, ProjectionChange transformation)
	/// for east, north, and height in radian if easting and northing are geographic.
	/// 
	/// <b>Version 2.0.0 (31.03.2010)</b> - Added new functions to return coordinates
	/// in Degrees, Minutes, Seconds - DMS, for geographic systems which use
	/// Angle Decimals - DD.
	/// 
	/// <b>Version 2.1.0 (23.10.2014)</b> - Added code to project geographic
	/// coordinates into ETRF93 with <i>ComputeGPSref</i>. Lets user to select
	/// preference to use embedded resources or binaries folder.
	/// </summary>
	public class CGPSref
	{

		/// <remarks/>
		private const double MINY = 460000.0;

		/// <remarks/>
		private const double MINX = 42000.0;

		/// <remarks/>
		private const double MAXY = 868000.0;

		/// <remarks/>
		private const double MAXX = 322000.0;

		/// <summary>Defines all possible projections changes for ComputeGPSref.
		/// For example, ETRF93Geocentric_to_LV95 projects X, Y and Z coordinates
		/// into LV95 planar system.
		/// 
		/// If a projection change starts with the letter "V" then the valid system
		/// is vertical.</summary>
		//
		public enum ProjectionChange
		{
			/// <summary>ETRF93 Geocentric Coordinates (Angle Sexagesimal: DD.MMSSsss) - WGS84 (G1150) projection to LV95</summary>
			/// <seealso cref="LV95_to_ETRF93Geocentric"/>
			ETRF93Geocentric_to_LV95 = 1,
			/// <summary>ETRF93 geographic projection with Angle Sexagesimal: DD.MMSSsss to LV95</summary>
			/// <seealso cref="LV95_to_ETRF93GeographicDegMinSec"/>
			ETRF93GeographicDegMinSec_to_LV95 = 2,
			/// <summary>ETRF93 geographic projection with Angle Sexagesimal: DD.MMmmm to LV95</summary>
			/// <seealso cref="LV95_to_ETRF93GeographicDegMin"/>
			ETRF93GeographicDegMin_to_LV95 = 3,
			/// <summary>ETRF93 geographic projection with angle decimal: DD.DDDDD to LV95</summary>
			/// <seealso cref="LV95_to_ETRF93GeographicDeg"/>
			ETRF93GeographicDeg_to_LV95 = 4,
			/// <summary>ETRF93 geographic projection with angle gons: GGG.GGGGG to LV95</summary>
			/// <seealso cref="LV95_to_ETRF93GeographicGon"/>
			ETRF93GeographicGon_to_LV95 = 5,
			/// <summary>ETRF93 geographic projection with angle decimal: DD.DDDDD to LV95 changing latitude and longitude but not heights</summary>
			/// <seealso cref="LV95_to_ETRF93GeographicDeg_WithoutHeightChange"/>
			ETRF93GeographicDeg_to_LV95_WithoutHeightChange = 40,

			/// <summary>WGS84 (G1150) geocentric Coordinates in meter  to LV95</summary>
			/// <seealso cref="LV95_to_WGS84Geocentric"/>
			WGS84Geocentric_to_LV95 = 11,
			/// <summary>WGS84 (G1150) geographic coordinates with Angle Sexagesimal: DD.MMSSsss (e.g. 46.3015) to LV95</summary>
			/// <seealso cref="LV95_to_WGS84GeographicDegMinSec"/>
			WGS84GeographicDegMinSec_to_LV95 = 12,
			/// <summary>WGS84 (G1150) geographic coordinates with Angle Sexagesimal: DD.MMmmm (e.g. 46.3015) to LV95</summary>
			/// <seealso cref="LV95_to_WGS84GeographicDegMin"/>
			WGS84GeographicDegMin_to_LV95 = 13,
			/// <summary>WGS84 (G1150) geographic coordinates with angle decimal: DD.DDDDD (e.g. 46.30150) to LV95</summary>
			/// <seealso cref="LV95_to_WGS84GeographicDeg"/>
			WGS84GeographicDeg_to_LV95 = 14,
			/// <summary>WGS84 (G1150) geographic coordinates with Angle gons in gon (e.g. 83.67540) to LV95</summary>
			/// <seealso cref="LV95_to_WGS84GeographicGon"/>
			WGS84GeographicGon_to_LV95 = 15,


		   /// <summary>LV95 to ETRF93 (G06) geocentric Coordinates (Angle Sexagesimal: DD.MMSSsss) - LV95 with LV95_to_ETRF93Geocentric</summary>
			/// <seealso cref="ETRF93Geocentric_to_LV95"/>
			LV95_to_ETRF93Geocentric = -1,
			/// <summary>Convert LV95 to ETRF93 geographic projection with Angle Sexagesimal: DD.MMSSsss</summary>
			/// <seealso cref="ETRF93GeographicDegMinSec_to_LV95"/>
			LV95_to_ETRF93GeographicDegMinSec = -2,
			/// <summary>Convert LV95 to ETRF93 geographic projection with Angle Sexagesimal: DD.MMmmm</summary>
			/// <seealso cref="ETRF93GeographicDegMin_to_LV95"/>
			LV95_to_ETRF93GeographicDegMin = -3,
			/// <summary>Convert LV95 to ETRF93 geographic projection with angle decimal: DD.DDDDD</summary>
			/// <seealso cref="ETRF93GeographicDeg_to_LV95"/>
			LV95_to_ETRF93GeographicDeg = -4,
			/// <summary>Convert LV95 to ETRF93 geographic projection with angle gons: GGG.GGGGG</summary>
			/// <seealso cref="ETRF93GeographicGon_to_LV95"/>
			LV95_to_ETRF93GeographicGon = -5,
			/// <summary>Convert LV95 to ETRF93 geographic projection with angle decimal: DD.DDDDD but only latitude and longitude without height</summary>
			/// <seealso cref="ETRF93GeographicDeg_to_LV95_WithoutHeightChange"/>
			LV95_to_ETRF93GeographicDeg_WithoutHeightChange = -40,

			/// <summary>Convert LV95 to WGS84 (G1150) geocentric Coordinates in meter </summary>
			/// <seealso cref="WGS84Geocentric_to_LV95"/>
			LV95_to_WGS84Geocentric = -11,
			/// <summary>Convert LV95 to WGS84 (G1150) geographic coordinates with Angle Sexagesimal: DD.MMSSsss</summary>
			/// <seealso cref="WGS84GeographicDegMinSec_to_LV95"/>
			LV95_to_WGS84GeographicDegMinSec = -12,
			/// <summary>Convert LV95 to WGS84 (G1150) geographic coordinates with Angle Sexagesimal: DD.MMmmm</summary>
			/// <seealso cref="WGS84GeographicDegMin_to_LV95"/>
			LV95_to_WGS84GeographicDegMin = -13,
			/// <summary>Convert LV95 to WGS84 (G1150) geographic coordinates with angle decimal: DD.DDDDD</summary>
			/// <seealso cref="WGS84GeographicDeg_to_LV95"/>
			LV95_to_WGS84GeographicDeg = -14,
			/// <summary>Convert LV95 to WGS84 (G1150) geographic coordinates with angle gons: GGG.GGGGG</summary>
			/// <seealso cref="WGS84GeographicGon_to_LV95"/>
			LV95_to_WGS84GeographicGon = -15
		}

		// object to override default locking mechanism if the binary is reentrant or not
		private static object _threadLock = new object();

		/// <summary>GPSRef changes geographical-, geocentric coordinates of the international
		/// ellipsoid GRS80 / WGS84 into LV95 coordinates and bidirectional (use negative
		/// transformation vars, e.g. LV95_to_ETRF93Geocentric for LV95 into ETRF93
		/// Geocentric).</summary>
		/// <param name="east">Input coordinate east, return projected coordinate east</param>
		/// <param name="north">Input coordinate north, return projected coordinate north</param>
		/// <param name="height">Input coordinate height, return lorthognal height</param>
		/// <param name="transformation">the type of transformation to apply to these coordinates</param>
		//
		public static void ComputeGPSref(ref double east, ref double north, ref double height, ProjectionChange transformation)
		{
			// Scratch values shared by every case; each case fills only the ones its chain of
			// transformations needs.
			double laX, laY, laZ, laP1, laL1, laH1;

			// One lock serialises all callers, so the shared static state behind
			// CGlobalTransformation is never used by two threads at once.
			lock (_threadLock)
			{ // force thread safety - prevent re-entrancy
				// Reset on every call so no case can read a value left over from the previous
				// call.
				laX = 0;
				laY = 0;
				laZ = 0;
				laP1 = 0;
				laL1 = 0;
				laH1 = 0;

				// Requirements for all projections from LV95 are LV95 coordinates
				if (transformation <= 0 && !IsLV95(east, north))
					throw new System.ArgumentOutOfRangeException("Input coordinates are not LV95");

				// The DegMinSec (DD.MMSSsss) and DegMin (DD.MMmmm) members share the decimal-degree
				// path: their input is unpacked before it, their output packed after it.
				// (DegMinSec members are 2, 12 and DegMin members 3, 13, negative for the reverse.)
				int family = Math.Abs((int)transformation) % 10;
				string sexFormat = family == 2 ? "EL" : family == 3 ? "EM" : null;
				if (sexFormat != null && transformation > 0)
				{
					SexToDecAngle(east, sexFormat, ref east);
					SexToDecAngle(north, sexFormat, ref north);
				}

				// Positive members convert into LV95 and negative members convert out of it. A
				// value matching no case falls through the switch and leaves east, north and
				// height unchanged.
				switch (transformation)
				{
					// Projections from geocentric or geograhpic ETRS89(ETRF93) into LV95
					case ProjectionChange.ETRF93Geocentric_to_LV95:
						// Geocentric input arrives in the east, north and height parameters as X,
						// Y and Z in metres.
						laX = east;
						laY = north;
						laZ = height;
						// Transformation from geocentric to local ERTS89(ETRF93) to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY, ref laZ);
						// Transformation from geocentic Bessel 1841 to geographic Bessel 1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);
						// Transformation from geographic Bessel 1841 in LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1,
							ref laX, ref laY);
						// Height returned here is the ellipsoidal height on Bessel 1841, as
						// produced by GeocentricToGeographic, and not a levelled height.
						east = laX;
						north = laY;
						height = laH1;
						break;

					// The three sexagesimal members share the decimal-degree path; their input has
					// already been unpacked to decimal degrees above.
					case ProjectionChange.ETRF93GeographicDegMinSec_to_LV95:
					case ProjectionChange.ETRF93GeographicDegMin_to_LV95:
					case ProjectionChange.ETRF93GeographicDeg_to_LV95:
						// East carries longitude and north carries latitude, both in decimal
						// degrees. For example, 7.5 degrees becomes 7.5 * PI / 180, about 0.1309
						// rad.
						double DAngleE = DegToRadAngle(east);
						double DAngleN = DegToRadAngle(north);

						// Transformation from geographic ETRS89(ETRF93) to geocentric ETRS89(ETRF93)
						CGlobalTransformation.GeographicToGeocentric(DAngleN, DAngleE, height,
							"grs80", ref laX, ref laY, ref laZ);

						// Transformation from geocentric to local ETRS89/WGS84 to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY, ref laZ);

						// Transformation to geographic Bessel1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);

						// Transformation from geographic Bessel 1841 into LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1,
							ref laX, ref laY);
						east = laX;
						north = laY;
						height = laH1;
						break;

					// Same chain as the decimal-degree case, except height is left as the caller
					// passed it.
					case ProjectionChange.ETRF93GeographicDeg_to_LV95_WithoutHeightChange:
						double laE = DegToRadAngle(east);
						double laN = DegToRadAngle(north);
						double laH = height;

						// Transformation from geographic ETRS89(ETRF93) to geocentric ETRS89(ETRF93)
						CGlobalTransformation.GeographicToGeocentric(laN, laE, laH,
							"grs80", ref laX, ref laY, ref laZ);

						// Transformation from geocentric to local ETRS89/WGS84 to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY, ref laZ);

						// Transformation to geographic Bessel1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);

						// Transformation from geographic Bessel 1841 into LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1,
							ref laX, ref laY);
						// Height is not written back, so the caller keeps the input height.
						east = laX;
						north = laY;
						break;

					// Input is in gons, where 400 gon make a full circle. For example, 50 gon
					// becomes 50 * PI / 200, about 0.7854 rad.
					case ProjectionChange.ETRF93GeographicGon_to_LV95:
						double DGGE = GonToRadAngle(east);
						double DGGN = GonToRadAngle(north);

						// Transformation from geographic ETRS89(ETRF93) to geocentric ETRS89(ETRF93)
						CGlobalTransformation.GeographicToGeocentric(DGGN, DGGE, height,
							"grs80", ref laX, ref laY, ref laZ);

						// Transformation from geocentric to local ETRS89/WGS84 to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY, ref laZ);

						// Transformation to geographic Bessel1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);

						// Transformation from geographic Bessel 1841 into LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1,
							ref laX, ref laY);
						east = laX;
						north = laY;
						height = laH1;
						break;

					// Projections from geocentric or geograhpic WGS84 (G1150) into LV95
					case ProjectionChange.WGS84Geocentric_to_LV95:
						laX = east;
						laY = north;
						laZ = height;

						// Transformation from geocentric to local WGS84(G1150) to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY, ref laZ);

						// Transformation to geographic Bessel1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);

						// Transformation from geographic Bessel 1841 in LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1,
							ref laX, ref laY);
						east = laX;
						north = laY;
						height = laH1;
						break;

					// Like the ETRF93 geographic cases, all three WGS84 sexagesimal members arrive
					// here in decimal degrees; only the ellipsoid name differs ("wgs84" instead of
					// "grs80").
					case ProjectionChange.WGS84GeographicDegMinSec_to_LV95:
					case ProjectionChange.WGS84GeographicDegMin_to_LV95:
					case ProjectionChange.WGS84GeographicDeg_to_LV95:
						double dAngleE = DegToRadAngle(east);
						double dAngleN = DegToRadAngle(north);

						// Transformation from geographic WGS84 (G1150) to geocentric WGS84 (G1150)
						CGlobalTransformation.GeographicToGeocentric(dAngleN, dAngleE, height,
							"wgs84", ref laX, ref laY, ref laZ);

						// Transformation from geocentric to local WGS84 to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY,
							ref laZ);

						// Transformation to geographic Bessel1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);

						// Transformation from geographic Bessel 1841 into LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1, ref laX,
							ref laY);
						east = laX;
						north = laY;
						height = laH1;
						break;

					case ProjectionChange.WGS84GeographicGon_to_LV95:
						double DGWE = GonToRadAngle(east);
						double DGWN = GonToRadAngle(north);

						// Transformation from geographic WGS84 (G1150) to geocentric WGS84 (G1150)
						CGlobalTransformation.GeographicToGeocentric(DGWN, DGWE, height,
							"wgs84", ref laX, ref laY, ref laZ);

						// Transformation from geocentric to local WGS84 to Bessel 1841
						CGlobalTransformation.ChtrfTo1903Plus(ref laX, ref laY,
							ref laZ);

						// Transformation to geographic Bessel1841
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"bessel", ref laL1, ref laP1, ref laH1);

						// Transformation from geographic Bessel 1841 into LV95
						CGlobalTransformation.GeographicToSwissLV95(laL1, laP1, ref laX,
							ref laY);
						east = laX;
						north = laY;
						height = laH1;
						break;

					// Projections from LV95 to geocentric or geograhpic ETRS89(ETRF93)
					case ProjectionChange.LV95_to_ETRF93Geocentric:
						// laH, declared in an earlier case, is reused here; C# scopes switch-case
						// locals to the whole switch block.
						laX = east;
						laY = north;
						laH = height;
						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY,
							ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1,
							laH, "bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local ETRS89/WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);

						// Output is geocentric X, Y and Z in metres, written into east, north and
						// height.
						east = laX;
						north = laY;
						height = laZ;
						break;

					// All three output formats receive decimal degrees here; the DMS and DM members
					// are packed after the switch.
					case ProjectionChange.LV95_to_ETRF93GeographicDegMinSec:
					case ProjectionChange.LV95_to_ETRF93GeographicDegMin:
					case ProjectionChange.LV95_to_ETRF93GeographicDeg:
						laX = east;
						laY = north;
						laH = height;
						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY, ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1, laH,
							"bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local ETRS89/WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);

						// Transformation from geocentric local ETRS89/WGS84 to geographic ETRS89(ETRF93)
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"grs80", ref laL1, ref laP1, ref laH);
						// laL1 holds the latitude and laP1 the longitude, so laP1 is written back to
						// east and laL1 to north.
						laP1 = RadToDegAngle(laP1);
						laL1 = RadToDegAngle(laL1);
						east = laP1;
						north = laL1;
						height = laH;
						break;

					// Same chain as LV95_to_ETRF93GeographicDeg, but the computed ellipsoidal
					// height is discarded.
					case ProjectionChange.LV95_to_ETRF93GeographicDeg_WithoutHeightChange:
						laX = east;
						laY = north;
						laH = height;
						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY, ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1, laH,
							"bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local ETRS89/WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);

						// Transformation from geocentric local ETRS89/WGS84 to geographic ETRS89(ETRF93)
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"grs80", ref laL1, ref laP1, ref laH);
						laP1 = RadToDegAngle(laP1);
						laL1 = RadToDegAngle(laL1);
						east = laP1;
						north = laL1;
						// Height is not written back, so the caller keeps the input height.
						break;

					case ProjectionChange.LV95_to_ETRF93GeographicGon:
						laX = east;
						laY = north;
						laH = height;
						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY, ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1, laH,
							"bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local ETRS89/WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);

						// Transformation from geocentric local ETRS89/WGS84 to geographic ETRS89(ETRF93)
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"grs80", ref laL1, ref laP1, ref laH);
						// For example, 0.7854 rad becomes 0.7854 * 200 / PI, about 50 gon.
						laP1 = RadToGonAngle(laP1);
						laL1 = RadToGonAngle(laL1);
						east = laP1;
						north = laL1;
						height = laH;
						break;

					// Projections from LV95 to geocentric or geograhpic WGS84 (G1150)
					case ProjectionChange.LV95_to_WGS84Geocentric:
						// Output is geocentric X, Y and Z in metres. The chain is the same as
						// LV95_to_ETRF93Geocentric.
						laX = east;
						laY = north;
						laH = height;
						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY, ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1, laH,
							"bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);
						east = laX;
						north = laY;
						height = laZ;
						break;

					case ProjectionChange.LV95_to_WGS84GeographicDegMinSec:
					case ProjectionChange.LV95_to_WGS84GeographicDegMin:
					case ProjectionChange.LV95_to_WGS84GeographicDeg:
						laX = east;
						laY = north;
						laH = height;

						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY, ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1, laH,
							"bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);

						// Transformation from geocentric local WGS84 to geographic WGS84
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"wgs84", ref laL1, ref laP1, ref laH);
						laP1 = RadToDegAngle(laP1);
						laL1 = RadToDegAngle(laL1);
						east = laP1;
						north = laL1;
						height = laH;
						break;

					case ProjectionChange.LV95_to_WGS84GeographicGon:
						laX = east;
						laY = north;
						laH = height;

						// Transformation from geographic Swiss LV95 into Bessel 1841
						CGlobalTransformation.SwissLV95ToGeographic(laX, laY, ref laL1, ref laP1);

						// Transformation from geographic Bessel 1841 to geocentric Bessel 1841
						CGlobalTransformation.GeographicToGeocentric(laL1, laP1, laH,
							"bessel", ref laX, ref laY, ref laZ);

						// Transformation from geocentric Bessel 1841 to local WGS84
						CGlobalTransformation.Plus1903ToChtrf(ref laX, ref laY, ref laZ);

						// Transformation from geocentric local ETRS89/WGS84 to geographic WGS84
						CGlobalTransformation.GeocentricToGeographic(laX, laY, laZ,
							"wgs84", ref laL1, ref laP1, ref laH);
						laP1 = RadToGonAngle(laP1);
						laL1 = RadToGonAngle(laL1);
						east = laP1;
						north = laL1;
						height = laH;
						break;
				}
				if (sexFormat != null && transformation < 0)
				{
					DecToSexAngle(east, sexFormat, ref east);
					DecToSexAngle(north, sexFormat, ref north);
				}
			}
		}
		/// <summary>
		/// LV95 coordinates carry the false-origin prefixes 2 and 1: east must lie in [2 000 000, 3
		/// 000 000) and north in [1 000 000, 2 000 000). LV03 values such as 600 000 / 200 000 fail
		/// this check.
		/// </summary>
		static private bool IsLV95(double east, double nord)
		{
			if ((east >= 2000000) && (east < 3000000) && (nord >= 1000000) && (nord < 2000000))
				return true;
			return false;
		}

		/// <summary>
		/// Convert from sexagesimal to decimal angle
		/// </summary>
		/// <param name="deg">Degrees</param>
		/// <param name="min">Minutes</param>
		/// <param name="sec">Seconds</param>
		/// <param name="dec">Decimal angle</param>
		public static void SexToDecAngle(double deg, double min, double sec, ref double dec)
		{
			// For example, 46 deg 30 min 36 sec gives 46 + (36/60 + 30)/60 = 46.51.
			dec = deg + (((sec / 60.0) + min) / 60.0);
		}

		/// <summary>
		/// Convert angle from sexagesimal to decimal
		/// </summary>
		/// <param name="dms">Angle Sexagesimal</param>
		/// <param name="format">Format of angle input in DMS. EL = DD.MMSSsss or EM = DD.MMmmm.</param>
		/// <param name="dec">Decimal angle</param>
		public static void SexToDecAngle(double dms, string format, ref double dec)
		{
			double ang_deg = 0.0;
			double ang_min = 0.0;
			double ang_sec = 0.0;

			// Any format other than "EL" or "EM" leaves all parts at 0, so dec becomes 0. The sign
			// is split off so that the floors work on the absolute value, and reapplied at the end.
			int ang_sig = Math.Sign(dms);
			dms = Math.Abs(dms);
			if (format == "EL")
			{
				ang_deg = Math.Floor(dms);
				// For example, with 46.3036 the minutes are floor(0.3036 * 100) = 30 and the
				// seconds are (30.36 - 30) * 100, about 36. The product is rounded first: 46.30 - 46
				// is 0.29999..., whose floor would give 29 minutes and 100 seconds.
				double ang_mmss = Math.Round((dms - ang_deg) * 100.0, 9);
				ang_min = Math.Floor(ang_mmss);
				ang_sec = (ang_mmss - ang_min) * 100.0;
			}
			else if (format == "EM")
			{
				ang_deg = Math.Floor(dms);
				// For example, 46.3015 gives 30.15 minutes, so dec = 46 + 30.15/60 = 46.5025.
				ang_min = (dms - ang_deg) * 100.0;
				ang_sec = 0.0;
			}
			dec = ang_sig * (ang_deg + (ang_min / 60.0) + (ang_sec / 3600.0));
		}

		/// <summary>
		/// Convert angle from decimal to sexagesimal, 
		/// </summary>
		/// <param name="dec">Decimal angle</param>
		/// <param name="deg">Degree as decimal</param>
		/// <param name="min">Minutes as decimal</param>
		/// <param name="sec">Seconds as decimal</param>
		public static void DecToSexAngle(double dec, ref double deg, ref double min, ref double sec)
		{
			// The sign is split off so that floor and minutes work on the absolute value. The sign
			// is reapplied to degrees, minutes and seconds, so SexToDecAngle sums them back.
			int ang_sig = Math.Sign(dec);
			dec = Math.Abs(dec);

			deg = (int)Math.Floor(dec);
			// Minutes are truncated to whole numbers and the remainder goes into seconds. For
			// example, 46.51 gives 46 deg, 30 min, about 36 sec.
			min = (int)Math.Floor((dec - deg) * 60.0);
			sec = ((dec - deg) * 60.0 - min) * 60.0;
			// For example, -46.51 gives -46 deg, -30 min, about -36 sec.
			deg = deg * ang_sig;
			min = min * ang_sig;
			sec = sec * ang_sig;
		}

		/// <summary>
		/// Convert angle from decimal to sexagesimal
		/// </summary>
		/// <param name="dec">Decimal angle</param>
		/// <param name="deg">Degree as integer, e.g. 46</param>
		/// <param name="min">Minutes as decimal, e.g. 59.8092</param>
		public static void DecToSexAngle(double dec, ref double deg, ref double min)
		{
			// The cast truncates toward zero, so negative angles give negative degrees and
			// negative minutes. For example, -46.5 gives -46 deg and -30 min.
			deg = (int)dec;
			min = (dec - deg) * 60.0;
		}

		/// <summary>
		/// Convert angle from decimal to sexagesimal
		/// </summary>
		/// <param name="dec">Decimal angle</param>
		/// <param name="format">Format of angle input in DMS. EL = DD.MMSSsss or EM = DD.MMmmm.</param>
		/// <param name="dms">Angle Sexagesimal</param>
		public static void DecToSexAngle(double dec, string format, ref double dms)
		{
			// Any format other than "EL" or "EM" leaves dms unchanged.
			int ang_sig = Math.Sign(dec);
			dec = Math.Abs(dec);

			if (format == "EL")
			{
				int ang_deg = (int)Math.Floor(dec);
				int ang_min = (int)Math.Floor((dec - ang_deg) * 60.0);
				double ang_sec = ((dec - ang_deg) * 60.0 - ang_min) * 60.0;
				// Packs the angle as DD.MMSSsss. For example, 46.51 gives 46 + 30/100 + 36/10000 =
				// 46.3036; the sign applies to the whole packed value.
				dms = ang_sig * (ang_deg + ang_min / 100.0 + ang_sec / 10000.0);
			}
			else if (format == "EM")
			{
				int ang_deg = (int)Math.Floor(dec);
				double ang_min = (dec - ang_deg) * 60.0;
				// Packs the angle as DD.MMmmm. For example, 46.5025 gives 46 + 30.15/100 =
				// 46.3015.
				dms = ang_sig * (ang_deg + ang_min / 100.0);
			}
		}

		/// <summary>Convert radians to degrees</summary>
		/// <param name="rad">Convert radians to degrees</param>
		/// <returns>Value of the angle {@code a} in double decimal.</returns>
		static private double RadToDegAngle(double rad)
		{
			return rad * 180.0 / Math.PI;
		}

		/// <summary>Convert degrees to radians</summary>
		/// <param name="deg">Convert degrees to radians</param>
		/// <returns>Value of the angle {@code a} in radians</returns>
		static private double DegToRadAngle(double deg)
		{
			return deg * Math.PI / 180.0;
		}

		/// <summary>Convert radians to gons (<b>gon</b>)</summary>
		/// <param name="rad">Convert angle from radians</param>
		/// <returns>Value of the angle {@code a} in gon</returns>
		static private double RadToGonAngle(double rad)
		{
			return rad * 200.0 / Math.PI;
		}

		/// <summary>Convert gons (<b>gon</b> into radians</summary>
		/// <param name="gon">Convert angle from gon {@code gon}</param>
		/// <returns>Value of the angle {@code a} in radians</returns>
		static private double GonToRadAngle(double gon)
		{
			return gon * Math.PI / 200.0;
		}

		/// <summary>Border check that accepts no coordinates</summary>
		/// <param name="X">Coordinate north</param>
		/// <param name="Y">Coordinate east</param>
		/// <returns>Always <b>false</b></returns>
		private static bool CheckBorder(ref double X, ref double Y)
		{
			// Nothing in this file calls this method.
			return false;
		}

		/// <summary>
		/// Check if entered LV95 coordinates are in the boundary of Switzerland grid with extended boundaries (5 arcminute)
		/// </summary>
		/// <param name="east">Input coordinate east</param>
		/// <param name="north">Input coordinate north</param>
		/// <returns>True if all boundaries are ok, otherwise False</returns>
		public static bool CheckLV95(ref double east, ref double north)
		{
			// Only a point inside the Fineltra LV95 border is accepted, and that point is changed
			// in place.
			if (CFineltra.CheckBorderLV95(east, north))
			{
				// Side effect: on success, east and north are overwritten with LV03 values, so
				// callers get converted coordinates back.
				CFineltra.ComputeFineltra(ref east, ref north, CFineltra.FineltraTransformation.LV95toLV03);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Check if entered UTM 31 coordinates are in the boundary of Switzerland
		/// </summary>
		/// <param name="east">Input coordinate east</param>
		/// <param name="north">Input coordinate north</param>
		/// <returns>True if all boundaries are ok, otherwise False</returns>
		public static bool CheckUTM31(double east, double north)
		{
			// Non-short-circuit & is used; the result is the same because every operand is a plain
			// comparison.
			if ((east >= 690900) & (north >= 5043000) & (east <= 1115000) & (north <= 5347000))
				return true;
			return false;
		}

		/// <summary>
		/// Check if entered UTM 32 coordinates are in the boundary of Switzerland
		/// </summary>
		/// <param name="east">Input coordinate east</param>
		/// <param name="north">Input coordinate north</param>
		/// <returns>True if all boundaries are ok, otherwise False</returns>
		public static bool CheckUTM32(double east, double north)
		{
			// The second range accepts the same eastings with a zone prefix of 32 000 000 added,
			// for example 32 600 000.
			if (((east >= 238000) & (north >= 5037000) & (east <= 652000) & (north <= 5325000))
				| ((east >= 32238000) & (north >= 5037000) & (east <= 32652000) & (north <= 5325000)))
				return true;
			return false;
		}

		/// <summary>
		/// Check if entered ETRF93(ETRS89) coordinates are in the boundary 3D Switzerland
		/// </summary>
		/// <param name="east">Input coordinate east</param>
		/// <param name="north">Input coordinate north</param>
		/// <returns>True if all boundaries are ok, otherwise False</returns>
		public static bool CheckETRF93_3D(double east, double north)
		{
			// Despite the parameter names, the first two geocentric components are checked against
			// ranges in metres.
			if ((east >= 4197000) & (north >= 414000) & (east <= 4456000) & (north <= 845000))
				return true;
			return false;
		}

		/// <summary>
		/// Check if entered ETRF93(ETRS89) coordinates are in the boundary of Switzerland in decimal angle system
		/// </summary>
		/// <param name="east">Input coordinate east</param>
		/// <param name="north">Input coordinate north</param>
		/// <returns>True if all boundaries are ok, otherwise False</returns>
		public static bool CheckETRF93_ED(double east, double north)
		{
			// Decimal-degree box: longitude 5.55 to 11.05 and latitude 45.45 to 48.05.
			if ((east >= 5.55) & (north >= 45.45) & (east <= 11.05) & (north <= 48.05))
				return true;
			return false;
		}

		/// <summary>
		///Check if entered ETRF93(ETRS89) coordinates are in the boundary of Switzerland in gon
		/// </summary>
		/// <param name="east">Input coordinate east</param>
		/// <param name="north">Input coordinate north</param>
		/// <returns>True if all boundaries are ok, otherwise False</returns>
		public static bool CheckETRF93_EN(double east, double north)
		{
			if ((east >= 6.15) & (north >= 50.5) & (east <= 12.3) & (north <= 53.4))
				return true;
			return false;
		}

	}
}
