/*
 * Edits one symbol-by-expression entry in a dialog. Load copies the caller's fields into the
 * controls, and OK validates the controls and copies them back, together with a glyph rendered
 * from the picker. The expression is checked when its box loses focus and on OK. The symbol file
 * and selection are checked on load, when the file box loses focus, and on OK. Each check sets or
 * clears its mark on the shared error provider and then passes the OK button and that provider to
 * AdjustOkButtonInCaseOfErrors. Cancel copies nothing back, so the properties keep the values the
 * caller gave.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SeldeVik.Common;
using SeldeVik.Components;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Edits one symbol-by-expression entry of a style: the expression, the symbol (a file and a
    /// symbol number in it) and the colour of the text drawn on the symbol.
    /// The caller sets the properties, shows the dialog, and on OK reads them back; the dialog is
    /// not disposed on close, so it can be shown again.
    /// </summary>
    public partial class SymbolExpression : MtForm
    {
        /// <summary>
        /// Opened with a StreamReader each time the builder button is clicked; it must name a
        /// readable file by then, as nothing checks it first.
        /// </summary>
        private string m_expressionBuilderConfigPath;
        private IExpressionValidator m_expressionValidator;
        private ILayer m_layer;
        private string m_chosenSymbolFileName;
        /// <summary>
        /// -1 means no symbol; Load hands this to the picker only after the picker has been bound.
        /// </summary>
        private int m_chosenSymbolNumber = -1;
        /// <summary>
        /// Written only on a successful OK, so after Cancel it still holds the glyph from an
        /// earlier OK, or null.
        /// </summary>
        private Image m_chosenSymbolGlyph;
        private string m_symbolParserDllPath;
        private string m_expression = "";
        private Color m_textColor = Color.Black;
        /// <summary>
        /// Passed to GetSingleGlyph on OK together with the chosen symbol number.
        /// </summary>
        private int m_requestedGlyphSize = 14;

        public SymbolExpression()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The expression builder config file, read when "..." is clicked.
        /// </summary>
        public string ExpressionBuilderConfigPath
        {
            get { return m_expressionBuilderConfigPath; }
            set { m_expressionBuilderConfigPath = value; }
        }

        /// <summary>
        /// The host's validator for symbol expressions; null accepts every non-empty expression.
        /// </summary>
        public IExpressionValidator ExpressionValidator
        {
            get { return m_expressionValidator; }
            set { m_expressionValidator = value; }
        }

        /// <summary>
        /// The layer whose fields are offered and against which the expression is checked.
        /// </summary>
        public ILayer Layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        public string ChosenSymbolFileName
        {
            get { return m_chosenSymbolFileName; }
            set { m_chosenSymbolFileName = value; }
        }

        /// <summary>
        /// One-based symbol number in the symbol file; -1 when no symbol is chosen.
        /// </summary>
        public int ChosenSymbolNumber
        {
            get { return m_chosenSymbolNumber; }
            set { m_chosenSymbolNumber = value; }
        }

        /// <summary>
        /// The chosen symbol drawn at RequestedGlyphSize, set when the dialog closes with OK.
        /// </summary>
        public Image ChosenSymbolGlyph
        {
            get { return m_chosenSymbolGlyph; }
        }

        public int RequestedGlyphSize
        {
            get { return m_requestedGlyphSize; }
            set { m_requestedGlyphSize = value; }
        }

        public string SymbolParserDllPath
        {
            get { return m_symbolParserDllPath; }
            set { m_symbolParserDllPath = value; }
        }

        public string Expression
        {
            get { return m_expression; }
            set { m_expression = value; }
        }

        public Color TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; }
        }

        #endregion

        #region Validation

        private bool ValidateExpression()
        {
            bool valid = true;
            // Whitespace-only text such as "   " counts as missing.
            if (cbxExpression.Text.Trim().Length == 0)
            {
                errors.SetError(cbxExpression, Resources.StyleProperties_SymbolExpressionMissing);
                valid = false;
            }
            else if ((m_expressionValidator != null) && (m_layer != null)
                && !m_expressionValidator.IsExpressionValid(cbxExpression.Text, m_layer.Fields))
            {
                // An empty or null reason from the validator falls back to a generic message, so
                // the error mark is never blank.
                if ((m_expressionValidator.Reason == null) || (m_expressionValidator.Reason == ""))
                    errors.SetError(cbxExpression, Resources.StyleProperties_UnknownValidationProblem);
                else
                    errors.SetError(cbxExpression, m_expressionValidator.Reason);
                valid = false;
            }
            else
            {
                // An empty string removes any earlier mark on the box.
                errors.SetError(cbxExpression, "");
            }
            // Runs on every outcome, so the OK button follows the current set of errors.
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
            return valid;
        }

        /// <summary>
        /// The symbol file must exist and a symbol of it must be selected. The picker is bound
        /// again only when the file name changed.
        /// </summary>
        private bool ValidateSymbol()
        {
            bool valid = true;
            // Both marks are cleared first, so a now-valid file or selection loses the marks left
            // by an earlier check.
            errors.SetError(tbSymbolFile, "");
            errors.SetError(spSymbols, "");
            if (!File.Exists(tbSymbolFile.Text))
            {
                spSymbols.Clear();
                // Resetting the name makes the comparison below rebind when an existing file is
                // entered later, even one with the same path.
                spSymbols.SymbolFileName = "";
                errors.SetError(tbSymbolFile, Resources.SymbolFileNotFound);
                valid = false;
            }
            else
            {
                // Rebinds when the path changed or the picker holds no symbols, for example after
                // an earlier Bind failure, so an unchanged, bound file is not reloaded.
                if (!tbSymbolFile.Text.Equals(spSymbols.SymbolFileName) || (spSymbols.SymbolsCount == 0))
                {
                    spSymbols.SymbolFileName = tbSymbolFile.Text;
                    try
                    {
                        spSymbols.Bind();
                    }
                    catch (ApplicationException e)
                    {
                        // Only ApplicationException and IOException from Bind become error marks;
                        // any other exception leaves this method.
                        errors.SetError(tbSymbolFile, e.Message);
                        valid = false;
                    }
                    catch (IOException e)
                    {
                        errors.SetError(tbSymbolFile, e.Message);
                        valid = false;
                    }
                }
                // The valid test skips the selection check when binding failed, so only the file
                // error is shown. Symbol numbers are one-based, so anything below 1 means none is
                // selected.
                if (valid && (spSymbols.SelectedSymbolNumber < 1))
                {
                    errors.SetError(spSymbols, Resources.StyleProperties_NoSymbolSelected);
                    valid = false;
                }
            }
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
            return valid;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The properties are read on every showing, since the caller changes them between uses.
        /// </summary>
        private void SymbolExpression_Load(object sender, EventArgs e)
        {
            // The form's own Load handler replaces the base one, so the base work is called
            // explicitly.
            MtForm_Load(sender, e);
            errors.Clear();
            // Items are cleared because Load runs on every showing and would otherwise add the
            // layer's fields again.
            cbxExpression.Items.Clear();
            if (m_layer != null)
            {
                for (int i = 0; i < m_layer.Fields.Count; ++i)
                {
                    cbxExpression.Items.Add(m_layer.Fields.GetByIndex(i).Name);
                }
            }
            cbxExpression.Text = m_expression;
            btnTextColor.BackColor = m_textColor;
            spSymbols.SymbolParserDllPath = m_symbolParserDllPath;
            tbSymbolFile.Text = m_chosenSymbolFileName;
            // This binds the picker to the file, which must happen before the selected number is
            // set on the next line. The expression is not checked at load.
            ValidateSymbol();
            spSymbols.SelectedSymbolNumber = m_chosenSymbolNumber;
        }

        private void btnExpressionBuilder_Click(object sender, EventArgs e)
        {
            ExpressionBuilder builder = new ExpressionBuilder();
            // The config is read again on every click, so edits to the file show up without
            // reopening this dialog.
            XmlSerializer s = new XmlSerializer(typeof(ExpressionBuilderConfig));
            using (StreamReader reader = new StreamReader(m_expressionBuilderConfigPath))
            {
                builder.Config = (ExpressionBuilderConfig)s.Deserialize(reader);
            }
            builder.Fields.Clear();
            if (m_layer != null)
            {
                // Live validation is only hooked up when a layer is known, since the validator
                // needs the layer's fields.
                builder.ValidateExpression = ValidateExpressionHandler;
                for (int i = 0; i < m_layer.Fields.Count; ++i)
                {
                    builder.Fields.Add(m_layer.Fields.GetByIndex(i).Name);
                }
            }
            builder.Expression = cbxExpression.Text;
            if (builder.ShowDialog(this) == DialogResult.OK)
            {
                // Cancelling the builder keeps the text already in the box.
                cbxExpression.Text = builder.Expression;
            }
            builder.Dispose();
        }

        /// <summary>
        /// Reports valid when there is no validator or no layer. On failure, reason is overwritten
        /// even when the validator's reason is null.
        /// </summary>
        private bool ValidateExpressionHandler(string expression, ref string reason)
        {
            bool valid = true;
            if ((m_expressionValidator != null) && (m_layer != null))
            {
                valid = m_expressionValidator.IsExpressionValid(expression, m_layer.Fields);
                if (!valid)
                {
                    reason = m_expressionValidator.Reason;
                }
            }
            return valid;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            openFileDialog.AddExtension = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.DefaultExt = "lsf";
            openFileDialog.Filter = "Symbol files (*.lsf)|*.lsf";
            openFileDialog.Title = "Choose a symbol file";
            // The file dialog starts at the current path. A chosen file only updates the text box;
            // the picker is rebound the next time ValidateSymbol runs.
            openFileDialog.FileName = tbSymbolFile.Text;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                tbSymbolFile.Text = openFileDialog.FileName;
            }
        }

        private void tbSymbolFile_Leave(object sender, EventArgs e)
        {
            ValidateSymbol();
        }

        private void spSymbols_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a real selection clears the mark; losing the selection adds no error here, as
            // ValidateSymbol does that.
            if (spSymbols.SelectedSymbolNumber > 0)
            {
                errors.SetError(spSymbols, "");
                AdjustOkButtonInCaseOfErrors(btnOK, errors);
            }
        }

        private void cbxExpression_Leave(object sender, EventArgs e)
        {
            ValidateExpression();
        }

        private void btnTextColor_Click(object sender, EventArgs e)
        {
            // The chosen colour lives only on the button until OK copies it into m_textColor.
            colorDialog.Color = btnTextColor.BackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                btnTextColor.BackColor = colorDialog.Color;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            bool valid = ValidateExpression();
            // The non-short-circuit &= runs both checks, so an empty expression and a missing file
            // are both marked at once.
            valid &= ValidateSymbol();
            if (valid)
            {
                m_expression = cbxExpression.Text;
                m_textColor = btnTextColor.BackColor;
                m_chosenSymbolFileName = tbSymbolFile.Text;
                m_chosenSymbolNumber = spSymbols.SelectedSymbolNumber;
                // Rendered from the picker while it is still bound to the chosen file, at
                // RequestedGlyphSize.
                m_chosenSymbolGlyph = spSymbols.GetSingleGlyph(m_chosenSymbolNumber, m_requestedGlyphSize);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // The marks set by the two checks stay visible, so the message only points the
                // user to them.
                MessageBox.Show(this, Resources.PleaseFixValidationProblems, Resources.ValidationProblemsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No field is copied, so ChosenSymbolFileName, Expression and the others still hold
            // what the caller set.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
