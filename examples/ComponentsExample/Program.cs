/*
 * Builds one window out of SeldeVik.Components controls and wires them together. The constructor
 * places every control at fixed pixel positions and fills the tree grid with sample nodes whose
 * values follow the column order Name, Type, Labeled, Priority. The expression builder is created
 * on the first Build click and kept in a field, so its configuration file is read once. Later
 * clicks only pass the text box's current text in and, after OK, back out. The glyphs and the
 * picture are drawn in code, so ExpressionBuilderConfig.xml beside the program is the only file
 * the example reads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SeldeVik.Components;
using SeldeVik.Components.TreeGridView;

namespace ComponentsExample
{
    /// <summary>
    /// Kinds of feature shown in the image combo column; Text has no image.
    /// </summary>
    public enum Shape
    {
        Area,
        Line,
        Point,
        Text
    }

    /// <summary>
    /// Shows the library's controls and dialogs: a tree grid with nested rows, the
    /// expression builder on the sample configuration beside the program, and a
    /// DimmedImage that a check box enables and disables.
    /// </summary>
    public class MainForm : Form
    {
        private readonly TreeGridView grid = new TreeGridView();
        private readonly TextBox tbExpression = new TextBox();
        private readonly DimmedImage dimmedImage = new DimmedImage();
        private readonly CheckBox cbImageEnabled = new CheckBox();
        private ExpressionBuilder builder;

        public MainForm()
        {
            Text = "SeldeVik.Components example";
            ClientSize = new Size(560, 400);

            grid.Name = "grid";
            grid.Location = new Point(8, 8);
            grid.Size = new Size(544, 230);
            grid.RowHeadersVisible = false;
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Name", Width = 220 });
            // Only Area, Line and Point are added as items, each keyed by its Shape value with the
            // 16 by 16 glyph Glyph draws for it.
            DataGridViewKeyImageComboBoxColumn<Shape> type = new DataGridViewKeyImageComboBoxColumn<Shape> { HeaderText = "Type", Width = 90 };
            type.Items.Add(Shape.Area, Glyph(Shape.Area));
            type.Items.Add(Shape.Line, Glyph(Shape.Line));
            type.Items.Add(Shape.Point, Glyph(Shape.Point));
            grid.Columns.Add(type);
            grid.Columns.Add(new DataGridViewDisableCheckBoxColumn { HeaderText = "Labeled", Width = 70 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Priority", Width = 80 });
            // Every column, including the image combo and check box columns, is set to sort when
            // its header is clicked.
            foreach (DataGridViewColumn c in grid.Columns)
                c.SortMode = DataGridViewColumnSortMode.Automatic;

            // Add takes one value per column in the order the columns were added, so ("Roads",
            // Shape.Line, true, 3) fills Name, Type, Labeled and Priority. Nodes added to a node's
            // own Nodes become its children, which puts Capitals three levels deep under Towns.
            TreeGridNode roads = grid.Nodes.Add("Roads", Shape.Line, true, 3);
            roads.Nodes.Add("Highways", Shape.Line, true, 1);
            roads.Nodes.Add("Streets", Shape.Line, false, 4);
            TreeGridNode towns = grid.Nodes.Add("Towns", Shape.Point, true, 2);
            TreeGridNode cities = towns.Nodes.Add("Cities", Shape.Point, true, 1);
            cities.Nodes.Add("Capitals", Shape.Point, true, 0);
            towns.Nodes.Add("Villages", Shape.Point, false, 6);
            grid.Nodes.Add("Lakes", Shape.Area, false, 5);
            // notes[2] below is the cell of the third column, Labeled, which is why it can be cast
            // to the disable check box cell.
            TreeGridNode notes = grid.Nodes.Add("Notes", Shape.Text, false, 9);
            // Notes are never labeled: their check box is disabled.
            ((DataGridViewDisableCheckBoxCell)notes[2]).Enabled = false;
            // Roads and Towns are expanded after their children exist; Cities is not expanded
            // here.
            roads.Expand();
            towns.Expand();

            Label lblExpression = new Label { Text = "Label expression:", Location = new Point(8, 250), AutoSize = true };
            tbExpression.Name = "tbExpression";
            tbExpression.Location = new Point(8, 268);
            tbExpression.Size = new Size(440, 20);
            Button btnBuild = new Button { Name = "btnBuild", Text = "Build...", Location = new Point(456, 266), Size = new Size(96, 23) };
            btnBuild.Click += btnBuild_Click;

            dimmedImage.Location = new Point(8, 304);
            dimmedImage.Size = new Size(80, 80);
            dimmedImage.SizeMode = PictureBoxSizeMode.Zoom;
            dimmedImage.Image = Picture();
            cbImageEnabled.Name = "cbImageEnabled";
            cbImageEnabled.Text = "Image enabled";
            cbImageEnabled.Location = new Point(100, 334);
            cbImageEnabled.AutoSize = true;
            // Checked is set before the handler is attached, so setting it runs no handler. The
            // image starts enabled because a control's Enabled is true by default.
            cbImageEnabled.Checked = true;
            cbImageEnabled.CheckedChanged += delegate { dimmedImage.Enabled = cbImageEnabled.Checked; };

            Controls.AddRange(new Control[] { grid, lblExpression, tbExpression, btnBuild, dimmedImage, cbImageEnabled });
        }

        /// <summary>
        /// Opens the expression builder, made once and shown again on every click.
        /// </summary>
        private void btnBuild_Click(object sender, EventArgs e)
        {
            if (builder == null)
            {
                builder = new ExpressionBuilder();
                XmlSerializer s = new XmlSerializer(typeof(ExpressionBuilderConfig));
                // The file is looked up in the program's base folder, not the working directory,
                // so the example also works when started from elsewhere.
                using (StreamReader r = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExpressionBuilderConfig.xml")))
                {
                    builder.Config = (ExpressionBuilderConfig)s.Deserialize(r);
                }
                builder.Fields.AddRange(new string[] { "NAME", "TYPE", "HEIGHT", "POPULATION" });
                builder.ValidateExpression = CheckExpression;
            }
            // The dialog starts from the text box's current text, and only OK writes the result
            // back, so Cancel leaves the text box unchanged.
            builder.Expression = tbExpression.Text;
            if (builder.ShowDialog(this) == DialogResult.OK)
                tbExpression.Text = builder.Expression;
        }

        /// <summary>
        /// The example's check: an expression must not be empty and its parentheses must match.
        /// </summary>
        private static bool CheckExpression(string expression, ref string reason)
        {
            // Whitespace counts as empty: "  " trims to length 0.
            if (expression.Trim().Length == 0)
            {
                reason = "The expression is empty.";
                return false;
            }
            int depth = 0;
            foreach (char c in expression)
            {
                if (c == '(') depth++;
                // Stopping as soon as depth drops below zero keeps a closing parenthesis from
                // being balanced by a later opening one. In "a)(b" depth reaches -1 at the first
                // ')' and the check fails, whereas counting on would end at 0 and pass. "(a(b))"
                // goes 1, 2, 1, 0 and passes.
                if (c == ')' && --depth < 0) break;
            }
            if (depth != 0)
            {
                reason = "The parentheses of the expression do not match.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws a green rectangle for Area, a brown diagonal for Line and a red dot for Point;
        /// Text matches no case and gets the bitmap undrawn.
        /// </summary>
        private static Bitmap Glyph(Shape shape)
        {
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
            {
                switch (shape)
                {
                    case Shape.Area:
                        g.FillRectangle(Brushes.SeaGreen, 2, 3, 12, 10);
                        break;
                    case Shape.Line:
                        g.DrawLine(new Pen(Color.SaddleBrown, 2), 1, 13, 14, 2);
                        break;
                    case Shape.Point:
                        g.FillEllipse(Brushes.Crimson, 4, 4, 8, 8);
                        break;
                }
            }
            return b;
        }

        /// <summary>
        /// Draws a sky background, a gold sun at the top left and two green hills; the DimmedImage
        /// zooms this 64 by 64 picture into its 80 by 80 box.
        /// </summary>
        private static Bitmap Picture()
        {
            Bitmap b = new Bitmap(64, 64);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.LightSkyBlue);
                g.FillEllipse(Brushes.Gold, 8, 8, 24, 24);
                g.FillPolygon(Brushes.ForestGreen, new Point[] { new Point(0, 64), new Point(24, 30), new Point(44, 64) });
                g.FillPolygon(Brushes.DarkGreen, new Point[] { new Point(24, 64), new Point(48, 24), new Point(64, 50), new Point(64, 64) });
            }
            return b;
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
