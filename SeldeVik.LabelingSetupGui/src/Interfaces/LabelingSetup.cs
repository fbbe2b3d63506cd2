using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// COM entry point: holds the rules, layers and default-rule names, and builds the setup
	/// dialog.
	/// </summary>
	[ComVisible(true),
	Guid("3429363E-3838-4a91-956C-9D71B0C116F9"),
	ProgId("SeldeVik.LabelingSetupGui.Interfaces.LabelingSetup3"),
	ClassInterface(ClassInterfaceType.None)]
	public class LabelingSetup : ILabelingSetup
	{
		/// <summary>
		/// Maps each feature type to the upper-cased name of its default rule.
		/// </summary>
		private Dictionary<FeatureType, string> m_defaultPlacementRules = new Dictionary<FeatureType, string>();
        private string m_configSignaturePublicKey;
		private string m_defaultSymbolFilePath;
		private string m_expressionBuilderConfigPath;
		private double m_fontSizeGranularity;
		private string m_guiConfigPath;
		private LabelingSetupDialog m_labelingSetupDialog;
		private Layers m_layers;
		private Buckets m_buckets = new Buckets();
		private IntPtr m_parentHandle;
		private PlacementRules m_placementRules;
		private IExpressionValidator m_symbolExpressionValidator;
		private string m_symbolParserDllFolderPath;
		private IExpressionValidator m_textExpressionValidator;
		private string m_helpFolderPath;
		private bool m_simpleDisplayControl;
		private bool m_runningForGtech;

		public LabelingSetup()
		{
			m_placementRules = new PlacementRules();
			m_layers = new Layers();
		}

		#region Custom Properties - Not in Interface but Needed to make the GUI work

		/// <summary>
		/// Gets the LabelingSetupDialog form.
		/// </summary>
		public LabelingSetupDialog MyLabelingSetupDialog
		{
			get
			{
				// The dialog is built lazily once and then reused, so config files are read only
				// on first access.
				if (m_labelingSetupDialog == null)
				{
					//Checks all pre-req settings
					if (m_expressionBuilderConfigPath == null || m_expressionBuilderConfigPath.Length == 0)
						throw new NullReferenceException("The ExpressionBuilderConfigPath has to be assigned before invoking the LabelManger Show method.");

					if (m_guiConfigPath == null || m_guiConfigPath.Length == 0)
						throw new NullReferenceException("The GuiConfigPath has to be assigned before invoking the LabelManger Show method.");

					if (m_helpFolderPath == null || m_helpFolderPath.Length == 0)
						throw new NullReferenceException("The HelpFolderPath has to be assigned before invoking the LabelManger Show method.");

					if (m_symbolParserDllFolderPath == null || m_symbolParserDllFolderPath.Length == 0)
						throw new NullReferenceException("The SymbolParserDllFolderPath has to be assigned before invoking the LabelManger Show method.");

					if (m_defaultSymbolFilePath == null || m_defaultSymbolFilePath.Length == 0)
						throw new NullReferenceException("The DefaultSymbolFilePath has to be assigned before invoking the LabelManger Show method.");

					if (m_textExpressionValidator == null)
						throw new NullReferenceException("The TextExpressionValidator has to be assigned before invoking the LabelManger Show method.");

					if (m_symbolExpressionValidator == null)
						throw new NullReferenceException("The SymbolExpressionValidator has to be assigned before invoking the LabelManger Show method.");

					//Initializes the labeling gui
					m_labelingSetupDialog = new LabelingSetupDialog(this);

					//Deserializes the expression builder config
					XmlSerializer serializer = new XmlSerializer(typeof(SeldeVik.Components.ExpressionBuilderConfig));
					SeldeVik.Components.ExpressionBuilderConfig expressionBuilderConfig;
					using (StreamReader reader = new StreamReader(m_expressionBuilderConfigPath))
						expressionBuilderConfig = (SeldeVik.Components.ExpressionBuilderConfig)serializer.Deserialize(reader);

					//Deserializes the labeling setup config
					XmlReader xr = null;
					//load file
					xr = new XmlTextReader(new StreamReader(m_guiConfigPath)) { XmlResolver = null };
					try
					{
						serializer = new XmlSerializer(typeof(LabelingSetupConfig));
					}
					catch (Exception e)
					{
						// Assumes InnerException is non-null; if it is null, a
						// NullReferenceException replaces the original error.
						String innerMessage = e.InnerException.Message;
                    }
					// If the serializer construction above failed, the expression builder
					// serializer is still in use here.
					LabelingSetupConfig labelingSetupConfig;
					using (xr)
						labelingSetupConfig = (LabelingSetupConfig)serializer.Deserialize(xr);

					//Prepends Help folder before file name
					labelingSetupConfig.HelpConfig.PrependHelpUrls(m_helpFolderPath);
					
					//Assigns the object to call
					m_labelingSetupDialog.ExpressionBuilderConfig = expressionBuilderConfig;
					m_labelingSetupDialog.LabelingSetupConfig = labelingSetupConfig;
					m_labelingSetupDialog.SymbolParserDllPath = SymbolParserDllFolderPath;
					// The flags are copied once; changing them after the dialog exists has no
					// effect on it.
					m_labelingSetupDialog.SimpleDisplayControlFlag = SimpleDisplayControl;
					m_labelingSetupDialog.RunningForGTechFlag = RunningForGTech;
				}
				return m_labelingSetupDialog;
			}
		}

		/// <summary>
		/// Gets or sets the parent window handle.
		/// </summary>
		public IntPtr ParentHandle
		{
			get { return m_parentHandle; }
			set { m_parentHandle = value; }
		}

		/// <summary>
		/// Gets or sets the text expression validator.
		/// </summary>
		[XmlIgnore]
		public IExpressionValidator TextExpressionValidator
		{
			get { return m_textExpressionValidator; }
			set { m_textExpressionValidator = value; }
		}
		
		/// <summary>
		/// Gets or sets the symbol expression validator.
		/// </summary>
		[XmlIgnore]
		public IExpressionValidator SymbolExpressionValidator
		{
			get { return m_symbolExpressionValidator; }
			set { m_symbolExpressionValidator = value; }
		}

		#endregion

		#region  Properties Part of Interface

		/// <summary>
		/// Gets or sets the Labeling Gui Config path.
		/// </summary>
		public string GuiConfigPath
		{
			get { return m_guiConfigPath; }
			set { m_guiConfigPath = value; }
		}

		/// <summary>
		/// Gets or sets the public key used to verify the config file signature.
		/// </summary>
		public string GuiConfigVerificationPublicKey
		{
			get { return m_configSignaturePublicKey; }
			set { m_configSignaturePublicKey = value; }
		}

		/// <summary>
		/// Gets or sets the Expression Builder Configuration file path.
		/// </summary>
		public string ExpressionBuilderConfigPath
		{
			get { return m_expressionBuilderConfigPath; }
			set { m_expressionBuilderConfigPath = value; }
		}

		/// <summary>
		/// Gets or sets the default symbol file path.
		/// </summary>
		public string DefaultSymbolFilePath
		{
			get { return m_defaultSymbolFilePath; }
			set { m_defaultSymbolFilePath = value; }
		}

		/// <summary>
		/// The placement rules.
		/// </summary>
		[XmlIgnore]
		public IPlacementRules PlacementRules
		{
			get { return m_placementRules; }
			set { m_placementRules = (PlacementRules)value; }
		}

		/// <summary>
		/// The layer setup.
		/// </summary>
		[XmlIgnore]
		public ILayers Layers
		{
			get { return m_layers; }
			set { m_layers = (Layers)value; }
		}

		/// <summary>
		/// The buckets.
		/// </summary>
		[XmlIgnore]
		public IBuckets Buckets
		{
			get { return m_buckets; }
		}

		/// <summary>
		/// Gets or sets the font size granularity.
		/// </summary>
		public double FontSizeGranularity
		{
			get { return m_fontSizeGranularity; }
			set { m_fontSizeGranularity = value; }
		}

		/// <summary>
		/// Gets or sets the symbol parser dll folder path.
		/// </summary>
		public string SymbolParserDllFolderPath
		{
			get { return m_symbolParserDllFolderPath; }
			set { m_symbolParserDllFolderPath = value; }
		}

		/// <summary>
		/// Gets or sets the help folder path.
		/// </summary>
		public string HelpFolderPath
		{
			get { return m_helpFolderPath; }
			set { m_helpFolderPath = value; }
		}

		/// <summary>
		/// Gets or sets the simple display control flag.
		/// If true, preserves display control false controls that were set previously,
		/// just changes the display control all control to all.
		/// </summary>
		public bool SimpleDisplayControl
		{
			get { return m_simpleDisplayControl; }
			set { m_simpleDisplayControl = value; }
		}

		/// <summary>
		/// Gets or sets the Running For GTech flag.
		/// If true, turns all the Editor features on.
		/// </summary>
		public bool RunningForGTech
		{
			get { return m_runningForGtech; }
			set { m_runningForGtech = value; }
		}

		#endregion

		/// <summary>
		/// Shows the LabelingSetupDialog form.
		/// </summary>
		/// <param name="parentHandle">The parent handle of the main form.</param>
		/// <returns>True if the form was closed with OK, otherwise false.</returns>
		public bool Show(int parentHandle)
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			// The key is only checked for null; an empty string passes this check.
			if (m_configSignaturePublicKey == null)
				throw new Exception("Config file verification signature not set.");
			// The int handle is wrapped so that it can be used as the dialog owner.
			return (MyLabelingSetupDialog.ShowDialog(new WindowHandleWrapper(parentHandle)) == DialogResult.OK);
		}

		/// <summary>
		/// Gets the name of a default placment rule.
		/// </summary>
		/// <param name="featureType">The feature type.</param>
		/// <returns>The name of the default placement rule, or null if none is set.</returns>
		public string GetDefaultPlacementRuleName(FeatureType featureType)
		{
			// Returns null when no default has been set for the feature type.
			if (m_defaultPlacementRules.ContainsKey(featureType))
				return m_defaultPlacementRules[featureType];
			return null;
		}

		/// <summary>
		/// Sets the default placment rule.
		/// </summary>
		/// <param name="featureType">The feature type.</param>
		/// <param name="name">The name of the default placement rule.</param>
		public void SetDefaultPlacementRuleName(FeatureType featureType, string name)
		{
			// Names are upper-cased to match GetByName's case-insensitive comparison. A null name
			// throws.
			m_defaultPlacementRules[featureType] = name.ToUpper();
		}

		/// <summary>
		/// Serializes this instance to a compressed config string.
		/// </summary>
		/// <returns>A compressed serialized string.</returns>
		public string Serialize()
		{
			ConfigurationSerializer serializer = new ConfigurationSerializer();
			return serializer.Serialize(this);
		}

		/// <summary>
		/// Deseriliazes to this instance from a compressed serialized string.
		/// </summary>
		/// <param name="compressedSerializeString">A compressed serialize string.</param>
		public void Deserialize(string compressedSerializeString)
		{
			ConfigurationSerializer serializer = new ConfigurationSerializer();
			serializer.Deserialize(compressedSerializeString, this);
		}

		/// <summary>
		/// Serializes this instance to a compressed FME config string.
		/// </summary>
		/// <returns>A compressed serialized string.</returns>
		public string SerializeForFME(string fmeHome)
		{
			FMEConfigurationSerializer serializer = new FMEConfigurationSerializer(fmeHome);
			return serializer.Serialize(this);
		}

		/// <summary>
		/// Deseriliazes to this instance from a compressed FME config string.
		/// </summary>
		/// <param name="compressedSerializeString">A compressed serialize string.</param>
		public void DeserializeForFME(string compressedSerializeString, string fmeHome)
		{
			FMEConfigurationSerializer serializer = new FMEConfigurationSerializer(fmeHome);
			serializer.Deserialize(compressedSerializeString, this);
		}

		/// <summary>
		/// Adapts a raw int window handle to IWin32Window. On 64-bit processes, handles wider than
		/// an int cannot be passed in.
		/// </summary>
		public class WindowHandleWrapper : IWin32Window
		{
			IntPtr m_handle;

			public WindowHandleWrapper(int myHandle)
			{
				m_handle = new IntPtr(myHandle);
			}

			public IntPtr Handle
			{
				get { return m_handle; }
			}
		}
	}
}
