/*
 * Models a labeling layer whose presented values come either from a single default feature class
 * or, once feature classes are listed, from agreement among all of them. Every getter branches on
 * FeatureClasses.Count. With none, it delegates to DefaultFeatureClass; otherwise it seeds from
 * the first feature class and returns null, FeatureType.Mixed or an Applied of -1 when a later one
 * differs. Setters follow the same branch, writing either the default feature class or every
 * listed one, with priority as the one property that writes both. Bucket aggregates these layer
 * values in turn, and Layers is the list type that creates named layers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// Exposed to COM only through its interfaces; the IGridPresentableLabelingItem view carries
    /// the presented values that Bucket reads when aggregating.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C5249AE0-EC4B-4a7b-BE75-337F52023176")]
    [ProgId("SeldeVik.LabelingSetupGui.Interfaces.Layer3")]
    [ComVisible(true)]
    public class Layer : ILayer, IGridPresentableLabelingItem
    {
        #region Private Members

        /// <summary>
        /// Created with the layer so that a new layer has a default feature class to read and write
        /// while FeatureClasses is empty; the public setter can replace it.
        /// </summary>
        private IFeatureClass m_defaultFeatureClass = new FeatureClass();
        /// <summary>
        /// Held as the concrete type, which is why the FeatureClasses setter casts its argument.
        /// </summary>
        private FeatureClasses m_featureClasses = new FeatureClasses();
        private IFields m_fields = new Fields();
        /// <summary>
        /// Fallback reported when the default feature class itself reports Mixed; it starts as
        /// Mixed, so until it is set the fallback changes nothing.
        /// </summary>
        private FeatureType m_defaultFeatureType = FeatureType.Mixed;
        private bool m_mixedFeatureType;
        private string m_name;
        private string m_uniqueName;

        #endregion Private Members

        public Layer()
        {
        }

        public GridPresentableItemType Type { get { return GridPresentableItemType.Layer; } }

        public bool? IsObstaclePresentedValue
        {
            get
            {
                bool? presentedValue = null;
                // With no feature classes the default feature class answers alone, and its value,
                // including null, is returned as is.
                if (this.FeatureClasses.Count == 0)
                    presentedValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).IsObstaclePresentedValue;
                else
                {
                    // The first feature class seeds the value, and the first one that differs
                    // returns null at once. Example: classes true, true, false give null; true,
                    // true give true.
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (featureClassIter == 0)
                            presentedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).IsObstaclePresentedValue;
                        else
                            if (presentedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).IsObstaclePresentedValue)
                                return null;
                    }
                }

                return presentedValue;
            }
            set
            {
                if (this.FeatureClasses.Count == 0)
                    ((IGridPresentableLabelingItem)DefaultFeatureClass).IsObstaclePresentedValue = value;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).IsObstaclePresentedValue = value;
                }
            }
        }

        public FeatureType FeatureTypePresentedValue
        {
            get
            {
                FeatureType presentedValue = FeatureType.Mixed;
                if (this.FeatureClasses.Count == 0)
                {
                    // With no feature classes, a Mixed answer from the default feature class is
                    // replaced by DefaultFeatureType, so the layer can report a definite type set
                    // on the layer itself.
                    presentedValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).FeatureTypePresentedValue;
                    if (presentedValue == FeatureType.Mixed)
                        presentedValue = DefaultFeatureType;
                }
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        // Unlike Bucket, a later Mixed value is not singled out; it forces Mixed
                        // only by differing from the seed, and a run of identical values, Mixed
                        // included, passes through unchanged.
                        if (featureClassIter == 0)
                            presentedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).FeatureTypePresentedValue;
                        else if (presentedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).FeatureTypePresentedValue)
                            return FeatureType.Mixed;
                    }
                }

                return presentedValue;
            }
            set
            {
                // This and the other setters, except priority, write either the default feature
                // class or every listed feature class, never both, so the default keeps its old
                // value once feature classes exist.
                if (this.FeatureClasses.Count == 0)
                    ((IGridPresentableLabelingItem)DefaultFeatureClass).FeatureTypePresentedValue = value;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).FeatureTypePresentedValue = value;
                }
            }
        }

        public string LabelingRuleNamePresentedValue
        {
            get
            {
                // Null stands both for the default feature class's own null and for disagreement
                // among listed feature classes.
                string presentedValue = null;
                if (this.FeatureClasses.Count == 0)
                    presentedValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelingRuleNamePresentedValue;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (featureClassIter == 0)
                            presentedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelingRuleNamePresentedValue;
                        else if (presentedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelingRuleNamePresentedValue)
                            return null;
                    }
                }

                return presentedValue;
            }
            set
            {
                if (this.FeatureClasses.Count == 0)
                    ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelingRuleNamePresentedValue = value;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelingRuleNamePresentedValue = value;
                }
            }
        }

        public bool? LabelingRuleSharedStatusPresentedValue
        {
            get
            {
                bool? presentedValue = null;
                // No feature classes means the default's shared status is reported as is; with
                // classes, any mismatch gives null.
                if (this.FeatureClasses.Count == 0)
                    presentedValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelingRuleSharedStatusPresentedValue;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (featureClassIter == 0)
                            presentedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelingRuleSharedStatusPresentedValue;
                        else
                            if (presentedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelingRuleSharedStatusPresentedValue)
                                return null;
                    }
                }

                return presentedValue;
            }
            set
            {
                if (this.FeatureClasses.Count == 0)
                    ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelingRuleSharedStatusPresentedValue = value;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelingRuleSharedStatusPresentedValue = value;
                }
            }
        }

        public int? PriorityPresentedValue
        {
            get
            {
                int? presentedValue = null;
                // Null comes from the default feature class's own null or from two listed feature
                // classes with different priorities.
                if (this.FeatureClasses.Count == 0)
                    presentedValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).PriorityPresentedValue;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (featureClassIter == 0)
                            presentedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).PriorityPresentedValue;
                        else
                            if (presentedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).PriorityPresentedValue)
                                return null;
                    }
                }

                return presentedValue;
            }
            // Unlike the other setters, priority is written to the default feature class and then
            // to every listed feature class, so the default carries the same priority as the
            // listed ones.
            set
            {
                ((IGridPresentableLabelingItem)DefaultFeatureClass).PriorityPresentedValue = value;
                for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).PriorityPresentedValue = value;
            }
        }

        public bool? ShouldLabelPresentedValue
        {
            get
            {
                bool? presentedValue = null;
                // Unlike Bucket, there is no special case for the empty state: with no feature
                // classes the default's value, which may be null, is reported.
                if (this.FeatureClasses.Count == 0)
                    presentedValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).ShouldLabelPresentedValue;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (featureClassIter == 0)
                            presentedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).ShouldLabelPresentedValue;
                        else
                            if (presentedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).ShouldLabelPresentedValue)
                                return null;
                    }
                }

                return presentedValue;
            }
            set
            {
                if (this.FeatureClasses.Count == 0)
                    ((IGridPresentableLabelingItem)DefaultFeatureClass).ShouldLabelPresentedValue = value;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).ShouldLabelPresentedValue = value;
                }
            }
        }

        public ScaleRange LabelInScaleRangePresentedValue
        {
            get
            {
                ScaleRange presentedValue = new ScaleRange();
                // rangeValue starts as null so that a null range can be detected and replaced by
                // the fresh ScaleRange at the end.
                ScaleRange rangeValue = null;
                // With no feature classes the default's range is returned as is, and its Applied
                // is not recomputed.
                if (this.FeatureClasses.Count == 0)
                    rangeValue = ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelInScaleRangePresentedValue;
                else
                {
                    // With feature classes, the first one's range seeds the comparison and the
                    // loops start at index 1; a later range that differs under != swaps in the
                    // fresh ScaleRange and stops the pass.
                    rangeValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(0)).LabelInScaleRangePresentedValue;
                    for (int featureClassIter = 1; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (rangeValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelInScaleRangePresentedValue)
                        {
                            rangeValue = presentedValue;
                            break;
                        }
                    }

                    // Applied is aggregated separately from the range: it keeps the first class's
                    // value when all match and becomes -1 on the first mismatch. Example: Applied
                    // 2, 2, 3 gives -1.
                    int appliedValue = ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(0)).LabelInScaleRangePresentedValue.Applied;
                    for (int featureClassIter = 1; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                    {
                        if (appliedValue != ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelInScaleRangePresentedValue.Applied)
                        {
                            appliedValue = -1;
                            break;
                        }
                    }
                    // Applied is written onto the chosen object, which is either the first feature
                    // class's range or the fresh ScaleRange.
                    if (rangeValue != null)
                        rangeValue.Applied = appliedValue;
                }
                // A null range falls back to the fresh ScaleRange, so this getter never returns
                // null.
                if (rangeValue != null)
                    return rangeValue;

                return presentedValue;
            }
            set
            {
                // Like the other setters, only the listed feature classes are written when any
                // exist, and the default is left as it was.
                if (this.FeatureClasses.Count == 0)
                    ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelInScaleRangePresentedValue = value;
                else
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelInScaleRangePresentedValue = value;
                }
            }
        }

        public string NamePresentedValue
        {
            get
            {
                return Name;
            }
        }

        public bool TextExpressionDefined
        {
            get
            {
                // With no feature classes the default's answer is used; otherwise the result is
                // true only when every listed feature class has a text expression.
                if (this.FeatureClasses.Count == 0)
                    return ((IGridPresentableLabelingItem)DefaultFeatureClass).TextExpressionDefined;

                for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                {
                    if (!((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).TextExpressionDefined)
                        return false;
                }
                return true;
            }
        }

        public ILabelClass SingularLabelClass
        {
            get
            {
                // Only a layer without listed feature classes can have a singular label class, and
                // only when its default feature class exists and holds exactly one label class.
                if (this.FeatureClasses.Count > 0)
                    return null;

                if (DefaultFeatureClass == null || DefaultFeatureClass.LabelClasses.Count != 1)
                    return null;

                return DefaultFeatureClass.LabelClasses.GetByIndex(0);
            }
        }

        public ILabelStyle LabelStylePresentedValue
        {
            get
            {
                // Reads only the first listed feature class; the others are not compared, so
                // differing styles are not reported.
                if (this.FeatureClasses.Count > 0)
                    return ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(0)).LabelStylePresentedValue;

                return ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelStylePresentedValue;
            }
            set
            {
                // The style goes to every listed feature class, or to the default when there are
                // none; the early return leaves the default untouched once feature classes exist.
                if (this.FeatureClasses.Count > 0)
                {
                    for (int featureClassIter = 0; featureClassIter < this.FeatureClasses.Count; featureClassIter++)
                        ((IGridPresentableLabelingItem)FeatureClasses.GetByIndex(featureClassIter)).LabelStylePresentedValue = value;
                    return;
                }
                ((IGridPresentableLabelingItem)DefaultFeatureClass).LabelStylePresentedValue = value;
            }
        }

        public IFeatureClass DefaultFeatureClass
        {
            get
            {
                return m_defaultFeatureClass;
            }
            set
            {
                m_defaultFeatureClass = value;
            }
        }

        public IFeatureClasses FeatureClasses
        {
            get
            {
                return m_featureClasses;
            }
            set
            {
                // The incoming IFeatureClasses is cast to the concrete FeatureClasses, so any
                // other implementation throws InvalidCastException.
                m_featureClasses = (FeatureClasses)value;
            }
        }

        /// <summary>
        /// Within this class it is read only by FeatureTypePresentedValue, and only when there are
        /// no feature classes and the default reports Mixed.
        /// </summary>
        public FeatureType DefaultFeatureType
        {
            get
            {
                return m_defaultFeatureType;
            }
            set
            {
                m_defaultFeatureType = value;
            }
        }

        public bool MixedFeatureType
        {
            get
            {
                return m_mixedFeatureType;
            }
            set
            {
                m_mixedFeatureType = value;
            }
        }

        public IFields Fields
        {
            get
            {
                return m_fields;
            }
            set
            {
                m_fields = value;
            }
        }

        /// <summary>
        /// Plain stored name, also returned by NamePresentedValue and set by Layers.Add after the
        /// layer is appended.
        /// </summary>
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

        public string UniqueName
        {
            get
            {
                return m_uniqueName;
            }
            set
            {
                m_uniqueName = value;
            }
        }

        /// <summary>
        /// A layer counts one child per listed feature class, or 1 for its default feature class
        /// when none are listed; Bucket.CountAllChildren adds these up. Example: 3 feature classes
        /// give 3, none give 1.
        /// </summary>
        public int CountAllChildren()
        {
            if (m_featureClasses.Count > 0)
                return m_featureClasses.Count;

            return 1;
        }
    }

    /// <summary>
    /// Typed list of layers; the items live in the inherited m_list.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1A82E65E-3E1F-48ad-ABF3-5F6FD8CE3B99")]
    [ProgId("SeldeVik.LabelingSetupGui.Interfaces.Layers3")]
    [ComVisible(true)]
    public class Layers : InterfaceCollection<Layer, ILayer>, ILayers
    {
        #region ILayers Members

        /// <summary>
        /// Interface wrapper for List.Add(T).
        /// </summary>
        /// <param name="name">Name of the layer to be added.</param>
        /// <returns>The layer that was created using the supplied name.</returns>
        public ILayer Add(string name)
        {
            // Always appends a new Layer, even for a name already present. UniqueName stays null,
            // and the layer starts with only its default feature class.
            Layer layer = new Layer();
            m_list.Add(layer);
            layer.Name = name;
            return layer;
        }

        /// <summary>
        /// Delegates to the base lookup; out-of-range handling is left to the base class.
        /// </summary>
        public override ILayer GetByIndex(int index)
        {
            return base.GetByIndex(index);
        }
        #endregion
    }
}
