/*
 * Models a tree of labeling groups in which each bucket holds child buckets and layers, and lets a
 * grid edit the whole subtree as one row. Each presented-value getter walks the child buckets
 * first and then the child layers. It seeds from the first child and compares every later child
 * against that seed. It returns the shared value when all agree, and an indeterminate marker
 * (null, FeatureType.Mixed or an Applied of -1) otherwise. Each setter pushes the value down to
 * every child bucket and layer, which recurse in turn until layers reach their feature classes.
 * Buckets is the list type that creates child buckets and finds them by name.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// Exposed to COM with no generated class interface, so COM clients reach it only through
	/// IBucket and the other implemented interfaces.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("D09FB79C-FF4B-4595-9544-EFF5838805E2")]
	[ProgId("SeldeVik.LabelingSetupGui.Interfaces.Bucket3")]
	[ComVisible(true)]
	public class Bucket : IBucket, IGridPresentableLabelingItem
	{
        #region Private Members
		/// <summary>
		/// Starts as an empty string, so a new bucket reports "" rather than null from Name and
		/// NamePresentedValue.
		/// </summary>
		private string m_name = "";
		/// <summary>
		/// Pointer-sized value that is stored and returned unchanged; this class never reads it.
		/// </summary>
		private IntPtr m_userData;
		/// <summary>
		/// Both child collections are created with the bucket and never reassigned, so the
		/// aggregating getters can read Count without null checks.
		/// </summary>
		private Layers m_layers = new Layers();
		private Buckets m_buckets = new Buckets();
		#endregion Private Members

        #region IBucket Members
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{ 
				m_name = value;
			}
		}

		public IntPtr UserData
		{
			get
			{
				return m_userData;
			}
			set
			{
				m_userData = value;
			}
		}

        /// <summary>
        /// Returns the live collection, so layers added through it take part in the aggregated
        /// values below at once.
        /// </summary>
        public ILayers Layers
		{
			get
			{
				return m_layers;
			}
		}

		/// <summary>
		/// Also the live collection; child buckets added here are walked before layers by every
		/// aggregating getter.
		/// </summary>
		public IBuckets Buckets
		{
			get
			{
				return m_buckets;
			}
		}

		/// <summary>
		/// Always Bucket, so callers holding the shared interface can tell this row kind from
		/// Layer.
		/// </summary>
		public GridPresentableItemType Type { get { return GridPresentableItemType.Bucket; } }

		public bool? IsObstaclePresentedValue
		{
			get
			{
				// A bucket with no children reports false rather than null, so an empty group
				// shows as a definite value instead of indeterminate.
				if (m_buckets.Count == 0 && m_layers.Count == 0)
					return false;

				bool? presentedValue = null;

				// The first child bucket seeds the value, and any later bucket that differs makes
				// the result null; because the comparison is on bool?, a child that is itself null
				// matches only another null.
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).IsObstaclePresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).IsObstaclePresentedValue)
							return null;
					}
				}

				// Layers seed the value only when there are no child buckets; otherwise even the
				// first layer is compared against what the buckets agreed on. Example: buckets
				// true, true and a layer false give null; buckets true, true and a layer true give
				// true.
				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).IsObstaclePresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).IsObstaclePresentedValue)
							return null;
					}
				}

				return presentedValue;
			}
			set
			{
				// The casts to Bucket and Layer rely on the children being those concrete types,
				// as the Add methods create them; each child bucket repeats the fan-out for its
				// own subtree.
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).IsObstaclePresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).IsObstaclePresentedValue = value;
			}
		}

		public FeatureType FeatureTypePresentedValue
		{
			get
			{
				// Because the seed starts as Mixed and no loop runs, a bucket with no children
				// returns Mixed rather than false.
				FeatureType presentedValue = FeatureType.Mixed;

				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).FeatureTypePresentedValue;
					else
					{
						FeatureType test = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).FeatureTypePresentedValue;

						// Any later child that is Mixed, or that differs from the seed, ends the
						// walk with Mixed. Example: two buckets reporting A and a layer reporting
						// B give Mixed; a single child passes its own value through unchanged.
						if (test == FeatureType.Mixed || presentedValue != test)
							return FeatureType.Mixed;
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					// As in the other getters, a layer seeds only when there are no buckets;
					// otherwise the first layer is tested against the buckets' common type.
					if (m_buckets.Count == 0 && layerIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).FeatureTypePresentedValue;
					else
					{
						FeatureType test = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).FeatureTypePresentedValue;

						if (test == FeatureType.Mixed || presentedValue != test)
							return FeatureType.Mixed;
					}
				}

				return presentedValue;
			}
			set
			{
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).FeatureTypePresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).FeatureTypePresentedValue = value;
			}
		}

		public string LabelingRuleNamePresentedValue
		{
			get
			{
				// Null is both the empty result and the disagreement marker. Strings are compared
				// by value, and the comparison is case-sensitive.
				string presentedValue = null;

				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelingRuleNamePresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelingRuleNamePresentedValue)
							return null;
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelingRuleNamePresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelingRuleNamePresentedValue)
							return null;
					}
				}

				return presentedValue;
			}
			set
			{
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).LabelingRuleNamePresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).LabelingRuleNamePresentedValue = value;
			}
		}

		public bool? LabelingRuleSharedStatusPresentedValue
		{
			get
			{
				// There is no early return for an empty bucket, so with no children the result is
				// null, not false as in IsObstaclePresentedValue.
				bool? presentedValue = null;

				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelingRuleSharedStatusPresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelingRuleSharedStatusPresentedValue)
							return null;
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelingRuleSharedStatusPresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelingRuleSharedStatusPresentedValue)
							return null;
					}
				}

				return presentedValue;
			}
			set
			{
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).LabelingRuleSharedStatusPresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).LabelingRuleSharedStatusPresentedValue = value;
			}
		}

		public int? PriorityPresentedValue
		{
			get
			{
				// Null both when there are no children and when any two children's priorities
				// differ. A child reporting null matches only another null.
				int? presentedValue = null;

				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).PriorityPresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).PriorityPresentedValue)
							return null;
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).PriorityPresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).PriorityPresentedValue)
							return null;
					}
				}

				return presentedValue;
			}
			set
			{
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).PriorityPresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).PriorityPresentedValue = value;
			}
		}

		public bool? ShouldLabelPresentedValue
		{
			get
			{
				// Same empty-bucket rule as IsObstaclePresentedValue: no children gives false.
				if (m_buckets.Count == 0 && m_layers.Count == 0)
					return false;

				bool? presentedValue = null;

				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).ShouldLabelPresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).ShouldLabelPresentedValue)
							return null;
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						presentedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).ShouldLabelPresentedValue;
					else
					{
						if (presentedValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).ShouldLabelPresentedValue)
							return null;
					}
				}

				return presentedValue;
			}
			set
			{
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).ShouldLabelPresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).ShouldLabelPresentedValue = value;
			}
		}

		public ScaleRange LabelInScaleRangePresentedValue
		{
			get
			{
				// This fresh ScaleRange is both the empty result and the value that replaces
				// rangeValue when children disagree.
				ScaleRange presentedValue = new ScaleRange();

				if (m_buckets.Count == 0 && m_layers.Count == 0)
					return presentedValue;

				ScaleRange rangeValue = presentedValue;
				int appliedValue = 0;

				// The range and its Applied member are aggregated in separate passes, so children
				// can disagree on the range while agreeing on Applied, or the reverse.
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						rangeValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelInScaleRangePresentedValue;
					else
					{
						if (rangeValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelInScaleRangePresentedValue)
						{
							// On the first mismatch the fresh range is substituted and the
							// remaining buckets are skipped; the layer pass below still compares
							// each layer against it.
							rangeValue = presentedValue;
							break;
						}
					}
				}

				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (bucketIter == 0)
						appliedValue = ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelInScaleRangePresentedValue.Applied;
					else
					{
						if (appliedValue != ((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).LabelInScaleRangePresentedValue.Applied)
						{
							// -1 marks disagreement on Applied. Example: buckets with Applied 1
							// and 1 and a layer with Applied 0 give -1; all three at 1 give 1.
							appliedValue = -1;
							break;
						}
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						rangeValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelInScaleRangePresentedValue;
					else
					{
						if (rangeValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelInScaleRangePresentedValue)
						{
							rangeValue = presentedValue;
							break;
						}
					}
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (m_buckets.Count == 0 && layerIter == 0)
						appliedValue = ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelInScaleRangePresentedValue.Applied;
					else
					{
						if (appliedValue != ((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).LabelInScaleRangePresentedValue.Applied)
						{
							appliedValue = -1;
							break;
						}
					}
				}

				// Applied is written onto whichever object rangeValue refers to: either the fresh
				// range or the range returned by the seeding child.
				rangeValue.Applied = appliedValue;

				return rangeValue;
			}
			set
			{
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).LabelInScaleRangePresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).LabelInScaleRangePresentedValue = value;
			}
		}

		public string NamePresentedValue
		{
			get
			{
				// Unlike the other presented values, this is the bucket's own name, not an
				// aggregate of its children.
				return m_name;
			}
		}

		public bool TextExpressionDefined
		{
			get
			{
				// True only when every child bucket and layer has a text expression; an empty
				// bucket returns true because neither loop runs.
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				{
					if (!((IGridPresentableLabelingItem)m_buckets.GetByIndex(bucketIter)).TextExpressionDefined)
						return false;
				}

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				{
					if (!((IGridPresentableLabelingItem)m_layers.GetByIndex(layerIter)).TextExpressionDefined)
						return false;
				}

				return true;
			}
		}

		public ILabelClass SingularLabelClass
		{
			get
			{
				// Only a bucket with exactly one child in total can yield a label class, and it
				// delegates down that single path; zero children, or two or more, give null.
				if (m_buckets.Count + m_layers.Count != 1)
					return null;

				if (m_buckets.Count == 1)
					return ((IGridPresentableLabelingItem)m_buckets.GetByIndex(0)).SingularLabelClass;

				return ((IGridPresentableLabelingItem)m_layers.GetByIndex(0)).SingularLabelClass;
			}
		}

		public ILabelStyle LabelStylePresentedValue
		{
			get
			{
				// Reads only the first layer. Child buckets and any further layers are ignored,
				// and a bucket holding only child buckets returns null.
				if (m_layers.Count > 0)
					return ((IGridPresentableLabelingItem)m_layers.GetByIndex(0)).LabelStylePresentedValue;

				return null;
			}
			set
			{
				// The setter, unlike the getter, reaches every child bucket and every layer.
				for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
					((Bucket)m_buckets.GetByIndex(bucketIter)).LabelStylePresentedValue = value;

				for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
					((Layer)m_layers.GetByIndex(layerIter)).LabelStylePresentedValue = value;
			}
		}

		/// <summary>
		/// Counts all descendants: the direct layers and buckets, plus each layer's own count (its
		/// feature classes, or 1) and each child bucket's recursive count. Example: two layers with
		/// 3 and 0 feature classes and one child bucket holding one plain layer give 3 + 3 + 1 + 2
		/// = 9.
		/// </summary>
		public int CountAllChildren()
		{
			int count = m_layers.Count + m_buckets.Count;
			for (int layerIter = 0; layerIter < m_layers.Count; layerIter++)
				count += ((Layer)m_layers.GetByIndex(layerIter)).CountAllChildren();

			for (int bucketIter = 0; bucketIter < m_buckets.Count; bucketIter++)
				count += ((Bucket)m_buckets.GetByIndex(bucketIter)).CountAllChildren();

			return count;
		}

        #endregion
	}

	/// <summary>
	/// Typed list of buckets built on InterfaceCollection; the inherited m_list holds the items.
	/// </summary>
	public class Buckets : InterfaceCollection<Bucket, IBucket>, IBuckets
	{
		public IBucket GetByName(string name)
		{
			// Linear scan that returns the first bucket whose name equals the argument under
			// case-sensitive ordinal string comparison, or null when none does. Since names may
			// repeat, later duplicates are never returned.
			foreach (Bucket bucket in m_list)
			{
				if (name == bucket.Name)
					return bucket;
			}

			return null;
		}

		public IBucket Add(string name)
		{
			// Always appends a new Bucket, even when the name already exists, and returns it so
			// the caller can fill in its layers and child buckets.
			Bucket bucket = new Bucket();
			m_list.Add(bucket);
			bucket.Name = name;

			return bucket;
		}

		/// <summary>
		/// Only delegates to the base lookup; index bounds are handled there.
		/// </summary>
		public override IBucket GetByIndex(int index)
		{
			return base.GetByIndex(index);
		}
	}
}
