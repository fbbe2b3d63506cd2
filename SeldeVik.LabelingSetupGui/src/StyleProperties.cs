/*
 * Shows a modal dialog that edits one ILabelStyle: its text expression, font family, style, size
 * and colour, an optional halo, and an optional symbol ("shield") that is either one fixed symbol
 * from a symbol file or a list of expression-to-symbol rows. The caller sets LabelStyle, Layer,
 * the validators, FontSizeGranularity and the paths before showing the form; StyleProperties_Shown
 * then applies the granularity and calls ShowData, which copies the style into the controls. While
 * the dialog is open, control events revalidate the input, putting blocking messages on the errors
 * provider and substitution notices on the warnings provider. btnOK_Click runs the validations
 * again and writes the controls back into the same style object, and FormClosed disposes the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.Components;
using SeldeVik.LabelingSetupGui.Properties;
using System.IO;
using FontStyleHolder = SeldeVik.Components.GdiFontHandlingApi.FontStyleHolder;
using FontStyle = SeldeVik.LabelingSetupGui.Interfaces.FontStyle;
using System.Drawing.Text;
using SeldeVik.Common;
using System.Xml.Serialization;

namespace SeldeVik.LabelingSetupGui
{
    public partial class StyleProperties : MtForm
    {
        /// <summary>
        /// The style being edited; its values are read in ShowData and overwritten only in
        /// btnOK_Click once every validation passes. If it is null when the form is shown, ShowData
        /// creates a new LabelStyle so OK has something to fill.
        /// </summary>
        private ILabelStyle m_labelStyle;
        /// <summary>
        /// Last accepted halo size, kept so that unchecking the halo box (which zeroes the spinner)
        /// and checking it again restores the earlier value.
        /// </summary>
        double m_haloSize;
        /// <summary>
        /// Supplies the field names for the expression combo and the expression builder; every
        /// validator call is skipped while it is null.
        /// </summary>
        private ILayer m_layer;
        /// <summary>
        /// Write-only; ShowData uses it to choose which cascade notice, if any, appears above the
        /// OK button.
        /// </summary>
        private InheritanceWarningType m_inheritanceWarning;
        /// <summary>
        /// Created in both constructors; InitializeFontList enumerates its families.
        /// </summary>
        private InstalledFontCollection m_ifc;
        /// <summary>
        /// Becomes the minimum of the text-size and fixed-size spinners in StyleProperties_Shown,
        /// and ValidateFontSize rejects sizes that are not whole multiples of it; zero turns the
        /// multiple check off.
        /// </summary>
        private double m_fontSizeGranularity;
        private IExpressionValidator m_textExpressionValidator;
        private IExpressionValidator m_symbolExpressionValidator;
        /// <summary>
        /// Path of an XML file deserialized into ExpressionBuilderConfig by
        /// ExpressionBuilderDialog, and handed to the symbol expression dialog.
        /// </summary>
        private string m_expressionBuilderConfigFile;
        /// <summary>
        /// Created lazily by SymbolExpressionDialog; EditSelectedSymbolExpression disposes it and
        /// sets it back to null after every edit, while btnAdd_Click keeps reusing it.
        /// </summary>
        private SymbolExpression m_symbolExpressionDialog;
        /// <summary>
        /// Created lazily by ExpressionBuilderDialog and kept for the rest of the form's life.
        /// </summary>
        private ExpressionBuilder m_expressionBuilder;
        private DialogHelpConfig m_symbolExpressionHelpConfig;
        private DialogHelpConfig m_expressionBuilderHelpConfig;
        private StylePropertiesConfig m_stylePropertiesConfig;
        /// <summary>
        /// Symbol file used when the style names none, in expression mode, and as the starting file
        /// of a new symbol expression dialog.
        /// </summary>
        private string m_defaultSymbolFilePath;
        private string m_symbolParserDllPath;

        /// <summary>
        /// Leaves the halo controls visible, as laid out by the designer.
        /// </summary>
        public StyleProperties()
        {
            InitializeComponent();
            m_ifc = new System.Drawing.Text.InstalledFontCollection();
        }

        /// <summary>
        /// A null config keeps the halo controls visible; otherwise the config decides whether the
        /// halo group is shown.
        /// </summary>
        public StyleProperties(StylePropertiesConfig stylePropertiesConfig)
        {
            m_stylePropertiesConfig = stylePropertiesConfig;
            InitializeComponent();

            // we use the config to test if halo control group must be shown or not
            // (some labeling tools do not support halos at all!)
            if (m_stylePropertiesConfig != null &&
                !m_stylePropertiesConfig.HaloPropertiesConfig.ShowControlGroup)
            {
                // The group and each control inside it are both disabled and hidden.
                gbHaloSupport.Enabled = false;
                gbHaloSupport.Visible = false;
                checkBoxHalo.Enabled = false;
                checkBoxHalo.Visible = false;
                lblHaloSize.Enabled = false;
                lblHaloSize.Visible = false;
                lblHaloColor.Enabled = false;
                lblHaloColor.Visible = false;
                nudHaloSize.Enabled = false;
                nudHaloSize.Visible = false;
                btnHaloColor.Enabled = false;
                btnHaloColor.Visible = false;
            }

            m_ifc = new System.Drawing.Text.InstalledFontCollection();
        }

        /// <summary>
        /// Must be set before the form is shown, because ShowData reads it in the Shown event;
        /// after OK it holds the edited values.
        /// </summary>
        public ILabelStyle LabelStyle
        {
            get { return m_labelStyle; }
            set { m_labelStyle = value; }
        }

        /// <summary>
        /// Must be set before the first use of either lazy dialog, because both copy the layer only
        /// when they are created.
        /// </summary>
        public ILayer Layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        /// <summary>
        /// Write-only; read once by ShowData.
        /// </summary>
        public InheritanceWarningType InheritanceWarning
        {
            set { m_inheritanceWarning = value; }
        }

        /// <summary>
        /// Must be set before the Shown event, which copies it into the spinner minimums.
        /// </summary>
        public double FontSizeGranularity
        {
            get { return m_fontSizeGranularity; }
            set { m_fontSizeGranularity = value; }
        }

        public string DefaultSymbolFilePath
        {
            get { return m_defaultSymbolFilePath; }
            set { m_defaultSymbolFilePath = value; }
        }

        public IExpressionValidator TextExpressionValidator
        {
            get { return m_textExpressionValidator; }
            set { m_textExpressionValidator = value; }
        }

        public IExpressionValidator SymbolExpressionValidator
        {
            get { return m_symbolExpressionValidator; }
            set { m_symbolExpressionValidator = value; }
        }


        public String ExpressionBuilderConfigFile
        {
            get { return m_expressionBuilderConfigFile; }
            set { m_expressionBuilderConfigFile = value; }
        }

        /// <summary>
        /// Builds the dialog on first use from the current config path, validator, layer, default
        /// symbol file, parser path and help config. Those values are copied only at creation, so
        /// changes to them reach the dialog only after EditSelectedSymbolExpression has disposed it
        /// and a new one is built.
        /// </summary>
        protected SymbolExpression SymbolExpressionDialog
        {
            get
            {
                if (m_symbolExpressionDialog == null)
                {
                    m_symbolExpressionDialog = new SymbolExpression();
                    m_symbolExpressionDialog.ExpressionBuilderConfigPath = ExpressionBuilderConfigFile;
                    m_symbolExpressionDialog.ExpressionValidator = SymbolExpressionValidator;
                    m_symbolExpressionDialog.Layer = Layer;
                    m_symbolExpressionDialog.ChosenSymbolFileName = m_defaultSymbolFilePath;
                    m_symbolExpressionDialog.SymbolParserDllPath = this.SymbolParserDllPath;
                    m_symbolExpressionDialog.HelpConfig = m_symbolExpressionHelpConfig;
                }
                return m_symbolExpressionDialog;
            }
        }

        /// <summary>
        /// On first use, reads ExpressionBuilderConfigFile with XmlSerializer, so the file must
        /// exist and hold a serialized ExpressionBuilderConfig, or the StreamReader or the
        /// deserializer throws. The layer decides the rest: with no layer, validation is off and
        /// the field list is empty; with one, the field names are added in layer order and each
        /// expression is checked through ValidateTextStringExpressionHandler.
        /// </summary>
        private ExpressionBuilder ExpressionBuilderDialog
        {
            get
            {
                if (m_expressionBuilder == null)
                {
                    m_expressionBuilder = new ExpressionBuilder();
                    XmlSerializer s = new XmlSerializer(typeof(ExpressionBuilderConfig));
                    using (StreamReader reader = new StreamReader(ExpressionBuilderConfigFile))
                    {
                        m_expressionBuilder.Config = (ExpressionBuilderConfig)s.Deserialize(reader);
                    }
                    if (m_layer == null)
                    {
                        m_expressionBuilder.ValidateExpression = null;
                        m_expressionBuilder.Fields.Clear();
                    }
                    else
                    {
                        m_expressionBuilder.ValidateExpression = ValidateTextStringExpressionHandler;
                        for (int i = 0; i < m_layer.Fields.Count; ++i)
                        {
                            m_expressionBuilder.Fields.Add(m_layer.Fields.GetByIndex(i).Name);
                        }
                        // The help config is passed on only when a layer is present.
                        m_expressionBuilder.HelpConfig = m_expressionBuilderHelpConfig;
                    }
                }
                return m_expressionBuilder;
            }
        }


        public string SymbolParserDllPath
        {
            get { return m_symbolParserDllPath; }
            set { m_symbolParserDllPath = value; }
        }

        public DialogHelpConfig SymbolExpressionHelpConfig
        {
            get { return m_symbolExpressionHelpConfig; }
            set { m_symbolExpressionHelpConfig = value; }
        }

        public DialogHelpConfig ExpressionBuilderHelpConfig
        {
            get { return m_expressionBuilderHelpConfig; }
            set { m_expressionBuilderHelpConfig = value; }
        }

        /// <summary>
        /// Fills the font combo in two passes: first every family of the installed font collection,
        /// then each name from the GDI enumeration for which Items.Contains returns false. Because
        /// the combo is sorted, items appear alphabetically, not in insertion order.
        /// </summary>
        private void InitializeFontList()
        {
            foreach (FontFamily family in m_ifc.Families)
            {
                cbxFont.Items.Add(new FontFamilyHolder(family));
            }

            foreach (String family in EnumerateAllFontFamilies())
            {
                if ((cbxFont.Items.Count == 0) || (!cbxFont.Items.Contains(family)))
                {
                    cbxFont.Items.Add(new FontFamilyHolder(family));
                }
            }

            // Arial is selected when the list holds it, else the first entry; the selection change
            // also fires cbxFont_SelectedIndexChanged.
            if (cbxFont.Items.Count > 0)
            {
                if (cbxFont.Items.Contains("Arial"))
                {
                    cbxFont.SelectedIndex = cbxFont.Items.IndexOf("Arial");
                }
                else
                {
                    cbxFont.SelectedIndex = 0;
                }
            }
            // Fills the style combo for the chosen family and redraws the sample.
            RefreshFontStyles();
        }

        /// <summary>
        /// Lends the form's device context to FontFamilyEnumerator. The HDC has to be released
        /// before the Graphics object is disposed, and no other drawing may use that Graphics
        /// object while the HDC is held.
        /// </summary>
        private List<String> EnumerateAllFontFamilies()
        {
            Graphics graphics = this.CreateGraphics();
            IntPtr hdc = graphics.GetHdc();
            List<String> families = FontFamilyEnumerator.EnumerateAllFontFamilies(hdc);
            graphics.ReleaseHdc(hdc);
            graphics.Dispose();
            return families;
        }

        /// <summary>
        /// Lists the layer's field names in layer order as suggestions for the text expression; a
        /// null layer throws.
        /// </summary>
        private void InitializeFieldsList(ILayer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("layer");
            }
            cbxTextStringExpression.Items.Clear();
            for (int i = 0; i < layer.Fields.Count; ++i)
            {
                cbxTextStringExpression.Items.Add(layer.Fields.GetByIndex(i).Name);
            }
        }

        /// <summary>
        /// Copies the style into the controls in dependency order: the font and field lists first,
        /// then font, style, size, colour, symbology, sizing and halo. Many of these assignments
        /// raise control events that validate as they go.
        /// </summary>
        private void ShowData()
        {
            // The font and style lookups below need both combos already filled.
            InitializeFontList();
            if (m_layer != null)
            {
                InitializeFieldsList(m_layer);
            }

            // fonts and other settings need to be populated and selected in the UI settings accordingly...
            if (m_labelStyle != null)
            {
                // Layout is suspended while many controls change, and resumed at the end of this
                // branch.
                SuspendLayout();
                cbxTextStringExpression.Text = m_labelStyle.TextExpression;
                // Picks the font in three tries: an exact name, then FindString's case-insensitive
                // prefix match (closest match), then Arial, then the first entry. Substitutions go
                // on the warnings provider, which is kept apart from the errors provider that is
                // passed to AdjustOkButtonInCaseOfErrors.
                int fontIndex = cbxFont.FindStringExact(m_labelStyle.FontDef.Name);
                if (fontIndex < 0)
                {
                    fontIndex = cbxFont.FindString(m_labelStyle.FontDef.Name);
                    if (fontIndex < 0)
                    {
                        fontIndex = cbxFont.FindString("Arial");
                        if (fontIndex < 0)
                        {
                            cbxFont.SelectedIndex = 0;
                        }
                        else
                        {
                            cbxFont.SelectedIndex = fontIndex;
                        }
                        this.warnings.SetError(cbxFont, "Specified font (" + m_labelStyle.FontDef.Name + ") could not be found. It was substituted with the default font.");

                    }
                    else
                    {
                        cbxFont.SelectedIndex = fontIndex;
                        this.warnings.SetError(cbxFont, "Specified font (" + m_labelStyle.FontDef.Name + ") could not be found. It was substituted with the closest match.");
                    }
                }
                else
                {
                    cbxFont.SelectedIndex = fontIndex;
                }
                // Reuses fontIndex as the loop counter and selects the first style whose bold,
                // italic and underline flags all equal those of the stored style; the font change
                // above has already refilled this combo.
                for (fontIndex = 0; fontIndex < cbxStyles.Items.Count; ++fontIndex)
                {
                    FontStyleHolder holder = (FontStyleHolder)(cbxStyles.Items[fontIndex]);
                    if (holder.m_bold == ((m_labelStyle.FontDef.Style & FontStyle.Bold) == FontStyle.Bold) &&
                        holder.m_italic == ((m_labelStyle.FontDef.Style & FontStyle.Italic) == FontStyle.Italic) &&
                        holder.m_underline == ((m_labelStyle.FontDef.Style & FontStyle.Underline) == FontStyle.Underline))
                    {
                        cbxStyles.SelectedIndex = fontIndex;
                        break;
                    }
                }
                // Example: a stored Bold|Italic style against a family that offers only Regular
                // and Bold matches nothing, so the loop ends at 2 == Count and the warning is set,
                // while RefreshFontStyles' choice (Regular if present) stays selected.
                if ((fontIndex == cbxStyles.Items.Count) || (cbxStyles.Items.Count == 0))
                {
                    this.warnings.SetError(cbxStyles, "The requested font style was not found. Alternate style was used.");
                }
                // A NumericUpDown throws when given a value outside its range, so the stored size
                // is clamped first: with granularity 0.5 the minimum is 0.5, so 0.2 becomes 0.5
                // and 1200 becomes 1000, each with a warning.
                if (m_labelStyle.FontDef.Size < (double)nudTextSize.Minimum)
                {
                    nudTextSize.Value = nudTextSize.Minimum;
                    this.warnings.SetError(nudTextSize, Resources.ValueResetToAllowedRange);
                }
                else if (m_labelStyle.FontDef.Size > (double)nudTextSize.Maximum)
                {
                    nudTextSize.Value = nudTextSize.Maximum;
                    this.warnings.SetError(nudTextSize, Resources.ValueResetToAllowedRange);
                }
                else
                {
                    // This assignment raises nudTextSize_ValueChanged, which rounds to two
                    // decimals and validates.
                    nudTextSize.Value = (decimal)m_labelStyle.FontDef.Size;
                }
                // Colours are stored as RGB integers; this converts one to an opaque Color.
                btnColor.BackColor = FromRgbWithTransparency(m_labelStyle.FontDef.Color);
                RepaintSampleLabel();
                // Its CheckedChanged handler runs only if the value differs from the designer's
                // default of checked.
                cbLabelWithShield.Checked = m_labelStyle.UseSymbology;
                // The designer checks rbtnFixed by default; any other symbology type is shown as
                // the expression branch below.
                rbtnFixed.Checked = (m_labelStyle.Symbology.Type == SymbologyType.Fixed);
                if (rbtnFixed.Checked)
                {
                    if (cbLabelWithShield.Checked)
                    {
                        // When this text changes, tbSymbolFile_TextChanged calls ValidateSymbol,
                        // which loads and binds the file, so SymbolsCount below reflects the
                        // loaded library.
                        tbSymbolFile.Text = m_labelStyle.Symbology.FixedDefinition.FileName;
                        if (("".Equals(tbSymbolFile.Text)))
                        {
                            tbSymbolFile.Text = m_defaultSymbolFilePath;
                        }
                        // select symbol here..
                        if (spSymbols.SymbolsCount < m_labelStyle.Symbology.FixedDefinition.SymbolNumber)
                        {
                            // A stored symbol number larger than the library's count is reported
                            // on rbtnFixed and left unselected: a library of 20 symbols rejects 25
                            // and selects 20.
                            errors.SetError(rbtnFixed, string.Format(Resources.SymbolNotFoundInTheLibrary, m_labelStyle.Symbology.FixedDefinition.SymbolNumber));

                        }
                        else
                        {
                            errors.SetError(rbtnFixed, "");
                            spSymbols.SelectedSymbolNumber = m_labelStyle.Symbology.FixedDefinition.SymbolNumber;
                        }
                    }
                }
                else
                {
                    // Raises rbtnExpression_CheckedChanged, which enables the expression panel and
                    // validates.
                    rbtnExpression.Checked = true;
                    // One SymbolPicker per lowercased file name, so rows that share a library (for
                    // example "A.lsf" and "a.lsf") load it only once; the Hashtable indexer
                    // returns null for an absent key.
                    Hashtable loadedSymbols = new Hashtable();
                    tbSymbolFile.Text = m_defaultSymbolFilePath;
                    lvExpressions.Items.Clear();
                    for (int i = 0; i < m_labelStyle.Symbology.SymbolsByExpression.Count; ++i)
                    {
                        ISymbolByExpression symbol = m_labelStyle.Symbology.SymbolsByExpression.GetByIndex(i);
                        Image image = null;
                        bool symbolFileOk = true;
                        try
                        {
                            SymbolPicker si = (SymbolPicker)loadedSymbols[symbol.Symbol.FileName.ToLower()];
                            if (si == null)
                            {
                                si = new SymbolPicker();
                                loadedSymbols[symbol.Symbol.FileName.ToLower()] = si;
                                si.SymbolFileName = symbol.Symbol.FileName;
                                si.SymbolParserDllPath = m_symbolParserDllPath;
                            }
                            errors.SetError(rbtnExpression, "");
                            // The same glyph size as for rows added through the Add dialog.
                            image = si.GetSingleGlyph(symbol.Symbol.SymbolNumber, SMALL_GLYPH_SIZE);
                        }
                        catch (SymbolNotFoundException)
                        {
                            // An unreadable file or a missing symbol shows the DeleteHS image and
                            // marks the row as failed; storing null makes the next row that uses
                            // the same file try again with a new picker.
                            image = new Bitmap(SeldeVik.LabelingSetupGui.Properties.Resources.DeleteHS);
                            symbolFileOk = false;
                            //we need to take it back as it is not valid (so new one gets instantiated)
                            loadedSymbols[symbol.Symbol.FileName.ToLower()] = null;
                        }
                        catch (IOException)
                        {
                            image = new Bitmap(SeldeVik.LabelingSetupGui.Properties.Resources.DeleteHS);
                            symbolFileOk = false;
                            //we need to take it back as it is not valid (so new one gets instantiated)
                            loadedSymbols[symbol.Symbol.FileName.ToLower()] = null;
                        }
                        ListViewItem item = new ListViewItem(symbol.Expression);
                        //subitems
                        //subitem1 - icon
                        //subitem2 - color
                        //subitem3 - valid
                        bool expressionIsValid = true;
                        // Without a validator or a layer the expression is counted as valid.
                        if ((SymbolExpressionValidator != null) && (m_layer != null))
                        {
                            expressionIsValid = SymbolExpressionValidator.IsExpressionValid(symbol.Expression, m_layer.Fields);
                        }
                        ImageListViewSubItem si1 = new ImageListViewSubItem(image);
                        item.SubItems.Add(si1);
                        ImageListViewSubItem si2 = new ImageListViewSubItem(GetSymbolTextColorImage(FromRgbWithTransparency(symbol.TextColor)));
                        // The Tag keeps the opaque Color itself; EditSelectedSymbolExpression and
                        // btnOK_Click read it back from here instead of from the swatch.
                        si2.Tag = FromRgbWithTransparency(symbol.TextColor);
                        item.SubItems.Add(si2);
                        if (!symbolFileOk || !expressionIsValid)
                        {
                            // The boolean Tag on the fourth subitem is what ValidateSymbol checks;
                            // a false here keeps OK failing in expression mode until the row is
                            // edited or removed.
                            ImageListViewSubItem si3 = new ImageListViewSubItem(Bitmap.FromHicon(Resources.Error.Handle));
                            si3.Tag = false;
                            item.SubItems.Add(si3);
                        }
                        else
                        {
                            ImageListViewSubItem si3 = new ImageListViewSubItem(Bitmap.FromHicon(Resources.OK.Handle));
                            si3.Tag = true;
                            item.SubItems.Add(si3);
                        }
                        // The row's Tag is a copy of the style's Symbol, so editing the row
                        // changes the style only on OK.
                        Symbol rowSymbol = new Symbol();
                        rowSymbol.CopyFrom(symbol.Symbol);
                        item.Tag = rowSymbol;
                        lvExpressions.Items.Add(item);
                    }
                }
                // Checking either sizing radio raises its handler, which enables nudFixedSize only
                // for fixed sizing.
                if (m_labelStyle.Symbology.Sizing == SymbologySizing.ScaleToText)
                {
                    rbtnScaleToText.Checked = true;
                }
                else
                {
                    rbtnFixedSize.Checked = true;
                    // The stored size is clamped into the spinner's range, as the text size is.
                    if (m_labelStyle.Symbology.Size < (double)nudFixedSize.Minimum)
                    {
                        nudFixedSize.Value = nudFixedSize.Minimum;
                        this.warnings.SetError(nudFixedSize, Resources.ValueResetToAllowedRange);
                    }
                    else if (m_labelStyle.Symbology.Size > (double)nudFixedSize.Maximum)
                    {
                        nudFixedSize.Value = nudFixedSize.Maximum;
                        this.warnings.SetError(nudFixedSize, Resources.ValueResetToAllowedRange);
                    }
                    else
                    {
                        nudFixedSize.Value = (decimal)m_labelStyle.Symbology.Size;
                    }
                }

                // halo settings
                checkBoxHalo.Checked = m_labelStyle.UseHalo;
                // Clamped into the spinner range in the same way as the text size. Setting Checked
                // in code does not raise checkBoxHalo_Click, so the halo controls are enabled by
                // hand below.
                if (m_labelStyle.HaloSize < (double)nudHaloSize.Minimum)
                {
                    nudHaloSize.Value = nudHaloSize.Minimum;
                    this.warnings.SetError(nudHaloSize, Resources.ValueResetToAllowedRange);
                }
                else if (m_labelStyle.HaloSize > (double)nudHaloSize.Maximum)
                {
                    nudHaloSize.Value = nudHaloSize.Maximum;
                    this.warnings.SetError(nudHaloSize, Resources.ValueResetToAllowedRange);
                }
                else
                {
                    nudHaloSize.Value = (decimal)m_labelStyle.HaloSize;
                }
                // Remembers the clamped size and the colour so that checkBoxHalo_Click can restore
                // them.
                m_haloSize = (double)nudHaloSize.Value;
                btnHaloColor.BackColor = FromRgbWithTransparency(m_labelStyle.HaloColor);
                m_haloColor = btnHaloColor.BackColor;
                nudHaloSize.Enabled = checkBoxHalo.Checked;
                btnHaloColor.Enabled = checkBoxHalo.Checked;
                ResumeLayout();
            }
            else
            {
                // The caller reads this new style through LabelStyle after OK.
                m_labelStyle = new LabelStyle();
            }
            
            // For any other value the notice box keeps its designer visibility and text.
            if (m_inheritanceWarning == InheritanceWarningType.ChildFeatureClasses)
            {
                tbInheritanceWarning.Text = "Your layer level edits will cascade to all child feature classes." + Environment.NewLine + "The initial values were chosen from the first child feature class.";
                tbInheritanceWarning.Visible = true;
            }
            else if (m_inheritanceWarning == InheritanceWarningType.ChildLabelClasses)
            {
                tbInheritanceWarning.Text = "Your layer level edits will cascade to all child label classes." + Environment.NewLine + "The initial values were chosen from the first child label class.";
                tbInheritanceWarning.Visible = true;
            }
        }

        /// <summary>
        /// Returns a new 32 by 16 bitmap filled with the colour, used as the text-colour swatch in
        /// the expression list; the caller owns the bitmap.
        /// </summary>
        private Image GetSymbolTextColorImage(Color color)
        {
            Bitmap lBitmap = new Bitmap(32, 16);
            using (Graphics g = Graphics.FromImage(lBitmap))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 0, 0, lBitmap.Width, lBitmap.Height);
            }
            return lBitmap;
        }

        /// <summary>
        /// ORs in a full alpha byte, so 0x00FF0000 becomes 0xFFFF0000 (opaque red); any alpha bits
        /// in the input end up as 0xFF as well.
        /// </summary>
        protected static Color FromRgbWithTransparency(int color)
        {
            return Color.FromArgb(color | unchecked((int)0xFF000000));
        }

        /// <summary>
        /// Masks off the alpha byte: Color.Red (0xFFFF0000) gives 0x00FF0000, which is 16711680. A
        /// round trip through both helpers therefore always yields an opaque colour.
        /// </summary>
        protected static int ToRgbWithTransparency(Color color)
        {
            return (color.ToArgb() & 0x00FFFFFF);
        }

        /// <summary>
        /// Rebuilds the preview font from the selected family, the style flags and the size; it
        /// returns at once while the style combo is empty, which happens while RefreshFontStyles
        /// refills it.
        /// </summary>
        private void RepaintSampleLabel()
        {
            if ((cbxStyles.Items.Count == 0))
            {
                return;
            }
            string familyName = cbxFont.SelectedItem.ToString();
            FontStyleHolder holder = (FontStyleHolder)cbxStyles.SelectedItem;
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (holder.m_bold)
            {
                fontStyle |= System.Drawing.FontStyle.Bold;
            }
            if (holder.m_italic)
            {
                fontStyle |= System.Drawing.FontStyle.Italic;
            }
            if (holder.m_underline)
            {
                fontStyle |= System.Drawing.FontStyle.Underline;
            }
            // Sizes above 36 are previewed at 36, so 72 and 36 look the same in the sample.
            float fontSize = (float)((nudTextSize.Value > 36) ? 36 : nudTextSize.Value);

            if (fontSize > 0)
            {
                // A new Font is made on each call, and the previous one is disposed unless it is
                // the parent's font, which the label uses until the first preview.
                Font previewFont = new Font(familyName, fontSize, fontStyle, GraphicsUnit.Point);
                Font oldFont = lblSampleText.Font;
                lblSampleText.Font = previewFont;
                // The first preview replaces the font inherited from the group box, which stays.
                if (oldFont != lblSampleText.Parent.Font)
                {
                    oldFont.Dispose();
                }
                lblSampleText.ForeColor = btnColor.BackColor;
            }
            else
            {
                // A size of zero or less hides the sample by drawing the text in the background
                // colour.
                lblSampleText.ForeColor = lblSampleText.BackColor;
            }
        }

        /// <summary>
        /// Grows or shrinks the form by the symbol settings panel's height when the shield box
        /// changes. The Visible checks make a repeated call with no state change do nothing, so
        /// heights are never added or removed twice.
        /// </summary>
        private void AdjustSymbolSettingsVisibility()
        {
            SuspendLayout();
            if ((cbLabelWithShield.Checked) && (!pnlSymbolSettings.Visible))
            {
                int heightForSymbolSettings = pnlSymbolSettings.Height;
                
                // Expanding adds the panel height to the form and the group box and moves the
                // button panel down by the same amount.
                Height += heightForSymbolSettings;
                pnlBottom.Location = new Point(pnlBottom.Location.X,
                    pnlBottom.Location.Y + heightForSymbolSettings);
                gbSymbol.Height += heightForSymbolSettings;
                pnlSymbolSettings.Visible = true;
            }
            else if ((!cbLabelWithShield.Checked) && (pnlSymbolSettings.Visible))
            {
                int heightOfTitleBarAndMenu = this.Height - this.ClientSize.Height;
                gbSymbol.Height -= pnlSymbolSettings.Height;
                pnlSymbolSettings.Visible = false;
                // The gaps are groupBox1's top offset plus the space between its bottom and
                // gbSymbol's top; for example groupBox1 at Y 8 with height 200 and gbSymbol at Y
                // 214 give 8 + 6 = 14.
                int verticalGaps = groupBox1.Location.Y + (gbSymbol.Location.Y - groupBox1.Height - groupBox1.Location.Y);
                this.Height = heightOfTitleBarAndMenu + groupBox1.Height + pnlBottom.Height + gbSymbol.Height + verticalGaps;
                pnlBottom.Location = new Point(pnlBottom.Location.X,
                                               gbSymbol.Location.Y + gbSymbol.Height);
            }
            ResumeLayout();
        }

        /// <summary>
        /// Refills the style combo with the GDI styles of the selected family, picks the "Regular"
        /// entry when one exists (else the first), and redraws the sample. A family with no styles
        /// leaves the combo empty.
        /// </summary>
        private void RefreshFontStyles()
        {
            cbxStyles.Items.Clear();
            GdiFontHandlingApi gfh = new GdiFontHandlingApi();
            FontFamilyHolder family = (FontFamilyHolder)cbxFont.SelectedItem;
            foreach (FontStyleHolder holder in gfh.GetFontFamilyStyles(family.FamilyName))
            {
                cbxStyles.Items.Add(holder);
            }
            if (cbxStyles.Items.Count > 0)
            {
                cbxStyles.SelectedIndex = 0;
                foreach (Object o in cbxStyles.Items)
                {
                    FontStyleHolder holder = o as FontStyleHolder;
                    if ((holder != null) && (holder.m_styleName == "Regular"))
                    {
                        cbxStyles.SelectedItem = holder;
                    }
                }
            }
            RepaintSampleLabel();
        }

        /// <summary>
        /// Removes the selected row and reinserts it offset rows away: index 2 with offset -1 goes
        /// back in at 1. Callers depend on lvExpressions_SelectedIndexChanged, which enables Up and
        /// Down only when the target index stays inside the list.
        /// </summary>
        private void MoveSelectedListItem(System.Windows.Forms.ListView lv, int byNumberOfRows)
        {
            int SelectedIndex = lv.SelectedIndices[0];
            System.Windows.Forms.ListViewItem objMovingItem = lv.Items[SelectedIndex];
            lv.Items.Remove(objMovingItem);
            lv.Items.Insert(SelectedIndex + byNumberOfRows, objMovingItem);
            // Reselects the moved row and gives the list focus, so the button states are
            // recomputed and repeated moves keep working.
            objMovingItem.Selected = true;
            lv.Select();
        }

        /// <summary>
        /// Checks the text expression only when a style, a validator and a layer are all present,
        /// else returns true. A failure shows the validator's Reason, or a generic message when
        /// Reason is null or empty.
        /// </summary>
        private bool ValidateExpression()
        {
            bool valid = true;
            if ((m_labelStyle != null) && (TextExpressionValidator != null) && (m_layer != null))
            {
                valid = TextExpressionValidator.IsExpressionValid(cbxTextStringExpression.Text, m_layer.Fields);
                if (valid)
                {
                    errors.SetError(cbxTextStringExpression, "");
                }
                else if ((TextExpressionValidator.Reason == null) || (TextExpressionValidator.Reason == ""))
                {
                    errors.SetError(cbxTextStringExpression, Resources.StyleProperties_UnknownValidationProblem);
                }
                else
                {
                    errors.SetError(cbxTextStringExpression, TextExpressionValidator.Reason);
                }
            }
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
            return valid;
        }

        /// <summary>
        /// Clears the picker when the path in tbSymbolFile does not exist (its only caller passes
        /// that same text). It skips reloading a file that is already bound with symbols, and shows
        /// binding failures on rbtnFixed.
        /// </summary>
        private void LoadSymbolFile(string fileName)
        {
            if (!ValidateSymbolFile())
            {
                spSymbols.Clear();
                return;
            }
            if (fileName.Equals(spSymbols.SymbolFileName) && (spSymbols.SymbolsCount != 0))
            {
                //no need to load or reload symbol file
                return;
            }

            spSymbols.SymbolFileName = fileName;
            errors.SetError(spSymbols, "");
            try
            {
                spSymbols.Bind();
            }
            catch (ApplicationException e)
            {
                errors.SetError(rbtnFixed, e.Message);
            }
            catch (IOException e)
            {
                errors.SetError(rbtnFixed, e.Message);
            }
        }

        /// <summary>
        /// Clears the five symbol-related errors first so stale icons never survive, then checks
        /// only when a shield is wanted. Fixed mode needs an existing file and, once symbols are
        /// loaded, a selected symbol number of at least 1. Expression mode needs at least one row,
        /// and every row's status Tag must be true.
        /// </summary>
        private bool ValidateSymbol()
        {
            bool result = true;
            errors.SetError(rbtnFixed, "");
            errors.SetError(tbSymbolFile, "");
            errors.SetError(spSymbols, "");
            errors.SetError(rbtnExpression, "");
            errors.SetError(nudFixedSize, "");
            if (cbLabelWithShield.Checked)
            {
                if (rbtnFixed.Checked)
                {
                    LoadSymbolFile(tbSymbolFile.Text);
                    if (spSymbols.SymbolsCount > 0)
                    {
                        if (spSymbols.SelectedSymbolNumber < 1)
                        {
                            errors.SetError(spSymbols, Resources.StyleProperties_NoSymbolSelected);
                            result = false;
                        }
                        else
                        {
                            errors.SetError(spSymbols, "");
                        }
                    }
                    // Combined with &=, so a missing file fails even when a symbol is selected.
                    result &= ValidateSymbolFile();
                }
                else
                {
                    errors.SetError(spSymbols, "");
                    if (lvExpressions.Items.Count < 1)
                    {
                        errors.SetError(rbtnExpression, Resources.StyleProperties_SymbolExpressionMissing);
                        result = false;
                    }
                    foreach (ListViewItem item in lvExpressions.Items)
                    {
                        // Every row has exactly four subitems as built in ShowData and
                        // btnAdd_Click: text, glyph, colour swatch and status.
                        if (item.SubItems.Count < 4)
                        {
                            throw new System.ApplicationException("Internal error (item count in ListViewItem < 4)");
                        }
                        // Short-circuits, so once result is false the remaining rows' Tags are not
                        // read.
                        result = result && ((bool)item.SubItems[3].Tag);
                    }
                    // A "Valid" column is shown only while some row fails; RemoveByKey does
                    // nothing when the column is absent.
                    if (result)
                    {
                        lvExpressions.Columns.RemoveByKey("valid");
                    }
                    else
                    {
                        if (lvExpressions.Columns.IndexOfKey("valid") == -1)
                        {
                            lvExpressions.Columns.Add("valid", "Valid").Width = 40;
                        }
                    }
                }
                // The fixed symbol size goes through the same positive-value and granularity rules
                // as the text size.
                if (rbtnFixedSize.Checked)
                {
                    result &= ValidateFontSize(nudFixedSize, (double)nudFixedSize.Value);
                }
            }
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
            return result;
        }

        private bool ValidateFontSize(Control validatedControl, double value)
        {
            // A value of zero or less sets the ZeroFontSize error; the granularity check below
            // then sets the error text and result anew whenever a granularity is configured.
            bool result = true;
            if (value <= 0)
            {
                errors.SetError(validatedControl, Resources.StyleProperties_ZeroFontSize);
                result = false;
            }
            else
            {
                errors.SetError(validatedControl, "");
                result = true;
            }
            if (m_fontSizeGranularity != 0)
            {
                // A size is accepted only when it is a whole multiple of the granularity; e.g.
                // with granularity 0.5, 12.5 gives 25 steps and passes, while 12.3 gives 24.6 and
                // fails. The division is done in decimal, so 0.3 with granularity 0.1 gives
                // exactly 3 steps.
                decimal steps = (decimal)value / (decimal)m_fontSizeGranularity;
                if (Math.Round(steps) != steps)
                {
                    errors.SetError(validatedControl, Resources.StyleProperties_FontGranularityError + m_fontSizeGranularity.ToString());
                    result = false;
                }
                else
                {
                    errors.SetError(validatedControl, "");
                    result = true;
                }
            }
            // The errors provider is handed to AdjustOkButtonInCaseOfErrors after every check.
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
            return result;
        }

        /// <summary>
        /// Loads the selected row into the symbol expression dialog and, on OK, writes the
        /// expression, glyph, file and number back into the same row, replacing the colour and
        /// status subitems. A row accepted by the dialog is marked valid.
        /// </summary>
        private void EditSelectedSymbolExpression()
        {
            if (lvExpressions.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = lvExpressions.SelectedItems[0];
            SymbolExpression dlg = SymbolExpressionDialog;
            dlg.Expression = item.SubItems[0].Text;
            dlg.ChosenSymbolFileName = ((Symbol)item.Tag).FileName;
            dlg.ChosenSymbolNumber = ((Symbol)item.Tag).SymbolNumber;
            dlg.TextColor = (Color)item.SubItems[2].Tag;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                item.SubItems[0].Text = dlg.Expression;
                ((ImageListViewSubItem)(item.SubItems[1])).MyImage = dlg.ChosenSymbolGlyph;
                ((Symbol)item.Tag).FileName = dlg.ChosenSymbolFileName;
                ((Symbol)item.Tag).SymbolNumber = dlg.ChosenSymbolNumber;
                item.SubItems[2] = new ImageListViewSubItem(GetSymbolTextColorImage(dlg.TextColor));
                item.SubItems[2].Tag = dlg.TextColor;
                item.SubItems[3] = new ImageListViewSubItem(Bitmap.FromHicon(Resources.OK.Handle));
                item.SubItems[3].Tag = true;
                ValidateSymbol();
            }
            // The dialog is disposed and cleared whatever the result, so the next use builds a
            // fresh one with the current property values.
            m_symbolExpressionDialog.Dispose();
            m_symbolExpressionDialog = null;
        }

        /// <summary>
        /// Serves as the expression builder's validation delegate; reason is written only on
        /// failure, and without a validator or layer every expression passes.
        /// </summary>
        private bool ValidateTextStringExpressionHandler(string expression, ref string reason)
        {
            bool valid = true;
            if ((TextExpressionValidator != null) && (m_layer != null))
            {
                valid = TextExpressionValidator.IsExpressionValid(expression, m_layer.Fields);
                if (!valid)
                {
                    reason = TextExpressionValidator.Reason;
                }
            }
            return valid;
        }

        /// <summary>
        /// File.Exists returns false for an empty, null or malformed path as well as a missing
        /// file, so all of these show SymbolFileNotFound.
        /// </summary>
        private bool ValidateSymbolFile()
        {
            if (!File.Exists(tbSymbolFile.Text))
            {
                errors.SetError(tbSymbolFile, Resources.SymbolFileNotFound);
                return false;
            }
            errors.SetError(tbSymbolFile, "");
            return true;
        }

        /// <summary>
        /// Checks the halo size only while the halo is enabled; when disabled, the spinner holds 0,
        /// so the check is skipped and the error cleared.
        /// </summary>
        private bool ValidateHaloSize(Control validatedControl, double value)
        {
            bool result = true;
            if (checkBoxHalo.Checked)
            {
                if (value <= 0)
                {
                    errors.SetError(validatedControl, Resources.StyleProperties_ZeroHaloSize);
                    result = false;
                }
                else
                {
                    errors.SetError(validatedControl, "");
                    result = true;
                }
            }
            else
            {
                errors.SetError(validatedControl, "");
            }
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
            return result;
        }
        #region Event Handlers

        /// <summary>
        /// Runs the MtForm load logic, then moves a window placed at a negative X or Y to (10, 10).
        /// </summary>
        private void StyleProperties_Load(object sender, EventArgs e)
        {
            MtForm_Load(sender, e);
            if (Location.X < 0 || Location.Y < 0)
            {
                Location = new Point(10, 10);
            }
        }
        /// <summary>
        /// A new family needs its own styles; picking one also removes the font substitution
        /// warning.
        /// </summary>
        private void cbxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshFontStyles();
            warnings.SetError(cbxFont, "");
        }

        /// <summary>
        /// Rounds to the spinner's two decimals (12.3456 becomes 12.35); the assignment raises this
        /// handler again only when rounding changed the value, and the second pass changes nothing.
        /// </summary>
        private void nudTextSize_ValueChanged(object sender, EventArgs e)
        {
            nudTextSize.Value = Math.Round(nudTextSize.Value, nudTextSize.DecimalPlaces);
            RepaintSampleLabel();
            warnings.SetError(nudTextSize, "");
            ValidateFontSize(nudTextSize, (double)nudTextSize.Value);
        }

        /// <summary>
        /// Same rounding as the text size, without a preview redraw.
        /// </summary>
        private void nudFixedSize_ValueChanged(object sender, EventArgs e)
        {
            nudFixedSize.Value = Math.Round(nudFixedSize.Value, nudFixedSize.DecimalPlaces);
            warnings.SetError(nudFixedSize, "");
            ValidateFontSize(nudFixedSize, (double)nudFixedSize.Value);

        }

        /// <summary>
        /// Same rounding; the halo check follows the halo check box.
        /// </summary>
        private void nudHaloSize_ValueChanged(object sender, EventArgs e)
        {
            nudHaloSize.Value = Math.Round(nudHaloSize.Value, nudHaloSize.DecimalPlaces);
            warnings.SetError(nudHaloSize, "");
            ValidateHaloSize(nudHaloSize, (double)nudHaloSize.Value);

        }

        private void nudTextSize_Leave(object sender, EventArgs e)
        {
            ValidateFontSize(nudTextSize, (double)nudTextSize.Value);
        }

        private void nudFixedSize_Leave(object sender, EventArgs e)
        {
            ValidateFontSize(nudFixedSize, (double)nudFixedSize.Value);
        }

        /// <summary>
        /// Remembers the size when the spinner loses focus, so unchecking and rechecking the halo
        /// restores it.
        /// </summary>
        private void nudHaloSize_Leave(object sender, EventArgs e)
        {
            m_haloSize = (double)nudHaloSize.Value;
            ValidateHaloSize(nudHaloSize, (double)nudHaloSize.Value);
        }

        /// <summary>
        /// The sample is redrawn even when the colour dialog is cancelled.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = btnColor.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                btnColor.BackColor = colorDialog.Color;
            }
            RepaintSampleLabel();
        }

        /// <summary>
        /// Shares colorDialog with the text colour button and keeps the chosen colour for
        /// checkBoxHalo_Click.
        /// </summary>
        private void btnHaloColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = btnHaloColor.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                btnHaloColor.BackColor = colorDialog.Color;
                m_haloColor = btnHaloColor.BackColor;
            }
        }

        /// <summary>
        /// Unchecking zeroes the size and blacks out the colour; rechecking restores the remembered
        /// values, e.g. 1.5 goes to 0 and back to 1.5. The zero assignment does not overwrite
        /// m_haloSize, which changes only on Leave and in ShowData.
        /// </summary>
        private void checkBoxHalo_Click(object sender, EventArgs e)
        {
            btnHaloColor.Enabled = checkBoxHalo.Checked;
            nudHaloSize.Enabled = checkBoxHalo.Checked;
            if (!checkBoxHalo.Checked)
            {
                nudHaloSize.Value = 0;
                btnHaloColor.BackColor = Color.Black;
            }
            else
            {
                nudHaloSize.Value = (decimal)m_haloSize;
                btnHaloColor.BackColor = m_haloColor;
            }
            ValidateHaloSize(nudHaloSize, (double)nudHaloSize.Value);
        }

        private void cbxStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            RepaintSampleLabel();
            warnings.SetError(cbxStyles, "");
        }

        /// <summary>
        /// Opens a picker limited to .lsf files, starting at the current path when one is set;
        /// validation runs whether or not a file was chosen.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            openFileDialog1.AddExtension = true;
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.DefaultExt = "lsf";
            openFileDialog1.Filter = "Symbol files (*.lsf)|*.lsf";
            openFileDialog1.Title = "Choose a symbol file";
            if (!"".Equals(tbSymbolFile.Text))
            {
                openFileDialog1.FileName = tbSymbolFile.Text;
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Changing the text also raises tbSymbolFile_TextChanged, which validates as well.
                tbSymbolFile.Text = openFileDialog1.FileName;
            }
            ValidateSymbol();
        }

        /// <summary>
        /// Shows a wait cursor while validation may load a symbol file, fills in the default file
        /// when the box is empty, then resizes the form.
        /// </summary>
        private void cbLabelWithShield_CheckedChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ValidateSymbol();
            if (cbLabelWithShield.Checked)
            {
                if ((m_defaultSymbolFilePath != null) && ("".Equals(tbSymbolFile.Text)))
                {
                    tbSymbolFile.Text = m_defaultSymbolFilePath;
                }
            }
            AdjustSymbolSettingsVisibility();
            Cursor = Cursors.Default;
        }

        private void pnlFixed_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Opens the symbol expression dialog empty, with no symbol chosen (-1) and the current
        /// font colour as the default text colour. On OK it appends a row in the same four-subitem
        /// layout as ShowData, marked valid, with a new Symbol as its Tag.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            SymbolExpression dlg = SymbolExpressionDialog;
            dlg.RequestedGlyphSize = SMALL_GLYPH_SIZE;
            dlg.Layer = Layer;
            dlg.TextColor = btnColor.BackColor;
            dlg.Expression = "";
            dlg.ChosenSymbolNumber = -1;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ListViewItem item = new ListViewItem(dlg.Expression);
                ImageListViewSubItem isi1 = new ImageListViewSubItem(dlg.ChosenSymbolGlyph);
                item.SubItems.Add(isi1);
                ImageListViewSubItem isi2 = new ImageListViewSubItem(GetSymbolTextColorImage(dlg.TextColor));
                isi2.Tag = dlg.TextColor;
                item.SubItems.Add(isi2);
                ImageListViewSubItem isi3 = new ImageListViewSubItem(Bitmap.FromHicon(Resources.OK.Handle));
                isi3.Tag = true;
                item.SubItems.Add(isi3);
                Symbol symbol = new Symbol();
                symbol.FileName = dlg.ChosenSymbolFileName;
                symbol.SymbolNumber = dlg.ChosenSymbolNumber;
                item.Tag = symbol;
                lvExpressions.Items.Add(item);
            }
            ValidateSymbol();
        }

        /// <summary>
        /// Edit and Remove need a selection; Up and Down also need a neighbour, so with 3 rows
        /// index 0 disables Up and index 2 disables Down.
        /// </summary>
        private void lvExpressions_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableOperations = lvExpressions.SelectedItems.Count > 0;
            bool enableMoveUp = false, enableMoveDown = false;
            if (enableOperations)
            {
                enableMoveUp = lvExpressions.SelectedIndices[0] > 0;
                enableMoveDown = lvExpressions.SelectedIndices[0] < lvExpressions.Items.Count - 1;
            }
            btnEdit.Enabled = enableOperations;
            btnUp.Enabled = enableMoveUp;
            btnDown.Enabled = enableMoveDown;
            btnRemove.Enabled = enableOperations;
        }

        /// <summary>
        /// Does not read Checked; it always sets up the fixed-symbol layout and validates.
        /// </summary>
        private void rbtnFixed_CheckedChanged(object sender, EventArgs e)
        {
            pnlFixed.Enabled = true;
            pnlExpression.Enabled = false;
            ValidateSymbol();
        }

        /// <summary>
        /// Does not read Checked; it always sets up the expression layout and validates.
        /// </summary>
        private void rbtnExpression_CheckedChanged(object sender, EventArgs e)
        {
            pnlFixed.Enabled = false;
            pnlExpression.Enabled = true;
            ValidateSymbol();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveSelectedListItem(lvExpressions, -1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveSelectedListItem(lvExpressions, 1);
        }

        /// <summary>
        /// Only subitems of exactly type ImageListViewSubItem draw themselves; the expression text,
        /// a plain subitem, uses default drawing.
        /// </summary>
        private void lvExpressions_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            object o = e.SubItem;
            if (o.GetType() == typeof(ImageListViewSubItem))
            {
                ((ImageListViewSubItem)o).DoDraw(e);
                e.DrawDefault = false;
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// OwnerDraw is on for the list, so headers have to ask for default drawing.
        /// </summary>
        private void lvExpressions_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Both sizing radios share this logic: the fixed-size spinner is enabled only for fixed
        /// sizing.
        /// </summary>
        private void rbtnScaleToText_CheckedChanged(object sender, EventArgs e)
        {
            nudFixedSize.Enabled = rbtnFixedSize.Checked;
            ValidateSymbol();
        }

        private void rbtnFixedSize_CheckedChanged(object sender, EventArgs e)
        {
            nudFixedSize.Enabled = rbtnFixedSize.Checked;
            ValidateSymbol();
        }

        /// <summary>
        /// Clears old errors, then runs the four validations chained with &amp;&amp;, so checks
        /// after the first failure are skipped and set no icons. ValidateChildren also raises
        /// Validating on child controls.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool valid = true;
            errors.Clear();
            valid = valid && ValidateFontSize(nudTextSize, (double)nudTextSize.Value);
            valid = valid && ValidateExpression();
            valid = valid && ValidateSymbol();
            valid = valid && ValidateHaloSize(nudHaloSize, (double)nudHaloSize.Value);
            if (ValidateChildren() && valid)
            {
                m_labelStyle.TextExpression = cbxTextStringExpression.Text;
                // The font name is taken from the combo's displayed text.
                m_labelStyle.FontDef.Name = cbxFont.Text;
                FontStyleHolder holder = (FontStyleHolder)cbxStyles.SelectedItem;
                FontStyle style = FontStyle.Regular;
                if (holder.m_bold)
                {
                    style |= FontStyle.Bold;
                }
                if (holder.m_italic)
                {
                    style |= FontStyle.Italic;
                }
                if (holder.m_underline)
                {
                    style |= FontStyle.Underline;
                }
                m_labelStyle.FontDef.Style = style;
                m_labelStyle.FontDef.Size = (double)nudTextSize.Value;
                m_labelStyle.FontDef.Color = ToRgbWithTransparency(btnColor.BackColor);
                m_labelStyle.UseSymbology = cbLabelWithShield.Checked;
                m_labelStyle.UseHalo = checkBoxHalo.Checked;
                m_labelStyle.HaloSize = (double)nudHaloSize.Value;
                m_labelStyle.HaloColor = ToRgbWithTransparency(btnHaloColor.BackColor);
                //remove the old symbol data first..
                while (m_labelStyle.Symbology.SymbolsByExpression.Count > 0)
                {
                    // Old expression rows are cleared even when switching to fixed mode, so a
                    // fixed style keeps none.
                    m_labelStyle.Symbology.SymbolsByExpression.RemoveAt(0);
                }
                //set the new ones..
                if (rbtnFixed.Checked)
                {
                    m_labelStyle.Symbology.Type = SymbologyType.Fixed;
                    // Number and file come from the picker, which LoadSymbolFile bound to the path
                    // in tbSymbolFile.
                    m_labelStyle.Symbology.FixedDefinition.SymbolNumber = spSymbols.SelectedSymbolNumber;
                    m_labelStyle.Symbology.FixedDefinition.FileName = spSymbols.SymbolFileName;
                }
                else
                {
                    m_labelStyle.Symbology.Type = SymbologyType.ByExpression;
                    foreach (ListViewItem item in lvExpressions.Items)
                    {
                        ISymbolByExpression symbol = m_labelStyle.Symbology.SymbolsByExpression.Add();
                        symbol.Expression = item.Text;
                        // The style takes the row's own Symbol object, not another copy.
                        symbol.Symbol = (Symbol)item.Tag;
                        symbol.TextColor = ToRgbWithTransparency((Color)item.SubItems[2].Tag);
                    }
                }
                if (rbtnScaleToText.Checked)
                {
                    m_labelStyle.Symbology.Sizing = SymbologySizing.ScaleToText;
                }
                else
                {
                    m_labelStyle.Symbology.Sizing = SymbologySizing.Fixed;
                    // With scale-to-text the stored Size is left unchanged.
                    m_labelStyle.Symbology.Size = (double)nudFixedSize.Value;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // On failure the dialog stays open so the marked controls can be corrected.
                MessageBox.Show(this, SeldeVik.LabelingSetupGui.Properties.Resources.PleaseFixValidationProblems, SeldeVik.LabelingSetupGui.Properties.Resources.ValidationProblemsTitle);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// The form disposes itself when it closes; LabelStyle is a plain field getter and still
        /// returns the edited style.
        /// </summary>
        private void StyleProperties_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }

        private void tbSymbolFile_Leave(object sender, EventArgs e)
        {
            ValidateSymbol();
        }

        /// <summary>
        /// The tooltip shows the whole expression, which may be wider than the combo.
        /// </summary>
        private void cbxTextStringExpression_Leave(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.cbxTextStringExpression, cbxTextStringExpression.Text);
            ValidateExpression();
        }

        private void StyleProperties_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Alt+L moves focus to the text expression combo.
        /// </summary>
        private void StyleProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt)
            {
                // KeyCode leaves out the modifier bits, which KeyData includes.
                Keys key = e.KeyCode;
                if (key == Keys.L)
                {
                    e.Handled = true;
                    cbxTextStringExpression.Focus();

                }
            }
        }

        /// <summary>
        /// Asks for confirmation first; the button is enabled only while a row is selected, and
        /// validation runs even after a cancel.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.StyleProperties_ExpressionRemoveConfirmation, Resources.ConfirmationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                lvExpressions.Items.RemoveAt(lvExpressions.SelectedIndices[0]);
            }
            ValidateSymbol();
        }

        /// <summary>
        /// EditSelectedSymbolExpression validates only when its dialog is accepted; this second
        /// call covers a cancel too.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditSelectedSymbolExpression();
            ValidateSymbol();
        }

        private void lvExpressions_DoubleClick(object sender, EventArgs e)
        {
            EditSelectedSymbolExpression();
        }

        private void nudFixedSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateFontSize(nudFixedSize, (double)nudFixedSize.Value);
        }

        private void nudTextSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateFontSize(nudTextSize, (double)nudTextSize.Value);
        }

        private void nudHaloSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateHaloSize(nudHaloSize, (double)nudHaloSize.Value);
        }

        /// <summary>
        /// Copies the expression into the builder and back only on OK; the write-back raises
        /// TextChanged, which validates it.
        /// </summary>
        private void btnTextStringExpression_Click(object sender, EventArgs e)
        {
            ExpressionBuilderDialog.Expression = cbxTextStringExpression.Text;
            if (ExpressionBuilderDialog.ShowDialog(this) == DialogResult.OK)
            {
                cbxTextStringExpression.Text = ExpressionBuilderDialog.Expression;
            }
        }

        private void tbSymbolFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateSymbolFile();
        }

        /// <summary>
        /// Order matters: the spinner minimums and the symbol parser path have to be set before
        /// ShowData clamps sizes and loads symbol files. With granularity 0.5 both minimums become
        /// 0.5; with 0 they become 0.
        /// </summary>
        private void StyleProperties_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            warnings.Icon = Icon.FromHandle(Resources.WarningHS.GetHicon());
            nudTextSize.Minimum = (decimal)m_fontSizeGranularity;
            nudFixedSize.Minimum = (decimal)m_fontSizeGranularity;
            spSymbols.SymbolParserDllPath = m_symbolParserDllPath;
            ShowData();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs on every keystroke, so each edit checks the file path again and may load the file.
        /// </summary>
        private void tbSymbolFile_TextChanged(object sender, EventArgs e)
        {
            ValidateSymbol();
        }

        private void spSymbols_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateSymbol();
        }

        /// <summary>
        /// Validates on every keystroke, including text set in code by ShowData and the expression
        /// builder.
        /// </summary>
        private void cbxTextStringExpression_TextChanged(object sender, EventArgs e)
        {
            ValidateExpression();
        }

        #endregion
    }
}
