using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	[ComVisible(true),
	Guid("197AE92D-4A4F-45fd-9453-2C5F2A0ED4BE"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.AreaPlacementRule3"),
	ClassInterface(ClassInterfaceType.None)]
	public class AreaPlacementRule : PlacementRule, IAreaPlacementRule
	{
		/// <summary>
		/// The placement flags are independent; none of them excludes another within this class.
		/// </summary>
		private bool m_placeAlongBoundary;
		private bool m_placeAtDominantAngle;
		private bool m_placeInside;
		private bool m_placeOutside;
		private bool m_placePartiallyOutside;

		public AreaPlacementRule()
		{
			FeatureType = FeatureType.Area;
		}

		/// <summary>
		/// Gets or sets whether a label should be placed inside.
		/// </summary>
		public bool PlaceInside
		{
			get { return m_placeInside; }
			set { m_placeInside = value; }
		}

		/// <summary>
		/// Gets or sets whether the label should be placed at dominant angle.
		/// </summary>
		public bool PlaceAtDominantAngle
		{
			get { return m_placeAtDominantAngle; }
			set { m_placeAtDominantAngle = value; }
		}

		/// <summary>
		/// Gets or sets whether to place the label partially outside.
		/// </summary>
		public bool PlacePartiallyOutside
		{
			get { return m_placePartiallyOutside; }
			set { m_placePartiallyOutside = value; }
		}

		/// <summary>
		/// Gets or sets whether to place the label outside.
		/// </summary>
		public bool PlaceOutside
		{
			get { return m_placeOutside; }
			set { m_placeOutside = value; }
		}

		/// <summary>
		/// Gets or sets whether to place the label along the boundary.
		/// </summary>
		public bool PlaceAlongBoundary
		{
			get { return m_placeAlongBoundary; }
			set { m_placeAlongBoundary = value; }
		}
	}
}
