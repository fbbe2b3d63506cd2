using System;
using System.Windows.Forms;

namespace SeldeVik.Components.TreeGridView
{
	/// <summary>
	/// A row of a TreeGridView that is also a node of its tree. A node keeps its cells, and
	/// their values, while it is hidden under a collapsed parent.
	/// </summary>
	public class TreeGridNode : DataGridViewRow
	{
		internal TreeGridView m_grid;
		internal TreeGridNode m_parent;
		private readonly TreeGridNodeCollection m_nodes;
		private bool m_isExpanded;
		private readonly bool m_isRoot;

		/// <summary>
		/// Creates a new node
		/// </summary>
		public TreeGridNode()
		{
			m_nodes = new TreeGridNodeCollection(this);
		}

		/// <summary>
		/// Creates the hidden root of a grid: level 0, always expanded
		/// </summary>
		internal TreeGridNode(TreeGridView grid)
			: this()
		{
			m_grid = grid;
			m_isRoot = true;
			m_isExpanded = true;
		}

		/// <summary>
		/// The parent node; the top rows have the grid's hidden root as parent
		/// </summary>
		public TreeGridNode Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// The child nodes
		/// </summary>
		public TreeGridNodeCollection Nodes
		{
			get { return m_nodes; }
		}

		/// <summary>
		/// The depth of the node: 0 for the hidden root, 1 for the top rows
		/// </summary>
		public int Level
		{
			get { return m_parent == null ? 0 : m_parent.Level + 1; }
		}

		/// <summary>
		/// The cell of the given column (the same as Cells[columnIndex])
		/// </summary>
		public DataGridViewCell this[int columnIndex]
		{
			get { return Cells[columnIndex]; }
		}

		/// <summary>
		/// The index of the node's row in the grid, -1 while the node is hidden
		/// </summary>
		public int RowIndex
		{
			get { return Index; }
		}

		/// <summary>
		/// Whether the child nodes are shown
		/// </summary>
		public bool IsExpanded
		{
			get { return m_isExpanded; }
		}

		/// <summary>
		/// Shows the child nodes
		/// </summary>
		public void Expand()
		{
			if (m_isExpanded)
				return;
			m_isExpanded = true;
			if (IsShown)
				m_grid.ShowChildren(this);
		}

		/// <summary>
		/// Hides the child nodes and all their descendants
		/// </summary>
		public void Collapse()
		{
			if (!m_isExpanded || m_isRoot)
				return;
			m_isExpanded = false;
			if (IsShown)
				m_grid.HideChildren(this);
		}

		/// <summary>
		/// Whether the node is a row of the grid now (the root counts as shown)
		/// </summary>
		internal bool IsShown
		{
			get { return m_isRoot || (m_grid != null && DataGridView == m_grid && Index >= 0); }
		}
	}
}
