using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
	/// <summary>
	/// With no class interface generated, COM clients reach these members only through IFontDef.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("A43A3AE2-1D02-42f7-922D-FE0D1F4B88AB")]
	[ProgId("SeldeVik.LabelingSetupGui.Interfaces.Font3")]
	[ComVisible(true)]
	/// <summary>
	/// Defines information about a font. 
	/// </summary>
	public class FontDef : IFontDef
	{
		private int m_color;
		private string m_name;
		private double m_size;
		private FontStyle m_Style;

		/// <summary>
		/// Constructor provides basic initializations.
		/// </summary>
        public FontDef()
        {
            // Name starts as a non-null value. Color and Size start at 0, and Style at
            // FontStyle.Regular.
            Name = "";
        }

		#region IFontDef Members

		/// <summary>
		/// Name of the Font.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Color of the font.
		/// </summary>
		public int Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		/// <summary>
		/// Size (height) of the font.
		/// </summary>
		public double Size
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		/// <summary>
		/// Design variant of the font.  Can be plain, bold, italic or any combination therein.
		/// </summary>
		public FontStyle Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				m_Style = value;
			}
		}

		/// <summary>
		/// Copies all the property values from another FontDef.
		/// </summary>
		/// <param name="inputFontDef">The FontDef from which to copy the property values.</param>
		public void CopyFrom(IFontDef inputFontDef)
		{
            // Equals is not overridden here, so this is a reference check that only skips copying
            // from the same instance. A null argument passes it and throws on the next line.
            if (Equals(inputFontDef))
				return;

			Color = inputFontDef.Color;
			Name = inputFontDef.Name;
			Size = inputFontDef.Size;
			Style = inputFontDef.Style;
		}
		#endregion
	}
}
