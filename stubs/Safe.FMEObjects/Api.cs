// STAND-IN: this assembly is not the outside FME Objects engine. It replaces it so that DataInspector
// builds and runs here. It holds only the types and members DataInspector calls, written from those callers, and reads
// and writes one plain text dataset format of its own (FEATTEXT, see TextFormat.cs).
using System;
using System.Collections.Specialized;

namespace Safe.FMEObjects
{
	public static class FMEObjects
	{
		public static IFMEOSession CreateSession()
		{
			return new Session();
		}
	}

	public class FMEOException : Exception
	{
		private readonly int m_number;

		public FMEOException(string message, int number) : base(message)
		{
			m_number = number;
		}

		public string FmeErrorMessage { get { return Message; } }
		public string FmeStackTrace { get { return StackTrace ?? ""; } }
		public int FmeErrorNumber { get { return m_number; } }
	}

	public class FMEOFormatInfo
	{
		public string Format { get; set; }
		public string Dataset { get; set; }
	}

	public static class FMEOUtilities
	{
		/// <summary>What Bounds reports for a geometry without coordinates.</summary>
		public static readonly double NotANumber = double.NaN;
	}

	public enum FMEOMessageLevel
	{
		FME_WARN,
		FME_ERROR
	}

	public enum FMEOGeometryClass
	{
		e_NULL, e_POINT, e_TEXT, e_LINE, e_ARC, e_PATH, e_POLYGON, e_ELLIPSE, e_DONUT, e_AGGREGATE,
		e_MULTI_AREA, e_MULTI_CURVE, e_MULTI_POINT, e_MULTI_TEXT, e_COMPOSITE_SOLID, e_CSG_SOLID, e_BOX,
		e_BREP_SOLID, e_EXTRUSION, e_COMPOSITE_SURFACE, e_FACE, e_RECTANGLE_FACE, e_TRIANGLE_FAN,
		e_TRIANGLE_STRIP, e_MULTI_SURFACE, e_MULTI_SOLID
	}

	public interface IFMEOSession : IDisposable
	{
		void Init(StringCollection nameValuePairs);
		IFMEOLogFile LogFile();
		IFMEODialog CreateDialogBox();
		IFMEOReader CreateReader(string format, bool reserved, StringCollection directives);
		IFMEOWriter CreateWriter(string format, StringCollection directives);
		IFMEOFeature CreateFeature();
		IFMEOFeatureVectorOnDisk CreateFeatureVectorOnDisk(int maxInMemory);
		IFMEORectangle CreateRectangle(double minX, double maxX, double minY, double maxY);
		IFMEOGeometryTools GeometryTools();
		IFMEOCoordSysManager CoordinateSystemManager();
		void GetProperties(string category, StringCollection properties);
	}

	public interface IFMEOGeometryTools
	{
		IFMEOPoint CreatePoint();
	}

	public interface IFMEOCoordSysManager
	{
		void GetCoordinateSystem(string name, StringCollection properties);
	}

	public interface IFMEOLogFile : IDisposable
	{
		void SetFileName(string fileName, bool append);
		void LogMessageString(string message, FMEOMessageLevel level);
		void LogFeature(IFMEOFeature feature);
	}

	public interface IFMEODialog : IDisposable
	{
		void SetParentWindow(IntPtr window);
		bool SourcePrompt(string format, string dataset, FMEOFormatInfo info, StringCollection directives);
		bool DestinationPrompt(string format, string dataset, FMEOFormatInfo info, StringCollection directives);
		void About(string applicationName);
	}

	public interface IFMEOReader : IDisposable
	{
		void Open(string dataset, StringCollection parameters);
		bool ReadSchema(IFMEOFeature feature);
		bool Read(IFMEOFeature feature);
		void Close();
	}

	public interface IFMEOWriter : IDisposable
	{
		void Open(string dataset, StringCollection parameters);
		void AddSchema(IFMEOFeature feature);
		void Write(IFMEOFeature feature);
		void Close();
	}

	public interface IFMEOFeature : IDisposable
	{
		string FeatureType { get; }
		string CoordinateSystem { get; }
		IFMEOGeometry GetGeometry();
		void Clone(IFMEOFeature target);
		void GetAllAttributeNames(StringCollection names);
		string GetStringAttribute(string name);
		bool AttributeExists(string name);
	}

	public interface IFMEOFeatureVectorOnDisk : IDisposable
	{
		int Count { get; }
		IFMEOFeature GetAt(int index);
		void Append(IFMEOFeature feature);
		void Clear();
	}

	public interface IFMEORectangle : IDisposable
	{
		double MinX { get; set; }
		double MaxX { get; set; }
		double MinY { get; set; }
		double MaxY { get; set; }
		void Union(IFMEORectangle other);
	}

	// Geometry. The 2D classes are made by the FEATTEXT reader; the solid, surface, mesh, oriented arc
	// and clothoid interfaces exist only because RenderingVisitor names them.
	public interface IFMEOGeometry : IDisposable
	{
		FMEOGeometryClass GeometryClass { get; }
		void Bounds(IFMEOPoint min, IFMEOPoint max);
		bool AcceptGeometryVisitor(IFMEOGeometryVisitor visitor);
	}

