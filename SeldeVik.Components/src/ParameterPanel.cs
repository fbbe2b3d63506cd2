using SeldeVik.Components;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeVik.Components
{
    /// <summary>
    /// This component represents a panel which either displays a parameter
    /// name, or have a list name
    /// </summary>
    internal abstract class ParameterPanel : Panel
    {
        /// <summary>
        /// The width of the label that contains the label
        /// </summary>
        protected static int LABEL_WIDTH = 100;

        /// <summary>
        /// The number of pixels between each parameter panel
        /// </summary>
        public static int INTER_CONTROL_SPACING = 5;

        /// <summary>
        /// X position of where to next add a control
        /// </summary>
        int m_currentX;

        /// <summary>
        /// Number of pixels to leave empty in the bottom
        /// </summary>
        protected const int BOTTOM_MARGIN_SIZE = 25;

        /// <summary>
        /// The height of the panel
        /// </summary>
        protected const int PANEL_HEIGHT = 30;

        /// <summary>
        /// The tooltip to use for guidance
        /// </summary>
        protected ToolTip m_toolTip;

        /// <summary>
        /// The primary control for the panel
        /// </summary>
        protected Control m_mainControl;

        /// <summary>
        /// Returns the current value
        /// </summary>
        /// <returns></returns>
        public abstract string GetValue();

        /// <summary>
        /// Creates a new parameter panel
        /// </summary>
        public ParameterPanel(ToolTip toolTip, Control container)
        {
            // The constructor places the panel itself, so panels must be created in display order.
            m_toolTip = toolTip;
            Width = container.Width;
            Height = PANEL_HEIGHT;
            Control last = null;
            if (container.Controls.Count > 0)
            {
                // The last control added is taken as the row above; this relies on the container
                // holding only parameter panels.
                last = container.Controls[container.Controls.Count - 1];
            }

            container.Controls.Add(this);

            if (last != null)
            {
                // Stacks the new row directly under the previous one; the first row stays at the
                // top.
                Location = new Point(0, last.Bounds.Bottom);
            }

            // When the row would reach into the bottom margin, the whole form grows by the
            // overflow. Example: a row at Y 100 with height 30 in a 112-pixel container gives 100
            // + 30 - 112 + 25 = 43 pixels more.
            if (Location.Y + Height > container.Height - BOTTOM_MARGIN_SIZE)
            {
                container.FindForm().Height += Location.Y + Height - container.Height + BOTTOM_MARGIN_SIZE;
            }
        }

        /// <summary>
        /// Gets or sets the primary control
        /// </summary>
        public Control MainControl
        {
            get { return m_mainControl; }
            set { m_mainControl = value; }
        }

        /// <summary>
        /// Creates a parameter panel corresponding to a given parameter
        /// </summary>
        /// <param name="param">The parameter</param>
        /// <param name="toolTip">The tooltip to use</param>
        /// <param name="container">The parent container</param>
        /// <param name="fields">List of known fields</param>
        /// <returns>The parameter panel</returns>
        public static ParameterPanel CreateParameterPanel(CommandParameter param, Control container, ToolTip toolTip, List<string> fields)
        {
            // Each case casts to the matching class, so a parameter whose type does not match its
            // class throws an invalid cast.
            switch (param.ParamType)
            {
                case CommandParameter.ParameterType.Character:
                    return new CharacterParameterPanel((CharacterParameter)param, toolTip, container);
                case CommandParameter.ParameterType.Expression:
                    return new ExpressionParameterPanel((ExpressionParameter)param, toolTip, container, fields);
                case CommandParameter.ParameterType.FileName:
                    return new FileNameParameterPanel((FileNameParameter)param, toolTip, container);
                case CommandParameter.ParameterType.Numeric:
                    return new NumericParameterPanel((NumericParameter)param, toolTip, container);
                case CommandParameter.ParameterType.Option:
                    return new OptionParameterPanel((OptionParameter)param, toolTip, container);
            }
            // A type without a panel class fails here instead of leaving a blank row.
            throw new System.NotImplementedException("This parameter type is not implemented");
        }

        /// <summary>
        /// Adds a control as the next logical control in the panel
        /// </summary>
        /// <param name="c">The control to add</param>
        protected void AddNextControl(Control c)
        {
            Controls.Add(c);
            // Centers the control vertically in the row.
            c.Location = new Point(m_currentX, Height / 2 - c.Height / 2);
            // Later controls go to the right of this one, separated by the spacing.
            m_currentX += c.Width + INTER_CONTROL_SPACING;
        }

        /// <summary>
        /// Adds the primary control to the panel
        /// preceded by a label
        /// </summary>
        /// <param name="c">The control to add</param>
        /// <param name="cp">The parameter that specifies the UiName and descriptions</param>
        protected void AddMainControl(Control c, CommandParameter cp)
        {
            Label l = new Label();

            l.Text = cp.UiName + ":";
            l.AutoSize = false;
            l.Width = LABEL_WIDTH;
            l.TextAlign = ContentAlignment.MiddleRight;

            AddNextControl(l);

            // Resets the position so the main control always starts at the label width, whatever
            // the label reports as its own width.
            m_currentX = LABEL_WIDTH;
            AddNextControl(c);

            m_toolTip.SetToolTip(c, cp.Description);

            // Handlers read the parameter back from the control's Tag, so this must stay set.
            c.Tag = cp;

            // GetValue in each subclass reads from this control, so AddMainControl must be called
            // in every constructor.
            m_mainControl = c;
        }
    }
}

