/*
 * Handles the priority column, whose cells hold integers from 1 to 12 picked from a combo that
 * shows them as two-digit text; group rows get their values only through inheritance and are never
 * saved.
 */
using System;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;

namespace SeldeVik.LabelingSetupGui
{
    public class PriorityCellHandler : LabelingTreeGridCellHandler
    {
        public override void LoadValue(TreeGridNode tgn)
        {
            int? priority = GetUsableTagObject(tgn).PriorityPresentedValue;
            if (priority != null)
            {
                // Out-of-range stored priorities are clamped, so 15 shows as 12 and 0 as 1; null
                // stays empty.
                if (priority > 12)
                {
                    priority = 12;
                }
                if (priority < 1)
                {
                    priority = 1;
                }
            }
            PutCellValue(tgn, priority);
        }

        public override void SaveValue(TreeGridNode tgn)
        {
            // Rows with children hold values derived from their descendants, so only leaf rows
            // write back.
            if (tgn.Nodes.Count > 0)
            {
                return;
            }
            GetUsableTagObject(tgn).PriorityPresentedValue = (int?)GetCellValue(tgn);
        }

        public override void InitializeColumn(DataGridViewColumn c)
        {
            // The items are PriorityKeeper objects; the cell value is their Value and the shown
            // text their Display, for example 7 shown as "07".
            DataGridViewComboBoxColumn rc = (DataGridViewComboBoxColumn)m_treeGridView.Columns[HandledColumnIndex];
            for (int i = 1; i <= 12; i++)
            {
                rc.Items.Add(new PriorityKeeper(i));
            }
            rc.DisplayMember = "Display";
            rc.ValueMember = "Value";
        }

        /// <summary>
        /// Compares numerically, so 9 sorts before 10, unlike the text comparison of the base
        /// class.
        /// </summary>
        public override int CompareValues(object a, object b)
        {
            if (a == null || b == null)
                return base.CompareValues(a, b);
            int x = (int)a;
            int y = (int)b;
            return x.CompareTo(y);
        }

        public PriorityCellHandler(TreeGridView tgv, int handledColumn)
            : base(tgv, handledColumn)
        {
        }

        class PriorityKeeper
        {
            readonly int? m_value;

            public PriorityKeeper(int? value)
            {
                m_value = value;
            }

            public int? Value { get { return m_value; } }

            public string Display
            {
                get
                {
                    return m_value == null ? "" : ((int)m_value).ToString("00");
                }
            }
        }
    }
}
