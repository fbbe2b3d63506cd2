/*
 * Builds the parameter-editing dialog for a command and writes the entered values back into its
 * parameters. On Load it creates one ParameterPanel per parameter inside pnlParams, gives each a
 * unique name and records that name against its parameter in m_controlsByName. On OK it finds each
 * panel again by name, copies its value into the parameter and marks any panel whose value raises
 * a FormatException. Command and Fields must be set before the form loads, because Load reads them
 * only once.
 */
using SeldeVik.Common;
using SeldeVik.Components;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace SeldeVik.Components
{
    /// <summary>
    /// Form which edits an <code>ExpressionCommand</code>
    /// </summary>
    public partial class ExpressionCommandParameters : MtForm
    {
        private ExpressionCommand m_command;
        private List<string> m_fields;
        /// <summary>
        /// The command to edit
        /// </summary>
        public ExpressionCommand Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        /// <summary>
        /// List of field names
        /// </summary>
        public List<string> Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        /// <summary>
        /// Maps each generated panel name to its CommandParameter; filled on Load and walked on OK.
        /// </summary>
        Hashtable m_controlsByName = new Hashtable();

        /// <summary>
        /// Creates a new form.
        /// </summary>
        public ExpressionCommandParameters()
        {
            InitializeComponent();
            // Starts with an empty list, so panels receive a non-null field list even when Fields
            // is never set.
            m_fields = new List<string>();
        }

        private void ExpressionCommandParameters_Load(object sender, EventArgs e)
        {
            if (m_command != null)
            {
                foreach (CommandParameter param in m_command.Parameters)
                {
                    ParameterPanel panel = ParameterPanel.CreateParameterPanel(param, pnlParams, toolTip, m_fields);
                    panel.Name = GenerateNameForControl(param);
                }
            }
        }

        private string GenerateNameForControl(CommandParameter cp)
        {
            // Removes non-word characters, so "File name:" becomes "Filename".
            string cand = System.Text.RegularExpressions.Regex.Replace(cp.Name, @"[^\w]", "");
            // Appends random digits until the name is unused both in the map and anywhere in the
            // form's control tree.
            while (m_controlsByName[cand] != null || Controls.Find(cand, true).Length != 0)
            {
                Random ran = new Random();
                cand += ran.Next().ToString();
            }
            m_controlsByName[cand] = cp;
            return cand;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            bool ok = true;
            foreach (string name in m_controlsByName.Keys)
            {
                CommandParameter cp = (CommandParameter)m_controlsByName[name];
                if (cp == null) continue;
                Control[] ctl = Controls.Find(name, true);
                // Each recorded name must resolve to exactly one control.
                if (ctl.Length != 1)
                    throw new Exception("Internal error");
                try
                {
                    ParameterPanel pm = (ParameterPanel)ctl[0];
                    // A null value, such as from a combo box with nothing selected, is stored as
                    // an empty string.
                    cp.Value = pm.GetValue() ?? "";
                    errors.SetError(ctl[0], "");
                }
                catch (FormatException ex)
                {
                    errors.SetError(ctl[0], ex.Message);
                    ok = false;
                }
            }
            // Every panel is checked before this point, so each invalid field already shows its
            // own error marker.
            if (ok)
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show(this, Resources.ValidationProblem, Resources.ValidationProblemTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
