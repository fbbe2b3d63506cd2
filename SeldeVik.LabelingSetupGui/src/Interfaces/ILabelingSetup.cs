/*
 * Root COM interface of the labeling setup. It holds the placement rules, layers and buckets, a
 * default rule name for each feature type, the expression validators and the file and folder paths
 * the GUI is given. Show opens the GUI, and the Serialize family turns the whole setup into a
 * string and back.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("7F91628E-85FD-4625-B333-F70775794960")]
    public interface ILabelingSetup
    {
        IPlacementRules PlacementRules                     { get; set; }
        ILayers         Layers                             { get; set; }
        /// <summary>
        /// Buckets is get-only, while PlacementRules and Layers can be replaced as a whole.
        /// </summary>
        IBuckets        Buckets                            { get; }
        double          FontSizeGranularity                { get; set; }
        /// <summary>
        /// Text expressions and symbol expressions each get their own validator.
        /// </summary>
        IExpressionValidator TextExpressionValidator       { get; set; }
        IExpressionValidator SymbolExpressionValidator     { get; set; }
        string          GuiConfigPath                      { get; set; }
        string          GuiConfigVerificationPublicKey     { get; set; }
        string          ExpressionBuilderConfigPath        { get; set; }
        string          DefaultSymbolFilePath              { get; set; }

        /// <summary>
        /// Default rule names are kept per FeatureType, and each one is changed through
        /// SetDefaultPlacementRuleName with the same FeatureType key.
        /// </summary>
        string          GetDefaultPlacementRuleName(FeatureType featureType);
        void            SetDefaultPlacementRuleName(FeatureType featureType, string name);

        /// <summary>
        /// Show takes the parent window handle as an int and reports its outcome as a bool.
        /// </summary>
        bool            Show(int parentWindowHandle);
        string          SymbolParserDllFolderPath          { get; set; }
        string          HelpFolderPath                     { get; set; }
        bool            SimpleDisplayControl               { get; set; }
        bool            RunningForGTech                    { get; set; }

        /// <summary>
        /// Serialize returns the setup as one string, and Deserialize takes such a string back, its
        /// parameter name marking it as compressed; the ForFME variants add an fmeHome path
        /// argument.
        /// </summary>
        string          Serialize();
        void            Deserialize(string compressedSerializeString);
        string          SerializeForFME(string fmeHome);
        void            DeserializeForFME(string compressedSerializeString, string fmeHome);
    }

}
