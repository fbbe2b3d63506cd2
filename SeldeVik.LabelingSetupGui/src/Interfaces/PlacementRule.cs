using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// COM-visible placement rule base; the point, line and area rules derive from it. The GUID and
	/// ProgId identify the class to COM clients, so changing either breaks registered hosts.
	/// </summary>
	[ComVisible(true),
	Guid("6E744A23-8B56-47ec-A741-0193AA2F5FF3"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.PlacementRule3"),
	ClassInterface(ClassInterfaceType.None)]
	public class PlacementRule : IPlacementRule
	{
		/// <summary>
		/// Created once and never replaced; the OverlineFeatureClasses setter copies into or clears
		/// this instance, so references handed out earlier stay valid.
		/// </summary>
		private IFeatureClassIdentifiers m_overlineFeatureClasses = new FeatureClassIdentifiers();
		private int m_arrowStyle;
		private string m_description;
		private FeatureType m_featureType;
		private string m_fileNameOfOrigin;
		private bool m_forceLabel;
		private string m_guid;
		private bool m_leaderLabel;
		private double m_leaderWidth;
		private string m_name;
		private int m_numberOfFontReductions;
		private int m_numberOfStackedLines;
		private Justification m_multilineJustification;
		private bool m_overlineAllowed;
		private bool m_shared;

		/// <summary>
		/// A method can subscribe to this event in order to provide a formatted name.
		/// </summary>
		public event NameFormattedHandler NameFormatted;
				  
		/// <summary>
		/// Every new rule gets a fresh GUID, stored upper-cased by the Guid setter.
		/// </summary>
		public PlacementRule()
		{
			Guid = System.Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Gets a formatted name for the placement rule.
		/// </summary>
		public string FormattedName
		{
			get
			{
				// With no subscriber, or a handler that leaves FormattedName null, the plain Name
				// is returned.
				if (NameFormatted != null)
				{
					//Event arguments
					NameFormattedEventArgs args = new NameFormattedEventArgs(this);
					//Invoke
					NameFormatted(this, args);
					if (args.FormattedName != null)
						return args.FormattedName;
				}

				//If no name is provided and the event is not handled, return the placement rule name.
				return Name;
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Gets or sets the feature type.
		/// </summary>
		public FeatureType FeatureType
		{
			get { return m_featureType; }
			set { m_featureType = value; }
		}

		/// <summary>
		/// Gets or sets the shared state. Valid for content provider applications only.
		/// </summary>
		public bool Shared
		{
			get { return m_shared; }
			set { m_shared = value; }
		}

		/// <summary>
		/// Gets or sets whether an overline is allowed.
		/// </summary>
		public bool OverlineAllowed
		{
			get { return m_overlineAllowed; }
			set { m_overlineAllowed = value; }
		}

		/// <summary>
		/// Gets or sets the identifier of feature classes for which an overline is allowed.
		/// </summary>
		public IFeatureClassIdentifiers OverlineFeatureClasses
		{
			get { return m_overlineFeatureClasses; }
			set
			{
				// Assigning null empties the existing collection rather than storing null.
				if (value == null)
				{
					m_overlineFeatureClasses.Clear();
				}
				else 
				{
					// Contents are copied, so later changes to the caller's collection do not
					// affect this rule.
					m_overlineFeatureClasses.CopyFrom(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether a label should always be generated even when it does not
		/// fit the label feature.
		/// </summary>
		public bool ForceLabel
		{
			get { return m_forceLabel; }
			set { m_forceLabel = value; }
		}
		
		/// <summary>
		/// Gets or sets the number of stacked lines of text.
		/// </summary>
		public int NumberOfStackedLines
		{
			get { return m_numberOfStackedLines; }
			set { m_numberOfStackedLines = value; }
		}

		/// <summary>
		/// Gets or sets the multiline justification.
		/// </summary>
		public Justification MultilineJustification
		{
			get { return m_multilineJustification; }
			set { m_multilineJustification = value; }
		}

		/// <summary>
		/// Gets or sets the number of font reductions allowed.
		/// </summary>
		public int NumberOfFontReductions
		{
			get { return m_numberOfFontReductions; }
			set { m_numberOfFontReductions = value; }
		}

		/// <summary>
		/// Gets or sets whether a leader is allowed
		/// </summary>
		public bool LeaderLabel
		{
			get { return m_leaderLabel; }
			set { m_leaderLabel = value; }
		}

		/// <summary>
		/// Gets or sets the maximum leader width.
		/// </summary>
		public double LeaderWidth
		{
			get { return m_leaderWidth; }
			set { m_leaderWidth = value; }
		}

		/// <summary>
		/// Gets or sets the arrow style.
		/// </summary>
		public int ArrowStyle
		{
			get { return m_arrowStyle; }
			set { m_arrowStyle = value; }
		}

		/// <summary>
		/// Gets or sets the guid.
		/// </summary>
		public string Guid
		{
			get { return m_guid; }
			// Stored upper-cased so that GetByGuid can compare case-insensitively; assigning null
			// throws NullReferenceException.
			set { m_guid = value.ToUpper(); }
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// Gets or sets the placement rules file.
		/// </summary>
		public string FileNameOfOrigin
		{
			get { return m_fileNameOfOrigin; }
			set { m_fileNameOfOrigin = value; }
		}

		/// <summary>
		/// Acts like a copy constructor.  (Copies everything and gives it a new GUID.)
		/// </summary>
		/// <returns>A clone of the existing PlacementRule.</returns>
		public virtual IPlacementRule Clone()
		{
			// MemberwiseClone is shallow: the clone shares any NameFormatted subscribers with the
			// source rule, and gets an overline list of its own.
			IPlacementRule pr = this.MemberwiseClone() as IPlacementRule;
			((PlacementRule)pr).m_overlineFeatureClasses = new FeatureClassIdentifiers();
			pr.OverlineFeatureClasses = m_overlineFeatureClasses;
			// Only the GUID is new, so the clone can be told apart from the source when looked up
			// by GUID.
			pr.Guid = System.Guid.NewGuid().ToString();
			return pr;
		}

		/// <summary>
		/// Creates a new placement rule of the given feature type. (Used by dialog UI code.)
		/// </summary>
		/// <param name="featureType">The feature type of the object.  (area/line/point).</param>
		/// <returns>The new placement rule.</returns>
		public static PlacementRule GetNewPlacementRule(FeatureType featureType)
		{
			switch (featureType)
			{
				case FeatureType.Area:
					return new AreaPlacementRule();
				case FeatureType.Line:
					return new LinePlacementRule();
				case FeatureType.Point:
					return new PointPlacementRule();
				default:
					// Only Area, Line and Point have concrete rule classes.
					throw new NotImplementedException("This feature type is not supported");
			}
		}

		//EventArgs for NameFormatted Event
		public class NameFormattedEventArgs : EventArgs
		{
			private string m_formattedName;
			private IPlacementRule m_placementRule;

			/// <summary>
			/// Instantiates NameFormattedEventArgs. Keeps tracks of the Placement Rule that was handed in
			/// </summary>
			public NameFormattedEventArgs(IPlacementRule placementRule)
			{
				m_placementRule = placementRule;
			}

			/// <summary>
			/// Gets or sets the name. If this is set to null the placement rule name will be used.
			/// </summary>
			public string FormattedName
			{
				get { return m_formattedName; }
				set { m_formattedName = value; }
			}
		}

		/// <summary>
		/// Handlers set args.FormattedName to override the name returned by FormattedName.
		/// </summary>
		public delegate void NameFormattedHandler(IPlacementRule sender, NameFormattedEventArgs args);
	}
}
