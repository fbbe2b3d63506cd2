using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	[ComVisible(true),
	Guid("1A008EB6-E70C-4e25-84F5-3FD82B967787"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.PointPlacementRule3"),
	ClassInterface(ClassInterfaceType.None)]
	public class PointPlacementRule : PlacementRule,IPointPlacementRule
	{
		private string m_positions;
		/// <summary>
		/// Min and max offsets both default to 0.02.
		/// </summary>
		private double m_minOffset = 0.02;
		private double m_maxOffset = 0.02;
		private int m_offsetUnitHint;

		public PointPlacementRule()
		{
			FeatureType = FeatureType.Point;
		}

		/// <summary>
		/// Gets or sets the positions.
		/// </summary>
		public string Positions
		{
			get { return m_positions; }
			set { m_positions = value; }
		}

		/// <summary>
		/// Gets or sets the minimum offset.
		/// </summary>
		public double MinOffset
		{
			get { return m_minOffset; }
			set { m_minOffset = value; }
		}

		/// <summary>
		/// Gets or sets the maximum offset.
		/// </summary>
		public double MaxOffset
		{
			get { return m_maxOffset; }
			set { m_maxOffset = value; }
		}

		/// <summary>
		/// Stored unchanged; this class does not interpret the value.
		/// </summary>
		public int OffsetUnitHint
		{
			get { return m_offsetUnitHint; }
			set { m_offsetUnitHint = value; }
		}
	}
}