	public interface IFMEONull : IFMEOGeometry { }
	public interface IFMEOPoint : IFMEOGeometry { double X { get; } double Y { get; } }
	public interface IFMEOText : IFMEOGeometry { string TextString { get; } IFMEOPoint LocationAsPoint { get; } }
	public interface IFMEOCurve : IFMEOGeometry { }
	public interface IFMEOSegment : IFMEOCurve { }
	public interface IFMEOLine : IFMEOSegment { int NoOfPoints { get; } void GetPointsXY(double[] x, double[] y); }
	public interface IFMEOArc : IFMEOSegment { IFMEOLine GetAsLine(); }
	public interface IFMEOOrientedArc : IFMEOSegment { IFMEOLine GetAsLine(); }
	public interface IFMEOClothoid : IFMEOSegment { IFMEOLine GetAsLine(); }
	public interface IFMEOPath : IFMEOCurve { int NoOfParts { get; } IFMEOSegmentIterator GetIterator(); }
	public interface IFMEOArea : IFMEOGeometry { }
	public interface IFMEOSimpleArea : IFMEOArea { }
	public interface IFMEOPolygon : IFMEOSimpleArea { IFMEOCurve GetBoundaryAsCurve(); }
	public interface IFMEOEllipse : IFMEOSimpleArea { IFMEOArc GetBoundaryAsArc(); }
	public interface IFMEODonut : IFMEOArea
	{
		IFMEOSimpleArea OuterBoundaryAsSimpleArea { get; }
		int NoOfInnerBoundaries { get; }
		IFMEOSimpleAreaIterator GetIterator();
	}
	public interface IFMEOAggregate : IFMEOGeometry { int NoOfParts { get; } IFMEOGeometryIterator GetIterator(); }
	public interface IFMEOMultiArea : IFMEOGeometry { int NoOfParts { get; } IFMEOAreaIterator GetIterator(); }
	public interface IFMEOMultiCurve : IFMEOGeometry { int NoOfParts { get; } IFMEOCurveIterator GetIterator(); }
	public interface IFMEOMultiPoint : IFMEOGeometry { int NoOfParts { get; } IFMEOPointIterator GetIterator(); }
	public interface IFMEOMultiText : IFMEOGeometry { int NoOfParts { get; } IFMEOTextIterator GetIterator(); }
	public interface IFMEOCompositeSolid : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOCSGSolid : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOBox : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOExtrusion : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOBRepSolid : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOCompositeSurface : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOFace : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEORectangleFace : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOTriangleFan : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOTriangleStrip : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOMultiSurface : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOMultiSolid : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }
	public interface IFMEOMesh : IFMEOGeometry { IFMEOMultiCurve AsWireframe { get; } }

	// Each iterator is used as: while (it.Next()) { part = it.GetPart(); }
	public interface IFMEOSegmentIterator : IDisposable { bool Next(); IFMEOSegment GetPart(); }
	public interface IFMEOSimpleAreaIterator : IDisposable { bool Next(); IFMEOSimpleArea GetPart(); }
	public interface IFMEOAreaIterator : IDisposable { bool Next(); IFMEOArea GetPart(); }
	public interface IFMEOCurveIterator : IDisposable { bool Next(); IFMEOCurve GetPart(); }
	public interface IFMEOPointIterator : IDisposable { bool Next(); IFMEOPoint GetPart(); }
	public interface IFMEOTextIterator : IDisposable { bool Next(); IFMEOText GetPart(); }
	public interface IFMEOGeometryIterator : IDisposable { bool Next(); IFMEOGeometry GetPart(); }

	public interface IFMEOGeometryVisitor
	{
		int Version { get; }
		bool VisitNull(IFMEONull g);
		bool VisitPoint(IFMEOPoint g);
		bool VisitText(IFMEOText g);
		bool VisitLine(IFMEOLine g);
		bool VisitArc(IFMEOArc g);
		bool VisitPath(IFMEOPath g);
		bool VisitPolygon(IFMEOPolygon g);
		bool VisitEllipse(IFMEOEllipse g);
		bool VisitDonut(IFMEODonut g);
		bool VisitMultiArea(IFMEOMultiArea g);
		bool VisitMultiCurve(IFMEOMultiCurve g);
		bool VisitMultiPoint(IFMEOMultiPoint g);
		bool VisitMultiText(IFMEOMultiText g);
		bool VisitAggregate(IFMEOAggregate g);
		bool VisitCompositeSolid(IFMEOCompositeSolid g);
		bool VisitCSGSolid(IFMEOCSGSolid g);
		bool VisitBox(IFMEOBox g);
		bool VisitExtrusion(IFMEOExtrusion g);
		bool VisitBRepSolid(IFMEOBRepSolid g);
		bool VisitCompositeSurface(IFMEOCompositeSurface g);
		bool VisitFace(IFMEOFace g);
		bool VisitRectangleFace(IFMEORectangleFace g);
		bool VisitTriangleFan(IFMEOTriangleFan g);
		bool VisitTriangleStrip(IFMEOTriangleStrip g);
		bool VisitMultiSurface(IFMEOMultiSurface g);
		bool VisitMultiSolid(IFMEOMultiSolid g);
		bool VisitMesh(IFMEOMesh g);
		bool VisitOrientedArc(IFMEOOrientedArc g);
		bool VisitClothoid(IFMEOClothoid g);
	}
}
