using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace SeldeVik.Components
{
	/// <summary>
	/// Summary description for SymbolPicker.
	/// </summary>
	public class SymbolPicker : System.Windows.Forms.ListView
	{
		public SymbolPicker() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Make sure that the control starts up in a disabled state, it doesn't do much without a file in 'Sync Mode'.
			this.Enabled = false;
		}

		[DefaultValue ( 72 )]
		public int SymbolPreviewSize
		{
			get { return m_symbolPreviewSize; } 
			set { m_symbolPreviewSize = value; }
		}

		public string SymbolFileName
		{
			get { return m_symbolFileName; }
			set { m_symbolFileName = value; }
		}

		/// <summary>
		/// This number is one-based. It is -1 when nothing is selected, and a setter value outside
		/// 1 to Items.Count just clears the selection.
		/// </summary>
		public int SelectedSymbolNumber
		{
			get 
			{ 
				if ( this.SelectedIndices.Count == 0 )
				{
					return -1;
				}
				else
				{
					// The list of symbols starts at 1 not 0
					return this.SelectedIndices[0]+1;
				}
			}
			set 
			{ 
				this.SelectedIndices.Clear();
				if ( value > 0 && Items.Count > value - 1 )
				{
					// The list of symbols starts at 1 not 0
					this.SelectedIndices.Add(value - 1);
					this.EnsureVisible ( value - 1 );
					this.Select();
				}
			}
		}

		public ErrorProvider ErrorProvider
		{
			get { return m_errorProvider; }
			set { m_errorProvider = value; }
		}

		public Image SelectedSymbolGlyph
		{
			get
			{
				if ( this.SelectedIndices.Count == 0 )
				{
					return null;
				}
				else
				{
					// Image list entries are added in the same order as the items, so the selected
					// index also indexes the images.
					return this.LargeImageList.Images[this.SelectedIndices[0]];
				}
			}
		}

		public int SymbolsCount
		{
			get
			{
				return this.Items.Count;
			}
		}

		public bool LibraryFunctional
		{
			get
			{
				return m_libraryFunctional;
			}
		}

		public string SymbolParserDllPath
		{
			get
			{
				return m_symbolParserDllPath;
			}
			set
			{
				m_symbolParserDllPath = value;
			}
		}

		/// <summary>
		/// Return a single glyph based on the specified glyph number
		/// </summary>
		public Image GetSingleGlyph ( int glyphNumber, int imageSize )
		{
			// load the symbol defs into memory if this hasn't been done
			if (m_symbolDefs == null || m_symbolDefs.Length == 0)
			{
				// The symbol definitions are loaded lazily, so calling this without a prior Bind
				// still works as long as SymbolFileName is set.
				LoadSymbolDefs ( m_symbolFileName );
			}

			// Make sure that the selected symbol isn't greater than the total number of symbols
			if ( glyphNumber > m_symbolDefs.Length || glyphNumber < 1 )
			{
				throw new SymbolNotFoundException ( Resources.SymbolPicker_SymbolNotFoundInTheLibrary );
			}

			return SymbolRenderer.GetRendererForSymbol ( m_symbolDefs[glyphNumber-1] ).RenderImage(imageSize);
		}

		/// <summary>
		/// This method loads the symbol definitions of the library.
		/// </summary>
		private void LoadSymbolDefs (string fileName)
		{
			// The check is made against the field, even though fileName is what gets opened. Bind
			// passes the field, so the two are the same there.
			if ( m_symbolFileName == null || m_symbolFileName == "")
			{
				throw new ArgumentException ( Resources.SymbolPicker_FilePropertyCannotBeEmpty );
			}

			if ( !File.Exists (fileName) )
			{
				throw new FileNotFoundException ( Resources.SymbolPicker_FileNotFound );
			}

			m_symbolDefs = PointSymbolParserApi.GetSymbolsFromFile(fileName, m_symbolParserDllPath);

			// GetSymbolsFromFile returns null for an empty library, and that case is reported here
			// as a missing symbol.
			if ( m_symbolDefs == null || m_symbolDefs.Length == 0 )
			{
				throw new SymbolNotFoundException (Resources.SymbolPicker_NoSymbolDefs);
			}
		
		}

		/// <summary>
		/// This method loads the symbol definitions of the library.
		/// After the symbol definitions are loaded the symbol glyph
		/// are generated and are stored in our image list. They are
		/// then added to the array of list view items.
		/// </summary>
		public void Bind()
		{
			// By default the library is not functional
			m_libraryFunctional = false;

			// Clear anything that is in the preview area
			this.Items.Clear();
			
			// Any exception thrown here leaves the control cleared and LibraryFunctional false.
			LoadSymbolDefs ( m_symbolFileName );

			// We need to create a new image list everytime we re-bind, and the old one is disposed
			if ( LargeImageList != null )
			{
				LargeImageList.Dispose();
			}
			LargeImageList = new ImageList();

			// Set the image size to the preview size
			LargeImageList.ImageSize = new System.Drawing.Size ( m_symbolPreviewSize, m_symbolPreviewSize );

			// Instantiate a ListViewItem array that will hold 
			// all the symbols (as images) in the library. Set the length 
			// to the size of our symbol defs array
			ListViewItem[] items = new ListViewItem[m_symbolDefs.Length];
			
			// The loop counter is one-based so that it matches GetSingleGlyph. The same number is
			// used as the image key that each item points to.
			for(int i = 1; i <= m_symbolDefs.Length; i++)
			{
				// Render the image for preview
				Image img = GetSingleGlyph ( i , m_symbolPreviewSize );

				// Add the item to the image list
				LargeImageList.Images.Add ( i.ToString(), img );

				// Set up an item for the list view
				string name = "";
				// The display name falls back in order from symbolName to fsmSymbolName, then to
				// the bitmap file name, and finally to the symbol number.
				string symbolName = m_symbolDefs[i-1].symbolName;
				if ( symbolName == null || symbolName.Length == 0 )
				{
					// use the fsm symbol if there is no name.
					symbolName = m_symbolDefs[i-1].fsmSymbolName;
				}

				if ( symbolName != null && symbolName.Length > 0 )
				{
					name = symbolName;
				}
				else
				{
					String bitmapFileName = m_symbolDefs[i-1].bitmapFilename;
					if ( bitmapFileName != null && bitmapFileName.Length > 0 )
					{
						name = Path.GetFileNameWithoutExtension(bitmapFileName);
						if ( name == null || name.Length == 0 )
						{
							name = i.ToString();
						}
					}
					else
					{
						name = i.ToString();
					}
				}

				items[i-1] = new ListViewItem ( name, i.ToString() );
			}

			// Add the generated list view items, all of them in one shot.
			this.Items.AddRange( items );

			// Set up our list view
			this.Alignment = ListViewAlignment.SnapToGrid;
			this.AllowColumnReorder = false;
			this.MultiSelect = false;
			// Each tile gets 10 pixels of padding around the preview. For a 72-pixel preview the
			// tile is 82 by 82.
			this.TileSize = new Size ( m_symbolPreviewSize + 10, m_symbolPreviewSize + 10 );
			// We want tiles
			this.View = View.Tile;

			// The library is now functional
			m_libraryFunctional = true;

			// Make sure that the control is enabled if we have bound successfully.
			this.Enabled = true;
		}

		/// <summary>
		/// Draw the list view items
		/// </summary>
		private void SymbolPicker_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			// Check to see if the control is enabled
			if ( !this.Enabled )
			{
				// A disabled control draws nothing at all, not even its background.
				return;
			}

			e.DrawBackground();

			// Tile view draws from LargeImageList; Mono's Item.ImageList gives the small list there.
			Image img = this.LargeImageList.Images[e.Item.ImageKey];
			if (img != null)
			{
				e.Graphics.DrawImage(img, e.Bounds.Left, e.Bounds.Top, img.Width, img.Height);
				if ( e.Item.Selected )
				{
					e.Graphics.DrawRectangle(Pens.Navy, e.Bounds.Left, e.Bounds.Top, img.Width, img.Height);
					using ( SolidBrush selection = new SolidBrush(Color.FromArgb(100,Color.Navy)) )
						e.Graphics.FillRectangle(selection, e.Bounds.Left, e.Bounds.Top, img.Width, img.Height );
				}
			}
			else
			{
				if ( e.Item.Selected )
				{
					using ( SolidBrush selection = new SolidBrush(Color.FromArgb(100,Color.Navy)) )
						e.Graphics.FillRectangle(selection, e.Bounds );
				}
			}
		}

		// Used to track the use of these resources
		#region Declarations

		// components holds component objects that live within this control
		private System.ComponentModel.IContainer components;

		// These are accessible from a number of places
		private string m_symbolFileName;
		private ErrorProvider m_errorProvider;
		private bool m_libraryFunctional;
		private PointSymbolParserApi.SymbolDefinition[] m_symbolDefs;
		private string m_symbolParserDllPath;
		private int m_symbolPreviewSize = 72;
		#endregion Declarations

		// Dispose of our object
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Check to see if the object is there
				if( components != null )
				{
					// If it is get rid of it.
					components.Dispose();
				}
				if ( LargeImageList != null )
				{
					LargeImageList.Dispose();
				}
			}
			// Let the base object have a go
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SymbolPicker
			//
			this.OwnerDraw = true;
			this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.SymbolPicker_DrawItem);
			this.ResumeLayout(false);

		}
		#endregion Windows Forms Designer generated code
	}
}
