using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SeldeVik.Components.TreeGridView
{
	/// <summary>
	/// A column whose cells hold a key of type T and show the image registered for that key;
	/// a cell is edited with a drop-down list of the images.
	/// </summary>
	/// <typeparam name="T">The type of the keys</typeparam>
	public class DataGridViewKeyImageComboBoxColumn<T> : DataGridViewColumn
	{
		private KeyImageCollection m_items = new KeyImageCollection();

		/// <summary>
		/// Creates a new column
		/// </summary>
		public DataGridViewKeyImageComboBoxColumn()
			: base(new DataGridViewKeyImageComboBoxCell<T>())
		{
		}

		/// <summary>
		/// The keys and their images, in the order of the drop-down list
		/// </summary>
		[Browsable(false)]
		public KeyImageCollection Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// Copies the column with its items
		/// </summary>
		public override object Clone()
		{
			DataGridViewKeyImageComboBoxColumn<T> column = (DataGridViewKeyImageComboBoxColumn<T>)base.Clone();
			column.m_items = new KeyImageCollection();
			column.m_items.AddRange(m_items);
			return column;
		}

		/// <summary>
		/// Keys with their images
		/// </summary>
		public class KeyImageCollection
		{
			private readonly List<KeyValuePair<T, Image>> m_list = new List<KeyValuePair<T, Image>>();

			/// <summary>
			/// Removes all keys
			/// </summary>
			public void Clear()
			{
				m_list.Clear();
			}

			/// <summary>
			/// Adds a key with its image
			/// </summary>
			public void Add(T key, Image image)
			{
				m_list.Add(new KeyValuePair<T, Image>(key, image));
			}

			internal void AddRange(KeyImageCollection other)
			{
				m_list.AddRange(other.m_list);
			}

			internal IList<KeyValuePair<T, Image>> List
			{
				get { return m_list; }
			}

			/// <summary>
			/// The image of a key, null when the key has none
			/// </summary>
			internal Image GetImage(object key)
			{
				foreach (KeyValuePair<T, Image> kv in m_list)
				{
					if (key != null && key.Equals(kv.Key))
						return kv.Value;
				}
				return null;
			}
		}
	}

	/// <summary>
	/// A cell of DataGridViewKeyImageComboBoxColumn: its value is a key, drawn as the key's
	/// image; a key without an image draws nothing.
	/// </summary>
	/// <typeparam name="T">The type of the keys</typeparam>
	public class DataGridViewKeyImageComboBoxCell<T> : DataGridViewCell
	{
		public override Type ValueType
		{
			get { return typeof(T); }
		}

		public override Type FormattedValueType
		{
			get { return typeof(string); }
		}

		public override Type EditType
		{
			get { return typeof(KeyImageComboBoxEditingControl<T>); }
		}

		internal DataGridViewKeyImageComboBoxColumn<T>.KeyImageCollection Items
		{
			get
			{
				DataGridViewKeyImageComboBoxColumn<T> column = OwningColumn as DataGridViewKeyImageComboBoxColumn<T>;
				return column == null ? null : column.Items;
			}
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			return value == null ? "" : value.ToString();
		}

		/// <summary>
		/// Turns the text of a key back into the key
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			string text = formattedValue == null ? "" : formattedValue.ToString();
			if (Items != null)
			{
				foreach (KeyValuePair<T, Image> kv in Items.List)
				{
					if (kv.Key != null && kv.Key.ToString() == text)
						return kv.Key;
				}
			}
			return null;
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			KeyImageComboBoxEditingControl<T> combo = DataGridView.EditingControl as KeyImageComboBoxEditingControl<T>;
			if (combo == null)
				return;
			combo.Items.Clear();
			if (Items != null)
			{
				foreach (KeyValuePair<T, Image> kv in Items.List)
				{
					combo.Items.Add(kv.Key);
				}
			}
			combo.Images = Items;
			object value = GetValue(rowIndex);
			combo.SelectedItem = value;
		}

		/// <summary>
		/// Drops the drop-down list when the edit ends: Mono's grid keeps its editing control, over the
		/// cell and for the next cell's edit, until the cell drops it, as Mono's own combo box cell does
		/// </summary>
		public override void DetachEditingControl()
		{
			base.DetachEditingControl();
			PropertyInfo editingControl = typeof(DataGridView).GetProperty("EditingControlInternal", BindingFlags.NonPublic | BindingFlags.Instance);
			if (DataGridView != null && DataGridView.EditingControl is KeyImageComboBoxEditingControl<T> && editingControl != null)
				editingControl.SetValue(DataGridView, null, null);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if ((paintParts & DataGridViewPaintParts.Background) != 0)
			{
				bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
				using (Brush b = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
				{
					graphics.FillRectangle(b, cellBounds);
				}
			}
			if ((paintParts & DataGridViewPaintParts.Border) != 0)
				PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
			Image image = Items == null ? null : Items.GetImage(value);
			if (image != null && (paintParts & DataGridViewPaintParts.ContentForeground) != 0)
			{
				graphics.DrawImage(image, cellBounds.X + (cellBounds.Width - image.Width) / 2,
					cellBounds.Y + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
			}
		}
	}

	/// <summary>
	/// The drop-down list that edits a key image cell: it lists the keys, each drawn as its image
	/// followed by its name.
	/// </summary>
	internal class KeyImageComboBoxEditingControl<T> : ComboBox, IDataGridViewEditingControl
	{
		private DataGridView m_grid;
		private int m_rowIndex;
		private bool m_valueChanged;
		internal DataGridViewKeyImageComboBoxColumn<T>.KeyImageCollection Images;

		public KeyImageComboBoxEditingControl()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			TabStop = false;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				object key = Items[e.Index];
				Image image = Images == null ? null : Images.GetImage(key);
				int x = e.Bounds.X + 2;
				if (image != null)
				{
					int h = Math.Min(image.Height, e.Bounds.Height);
					int w = image.Width * h / image.Height;
					e.Graphics.DrawImage(image, x, e.Bounds.Y + (e.Bounds.Height - h) / 2, w, h);
					x += w + 4;
				}
				TextRenderer.DrawText(e.Graphics, key.ToString(), e.Font,
					new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			}
			e.DrawFocusRectangle();
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (m_grid != null && SelectedIndex >= 0)
			{
				m_valueChanged = true;
				m_grid.NotifyCurrentCellDirty(true);
			}
		}

		public DataGridView EditingControlDataGridView
		{
			get { return m_grid; }
			set { m_grid = value; }
		}

		public object EditingControlFormattedValue
		{
			get { return SelectedItem == null ? "" : SelectedItem.ToString(); }
			set
			{
				string text = value == null ? "" : value.ToString();
				for (int i = 0; i < Items.Count; i++)
				{
					if (Items[i].ToString() == text)
						SelectedIndex = i;
				}
			}
		}

		public int EditingControlRowIndex
		{
			get { return m_rowIndex; }
			set { m_rowIndex = value; }
		}

		public bool EditingControlValueChanged
		{
			get { return m_valueChanged; }
			set { m_valueChanged = value; }
		}

		public Cursor EditingPanelCursor
		{
			get { return Cursors.Default; }
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
			BackColor = dataGridViewCellStyle.BackColor;
			ForeColor = dataGridViewCellStyle.ForeColor;
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
			}
			return !dataGridViewWantsInputKey;
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}
	}
}
