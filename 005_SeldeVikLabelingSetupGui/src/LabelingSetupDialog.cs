using System;
using System.Windows.Forms;
using SeldeVik.Common;
using SeldeVik.Components;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// The main Labeling Setup screen that LabelingSetup.Show opens. LabelingSetup creates it once
    /// and sets the configs, paths and flags after the constructor, so they are read when the
    /// screen loads. This part holds only what the callers use; the grid of the setup is not
    /// written yet.
    /// </summary>
    public partial class LabelingSetupDialog : MtForm
    {
        /// <summary>
        /// Column indexes of the setup grid, one per cell handler.
        /// </summary>
        public const int CN_NAME = 0;
        public const int CN_FEATURE_TYPE = 1;
        public const int CN_IS_LABELED = 2;
        public const int CN_RULE = 3;
        public const int CN_STYLE = 4;
        public const int CN_PRIORITY = 5;
        public const int CN_IS_OBSTACLE = 6;
        public const int CN_LABEL_IN_SCALE_RANGE = 7;

        private ILabelingSetup m_labelingSetup;
        private ExpressionBuilderConfig m_expressionBuilderConfig;
        private LabelingSetupConfig m_labelingSetupConfig;
        private string m_symbolParserDllPath;
        private bool m_simpleDisplayControlFlag;
        private bool m_runningForGTechFlag;
        private IMaps m_maps;

        public LabelingSetupDialog(ILabelingSetup labelingSetup)
        {
            InitializeComponent();
            m_labelingSetup = labelingSetup;
        }

        #region Properties

        public ExpressionBuilderConfig ExpressionBuilderConfig
        {
            get { return m_expressionBuilderConfig; }
            set { m_expressionBuilderConfig = value; }
        }

        public LabelingSetupConfig LabelingSetupConfig
        {
            get { return m_labelingSetupConfig; }
            set { m_labelingSetupConfig = value; }
        }

        /// <summary>
        /// The folder of the symbol parser library (LabelingSetup.SymbolParserDllFolderPath).
        /// </summary>
        public string SymbolParserDllPath
        {
            get { return m_symbolParserDllPath; }
            set { m_symbolParserDllPath = value; }
        }

        public bool SimpleDisplayControlFlag
        {
            get { return m_simpleDisplayControlFlag; }
            set { m_simpleDisplayControlFlag = value; }
        }

        public bool RunningForGTechFlag
        {
            get { return m_runningForGTechFlag; }
            set { m_runningForGTechFlag = value; }
        }

        /// <summary>
        /// The maps of a multi-map setup; null for a single setup.
        /// </summary>
        public IMaps Maps
        {
            get { return m_maps; }
            set { m_maps = value; }
        }

        #endregion

        #region Event Handlers

        private void LabelingSetupDialog_Load(object sender, EventArgs e)
        {
            if (m_labelingSetupConfig != null && m_labelingSetupConfig.HelpConfig != null)
            {
                m_helpConfig = m_labelingSetupConfig.HelpConfig.MainScreenHelpConfig;
            }
            MtForm_Load(sender, e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
