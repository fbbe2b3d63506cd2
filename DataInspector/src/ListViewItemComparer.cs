/*
 * Orders ListViewItems by the text of the sub-item at one column index, either as culture-aware
 * strings or as parsed 32-bit integers, chosen by a flag fixed at construction; Compare dispatches
 * to one of two helpers, and each helper reverses its result for any order other than Ascending,
 * including None.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace DataInspector
{
	public class ListViewItemComparer : System.Collections.IComparer
	{
		private int m_column;
		private System.Windows.Forms.SortOrder m_sortOrder;
		private bool m_integerSort;

		public ListViewItemComparer ()
		{
			m_column = 0;
			m_sortOrder = SortOrder.Ascending;
			m_integerSort = false;
		}
		public ListViewItemComparer (int pColumn, SortOrder pSortOrder, bool pIntegerSort)
		{
			m_column = pColumn;
			m_sortOrder = pSortOrder;
			m_integerSort = pIntegerSort;
		}

		public SortOrder GetSortOrder()
		{
			return m_sortOrder;
		}


		public int Compare (object x, object y)
		{
			if (m_integerSort)
				return IntegerCompare( x,  y);
			else
				return StringCompare( x,  y);	
		}

		private int StringCompare (object x, object y)
		{
			int compareResult = String.Compare (((ListViewItem) x).SubItems [m_column].Text, ((ListViewItem) y).SubItems [m_column].Text);

			if (m_sortOrder == SortOrder.Ascending)
				return compareResult;
			else
				return compareResult * -1;
		}

		private int IntegerCompare (object x, object y)
		{
			// Texts "10" and "9" sort as 9 before 10 here, while the string path puts "10" first;
			// text that is not an integer makes Convert.ToInt32 throw.
			Int32 iStrX = Convert.ToInt32 (((ListViewItem) x).SubItems [m_column].Text);
			Int32 iStrY = Convert.ToInt32 (((ListViewItem) y).SubItems [m_column].Text);

			int compareResult = 0;
			if (iStrX < iStrY)
				compareResult = -1;
			else if (iStrX > iStrY)
				compareResult = 1;

			if (m_sortOrder == SortOrder.Ascending)
				return compareResult;
			else
				return compareResult * -1;
		}
	}
}
