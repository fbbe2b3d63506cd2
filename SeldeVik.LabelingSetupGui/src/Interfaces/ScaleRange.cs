using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [ComVisible(true),
    Guid("964D905F-850A-4d31-9296-53AE6B1EDB2F"),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.ScaleRange3"),
    ClassInterface(ClassInterfaceType.None)]
    public class ScaleRange : IScaleRange
	{
	    /// <summary>
	    /// Defaults to the full range from 0 to UnlimitedMaxValue, with Applied set to 0.
	    /// </summary>
	    public ScaleRange()
	    {
            MinScale = 0;
            MaxScale = UnlimitedMaxValue;
            Applied = 0;
	    }
 
		private double m_minScale;
		private double m_maxScale;
		private int m_applied;
		/// <summary>
		/// The value 1e10 is used to mean there is no upper limit.
		/// </summary>
		public static readonly double UnlimitedMaxValue = 1e+10;

		/// <summary>
		/// Gets or sets the min scale.
		/// </summary>
		public double MinScale
		{
			get { return m_minScale; }
			set { m_minScale = value; }
		}

		/// <summary>
		/// Gets or sets the max scale.
		/// </summary>
		public double MaxScale
		{
			get { return m_maxScale; }
			set { m_maxScale = value; }
		}

		/// <summary>
		/// Gets or sets the applied scale.
		/// </summary>
		public int Applied
		{
			get { return m_applied; }
			set { m_applied = value; }
		}

		/// <summary>
		/// Value equality on MinScale, MaxScale and Applied. Equals and GetHashCode are not
		/// overridden, so CopyFrom's Equals check still compares references.
		/// </summary>
		public static bool operator ==(ScaleRange sr1, ScaleRange sr2)
		{
			//Compares null values
			if (((object)sr1) == null && ((object)sr2) == null)
				return true;

			//Avoids recursive null value
			if (((object)sr1) == null || ((object)sr2) == null)
				return false;

			//Actual comparisson
			if (sr1.MinScale != sr2.MinScale)
				return false;
			if (sr1.MaxScale != sr2.MaxScale)
				return false;
			if (sr1.Applied != sr2.Applied)
				return false;
			return true;
		}

		public static bool operator !=(ScaleRange sr1, ScaleRange sr2)
		{
			return !(sr1 == sr2);
		}

		/// <summary>
		/// Copies a scale range.
		/// </summary>
		/// <param name="inputScaleRange">ScaleRange to copy from</param>
		public void CopyFrom(IScaleRange inputScaleRange)
		{
			// Skips copying only when the input is this same object, since Equals compares
			// references.
			if (Equals(inputScaleRange))
				return;

			MinScale = inputScaleRange.MinScale;
			MaxScale = inputScaleRange.MaxScale;
			Applied = inputScaleRange.Applied;
		}
    }
}
