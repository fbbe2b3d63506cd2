/*
 * Tests for the custom Windows Forms grid columns and cells, a scoped cursor, a dimmed image and
 * the OK button that follows an error provider. Most tests put a control on a shown form so it has
 * handles and display rectangles. They then drive it as a user would, through edit calls or clicks
 * fed to the protected mouse handlers, and check what ends up in cell values, properties or drawn
 * pixels. Nested helper classes expose those protected members.
 */
using System.Drawing;
using System.Windows.Forms;
using SeldeVik.Common;
using SeldeVik.Components;
using SeldeVik.Components.TreeGridView;
using Xunit;

namespace Program.Tests.Components
{
    /// <summary>
    /// The "Components" collection turns off parallel runs, so these tests never overlap the other
    /// Windows Forms tests.
    /// </summary>
    [Collection("Components")]
    public class ControlsTests
    {
        /// <summary>
        /// Typed keys for the image combo column; the tests register images for only some of them.
        /// </summary>
        public enum Kind { Area, Line, Point, Text }

        private class PressableTreeGridView : TreeGridView
        {
            /// <summary>
            /// Sends a full left click to the centre of a cell: down, up, then click, in the order
            /// a real mouse gives them. GetCellDisplayRectangle is empty for a cell not on screen,
            /// so callers show the form first.
            /// </summary>
            public void Click(int column, int row)
            {
                Rectangle r = GetCellDisplayRectangle(column, row, false);
                // For a cell at (100, 0) of size 100 x 22, the point is (150, 11).
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0);
                OnMouseDown(e);
                OnMouseUp(e);
                OnMouseClick(e);
            }
        }

        [Fact]
        public void PickingAKeyInTheImageComboColumnStoresTheKey()
        {
            using (Form form = new Form())
            {
                TreeGridView grid = new TreeGridView { Dock = DockStyle.Fill };
                grid.Columns.Add("name", "Name");
                DataGridViewKeyImageComboBoxColumn<Kind> kind = new DataGridViewKeyImageComboBoxColumn<Kind>();
                kind.Items.Add(Kind.Area, new Bitmap(16, 16));
                kind.Items.Add(Kind.Line, new Bitmap(16, 16));
                kind.Items.Add(Kind.Point, new Bitmap(16, 16));
                grid.Columns.Add(kind);
                // Text has no image: its cell draws nothing.
                TreeGridNode node = grid.Nodes.Add("n", Kind.Text);
                form.Controls.Add(grid);
                form.Show();
                // Forces a paint of the row, which includes the Text cell with no image.
                grid.Refresh();

                // Column 0 holds the name, so node[1] is the combo cell.
                grid.CurrentCell = node[1];
                Assert.True(grid.BeginEdit(false));
                ComboBox combo = (ComboBox)grid.EditingControl;
                // Only the three keys given images are offered, so Text, the cell's own value, is
                // not in the list.
                Assert.Equal(3, combo.Items.Count);
                // Index 2 is the third key added, Point.
                combo.SelectedIndex = 2;
                Assert.True(grid.EndEdit());
                // The cell stores the key itself, not the index or the image.
                Assert.Equal(Kind.Point, node[1].Value);
            }
        }

        [Fact]
        public void TickAfterAPickInTheImageComboIsStoredToo()
        {
            using (Form form = new Form())
            {
                PressableTreeGridView grid = new PressableTreeGridView { Dock = DockStyle.Fill };
                grid.Columns.Add("name", "Name");
                DataGridViewKeyImageComboBoxColumn<Kind> kind = new DataGridViewKeyImageComboBoxColumn<Kind>();
                kind.Items.Add(Kind.Area, new Bitmap(16, 16));
                kind.Items.Add(Kind.Point, new Bitmap(16, 16));
                grid.Columns.Add(kind);
                grid.Columns.Add(new DataGridViewDisableCheckBoxColumn());
                // The row starts with Area in the combo and false in the check box column.
                TreeGridNode node = grid.Nodes.Add("n", Kind.Area, false);
                string error = null;
                // A failed commit of a cell value raises DataError; keeping its message lets the
                // test show that none occurred.
                grid.DataError += (s, e) => error = e.Exception.Message;
                form.Controls.Add(grid);
                form.Show();

                grid.CurrentCell = node[1];
                Assert.True(grid.BeginEdit(false));
                ((ComboBox)grid.EditingControl).SelectedIndex = 1;
                // Name cell, check box, name cell again: moving away must commit the pending combo
                // pick, the click on column 2 toggles the box, and leaving it commits the tick.
                grid.Click(0, 0);
                grid.Click(2, 0);
                grid.Click(0, 0);
                Assert.Null(error);
                Assert.Equal(Kind.Point, node[1].Value);
                Assert.Equal(true, node[2].Value);
            }
        }

