// STAND-IN for the outside FME Objects engine (see Api.cs): the 2D geometry classes and their FEATTEXT text form.
//   NULL ()                                  POINT (x y)               TEXT (x y "text")
//   LINE (x y, x y, ...)                     ARC (cx cy r start sweep) or ARC (cx cy rx ry rotation start sweep)
//   ELLIPSE (cx cy rx ry [rotation])         POLYGON (<LINE, ARC or PATH>)
//   PATH (<LINE or ARC>, ...)                DONUT (<outer POLYGON or ELLIPSE>, <hole>, ...)
//   MULTIPOINT / MULTICURVE / MULTIAREA / MULTITEXT / AGGREGATE (<part>, ...)
// Angles are in degrees, counter-clockwise from the x axis.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Safe.FMEObjects
{
	internal abstract class Geom : IFMEOGeometry
	{
		internal static readonly Dictionary<string, FMEOGeometryClass> Keywords = new Dictionary<string, FMEOGeometryClass>
		{
			{ "NULL", FMEOGeometryClass.e_NULL }, { "POINT", FMEOGeometryClass.e_POINT }, { "TEXT", FMEOGeometryClass.e_TEXT },
			{ "LINE", FMEOGeometryClass.e_LINE }, { "ARC", FMEOGeometryClass.e_ARC }, { "ELLIPSE", FMEOGeometryClass.e_ELLIPSE },
			{ "POLYGON", FMEOGeometryClass.e_POLYGON }, { "PATH", FMEOGeometryClass.e_PATH }, { "DONUT", FMEOGeometryClass.e_DONUT },
			{ "MULTIPOINT", FMEOGeometryClass.e_MULTI_POINT }, { "MULTICURVE", FMEOGeometryClass.e_MULTI_CURVE },
			{ "MULTIAREA", FMEOGeometryClass.e_MULTI_AREA }, { "MULTITEXT", FMEOGeometryClass.e_MULTI_TEXT },
			{ "AGGREGATE", FMEOGeometryClass.e_AGGREGATE },
		};

		public abstract FMEOGeometryClass GeometryClass { get; }
		public abstract bool AcceptGeometryVisitor(IFMEOGeometryVisitor visitor);
		internal abstract void AddVertices(List<double> xy);
		internal abstract string Body();

		/// <summary>Fills min and max with the extent of the vertices (arcs stroked); NotANumber when there are none.</summary>
		public void Bounds(IFMEOPoint min, IFMEOPoint max)
		{
			List<double> xy = new List<double>();
			AddVertices(xy);
			PointGeom lo = (PointGeom)min, hi = (PointGeom)max;
			lo.X = lo.Y = hi.X = hi.Y = FMEOUtilities.NotANumber;
			for (int i = 0; i < xy.Count; i += 2)
			{
				if (i == 0 || xy[i] < lo.X) lo.X = xy[i];
				if (i == 0 || xy[i] > hi.X) hi.X = xy[i];
				if (i == 0 || xy[i + 1] < lo.Y) lo.Y = xy[i + 1];
				if (i == 0 || xy[i + 1] > hi.Y) hi.Y = xy[i + 1];
			}
		}

		public override string ToString()
		{
			return Keywords.First(k => k.Value == GeometryClass).Key + " (" + Body() + ")";
		}

		internal static string N(params double[] values)
		{
			return string.Join(" ", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Dispose does nothing in this stub because these geometries hold only managed arrays and
		/// lists, unlike the FME Objects library, whose objects free their engine-side resources on
		/// Dispose.
		/// </summary>
		public void Dispose() { }
	}

	internal class NullGeom : Geom, IFMEONull
	{
		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_NULL; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitNull(this); }
		internal override void AddVertices(List<double> xy) { }
		internal override string Body() { return ""; }
	}

	internal class PointGeom : Geom, IFMEOPoint
	{
		public PointGeom(double x, double y) { X = x; Y = y; }
		public double X { get; internal set; }
		public double Y { get; internal set; }
		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_POINT; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitPoint(this); }
		internal override void AddVertices(List<double> xy) { xy.Add(X); xy.Add(Y); }
		internal override string Body() { return N(X, Y); }
	}

	internal class TextGeom : Geom, IFMEOText
	{
		private readonly double m_x, m_y;
		public TextGeom(double x, double y, string text) { m_x = x; m_y = y; TextString = text; }
		public string TextString { get; private set; }
		public IFMEOPoint LocationAsPoint { get { return new PointGeom(m_x, m_y); } }
		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_TEXT; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitText(this); }
		internal override void AddVertices(List<double> xy) { xy.Add(m_x); xy.Add(m_y); }
		internal override string Body() { return N(m_x, m_y) + " \"" + TextString.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }
	}

	internal class LineGeom : Geom, IFMEOLine
	{
		private readonly double[] m_xy;
		public LineGeom(IEnumerable<double> xy) { m_xy = xy.ToArray(); }
		public int NoOfPoints { get { return m_xy.Length / 2; } }

		public void GetPointsXY(double[] x, double[] y)
		{
			for (int i = 0; i < NoOfPoints; i++)
			{
				x[i] = m_xy[2 * i];
				y[i] = m_xy[2 * i + 1];
			}
		}

		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_LINE; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitLine(this); }
		internal override void AddVertices(List<double> xy) { xy.AddRange(m_xy); }
		internal override string Body()
		{
			return string.Join(", ", Enumerable.Range(0, NoOfPoints).Select(i => N(m_xy[2 * i], m_xy[2 * i + 1])));
		}
	}

	internal class ArcGeom : Geom, IFMEOArc
	{
		private readonly double[] m_p;	// cx cy rx ry rotation start sweep
		public ArcGeom(params double[] p) { m_p = p; }

		/// <summary>Strokes the arc into a line, at most 5 degrees a step.</summary>
		public IFMEOLine GetAsLine()
		{
			int steps = Math.Max(8, (int)Math.Ceiling(Math.Abs(m_p[6]) / 5.0));
			double rot = m_p[4] * Math.PI / 180.0;
			List<double> xy = new List<double>();
			for (int i = 0; i <= steps; i++)
			{
				double t = (m_p[5] + m_p[6] * i / steps) * Math.PI / 180.0;
				double ex = m_p[2] * Math.Cos(t), ey = m_p[3] * Math.Sin(t);
				xy.Add(m_p[0] + ex * Math.Cos(rot) - ey * Math.Sin(rot));
				xy.Add(m_p[1] + ex * Math.Sin(rot) + ey * Math.Cos(rot));
			}
			return new LineGeom(xy);
		}

		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_ARC; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitArc(this); }
		internal override void AddVertices(List<double> xy) { ((LineGeom)GetAsLine()).AddVertices(xy); }
		internal override string Body() { return N(m_p); }
	}

	internal class EllipseGeom : Geom, IFMEOEllipse
	{
		private readonly double[] m_p;	// cx cy rx ry rotation
		public EllipseGeom(params double[] p) { m_p = p; }
		public IFMEOArc GetBoundaryAsArc() { return new ArcGeom(m_p[0], m_p[1], m_p[2], m_p[3], m_p[4], 0, 360); }
		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_ELLIPSE; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitEllipse(this); }
		internal override void AddVertices(List<double> xy) { ((ArcGeom)GetBoundaryAsArc()).AddVertices(xy); }
		internal override string Body() { return N(m_p); }
	}

	internal class PolygonGeom : Geom, IFMEOPolygon
	{
		private readonly Geom m_boundary;
		public PolygonGeom(Geom boundary) { m_boundary = boundary; }
		public IFMEOCurve GetBoundaryAsCurve() { return (IFMEOCurve)m_boundary; }
		public override FMEOGeometryClass GeometryClass { get { return FMEOGeometryClass.e_POLYGON; } }
		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v) { return v.VisitPolygon(this); }
		internal override void AddVertices(List<double> xy) { m_boundary.AddVertices(xy); }
		internal override string Body() { return m_boundary.ToString(); }
	}

	/// <summary>Path, donut (first part the outer boundary, the rest holes), aggregate and the four collections.</summary>
	internal class PartsGeom : Geom, IFMEOPath, IFMEODonut, IFMEOAggregate, IFMEOMultiArea, IFMEOMultiCurve, IFMEOMultiPoint, IFMEOMultiText
	{
		private readonly FMEOGeometryClass m_class;
		private readonly List<Geom> m_parts;
		public PartsGeom(FMEOGeometryClass cls, List<Geom> parts) { m_class = cls; m_parts = parts; }

		public int NoOfParts { get { return m_parts.Count; } }
		public IFMEOSimpleArea OuterBoundaryAsSimpleArea { get { return (IFMEOSimpleArea)m_parts[0]; } }
		public int NoOfInnerBoundaries { get { return m_parts.Count - 1; } }
		IFMEOSimpleAreaIterator IFMEODonut.GetIterator() { return new PartIterator(m_parts.Skip(1)); }
		IFMEOSegmentIterator IFMEOPath.GetIterator() { return new PartIterator(m_parts); }
		IFMEOGeometryIterator IFMEOAggregate.GetIterator() { return new PartIterator(m_parts); }
		IFMEOAreaIterator IFMEOMultiArea.GetIterator() { return new PartIterator(m_parts); }
		IFMEOCurveIterator IFMEOMultiCurve.GetIterator() { return new PartIterator(m_parts); }
		IFMEOPointIterator IFMEOMultiPoint.GetIterator() { return new PartIterator(m_parts); }
		IFMEOTextIterator IFMEOMultiText.GetIterator() { return new PartIterator(m_parts); }

		public override FMEOGeometryClass GeometryClass { get { return m_class; } }

		public override bool AcceptGeometryVisitor(IFMEOGeometryVisitor v)
		{
			switch (m_class)
			{
				case FMEOGeometryClass.e_PATH: return v.VisitPath(this);
				case FMEOGeometryClass.e_DONUT: return v.VisitDonut(this);
				case FMEOGeometryClass.e_MULTI_AREA: return v.VisitMultiArea(this);
				case FMEOGeometryClass.e_MULTI_CURVE: return v.VisitMultiCurve(this);
				case FMEOGeometryClass.e_MULTI_POINT: return v.VisitMultiPoint(this);
				case FMEOGeometryClass.e_MULTI_TEXT: return v.VisitMultiText(this);
				default: return v.VisitAggregate(this);
			}
		}

		internal override void AddVertices(List<double> xy) { m_parts.ForEach(p => p.AddVertices(xy)); }
		internal override string Body() { return string.Join(", ", m_parts); }
	}

	internal class PartIterator : IFMEOSegmentIterator, IFMEOSimpleAreaIterator, IFMEOAreaIterator, IFMEOCurveIterator,
		IFMEOPointIterator, IFMEOTextIterator, IFMEOGeometryIterator
	{
		private readonly List<Geom> m_parts;
		private int m_at = -1;
		public PartIterator(IEnumerable<Geom> parts) { m_parts = parts.ToList(); }
		public bool Next() { return ++m_at < m_parts.Count; }
		IFMEOSegment IFMEOSegmentIterator.GetPart() { return (IFMEOSegment)m_parts[m_at]; }
		IFMEOSimpleArea IFMEOSimpleAreaIterator.GetPart() { return (IFMEOSimpleArea)m_parts[m_at]; }
		IFMEOArea IFMEOAreaIterator.GetPart() { return (IFMEOArea)m_parts[m_at]; }
		IFMEOCurve IFMEOCurveIterator.GetPart() { return (IFMEOCurve)m_parts[m_at]; }
		IFMEOPoint IFMEOPointIterator.GetPart() { return (IFMEOPoint)m_parts[m_at]; }
		IFMEOText IFMEOTextIterator.GetPart() { return (IFMEOText)m_parts[m_at]; }
		IFMEOGeometry IFMEOGeometryIterator.GetPart() { return m_parts[m_at]; }
		public void Dispose() { }
	}

	/// <summary>Reads one geometry in the text form above; throws FormatException on a mistake.</summary>
	internal class GeomParser
	{
		// The classes each composite takes as parts (none listed: any class).
		private static readonly Dictionary<FMEOGeometryClass, FMEOGeometryClass[]> s_parts = new Dictionary<FMEOGeometryClass, FMEOGeometryClass[]>
		{
			{ FMEOGeometryClass.e_POLYGON, new[] { FMEOGeometryClass.e_LINE, FMEOGeometryClass.e_ARC, FMEOGeometryClass.e_PATH } },
			{ FMEOGeometryClass.e_PATH, new[] { FMEOGeometryClass.e_LINE, FMEOGeometryClass.e_ARC } },
			{ FMEOGeometryClass.e_DONUT, new[] { FMEOGeometryClass.e_POLYGON, FMEOGeometryClass.e_ELLIPSE } },
			{ FMEOGeometryClass.e_MULTI_POINT, new[] { FMEOGeometryClass.e_POINT } },
			{ FMEOGeometryClass.e_MULTI_CURVE, new[] { FMEOGeometryClass.e_LINE, FMEOGeometryClass.e_ARC, FMEOGeometryClass.e_PATH } },
			{ FMEOGeometryClass.e_MULTI_AREA, new[] { FMEOGeometryClass.e_POLYGON, FMEOGeometryClass.e_ELLIPSE, FMEOGeometryClass.e_DONUT } },
			{ FMEOGeometryClass.e_MULTI_TEXT, new[] { FMEOGeometryClass.e_TEXT } },
			{ FMEOGeometryClass.e_AGGREGATE, new FMEOGeometryClass[0] },
		};

		private readonly string m_s;
		private int m_p;
		private GeomParser(string s) { m_s = s; }

		internal static Geom Parse(string text)
		{
			GeomParser parser = new GeomParser(text);
			Geom g = parser.Geometry();
			if (parser.Peek() != '\0')
				throw parser.Error("text after the geometry");
			return g;
		}

		private Geom Geometry()
		{
			Peek();
			int start = m_p;
			while (m_p < m_s.Length && char.IsLetter(m_s[m_p]))
				m_p++;
			string word = m_s.Substring(start, m_p - start);
			FMEOGeometryClass cls;
			if (!Geom.Keywords.TryGetValue(word, out cls))
				throw Error("unknown geometry '" + word + "'");
			Expect('(');
			Geom g;
			double[] n;
			switch (cls)
			{
				case FMEOGeometryClass.e_NULL: g = new NullGeom(); break;
				case FMEOGeometryClass.e_POINT: n = Numbers(2, 2); g = new PointGeom(n[0], n[1]); break;
				case FMEOGeometryClass.e_TEXT: n = Numbers(2, 2); g = new TextGeom(n[0], n[1], Quoted()); break;
				case FMEOGeometryClass.e_LINE:
					List<double> xy = new List<double>();
					do xy.AddRange(Numbers(2, 2)); while (Take(','));
					g = new LineGeom(xy);
					break;
				case FMEOGeometryClass.e_ARC:
					n = Numbers(5, 7);
					if (n.Length == 6)
						throw Error("ARC takes 5 or 7 numbers");
					g = n.Length == 5 ? new ArcGeom(n[0], n[1], n[2], n[2], 0, n[3], n[4]) : new ArcGeom(n);
					break;
				case FMEOGeometryClass.e_ELLIPSE:
					n = Numbers(4, 5);
					g = new EllipseGeom(n[0], n[1], n[2], n[3], n.Length == 5 ? n[4] : 0);
					break;
				default:
					List<Geom> parts = new List<Geom>();
					if (Peek() != ')')
						do parts.Add(Geometry()); while (Take(','));
					FMEOGeometryClass[] allowed = s_parts[cls];
					Geom wrong = parts.FirstOrDefault(p => allowed.Length > 0 && !allowed.Contains(p.GeometryClass));
					if (wrong != null)
						throw Error(word + " cannot hold " + wrong.ToString().Split(' ')[0]);
					if (parts.Count == 0 && (cls == FMEOGeometryClass.e_PATH || cls == FMEOGeometryClass.e_DONUT) || cls == FMEOGeometryClass.e_POLYGON && parts.Count != 1)
						throw Error(word + " has the wrong number of parts");
					g = cls == FMEOGeometryClass.e_POLYGON ? (Geom)new PolygonGeom(parts[0]) : new PartsGeom(cls, parts);
					break;
			}
			Expect(')');
			return g;
		}

		private double[] Numbers(int min, int max)
		{
			List<double> values = new List<double>();
			while (values.Count < max && "+-.0123456789".IndexOf(Peek()) >= 0)
			{
				int start = m_p;
				while (m_p < m_s.Length && "+-.0123456789eE".IndexOf(m_s[m_p]) >= 0)
					m_p++;
				double d;
				if (!double.TryParse(m_s.Substring(start, m_p - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					throw Error("bad number '" + m_s.Substring(start, m_p - start) + "'");
				values.Add(d);
			}
			if (values.Count < min)
				throw Error("expected a number");
			return values.ToArray();
		}

		private string Quoted()
		{
			Expect('"');
			StringBuilder sb = new StringBuilder();
			while (m_p < m_s.Length && m_s[m_p] != '"')
			{
				if (m_s[m_p] == '\\' && m_p + 1 < m_s.Length)
					m_p++;
				sb.Append(m_s[m_p++]);
			}
			if (m_p++ >= m_s.Length)
				throw Error("unclosed text");
			return sb.ToString();
		}

		/// <summary>The next character after blanks, or '\0' at the end.</summary>
		private char Peek()
		{
			while (m_p < m_s.Length && char.IsWhiteSpace(m_s[m_p]))
				m_p++;
			return m_p < m_s.Length ? m_s[m_p] : '\0';
		}

		private bool Take(char c)
		{
			if (Peek() != c)
				return false;
			m_p++;
			return true;
		}

		private void Expect(char c)
		{
			if (!Take(c))
				throw Error("expected '" + c + "'");
		}

		private FormatException Error(string what)
		{
			return new FormatException(what + " at column " + (m_p + 1));
		}
	}
}
