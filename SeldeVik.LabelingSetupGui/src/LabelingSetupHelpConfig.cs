using System;
using SeldeVik.Common;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// This class represent all the dialog help configurations together as one object
    /// </summary>
    [Serializable]
    public class LabelingSetupHelpConfig
    {


        #region Properties
        /// <summary>
        /// Gets or sets Main Screen Help Configuration
        /// </summary>
        public DialogHelpConfig MainScreenHelpConfig
        {
            // May be null until deserialized or set; PrependHelpUrls expects it set.
            get { return m_mainScreenHelpConfig; }
            set { this.m_mainScreenHelpConfig = value; }
        }


        /// <summary>
        /// Gets or sets Style Properties Dialog Help Configuration
        /// </summary>
        public DialogHelpConfig StylePropertiesHelpConfig
        {
            get { return m_stylePropertiesHelpConfig; }
            set { this.m_stylePropertiesHelpConfig = value; }
        }


        /// <summary>
        /// Gets or sets Symbol Expression Dialog Help Configuration
        /// </summary>
        public DialogHelpConfig SymbolExpressionHelpConfig
        {
            get { return m_symbolExpressionHelpConfig; }
            set { this.m_symbolExpressionHelpConfig = value; }
        }


        /// <summary> 
        /// Gets or sets Area Rule Properties Dialog Help Configuration
        /// </summary>
        public DialogHelpConfig AreaRulePropertiesHelpConfig
        {
            get { return m_areaRulePropertiesHelpConfig; }
            set { this.m_areaRulePropertiesHelpConfig = value; }
        }


        /// <summary>
        /// Gets or sets Point Rule Properties Dialog Help Configuration
        /// </summary>
        public DialogHelpConfig PointRulePropertiesHelpConfig
        {
            get { return m_pointRulePropertiesHelpConfig; }
            set { this.m_pointRulePropertiesHelpConfig = value; }
        }


        /// <summary>
        /// Gets or sets Line Rule Properties Dialog Help Configuration
        /// </summary>
        public DialogHelpConfig LineRulePropertiesHelpConfig
        {
            get { return m_lineRulePropertiesHelpConfig; }
            set { this.m_lineRulePropertiesHelpConfig = value; }
        }

        /// <summary>
        /// Get or set Expression Builder Help Configuration
        /// </summary>
        public DialogHelpConfig ExpressionBuilderHelpConfig
        {
            get { return this.m_expressionBuilderHelpConfig; }
            set { this.m_expressionBuilderHelpConfig = value; }
        }
        #endregion
        #region members
        /// <summary>
        /// None of these fields is initialized, so every one must be set before PrependHelpUrls is
        /// called.
        /// </summary>
        private DialogHelpConfig m_mainScreenHelpConfig;
        private DialogHelpConfig m_stylePropertiesHelpConfig;
        private DialogHelpConfig m_symbolExpressionHelpConfig;
        private DialogHelpConfig m_areaRulePropertiesHelpConfig;
        private DialogHelpConfig m_pointRulePropertiesHelpConfig;
        private DialogHelpConfig m_lineRulePropertiesHelpConfig;
        private DialogHelpConfig m_expressionBuilderHelpConfig;
        #endregion

        #region public methods
        /// <summary>
        /// This method is used to preprend the help url with the specified prefix
        /// </summary>
        /// <param name="prefix">The prefix to be prepend to each help url</param>
        public void PrependHelpUrls(string prefix)
        {
            // Every config must be non-null or a NullReferenceException stops the method partway,
            // leaving the earlier URLs already prefixed.
            m_mainScreenHelpConfig.HelpSourceUrl = prefix + m_mainScreenHelpConfig.HelpSourceUrl;
            // The prefix is added each time this runs, so calling it twice doubles the prefix.
            m_stylePropertiesHelpConfig.HelpSourceUrl = prefix + m_stylePropertiesHelpConfig.HelpSourceUrl;
            m_symbolExpressionHelpConfig.HelpSourceUrl = prefix + m_symbolExpressionHelpConfig.HelpSourceUrl;
            m_areaRulePropertiesHelpConfig.HelpSourceUrl = prefix + m_areaRulePropertiesHelpConfig.HelpSourceUrl;
            m_pointRulePropertiesHelpConfig.HelpSourceUrl = prefix + m_pointRulePropertiesHelpConfig.HelpSourceUrl;
            m_lineRulePropertiesHelpConfig.HelpSourceUrl = prefix + m_lineRulePropertiesHelpConfig.HelpSourceUrl;
            // A null HelpSourceUrl concatenates as an empty string, which leaves just the prefix.
            m_expressionBuilderHelpConfig.HelpSourceUrl = prefix + m_expressionBuilderHelpConfig.HelpSourceUrl;
        }
        #endregion
    }
}