        [Fact]
        public void ClickingADisabledCheckBoxCellDoesNotToggleIt()
        {
            using (Form form = new Form())
            {
                PressableTreeGridView grid = new PressableTreeGridView { Dock = DockStyle.Fill };
                grid.Columns.Add("name", "Name");
                grid.Columns.Add(new DataGridViewDisableCheckBoxColumn());
                TreeGridNode on = grid.Nodes.Add("on", false);
                TreeGridNode off = grid.Nodes.Add("off", false);
                ((DataGridViewDisableCheckBoxCell)off[1]).Enabled = false;
                form.Controls.Add(grid);
                form.Show();

                // EndEdit after each click writes a toggle still held by the cell's editor into
                // its value before the asserts.
                grid.Click(1, 0);
                grid.EndEdit();
                grid.Click(1, 1);
                grid.EndEdit();
                Assert.Equal(true, on[1].Value);
                Assert.Equal(false, off[1].Value);
            }
        }

        [Fact]
        public void RowsTakeTheDisableCheckBoxColumnsTemplateAsSet()
        {
            using (TreeGridView grid = new TreeGridView())
            {
                grid.Columns.Add("name", "Name");
                // The template is disabled and the column three-state; both must reach the cells
                // of rows added later.
                grid.Columns.Add(new DataGridViewDisableCheckBoxColumn { CellTemplate = new DataGridViewDisableCheckBoxCell { Enabled = false }, ThreeState = true });
                TreeGridNode node = grid.Nodes.Add("n", false);
                Assert.False(((DataGridViewDisableCheckBoxCell)node[1]).Enabled);
                Assert.True(((DataGridViewCheckBoxCell)node[1]).ThreeState);
            }
        }

        [Fact]
        public void SmartCursorPutsTheCursorBackAtTheEndOfItsBlock()
        {
            using (Control control = new Control())
            {
                // The cursor is set while the scope is open and put back when it is disposed.
                using (new SmartCursor(control, Cursors.WaitCursor))
                    Assert.Same(Cursors.WaitCursor, control.Cursor);
                Assert.Same(Cursors.Default, control.Cursor);
            }
        }

        [Fact]
        public void DimmedImageIsDrawnGreyWhileDisabled()
        {
            using (Form form = new Form())
            {
                Bitmap red = new Bitmap(20, 20);
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                // A white background keeps a grey drawing of the red image apart from the
                // control's own colour.
                DimmedImage image = new DimmedImage { Image = red, Size = new Size(20, 20), BackColor = Color.White };
                form.Controls.Add(image);
                form.Show();

                // (10, 10) lies inside the 20 x 20 image, so while enabled it reads pure red.
                Assert.Equal(Color.Red.ToArgb(), Pixel(image).ToArgb());
                image.Enabled = false;
                Color dimmed = Pixel(image);
                // Pure red has R 255 and G 0, failing both checks; a grey rendering has R below
                // 230 and R and G within 10 of each other.
                Assert.True(dimmed.R < 230 && System.Math.Abs(dimmed.R - dimmed.G) < 10, dimmed.ToString());
            }
        }

        /// <summary>
        /// Renders the control off screen with DrawToBitmap and samples (10, 10), so the control
        /// must be at least 11 pixels each way.
        /// </summary>
        private static Color Pixel(Control c)
        {
            using (Bitmap b = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
                return b.GetPixel(10, 10);
            }
        }

        /// <summary>
        /// The text box sits inside a panel, one level below the dialog's own controls, so an error
        /// on a nested control must still disable OK.
        /// </summary>
        private class Dialog : MtForm
        {
            public readonly Button Ok = new Button();
            public readonly TextBox Box = new TextBox();
            public readonly ErrorProviderFixed Errors;

            public Dialog()
            {
                Panel panel = new Panel();
                panel.Controls.Add(Box);
                Controls.Add(panel);
                Controls.Add(Ok);
                // ContainerControl ties the error provider to this dialog.
                Errors = new ErrorProviderFixed(new System.ComponentModel.Container()) { ContainerControl = this };
            }

            /// <summary>
            /// Each validation change sets OK's state again from the current errors.
            /// </summary>
            public override void ValidationChanged(object sender, ValidateChangedEventArgs e)
            {
                AdjustOkButtonInCaseOfErrors(Ok, Errors);
            }
        }

        [Fact]
        public void OkButtonIsEnabledOnlyWhileNoControlHasAnError()
        {
            using (Dialog dialog = new Dialog())
            {
                dialog.Errors.SetError(dialog.Box, "bad");
                // The handler is called directly; the override reads neither argument, so nulls
                // do.
                dialog.ValidationChanged(null, null);
                Assert.False(dialog.Ok.Enabled);
                // An empty message clears the error on Box.
                dialog.Errors.SetError(dialog.Box, "");
                dialog.ValidationChanged(null, null);
                Assert.True(dialog.Ok.Enabled);
            }
        }
    }
}
