using System.Windows.Forms;

namespace SeldeVik.Components
{
	/// <summary>
	/// When you change a cursor for something, forget to change it back. Your users hate that!
	/// Use this class to automatically set the cursor back when it goes out of scope.
	/// </summary>
	public class SmartCursor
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
		/// The cursor is restored only when the garbage collector finalizes this object, not when
		/// the object goes out of scope, and that happens on the finalizer thread.
		/// </summary>
		~SmartCursor()
		{
			// Set the cursor back
			m_owner.Cursor = m_oldCursor;
		}
	}
}
