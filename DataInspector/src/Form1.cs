/*
 * Reads a dataset chosen in an FME source dialog and groups its features two ways, by feature type
 * and by geometry class, into on-disk feature vectors with running bounding boxes. It shows
 * counts, coordinate systems, format properties, schemas and attributes in six tabs, and draws the
 * rows selected on the first two tabs in a side preview panel. Reading and writing run on a worker
 * thread that fills or walks the same dictionaries the tab and paint handlers read. For that
 * reason Open and Save are disabled while the thread runs, and the tabs are disabled during a read
 * as well. Features, vectors, rectangles, the reader and the writer all come from the one session
 * made in the constructor; ResetAllDictionaries disposes the stored objects before each read and
 * on Dispose. Save As sends the stored schema features first and then every stored feature to a
 * writer chosen in a destination dialog.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;
using Safe.FMEObjects;
using System.Collections;
using System.Threading;
using System.Resources;

namespace DataInspector
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage featureTypeTab;
		private System.Windows.Forms.TabPage geometryTypeTab;
		private System.Windows.Forms.TabPage coordTab;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabPanels;
        private System.Windows.Forms.MenuItem fileMenu;
        private System.Windows.Forms.MenuItem openOption;
        private System.Windows.Forms.MenuItem exitOption;
        private System.Windows.Forms.TabPage formatTab;
        private System.Windows.Forms.TabPage schemaInfoTab;
        private System.Windows.Forms.MenuItem helpMenu;
        private System.Windows.Forms.MenuItem aboutOption;
        private System.Windows.Forms.MenuItem saveAsOption;
        private System.Windows.Forms.OpenFileDialog openPipelineDialog;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stays null when CreateSession throws; FME_found tests this field, and every FME object
        /// used later is created from it.
        /// </summary>
        private IFMEOSession m_fmeSession = null;
        /// <summary>
        /// The log file and the dialog are obtained only when the session exists, and are otherwise
        /// left null.
        /// </summary>
        private IFMEOLogFile m_fmeLogFile = null;
        private IFMEODialog m_fmeDialog = null;
        /// <summary>
        /// Filled in by SourcePrompt; its Format and Dataset choose the reader in executeRead, and
        /// its Format is the value sent in the format-info query.
        /// </summary>
        private FMEOFormatInfo m_dataInfo = null;                // keeps track of the info about the source dataset
        /// <summary>
        /// Filled in by DestinationPrompt and read only by executeWrite to create and open the
        /// writer.
        /// </summary>
        private FMEOFormatInfo m_outputDataInfo = null;          // keeps track of the info about the destination dataset
        /// <summary>
        /// The same collection goes to both SourcePrompt and DestinationPrompt, and then to
        /// CreateReader or CreateWriter, so each prompt works on what the previous one left in it.
        /// </summary>
        private StringCollection m_createDirectives = null;      // dynamic schema directives

        /// <summary>
        /// Owns the schema feature objects themselves; disposeSchemaDictionaryEntries releases
        /// them. Being a SortedList, it yields feature types in key order, which sets both the
        /// drop-box order and the order in which schemas are written.
        /// </summary>
        private SortedList m_featTypeToSchemaDict = null;        // key is Feature Type, data is schema Feature
        /// <summary>
        /// Owns one cloned feature per type, the first one read;
        /// disposeFeatTypeAttrDictionaryEntries releases them.
        /// </summary>
        private SortedList m_featTypeToAttributesDict = null;    // key is Feature Type, data is its first feature
        /// <summary>
        /// Sorted by feature type name, so the write order and the feature type rows follow that
        /// order. Each vector receives every feature of its type, whether or not it has geometry.
        /// </summary>
        private SortedList m_featTypeToFeatVectDict = null;      // key is Feature Type, data is Feature Vector
        /// <summary>
        /// Works as a set of distinct coordinate system names, each stored as both key and value.
        /// updateCoordSysTab checks its Count, and the drop-box handler reads entry 0 when "All
        /// Feature Types" is chosen.
        /// </summary>
        private SortedList m_coordSysDict = null;                // key is Coordinate System, data is Coordinate System
        /// <summary>
        /// Holds one IFMEORectangle per feature type, created alongside its vector. Each box starts
        /// at the Double.MaxValue and Double.MinValue extremes, so the first real bound replaces
        /// them.
        /// </summary>
        private ListDictionary m_featTypeToBoundingBoxDict = null;    // key is Feature Type, data is Rectangle

        /// <summary>
        /// Keyed by the FMEOGeometryClass of a feature's top-level geometry; features with no
        /// geometry never enter it.
        /// </summary>
        private SortedList m_geometryTypeToFeatVectDict = null;      // key is Geometry Type, data is Feature Vector
        private ListDictionary m_geometryTypeToBoundingBoxDict = null;    // key is Geometry Type, data is Rectangle

        /// <summary>
        /// Holds only the most recent read or write thread; Dispose aborts and joins it.
        /// </summary>
        private Thread m_workerThread = null;                    // thread to read and write, irrelevant for preview

        private const int m_kMaxFeaturesInMemory = 500;             // max number of features stored before writing to disk
        /// <summary>
        /// Progress text changes each time the counter reaches this value; for 1234 features read,
        /// it updates at 500 and 1000 only.
        /// </summary>
        private const int m_kUpdateInterval = 500;               // update the status bar every n features
        private System.Windows.Forms.ComboBox schemaFeatureDropBox;
        private System.Windows.Forms.ComboBox featureTypeDropBox;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.ListView featureTypeView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView geometryTypeView;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ListView coordSysView;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ListView formatInfoView;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ListView schemaInfoView;
        private System.Windows.Forms.Label featureTypeLabel;
        private System.Windows.Forms.Label schemaFeatureLabel;
        private System.Windows.Forms.TabPage attributesInfoTab;
        private System.Windows.Forms.Label featureAttributesLabel;
        private System.Windows.Forms.ListView attributesInfoView;
        private System.Windows.Forms.ComboBox featTypeAttrDropBox;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.Panel previewPanel;
        
        /// <summary>
        /// Creates the FME session, then logging, the dialog and the format holders, then the empty
        /// dictionaries and the list sorters. Menus that need FME are enabled only after a session
        /// exists.
        /// </summary>
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // executeRead and executeWrite set the cursor, the status bar, menu items and list
            // views directly from the worker thread; turning this check off stops Windows Forms
            // from rejecting those cross-thread calls.
            Control.CheckForIllegalCrossThreadCalls = false;

            try
            {
                // If this throws, the message box is shown and the form still opens, but the block
                // below is skipped, so Open and About keep the disabled state set in
                // InitializeComponent.
                m_fmeSession = FMEObjects.CreateSession();
            }
            catch (FMEOException e)
            {
                m_fmeSession = null;
                MessageBox.Show(this, e.FmeErrorMessage, "Dataset Analyzer Tool", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Everything in this block needs the session, so a machine without FME gets a form
            // that can only show empty tabs and exit.
            if (FME_found)
            {
                //
                // Initialize the FME session. It is required to initialize
                // the session in order to initialize the Logging and Dialog parts.
                //
                StringCollection rGeomCollection = new StringCollection();
                // Init takes a flat list of name and value pairs; here it is the single pair
                // FME_USE_RICH_GEOMETRY followed by YES or NO.
                rGeomCollection.Add("FME_USE_RICH_GEOMETRY");

                string rGeom = "YES";
                // Only the exact value NO turns rich geometry off; an unset variable, "no" or any
                // other text leaves YES.
                if (Environment.GetEnvironmentVariable("FME_DI_USE_RICH_GEOMETRY") == "NO")
                    rGeom = "NO";
                rGeomCollection.Add(rGeom);
                m_fmeSession.Init(rGeomCollection);

                m_fmeLogFile = m_fmeSession.LogFile(); 
                // The log file sits in the user's temporary folder under a fixed name, so each run
                // of the tool reuses the same path.
                m_fmeLogFile.SetFileName(System.IO.Path.GetTempPath() + "datasetanalyzertool.log", false);

                m_fmeDialog = m_fmeSession.CreateDialogBox();
                // Giving the dialog this form's handle makes the FME source, destination and About
                // dialogs open over this window.
                m_fmeDialog.SetParentWindow(Handle);

                m_dataInfo = new FMEOFormatInfo();
                m_outputDataInfo = new FMEOFormatInfo();
                
                // Both items start disabled in InitializeComponent, so enabling them only here
                // keeps every FME action out of reach without a session.
                openOption.Enabled = true;
                aboutOption.Enabled = true;

            }
            // The dictionaries are created even without a session, so ResetAllDictionaries in
            // Dispose always finds non-null collections to walk.
            m_createDirectives = new StringCollection();


            m_featTypeToSchemaDict = new SortedList();
            m_featTypeToAttributesDict = new SortedList();
            m_featTypeToFeatVectDict = new SortedList();
            m_featTypeToBoundingBoxDict = new ListDictionary();

            m_coordSysDict = new SortedList();

            m_geometryTypeToFeatVectDict = new SortedList();
            m_geometryTypeToBoundingBoxDict = new ListDictionary();


            // The tabs and Save stay off until executeRead finishes a read successfully and
            // enables them.
            tabPanels.Enabled = false;
            saveAsOption.Enabled = false;

            // Each list view gets its own comparer; columnClick later reads that comparer's sort
            // order to decide which direction to sort next.
            featureTypeView.ListViewItemSorter = new ListViewItemComparer();
            geometryTypeView.ListViewItemSorter = new ListViewItemComparer();
            coordSysView.ListViewItemSorter = new ListViewItemComparer();
            formatInfoView.ListViewItemSorter = new ListViewItemComparer();
            schemaInfoView.ListViewItemSorter = new ListViewItemComparer();
            attributesInfoView.ListViewItemSorter = new ListViewItemComparer();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}


            // The reader or writer thread is stopped, and waited for, before the dictionaries are
            // disposed, so it cannot append to or read from freed feature vectors.
            if (m_workerThread != null)
            {
                m_workerThread.Abort();
                m_workerThread.Join();
            }

            // The dictionaries are emptied before the log, dialog and session are released,
            // because the features, vectors and rectangles they hold were all created by that
            // session.
            ResetAllDictionaries();

            if (m_fmeLogFile != null)
            {
                m_fmeLogFile.Dispose();
                m_fmeLogFile = null;
            }
            if (m_fmeDialog != null)
            {
                m_fmeDialog.Dispose();
                m_fmeDialog = null;
            }
            // The session is disposed last, after the log file and dialog that were obtained from
            // it.
            if (m_fmeSession != null)
            {
                m_fmeSession.Dispose();
                m_fmeSession = null;
            }
            
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabPanels = new System.Windows.Forms.TabControl();
			this.featureTypeTab = new System.Windows.Forms.TabPage();
			this.featureTypeView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.geometryTypeTab = new System.Windows.Forms.TabPage();
			this.geometryTypeView = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.coordTab = new System.Windows.Forms.TabPage();
			this.featureTypeLabel = new System.Windows.Forms.Label();
			this.featureTypeDropBox = new System.Windows.Forms.ComboBox();
			this.coordSysView = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.formatTab = new System.Windows.Forms.TabPage();
			this.formatInfoView = new System.Windows.Forms.ListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.schemaInfoTab = new System.Windows.Forms.TabPage();
			this.schemaFeatureLabel = new System.Windows.Forms.Label();
			this.schemaInfoView = new System.Windows.Forms.ListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.schemaFeatureDropBox = new System.Windows.Forms.ComboBox();
			this.attributesInfoTab = new System.Windows.Forms.TabPage();
			this.featureAttributesLabel = new System.Windows.Forms.Label();
			this.attributesInfoView = new System.Windows.Forms.ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.featTypeAttrDropBox = new System.Windows.Forms.ComboBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.openOption = new System.Windows.Forms.MenuItem();
			this.saveAsOption = new System.Windows.Forms.MenuItem();
			this.exitOption = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.aboutOption = new System.Windows.Forms.MenuItem();
			this.openPipelineDialog = new System.Windows.Forms.OpenFileDialog();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.tabPanels.SuspendLayout();
			this.featureTypeTab.SuspendLayout();
			this.geometryTypeTab.SuspendLayout();
			this.coordTab.SuspendLayout();
			this.formatTab.SuspendLayout();
			this.schemaInfoTab.SuspendLayout();
			this.attributesInfoTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPanels
			// 
			this.tabPanels.Controls.Add(this.featureTypeTab);
			this.tabPanels.Controls.Add(this.geometryTypeTab);
			this.tabPanels.Controls.Add(this.coordTab);
			this.tabPanels.Controls.Add(this.formatTab);
			this.tabPanels.Controls.Add(this.schemaInfoTab);
			this.tabPanels.Controls.Add(this.attributesInfoTab);
			this.tabPanels.Location = new System.Drawing.Point(8, 24);
			this.tabPanels.Name = "tabPanels";
			this.tabPanels.SelectedIndex = 0;
			this.tabPanels.Size = new System.Drawing.Size(434, 232);
			this.tabPanels.TabIndex = 0;
			this.tabPanels.SelectedIndexChanged += new System.EventHandler(this.tabPanels_SelectedIndexChanged);
			// 
			// featureTypeTab
			// 
			this.featureTypeTab.Controls.Add(this.featureTypeView);
			this.featureTypeTab.Location = new System.Drawing.Point(4, 22);
			this.featureTypeTab.Name = "featureTypeTab";
			this.featureTypeTab.Size = new System.Drawing.Size(426, 206);
			this.featureTypeTab.TabIndex = 0;
			this.featureTypeTab.Text = "Feature Types";
			this.featureTypeTab.UseVisualStyleBackColor = true;
			// 
			// featureTypeView
			// 
			this.featureTypeView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader1,
																							   this.columnHeader2});
			this.featureTypeView.FullRowSelect = true;
			this.featureTypeView.GridLines = true;
			this.featureTypeView.Location = new System.Drawing.Point(0, 0);
			this.featureTypeView.Name = "featureTypeView";
			this.featureTypeView.Size = new System.Drawing.Size(426, 206);
			this.featureTypeView.TabIndex = 3;
			this.featureTypeView.UseCompatibleStateImageBehavior = false;
			this.featureTypeView.View = System.Windows.Forms.View.Details;
			this.featureTypeView.SelectedIndexChanged += new System.EventHandler(this.featureTypeView_SelectedIndexChanged);
			this.featureTypeView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Feature Type";
			this.columnHeader1.Width = 135;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Count";
			this.columnHeader2.Width = 135;
			// 
			// geometryTypeTab
			// 
			this.geometryTypeTab.Controls.Add(this.geometryTypeView);
			this.geometryTypeTab.Location = new System.Drawing.Point(4, 22);
			this.geometryTypeTab.Name = "geometryTypeTab";
			this.geometryTypeTab.Size = new System.Drawing.Size(426, 206);
			this.geometryTypeTab.TabIndex = 1;
			this.geometryTypeTab.Text = "Geometry Types";
			this.geometryTypeTab.UseVisualStyleBackColor = true;
			// 
			// geometryTypeView
			// 
			this.geometryTypeView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeader3,
																								this.columnHeader4});
			this.geometryTypeView.FullRowSelect = true;
			this.geometryTypeView.GridLines = true;
			this.geometryTypeView.Location = new System.Drawing.Point(0, 0);
			this.geometryTypeView.Name = "geometryTypeView";
			this.geometryTypeView.Size = new System.Drawing.Size(426, 206);
			this.geometryTypeView.TabIndex = 4;
			this.geometryTypeView.UseCompatibleStateImageBehavior = false;
			this.geometryTypeView.View = System.Windows.Forms.View.Details;
			this.geometryTypeView.SelectedIndexChanged += new System.EventHandler(this.geometryTypeView_SelectedIndexChanged);
			this.geometryTypeView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Geometry Type";
			this.columnHeader3.Width = 135;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Count";
			this.columnHeader4.Width = 135;
			// 
			// coordTab
			// 
			this.coordTab.Controls.Add(this.featureTypeLabel);
			this.coordTab.Controls.Add(this.featureTypeDropBox);
			this.coordTab.Controls.Add(this.coordSysView);
			this.coordTab.Location = new System.Drawing.Point(4, 22);
			this.coordTab.Name = "coordTab";
			this.coordTab.Size = new System.Drawing.Size(426, 206);
			this.coordTab.TabIndex = 2;
			this.coordTab.Text = "Coord Sys";
			this.coordTab.UseVisualStyleBackColor = true;
			// 
			// featureTypeLabel
			// 
			this.featureTypeLabel.Location = new System.Drawing.Point(8, 8);
			this.featureTypeLabel.Name = "featureTypeLabel";
			this.featureTypeLabel.Size = new System.Drawing.Size(80, 23);
			this.featureTypeLabel.TabIndex = 5;
			this.featureTypeLabel.Text = "Feature Type:";
			this.featureTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// featureTypeDropBox
			// 
			this.featureTypeDropBox.Location = new System.Drawing.Point(88, 8);
			this.featureTypeDropBox.Name = "featureTypeDropBox";
			this.featureTypeDropBox.Size = new System.Drawing.Size(280, 21);
			this.featureTypeDropBox.TabIndex = 1;
			this.featureTypeDropBox.Text = "Select Feature Type";
			this.featureTypeDropBox.SelectedIndexChanged += new System.EventHandler(this.featureTypeDropBox_SelectedIndexChanged);
			// 
			// coordSysView
			// 
			this.coordSysView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader5,
																							this.columnHeader6});
			this.coordSysView.FullRowSelect = true;
			this.coordSysView.GridLines = true;
			this.coordSysView.Location = new System.Drawing.Point(0, 40);
			this.coordSysView.Name = "coordSysView";
			this.coordSysView.Size = new System.Drawing.Size(426, 166);
			this.coordSysView.TabIndex = 4;
			this.coordSysView.UseCompatibleStateImageBehavior = false;
			this.coordSysView.View = System.Windows.Forms.View.Details;
			this.coordSysView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Name";
			this.columnHeader5.Width = 135;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Value";
			this.columnHeader6.Width = 135;
			// 
			// formatTab
			// 
			this.formatTab.Controls.Add(this.formatInfoView);
			this.formatTab.Location = new System.Drawing.Point(4, 22);
			this.formatTab.Name = "formatTab";
			this.formatTab.Size = new System.Drawing.Size(426, 206);
			this.formatTab.TabIndex = 3;
			this.formatTab.Text = "Format";
			this.formatTab.UseVisualStyleBackColor = true;
			// 
			// formatInfoView
			// 
			this.formatInfoView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader7,
																						   this.columnHeader8});
			this.formatInfoView.FullRowSelect = true;
			this.formatInfoView.GridLines = true;
			this.formatInfoView.Location = new System.Drawing.Point(0, 0);
			this.formatInfoView.Name = "formatInfoView";
			this.formatInfoView.Size = new System.Drawing.Size(426, 206);
			this.formatInfoView.TabIndex = 5;
			this.formatInfoView.UseCompatibleStateImageBehavior = false;
			this.formatInfoView.View = System.Windows.Forms.View.Details;
			this.formatInfoView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Name";
			this.columnHeader7.Width = 135;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Value";
			this.columnHeader8.Width = 135;
			// 
			// schemaInfoTab
			// 
			this.schemaInfoTab.Controls.Add(this.schemaFeatureLabel);
			this.schemaInfoTab.Controls.Add(this.schemaInfoView);
			this.schemaInfoTab.Controls.Add(this.schemaFeatureDropBox);
			this.schemaInfoTab.Location = new System.Drawing.Point(4, 22);
			this.schemaInfoTab.Name = "schemaInfoTab";
			this.schemaInfoTab.Size = new System.Drawing.Size(426, 206);
			this.schemaInfoTab.TabIndex = 4;
			this.schemaInfoTab.Text = "Schemas";
			this.schemaInfoTab.UseVisualStyleBackColor = true;
			// 
			// schemaFeatureLabel
			// 
			this.schemaFeatureLabel.Location = new System.Drawing.Point(8, 8);
			this.schemaFeatureLabel.Name = "schemaFeatureLabel";
			this.schemaFeatureLabel.Size = new System.Drawing.Size(96, 23);
			this.schemaFeatureLabel.TabIndex = 6;
			this.schemaFeatureLabel.Text = "Schema Feature:";
			this.schemaFeatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// schemaInfoView
			// 
			this.schemaInfoView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader9,
																							  this.columnHeader10});
			this.schemaInfoView.FullRowSelect = true;
			this.schemaInfoView.GridLines = true;
			this.schemaInfoView.Location = new System.Drawing.Point(0, 40);
			this.schemaInfoView.Name = "schemaInfoView";
			this.schemaInfoView.Size = new System.Drawing.Size(426, 166);
			this.schemaInfoView.TabIndex = 5;
			this.schemaInfoView.UseCompatibleStateImageBehavior = false;
			this.schemaInfoView.View = System.Windows.Forms.View.Details;
			this.schemaInfoView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Attribute";
			this.columnHeader9.Width = 135;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Type";
			this.columnHeader10.Width = 135;
			// 
			// schemaFeatureDropBox
			// 
			this.schemaFeatureDropBox.Location = new System.Drawing.Point(104, 8);
			this.schemaFeatureDropBox.Name = "schemaFeatureDropBox";
			this.schemaFeatureDropBox.Size = new System.Drawing.Size(280, 21);
			this.schemaFeatureDropBox.TabIndex = 0;
			this.schemaFeatureDropBox.Text = "Select Schema Feature";
			this.schemaFeatureDropBox.SelectedIndexChanged += new System.EventHandler(this.schemaFeatureDropBox_SelectedIndexChanged);
			// 
			// attributesInfoTab
			// 
			this.attributesInfoTab.Controls.Add(this.featureAttributesLabel);
			this.attributesInfoTab.Controls.Add(this.attributesInfoView);
			this.attributesInfoTab.Controls.Add(this.featTypeAttrDropBox);
			this.attributesInfoTab.Location = new System.Drawing.Point(4, 22);
			this.attributesInfoTab.Name = "attributesInfoTab";
			this.attributesInfoTab.Size = new System.Drawing.Size(426, 206);
			this.attributesInfoTab.TabIndex = 7;
			this.attributesInfoTab.Text = "Feature Attributes";
			this.attributesInfoTab.UseVisualStyleBackColor = true;
			// 
			// featureAttributesLabel
			// 
			this.featureAttributesLabel.Location = new System.Drawing.Point(16, 7);
			this.featureAttributesLabel.Name = "featureAttributesLabel";
			this.featureAttributesLabel.Size = new System.Drawing.Size(96, 23);
			this.featureAttributesLabel.TabIndex = 9;
			this.featureAttributesLabel.Text = "Feature Type";
			this.featureAttributesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// attributesInfoView
			// 
			this.attributesInfoView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.columnHeader11,
																								 this.columnHeader12});
			this.attributesInfoView.FullRowSelect = true;
			this.attributesInfoView.GridLines = true;
			this.attributesInfoView.Location = new System.Drawing.Point(0, 39);
			this.attributesInfoView.Name = "attributesInfoView";
			this.attributesInfoView.Size = new System.Drawing.Size(426, 167);
			this.attributesInfoView.TabIndex = 8;
			this.attributesInfoView.UseCompatibleStateImageBehavior = false;
			this.attributesInfoView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Attribute";
			this.columnHeader11.Width = 135;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Type";
			this.columnHeader12.Width = 143;
			// 
			// featTypeAttrDropBox
			// 
			this.featTypeAttrDropBox.Location = new System.Drawing.Point(112, 7);
			this.featTypeAttrDropBox.Name = "featTypeAttrDropBox";
			this.featTypeAttrDropBox.Size = new System.Drawing.Size(280, 21);
			this.featTypeAttrDropBox.TabIndex = 7;
			this.featTypeAttrDropBox.Text = "Select Feature Type";
			this.featTypeAttrDropBox.SelectedIndexChanged += new System.EventHandler(this.featTypeAttrDropBox_SelectedIndexChanged);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.fileMenu,
																					   this.helpMenu});
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.openOption,
																					 this.saveAsOption,
																					 this.exitOption});
			this.fileMenu.Text = "File";
			// 
			// openOption
			// 
			this.openOption.Enabled = false;
			this.openOption.Index = 0;
			this.openOption.Text = "Open...";
			this.openOption.Click += new System.EventHandler(this.openOption_Click);
			// 
			// saveAsOption
			// 
			this.saveAsOption.Index = 1;
			this.saveAsOption.Text = "Save As...";
			this.saveAsOption.Click += new System.EventHandler(this.saveAsOption_Click);
			// 
			// exitOption
			// 
			this.exitOption.Index = 2;
			this.exitOption.Text = "Exit";
			this.exitOption.Click += new System.EventHandler(this.exitOption_Click);
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 1;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.aboutOption});
			this.helpMenu.Text = "Help";
			// 
			// aboutOption
			// 
			this.aboutOption.Enabled = false;
			this.aboutOption.Index = 0;
			this.aboutOption.Text = "About...";
			this.aboutOption.Click += new System.EventHandler(this.aboutOption_Click);
			// 
			// openPipelineDialog
			// 
			this.openPipelineDialog.Filter = "Pipeline Files (*.fmi;*.fme)|*.fmi;*.fme";
			this.openPipelineDialog.Title = "Select Pipeline File";
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 262);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(704, 26);
			this.statusBar.TabIndex = 2;
			// 
			// previewPanel
			// 
			this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.previewPanel.Location = new System.Drawing.Point(448, 16);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(248, 240);
			this.previewPanel.TabIndex = 3;
			this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPanel_Paint);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 288);
			this.Controls.Add(this.previewPanel);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.tabPanels);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Dataset Analyzer Tool";
			this.tabPanels.ResumeLayout(false);
			this.featureTypeTab.ResumeLayout(false);
			this.geometryTypeTab.ResumeLayout(false);
			this.coordTab.ResumeLayout(false);
			this.formatTab.ResumeLayout(false);
			this.schemaInfoTab.ResumeLayout(false);
			this.attributesInfoTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{

			Application.Run(new Form1());
		}


		#region FME Helper Methods



		/// <summary>
		/// Disposes every stored FME feature, vector and rectangle and empties every dictionary. It
		/// runs at the start of each read and again from Dispose. The coordinate system set holds
		/// only strings, so it is simply cleared.
		/// </summary>
		private void ResetAllDictionaries()
		{
			disposeFeatureTypeDictionaryEntries();
			disposeGeometryTypeDictionaryEntries();
			m_coordSysDict.Clear();
			disposeSchemaDictionaryEntries();
			disposeFeatTypeAttrDictionaryEntries();

		}
		/// <summary>
		/// True exactly when CreateSession succeeded; the constructor and previewPanel_Paint use it
		/// to skip all FME work otherwise.
		/// </summary>
		private bool FME_found
		{
			get
			{
				return m_fmeSession != null;
			}
		}

		/// <summary>
		/// The values match the order in which InitializeComponent adds the tab pages to tabPanels,
		/// so reordering those pages requires renumbering these members.
		/// </summary>
		private enum eTabPanels
		{
			FeatureTypeTab	= 0,
			GeometryTypeTab	= 1,
			CoordSysTab		= 2,
			FormatInfoTab	= 3,
			SchemaInfoTab	= 4,
			AttributesInfoTab = 5
		}

		#endregion


		#region FME Event Methods

		/// <summary>
		/// Rebuilding on every switch means a tab always shows the dictionaries as they are when it
		/// is opened.
		/// </summary>
		private void tabPanels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			refreshCurrentTab();
		}

		private void refreshCurrentTab()
		{
			// A SelectedIndex with no matching member, such as -1 when no tab is selected, falls
			// through to default and nothing is rebuilt.
			switch ((eTabPanels)tabPanels.SelectedIndex)
			{
				case eTabPanels.FeatureTypeTab:
					updateFeatureTypeTab();
					break;
				case eTabPanels.GeometryTypeTab:
					updateGeometryTypeTab();
					break;
				case eTabPanels.CoordSysTab:
					updateCoordSysTab();
					break;
				case eTabPanels.FormatInfoTab:
					updateFormatTab();
					break;
				case eTabPanels.SchemaInfoTab:
					updateSchemaInfoTab();
					break;
				case eTabPanels.AttributesInfoTab:
					updateAttributesInfoTab();
					break;
				
				default:
					break;
			}
		}

		/// <summary>
		/// Lists one row per feature type, pairing the type name with the Count of its on-disk
		/// vector; for example, a type with 120 features read gives the row "roads", "120". The
		/// comparer then orders the rows.
		/// </summary>
		private void updateFeatureTypeTab()
		{
			featureTypeView.Items.Clear();
			IDictionaryEnumerator fvEnumerator = m_featTypeToFeatVectDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key				= (string)fvEnumerator.Key;
				IFMEOFeatureVectorOnDisk value	= (IFMEOFeatureVectorOnDisk)m_featTypeToFeatVectDict[key];

				ListViewItem listViewItem = new ListViewItem(new string[] {key, value.Count.ToString()}, -1);
				featureTypeView.Items.Add(listViewItem);

			} // while featTypeToFeatVectDict

		}

		/// <summary>
		/// Always lists the 26 geometry classes in the table below, including those with no
		/// features, which show "0". The display names must match the Hashtable in
		/// drawFeaturesFromGeometryTypeTab, because the preview maps a row's text back to its enum
		/// value. A class that was read but is missing from this table is counted in the dictionary
		/// yet gets no row.
		/// </summary>
		private void updateGeometryTypeTab()
		{
			geometryTypeView.Items.Clear();
			ListDictionary geomTypeToStringDictionary = new ListDictionary()
														{
														{FMEOGeometryClass.e_ARC, "Arc"},
														{FMEOGeometryClass.e_LINE, "Line"},
														{FMEOGeometryClass.e_PATH, "Path"},
														{FMEOGeometryClass.e_ELLIPSE, "Ellipse"},
														{FMEOGeometryClass.e_POLYGON, "Polygon"},
														{FMEOGeometryClass.e_DONUT, "Donut"},
														{FMEOGeometryClass.e_NULL, "Null"},
														{FMEOGeometryClass.e_POINT, "Point"},
														{FMEOGeometryClass.e_TEXT, "Text"},
														{FMEOGeometryClass.e_AGGREGATE, "Aggregate"},
														{FMEOGeometryClass.e_MULTI_AREA, "MultiArea"},
														{FMEOGeometryClass.e_MULTI_CURVE, "MultiCurve"},
														{FMEOGeometryClass.e_MULTI_POINT, "MultiPoint"},
														{FMEOGeometryClass.e_MULTI_TEXT, "MultiText"},
														{FMEOGeometryClass.e_COMPOSITE_SOLID, "CompositeSolid"},
														{FMEOGeometryClass.e_CSG_SOLID, "CSGSolid"},
														{FMEOGeometryClass.e_BOX, "Box"},
														{FMEOGeometryClass.e_BREP_SOLID, "BRepSolid"},
														{FMEOGeometryClass.e_EXTRUSION, "Extrusion"},
														{FMEOGeometryClass.e_COMPOSITE_SURFACE, "CompositeSurface"},
														{FMEOGeometryClass.e_FACE, "Face"},
														{FMEOGeometryClass.e_RECTANGLE_FACE, "RectangleFace"},
														{FMEOGeometryClass.e_TRIANGLE_FAN, "TriangleFan"},
														{FMEOGeometryClass.e_TRIANGLE_STRIP, "TriangleStrip"},
														{FMEOGeometryClass.e_MULTI_SURFACE, "MultiSurface"},
														{FMEOGeometryClass.e_MULTI_SOLID, "MultiSolid"},
														};

			// The rows follow this table's order; the list view's comparer decides how they
			// finally appear.
			IDictionaryEnumerator fvEnumerator = geomTypeToStringDictionary.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string[] subItems = new string[2];
				subItems[0] = (string)fvEnumerator.Value;
				
				ListViewItem listViewItem;
				// The boxed enum value is the dictionary key, so it can be looked up directly.
				if (m_geometryTypeToFeatVectDict.Contains(fvEnumerator.Key))
				{
					IFMEOFeatureVectorOnDisk value	= (IFMEOFeatureVectorOnDisk)m_geometryTypeToFeatVectDict[fvEnumerator.Key];
					subItems[1] = value.Count.ToString();
				}
				else
				{
					subItems[1] = "0";
				}

				listViewItem = new ListViewItem(subItems, -1);
				geometryTypeView.Items.Add(listViewItem);

			}

		}


		/// <summary>
		/// Fills the drop box with feature type names. When there is a single type, that type is
		/// selected and the box is locked. When there are several types but only one coordinate
		/// system, the first name is added, then "All Feature Types" is added, selected and locked,
		/// and the loop returns early. With no types at all, the box stays empty and enabled.
		/// </summary>
		private void updateCoordSysTab()
		{
			featureTypeDropBox.Items.Clear();
			featureTypeDropBox.Enabled = true;
			
			IDictionaryEnumerator fvEnumerator = m_featTypeToFeatVectDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key		= (string)fvEnumerator.Key;
				featureTypeDropBox.Items.Add(key);
				// Setting SelectedItem raises SelectedIndexChanged, which fills the coordinate
				// system view at once.
				if( m_featTypeToFeatVectDict.Count == 1 )
				{
					featureTypeDropBox.Enabled = false;
					featureTypeDropBox.SelectedItem = key;
				}
				else if( m_coordSysDict.Count == 1 )
				{
					// For types "A" and "B" sharing one system, the first pass adds "A", reaches
					// this branch, and leaves the box holding "A" and "All Feature Types".
					featureTypeDropBox.Items.Add("All Feature Types");
					featureTypeDropBox.Enabled = false;
					featureTypeDropBox.SelectedItem = "All Feature Types"; 
					return;
				}

			} // while featTypeToFeatVectDict


		}

		/// <summary>
		/// Shows the properties of the coordinate system belonging to the chosen entry. For a
		/// feature type, the system is taken from the first stored feature of that type. "All
		/// Feature Types" is not a key, so the SortedList indexer returns null and the single
		/// recorded system name is used instead.
		/// </summary>
		private void featureTypeDropBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			coordSysView.Items.Clear();
			string fType	= (string)featureTypeDropBox.SelectedItem;
			IFMEOFeatureVectorOnDisk fVect = (IFMEOFeatureVectorOnDisk)m_featTypeToFeatVectDict[fType];

			string coordSysName;
			// Null here means the "All Feature Types" entry, since every real feature type in the
			// box has a vector.
			if (fVect == null)
			{
				coordSysName = (string)m_coordSysDict.GetByIndex(0);
			}
			else
			{
				IFMEOFeature aFeat	= fVect.GetAt(0);
				coordSysName = aFeat.CoordinateSystem;
				aFeat.Dispose();
			}

			// An empty name means the feature carried no coordinate system, so the view is left
			// empty.
			if( coordSysName.Length > 0 )
			{
				StringCollection coordSysProps	= new StringCollection();
				m_fmeSession.CoordinateSystemManager().GetCoordinateSystem(coordSysName, coordSysProps);
				// The properties arrive as flat name and value pairs. Stepping by two while loop +
				// 1 < Count drops an unpaired last entry; with 5 entries, rows come from indexes
				// 0/1 and 2/3, and index 4 is skipped.
				for (int loop = 0; loop + 1 < coordSysProps.Count; loop += 2)
				{
					string strKey   = coordSysProps[loop];
					string strValue = coordSysProps[loop + 1];
					ListViewItem listViewItem = new ListViewItem(new string[] {strKey, strValue}, -1);
					coordSysView.Items.Add(listViewItem);
				} // for each CoordSys properties
			}

		}

		/// <summary>
		/// Sends FORMAT_NAME and the source format as the request to the session's format-info
		/// query, then reads the collection back as name and value rows.
		/// </summary>
		private void updateFormatTab()
		{
			formatInfoView.Items.Clear();

			StringCollection props	= new StringCollection();

            // The request is a name and value pair, built the same way as the list passed to Init
            // in the constructor.
            props.Add("FORMAT_NAME");
            props.Add(m_dataInfo.Format);

			// The results are read from props after the call, in the same alternating name and
			// value layout that the loop below expects.
			m_fmeSession.GetProperties("fme_session_prop_format_info", props );
			for (int loop = 0; loop + 1 < props.Count; loop += 2)
			{
				string strKey   = props[loop];
				string strValue = props[loop + 1];

				ListViewItem listViewItem = new ListViewItem(new string[] {strKey, strValue}, -1);
				formatInfoView.Items.Add(listViewItem);
			} // for each Format info properties


		}

		/// <summary>
		/// Fills the schema drop box with feature types that have a schema feature. With exactly
		/// one type, it selects and locks it, and the resulting SelectedIndexChanged fills the
		/// schema view.
		/// </summary>
		private void updateSchemaInfoTab()
		{
			schemaFeatureDropBox.Items.Clear();
			schemaFeatureDropBox.Enabled = true;
			
			IDictionaryEnumerator fvEnumerator = m_featTypeToSchemaDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key		= (string)fvEnumerator.Key;
				schemaFeatureDropBox.Items.Add(key);
				// The Count test is the same on every pass, so with one entry it triggers on the
				// only iteration.
				if( m_featTypeToSchemaDict.Count == 1 )
				{
					schemaFeatureDropBox.Enabled = false;
					schemaFeatureDropBox.SelectedItem = key;
				}

			}

		}


        /// <summary>
        /// Works like updateSchemaInfoTab, but lists the types that have a stored first feature.
        /// With one type, it selects and locks it, which fills the attribute view.
        /// </summary>
        private void updateAttributesInfoTab()
        {
            featTypeAttrDropBox.Items.Clear();
            featTypeAttrDropBox.Enabled = true;
			
            IDictionaryEnumerator fvEnumerator = m_featTypeToAttributesDict.GetEnumerator();
            while( fvEnumerator.MoveNext() )
            {
                string key		= (string)fvEnumerator.Key;
                featTypeAttrDropBox.Items.Add(key);
                if( m_featTypeToAttributesDict.Count == 1 )
                {
                    featTypeAttrDropBox.Enabled = false;
                    featTypeAttrDropBox.SelectedItem = key;
                }

            }
        }



		/// <summary>
		/// Lists every attribute of the chosen schema feature. The string value stored under each
		/// name on the schema feature is shown as that attribute's type.
		/// </summary>
		private void schemaFeatureDropBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			schemaInfoView.Items.Clear();
			string schemaFeatureType = (string)schemaFeatureDropBox.SelectedItem;
			IFMEOFeature schemaFeature = (IFMEOFeature)m_featTypeToSchemaDict[schemaFeatureType];
			StringCollection attrNames = new StringCollection();
			// The names are gathered into a collection first and then each one is read back with
			// GetStringAttribute.
			schemaFeature.GetAllAttributeNames(attrNames);
			foreach(string attrName in attrNames)
			{
				string attrType = schemaFeature.GetStringAttribute(attrName);
				ListViewItem listViewItem = new ListViewItem(new string[] {attrName, attrType}, -1);
				schemaInfoView.Items.Add(listViewItem);
			}
		}

		/// <summary>
		/// Starts a read when the user accepts the source dialog. The click handler returns right
		/// away, and executeRead does the work on a new thread.
		/// </summary>
		private void openOption_Click(object sender, System.EventArgs e)
		{
			try
			{
				// SourcePrompt writes the chosen format and dataset into m_dataInfo and the
				// directives into m_createDirectives before returning true.
				if (m_fmeDialog.SourcePrompt("", "", m_dataInfo, m_createDirectives) == true)
				{
					// Open and Save are disabled while the read thread runs, so a second reader
					// cannot start on the same dictionaries. The tabs are disabled and the selected
					// rows dropped, so the old rows are neither browsed nor drawn from them.
					enableOpenAndSave(false);
					tabPanels.Enabled = false;
					featureTypeView.SelectedItems.Clear();
					// Moving to the first tab before the thread starts means the refreshCurrentTab
					// call at the end of a successful read rebuilds the feature type list.
					tabPanels.SelectedIndex = (int)eTabPanels.FeatureTypeTab;
					// The thread is kept in m_workerThread so Dispose can stop it if the form
					// closes mid-read.
					m_workerThread = new Thread(new ThreadStart(executeRead));
					m_workerThread.Start();
				}
			}
			catch (FMEOException ex)
			{
				// A dialog failure is logged as the message, the stack and the error number, and
				// then the whole application exits; the About and Save As handlers do the same.
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
			    System.Windows.Forms.Application.Exit();
			}
		}

		/// <summary>
		/// Resets the dictionaries, creates and opens a reader for the chosen dataset, then reads
		/// all schema features and all data features. On success, it reports totals, rebuilds the
		/// visible tab and re-enables the tabs, Open and Save. An FME failure while reading is
		/// reported, only Open is re-enabled, and the views show whatever was stored before the
		/// failure. A failure while creating or opening the reader is handled by the outer catch.
		/// </summary>
		private void executeRead()
		{
			IFMEOReader fmeReader = null;
			try
			{
				// Old entries are disposed here on the worker thread; the tabs were already
				// disabled by the click handler, so no tab handler reads the dictionaries during
				// the reset.
				ResetAllDictionaries();
				updateStatusBar("Reading from source...");

				this.Cursor = Cursors.WaitCursor;

				// The format from the source dialog and the shared directives pick the reader; the
				// dataset is opened below with an empty parameter list.
				fmeReader = m_fmeSession.CreateReader(m_dataInfo.Format, false, m_createDirectives);
				StringCollection parms = new StringCollection();
				fmeReader.Open(m_dataInfo.Dataset, parms);
				try
				{
					int schemaFeatureCount = 0;
					// Schema features are read before any data feature, so every schema is in
					// m_featTypeToSchemaDict by the time data reading starts.
					readSchemaFeatures(fmeReader, ref schemaFeatureCount);

					int featureCount = 0;
					readDataFeatures(fmeReader, ref featureCount);

					// find out what the thread said about feature types, number of features, stop time, etc..
					updateStatusBar("Total feature types: " + m_featTypeToFeatVectDict.Count.ToString() + "\tTotal features: " + featureCount.ToString());
					// The drop boxes still hold items from the previous dataset until their tabs
					// are rebuilt, so only their prompt text and the dependent views are reset
					// here.
					featureTypeDropBox.Text = "Select Feature Type";
					schemaFeatureDropBox.Text = "Select Schema Feature";
					coordSysView.Items.Clear();
					schemaInfoView.Items.Clear();
				
					// The tabs are still disabled at this point, so the visible tab is the Feature
					// Types tab selected before the thread started.
					refreshCurrentTab();
					tabPanels.Enabled = true;
					enableOpenAndSave(true);
				}
				catch (FMEOException ex)
				{
					// A failure after the reader opened still leaves the reader to be closed and
					// disposed after this block.
					MessageBox.Show("Unable to read source dataset.", Application.ProductName);
					m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
					m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
					m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
					// Save stays disabled after a failed read, so a partial dataset cannot be
					// written; only Open is offered again.
					openOption.Enabled = true;
					tabPanels.Enabled = false;

					// Each view is rebuilt from whatever the partial read stored, and the preview
					// is repainted.
					updateFeatureTypeTab();
					updateFormatTab();
					updateGeometryTypeTab();
					updateAttributesInfoTab();
					updateSchemaInfoTab();					
					updateStatusBar(null);
					previewPanel.Refresh();
				}

				// Reached after both the success path and the inner failure path, so the reader is
				// always closed once it was opened.
				fmeReader.Close();
				fmeReader.Dispose();
				fmeReader = null;

				this.Cursor = Cursors.Default;
			}
			catch (FMEOException ex)
			{
				MessageBox.Show("Unable to read source dataset.", Application.ProductName);
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
				// A reader that could not be created or opened leaves nothing read: only Open is
				// enabled again.
				if (fmeReader != null)
					fmeReader.Dispose();
				// Save stays disabled after this failure as well.
				openOption.Enabled = true;
				updateStatusBar(null);
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Reads every data feature, logs it, and hands the original plus two clones to the three
		/// dictionaries; each dictionary then stores or disposes the object it received. A new
		/// feature is created after each read because the previous one is now held by a vector. The
		/// spare created after the last read is disposed. featureCount returns the total number
		/// read.
		/// </summary>
		private void readDataFeatures(IFMEOReader fmeReader, ref int featureCount)
		{
			int countFeats = 0;			// counter for the status bar -- total number of features read
			int countFeatsTmp = 0;		// counter for the status bar -- number of features read before updating the bar
			
			IFMEOFeature fmeFeat = m_fmeSession.CreateFeature();

			// Read fills the given feature in place and returns false once no features remain.
			while (fmeReader.Read(fmeFeat))
			{
				// store as much resources as we can
				m_fmeLogFile.LogFeature(fmeFeat);
				IFMEOFeature fmeFeatGeomCopy	= m_fmeSession.CreateFeature();
				IFMEOFeature fmeFeatAttrCopy	= m_fmeSession.CreateFeature();
				// Each dictionary gets its own object, so the attribute dictionary disposing a
				// repeat, or the geometry dictionary disposing a geometry-less feature, cannot
				// affect the copy that was appended to the feature type vector.
				fmeFeat.Clone(fmeFeatGeomCopy);
				fmeFeat.Clone(fmeFeatAttrCopy);

				// The original feature always goes into a feature type vector, so the sum of the
				// vector counts equals featureCount.
				insertIntoFeatureTypeDictionary(fmeFeat);
				insertIntoGeometryTypeDictionary(fmeFeatGeomCopy);
				insertIntoFeatTypeAttrDictionary(fmeFeatAttrCopy);

				// update the status bar
				++countFeats;
				++countFeatsTmp;
				// The batch counter goes back to zero each time it reaches m_kUpdateInterval,
				// while countFeats keeps the running total.
				if (countFeatsTmp == m_kUpdateInterval)
				{
					updateStatusBar("Read " + countFeats.ToString() + " features...");
					countFeatsTmp = 0;
				}

				// now we are ready for the next feature to be read
				fmeFeat = m_fmeSession.CreateFeature();
			}
			fmeFeat.Dispose();
			featureCount = countFeats;
		}
		
		/// <summary>
		/// Stores each schema feature object itself, keyed by its feature type, so a fresh feature
		/// is created after every ReadSchema that returned one. schemaFeatureCount receives the
		/// number read.
		/// </summary>
		private void readSchemaFeatures(IFMEOReader fmeReader, ref int schemaFeatureCount)
		{
			// counter for the status bar -- total number of schema features read
			int countSchemaFeats = 0;
			
			IFMEOFeature schemaFeat = m_fmeSession.CreateFeature();
			
			// ReadSchema fills the feature in place and returns false once the schema is
			// exhausted, leaving the last created feature unused.
			while (fmeReader.ReadSchema(schemaFeat))
			{
				++countSchemaFeats;

				// retrieve the feature type of the feature
				string featureType = schemaFeat.FeatureType;

				// insert the schema feature information into the dictionary
				m_featTypeToSchemaDict.Add(featureType,schemaFeat);

				// now we are ready for the next feature to be read
				schemaFeat = m_fmeSession.CreateFeature();
			}
			schemaFeat.Dispose();

			schemaFeatureCount = countSchemaFeats;
		}

		/// <summary>
		/// Starts a write to a destination chosen in the FME dialog, on a new worker thread.
		/// </summary>
		private void saveAsOption_Click(object sender, System.EventArgs e)
		{
			try
			{
				// DestinationPrompt fills m_outputDataInfo and works on the same directive
				// collection that the source dialog used.
				if (m_fmeDialog.DestinationPrompt("", "", m_outputDataInfo, m_createDirectives) == true)
				{
					enableOpenAndSave(false);
					m_workerThread = new Thread(new ThreadStart(executeWrite));
					m_workerThread.Start();
				}
			}
			catch (FMEOException ex)
			{
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
			    System.Windows.Forms.Application.Exit();
			}
		}

		/// <summary>
		/// Creates and opens a writer, adds every stored schema feature, then writes every stored
		/// feature, and reports the total. Open and Save are enabled again only on success; an FME
		/// failure is logged and the application exits.
		/// </summary>
		private void executeWrite()
		{
			try
			{
				updateStatusBar("Writing to destination...");
				// The output format and the shared directives choose the writer, and the dataset
				// is opened with an empty parameter list.
				IFMEOWriter fmeWriter = m_fmeSession.CreateWriter(m_outputDataInfo.Format, m_createDirectives);
				StringCollection parms = new StringCollection();
				fmeWriter.Open(m_outputDataInfo.Dataset, parms);

				int schemaFeatureCount = 0;
				// Schemas are added before any feature is written.
				writeSchemaFeatures(fmeWriter, ref schemaFeatureCount);

				int featureCount = 0;
				writeDataFeatures(fmeWriter, ref featureCount);

				updateStatusBar("Total features written: " + featureCount.ToString());

				fmeWriter.Close();
				fmeWriter.Dispose();
				fmeWriter = null;

				enableOpenAndSave(true);
			}
			catch (FMEOException ex)
			{
				// Any FME failure during the write ends the application after logging.
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
			    System.Windows.Forms.Application.Exit();
			}
		}

		/// <summary>
		/// Passes each stored schema feature to AddSchema in feature type order. The count is set
		/// from the dictionary size before the loop starts.
		/// </summary>
		private void writeSchemaFeatures(IFMEOWriter fmeWriter, ref int schemaFeatureCount)
		{
			schemaFeatureCount = m_featTypeToSchemaDict.Count;

			IDictionaryEnumerator fvEnumerator = m_featTypeToSchemaDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key		= (string)fvEnumerator.Key;
				IFMEOFeature value	= (IFMEOFeature)m_featTypeToSchemaDict[key];
				fmeWriter.AddSchema(value);
			}

		}

		/// <summary>
		/// Writes the vectors one feature type at a time, in sorted key order, and within each
		/// vector in the order the features were appended. The progress text follows the same
		/// 500-feature rule used while reading. featureCount returns the number written.
		/// </summary>
		private void writeDataFeatures(IFMEOWriter fmeWriter, ref int featureCount)
		{
			int countFeats = 0;			// counter for the status bar -- total number of features written
			int countFeatsTmp = 0;		// counter for the status bar -- number of features written before updating the bar
			
			// Only the feature type vectors are walked; the geometry class vectors hold other
			// objects for the same features, and writing them too would output those features
			// twice.
			IDictionaryEnumerator fvEnumerator = m_featTypeToFeatVectDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key		= (string)fvEnumerator.Key;
				IFMEOFeatureVectorOnDisk value	= (IFMEOFeatureVectorOnDisk)m_featTypeToFeatVectDict[key];

				for( int i=0; i < value.Count; ++i )
				{
					// Each feature fetched with GetAt is disposed right after it is written.
					IFMEOFeature fmeFeat = value.GetAt( i );

					fmeWriter.Write(fmeFeat);

					// update the status bar
					++countFeats;
					++countFeatsTmp;
					if (countFeatsTmp == m_kUpdateInterval)
					{
						updateStatusBar("Wrote " + countFeats.ToString() + " features...");
						countFeatsTmp = 0;
					}

					fmeFeat.Dispose();
				}
			}
			featureCount = countFeats;


		}

		/// <summary>
		/// Disposing the form first stops any worker thread and releases the stored FME objects and
		/// the session before the application exits.
		/// </summary>
		private void exitOption_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
			System.Windows.Forms.Application.Exit();
		}

		/// <summary>
		/// Shows the FME About dialog with the tool's title.
		/// </summary>
		private void aboutOption_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_fmeDialog.About("Dataset Analyzer Tool");
			}
			catch (FMEOException ex)
			{
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
			    System.Windows.Forms.Application.Exit();
			}
		}

		/// <summary>
		/// Disposes each stored schema feature and then empties the dictionary; the loop only reads
		/// the collection, so disposing during enumeration does not change it.
		/// </summary>
		private void disposeSchemaDictionaryEntries()
		{
			IDictionaryEnumerator fvEnumerator = m_featTypeToSchemaDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key						= (string)fvEnumerator.Key;
				IFMEOFeature value				= (IFMEOFeature)m_featTypeToSchemaDict[key];
				value.Dispose();
			}
			m_featTypeToSchemaDict.Clear();
		}

		/// <summary>
		/// Same pattern for the first-feature-per-type dictionary.
		/// </summary>
		private void disposeFeatTypeAttrDictionaryEntries()
		{
			IDictionaryEnumerator fvEnumerator = m_featTypeToAttributesDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key						= (string)fvEnumerator.Key;
				IFMEOFeature value				= (IFMEOFeature)m_featTypeToAttributesDict[key];
				value.Dispose();
			}
			m_featTypeToAttributesDict.Clear();
		}

		/// <summary>
		/// The first feature of a new feature type creates that type's vector and bounding box and
		/// records its coordinate system name. Every feature then widens the box by its geometry
		/// bounds, if it has geometry, and is appended to the vector.
		/// </summary>
		private void insertIntoFeatureTypeDictionary(IFMEOFeature pFeature)
		{
			string key = pFeature.FeatureType;

			// if this Key does not exist, insert it
			if(!m_featTypeToFeatVectDict.Contains(key))
			{
				// The vector keeps at most m_kMaxFeaturesInMemory features in memory before spilling
				// them to disk.
				IFMEOFeatureVectorOnDisk fmeFeatVectDisk	= m_fmeSession.CreateFeatureVectorOnDisk(m_kMaxFeaturesInMemory);

				m_featTypeToFeatVectDict.Add(key, fmeFeatVectDisk);

				// create new Rectangle dimension that would encompass all the geometry
				// of the same feature type above
				IFMEORectangle featTypeBBox = m_fmeSession.CreateRectangle(
					Double.MaxValue, Double.MinValue, Double.MaxValue, Double.MinValue);
				
				m_featTypeToBoundingBoxDict.Add(key, featTypeBBox);

                // add the coord sys name to the list of coord sys names
                try
                {
				    // Only the first feature of each type contributes a name. SortedList.Add
				    // throws ArgumentException for a name already present, such as one shared with
				    // another type, and swallowing that exception keeps one entry per name.
				    m_coordSysDict.Add(pFeature.CoordinateSystem, pFeature.CoordinateSystem);
                }
                catch (ArgumentException)
                {
                }

			} // if (!m_featTypeToFeatVectDict.Exist(key))

			// make sure the geometry is not empty
			IFMEOGeometry geom	= pFeature.GetGeometry();
			// A feature without geometry leaves the box unchanged but is still appended below.
			if ( geom != null )
			{
				IFMEORectangle oldFeatTypeBndbox = (IFMEORectangle)m_featTypeToBoundingBoxDict[key];
				IFMEOPoint minCoord = m_fmeSession.GeometryTools().CreatePoint();
				IFMEOPoint maxCoord = m_fmeSession.GeometryTools().CreatePoint();

				// Bounds fills the two points, and each coordinate is compared on its own. For
				// example, a box at its extremes that receives (10,20)-(30,40) becomes exactly
				// that box; a second feature with bounds (5,25)-(35,38) then makes MinX 5 and MaxX
				// 35, while MinY stays 20 and MaxY stays 40.
				geom.Bounds(minCoord, maxCoord);

				if( (minCoord.X != FMEOUtilities.NotANumber) && 
					(minCoord.X < oldFeatTypeBndbox.MinX) )
				{
					oldFeatTypeBndbox.MinX = minCoord.X;
				}

				if( (minCoord.Y != FMEOUtilities.NotANumber) && 
					(minCoord.Y < oldFeatTypeBndbox.MinY) )
				{
					oldFeatTypeBndbox.MinY = minCoord.Y;
				}

				if( (maxCoord.X != FMEOUtilities.NotANumber) &&
					(maxCoord.X > oldFeatTypeBndbox.MaxX) )
				{
					oldFeatTypeBndbox.MaxX = maxCoord.X;
				}

				if( (maxCoord.Y != FMEOUtilities.NotANumber) &&
					(maxCoord.Y > oldFeatTypeBndbox.MaxY) )
				{
					oldFeatTypeBndbox.MaxY = maxCoord.Y;
				}

				geom.Dispose();
				minCoord.Dispose();
				maxCoord.Dispose();
			}

			// The vector is fetched after the possible creation above, so it exists for every key.
			IFMEOFeatureVectorOnDisk featTypeFeatVectDisk	= 
				(IFMEOFeatureVectorOnDisk)m_featTypeToFeatVectDict[key];

			// insert the feature into the feature vector
			featTypeFeatVectDisk.Append(pFeature);

		}

		/// <summary>
		/// Keeps only the first clone of each feature type and disposes every later one at once, so
		/// the dictionary owns exactly one feature per type.
		/// </summary>
		private void insertIntoFeatTypeAttrDictionary(IFMEOFeature pFeature)
		{
			string key = pFeature.FeatureType;

			// if this Key does not exist, insert it
			if(!m_featTypeToAttributesDict.Contains(key))
			{
				m_featTypeToAttributesDict.Add(key, pFeature);
			}
			else
				pFeature.Dispose();
		}

        /// <summary>
        /// Groups by the top-level geometry class, creating a vector and an extreme-valued box for
        /// a new class and widening the box by the same four comparisons used for feature types. A
        /// feature with no geometry is disposed and not counted, so the geometry counts can sum to
        /// less than the total read.
        /// </summary>
        private void insertIntoGeometryTypeDictionary(IFMEOFeature pFeature)
        {
            IFMEOGeometry geom	= pFeature.GetGeometry();
            if ( geom != null )
            {
                // The class is read from the top-level geometry only, so an aggregate is counted
                // once under its own class.
                FMEOGeometryClass geomClass	= geom.GeometryClass;

                // if this Key does not exist, insert it
                if(!m_geometryTypeToFeatVectDict.Contains(geomClass))
                {
                    IFMEOFeatureVectorOnDisk fmeFeatVectDisk	= m_fmeSession.CreateFeatureVectorOnDisk(m_kMaxFeaturesInMemory);

                    m_geometryTypeToFeatVectDict.Add(geomClass, fmeFeatVectDisk);

                    // create new Rectangle dimension that would encompass all the geometry
                    // of the same geometry type above
                    IFMEORectangle geomTypeBBox = m_fmeSession.CreateRectangle(
                        Double.MaxValue, Double.MinValue, Double.MaxValue, Double.MinValue);
			
                    m_geometryTypeToBoundingBoxDict.Add(geomClass, geomTypeBBox);

                } // if (!m_geometryTypeToFeatVectDict.Exist(key))

                // The box is fetched after the possible creation above, so it always exists for
                // geomClass.
                IFMEORectangle oldGeomTypeBndbox = (IFMEORectangle)m_geometryTypeToBoundingBoxDict[geomClass];
                IFMEOPoint minCoord = m_fmeSession.GeometryTools().CreatePoint();
                IFMEOPoint maxCoord = m_fmeSession.GeometryTools().CreatePoint();

                geom.Bounds(minCoord, maxCoord);

                if( (minCoord.X != FMEOUtilities.NotANumber) && 
                    (minCoord.X < oldGeomTypeBndbox.MinX) )
                {
                    oldGeomTypeBndbox.MinX = minCoord.X;
                }

                if( (minCoord.Y != FMEOUtilities.NotANumber) && 
                    (minCoord.Y < oldGeomTypeBndbox.MinY) )
                {
                    oldGeomTypeBndbox.MinY = minCoord.Y;
                }

                if( (maxCoord.X != FMEOUtilities.NotANumber) &&
                    (maxCoord.X > oldGeomTypeBndbox.MaxX) )
                {
                    oldGeomTypeBndbox.MaxX = maxCoord.X;
                }

                if( (maxCoord.Y != FMEOUtilities.NotANumber) &&
                    (maxCoord.Y > oldGeomTypeBndbox.MaxY) )
                {
                    oldGeomTypeBndbox.MaxY = maxCoord.Y;
                }

                // The feature is appended before the geometry and the bound points are disposed.
                IFMEOFeatureVectorOnDisk geomTypeFeatVectDisk	= 
                    (IFMEOFeatureVectorOnDisk)m_geometryTypeToFeatVectDict[geomClass];

                // insert the feature into the feature vector
                geomTypeFeatVectDisk.Append(pFeature);


                geom.Dispose();
                minCoord.Dispose();
                maxCoord.Dispose();
            }
            else
                pFeature.Dispose();
        }


		/// <summary>
		/// Clears and disposes every feature type vector, then disposes every box, then empties
		/// both dictionaries. The boxes live in a separate dictionary with the same keys, so they
		/// need their own loop.
		/// </summary>
		private void disposeFeatureTypeDictionaryEntries()
		{
			IDictionaryEnumerator fvEnumerator = m_featTypeToFeatVectDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				IFMEOFeatureVectorOnDisk value	= (IFMEOFeatureVectorOnDisk)fvEnumerator.Value;
				value.Clear();
				value.Dispose();
			}

			// The loop variable is reused for the second dictionary's enumerator.
			fvEnumerator = m_featTypeToBoundingBoxDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				string key	= (string)fvEnumerator.Key;
				((IFMEORectangle)m_featTypeToBoundingBoxDict[key]).Dispose();
			}

			// The dictionaries are emptied only after every stored object has been disposed.
			m_featTypeToFeatVectDict.Clear();
			m_featTypeToBoundingBoxDict.Clear();

		}

		/// <summary>
		/// Same sequence for the geometry class vectors and their boxes.
		/// </summary>
		private void disposeGeometryTypeDictionaryEntries()
		{
			IDictionaryEnumerator fvEnumerator = m_geometryTypeToFeatVectDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				IFMEOFeatureVectorOnDisk value	= (IFMEOFeatureVectorOnDisk)fvEnumerator.Value;
				value.Clear();
				value.Dispose();
			}

			fvEnumerator = m_geometryTypeToBoundingBoxDict.GetEnumerator();
			while( fvEnumerator.MoveNext() )
			{
				FMEOGeometryClass key	= (FMEOGeometryClass)fvEnumerator.Key;
				((IFMEORectangle)m_geometryTypeToBoundingBoxDict[key]).Dispose();
			}

			m_geometryTypeToFeatVectDict.Clear();
			m_geometryTypeToBoundingBoxDict.Clear();

		}

		/// <summary>
		/// Refresh repaints the status bar immediately, so the progress text appears during long
		/// read and write loops; passing null clears the text.
		/// </summary>
		private void updateStatusBar(string pText)
		{
			statusBar.Text = pText;
			statusBar.Refresh();
		}

		/// <summary>
		/// Open and Save are always switched together, so neither a second reader nor a writer can
		/// start while a worker thread is using the dictionaries.
		/// </summary>
		private void enableOpenAndSave(bool flag)
		{
			openOption.Enabled = flag;
			saveAsOption.Enabled = flag;
		}
		#endregion


		/// <summary>
		/// The preview reads the current selection when it paints, so a selection change only needs
		/// to request a repaint.
		/// </summary>
		private void featureTypeView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			previewPanel.Refresh();
		}

		private void geometryTypeView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			previewPanel.Refresh();
		}

		/// <summary>
		/// Draws the features of the rows selected on the Feature Types or Geometry Types tab; the
		/// other tabs and the no-session case leave the panel blank.
		/// </summary>
		private void previewPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!FME_found)
			{
				return;
			}

			// The same tab enum as refreshCurrentTab decides which list's selection is drawn.
			switch ((eTabPanels)tabPanels.SelectedIndex)
			{
				case eTabPanels.FeatureTypeTab:
					drawFeaturesFromFeatureTypeTab(sender, e);
					break;
				case eTabPanels.GeometryTypeTab:
					drawFeaturesFromGeometryTypeTab(sender, e);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Merges the bounding boxes of the selected feature types into one extent: the first box
		/// is copied and each later one is unioned in. If the merged extent still holds an extreme
		/// value, nothing is drawn. Otherwise the extent is mapped onto the panel and each selected
		/// type's geometries are drawn in one random colour.
		/// </summary>
		private void drawFeaturesFromFeatureTypeTab(object sender, PaintEventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection listViewItems = featureTypeView.SelectedItems;

				// combine the dimensions of all the selected feature types
				IFMEORectangle combinedDims = m_fmeSession.CreateRectangle(0, 0, 0, 0);
				{
					// With no selected rows, the box keeps its starting zeros, passes the empty
					// test, and the drawing loop below has nothing to draw.
					int firstRectCount = 0;
					foreach (ListViewItem item in listViewItems)
					{
						string key = item.SubItems[0].Text;
						IFMEORectangle dims = (IFMEORectangle)m_featTypeToBoundingBoxDict[key];
						// Copying the first box, instead of unioning it into the zero-valued
						// start, keeps the origin out of the extent; a single box at
						// (10,10)-(20,20) stays exactly that.
						if (firstRectCount == 0)
						{
							combinedDims.MinX = dims.MinX;
							combinedDims.MinY = dims.MinY;
							combinedDims.MaxX = dims.MaxX;
							combinedDims.MaxY = dims.MaxY;
						}
						else
						{
							// Union also accepts a box still in its inverted empty state.
							combinedDims.Union(dims);
						}
						++firstRectCount;
					}
				}

				// check if empty
				if (combinedDims.MinX == Double.MaxValue ||
					combinedDims.MinY == Double.MaxValue ||
					combinedDims.MaxX == Double.MinValue ||
					combinedDims.MaxY == Double.MinValue)
				{
					combinedDims.Dispose();
					e.Graphics.Dispose();
					return;
				}

				// create the coordinate dispatcher
				ViewPort viewPort = new ViewPort(previewPanel.DisplayRectangle, combinedDims);

				// create the visitor to draw
				RenderingVisitor renderingVisitor = new RenderingVisitor(e.Graphics, viewPort);

				// seed the randomizer to get different color every time
				Random randomizer = new Random();

				// Each selected feature type gets one colour, so all of its features are drawn
				// alike.
				foreach (ListViewItem item in listViewItems)
				{
					string key = item.SubItems[0].Text;
					
					IFMEOFeatureVectorOnDisk fvWrapper = (IFMEOFeatureVectorOnDisk)m_featTypeToFeatVectDict[key];

					renderingVisitor.SetDrawingColor(Color.FromArgb(randomizer.Next(0, 255), randomizer.Next(0, 255), randomizer.Next(0, 255)));

					// Every feature of the type is loaded from its on-disk vector and disposed
					// after drawing.
					for (int loop = 0; loop < fvWrapper.Count; ++loop)
					{
						IFMEOFeature         feature = fvWrapper.GetAt(loop);
						IFMEOGeometry        geom = feature.GetGeometry();
						if ( geom != null )
						{
							geom.AcceptGeometryVisitor(renderingVisitor);
							geom.Dispose();
							geom = null;
						}
						else
						{
							// A feature without geometry is logged as a warning rather than drawn.
							m_fmeLogFile.LogMessageString("Could not draw Feature.", FMEOMessageLevel.FME_WARN);
						}

						feature.Dispose();
					}

				}

				combinedDims.Dispose();
				e.Graphics.Dispose();
			}
			catch (FMEOException ex)
			{
				// Any FME failure while drawing is logged and the application exits.
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
			    Application.Exit();
			}

		}

		/// <summary>
		/// Works like the feature type preview, but maps each selected row's display name back to
		/// its geometry class through a name table that matches updateGeometryTypeTab. The merged
		/// extent starts at its extreme values here, so an empty selection fails the empty test and
		/// nothing is drawn.
		/// </summary>
		private void drawFeaturesFromGeometryTypeTab(object sender, PaintEventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection listViewItems = geometryTypeView.SelectedItems;

				// combine the dimensions of all the selected feature geometries
				IFMEORectangle combinedDims = m_fmeSession.CreateRectangle(
					Double.MaxValue, Double.MinValue, Double.MaxValue, Double.MinValue);
				{
					// The counter is raised only for rows that actually contributed a box, so the
					// first real box is copied even when earlier rows were skipped.
					int firstRectCount = 0;
					foreach (ListViewItem item in listViewItems)
					{
						string geomName = item.SubItems[0].Text;
                        // The table is rebuilt for each selected row and holds the same 26 names
                        // as the display table.
                        Hashtable geomStrToGeomEnum = new Hashtable();
                        geomStrToGeomEnum.Add("Arc", FMEOGeometryClass.e_ARC);
                        geomStrToGeomEnum.Add("Line", FMEOGeometryClass.e_LINE);
                        geomStrToGeomEnum.Add("Path", FMEOGeometryClass.e_PATH);
                        geomStrToGeomEnum.Add("Ellipse", FMEOGeometryClass.e_ELLIPSE);
                        geomStrToGeomEnum.Add("Polygon", FMEOGeometryClass.e_POLYGON);
                        geomStrToGeomEnum.Add("Donut", FMEOGeometryClass.e_DONUT);
                        geomStrToGeomEnum.Add("Null", FMEOGeometryClass.e_NULL);
                        geomStrToGeomEnum.Add("Point", FMEOGeometryClass.e_POINT);
                        geomStrToGeomEnum.Add("Text", FMEOGeometryClass.e_TEXT);
                        geomStrToGeomEnum.Add("Aggregate", FMEOGeometryClass.e_AGGREGATE);
                        geomStrToGeomEnum.Add("MultiArea", FMEOGeometryClass.e_MULTI_AREA);
                        geomStrToGeomEnum.Add("MultiCurve", FMEOGeometryClass.e_MULTI_CURVE);
                        geomStrToGeomEnum.Add("MultiPoint", FMEOGeometryClass.e_MULTI_POINT);
                        geomStrToGeomEnum.Add("MultiText", FMEOGeometryClass.e_MULTI_TEXT);
                        geomStrToGeomEnum.Add("CompositeSolid", FMEOGeometryClass.e_COMPOSITE_SOLID);
                        geomStrToGeomEnum.Add("CSGSolid", FMEOGeometryClass.e_CSG_SOLID);
                        geomStrToGeomEnum.Add("Box", FMEOGeometryClass.e_BOX);
                        geomStrToGeomEnum.Add("BRepSolid", FMEOGeometryClass.e_BREP_SOLID);
                        geomStrToGeomEnum.Add("Extrusion", FMEOGeometryClass.e_EXTRUSION);
                        geomStrToGeomEnum.Add("CompositeSurface", FMEOGeometryClass.e_COMPOSITE_SURFACE);
                        geomStrToGeomEnum.Add("Face", FMEOGeometryClass.e_FACE);
                        geomStrToGeomEnum.Add("RectangleFace", FMEOGeometryClass.e_RECTANGLE_FACE);
                        geomStrToGeomEnum.Add("TriangleFan", FMEOGeometryClass.e_TRIANGLE_FAN);
                        geomStrToGeomEnum.Add("TriangleStrip", FMEOGeometryClass.e_TRIANGLE_STRIP);
                        geomStrToGeomEnum.Add("MultiSurface", FMEOGeometryClass.e_MULTI_SURFACE);
                        geomStrToGeomEnum.Add("MultiSolid", FMEOGeometryClass.e_MULTI_SOLID);

                        // A row whose text is not in the table is skipped.
                        if (geomStrToGeomEnum.Contains(geomName))
                        {
                            FMEOGeometryClass geomEnum = (FMEOGeometryClass) geomStrToGeomEnum[geomName];
                            // Classes that were never read have no box, so their "0" rows add
                            // nothing to the extent.
                            if (m_geometryTypeToBoundingBoxDict.Contains(geomEnum))
                            {
                                IFMEORectangle dims = (IFMEORectangle)m_geometryTypeToBoundingBoxDict[geomEnum];
                                if (firstRectCount == 0)
                                {
                                    combinedDims.MinX = dims.MinX;
                                    combinedDims.MinY = dims.MinY;
                                    combinedDims.MaxX = dims.MaxX;
                                    combinedDims.MaxY = dims.MaxY;
                                }
                                else
                                {
                                    // Union also accepts a box still in its inverted empty state.
                                    combinedDims.Union(dims);
                                }
                                ++firstRectCount;
                            }
                        }
					}
				}

				// check if empty
				if (combinedDims.MinX == Double.MaxValue ||
					combinedDims.MinY == Double.MaxValue ||
					combinedDims.MaxX == Double.MinValue ||
					combinedDims.MaxY == Double.MinValue)
				{
					combinedDims.Dispose();
					e.Graphics.Dispose();
					return;
				}

				// seed the randomizer to get different color every time
				Random randomizer = new Random();

				// create the coordinate dispatcher
				ViewPort viewPort = new ViewPort(previewPanel.DisplayRectangle, combinedDims);

				// create the visitor to draw
				RenderingVisitor renderingVisitor = new RenderingVisitor(e.Graphics, viewPort);
                // A colour is chosen for every selected row, including rows that end up drawing
                // nothing.
                foreach (ListViewItem item in listViewItems)
                {
                    renderingVisitor.SetDrawingColor(Color.FromArgb(randomizer.Next(0, 255), randomizer.Next(0, 255), randomizer.Next(0, 255)));

                    string geomName = item.SubItems[0].Text;
                    Hashtable geomStrToGeomEnum = new Hashtable();
                    geomStrToGeomEnum.Add("Arc", FMEOGeometryClass.e_ARC);
                    geomStrToGeomEnum.Add("Line", FMEOGeometryClass.e_LINE);
                    geomStrToGeomEnum.Add("Path", FMEOGeometryClass.e_PATH);
                    geomStrToGeomEnum.Add("Ellipse", FMEOGeometryClass.e_ELLIPSE);
                    geomStrToGeomEnum.Add("Polygon", FMEOGeometryClass.e_POLYGON);
                    geomStrToGeomEnum.Add("Donut", FMEOGeometryClass.e_DONUT);
                    geomStrToGeomEnum.Add("Null", FMEOGeometryClass.e_NULL);
                    geomStrToGeomEnum.Add("Point", FMEOGeometryClass.e_POINT);
                    geomStrToGeomEnum.Add("Text", FMEOGeometryClass.e_TEXT);
                    geomStrToGeomEnum.Add("Aggregate", FMEOGeometryClass.e_AGGREGATE);
                    geomStrToGeomEnum.Add("MultiArea", FMEOGeometryClass.e_MULTI_AREA);
                    geomStrToGeomEnum.Add("MultiCurve", FMEOGeometryClass.e_MULTI_CURVE);
                    geomStrToGeomEnum.Add("MultiPoint", FMEOGeometryClass.e_MULTI_POINT);
                    geomStrToGeomEnum.Add("MultiText", FMEOGeometryClass.e_MULTI_TEXT);
                    geomStrToGeomEnum.Add("CompositeSolid", FMEOGeometryClass.e_COMPOSITE_SOLID);
                    geomStrToGeomEnum.Add("CSGSolid", FMEOGeometryClass.e_CSG_SOLID);
                    geomStrToGeomEnum.Add("Box", FMEOGeometryClass.e_BOX);
                    geomStrToGeomEnum.Add("BRepSolid", FMEOGeometryClass.e_BREP_SOLID);
                    geomStrToGeomEnum.Add("Extrusion", FMEOGeometryClass.e_EXTRUSION);
                    geomStrToGeomEnum.Add("CompositeSurface", FMEOGeometryClass.e_COMPOSITE_SURFACE);
                    geomStrToGeomEnum.Add("Face", FMEOGeometryClass.e_FACE);
                    geomStrToGeomEnum.Add("RectangleFace", FMEOGeometryClass.e_RECTANGLE_FACE);
                    geomStrToGeomEnum.Add("TriangleFan", FMEOGeometryClass.e_TRIANGLE_FAN);
                    geomStrToGeomEnum.Add("TriangleStrip", FMEOGeometryClass.e_TRIANGLE_STRIP);
                    geomStrToGeomEnum.Add("MultiSurface", FMEOGeometryClass.e_MULTI_SURFACE);
                    geomStrToGeomEnum.Add("MultiSolid", FMEOGeometryClass.e_MULTI_SOLID);

                    if (geomStrToGeomEnum.Contains(geomName))
                    {
                        FMEOGeometryClass geomEnum = (FMEOGeometryClass) geomStrToGeomEnum[geomName];
                        // A box and a vector are always added together in
                        // insertIntoGeometryTypeDictionary, so finding a box means the vector
                        // exists too.
                        if (m_geometryTypeToBoundingBoxDict.Contains(geomEnum))
                        {
                            IFMEOFeatureVectorOnDisk fvWrapper = (IFMEOFeatureVectorOnDisk)m_geometryTypeToFeatVectDict[geomEnum];
                            for (int loop = 0; loop < fvWrapper.Count; ++loop)
                            {
                                IFMEOFeature feature = fvWrapper.GetAt(loop);
                                IFMEOGeometry geom = feature.GetGeometry();
                                if ( geom != null )
                                {
                                    geom.AcceptGeometryVisitor(renderingVisitor);
                                    geom.Dispose();
                                    geom = null;
                                }
                                else
                                {
                                    m_fmeLogFile.LogMessageString("Could not draw Feature.", FMEOMessageLevel.FME_WARN);
                                }
                                feature.Dispose();
                            }
                        }
                    }
                }

				combinedDims.Dispose();
				e.Graphics.Dispose();
			}
			catch (FMEOException ex)
			{
				m_fmeLogFile.LogMessageString(ex.FmeErrorMessage, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeStackTrace, FMEOMessageLevel.FME_ERROR);
				m_fmeLogFile.LogMessageString(ex.FmeErrorNumber.ToString(), FMEOMessageLevel.FME_ERROR);
				Application.Exit();
			}

		}

		/// <summary>
		/// Reverses the sort on each header click: if the list's current comparer is ascending, the
		/// new one sorts the clicked column descending, and otherwise it sorts ascending. Assigning
		/// ListViewItemSorter makes the ListView re-sort immediately.
		/// </summary>
		private void columnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListView listView = (ListView)sender;

			ColumnHeader ch = listView.Columns[e.Column];
			bool columnIsCount = false;
			// Only headers titled exactly "Count" raise the flag passed to the comparer.
			if (ch.Text.Equals("Count"))
			{
				columnIsCount = true;
			}

			// The direction depends only on the previous comparer, not on which column it sorted;
			// after an ascending sort on column 0, clicking column 1 sorts column 1 descending.
			if (((ListViewItemComparer)listView.ListViewItemSorter).GetSortOrder() == SortOrder.Ascending)
			{
				listView.ListViewItemSorter = new ListViewItemComparer(e.Column, SortOrder.Descending, columnIsCount);
			}
			else
			{
				listView.ListViewItemSorter = new ListViewItemComparer(e.Column, SortOrder.Ascending, columnIsCount);
			}
		}

        /// <summary>
        /// Lists the attribute names of the first feature read for the chosen type. Each type is
        /// taken from that type's schema feature when it has one, and left blank otherwise. For
        /// example, a feature with attributes A and B, where only A appears in the schema, gives
        /// the rows (A, schema value) and (B, "").
        /// </summary>
        private void featTypeAttrDropBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            attributesInfoView.Items.Clear();
            string featureType = (string)featTypeAttrDropBox.SelectedItem;
            IFMEOFeature attribFeature = (IFMEOFeature)m_featTypeToAttributesDict[featureType];
            StringCollection attrNames = new StringCollection();
            attribFeature.GetAllAttributeNames(attrNames);

            // A type with no schema feature gives null here, and every row then keeps an empty
            // type.
            IFMEOFeature schemaFeature = (IFMEOFeature)m_featTypeToSchemaDict[featureType];
            foreach(string attrName in attrNames)
            {
                string attrType = "";
                // The null test comes first, so AttributeExists is called only when a schema
                // feature is present.
                if (schemaFeature != null && schemaFeature.AttributeExists(attrName))
                {
                    attrType = schemaFeature.GetStringAttribute(attrName);
                }
                ListViewItem listViewItem = new ListViewItem(new string[] {attrName, attrType}, -1);
                attributesInfoView.Items.Add(listViewItem);
            }
        }
    }
}