namespace SeldeVik.Components
{
    /// <summary>
    /// This parameter panel represents a combo box with a
    /// list of predefined items
    /// </summary>
    class OptionParameterPanel : ParameterPanel
    {
        /// <summary>
        /// Creates a new option parameter panel
        /// </summary>
        /// <param name="op">The option parameter</param>
        /// <param name="toolTip">Tooltip to use</param>
        /// <param name="container">The parent container</param>
        public OptionParameterPanel(OptionParameter op, ToolTip toolTip, Control container)
            : base(toolTip, container)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (OptionParameterItem oi in op.OptionsList)
            {
                c.Items.Add(oi);
                // When several items are marked default, the last one wins.
                if (oi.Default)
                    c.SelectedItem = oi;
            }
            // With no default the first item is chosen; an empty list leaves nothing selected and
            // GetValue returns null.
            if (c.SelectedIndex < 0 && c.Items.Count > 0)
                c.SelectedIndex = 0;
            // Hooked after the initial selection, so choosing the default does not run the
            // handler.
            c.SelectedIndexChanged += new System.EventHandler(selectedIndexChange);

            AddMainControl(c, op);
        }

        private void selectedIndexChange(object sender, System.EventArgs e)
        {
            ComboBox c = (ComboBox)m_mainControl;
            OptionParameter par = (OptionParameter)c.Tag;
            OptionParameterItem item = (OptionParameterItem)c.SelectedItem;
            // The handler runs only after a selection, so the selected item is not null here.
            m_toolTip.SetToolTip(c, par.Description + "\n" + item.Description);
        }

        /// <summary>
        /// Returns the currently selected value
        /// </summary>
        /// <returns>The currently selected value</returns>
        public override string GetValue()
        {
            ComboBox c = (ComboBox)m_mainControl;
            // A negative index means nothing is selected, which happens only with an empty option
            // list.
            if (c.SelectedIndex >= 0)
                return ((OptionParameterItem)c.SelectedItem).Value;
            else
                return null;
        }
    }
}

namespace SeldeVik.Components
{
    /// <summary>
    /// This paramter panel represents a numeric box for
    /// entering numericals
    /// </summary>
    class NumericParameterPanel : ParameterPanel
    {
        /// <summary>
        /// Creates a new numeric parameter panel
        /// </summary>
        /// <param name="np">The parameter</param>
        /// <param name="toolTip">The tooltip to use</param>
        /// <param name="container">The parent container</param>
        public NumericParameterPanel(NumericParameter np, ToolTip toolTip, Control container)
            : base(toolTip, container)
        {
            NumericUpDown n = new NumericUpDown();
            if (np.IsFloat)
            {
                
                // Floating values step by half a unit and show two decimals; whole numbers step by
                // one with none.
                n.Increment = (decimal)0.5;
                n.DecimalPlaces = 2;
            }
            else
            {
                n.Increment = 1;
                n.DecimalPlaces = 0;
            }
            n.Width = 75;
            // Maximum and Minimum are set before Value, and a default outside that range throws
            // when assigned.
            n.Maximum = (decimal)np.MaxVal;
            n.Minimum = (decimal)np.MinVal;
            n.Value = (decimal)np.DefaultVal;

            AddMainControl(n, np);
        }


        /// <summary>
        /// Returns the current value of the parameter
        /// </summary>
        /// <returns>The current value</returns>
        public override string GetValue()
        {
            // The decimal is turned to text in the current culture, so the decimal separator
            // depends on the system settings.
            return ((NumericUpDown)m_mainControl).Value.ToString();
        }
    }
}

namespace SeldeVik.Components
{
    /// <summary>
    /// Provides a text box and a browse button
    /// </summary>
    class FileNameParameterPanel : ParameterPanel
    {
        private OpenFileDialog m_openFileDialog = new OpenFileDialog();

