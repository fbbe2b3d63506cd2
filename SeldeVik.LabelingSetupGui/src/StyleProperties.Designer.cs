namespace SeldeVik.LabelingSetupGui
{
    partial class StyleProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleProperties));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbHaloSupport = new System.Windows.Forms.GroupBox();
            this.nudHaloSize = new System.Windows.Forms.NumericUpDown();
            this.btnHaloColor = new System.Windows.Forms.Button();
            this.lblHaloColor = new System.Windows.Forms.Label();
            this.lblHaloSize = new System.Windows.Forms.Label();
            this.checkBoxHalo = new System.Windows.Forms.CheckBox();
            this.cbxStyles = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnColor = new System.Windows.Forms.Button();
            this.lblSampleText = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nudTextSize = new System.Windows.Forms.NumericUpDown();
            this.cbxFont = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnTextStringExpression = new System.Windows.Forms.Button();
            this.cbxTextStringExpression = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbSymbol = new System.Windows.Forms.GroupBox();
            this.pnlSymbolSettings = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudFixedSize = new System.Windows.Forms.NumericUpDown();
            this.rbtnFixedSize = new System.Windows.Forms.RadioButton();
            this.rbtnScaleToText = new System.Windows.Forms.RadioButton();
            this.pnlExpression = new System.Windows.Forms.Panel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lvExpressions = new System.Windows.Forms.ListView();
            this.Expression = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.Symbol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.TextColor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnUp = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.rbtnExpression = new System.Windows.Forms.RadioButton();
            this.rbtnFixed = new System.Windows.Forms.RadioButton();
            this.pnlFixed = new System.Windows.Forms.Panel();
            this.symbolPickerError = new System.Windows.Forms.Label();
            this.spSymbols = new SeldeVik.Components.SymbolPicker();
            this.errors = new SeldeVik.Common.ErrorProviderFixed(this.components);
            this.tbSymbolFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.cbLabelWithShield = new System.Windows.Forms.CheckBox();
            this.ilDialogImages = new System.Windows.Forms.ImageList(this.components);
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.tbInheritanceWarning = new System.Windows.Forms.TextBox();
            this.warnings = new SeldeVik.Common.ErrorProviderFixed(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBox1.SuspendLayout();
            this.gbHaloSupport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHaloSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTextSize)).BeginInit();
            this.gbSymbol.SuspendLayout();
            this.pnlSymbolSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFixedSize)).BeginInit();
            this.pnlExpression.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlFixed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errors)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warnings)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbHaloSupport);
            this.groupBox1.Controls.Add(this.cbxStyles);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btnColor);
            this.groupBox1.Controls.Add(this.lblSampleText);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.nudTextSize);
            this.groupBox1.Controls.Add(this.cbxFont);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnTextStringExpression);
            this.groupBox1.Controls.Add(this.cbxTextStringExpression);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // gbHaloSupport
            // 
            this.gbHaloSupport.Controls.Add(this.nudHaloSize);
            this.gbHaloSupport.Controls.Add(this.btnHaloColor);
            this.gbHaloSupport.Controls.Add(this.lblHaloColor);
            this.gbHaloSupport.Controls.Add(this.lblHaloSize);
            this.gbHaloSupport.Controls.Add(this.checkBoxHalo);
            resources.ApplyResources(this.gbHaloSupport, "gbHaloSupport");
            this.gbHaloSupport.Name = "gbHaloSupport";
            this.gbHaloSupport.TabStop = false;
            // 
            // nudHaloSize
            // 
            this.nudHaloSize.DecimalPlaces = 2;
            this.errors.SetIconPadding(this.nudHaloSize, ((int)(resources.GetObject("nudHaloSize.IconPadding"))));
            this.warnings.SetIconPadding(this.nudHaloSize, ((int)(resources.GetObject("nudHaloSize.IconPadding1"))));
            this.nudHaloSize.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudHaloSize, "nudHaloSize");
            this.nudHaloSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudHaloSize.Name = "nudHaloSize";
            this.helpProvider.SetShowHelp(this.nudHaloSize, ((bool)(resources.GetObject("nudHaloSize.ShowHelp"))));
            this.nudHaloSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nudHaloSize.ValueChanged += new System.EventHandler(this.nudHaloSize_ValueChanged);
            this.nudHaloSize.Validating += new System.ComponentModel.CancelEventHandler(this.nudHaloSize_Validating);
            this.nudHaloSize.Leave += new System.EventHandler(this.nudHaloSize_Leave);
            // 
            // btnHaloColor
            // 
            this.btnHaloColor.BackColor = System.Drawing.Color.AntiqueWhite;
            this.btnHaloColor.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.btnHaloColor, "btnHaloColor");
            this.btnHaloColor.ForeColor = System.Drawing.Color.Black;
            this.btnHaloColor.Name = "btnHaloColor";
            this.helpProvider.SetShowHelp(this.btnHaloColor, ((bool)(resources.GetObject("btnHaloColor.ShowHelp"))));
            this.btnHaloColor.UseVisualStyleBackColor = false;
            this.btnHaloColor.Click += new System.EventHandler(this.btnHaloColor_Click);
            // 
            // lblHaloColor
            // 
            resources.ApplyResources(this.lblHaloColor, "lblHaloColor");
            this.lblHaloColor.Name = "lblHaloColor";
            // 
            // lblHaloSize
            // 
            resources.ApplyResources(this.lblHaloSize, "lblHaloSize");
            this.lblHaloSize.Name = "lblHaloSize";
            // 
            // checkBoxHalo
            // 
            resources.ApplyResources(this.checkBoxHalo, "checkBoxHalo");
            this.checkBoxHalo.Name = "checkBoxHalo";
            this.checkBoxHalo.UseVisualStyleBackColor = true;
            this.checkBoxHalo.Click += new System.EventHandler(this.checkBoxHalo_Click);
            // 
            // cbxStyles
            // 
            this.cbxStyles.CausesValidation = false;
            this.cbxStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxStyles.FormattingEnabled = true;
            this.warnings.SetIconPadding(this.cbxStyles, ((int)(resources.GetObject("cbxStyles.IconPadding"))));
            this.errors.SetIconPadding(this.cbxStyles, ((int)(resources.GetObject("cbxStyles.IconPadding1"))));
            resources.ApplyResources(this.cbxStyles, "cbxStyles");
            this.cbxStyles.Name = "cbxStyles";
            this.helpProvider.SetShowHelp(this.cbxStyles, ((bool)(resources.GetObject("cbxStyles.ShowHelp"))));
            this.cbxStyles.SelectedIndexChanged += new System.EventHandler(this.cbxStyles_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.helpProvider.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.Black;
            this.btnColor.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.btnColor, "btnColor");
            this.btnColor.ForeColor = System.Drawing.Color.Black;
            this.btnColor.Name = "btnColor";
            this.helpProvider.SetShowHelp(this.btnColor, ((bool)(resources.GetObject("btnColor.ShowHelp"))));
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // lblSampleText
            // 
            this.lblSampleText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblSampleText, "lblSampleText");
            this.lblSampleText.Name = "lblSampleText";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nudTextSize
            // 
            this.nudTextSize.DecimalPlaces = 2;
            this.errors.SetIconPadding(this.nudTextSize, ((int)(resources.GetObject("nudTextSize.IconPadding"))));
            this.warnings.SetIconPadding(this.nudTextSize, ((int)(resources.GetObject("nudTextSize.IconPadding1"))));
            this.nudTextSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudTextSize, "nudTextSize");
            this.nudTextSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudTextSize.Name = "nudTextSize";
            this.helpProvider.SetShowHelp(this.nudTextSize, ((bool)(resources.GetObject("nudTextSize.ShowHelp"))));
            this.nudTextSize.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nudTextSize.ValueChanged += new System.EventHandler(this.nudTextSize_ValueChanged);
            this.nudTextSize.Validating += new System.ComponentModel.CancelEventHandler(this.nudTextSize_Validating);
            this.nudTextSize.Leave += new System.EventHandler(this.nudTextSize_Leave);
            // 
            // cbxFont
            // 
            this.cbxFont.CausesValidation = false;
            this.cbxFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFont.FormattingEnabled = true;
            this.warnings.SetIconPadding(this.cbxFont, ((int)(resources.GetObject("cbxFont.IconPadding"))));
            this.errors.SetIconPadding(this.cbxFont, ((int)(resources.GetObject("cbxFont.IconPadding1"))));
            resources.ApplyResources(this.cbxFont, "cbxFont");
            this.cbxFont.Name = "cbxFont";
            this.helpProvider.SetShowHelp(this.cbxFont, ((bool)(resources.GetObject("cbxFont.ShowHelp"))));
            this.cbxFont.Sorted = true;
            this.cbxFont.SelectedIndexChanged += new System.EventHandler(this.cbxFont_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnTextStringExpression
            // 
            resources.ApplyResources(this.btnTextStringExpression, "btnTextStringExpression");
            this.btnTextStringExpression.Name = "btnTextStringExpression";
            this.btnTextStringExpression.UseVisualStyleBackColor = true;
            this.btnTextStringExpression.Click += new System.EventHandler(this.btnTextStringExpression_Click);
            // 
            // cbxTextStringExpression
            // 
            this.cbxTextStringExpression.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxTextStringExpression.CausesValidation = false;
            this.cbxTextStringExpression.FormattingEnabled = true;
            this.warnings.SetIconPadding(this.cbxTextStringExpression, ((int)(resources.GetObject("cbxTextStringExpression.IconPadding"))));
            this.errors.SetIconPadding(this.cbxTextStringExpression, ((int)(resources.GetObject("cbxTextStringExpression.IconPadding1"))));
            resources.ApplyResources(this.cbxTextStringExpression, "cbxTextStringExpression");
            this.cbxTextStringExpression.Name = "cbxTextStringExpression";
            this.cbxTextStringExpression.Leave += new System.EventHandler(this.cbxTextStringExpression_Leave);
            this.cbxTextStringExpression.TextChanged += new System.EventHandler(this.cbxTextStringExpression_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // gbSymbol
            // 
            this.gbSymbol.Controls.Add(this.pnlSymbolSettings);
            this.gbSymbol.Controls.Add(this.cbLabelWithShield);
            resources.ApplyResources(this.gbSymbol, "gbSymbol");
            this.gbSymbol.Name = "gbSymbol";
            this.gbSymbol.TabStop = false;
            // 
            // pnlSymbolSettings
            // 
            this.pnlSymbolSettings.Controls.Add(this.groupBox3);
            this.pnlSymbolSettings.Controls.Add(this.pnlExpression);
            this.pnlSymbolSettings.Controls.Add(this.rbtnExpression);
            this.pnlSymbolSettings.Controls.Add(this.rbtnFixed);
            this.pnlSymbolSettings.Controls.Add(this.pnlFixed);
            resources.ApplyResources(this.pnlSymbolSettings, "pnlSymbolSettings");
            this.pnlSymbolSettings.Name = "pnlSymbolSettings";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.nudFixedSize);
            this.groupBox3.Controls.Add(this.rbtnFixedSize);
            this.groupBox3.Controls.Add(this.rbtnScaleToText);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // nudFixedSize
            // 
            this.nudFixedSize.DecimalPlaces = 2;
            resources.ApplyResources(this.nudFixedSize, "nudFixedSize");
            this.errors.SetIconPadding(this.nudFixedSize, ((int)(resources.GetObject("nudFixedSize.IconPadding"))));
            this.warnings.SetIconPadding(this.nudFixedSize, ((int)(resources.GetObject("nudFixedSize.IconPadding1"))));
            this.nudFixedSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nudFixedSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudFixedSize.Name = "nudFixedSize";
            this.nudFixedSize.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nudFixedSize.ValueChanged += new System.EventHandler(this.nudFixedSize_ValueChanged);
            this.nudFixedSize.Validating += new System.ComponentModel.CancelEventHandler(this.nudFixedSize_Validating);
            this.nudFixedSize.Leave += new System.EventHandler(this.nudFixedSize_Leave);
            // 
            // rbtnFixedSize
            // 
            resources.ApplyResources(this.rbtnFixedSize, "rbtnFixedSize");
            this.rbtnFixedSize.CausesValidation = false;
            this.rbtnFixedSize.Name = "rbtnFixedSize";
            this.rbtnFixedSize.UseVisualStyleBackColor = true;
            this.rbtnFixedSize.CheckedChanged += new System.EventHandler(this.rbtnFixedSize_CheckedChanged);
            // 
            // rbtnScaleToText
            // 
            resources.ApplyResources(this.rbtnScaleToText, "rbtnScaleToText");
            this.rbtnScaleToText.CausesValidation = false;
            this.rbtnScaleToText.Checked = true;
            this.rbtnScaleToText.Name = "rbtnScaleToText";
            this.rbtnScaleToText.TabStop = true;
            this.rbtnScaleToText.UseVisualStyleBackColor = true;
            this.rbtnScaleToText.CheckedChanged += new System.EventHandler(this.rbtnScaleToText_CheckedChanged);
            // 
            // pnlExpression
            // 
            this.pnlExpression.Controls.Add(this.btnRemove);
            this.pnlExpression.Controls.Add(this.btnDown);
            this.pnlExpression.Controls.Add(this.panel3);
            this.pnlExpression.Controls.Add(this.btnUp);
            this.pnlExpression.Controls.Add(this.btnAdd);
            this.pnlExpression.Controls.Add(this.btnEdit);
            resources.ApplyResources(this.pnlExpression, "pnlExpression");
            this.pnlExpression.Name = "pnlExpression";
            // 
            // btnRemove
            // 
            this.btnRemove.CausesValidation = false;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnDown
            // 
            this.btnDown.CausesValidation = false;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lvExpressions);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // lvExpressions
            // 
            this.lvExpressions.CausesValidation = false;
            this.lvExpressions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Expression,
            this.Symbol,
            this.TextColor});
            this.lvExpressions.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lvExpressions, "lvExpressions");
            this.lvExpressions.FullRowSelect = true;
            this.lvExpressions.GridLines = true;
            this.lvExpressions.MultiSelect = false;
            this.lvExpressions.Name = "lvExpressions";
            this.lvExpressions.OwnerDraw = true;
            this.lvExpressions.UseCompatibleStateImageBehavior = false;
            this.lvExpressions.View = System.Windows.Forms.View.Details;
            this.lvExpressions.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lvExpressions_DrawColumnHeader);
            this.lvExpressions.SelectedIndexChanged += new System.EventHandler(this.lvExpressions_SelectedIndexChanged);
            this.lvExpressions.DoubleClick += new System.EventHandler(this.lvExpressions_DoubleClick);
            this.lvExpressions.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lvExpressions_DrawSubItem);
            // 
            // Expression
            // 
            resources.ApplyResources(this.Expression, "Expression");
            // 
            // Symbol
            // 
            resources.ApplyResources(this.Symbol, "Symbol");
            // 
            // TextColor
            // 
            resources.ApplyResources(this.TextColor, "TextColor");
            // 
            // btnUp
            // 
            this.btnUp.CausesValidation = false;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Image = global::SeldeVik.LabelingSetupGui.Properties.Resources.GoToPreviousMessage;
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.CausesValidation = false;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.CausesValidation = false;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // rbtnExpression
            // 
            resources.ApplyResources(this.rbtnExpression, "rbtnExpression");
            this.rbtnExpression.CausesValidation = false;
            this.errors.SetIconPadding(this.rbtnExpression, ((int)(resources.GetObject("rbtnExpression.IconPadding"))));
            this.warnings.SetIconPadding(this.rbtnExpression, ((int)(resources.GetObject("rbtnExpression.IconPadding1"))));
            this.rbtnExpression.Name = "rbtnExpression";
            this.rbtnExpression.UseVisualStyleBackColor = true;
            this.rbtnExpression.CheckedChanged += new System.EventHandler(this.rbtnExpression_CheckedChanged);
            // 
            // rbtnFixed
            // 
            resources.ApplyResources(this.rbtnFixed, "rbtnFixed");
            this.rbtnFixed.CausesValidation = false;
            this.rbtnFixed.Checked = true;
            this.warnings.SetIconPadding(this.rbtnFixed, ((int)(resources.GetObject("rbtnFixed.IconPadding"))));
            this.errors.SetIconPadding(this.rbtnFixed, ((int)(resources.GetObject("rbtnFixed.IconPadding1"))));
            this.rbtnFixed.Name = "rbtnFixed";
            this.rbtnFixed.TabStop = true;
            this.rbtnFixed.UseVisualStyleBackColor = true;
            this.rbtnFixed.CheckedChanged += new System.EventHandler(this.rbtnFixed_CheckedChanged);
            // 
            // pnlFixed
            // 
            this.pnlFixed.Controls.Add(this.symbolPickerError);
            this.pnlFixed.Controls.Add(this.spSymbols);
            this.pnlFixed.Controls.Add(this.tbSymbolFile);
            this.pnlFixed.Controls.Add(this.label4);
            this.pnlFixed.Controls.Add(this.button1);
            resources.ApplyResources(this.pnlFixed, "pnlFixed");
            this.pnlFixed.Name = "pnlFixed";
            this.pnlFixed.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlFixed_Paint);
            // 
            // symbolPickerError
            // 
            resources.ApplyResources(this.symbolPickerError, "symbolPickerError");
            this.symbolPickerError.ForeColor = System.Drawing.Color.Red;
            this.symbolPickerError.Name = "symbolPickerError";
            // 
            // spSymbols
            // 
            resources.ApplyResources(this.spSymbols, "spSymbols");
            this.spSymbols.CausesValidation = false;
            this.spSymbols.ErrorProvider = this.errors;
            this.spSymbols.GridLines = true;
            this.warnings.SetIconPadding(this.spSymbols, ((int)(resources.GetObject("spSymbols.IconPadding"))));
            this.errors.SetIconPadding(this.spSymbols, ((int)(resources.GetObject("spSymbols.IconPadding1"))));
            this.spSymbols.MultiSelect = false;
            this.spSymbols.Name = "spSymbols";
            this.spSymbols.OwnerDraw = true;
            this.spSymbols.SelectedSymbolNumber = -1;
            this.spSymbols.SymbolFileName = "";
            this.spSymbols.SymbolParserDllPath = null;
            this.spSymbols.SymbolPreviewSize = 68;
            this.spSymbols.UseCompatibleStateImageBehavior = false;
            this.spSymbols.SelectedIndexChanged += new System.EventHandler(this.spSymbols_SelectedIndexChanged);
            // 
            // errors
            // 
            this.errors.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errors.ContainerControl = this;
            // 
            // tbSymbolFile
            // 
            this.warnings.SetIconPadding(this.tbSymbolFile, ((int)(resources.GetObject("tbSymbolFile.IconPadding"))));
            this.errors.SetIconPadding(this.tbSymbolFile, ((int)(resources.GetObject("tbSymbolFile.IconPadding1"))));
            resources.ApplyResources(this.tbSymbolFile, "tbSymbolFile");
            this.tbSymbolFile.Name = "tbSymbolFile";
            this.tbSymbolFile.TextChanged += new System.EventHandler(this.tbSymbolFile_TextChanged);
            this.tbSymbolFile.Leave += new System.EventHandler(this.tbSymbolFile_Leave);
            this.tbSymbolFile.Validating += new System.ComponentModel.CancelEventHandler(this.tbSymbolFile_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbLabelWithShield
            // 
            resources.ApplyResources(this.cbLabelWithShield, "cbLabelWithShield");
            this.cbLabelWithShield.CausesValidation = false;
            this.cbLabelWithShield.Checked = true;
            this.cbLabelWithShield.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLabelWithShield.Name = "cbLabelWithShield";
            this.cbLabelWithShield.UseVisualStyleBackColor = true;
            this.cbLabelWithShield.CheckedChanged += new System.EventHandler(this.cbLabelWithShield_CheckedChanged);
            // 
            // ilDialogImages
            // 
            this.ilDialogImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDialogImages.ImageStream")));
            this.ilDialogImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilDialogImages.Images.SetKeyName(0, "WarningHS.png");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.tbInheritanceWarning);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Name = "pnlBottom";
            // 
            // tbInheritanceWarning
            // 
            this.tbInheritanceWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbInheritanceWarning.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.tbInheritanceWarning, "tbInheritanceWarning");
            this.tbInheritanceWarning.Name = "tbInheritanceWarning";
            this.tbInheritanceWarning.ReadOnly = true;
            this.helpProvider.SetShowHelp(this.tbInheritanceWarning, ((bool)(resources.GetObject("tbInheritanceWarning.ShowHelp"))));
            // 
            // warnings
            // 
            this.warnings.ContainerControl = this;
            // 
            // StyleProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.CausesValidation = false;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.gbSymbol);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleProperties";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.StyleProperties_Load);
            this.Shown += new System.EventHandler(this.StyleProperties_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StyleProperties_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StyleProperties_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StyleProperties_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.gbHaloSupport.ResumeLayout(false);
            this.gbHaloSupport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHaloSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTextSize)).EndInit();
            this.gbSymbol.ResumeLayout(false);
            this.gbSymbol.PerformLayout();
            this.pnlSymbolSettings.ResumeLayout(false);
            this.pnlSymbolSettings.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFixedSize)).EndInit();
            this.pnlExpression.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlFixed.ResumeLayout(false);
            this.pnlFixed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errors)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warnings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxTextStringExpression;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudTextSize;
        private System.Windows.Forms.ComboBox cbxFont;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnTextStringExpression;
        private System.Windows.Forms.GroupBox gbSymbol;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.Label lblSampleText;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.ComboBox cbxStyles;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSymbolFile;
        private System.Windows.Forms.CheckBox cbLabelWithShield;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel pnlSymbolSettings;
        private System.Windows.Forms.Panel pnlFixed;
        private SeldeVik.Components.SymbolPicker spSymbols;
        private System.Windows.Forms.Label symbolPickerError;
        private System.Windows.Forms.RadioButton rbtnExpression;
        private System.Windows.Forms.RadioButton rbtnFixed;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListView lvExpressions;
        private System.Windows.Forms.ColumnHeader Expression;
        private System.Windows.Forms.ColumnHeader Symbol;
        private System.Windows.Forms.Panel pnlExpression;
        private System.Windows.Forms.ImageList ilDialogImages;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudFixedSize;
        private System.Windows.Forms.RadioButton rbtnFixedSize;
        private System.Windows.Forms.RadioButton rbtnScaleToText;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel pnlBottom;
        private SeldeVik.Common.ErrorProviderFixed errors;
        private SeldeVik.Common.ErrorProviderFixed warnings;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ColumnHeader TextColor;
        private const int SMALL_GLYPH_SIZE = 14;
        private System.Windows.Forms.GroupBox gbHaloSupport;
        private System.Windows.Forms.CheckBox checkBoxHalo;
        private System.Windows.Forms.Button btnHaloColor;
        private System.Windows.Forms.Label lblHaloColor;
        private System.Windows.Forms.Label lblHaloSize;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.NumericUpDown nudHaloSize;
        private System.Windows.Forms.TextBox tbInheritanceWarning;
        private System.Drawing.Color m_haloColor = System.Drawing.Color.Black;
    }
}
