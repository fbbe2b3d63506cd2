using System;
using System.Drawing;

namespace SeldeVik.Components
{
	/// <summary>
	/// FsmSymbolRenderer instance is used to render an FSM type point symbol.
	/// </summary>
	public class FsmSymbolRenderer : SymbolRenderer
	{

		/// <summary>
		/// Constructor for FsmSymbolRenderer.
		/// </summary>
		/// <param name="symbol"></param>
		public FsmSymbolRenderer ( PointSymbolParserApi.SymbolDefinition symbol ) : base ( symbol )
		{
		}

		/// <summary>
		/// This method conforms to the delegate signature required as a parameter the the
		/// System.Drawing.Image.GetThumbnail() method
		/// </summary>
		/// <returns></returns>
		public bool ThumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// Renders and instance of an FSM symbol. This method is to be called only after a valid SymbolDefinition 
		/// object has been provided for this instance.
		/// </summary>
		/// <param name="imageSize"></param>
		/// <returns></returns>
		public override Image RenderImage( int imageSize )
		{
			// When the bitmap loads, the loaded image replaces this blank one at the file's own
			// size, not at imageSize.
			Bitmap retImage = new Bitmap ( imageSize, imageSize );

			if ( m_symbol.bitmapFilename != null )
			{
				try
				{
					Bitmap blankImage = retImage;
					retImage = (Bitmap) Bitmap.FromFile ( m_symbol.bitmapFilename ); 
					blankImage.Dispose();
				}
				catch ( System.IO.FileNotFoundException )
				{
					SymbolRenderer.DrawText ( Resources.BitmapNotFound, retImage, Color.Red, imageSize, imageSize ); 
				}
				catch ( Exception )
				{
					SymbolRenderer.DrawText ( Resources.CouldNotRenderGlyph, retImage, Color.Red, imageSize, imageSize );
				}

			}
			else
			{
				string symbolIdentifier = m_symbol.fsmSymbolName;
				// Only an empty name is replaced by the generic label, while a null name is passed
				// to DrawText as it is.
				if ( "".Equals ( symbolIdentifier ) )
				{
					symbolIdentifier = Resources.FsmSymbol;
				}

				SymbolRenderer.DrawText ( symbolIdentifier, retImage, Color.Black, imageSize, imageSize );
			}

			return retImage;
		}
	}
}
