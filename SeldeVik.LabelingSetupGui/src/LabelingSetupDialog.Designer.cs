namespace SeldeVik.LabelingSetupGui
{
    partial class LabelingSetupDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.pnlMap = new System.Windows.Forms.Panel();
            this.cbxMaps = new System.Windows.Forms.ComboBox();
            this.lblMap = new System.Windows.Forms.Label();
            this.tgvSetup = new SeldeVik.Components.TreeGridView.TreeGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFeatureType = new SeldeVik.LabelingSetupGui.FTDataGridViewColumn();
            this.colIsLabeled = new SeldeVik.LabelingSetupGui.DataGridViewDisableCheckBoxColumn();
            this.colRule = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colStyle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPriority = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colIsObstacle = new SeldeVik.LabelingSetupGui.DataGridViewDisableCheckBoxColumn();
            this.colLabelInScaleRange = new SeldeVik.LabelingSetupGui.DataGridViewDisableCheckBoxColumn();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnRule = new System.Windows.Forms.Button();
            this.btnStyle = new System.Windows.Forms.Button();
            this.btnScaleRange = new System.Windows.Forms.Button();
            this.pnlLabelClasses = new System.Windows.Forms.Panel();
            this.btnAddLabelClass = new System.Windows.Forms.Button();
            this.btnDeleteLabelClass = new System.Windows.Forms.Button();
            this.btnRenameLabelClass = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tgvSetup)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlLabelClasses.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMap
            // 
            this.pnlMap.Controls.Add(this.cbxMaps);
            this.pnlMap.Controls.Add(this.lblMap);
            this.pnlMap.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMap.Location = new System.Drawing.Point(0, 0);
            this.pnlMap.Name = "pnlMap";
            this.pnlMap.Size = new System.Drawing.Size(760, 34);
            this.pnlMap.TabIndex = 0;
            this.pnlMap.Visible = false;
            // 
            // cbxMaps
            // 
            this.cbxMaps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMaps.Location = new System.Drawing.Point(56, 6);
            this.cbxMaps.Name = "cbxMaps";
            this.cbxMaps.Size = new System.Drawing.Size(260, 21);
            this.cbxMaps.TabIndex = 1;
            this.cbxMaps.SelectedIndexChanged += new System.EventHandler(this.cbxMaps_SelectedIndexChanged);
            // 
            // lblMap
            // 
            this.lblMap.Location = new System.Drawing.Point(8, 6);
            this.lblMap.Name = "lblMap";
            this.lblMap.Size = new System.Drawing.Size(45, 21);
            this.lblMap.TabIndex = 0;
            this.lblMap.Text = "&Map:";
            this.lblMap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tgvSetup
            // 
            this.tgvSetup.AllowUserToDeleteRows = false;
            this.tgvSetup.AllowUserToResizeRows = false;
            this.tgvSetup.BackgroundColor = System.Drawing.SystemColors.Window;
            this.tgvSetup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tgvSetup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colFeatureType,
            this.colIsLabeled,
            this.colRule,
            this.colStyle,
            this.colPriority,
            this.colIsObstacle,
            this.colLabelInScaleRange});
            this.tgvSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tgvSetup.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.tgvSetup.Location = new System.Drawing.Point(0, 34);
            this.tgvSetup.MultiSelect = false;
            this.tgvSetup.Name = "tgvSetup";
            this.tgvSetup.RowHeadersVisible = false;
            this.tgvSetup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tgvSetup.Size = new System.Drawing.Size(760, 406);
            this.tgvSetup.TabIndex = 1;
            this.tgvSetup.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.tgvSetup_CellBeginEdit);
            this.tgvSetup.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.tgvSetup_CellContentClick);
            this.tgvSetup.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.tgvSetup_CellEndEdit);
            this.tgvSetup.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.tgvSetup_CellValueChanged);
            this.tgvSetup.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.tgvSetup_ColumnHeaderMouseClick);
            this.tgvSetup.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.tgvSetup_CellPainting);
            this.tgvSetup.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.tgvSetup_EditingControlShowing);
            this.tgvSetup.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.tgvSetup_DataError);
            this.tgvSetup.SelectionChanged += new System.EventHandler(this.tgvSetup_SelectionChanged);
            this.tgvSetup.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.tgvSetup_SortCompare);
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colName.Width = 220;
            // 
            // colFeatureType
            // 
            this.colFeatureType.HeaderText = "Type";
            this.colFeatureType.Name = "colFeatureType";
            this.colFeatureType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colFeatureType.Width = 70;
            // 
            // colIsLabeled
            // 
            this.colIsLabeled.HeaderText = "Label";
            this.colIsLabeled.Name = "colIsLabeled";
            this.colIsLabeled.ReadOnly = true;
            this.colIsLabeled.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colIsLabeled.Width = 50;
            // 
            // colRule
            // 
            this.colRule.CellTemplate = new SeldeVik.LabelingSetupGui.LabelingSetupDialog.LookupComboBoxCell();
            this.colRule.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colRule.HeaderText = "Placement Rule";
            this.colRule.Name = "colRule";
            this.colRule.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colRule.Width = 170;
            // 
            // colStyle
            // 
            this.colStyle.HeaderText = "Style";
            this.colStyle.Name = "colStyle";
            this.colStyle.ReadOnly = true;
            // 
            // colPriority
            // 
            this.colPriority.CellTemplate = new SeldeVik.LabelingSetupGui.LabelingSetupDialog.LookupComboBoxCell();
            this.colPriority.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colPriority.HeaderText = "Priority";
            this.colPriority.Name = "colPriority";
            this.colPriority.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colPriority.Width = 60;
            // 
            // colIsObstacle
            // 
            this.colIsObstacle.HeaderText = "Obstacle";
            this.colIsObstacle.Name = "colIsObstacle";
            this.colIsObstacle.ReadOnly = true;
            this.colIsObstacle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colIsObstacle.Width = 60;
            // 
            // colLabelInScaleRange
            // 
            this.colLabelInScaleRange.HeaderText = "In Scale Range";
            this.colLabelInScaleRange.Name = "colLabelInScaleRange";
            this.colLabelInScaleRange.ReadOnly = true;
            this.colLabelInScaleRange.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colLabelInScaleRange.Width = 90;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnRule);
            this.pnlBottom.Controls.Add(this.btnStyle);
            this.pnlBottom.Controls.Add(this.btnScaleRange);
            this.pnlBottom.Controls.Add(this.pnlLabelClasses);
            this.pnlBottom.Controls.Add(this.btnHelp);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 440);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(760, 40);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnRule
            // 
            this.btnRule.Enabled = false;
            this.btnRule.Location = new System.Drawing.Point(8, 8);
            this.btnRule.Name = "btnRule";
            this.btnRule.Size = new System.Drawing.Size(75, 23);
            this.btnRule.TabIndex = 0;
            this.btnRule.Text = "&Rule...";
            this.toolTip.SetToolTip(this.btnRule, "Edit the placement rule of the selected row, or create a new one");
            this.btnRule.UseVisualStyleBackColor = true;
            this.btnRule.Click += new System.EventHandler(this.btnRule_Click);
            // 
            // btnStyle
            // 
            this.btnStyle.Enabled = false;
            this.btnStyle.Location = new System.Drawing.Point(89, 8);
            this.btnStyle.Name = "btnStyle";
            this.btnStyle.Size = new System.Drawing.Size(75, 23);
            this.btnStyle.TabIndex = 1;
            this.btnStyle.Text = "&Style...";
            this.toolTip.SetToolTip(this.btnStyle, "Edit the label style of the selected row");
            this.btnStyle.UseVisualStyleBackColor = true;
            this.btnStyle.Click += new System.EventHandler(this.btnStyle_Click);
            // 
            // btnScaleRange
            // 
            this.btnScaleRange.Enabled = false;
            this.btnScaleRange.Location = new System.Drawing.Point(170, 8);
            this.btnScaleRange.Name = "btnScaleRange";
            this.btnScaleRange.Size = new System.Drawing.Size(90, 23);
            this.btnScaleRange.TabIndex = 5;
            this.btnScaleRange.Text = "Scale R&ange...";
            this.toolTip.SetToolTip(this.btnScaleRange, "Edit the minimum and maximum scale of the selected row");
            this.btnScaleRange.UseVisualStyleBackColor = true;
            this.btnScaleRange.Click += new System.EventHandler(this.btnScaleRange_Click);
            // 
            // pnlLabelClasses
            // 
            this.pnlLabelClasses.Controls.Add(this.btnAddLabelClass);
            this.pnlLabelClasses.Controls.Add(this.btnDeleteLabelClass);
            this.pnlLabelClasses.Controls.Add(this.btnRenameLabelClass);
            this.pnlLabelClasses.Location = new System.Drawing.Point(266, 8);
            this.pnlLabelClasses.Name = "pnlLabelClasses";
            this.pnlLabelClasses.Size = new System.Drawing.Size(243, 23);
            this.pnlLabelClasses.TabIndex = 6;
            // 
            // btnAddLabelClass
            // 
            this.btnAddLabelClass.Location = new System.Drawing.Point(0, 0);
            this.btnAddLabelClass.Name = "btnAddLabelClass";
            this.btnAddLabelClass.Size = new System.Drawing.Size(75, 23);
            this.btnAddLabelClass.TabIndex = 0;
            this.btnAddLabelClass.Text = "Add &Class...";
            this.toolTip.SetToolTip(this.btnAddLabelClass, "Add a label class to the selected layer or feature class");
            this.btnAddLabelClass.UseVisualStyleBackColor = true;
            this.btnAddLabelClass.Click += new System.EventHandler(this.btnAddLabelClass_Click);
            // 
            // btnDeleteLabelClass
            // 
            this.btnDeleteLabelClass.Location = new System.Drawing.Point(79, 0);
            this.btnDeleteLabelClass.Name = "btnDeleteLabelClass";
            this.btnDeleteLabelClass.Size = new System.Drawing.Size(82, 23);
            this.btnDeleteLabelClass.TabIndex = 1;
            this.btnDeleteLabelClass.Text = "&Delete Class";
            this.toolTip.SetToolTip(this.btnDeleteLabelClass, "Delete the selected label class");
            this.btnDeleteLabelClass.UseVisualStyleBackColor = true;
            this.btnDeleteLabelClass.Click += new System.EventHandler(this.btnDeleteLabelClass_Click);
            // 
            // btnRenameLabelClass
            // 
            this.btnRenameLabelClass.Location = new System.Drawing.Point(165, 0);
            this.btnRenameLabelClass.Name = "btnRenameLabelClass";
            this.btnRenameLabelClass.Size = new System.Drawing.Size(78, 23);
            this.btnRenameLabelClass.TabIndex = 2;
            this.btnRenameLabelClass.Text = "Re&name...";
            this.toolTip.SetToolTip(this.btnRenameLabelClass, "Rename the selected label class");
            this.btnRenameLabelClass.UseVisualStyleBackColor = true;
            this.btnRenameLabelClass.Click += new System.EventHandler(this.btnRenameLabelClass_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(515, 8);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(596, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(677, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LabelingSetupDialog
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 480);
            this.Controls.Add(this.tgvSetup);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlMap);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "LabelingSetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Labeling Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LabelingSetupDialog_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.LabelingSetupDialog_VisibleChanged);
            this.pnlMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tgvSetup)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlLabelClasses.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMap;
        private System.Windows.Forms.ComboBox cbxMaps;
        private System.Windows.Forms.Label lblMap;
        private SeldeVik.Components.TreeGridView.TreeGridView tgvSetup;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private SeldeVik.LabelingSetupGui.FTDataGridViewColumn colFeatureType;
        private SeldeVik.LabelingSetupGui.DataGridViewDisableCheckBoxColumn colIsLabeled;
        private System.Windows.Forms.DataGridViewComboBoxColumn colRule;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStyle;
        private System.Windows.Forms.DataGridViewComboBoxColumn colPriority;
        private SeldeVik.LabelingSetupGui.DataGridViewDisableCheckBoxColumn colIsObstacle;
        private SeldeVik.LabelingSetupGui.DataGridViewDisableCheckBoxColumn colLabelInScaleRange;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnRule;
        private System.Windows.Forms.Button btnStyle;
        private System.Windows.Forms.Button btnScaleRange;
        private System.Windows.Forms.Panel pnlLabelClasses;
        private System.Windows.Forms.Button btnAddLabelClass;
        private System.Windows.Forms.Button btnDeleteLabelClass;
        private System.Windows.Forms.Button btnRenameLabelClass;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
