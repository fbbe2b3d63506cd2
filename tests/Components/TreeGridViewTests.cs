/*
 * Tests the tree grid: node levels under a hidden root, expanding by the glyph, cell values that
 * survive collapsing, and sorting that keeps each row under its parent. Each grid has a name and a
 * priority column. Names joins the first cell of each shown row, so visible order is checked as
 * one string. Presses reach the protected mouse handlers through a subclass, at points taken from
 * cell display rectangles of a shown form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using Xunit;

namespace Program.Tests.Components
{
    [Collection("Components")]
    public class TreeGridViewTests
    {
        /// <summary>
        /// A tree grid that takes mouse presses at a point, as the mouse would give them.
        /// </summary>
        private class PressableTreeGridView : TreeGridView
        {
            /// <summary>
            /// Sends only down and up, without a click event.
            /// </summary>
            public void Press(Point p)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }
        }

        /// <summary>
        /// Added to the form but not shown; each test shows the form when it needs it.
        /// </summary>
        private static PressableTreeGridView NewGrid(Form form)
        {
            PressableTreeGridView grid = new PressableTreeGridView { Dock = DockStyle.Fill };
            grid.Columns.Add("name", "Name");
            grid.Columns.Add("priority", "Priority");
            form.Controls.Add(grid);
            return grid;
        }

        private static string Names(DataGridView grid)
        {
            string s = "";
            foreach (DataGridViewRow row in grid.Rows)
                s += (s.Length > 0 ? " " : "") + row.Cells[0].Value;
            return s;
        }

        [Fact]
        public void TopRowsAreLevelOneUnderOneHiddenRootAndChildrenOneLevelDeeper()
        {
            using (Form form = new Form())
            {
                TreeGridView grid = NewGrid(form);
                // Values go to the cells in column order: name, then priority.
                TreeGridNode a = grid.Nodes.Add("A", 1);
                TreeGridNode b = grid.Nodes.Add("B", 2);
                TreeGridNode a1 = a.Nodes.Add("A1", 3);
                TreeGridNode a1x = a1.Nodes.Add("A1x", 4);

                Assert.Equal(1, a.Level);
                Assert.NotNull(a.Parent);
                Assert.Same(a.Parent, b.Parent);
                // Top-level nodes share one hidden parent at level 0, which has no parent itself.
                Assert.Equal(0, a.Parent.Level);
                Assert.Null(a.Parent.Parent);
                Assert.Same(a, a1.Parent);
                Assert.Equal(2, a1.Level);
                Assert.Equal(3, a1x.Level);
                // The node's indexer reaches the same cell object as Cells.
                Assert.Same(a1.Cells[0], a1[0]);
            }
        }

        [Fact]
        public void GlyphExpandsAndCollapsesRowsAndEditedValuesSurviveCollapsing()
        {
            using (Form form = new Form())
            {
                PressableTreeGridView grid = NewGrid(form);
                TreeGridNode a = grid.Nodes.Add("A", 1);
                TreeGridNode a1 = a.Nodes.Add("A1", 3);
                a1.Nodes.Add("A1x", 4);
                grid.Nodes.Add("B", 2);
                form.Show();
                Assert.Equal("A B", Names(grid));
                // A child of a collapsed node has no grid row, so its RowIndex is -1.
                Assert.Equal(-1, a1.RowIndex);

                Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
                // The test expects a press 8 pixels from the left edge, at mid height, to hit the
                // expand glyph of a level-one row.
                grid.Press(new Point(cell.Left + 8, cell.Top + cell.Height / 2));
                Assert.True(a.IsExpanded);
                Assert.Equal("A A1 B", Names(grid));
                Assert.Same(a1, grid.GetNodeForRow(grid.Rows[1]));
                Assert.Equal(1, a1.RowIndex);

                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = "Renamed";
                Assert.True(grid.EndEdit());

                a.Collapse();
                Assert.Equal("A B", Names(grid));
                // The edit is kept on the node while its row is hidden.
                Assert.Equal("Renamed", a1[0].Value);
                // A click beside the glyph does not expand.
                grid.Press(new Point(cell.Left + 40, cell.Top + cell.Height / 2));
                Assert.False(a.IsExpanded);
                a.Expand();
                a1.Expand();
                // A1 shows as Renamed, with its child A1x now shown too.
                Assert.Equal("A Renamed A1x B", Names(grid));
            }
        }

        [Fact]
        public void GlyphOfTheSelectedRowOnlyExpandsAndStartsNoEdit()
        {
            using (Form form = new Form())
            {
                PressableTreeGridView grid = NewGrid(form);
                TreeGridNode a = grid.Nodes.Add("A", 1);
                a.Nodes.Add("A1", 3);
                form.Show();
                // The press below lands on the row that is already current, where the test expects
                // only expansion and no edit.
                grid.CurrentCell = a[0];

                Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
                grid.Press(new Point(cell.Left + 8, cell.Top + cell.Height / 2));
                Assert.True(a.IsExpanded);
                Assert.False(grid.IsCurrentCellInEditMode);
            }
        }

        [Fact]
        public void SortingByAColumnKeepsEveryRowUnderItsParent()
        {
            using (Form form = new Form())
            {
                TreeGridView grid = NewGrid(form);
                TreeGridNode a = grid.Nodes.Add("A", 2);
                a.Nodes.Add("A1", 5);
                a.Nodes.Add("A2", 1);
                TreeGridNode b = grid.Nodes.Add("B", 1);
                b.Nodes.Add("B1", 3);
                a.Expand();
                b.Expand();
                form.Show();

                grid.Sort(grid.Columns[1], ListSortDirection.Ascending);
                Assert.Equal(SortOrder.Ascending, grid.SortOrder);
                // Ascending priority: B (1) before A (2); under A, A2 (1) before A1 (5); B1 stays
                // under B.
                Assert.Equal("B B1 A A2 A1", Names(grid));
                grid.Sort(grid.Columns[1], ListSortDirection.Descending);
                // Descending: A (2) before B (1), and A1 (5) before A2 (1).
                Assert.Equal("A A1 A2 B B1", Names(grid));
                // Equal siblings keep their tree order in a descending sort too.
                a.Nodes.Add("A3", 5);
                grid.Sort(grid.Columns[1], ListSortDirection.Descending);
                // A3 ties A1 at 5; A1 came first in the tree, so it stays first.
                Assert.Equal("A A1 A3 A2 B B1", Names(grid));
                // Rows shown later are sorted in as well.
                b.Collapse();
                b.Nodes.Add("B0", 9);
                b.Expand();
                // B0 (9) was added while B was collapsed and is placed before B1 (3) when shown.
                Assert.Equal("A A1 A3 A2 B B0 B1", Names(grid));
            }
        }
    }
}
