/*
 * Main picks a handler by the first argument, and each handler reads its operands from fixed
 * argument positions. Numbers are parsed with D and printed with F, both in the invariant culture,
 * so a decimal point is expected whatever the machine's locale. A missing operand or a bad number
 * throws inside the handler; Main catches every exception, prints its type and message and returns
 * 2. An unknown verb prints the usage and returns 1, and success returns 0. Angles are typed in
 * degrees, turned into radians with Rad before calling CGlobalTransformation or NTv2, and turned
 * back for printing. Values passed by ref are overwritten with the result, so the same variables
 * are printed after each call.
 */
using System;
using System.Globalization;
using dortavel.geodesy.chgeo.v04r;
using dortavel.geodesy.chgeo.v98r;
using dortavel.geodesy.fineltra;
using dortavel.geodesy.gpsref;
using dortavel.geodesy.grid;
using dortavel.geodesy.htrans;

namespace GeodesyExample
{
    /// <summary>
    /// Calls the geodesy library as a caller would, one verb per part of the library, on numbers typed on
    /// the command line, and prints the result. The datasets come from the "datasets" folder beside
    /// the library (or, with DATASETS.XML beside it, from the resources assembly).
    /// </summary>
    internal static class Program
    {
        private const string Usage =
@"usage: GeodesyExample <verb> ...   (numbers with a decimal point; angles in degrees)
  fineltra lv03tolv95|lv95tolv03 E N            CFineltra, bundled CHENyx06 network
  fineltra convert in.dat out.bin               CFineltra.convertAsciiToBinaryBin
  fineltraext lv03tolv95|lv95tolv03 E N [net]   CFineltraExt on CHENyx06 or a .dat/.bin network
  fineltraext convert in.dat out.bin            CFineltraExt.ConvertAsciiToBinaryBin
  fineltraext index net out.sidx                CFineltraExt.BuildSpatialIndexFile
  htrans ln02tolhn95|lhn95toln02 H E N          CHtrans (E N in LV03 or LV95)
  geoid chgeo04|chgeo98 toellipsoid|fromellipsoid|quote H E N
  gpsref <ProjectionChange> E N H               CGPSref.ComputeGPSref, e.g. WGS84GeographicDeg_to_LV95
  gpsref dectosex A | sextodec A EL|EM | sextodec D M S
  gpsref region E N                             the CGPSref and CFineltra region checks
  global tobessel|tochtrf X Y Z                 datum shift
  global toxyz LAT LON H bessel|wgs84|grs80     geographic to geocentric
  global tolatlon X Y Z bessel|wgs84|grs80      geocentric to geographic
  global project LAT LON                        Bessel geographic to LV95
  global unproject E N                          LV95 (or LV03, approximate) to Bessel geographic
  ntv2 grid.gsb forward|reverse LON LAT         NTv2 grid shift
  ntv2 grid.gsb info | xyz SUBGRID out.txt
";

        private static int Main(string[] args)
        {
            try
            {
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "fineltra": Fineltra(args); break;
                    case "fineltraext": FineltraExt(args); break;
                    case "htrans": Htrans(args); break;
                    case "geoid": Geoid(args); break;
                    case "gpsref": GpsRef(args); break;
                    case "global": Global(args); break;
                    case "ntv2": Ntv2(args); break;
                    default: Console.Write(Usage); return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Only the type name and message are printed, so a missing operand shows as
                // "error: IndexOutOfRangeException: ..." with exit code 2.
                Console.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
                return 2;
            }
        }

