using System;
using Safe.FMEObjects;
using System.Drawing;

namespace DataInspector
{
	internal class RenderingVisitor : IFMEOGeometryVisitor
	{
		//Windows GDI only allows specification of pen widths in pixel units. 
		//For points, to match the size of a pen of width '1', a small 
		//ellipse is filled.

		/// <summary>
		/// A drawing font.  Needed for drawing TEXT geometries.
		/// </summary>
		static private readonly Font m_kFont = new Font (new FontFamily ("Times New Roman"), 1);

		/// <summary>
		/// The brush used to paint point and text geometries. 
		/// </summary>
		private Brush m_Brush;
		/// <summary>
		/// The pen used to paint all other geometries. 
		/// </summary>
		private Pen m_Pen;
		/// <summary>
		/// The drawing graphics. 
		/// </summary>
		private Graphics m_graphics;
		private ViewPort m_viewPort;

		/// <summary>
		/// Constructor for the RenderingVisitor class.
		/// </summary>
		/// <param name="graphics">the graphics to draw on.</param>
		/// <param name="viewport">the viewport mapping ground to screen coordinates.</param>
		public RenderingVisitor (Graphics graphics, ViewPort viewport)
		{
			m_graphics = graphics;
			m_viewPort = viewport;
			m_Brush = Brushes.Black;
			m_Pen = Pens.Black;
		}
		/// <summary>
		/// Set the drawing color of the rendering visitor
		/// </summary>
		/// <param name="drawingColor">the drawing color to set</param>
		public void SetDrawingColor (Color drawingColor)
		{
			// The brush and pen of an earlier colour are this visitor's own; the initial black ones are shared.
			if (m_Pen != Pens.Black)
			{
				m_Brush.Dispose();
				m_Pen.Dispose();
			}
			// Set brush for points and text
			m_Brush = new SolidBrush (drawingColor);
			// Set pen for all other geometries
			m_Pen = new Pen (drawingColor);
		}

		/// <summary>
		/// The visitor interface version number.
		/// </summary>
		public int Version
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Null is no-op.
		/// </summary>
		public bool VisitNull (IFMEONull fmeNull)
		{
			return true;
		}
		/// <summary>Renders the point,
		/// using the viewport to transform from ground to screen coordinates.
		/// </summary>
		public bool VisitPoint (IFMEOPoint point)
		{
			int xScreen = m_viewPort.GroundToScreenX (point.X);
			int yScreen = m_viewPort.GroundToScreenY (point.Y);
			m_graphics.FillEllipse (m_Brush, xScreen, yScreen, 1, 1);
			return true;
		}

		/// <summary>
		/// Renders the text by writing a string at its location.
		/// </summary>
		public bool VisitText (IFMEOText text)
		{
			string sText = text.TextString;
			if (sText.Length > 0)
			{
				IFMEOPoint ptGround = text.LocationAsPoint;
				int xScreen = m_viewPort.GroundToScreenX (ptGround.X);
				int yScreen = m_viewPort.GroundToScreenY (ptGround.Y);
				m_graphics.DrawString (sText, m_kFont, m_Brush, new Point (xScreen, yScreen));

				ptGround.Dispose();
			}
			return true;
		}

