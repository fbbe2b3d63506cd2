using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace SeldeVik.Components
{
	/// <summary>
	/// SymbolRenderer class attempts to create a bitmap (image) from a
	/// given SymbolDefinition.
	/// </summary>
	public abstract class SymbolRenderer
	{

		/// <summary>
		/// Constructor for SymbolRenderer
		/// </summary>
		/// <param name="symbol"></param>
		public SymbolRenderer (PointSymbolParserApi.SymbolDefinition symbol)
		{
			// Set the symbol definition for this object
			this.m_symbol = symbol;
		}

		/// <summary>
		/// A given SymbolRenderer could represent (render) different types of symbols. The 
		/// sub-class will have to implement this method to return the appropriate image representing
		/// the symbol definition.
		/// </summary>
		/// <param name="imageSize"></param>
		/// <returns></returns>
		public abstract Image RenderImage ( int imageSize);

		/// <summary>
		/// Draw the given text on the provided bitmap 
		/// </summary>
		/// <param name="text"></param>
		/// <param name="bitmap"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		protected static void DrawText ( String text, Bitmap bitmap, Color color, int width, int height )
		{
			// Dangerous stuff ahead. Get on the graphics object you just created. This is pretty messy I think, but they did
			// give us one way or another or doing this.
			Graphics g = Graphics.FromImage(bitmap);

			// First clear the image
			using ( SolidBrush background = new SolidBrush (Color.LightGray) )
				g.FillRectangle ( background, 0, 0, bitmap.Width, bitmap.Height );

			// Set up some quality rendering options for our graphics object
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

			// Build a default font
			Font textFont = new Font("Arial",7);

			// Center our text in the middle of the symbol preview area
			StringFormat sF = new StringFormat();
			sF.Alignment = StringAlignment.Center;
			sF.LineAlignment = StringAlignment.Center;

			// Constrain the drawing to our bounding rectangle
			RectangleF textBoundaries = new RectangleF(0,0,width,height);

			// Draw the text using all the given parameters.
			using ( SolidBrush textBrush = new SolidBrush(color) )
				g.DrawString(text, textFont, textBrush, textBoundaries, sF );

			sF.Dispose();
			textFont.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Factory method to create the correct type of SymbolRenderer based on the 
		/// provided SymbolDefinition
		/// </summary>
		/// <param name="symbol"></param>
		/// <returns></returns>
		public static SymbolRenderer GetRendererForSymbol(PointSymbolParserApi.SymbolDefinition symbol)
		{
			switch ( symbol.typeOfSymbol )
			{
				case PointSymbolParserApi.MTTypeOfSymbol.MTTrueType:
					return new TrueTypeSymbolRenderer ( symbol );
				case PointSymbolParserApi.MTTypeOfSymbol.MTFsm:
					return new FsmSymbolRenderer ( symbol );
				case PointSymbolParserApi.MTTypeOfSymbol.MTGeometric:
					return new GeometricSymbolRenderer ( symbol );
				default:
					throw new ArgumentException ( Resources.UnsupportedSymbolType );
			}
		}

		#region Member variables

		/// <summary>
		/// The symbol definition as defined by the PointSymbolParser
		/// </summary>
		protected PointSymbolParserApi.SymbolDefinition m_symbol;

		#endregion Member variables

	}
}
