using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeVik.Components.TreeGridView
{
	/// <summary>
	/// A DataGridView whose rows form a tree: the first column shows each row indented by its
	/// level, with a glyph that expands or collapses its child rows. Sorting by a column keeps
	/// every row under its parent and orders siblings by that column.
	/// </summary>
	public class TreeGridView : DataGridView
	{
		/// <summary>
		/// Width of one level of indentation, which is also the width of the glyph area
		/// </summary>
		private const int INDENT_WIDTH = 16;

		private static Bitmap s_expandedGlyph;
		private static Bitmap s_collapsedGlyph;

		private readonly TreeGridNode m_root;

		/// <summary>
		/// Creates a new tree grid
		/// </summary>
		public TreeGridView()
		{
			m_root = new TreeGridNode(this);
			// Rows are made by the tree (Nodes.Add), never by the user's new-row line.
			AllowUserToAddRows = false;
		}

		/// <summary>
		/// The top nodes (children of the hidden root)
		/// </summary>
		[Browsable(false)]
		public TreeGridNodeCollection Nodes
		{
			get { return m_root.Nodes; }
		}

		/// <summary>
		/// The node that is the given row
		/// </summary>
		public TreeGridNode GetNodeForRow(DataGridViewRow row)
		{
			return row as TreeGridNode;
		}

		internal void NodeAdded(TreeGridNode node)
		{
			TreeGridNode parent = node.Parent;
			if (parent.IsShown && parent.IsExpanded)
			{
				Rows.Insert(LastShownRowIndex(parent) + 1, node);
			}
			if (parent.IsShown && parent.Index >= 0)
			{
				// The parent may have got its glyph.
				InvalidateRow(parent.Index);
			}
		}

		/// <summary>
		/// Index of the last row that is the node or one of its shown descendants (-1 for the root of an empty grid)
		/// </summary>
		private int LastShownRowIndex(TreeGridNode node)
		{
			int last = node.Index;
			if (node.IsExpanded)
			{
				foreach (TreeGridNode child in node.Nodes)
				{
					if (child.IsShown)
						last = Math.Max(last, LastShownRowIndex(child));
				}
			}
			return last;
		}

		internal void ShowChildren(TreeGridNode node)
		{
			int pos = node.Index + 1;
			foreach (TreeGridNode child in node.Nodes)
			{
				pos = ShowBranch(child, pos);
			}
			if (node.Index >= 0)
				InvalidateRow(node.Index);
			// The new rows go under their parent in tree order; a sorted grid sorts them in.
			if (SortedColumn != null)
				Sort(SortedColumn, SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
		}

		private int ShowBranch(TreeGridNode node, int pos)
		{
			Rows.Insert(pos++, node);
			if (node.IsExpanded)
			{
				foreach (TreeGridNode child in node.Nodes)
				{
					pos = ShowBranch(child, pos);
				}
			}
			return pos;
		}

		internal void HideChildren(TreeGridNode node)
		{
			foreach (TreeGridNode child in node.Nodes)
			{
				HideBranch(child);
			}
			if (node.Index >= 0)
				InvalidateRow(node.Index);
		}

		private void HideBranch(TreeGridNode node)
		{
			if (!node.IsShown)
				return;
			foreach (TreeGridNode child in node.Nodes)
			{
				HideBranch(child);
			}
			Rows.Remove(node);
		}

		private static Image GetGlyph(bool expanded)
		{
			if (s_expandedGlyph == null)
			{
				s_expandedGlyph = Resources.TreeNodeExpanded;
				s_collapsedGlyph = Resources.TreeNodeCollapsed;
			}
			return expanded ? s_expandedGlyph : s_collapsedGlyph;
		}

		/// <summary>
		/// Paints the tree column: indentation by level, the expand or collapse glyph of a
		/// node with children, then the cell's text.
		/// </summary>
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			if (e.Handled || e.ColumnIndex != 0 || e.RowIndex < 0)
				return;
			TreeGridNode node = GetNodeForRow(Rows[e.RowIndex]);
			if (node == null)
				return;
			bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
			using (Brush b = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
			{
				e.Graphics.FillRectangle(b, e.CellBounds);
			}
			e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
			int glyphLeft = e.CellBounds.Left + (node.Level - 1) * INDENT_WIDTH;
			if (node.Nodes.Count > 0)
			{
				Image glyph = GetGlyph(node.IsExpanded);
				e.Graphics.DrawImage(glyph, glyphLeft + (INDENT_WIDTH - glyph.Width) / 2,
					e.CellBounds.Top + (e.CellBounds.Height - glyph.Height) / 2, glyph.Width, glyph.Height);
			}
			Rectangle text = Rectangle.FromLTRB(glyphLeft + INDENT_WIDTH, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Bottom - 1);
			TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, text,
				selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			e.Handled = true;
		}

		/// <summary>
		/// A click on the glyph of a node with children expands or collapses it, and starts no edit.
		/// </summary>
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseDown(e);
			if (e.ColumnIndex != 0 || e.RowIndex < 0 || e.Button != MouseButtons.Left)
				return;
			TreeGridNode node = GetNodeForRow(Rows[e.RowIndex]);
			if (node == null || node.Nodes.Count == 0)
				return;
			int glyphLeft = (node.Level - 1) * INDENT_WIDTH;
			if (e.X >= glyphLeft && e.X < glyphLeft + INDENT_WIDTH)
			{
				if (node.IsExpanded)
					node.Collapse();
				else
					node.Expand();
				// The grid began an edit when the click was on the current cell.
				EndEdit();
			}
		}

		/// <summary>
		/// Sorts by a column and then puts the rows in tree order: every row stays under its
		/// parent, siblings are ordered as OnSortCompare says, reversed for a descending sort.
		/// </summary>
		public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
		{
			// The base sort sets SortedColumn, SortOrder and the header glyph, but orders the rows flat.
			base.Sort(dataGridViewColumn, direction);
			List<TreeGridNode> nodes = new List<TreeGridNode>();
			foreach (DataGridViewRow row in Rows)
			{
				TreeGridNode node = GetNodeForRow(row);
				if (node == null)
					return;
				nodes.Add(node);
			}
			int sign = (direction == ListSortDirection.Descending) ? -1 : 1;
			nodes.Sort(delegate(TreeGridNode a, TreeGridNode b)
			{
				if (a == b)
					return 0;
				DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(dataGridViewColumn,
					a.Cells[dataGridViewColumn.Index].Value, b.Cells[dataGridViewColumn.Index].Value, a.Index, b.Index);
				OnSortCompare(e);
				return sign * e.SortResult;
			});
			Rows.Clear();
			foreach (TreeGridNode node in nodes)
			{
				Rows.Add(node);
			}
		}

		/// <summary>
		/// Compares two rows for a sort by a column, unless a SortCompare handler did: rows are
		/// raised to siblings, a parent comes before its children, siblings are ordered by the
		/// column's values and, when equal, by their order in the tree.
		/// </summary>
		protected override void OnSortCompare(DataGridViewSortCompareEventArgs e)
		{
			base.OnSortCompare(e);
			if (e.Handled)
				return;
			TreeGridNode a = GetNodeForRow(Rows[e.RowIndex1]);
			TreeGridNode b = GetNodeForRow(Rows[e.RowIndex2]);
			if (a == null || b == null)
				return;
			e.SortResult = CompareNodes(a, b, e.Column.Index);
			e.Handled = true;
		}

		private int CompareNodes(TreeGridNode a, TreeGridNode b, int column)
		{
			// The grid reverses every result for a descending sort; a parent must still come first
			// and equal siblings keep their tree order.
			int factor = (SortOrder == SortOrder.Descending) ? -1 : 1;
			while (a.Parent != b.Parent)
			{
				if (a.Level > b.Level)
				{
					if (a.Parent == b)
						return factor;
					a = a.Parent;
				}
				else if (b.Level > a.Level)
				{
					if (b.Parent == a)
						return -factor;
					b = b.Parent;
				}
				else
				{
					a = a.Parent;
					b = b.Parent;
				}
			}
			if (a == b)
				return 0;
			int res = CompareValues(a.Cells[column].Value, b.Cells[column].Value);
			if (res == 0)
				res = factor * a.Parent.Nodes.IndexOf(a).CompareTo(b.Parent.Nodes.IndexOf(b));
			return res;
		}

		private static int CompareValues(object x, object y)
		{
			if (x == null || x == DBNull.Value)
				return (y == null || y == DBNull.Value) ? 0 : -1;
			if (y == null || y == DBNull.Value)
				return 1;
			if (x is string || y is string)
				return String.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
			IComparable c = x as IComparable;
			if (c != null && x.GetType() == y.GetType())
				return c.CompareTo(y);
			return String.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
		}
	}
}
