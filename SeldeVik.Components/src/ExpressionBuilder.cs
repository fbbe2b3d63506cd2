using SeldeVik.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SeldeVik.Components
{
    /// <summary>
    /// Checks an expression; on failure returns false and sets the reason
    /// </summary>
    /// <param name="expression">The expression to check</param>
    /// <param name="reason">The reason why the expression is not valid</param>
    public delegate bool ValidateExpressionHandler(string expression, ref string reason);

    /// <summary>
    /// Dialog in which the user composes an expression from the known fields and the
    /// commands of the configuration. The dialog may be shown again and again.
    /// </summary>
    public partial class ExpressionBuilder : MtForm
    {
        private ExpressionBuilderConfig m_config;
        private string m_expression = "";
        private readonly List<string> m_fields = new List<string>();
        private ValidateExpressionHandler m_validateExpression;

        /// <summary>
        /// Creates a new expression builder
        /// </summary>
        public ExpressionBuilder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the configuration holding the commands
        /// </summary>
        public ExpressionBuilderConfig Config
        {
            get { return m_config; }
            set { m_config = value; }
        }

        /// <summary>
        /// Gets or sets the expression; after OK it holds the composed expression
        /// </summary>
        public string Expression
        {
            get { return m_expression; }
            set { m_expression = value ?? ""; }
        }

        /// <summary>
        /// The field names the user can insert
        /// </summary>
        public List<string> Fields
        {
            get { return m_fields; }
        }

        /// <summary>
        /// Gets or sets the check run on OK; null means no check
        /// </summary>
        public ValidateExpressionHandler ValidateExpression
        {
            get { return m_validateExpression; }
            set { m_validateExpression = value; }
        }

        private void ExpressionBuilder_Load(object sender, EventArgs e)
        {
            MtForm_Load(sender, e);
        }

        /// <summary>
        /// Fills the lists and the expression each time the dialog is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                lbFields.Items.Clear();
                foreach (string field in m_fields)
                {
                    lbFields.Items.Add(field);
                }
                lbCommands.Items.Clear();
                if (m_config != null && m_config.Commands != null)
                {
                    foreach (ExpressionCommand command in m_config.Commands)
                    {
                        lbCommands.Items.Add(command);
                    }
                }
                lblDescription.Text = "";
                errors.SetError(tbExpression, "");
                tbExpression.Text = m_expression;
                tbExpression.SelectionStart = tbExpression.Text.Length;
            }
            base.OnVisibleChanged(e);
        }

        private void InsertText(string text)
        {
            tbExpression.SelectedText = text;
            int caret = tbExpression.SelectionStart;
            tbExpression.Focus();
            // Focusing may select the whole text; the caret stays after the inserted text.
            tbExpression.Select(caret, 0);
        }

        private void btnInsertField_Click(object sender, EventArgs e)
        {
            if (lbFields.SelectedItem != null)
                InsertText((string)lbFields.SelectedItem);
        }

        /// <summary>
        /// Inserts the selected command; a command with parameters asks for them first.
        /// </summary>
        private void btnInsertCommand_Click(object sender, EventArgs e)
        {
            ExpressionCommand command = lbCommands.SelectedItem as ExpressionCommand;
            if (command == null)
                return;
            if (command.Parameters != null && command.Parameters.Length > 0)
            {
                using (ExpressionCommandParameters dlg = new ExpressionCommandParameters())
                {
                    dlg.Command = command;
                    dlg.Fields = m_fields;
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                }
            }
            InsertText(command.BuildText());
        }

        private void lbCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            ExpressionCommand command = lbCommands.SelectedItem as ExpressionCommand;
            lblDescription.Text = command == null ? "" : command.Description;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Resources.ExpressionBuilder_ClearExpressionConfirmation, Resources.ConfirmationTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                tbExpression.Clear();
            }
        }

        /// <summary>
        /// Accepts the expression when the check passes; otherwise shows why and stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string reason = "";
            if (m_validateExpression != null && !m_validateExpression(tbExpression.Text, ref reason))
            {
                errors.SetError(tbExpression, reason);
                MessageBox.Show(this, reason, Resources.ValidationProblemTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            errors.SetError(tbExpression, "");
            m_expression = tbExpression.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