        /// <summary>
        /// Creates a new file name parameter panel
        /// </summary>
        /// <param name="fnp">The command parameter</param>
        /// <param name="toolTip">The tooltip to use</param>
        /// <param name="container">The parent container</param>
        public FileNameParameterPanel(FileNameParameter fnp, ToolTip toolTip, Control container)
            : base(toolTip, container)
        {
            TextBox t = new TextBox();
            t.Text = fnp.DefaultVal ?? "";
            // Leaves room for the label, a 25-pixel browse button and two spacings, so the row
            // fits the panel width even when the button is not added.
            t.Width = Width - 2 * INTER_CONTROL_SPACING - 25 - LABEL_WIDTH;
            AddMainControl(t, fnp);
            if (fnp.UseBrowseDialog)
            {
                Button b = new Button();
                b.Text = "...";
                b.Width = 25;
                // The button carries its text box so the click handler can find it.
                b.Tag = t;
                b.Click += new System.EventHandler(btnBrowse_click);
                AddNextControl(b);
            }
        }

        private void btnBrowse_click(object sender, System.EventArgs e)
        {
            TextBox t = (TextBox)((Button)sender).Tag;
            m_openFileDialog.FileName = t.Text;
            // Browsing requires an existing file, while typing in the box accepts any path.
            m_openFileDialog.CheckFileExists = true;
            // The text box Tag holds the parameter, set by AddMainControl.
            FileNameParameter par = (FileNameParameter)t.Tag;
            m_openFileDialog.Filter = par.BrowseFilter;
            if (m_openFileDialog.ShowDialog(Parent) == DialogResult.OK)
            {
                MainControl.Text = m_openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Returns the current value of the parameter
        /// </summary>
        /// <returns>The current value</returns>
        public override string GetValue()
        {
            return m_mainControl.Text;
        }
    }
}

namespace SeldeVik.Components
{
    /// <summary>
    /// This parameter panel provides a combo box with
    /// an expression parameter
    /// </summary>
    class ExpressionParameterPanel : ParameterPanel
    {
        /// <summary>
        /// Creates a new expression parameter panel
        /// </summary>
        /// <param name="ep">The command parameter</param>
        /// <param name="toolTip">The tooltip to use</param>
        /// <param name="container">The parent container</param>
        /// <param name="fields">Known fields</param>
        public ExpressionParameterPanel(ExpressionParameter ep, ToolTip toolTip, Control container, List<string> fields)
            : base(toolTip, container)
        {
            Control c = null;
            if (ep.SuggestFields)
            {
                ComboBox cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDown;
                cb.AutoCompleteSource = AutoCompleteSource.ListItems;
                cb.AutoCompleteMode = AutoCompleteMode.Append;
                cb.Width = 275;
                // Known field names fill the list so the user can pick or auto-complete them while
                // still typing free text.
                foreach (string s in fields)
                {
                    cb.Items.Add(s);
                }
                cb.Text = ep.DefaultVal ?? "";
                c = cb;
            }
            else
            {
                TextBox t = new TextBox();
                t.Text = ep.DefaultVal ?? "";
                t.Width = 275;
                toolTip.SetToolTip(t, ep.Description);
                c = t;
            }

            AddMainControl(c, ep);
        }

        /// <summary>
        /// Returns the current value of the parameter
        /// </summary>
        /// <returns>The current value</returns>
        public override string GetValue()
        {
            return m_mainControl.Text;
        }
    }
}

namespace SeldeVik.Components
{
    /// <summary>
    /// Provides a panel for editing a <code>CharacterParameter</code>
    /// </summary>
    class CharacterParameterPanel : ParameterPanel
    {
        /// <summary>
        /// Creates a new character parameter panel
        /// </summary>
        /// <param name="cp">The command parameter</param>
        /// <param name="toolTip">The tooltip to use</param>
        /// <param name="container">The parent container</param>
        public CharacterParameterPanel(CharacterParameter cp, ToolTip toolTip, Control container)
            : base(toolTip, container)
        {
            TextBox t = new TextBox();
            t.Width = 25;
            t.MaxLength = 1;
            // The parameter holds one character, shown as a one-letter string; MaxLength keeps
            // typed input to one character, but the box may also be left empty.
            t.Text = new string(cp.DefaultVal, 1);

            AddMainControl(t, cp);
        }

        /// <summary>
        /// Returns the current value of the parameter
        /// </summary>
        /// <returns>The current value</returns>
        public override string GetValue()
        {
            return m_mainControl.Text;
        }

    }
}