		/// <summary>
		/// Renders the line by transforming all the points to screen coordinates,
		/// and drawing the line thus created.
		/// </summary>
		public bool VisitLine (IFMEOLine line)
		{
			int nNumPointsInGeometry = line.NoOfPoints;
			if (nNumPointsInGeometry > 0)
			{
				double[] pointsGroundX = new double[nNumPointsInGeometry];
				double[] pointsGroundY = new double[nNumPointsInGeometry];

				line.GetPointsXY (pointsGroundX, pointsGroundY);

				int[] pointsScreenX = new int[nNumPointsInGeometry];
				int[] pointsScreenY = new int[nNumPointsInGeometry];

				for (int i = 0; i < nNumPointsInGeometry; i++)
				{
					pointsScreenX [i] = m_viewPort.GroundToScreenX (pointsGroundX [i]);
					pointsScreenY [i] = m_viewPort.GroundToScreenY (pointsGroundY [i]);
				}
				//Windows GDI Graphics object treats a polyline with only one point 
				//as having zero points.
				if (nNumPointsInGeometry == 1)
					m_graphics.FillEllipse (m_Brush, pointsScreenX [0], pointsScreenY [0], 1, 1);
				else
				{
					for (int i = 0; (i + 1) < nNumPointsInGeometry; i++)
					{
						m_graphics.DrawLine (m_Pen, pointsScreenX [i], pointsScreenY [i], pointsScreenX [i + 1], pointsScreenY [i + 1]);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the arc by converting it to a line and then
		/// letting the line code do the rendering.
		/// </summary>
		public bool VisitArc (IFMEOArc arc)
		{
			IFMEOLine fmeoLine = arc.GetAsLine();
			fmeoLine.AcceptGeometryVisitor (this);
			fmeoLine.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the path by looping over its IFMEOSegments and rendering them.
		/// </summary>
		public bool VisitPath (IFMEOPath path)
		{
			if (path.NoOfParts > 0)
			{
				using (IFMEOSegmentIterator segIter = path.GetIterator ())
				{
					while (segIter.Next ())
					{
						IFMEOSegment segment = segIter.GetPart ();
						segment.AcceptGeometryVisitor (this);
						segment.Dispose();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the polygon by converting its boundary
		/// to a curve, and letting the curve render the polygon.
		/// </summary>
		public bool VisitPolygon (IFMEOPolygon polygon)
		{
			IFMEOCurve curve = polygon.GetBoundaryAsCurve ();
			curve.AcceptGeometryVisitor (this);
			curve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders an ellipse by converting it to an arc,
		/// and letting arc-rendering code handle the drawing.
		/// </summary>
		public bool VisitEllipse (IFMEOEllipse ellipse)
		{
			IFMEOArc fmeoArc = ellipse.GetBoundaryAsArc ();
			fmeoArc.AcceptGeometryVisitor (this);
			fmeoArc.Dispose();
			return true;
		}


		/// <summary>
		/// Renders the donut, by getting its simple area outer boundary
		/// and rendering it. Then, if the donut has holes (inner boundaries), 
		/// it renders each of those as well.
		/// </summary>
		public bool VisitDonut (IFMEODonut donut)
		{
			// draw the outer boundary
			IFMEOSimpleArea outerBoundary = donut.OuterBoundaryAsSimpleArea;
			outerBoundary.AcceptGeometryVisitor (this);
			// draw any inner boundaries
			if (donut.NoOfInnerBoundaries > 0)
			{
				using (IFMEOSimpleAreaIterator saIter = donut.GetIterator ())
				{
					while (saIter.Next ())
					{
						IFMEOSimpleArea area = saIter.GetPart ();
						//draw the hole in the donut
						area.AcceptGeometryVisitor (this);
						area.Dispose();
					}
				}
			}
			outerBoundary.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the multiArea by traversing its areas and rendering them.
		/// </summary>
		public bool VisitMultiArea (IFMEOMultiArea multiArea)
		{
			if (multiArea.NoOfParts > 0)
			{
				using (IFMEOAreaIterator areaIter = multiArea.GetIterator ())
				{
					while (areaIter.Next ())
					{
						IFMEOArea area = areaIter.GetPart ();
						area.AcceptGeometryVisitor (this);
						area.Dispose();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the multiCurve by traversing its curves and rendering them.
		/// </summary>
		public bool VisitMultiCurve (IFMEOMultiCurve multiCurve)
		{
			if (multiCurve.NoOfParts > 0)
			{
				using (IFMEOCurveIterator curveIter = multiCurve.GetIterator ())
				{
					while (curveIter.Next ())
					{
						IFMEOCurve curve = curveIter.GetPart ();
						curve.AcceptGeometryVisitor (this);
						curve.Dispose();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the multiPoint by traversing its points and rendering them.
		/// </summary>
		public bool VisitMultiPoint (IFMEOMultiPoint multiPoint)
		{
			if (multiPoint.NoOfParts > 0)
			{
				using (IFMEOPointIterator pointIter = multiPoint.GetIterator ())
				{
					while (pointIter.Next ())
					{
						IFMEOPoint point = pointIter.GetPart ();
						point.AcceptGeometryVisitor (this);
						point.Dispose();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the MultiText by traversing its texts and rendering them.
		/// </summary>
		public bool VisitMultiText (IFMEOMultiText multiText)
		{
			if (multiText.NoOfParts > 0)
			{
				using (IFMEOTextIterator textIter = multiText.GetIterator ())
				{
					while (textIter.Next ())
					{
						IFMEOText text = textIter.GetPart ();
						text.AcceptGeometryVisitor (this);
						text.Dispose();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the aggregations by traversing its children and rendering them.
		/// </summary>
		public bool VisitAggregate (IFMEOAggregate aggregate)
		{
			if (aggregate.NoOfParts > 0)
			{
				using (IFMEOGeometryIterator geomIter = aggregate.GetIterator ())
				{
					while (geomIter.Next ())
					{
						IFMEOGeometry geom = geomIter.GetPart ();
						geom.AcceptGeometryVisitor (this);
						geom.Dispose();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Renders the compositeSolids by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitCompositeSolid (IFMEOCompositeSolid compSolid)
		{
			IFMEOMultiCurve mCurve = compSolid.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the CSGSolid by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitCSGSolid (IFMEOCSGSolid csgSolid)
		{
			IFMEOMultiCurve mCurve = csgSolid.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the Box by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitBox (IFMEOBox box)
		{
			IFMEOMultiCurve mCurve = box.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the Extrusion by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitExtrusion (IFMEOExtrusion extrusion)
		{
			IFMEOMultiCurve mCurve = extrusion.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the BRepSolid by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitBRepSolid (IFMEOBRepSolid brep)
		{
			IFMEOMultiCurve mCurve = brep.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the compositeSurface by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitCompositeSurface (IFMEOCompositeSurface compSurf)
		{
			IFMEOMultiCurve mCurve = compSurf.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the Face by getting its wireframe representation and rendering that.
		/// </summary>
		public bool VisitFace (IFMEOFace face)
		{
			IFMEOMultiCurve mCurve = face.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the RectangleFace by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitRectangleFace (IFMEORectangleFace rectangleFace)
		{
			IFMEOMultiCurve mCurve = rectangleFace.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the Triangle Fan by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitTriangleFan (IFMEOTriangleFan triangleFan)
		{
			IFMEOMultiCurve mCurve = triangleFan.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the Triangle Strip by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitTriangleStrip (IFMEOTriangleStrip triangleStrip)
		{
			IFMEOMultiCurve mCurve = triangleStrip.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the MultiSurface by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitMultiSurface (IFMEOMultiSurface multi)
		{
			IFMEOMultiCurve mCurve = multi.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		/// <summary>
		/// Renders the MultiSolid by getting its wireframe representation
		/// and rendering that.
		/// </summary>
		public bool VisitMultiSolid (IFMEOMultiSolid multi)
		{
			IFMEOMultiCurve mCurve = multi.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		public bool VisitMesh (IFMEOMesh mesh)
		{
			IFMEOMultiCurve mCurve = mesh.AsWireframe;
			mCurve.AcceptGeometryVisitor (this);
			mCurve.Dispose();
			return true;
		}

		public bool VisitOrientedArc (IFMEOOrientedArc orientedArc)
		{
			IFMEOLine fmeoLine = orientedArc.GetAsLine();
			fmeoLine.AcceptGeometryVisitor (this);
			fmeoLine.Dispose();
			return true;
		}

		public bool VisitClothoid (IFMEOClothoid clothoid)
		{
			IFMEOLine fmeoLine = clothoid.GetAsLine();
			fmeoLine.AcceptGeometryVisitor (this);
			fmeoLine.Dispose();
			return true;
		}
	}
}
