using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	[ComVisible(true),
	Guid("39F6FC39-601B-4fb8-A26E-3F23CF9E0B6E"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.LinePlacementRule3"),
	ClassInterface(ClassInterfaceType.None)]
	public class LinePlacementRule : PlacementRule, ILinePlacementRule
	{
		private bool m_dividedRoads;
		private bool m_joinFeatures;
		/// <summary>
		/// -1 is the starting value for both unit hints; this class attaches no meaning to it.
		/// </summary>
		private int m_spaceBetweenLabelInstancesUnitHint = -1;
		private int m_spaceBetweenWordsUnitHint = -1;
		private LineLabelAnchor m_labelAnchor;
		private double m_overhangAmount;
		private bool m_placeAbove;
		private bool m_placeBelow;
		/// <summary>
		/// The placement flags are independent booleans; nothing here stops several being set
		/// together or all being left false.
		/// </summary>
		private bool m_placeMiddle;
		private bool m_placeVerticalSplit;
		private double m_spaceBetweenLabelInstances;
		private double m_spaceBetweenWords;
		/// <summary>
		/// Min and max offsets both default to 0.02, the same defaults as the point rule.
		/// </summary>
		private double m_minOffset = 0.02;
		private double m_maxOffset = 0.02;
		private int m_offsetUnitHint;

		public LinePlacementRule()
		{
			FeatureType = FeatureType.Line;
		}

		/// <summary>
		/// Gets or sets whether the label should be placed above the line.
		/// </summary>
		public bool PlaceAbove
		{
			get { return m_placeAbove; }
			set { m_placeAbove = value; }
		}

		/// <summary>
		/// Gets or sets whether the label should be placed below the line.
		/// </summary>
		public bool PlaceBelow
		{
			get { return m_placeBelow; }
			set { m_placeBelow = value; }
		}

		/// <summary>
		/// Gets or sets whether the label should be placed vertically split about a line.
		/// This creates two labels, one above and one below, which doesn't overlay the input line.
		/// </summary>
		public bool PlaceVerticalSplit
		{
			get { return m_placeVerticalSplit; }
			set { m_placeVerticalSplit = value; }
		}

		/// <summary>
		/// Gets or sets whether the label should be placed in the middle of the line.
		/// </summary>
		public bool PlaceMiddle
		{
			get { return m_placeMiddle; }
			set { m_placeMiddle = value; }
		}

		/// <summary>
		/// Gets or sets whether to join features which may have been split.
		/// </summary>
		public bool JoinFeatures
		{
			get { return m_joinFeatures; }
			set { m_joinFeatures = value; }
		}

		/// <summary>
		/// Gets or sets the space between words.
		/// </summary>
		public double SpaceBetweenWords
		{
			get { return m_spaceBetweenWords; }
			set { m_spaceBetweenWords = value; }
		}

		public int SpaceBetweenWordsUnitHint
		{
			get { return m_spaceBetweenWordsUnitHint; }
			set { m_spaceBetweenWordsUnitHint = value; }
		}

		/// <summary>
		/// Gets or sets the space between label instances.
		/// </summary>
		public double SpaceBetweenLabelInstances
		{
			get { return m_spaceBetweenLabelInstances; }
			set { m_spaceBetweenLabelInstances = value; }
		}

		public int SpaceBetweenLabelInstancesUnitHint
		{
			get { return m_spaceBetweenLabelInstancesUnitHint; }
			set { m_spaceBetweenLabelInstancesUnitHint = value; }
		}

		/// <summary>
		/// Gets or sets the overhang amount.
		/// </summary>
		public double OverhangAmount
		{
			get { return m_overhangAmount; }
			set { m_overhangAmount = value; }
		}

		/// <summary>
		/// Gets or sets whether to process divided road nodes.
		/// </summary>
		public bool DividedRoads
		{
			get { return m_dividedRoads; }
			set { m_dividedRoads = value; }
		}

		/// <summary>
		/// Gets or sets the label anchor.
		/// </summary>
		public LineLabelAnchor LabelAnchor
		{
			get { return m_labelAnchor; }
			set { m_labelAnchor = value; }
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

		public int OffsetUnitHint
		{
			get { return m_offsetUnitHint; }
			set { m_offsetUnitHint = value; }
		}
	}
}