        private static double D(string s)
        {
            // The invariant culture makes "46.95" parse the same on every machine. Its default
            // number style also accepts a comma as a thousands separator, so "46,95" is read as
            // 4695 rather than rejected.
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string F(double v, int decimals)
        {
            // The "F" format fixes the count of decimals and rounds the rest: F(12.3, 3) gives
            // "12.300".
            return v.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        private static void Fineltra(string[] a)
        {
            // "convert" takes the input and output file names in a[2] and a[3]; any other word is
            // read as a direction, with E and N in a[2] and a[3].
            if (a[1] == "convert")
            {
                int code = CFineltra.convertAsciiToBinaryBin(a[2], a[3]);
                Console.WriteLine("convertAsciiToBinaryBin returned " + code + (code == 0 ? " (written " + a[3] + ")" : ""));
                return;
            }
            double e = D(a[2]), n = D(a[3]);
            // Only the exact word "lv95tolv03" selects LV95toLV03; every other word, a misspelt
            // one included, runs LV03toLV95.
            bool inside = new CFineltra().computeFineltra(ref e, ref n, a[1] == "lv95tolv03"
                ? CFineltra.FineltraTransformation.LV95toLV03 : CFineltra.FineltraTransformation.LV03toLV95);
            // e and n now hold the transformed values; the returned flag only decides whether the
            // note about the network is appended.
            Console.WriteLine(F(e, 4) + " " + F(n, 4) + (inside ? "" : "   (outside the network: false origin only)"));
        }

        private static void FineltraExt(string[] a)
        {
            if (a[1] == "convert")
            {
                CFineltraExt.ConvertAsciiToBinaryBin(a[2], a[3]);
                Console.WriteLine("written " + a[3]);
                return;
            }
            object[] summary = null;
            // The network name comes from a[2] for index and from the optional a[4] for a
            // transformation, with CHENyx06 when a[4] is absent.
            string net = a[1] == "index" ? a[2] : (a.Length > 4 ? a[4] : "CHENyx06");
            // The code reads six summary entries by position: four doubles printed as the LV03
            // extent, the triangle count and a DateTime. Each double and the DateTime are unboxed
            // by cast, so an entry of another type throws InvalidCastException.
            CFineltraExt.LoadDataset(net, ref summary);
            Console.WriteLine("dataset " + net + ": LV03 " + F((double)summary[0], 3) + " " + F((double)summary[1], 3) + " to "
                + F((double)summary[2], 3) + " " + F((double)summary[3], 3) + ", " + summary[4] + " triangles, "
                + ((DateTime)summary[5]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            if (a[1] == "index")
            {
                // The index is built after the network named in a[2] has been loaded above.
                // GetSpatialIndex then fills y0, x0, dimy, dimx and cell, of which only the
                // dimensions and the cell size are printed.
                CFineltraExt.BuildSpatialIndexFile(a[3]);
                double y0 = 0, x0 = 0, cell = 0;
                int dimy = 0, dimx = 0;
                CFineltraExt.GetSpatialIndex(ref y0, ref x0, ref dimy, ref dimx, ref cell);
                Console.WriteLine("written " + a[3] + ": " + dimx + " x " + dimy + " cells of " + F(cell, 0) + " m");
                return;
            }
            double e = D(a[2]), n = D(a[3]);
            // The flag is true for every direction word except "lv95tolv03", matching the LV03 to
            // LV95 default of the Fineltra verb.
            new CFineltraExt().computeFineltra(ref e, ref n, a[1] != "lv95tolv03");
            Console.WriteLine(F(e, 4) + " " + F(n, 4));
        }

        private static void Htrans(string[] a)
        {
            double h = D(a[2]);
            // The height from a[2] is changed in place; E and N from a[3] and a[4] are passed by
            // value and stay as typed.
            new CHtrans().computeHtrans(ref h, D(a[3]), D(a[4]), a[1] == "lhn95toln02"
                ? CHtrans.HeightTransformation.LHN95toLN02 : CHtrans.HeightTransformation.LN02toLHN95);
            Console.WriteLine(F(h, 4));
        }

        private static void Geoid(string[] a)
        {
            double h = D(a[3]), e = D(a[4]), n = D(a[5]), undulation;
            // Only "chgeo98" selects CGeoid98; any other model word, not just chgeo04, uses
            // CGeoid.
            if (a[1] == "chgeo98")
            {
                // In both branches any direction word other than toellipsoid and fromellipsoid,
                // such as quote, selects ComputeQuoteOnly.
                undulation = new CGeoid98().computeGeoid(ref h, e, n, a[2] == "toellipsoid" ? CGeoid98.HeightTransformation.CHGeo98toEllipsoid
                    : a[2] == "fromellipsoid" ? CGeoid98.HeightTransformation.EllipsoidtoCHGeo98 : CGeoid98.HeightTransformation.ComputeQuoteOnly);
            }
            else
            {
                undulation = new CGeoid().computeGeoid(ref h, e, n, a[2] == "toellipsoid" ? CGeoid.HeightTransformation.LHN95toEllipsoid
                    : a[2] == "fromellipsoid" ? CGeoid.HeightTransformation.EllipsoidtoLHN95 : CGeoid.HeightTransformation.ComputeQuoteOnly);
            }
            Console.WriteLine("N " + F(undulation, 4) + "  height " + F(h, 4));
        }

        private static void GpsRef(string[] a)
        {
            if (a[1] == "dectosex")
            {
                double deg = 0, min = 0, sec = 0, dms = 0, dm = 0;
                CGPSref.DecToSexAngle(D(a[2]), ref deg, ref min, ref sec);
                Console.WriteLine("deg " + F(deg, 0) + " min " + F(min, 0) + " sec " + F(sec, 4));
                CGPSref.DecToSexAngle(D(a[2]), ref deg, ref min);
                Console.WriteLine("deg " + F(deg, 0) + " min " + F(min, 6));
                CGPSref.DecToSexAngle(D(a[2]), "EL", ref dms);
                CGPSref.DecToSexAngle(D(a[2]), "EM", ref dm);
                Console.WriteLine("EL (DD.MMSSsss) " + F(dms, 8) + "  EM (DD.MMmmm) " + F(dm, 8));
                return;
            }
            if (a[1] == "sextodec")
            {
                double dec = 0;
                // Five or more arguments mean degrees, minutes and seconds in a[2] to a[4].
                // Otherwise a[2] is a packed value and a[3] names its form, EL or EM.
                if (a.Length > 4)
                    CGPSref.SexToDecAngle(D(a[2]), D(a[3]), D(a[4]), ref dec);
                else
                    CGPSref.SexToDecAngle(D(a[2]), a[3], ref dec);
                Console.WriteLine(F(dec, 8));
                return;
            }
            if (a[1] == "region")
            {
                double e = D(a[2]), n = D(a[3]);
                Console.WriteLine("UTM31 " + CGPSref.CheckUTM31(e, n) + "  UTM32 " + CGPSref.CheckUTM32(e, n)
                    + "  ETRF93_3D " + CGPSref.CheckETRF93_3D(e, n) + "  ETRF93_ED " + CGPSref.CheckETRF93_ED(e, n)
                    + "  ETRF93_EN " + CGPSref.CheckETRF93_EN(e, n));
                Console.WriteLine("CFineltra LV03 " + CFineltra.CheckBorderLV03(e, n) + "  LV03ZI " + CFineltra.CheckBorderLV03ZI(e, n)
                    + "  LV95 " + CFineltra.CheckBorderLV95(e, n));
                // CheckLV95 runs last because it takes e and n by ref and the line below reads
                // them afterwards as LV03. The checks above must see the coordinates as typed.
                bool lv95 = CGPSref.CheckLV95(ref e, ref n);
                Console.WriteLine("LV95 " + lv95 + (lv95 ? " (as LV03: " + F(e, 4) + " " + F(n, 4) + ")" : ""));
                return;
            }
            // Enum.Parse ignores case here, so wgs84geographicdeg_to_lv95 also works; an unknown
            // name throws ArgumentException and ends as exit code 2.
            CGPSref.ProjectionChange change = (CGPSref.ProjectionChange)Enum.Parse(typeof(CGPSref.ProjectionChange), a[1], true);
            double east = D(a[2]), north = D(a[3]), height = D(a[4]);
            CGPSref.ComputeGPSref(ref east, ref north, ref height, change);
            // Four decimals are printed when the change's numeric value is above zero or its name
            // ends in Geocentric, nine otherwise; the height always gets four.
            int decimals = change > 0 || change.ToString().EndsWith("Geocentric") ? 4 : 9;
            Console.WriteLine(F(east, decimals) + " " + F(north, decimals) + " " + F(height, 4));
        }

        private static void Global(string[] a)
        {
            // Degrees times Rad give radians: 46.95 degrees becomes about 0.81943.
            const double Rad = Math.PI / 180.0;
            double x = 0, y = 0, z = 0, lat = 0, lon = 0, h = 0;
            switch (a[1])
            {
                case "tobessel":
                case "tochtrf":
                    x = D(a[2]); y = D(a[3]); z = D(a[4]);
                    if (a[1] == "tobessel")
                        CGlobalTransformation.ChtrfTo1903Plus(ref x, ref y, ref z);
                    else
                        CGlobalTransformation.Plus1903ToChtrf(ref x, ref y, ref z);
                    Console.WriteLine(F(x, 4) + " " + F(y, 4) + " " + F(z, 4));
                    break;
                case "toxyz":
                    CGlobalTransformation.GeographicToGeocentric(D(a[2]) * Rad, D(a[3]) * Rad, D(a[4]), a[5], ref x, ref y, ref z);
                    Console.WriteLine(F(x, 4) + " " + F(y, 4) + " " + F(z, 4));
                    break;
                case "tolatlon":
                    // Both methods run on the same input and write into the same lat, lon and h,
                    // so each result is printed before the next call overwrites it. The project
                    // case below does the same with x and y.
                    CGlobalTransformation.GeocentricToGeographic(D(a[2]), D(a[3]), D(a[4]), a[5], ref lat, ref lon, ref h);
                    Console.WriteLine(F(lat / Rad, 9) + " " + F(lon / Rad, 9) + " " + F(h, 4));
                    CGlobalTransformation.GeocentricToGeographic_Gruenig(D(a[2]), D(a[3]), D(a[4]), a[5], ref lat, ref lon, ref h);
                    Console.WriteLine(F(lat / Rad, 9) + " " + F(lon / Rad, 9) + " " + F(h, 4) + "   (Gruenig)");
                    break;
                case "project":
                    CGlobalTransformation.GeographicToSwissLV95(D(a[2]) * Rad, D(a[3]) * Rad, ref x, ref y);
                    Console.WriteLine(F(x, 4) + " " + F(y, 4));
                    CGlobalTransformation.SwissProjection_Approx_Gruenig(D(a[2]) * Rad, D(a[3]) * Rad, ref x, ref y);
                    Console.WriteLine(F(x, 4) + " " + F(y, 4) + "   (approximate)");
                    break;
                case "unproject":
                    // An easting of 2000000 or more is taken as LV95 and anything smaller as LV03:
                    // 2600000 takes the first branch, 600000 the second.
                    if (D(a[2]) >= 2000000)
                    {
                        CGlobalTransformation.SwissLV95ToGeographic(D(a[2]), D(a[3]), ref lat, ref lon);
                        Console.WriteLine(F(lat / Rad, 9) + " " + F(lon / Rad, 9));
                        CGlobalTransformation.InverseSwissProjectionLV95_Approx_Gruenig(D(a[2]), D(a[3]), ref lat, ref lon);
                    }
                    else
                    {
                        CGlobalTransformation.InverseSwissProjectionLV03_Approx_Gruenig(D(a[2]), D(a[3]), ref lat, ref lon);
                    }
                    // In both branches lat and lon now hold the approximate method's result, which
                    // is what this line prints.
                    Console.WriteLine(F(lat / Rad, 9) + " " + F(lon / Rad, 9) + "   (approximate)");
                    break;
                default:
                    // An unknown sub-verb prints the usage from here and returns normally, so Main
                    // still returns 0.
                    Console.Write(Usage);
                    break;
            }
        }

        private static void Ntv2(string[] a)
        {
            NTv2 grid = new NTv2(a[1]);
            if (a[2] == "info")
            {
                int code = grid.ReadData();
                Console.WriteLine("ReadData returned " + code);
                if (code == 0)
                    Console.WriteLine(grid.GetVersion() + " " + grid.GetSystemF() + " -> " + grid.GetSystemT() + "  ellipsoids "
                        + F(grid.GetMajorF(), 3) + "/" + F(grid.GetMinorF(), 3) + " -> " + F(grid.GetMajorT(), 3) + "/" + F(grid.GetMinorT(), 3));
                return;
            }
            if (a[2] == "xyz")
            {
                grid.ToXYZ(int.Parse(a[3], CultureInfo.InvariantCulture), a[4]);
                Console.WriteLine("written " + a[4]);
                return;
            }
            const double Rad = Math.PI / 180.0;
            double lon = D(a[3]) * Rad, lat = D(a[4]) * Rad;
            // The direction flag is 1 for the word reverse and 0 for anything else, so a misspelt
            // direction runs forward.
            int result = grid.ComputeTransformation(ref lon, ref lat, a[2] == "reverse" ? 1 : 0);
            // The shift is the change in degrees times 3600, printed in arc seconds: a change of
            // 0.001 degree shows as 3.6000".
            Console.WriteLine(F(lon / Rad, 9) + " " + F(lat / Rad, 9) + "   (returned " + result + ", shift "
                + F((lon / Rad - D(a[3])) * 3600, 4) + "\" " + F((lat / Rad - D(a[4])) * 3600, 4) + "\")");
        }
    }
}
