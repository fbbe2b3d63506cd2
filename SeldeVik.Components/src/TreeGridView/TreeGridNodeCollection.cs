using System;
using System.Collections;
using System.Collections.Generic;

namespace SeldeVik.Components.TreeGridView
{
	/// <summary>
	/// The child nodes of a TreeGridNode, in their order
	/// </summary>
	public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
	{
		private readonly TreeGridNode m_owner;
		private readonly List<TreeGridNode> m_list = new List<TreeGridNode>();

		internal TreeGridNodeCollection(TreeGridNode owner)
		{
			m_owner = owner;
		}

		/// <summary>
		/// The number of child nodes
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// The child node at an index
		/// </summary>
		public TreeGridNode this[int index]
		{
			get { return m_list[index]; }
		}

		/// <summary>
		/// Adds a new child node holding the given cell values. It is shown at once when its
		/// parent is shown and expanded, else it waits hidden with its values.
		/// </summary>
		/// <param name="values">The cell values, column by column</param>
		/// <returns>The new node</returns>
		public TreeGridNode Add(params object[] values)
		{
			TreeGridView grid = m_owner.m_grid;
			if (grid == null)
				throw new InvalidOperationException("The node does not belong to a TreeGridView");
			TreeGridNode node = new TreeGridNode();
			node.m_grid = grid;
			node.m_parent = m_owner;
			node.CreateCells(grid, values);
			m_list.Add(node);
			grid.NodeAdded(node);
			return node;
		}

		/// <summary>
		/// Removes all child nodes, and their rows from the grid
		/// </summary>
		public void Clear()
		{
			TreeGridView grid = m_owner.m_grid;
			if (grid != null && m_owner.IsShown && m_owner.IsExpanded)
				grid.HideChildren(m_owner);
			m_list.Clear();
		}

		internal int IndexOf(TreeGridNode node)
		{
			return m_list.IndexOf(node);
		}

		/// <summary>
		/// Enumerates the child nodes
		/// </summary>
		public IEnumerator<TreeGridNode> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_list.GetEnumerator();
		}
	}
}
