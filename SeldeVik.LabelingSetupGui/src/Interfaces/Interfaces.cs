using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    #region Labeling setup interfaces

    #region InterfaceCollection, Symbology, LabelStyle, LabelClass, and LabelClasses Classes
    /// <summary>
    /// Generic class that defines a collection which holds a collection
    /// of objects that support one interface, but are instantiated as
    /// another.  For instance, the class Maps supports IMaps, but
    /// instantiates Map objects which support IMap.
    /// </summary>
    /// <param name="T">The type the collection instantiates.</param>
    /// <param name="IT">The interface type the collection supports.</param>
    [ComVisible(false)]
    public class InterfaceCollection<T, IT> where T : IT, new()
    {
        // Variables
        protected System.Collections.Generic.List<T> m_list;

        /// <summary>
        /// Constructor.
        /// </summary>
        public InterfaceCollection()
        {
            m_list = new List<T>();
        }

        /// <summary>
        /// Returns the number of items in the collection.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int Count
        {
            get { return m_list.Count; }
        }

        /// <summary>
        /// Returns an object at the specified index.
        /// </summary>
        /// <param name="index">Input index.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public virtual IT GetByIndex(int index)
        {
            return m_list[index];
        }

        /// <summary>
        /// Adds a new (empty) object to the collection.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public virtual IT Add()
        {
            // The new() constraint on T is what lets the collection build items itself; the item
            // is returned through its interface type.
            T item = new T();
            m_list.Add(item);
            return item;
        }

        /// <summary>
        /// Moves a contained object from one index to another.
        /// </summary>
        /// <param name="fromIndex">Original index.</param>
        /// <param name="toIndex">New index.</param>
        /// <remarks></remarks>
        public void Move(int fromIndex, int toIndex)
        {
            // Only the upper bound is checked here; a negative index is left to List to reject.
            // When fromIndex equals toIndex neither branch runs and the list is unchanged.
            if (fromIndex >= m_list.Count || toIndex >= m_list.Count)
                throw new Exception("MoveFromTo: Index out of range.");
            // The value is read before any insert so it refers to the original element; the cast
            // back to T holds because every stored item is a T.
            IT val = GetByIndex(fromIndex);
            if (fromIndex > toIndex)
            {
                // Moving down: inserting at toIndex first shifts the original item one slot right,
                // so it is removed at fromIndex + 1. Example: list A,B,C,D, Move(2,0) inserts C at
                // 0 giving C,A,B,C,D, then removes index 3 giving C,A,B,D.
                m_list.Insert(toIndex, (T)val);
                m_list.RemoveAt(fromIndex + 1);
            }
            else if (toIndex > fromIndex)
            {
                // Moving up: the copy goes in after toIndex, because removing the original at
                // fromIndex afterwards shifts everything past it left by one. Example: A,B,C,D,
                // Move(0,2) inserts A at 3 giving A,B,C,A,D, then removes index 0 giving B,C,A,D.
                m_list.Insert(toIndex + 1, (T)val);
                m_list.RemoveAt(fromIndex);
            }
        }
        /// <summary>
        /// Appends an existing object at the very end of the collection.
        /// </summary>
        /// <param name="item">The object to add to the collection.</param>
        public void AddExisting(IT item)
        {
            // The item must really be a T; an object that only implements IT fails this cast with
            // InvalidCastException.
            m_list.Add((T)item);
        }
        /// <summary>
        /// Delete method.
        /// </summary>
        /// <param name="index">The index of the object to remove.</param>
        public void RemoveAt(int index)
        {
            m_list.RemoveAt(index);
        }
        public T[] ToArray()
        {
            return m_list.ToArray();
        }
    }

    #region IFeatureSymbology, IScaleRange, IFontDef,  and ILabelClasses

    #region LabelStyle Class --------------------------------------------------------
    [Guid("FB72EEFD-DF73-4d10-8DB2-87BCCCCCE3EB"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.LabelStyle3"),
    ComVisible(true)]
    /// <summary>
    /// Instantiable version of the ILabelStyle interface.
    /// </summary>
    /// <remarks></remarks>
    public class LabelStyle: ILabelStyle
    {
        #region Member variables

        /// <summary>
        /// Feature Text Expression.
        /// </summary>
        private string m_textExpression = null;
        /// <summary>
        /// Font definition.
        /// </summary>
        private FontDef m_FontDef = new FontDef();
        /// <summary>
        /// Feature Symbology.
        /// </summary>
        private Symbology m_symbology = new Symbology();
        /// <summary>
        /// Feature Symbology presence flag;
        /// </summary>
        private bool m_useSymbology = false;
        /// <summary>
        /// Halo use flag.
        /// </summary>
        private bool m_useHalo = false;
        /// <summary>
        /// Halo size in millimeters.
        /// </summary>
        private double m_haloSize = 0.0;
        /// <summary>
        /// Halo color as a long integer.
        /// </summary>
        private int m_haloColor = 0;
        #endregion Member variables

        // Interface implementation

        #region ILabelStyle Members
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks></remarks>
        public LabelStyle()
        {
            // Every new style starts as 6-point regular Arial.
            m_FontDef.Name = "Arial";
            m_FontDef.Style = FontStyle.Regular;
            m_FontDef.Size = 6.0;
        }
        /// <summary>
        /// Text expression element.
        /// </summary>
        public string TextExpression
        {
            get { return m_textExpression; }
            set { m_textExpression = value; }
        }
        /// <summary>
        /// FontDef object.
        /// </summary>
        public IFontDef FontDef
        {
            get { return m_FontDef; }
            // The setter casts to the concrete FontDef, so another IFontDef implementation throws
            // InvalidCastException.
            set { m_FontDef = (FontDef)value; }
        }
        /// <summary>
        /// Symbology object.
        /// </summary>
        public ISymbology Symbology
        {
            get { return m_symbology; }
            // The same cast rule applies: only the concrete Symbology type is accepted.
            set { m_symbology = (Symbology)value; }
        }
        /// <summary>
        /// Halo use flag.
        /// </summary>
        public bool UseHalo
        {
            get { return m_useHalo; }
            set { m_useHalo = value; }
        }
        /// <summary>
        /// Halo size (mm).
        /// </summary>
        public double HaloSize
        {
            get { return m_haloSize; }
            set { m_haloSize = value; }
        }
        /// <summary>
        /// Halo color (long integer).
        /// </summary>
        public int HaloColor
        {
            get { return m_haloColor; }
            set { m_haloColor = value; }
        }
        /// <summary>
        /// Copies all label style values from another passed-in object.
        /// </summary>
        /// <param name="inputStyle">The object to copy style values from.</param>
        public void CopyFrom(ILabelStyle inputStyle)
        {
            // Copying onto itself is skipped; a null input passes Equals as false and then throws
            // on the first member read.
            if (this.Equals(inputStyle)) return;
            // Copies all label style values from another passed-in object.
            // FontDef
            this.FontDef.CopyFrom(inputStyle.FontDef);
            // Symbology
            this.Symbology.CopyFrom(inputStyle.Symbology);
            // TextExpression
            this.TextExpression = inputStyle.TextExpression;
            // UseSymbology flag
            this.UseSymbology = inputStyle.UseSymbology;
            // UseHalo flag
            this.UseHalo = inputStyle.UseHalo;
            // HaloSize
            this.HaloSize = inputStyle.HaloSize;
            // HaloColor
            this.HaloColor = inputStyle.HaloColor;
        }
        /// <summary>
        /// Symbology presence flag.
        /// </summary>
        public bool UseSymbology
        {
	        get { return m_useSymbology; }
	        set { m_useSymbology = value; }
        }

        #endregion
    }
    #endregion LabelStyle Class

    #region LabelClass Class --------------------------------------------------------
    [Guid("115D005C-E9C3-4807-AFEF-F348AF278680"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.LabelClass3"),
    ComVisible(true)]
    /// <summary>
    /// Instantiable version of the ILabelClass interface.
    /// </summary>
    /// <remarks></remarks>
    public class LabelClass : ILabelClass
        , IGridPresentableLabelingItem
    {

        #region Member variables

        /// <summary>
        /// Label Class Type.
        /// </summary>
        private FeatureType m_featureType;
        /// <summary>
        /// Label Class Name.
        /// </summary>
        private string m_name;
        /// <summary>
        /// Label Class Priority.
        /// </summary>
        private int m_priority = 0;
        /// <summary>
        /// Flag designating whether this feature class/type should be labeled at all.
        /// </summary>
        private bool m_shouldLabel;
        /// <summary>
        /// Labeling rule name, as applicable. May also be "No value" for Annotation.  May be null
        /// for no common value.
        /// </summary>
        private string m_labelingRuleName;
        /// <summary>
        /// Flag designating that the labeling rule is or should be shared (public).
        /// </summary>
        private bool m_labelingRuleSharedStatus;
        /// <summary>
        /// Scales at which to do feature labeling for feature class/type.
        /// </summary>
        private ScaleRange m_labelInScaleRange = new ScaleRange();
        /// <summary>
        /// Label Style for the feature type.
        /// </summary>
        private ILabelStyle m_labelStyle = new LabelStyle();
        /// <summary>
        /// Min scale at which this feature class/type should be labeled.
        /// </summary>
        private double m_minScaleToLabel = 0.0;
        /// <summary>
        /// Max scale at which this feature class/type should be labeled.
        /// </summary>
        private double m_maxScaleToLabel = ScaleRange.UnlimitedMaxValue;
        #endregion Member variables

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public LabelClass()
        {
            m_name = "";
        }
        #endregion Constructor

        #region IGridPresentableItem Members
        /// <summary>
        /// A property which returns the grid presentable item type that this class supports.
        /// </summary>
        public GridPresentableItemType Type
        {
            get { return GridPresentableItemType.LabelClass; }
        }
        /// <summary>
        /// Obstacle presentation is not supported for an individual label class.
        /// </summary>
        public bool? IsObstaclePresentedValue
        {
            get
            {
                // Obstacle status belongs to the feature class, so both accessors throw for a
                // single label class.
                throw new NotSupportedException("Not supported for a label class.");
            }
            set
            {
                throw new NotSupportedException("Not supported for a label class.");
            }
        }
        /// <summary>
        /// Gets or sets the FeatureTypePresentedValue property.
        /// </summary>
        public FeatureType FeatureTypePresentedValue
        {
            get { return this.FeatureType; }
            set { this.FeatureType = value; }
        }
        /// <summary>
        /// Gets or sets the LabelingRuleNamePresentedValue property.
        /// </summary>
        public string LabelingRuleNamePresentedValue
        {
            get { return this.LabelingRuleName; }
            set { this.LabelingRuleName = value; }
        }
        /// <summary>
        /// Gets or sets the LabelingRuleSharedStatusPresentedValue property.
        /// </summary>
        public bool? LabelingRuleSharedStatusPresentedValue
        {
            get { return m_labelingRuleSharedStatus; }
            // Casting null throws InvalidOperationException, so the grid must never clear this
            // value on a single label class.
            set { m_labelingRuleSharedStatus = (bool)value; }
        }
        /// <summary>
        /// Gets or sets the PriorityPresentedValue property.
        /// </summary>
        public int? PriorityPresentedValue
        {
            get { return this.Priority; }
            // A cleared priority falls back to 99 for a single label class.
            set { this.Priority = value ?? 99; }
        }
        /// <summary>
        /// Gets or sets the ShouldLabelPresentedValue property.
        /// </summary>
        public bool? ShouldLabelPresentedValue
        {
            get { return this.ShouldLabel; }
            // A cleared check box means not labeled.
            set { this.ShouldLabel = value ?? false; }
        }
        /// <summary>
        /// Gets or sets the LabelInScaleRangePresentedValue property.
        /// </summary>
        public ScaleRange LabelInScaleRangePresentedValue
        {
            get { return this.LabelInScaleRange; }
            set { this.LabelInScaleRange = value; }
        }
        /// <summary>
        /// Gets or sets the NamePresentedValue property.
        /// </summary>
        public string NamePresentedValue
        {
            get { return this.Name; }
        }
        /// <summary>
        /// A property that returns true if a non-empty text expression is defined.
        /// </summary>
        public bool TextExpressionDefined
        {
            get
            {
                // Null and the empty string both count as no expression.
                return this.LabelStyle.TextExpression != null && this.LabelStyle.TextExpression != "";
            }
        }
        /// <summary>
        /// Returns "this" reference.
        /// </summary>
        public ILabelClass SingularLabelClass
        {
            get { return this; }
        }
        /// <summary>
        /// Gets or sets the LabelStylePresentedValue property.
        /// </summary>
        public ILabelStyle LabelStylePresentedValue
        {
            get { return this.LabelStyle; }
            // Values are copied into the existing style rather than replacing it, so references to
            // this class's style stay valid; a null value throws in CopyFrom.
            set { this.LabelStyle.CopyFrom(value); }
        }
        #endregion //IGridPresentableItem Members

        // Interface implementation

        #region ILabelClass Members

        /// <summary>
        /// Name of this particular label class.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>
        /// Assigned Priority of the label class.
        /// </summary>
        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
        /// <summary>
        /// Type of the label class.
        /// </summary>
        public FeatureType FeatureType
        {
            get { return m_featureType; }
            set { m_featureType = value; }
        }
        /// <summary>
        /// Boolean value indicating whether or not the feature class should be labeled.
        /// </summary>
        public bool ShouldLabel
        {
            get { return m_shouldLabel; }
            set { m_shouldLabel = value; }
        }
        /// <summary>
        /// Min and max scales to do labeling.
        /// </summary>
        public ScaleRange LabelInScaleRange
        {
            get
            {
                return m_labelInScaleRange;
            }
            set { m_labelInScaleRange = value; }
        }
        /// <summary>
        /// LabelStyle for the feature class
        /// </summary>
        public ILabelStyle LabelStyle
        {
            get { return m_labelStyle; }
            set { m_labelStyle = value; }
        }

        #endregion //ILabelClass Members
        /// <summary>
        /// Property pertaining to any labeling rule gotten from the design geodatabase.
        /// </summary>
        public string LabelingRuleName
        {
            get
            {
                return m_labelingRuleName;
            }
            set
            {
                m_labelingRuleName = value;
            }
        }
        /// <summary>
        /// Property pertaining to whether or not one owns labeling rule.
        /// i.e., is shared or not.
        /// </summary>
        public bool LabelingRuleShared
        {
            get
            {
                return m_labelingRuleSharedStatus;
            }
            set
            {
                m_labelingRuleSharedStatus = value;
            }
        }
    }
    #endregion //LabelClass Class

    #region LabelClasses Class
    [Guid("B03628A6-F74E-45f5-A192-297A1F0CCD72"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.LabelClasses3"),
    ComVisible(true)]
    /// <summary>
    /// ILabelClasses implementation class.
    /// </summary>
    /// <remarks></remarks>
    public class LabelClasses: InterfaceCollection<LabelClass, ILabelClass>, ILabelClasses
    {
        /// <summary>
        /// Add a new label class to the collection.
        /// </summary>
        /// <param name="name">The name for the new label class.</param>
        /// <returns>A reference to the new label class object.</returns>
        public ILabelClass Add(string name)
        {
            // No duplicate-name check is made, so several label classes may share one name.
            LabelClass item = new LabelClass();
            item.Name = name;
            m_list.Add(item);
            return item;
        }
        /// <summary>
        /// Retrieve a single label class object by index.
        /// </summary>
        /// <param name="index">The index of the label class object to retreive.</param>
        /// <returns>A reference to the requested label class object.</returns>
        public override ILabelClass GetByIndex(int index)
        {
            return base.GetByIndex(index);
        }
    }
    #endregion	//LabelClasses Class
    #endregion //IFeatureSymbology, IScaleRange, IFontDef,  and ILabelClasses

    #region IFeatureClass and IFeatureClasses, and IGridPresentableItem Classes

    #region IFeatureClass Class
    [Guid("629FC414-0197-4b77-89A9-F213B68E919C"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.FeatureClass3"),
    ComVisible(true)]
    /// <summary>
    /// Instantiable version of the IFeatureClass interface.
    /// </summary>
    /// <remarks></remarks>
    public class FeatureClass : IFeatureClass, IGridPresentableLabelingItem
    {

        #region Member variables        
        /// <summary>
        /// Name of this feature class.
        /// </summary>
        private string m_name;
        /// <summary>
        /// Element indicating whether this is a point/line/polygon obstacle feature class or not.
        /// </summary>
        private bool m_isObstacle = false;
        /// <summary>
        /// Collection of label classes.
        /// </summary>
        private ILabelClasses m_labelClasses;
        #endregion Member variables

        #region IFeatureClass Members

        /// <summary>
        /// Name of this feature class.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>
        /// Element indicating whether this is a point/line/polygon obstacle feature class or not.
        /// </summary>
        public bool IsObstacle
        {
            get { return m_isObstacle; }
            set { m_isObstacle = value; }
        }
        /// <summary>
        /// Collection of label classes.
        /// </summary>
        public ILabelClasses LabelClasses
        {
            get
            {
                return m_labelClasses;
            }
            set { m_labelClasses = value; }
        }

        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public FeatureClass()
        {
            m_labelClasses = new LabelClasses();
        }
        
        #region IGridPresentableLabelingItem Members
        /// <summary>
        /// A property which returns the grid presentable item type that this class supports.
        /// </summary>
        public GridPresentableItemType Type
        {
            get { return GridPresentableItemType.FeatureClass; }
        }
        /// <summary>
        /// Gets or sets the IsObstaclePresentedValue property.
        /// </summary>
        public bool? IsObstaclePresentedValue
        {
            get { return this.IsObstacle; }
            set 
            {
                // Null is rejected because obstacle status on a single feature class has no mixed
                // state.
                if (value != null)
                    this.IsObstacle = (bool)value;
                else throw new ArgumentException("Null not allowed as value here.");
            }
        }
        /// <summary>
        /// Mixed is the starting default until a caller assigns a concrete type.
        /// </summary>
        private FeatureType m_defaultFeatureType = FeatureType.Mixed;
        /// <summary>
        /// Default Feature Type.
        /// </summary>
        public FeatureType DefaultFeatureType
        {
            get { return m_defaultFeatureType; }
            set { m_defaultFeatureType = value; }
        }
        /// <summary>
        /// Gets or sets the FeatureTypePresentedValue property.
        /// </summary>
        public FeatureType FeatureTypePresentedValue
        {
            get 
            {
                // Empty collection yields Mixed; one class yields its own type; any difference
                // among classes also yields Mixed, so Mixed means both "none" and "varied".
                FeatureType retType = FeatureType.Mixed;
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    if (i == 0)
                        retType = this.LabelClasses.GetByIndex(i).FeatureType;
                    else
                    {
                        if (retType != this.LabelClasses.GetByIndex(i).FeatureType)
                            return FeatureType.Mixed;
                    }
                }
                return retType;
            }
            set 
            {
                // Assigning Mixed here writes Mixed into every label class as its actual type.
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    this.LabelClasses.GetByIndex(i).FeatureType = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the LabelingRuleNamePresentedValue property.
        /// </summary>
        public string LabelingRuleNamePresentedValue
        {
            get
            {
                // Null is returned both for an empty collection and when label class rule names
                // differ, so a null here does not distinguish the two cases.
                string retValue = null;
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    if (i == 0)
                        retValue = this.LabelClasses.GetByIndex(i).LabelingRuleName;
                    else
                    {
                        if (retValue != this.LabelClasses.GetByIndex(i).LabelingRuleName)
                            return null;
                    }
                }
                return retValue;
            }
            set
            {
                // Null assigned here is pushed to every label class as its rule name.
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    this.LabelClasses.GetByIndex(i).LabelingRuleName = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the LabelingRuleSharedStatusPresentedValue property.
        /// </summary>
        public bool? LabelingRuleSharedStatusPresentedValue
        {
            get 
            {
                // Null means either no label classes or shared status differs among them.
                bool? retVal = null;
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    if (i == 0)
                        retVal = ((IGridPresentableLabelingItem)this.LabelClasses.GetByIndex(i)).LabelingRuleSharedStatusPresentedValue;
                    else
                    {
                        if (retVal != ((IGridPresentableLabelingItem)this.LabelClasses.GetByIndex(i)).LabelingRuleSharedStatusPresentedValue)
                            return null;
                    }
                }
                return retVal;
            }
            set
            {
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    ((IGridPresentableLabelingItem)this.LabelClasses.GetByIndex(i)).LabelingRuleSharedStatusPresentedValue = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the PriorityPresentedValue property.
        /// </summary>
        public int? PriorityPresentedValue
        {
            get 
            {
                int? retVal = null;
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    if (i == 0)
                        retVal = this.LabelClasses.GetByIndex(i).Priority;
                    else
                    {
                        if (retVal != this.LabelClasses.GetByIndex(i).Priority)
                            return null;
                    }
                }
                return retVal;
            }
            set
            {
                // Null from the grid is stored as priority 0 on every label class; the
                // single-class setter maps null to 99 instead, so the two paths disagree on the
                // default.
                int valueToSet = 0;
                if (value != null)
                    valueToSet = (int)value;
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    this.LabelClasses.GetByIndex(i).Priority = valueToSet;
                }
            }
        }
        /// <summary>
        /// Gets or sets the ShouldLabelPresentedValue property.
        /// </summary>
        public bool? ShouldLabelPresentedValue
        {
            get 
            {
                bool? retVal = null;
                // An empty collection reports false rather than null, so a feature class without
                // label classes shows as not labeled instead of mixed.
                if (this.LabelClasses.Count == 0)
                    return false;
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    if (i == 0)
                        retVal = this.LabelClasses.GetByIndex(i).ShouldLabel;
                    else
                    {
                        if (retVal != this.LabelClasses.GetByIndex(i).ShouldLabel)
                            return null;
                    }
                }
                return retVal;
            }
            set 
            {
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    // The null check sits inside the loop, so null is accepted without error when
                    // there are no label classes.
                    if (value != null)
                        this.LabelClasses.GetByIndex(i).ShouldLabel = (bool)value;
                    else
                        throw new ArgumentException("Null value not allowed here");
                }
            }
        }
        /// <summary>
        /// Gets or sets the LabelInScaleRangePresentedValue property.
        /// </summary>
        public ScaleRange LabelInScaleRangePresentedValue
        {
            get 
            {
                ScaleRange tempScaleRange = new ScaleRange();
                // With no label classes a fresh default range is returned, so callers never
                // receive null from this getter.
                if (this.LabelClasses.Count == 0)
                    return tempScaleRange;
                //
                ScaleRange retScaleRange = this.LabelClasses.GetByIndex(0).LabelInScaleRange;
                for (int i = 1; i < this.LabelClasses.Count; i++)
                {
                    // ScaleRange overloads != to compare MinScale, MaxScale and Applied by value.
                    if (retScaleRange != this.LabelClasses.GetByIndex(i).LabelInScaleRange)
                    {
                        // On disagreement the freshly built default range stands in as the shared
                        // value, so the grid shows default limits rather than any one class's
                        // range.
                        retScaleRange = tempScaleRange;
                        break;
                    }
                }
                //
                int retValue = this.LabelClasses.GetByIndex(0).LabelInScaleRange.Applied;
                for (int i = 1; i < this.LabelClasses.Count; i++)
                {
                    if (retValue != this.LabelClasses.GetByIndex(i).LabelInScaleRange.Applied)
                    {
                        retValue = -1;
                        break;
                    }
                }
                if (retScaleRange != null)
                    retScaleRange.Applied = retValue;
                // 
                if (retScaleRange != null)
                    return retScaleRange;
                else
                    return tempScaleRange;
            }
            set 
            {
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    // Every label class receives the same ScaleRange instance, so after this
                    // setter a change to one class's range is seen by all of them and they then
                    // compare as equal above.
                    this.LabelClasses.GetByIndex(i).LabelInScaleRange = value;
                }                
            }
        }
        /// <summary>
        /// Gets or sets the NamePresentedValue property.
        /// </summary>
        public string NamePresentedValue
        {
            get { return this.Name; }
        }
        /// <summary>
        /// A property that returns true if a non-empty text expression is defined.
        /// </summary>
        public bool TextExpressionDefined
        {
            get 
            {
                // True only when every label class has a non-empty text expression; an empty
                // collection yields true.
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    if (this.LabelClasses.GetByIndex(i).LabelStyle.TextExpression == null ||
                        this.LabelClasses.GetByIndex(i).LabelStyle.TextExpression == "")
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Returns whatever a singular label class contained, otherwise returns null.
        /// </summary>
        public ILabelClass SingularLabelClass
        {
            get 
            {
                // Null is returned for zero or for more than one label class; only exactly one
                // gives a single class to edit directly.
                if (this.LabelClasses.Count != 1)
                    return null;
                return this.LabelClasses.GetByIndex(0);
            }
        }
        /// <summary>
        /// Gets or sets the LabelStylePresentedValue property.
        /// </summary>
        public ILabelStyle LabelStylePresentedValue
        {
            get 
            {
                // Only the first label class's style is shown, even when the others differ; with
                // none a new default style is returned, not stored.
                if (this.LabelClasses.Count > 0)
                    return ((IGridPresentableLabelingItem)this.LabelClasses.GetByIndex(0)).LabelStylePresentedValue;
                else
                    return new LabelStyle();
            }
            set 
            {
                for (int i = 0; i < this.LabelClasses.Count; i++)
                {
                    ((IGridPresentableLabelingItem)this.LabelClasses.GetByIndex(i)).LabelStylePresentedValue = value;
                }
            }
        }
        #endregion //IGridPresentableLabelingItem Members
    }
    #endregion	//FeatureClass Class

    #region IFeatureClasses Class
    [Guid("A722527A-2BF1-48a0-81A9-FA71E9AECA9F"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.FeatureClasses3"),
    ComVisible(true)]
    /// <summary>
    /// Implementation of the IFeatureClasses interface.
    /// </summary>
    /// <remarks></remarks>
    public class FeatureClasses: InterfaceCollection<FeatureClass, IFeatureClass>, IFeatureClasses
    {
        /// <summary>
        /// Retrieve a specific feature class by name.
        /// </summary>
        public IFeatureClass GetByName(string name)
        {
            // Names compare by exact ordinal match; with duplicates the first in list order wins,
            // and no match returns null.
            foreach (FeatureClass featureClass in m_list)
            {
                if (name == featureClass.Name)
                {
                    return featureClass;
                }
            }
            return null;
        }
        /// <summary>
        /// Add a new feature class to the collection.
        /// </summary>
        /// <param name="name">The name for the new feature class.</param>
        /// <returns>A reference to the new feature class object.</returns>
        public IFeatureClass Add(string name)
        {
            FeatureClass item = new FeatureClass();
            m_list.Add(item);
            item.Name = name;
            return item;
        }
        /// <summary>
        /// Retrieve a single feature class object by index.
        /// </summary>
        /// <param name="index">The index of the feature class object to retreive.</param>
        /// <returns>A reference to the requested feature class object.</returns>
        public override IFeatureClass GetByIndex(int index)
        {
            return base.GetByIndex(index);
        }
    }
    #endregion	//FeatureClasses Class

    #endregion //IFeatureClass and IFeatureClasses, and IGridPresentableItem Classes

    #region IField and IFields Classes

    #region IField Class
    [Guid("3C6BEA52-716F-4757-B0BC-A27F13285D55"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.Field3"),
    ComVisible(true)]
    /// <summary>
    /// Instantiable version of the IField interface.
    /// </summary>
    /// <remarks></remarks>
    public class Field: IField
    {

        #region Member variables
        /// <summary>
        /// Name of this field.
        /// </summary>
        private string m_name;
        #endregion Member variables

        #region IField Members
        /// <summary>
        /// Name of this field.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        #endregion	//IField Class
    }
    #endregion 

    #region IFields Class
    [Guid("EB45012E-19BD-4260-95B4-C20C44E305B1"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.Fields3"),
    ComVisible(true)]
    /// <summary>
    /// Implementation of the IFields interface.
    /// </summary>
    /// <remarks></remarks>
    public class Fields: InterfaceCollection<Field, IField>, IFields
    {
        /// <summary>
        /// Add a new field to the collection.
        /// </summary>
        /// <param name="name">The name for the new field.</param>
        /// <returns>A reference to the new field object.</returns>
        public IField Add(string name)
        {
            Field item = new Field();
            m_list.Add(item);
            item.Name = name;
            return item;
        }
        /// <summary>
        /// Retrieve a single field object by index.
        /// </summary>
        /// <param name="index">The index of the field object to retreive.</param>
        /// <returns>A reference to the requested field object.</returns>
        public override IField GetByIndex(int index)
        {
            return base.GetByIndex(index);
        }
    }
    #endregion	//Fields Class

    #endregion //IField and IFields Classes

    #region IMap and IMaps Classes

    #region IMap Class
    [Guid("AFC58A99-FDE0-47e7-B990-24CECBE91A32"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.Map3"),
    ComVisible(true)]
    /// <summary>
    /// Instantiable version of the IMap interface.
    /// </summary>
    /// <remarks></remarks>
    public class Map: IMap
    {
        #region Private Member Variables        
        /// <summary>
        /// Name string.
        /// </summary>
        private string m_name = "";
        /// <summary>
        /// Description string.
        /// </summary>
        private string m_description = "";
        /// <summary>
        /// Labeling setup.
        /// </summary>
        private ILabelingSetup m_labelingSetup = new LabelingSetup();
        #endregion // Private Member Variables
        /// <summary>
        /// Name of the map.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Description of the map's contents.
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Labeling setup settings for the map.
        /// </summary>
        public ILabelingSetup LabelingSetup
        {
            get { return m_labelingSetup; }
        }
    }
    #endregion //Map Classs

    #region IMaps Class
    [Guid("8DD056B4-9C28-4886-B555-D1C3DB760BB3"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.Maps3"),
    ComVisible(true)]
    /// <summary>
    /// Implementation of the IMaps interface.
    /// </summary>
    /// <remarks></remarks>
    public class Maps: InterfaceCollection<Map, IMap>, IMaps
    {
        /// <summary>
        /// Retrieve a specific map by name.
        /// </summary>
        public IMap GetByName(string name)
        {
            // Exact match, first duplicate wins, null when not found.
            foreach (Map map in m_list)
            {
                if (name == map.Name)
                {
                    return map;
                }
            }
            return null;
        }
        /// <summary>
        /// Add a new map to the collection.
        /// </summary>
        /// <param name="name">The name for the new map.</param>
        /// <returns>A reference to the new map object.</returns>
        public IMap Add(string name)
        {
            Map item = new Map();
            m_list.Add(item);
            item.Name = name;
            return item;
        }
        /// <summary>
        /// Retrieve a single map object by index.
        /// </summary>
        /// <param name="index">The index of the map object to retreive.</param>
        /// <returns>A reference to the requested map object.</returns>
        public override IMap GetByIndex(int index)
        {
            return base.GetByIndex(index);
        }
    }
    #endregion	//Maps Class

    #endregion //IMap and IMaps Classes

    #region IMultiMapLabelingSetup Class
    [Guid("26B45323-DB8A-4363-83ED-84DCF1BA0A4F"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.MultiMapLabelingSetup3"),
    ComVisible(true)]
    /// <summary>
    /// Instantiable version of the IMultiMapLabelingSetup interface.
    /// </summary>
    /// <remarks></remarks>
    public class MultiMapLabelingSetup : IMultiMapLabelingSetup
    {
     
        #region IMultiMapLabelingSetup Members

        private IMaps m_maps = new Maps();
        /// <summary>
        /// The maps' collection.
        /// </summary>
        public IMaps MapCollection
        {
            get { return m_maps; }
        }

        /// <summary>
        /// Shows the multimap labeling setup dialog.
        /// </summary>
        /// <returns></returns>
        public bool Show(int parentWindowHandle)
        {
            // The first map drives the dialog and at least one map must exist; an empty collection
            // throws ArgumentOutOfRangeException here.
            IMap map = m_maps.GetByIndex(0);
            ((LabelingSetup)map.LabelingSetup).MyLabelingSetupDialog.Maps = m_maps;
            map.LabelingSetup.Show(parentWindowHandle);
            // Always true, whatever the dialog outcome.
            return true;
        }

        #endregion
    }
    #endregion //IMultiMapLabelingSetup Class
    #region FeatureClassIdentifier and FeatureClassIdentifiers

    [Guid("E1F8CA48-52D9-4aac-8757-223D05BA4F23"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.FeatureClassIdentifier3"),
    ComVisible(true)]
    /// <summary>
    /// Implementation of the IFeatureClassIdentifier interface.
    /// </summary>
    /// <remarks></remarks>
    public class FeatureClassIdentifier: IFeatureClassIdentifier
    {
        private string m_layerName = "";
        private string m_featureClassName = "";

        /// <summary>
        /// Layer name.
        /// </summary>
        public string LayerName
        {
            get { return m_layerName; }
            set { m_layerName = value; }
        }
        /// <summary>
        /// Feature class name.
        /// </summary>
        public string FeatureClassName
        {
            get { return m_featureClassName; }
            set { m_featureClassName = value; }
        }

    }
    #endregion //FeatureClassIdentifier Class

    #region FeatureClassIdentifiers Class
    [Guid("5A76D2E9-3F83-4e0b-A493-E2DBFB05F84E"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("SeldeVik.LabelingSetupGui.Interfaces.FeatureClassIdentifiers3"),
    ComVisible(true)]
    /// <summary>
    /// Implementation of the IFeatureClassIdentifiers interface.
    /// </summary>
    /// <remarks></remarks>
    public class FeatureClassIdentifiers : InterfaceCollection<FeatureClassIdentifier, IFeatureClassIdentifier>
        , IFeatureClassIdentifiers
    {
        #region IFeatureClassIdentifiers Members

        /// <summary>
        /// Add a new feature class identifier to the collection.
        /// </summary>
        /// <param name="layerName">Name of the containing layer.</param>
        /// <param name="featureClassName">Feature class name.</param>
        /// <returns></returns>
        public IFeatureClassIdentifier Add(string layerName, string featureClassName)
        {
            FeatureClassIdentifier item = new FeatureClassIdentifier();
            m_list.Add(item);
            item.LayerName = layerName;
            item.FeatureClassName = featureClassName;
            return item;
        }
        /// <summary>
        /// Remove all elements from the collection.
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
        }
        /// <summary>
        /// Copy from another instance of the IFeatureClassIdentifiers collection.
        /// </summary>
        /// <param name="inputFeatureClassIdentifiers">The input collection.</param>
        public void CopyFrom(IFeatureClassIdentifiers inputFeatureClassIdentifiers)
        {
            // Copying onto itself is skipped, because clearing first would empty the source too.
            if (this.Equals(inputFeatureClassIdentifiers)) return;
            Clear();
            int count = inputFeatureClassIdentifiers.Count;
            for (int i = 0; i < count; i++)
            {
                IFeatureClassIdentifier fcid = inputFeatureClassIdentifiers.GetByIndex(i);
                // New identifier objects are created, so the copy does not share items with the
                // source collection.
                Add(fcid.LayerName, fcid.FeatureClassName);
            }
        }

        #endregion
        /// <summary>
        /// Retrieve a single feature class identifier object by index.
        /// </summary>
        /// <param name="index">The index of the feature class identifier object to retreive.</param>
        /// <returns>A reference to the requested feature class identifier object.</returns>
        public override IFeatureClassIdentifier GetByIndex(int index)
        {
            return base.GetByIndex(index);
        }
    }
    #endregion //FeatureClassIdentifiers Class

    #endregion

    #endregion
}
