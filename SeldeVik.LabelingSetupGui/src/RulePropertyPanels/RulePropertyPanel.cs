using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;
using System.Resources;
using System.Drawing;
using SeldeVik.Common;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public partial class RulePropertyPanel : UserControl
    {
        protected ToolTip m_toolTip;
        protected ErrorProvider errors;
        protected ErrorProvider warnings;

        protected IPlacementRule m_placementRule;

        #region Shared properties

        protected RulePropertyConfig m_config;

        protected static string[] m_offsetUnitsArray = null;
        protected static double[] m_offsetFromInchesFactorArray = null;

        /// <summary>
        /// The glyph box is anchored on its right edge: a narrower or wider image keeps the right
        /// side fixed, and a shorter image is centred vertically. Taller images keep the box
        /// height.
        /// </summary>
        public void SetGlyph(String glyphResource)
        {
            Image img = (Image)new ResourceManager(typeof(Resources)).GetObject(glyphResource);
            if (img != null)
            {
                if (img.Width != glyphBox.Width)
                {
                    glyphBox.Location = new Point(glyphBox.Location.X + glyphBox.Width - img.Width, glyphBox.Location.Y);
                    glyphBox.Width = img.Width;
                }
                if (img.Height < glyphBox.Height)
                {
                    glyphBox.Location = new Point(glyphBox.Location.X, glyphBox.Location.Y + (glyphBox.Height - img.Height) / 2);
                    glyphBox.Height = img.Height;
                }
                this.glyphBox.Image = img;

                // Shown again because an earlier call or a subclass may have hidden it.
                this.MainGlyphVisible = true;    // Show the element. In the event the user switched the parent placement type,
                                                 // the glyph may change from an empty image to a populated image
            }
        }

        // Default to true directly here; any subclass that doesn't want to load defaults must
        // set this to false after initializing.
        protected bool m_loadDefaults = true;

        #endregion

        public RulePropertyPanel()
        {
            InitializeComponent();
        }

        #region RulePropertyPanel methods
        public virtual void InitializePanel()
        {
            // Optional for subclass to overload if the panel requires initialization after being instantiated
        }

        /// <summary>
        /// Only forms of type MtForm are told; panels hosted elsewhere notify nobody.
        /// </summary>
        protected void InformParentOfValidation()
        {
            MtForm form = this.FindForm() as MtForm;
            if (form != null)
            {
                form.ValidationChanged(this, null);
            }
        }

        /// <summary>
        /// Clamps newValue into [minValue, maxValue], warning when it had to change it and clearing
        /// the warning otherwise.
        /// </summary>
        protected double CheckValueRangeAndSetWarning(double newValue, double minValue, double maxValue, Control c)
        {
            if (newValue > maxValue)
            {
                if (warnings != null)
                {
                    warnings.SetError(c, Resources.ValueResetToAllowedRange);
                }
                return maxValue;
            }
            else if (newValue < minValue)
            {
                if (warnings != null)
                {
                    warnings.SetError(c, Resources.ValueResetToAllowedRange);
                }
                return minValue;
            }
            else
            {
                if (warnings != null)
                {
                    warnings.SetError(c, "");
                }
                return newValue;
            }
        }

        #endregion

        #region Shared Properties

        /// <summary>
        /// Gets or sets the tool tip.
        /// </summary>
        /// <value>The tool tip.</value>
        public ToolTip ToolTip
        {
            get { return m_toolTip; }
            set { m_toolTip = value; }
        }

        /// <summary>
        /// Gets or sets the error provider.
        /// </summary>
        /// <value>The error provider.</value>
        public ErrorProvider Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        /// <summary>
        /// Gets or sets the warning provider.
        /// </summary>
        /// <value>The warning provider.</value>
        public ErrorProvider Warnings
        {
            get { return warnings; }
            set { warnings = value; }
        }

        public bool LoadDefaults
        {
            get { return m_loadDefaults; }
            set { m_loadDefaults = value; }
        }

        public IPlacementRule PlacementRule
        {
            get
            {
                return m_placementRule;
            }
            set
            {
                m_placementRule = value;
            }
        }

        /// <summary>
        /// Panel specific config settings used to set panel specific information. For example,
        /// glyph resources.
        /// </summary>
        /// <value>The config.</value>
        public RulePropertyConfig MyConfig
        {
            get { return m_config; }
            set { m_config = value; }
        }

        /// <summary>
        /// Order must match OffsetFromInchesFactorArray; the selected index is used as an index
        /// into both.
        /// </summary>
        public static String[] OffsetUnitsArray
        {
            get
            {
                if (m_offsetUnitsArray == null)
                {
                    m_offsetUnitsArray = new String[] { "in", "cm", "pt" };
                }
                return m_offsetUnitsArray;
            }
        }

        /// <summary>
        /// Units per inch for each entry in OffsetUnitsArray: 1 in, 2.54 cm, 72 pt. Multiply inches
        /// by these to display, divide to store.
        /// </summary>
        public static double[] OffsetFromInchesFactorArray
        {
            get
            {
                if(m_offsetFromInchesFactorArray == null)
                {
                    m_offsetFromInchesFactorArray = new double[] { 1.0d, 2.54d, 72.0d };
                }
                return m_offsetFromInchesFactorArray;
            }
        }



        #endregion

        #region Methods for a panel to override

        /// <summary>
        /// Each concrete panel must override this; it returns false when input is invalid and
        /// nothing should be saved.
        /// </summary>
        public virtual bool StoreProperty()
        {
            throw new NotImplementedException("This method needs to be overloaded by the specialized class");
        }

        #endregion

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public bool MainGlyphVisible
        {
            get
            {
                return this.glyphBox.Visible;
            }
            set
            {
                this.glyphBox.Visible = value;
            }
        }

        private void RulePropertyPanel_Load(object sender, EventArgs e)
        {
            // If the panel config names a glyph, show it; otherwise hide the glyph box
            if (m_config != null && m_config.GlyphResource != null && m_config.GlyphResource != "")
            {
                this.SetGlyph(m_config.GlyphResource);
            }
            else
            {
                glyphBox.Visible = false;
            }
        }
    }
}
