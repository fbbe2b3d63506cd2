using System;
using System.Windows.Forms;

namespace SeldeVik.Components
{
	/// <summary>
	/// When you change a cursor for something, forget to change it back. Your users hate that!
	/// Use this class to automatically set the cursor back when it goes out of scope.
	/// </summary>
	public class SmartCursor : IDisposable
	{
		private Cursor m_oldCursor;
		private Control m_owner;

		/// <summary>
		/// Saves the owner's current cursor so it can be put back later.
		/// </summary>
		public SmartCursor ( Control owner,  Cursor cursor)
		{
			// Save the old cursor
			this.m_owner = owner;
			this.m_oldCursor = m_owner.Cursor;

			// Set the new cursor
			m_owner.Cursor = cursor;
		}

		/// <summary>
		/// Restores the saved cursor; a using block calls it when the object goes out of scope.
		/// </summary>
		public void Dispose()
		{
			// Set the cursor back
			m_owner.Cursor = m_oldCursor;
		}
	}
}
