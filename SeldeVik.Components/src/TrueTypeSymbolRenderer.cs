using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Text;

namespace SeldeVik.Components
{
	/// <summary>
	/// Renders one or more TrueType glyphs, each with its own font and colour, layered at the same
	/// origin.
	/// </summary>
	public class TrueTypeSymbolRenderer : SymbolRenderer
	{
		/// <summary>
		/// Constructor for TrueTypeSymbolRenderer
		/// </summary>
		/// <param name="symbol"></param>
		public TrueTypeSymbolRenderer ( PointSymbolParserApi.SymbolDefinition symbol ) : base ( symbol )
		{
		}

		/// <summary>
		/// Render the instance of the TrueTypeSymbolDefinition as a bitmap picture.
		/// </summary>
		/// <param name="imageSize"></param>
		/// <returns></returns>
		public override Image RenderImage( int imageSize )
		{
			// On any ArgumentException or missing font, the whole preview is replaced with red
			// error text.
			Bitmap image = new Bitmap ( imageSize, imageSize);

			// Set up the rectangle that will bound the images
			RectangleF imageBoundaries;
			imageBoundaries = new RectangleF ( 0, 0, imageSize, imageSize );
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.FormatFlags = StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap;
			Graphics g = null;

			try
			{
				// Dangerous stuff ahead. Get on the graphics object you just created. This is pretty messy I think, but they did
				// give us one way or another or doing this.
				g = Graphics.FromImage(image);

				// First clear the image
				using ( SolidBrush background = new SolidBrush (Color.LightGray) )
					g.FillRectangle ( background, 0, 0, imageSize, imageSize );

				// Set up some quality rendering options for our graphics object
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.TextRenderingHint = TextRenderingHint.AntiAlias;

				// must convert logical dpi to physical dpi
				float fontSize =  imageSize / g.DpiY * 72.0f;

				// Loop through the glyphs to determine the overall scaling of our images
				string[] glyphTexts = new string[m_symbol.glyphs.Length];
				Font[] fonts = new Font[m_symbol.glyphs.Length];
				Color[] colors = new Color[m_symbol.glyphs.Length];
				float scaleFactor = 1.0f;
				float overallFontDescent = 0.0f;
				int j = 0;
				foreach ( PointSymbolParserApi.GlyphType glyph in m_symbol.glyphs )
				{
					// A glyph with no font of its own inherits the symbol's font.
					String fontName = glyph.trueTypeFilename;
					if ( fontName == null )
					{
						fontName = m_symbol.trueTypeFilename;
					}
					fonts[j] = new Font(fontName, fontSize );
					
					// GDI+ substitutes another font when the requested one is missing, and a name
					// mismatch is how that substitution is detected.
					if ( !fonts[j].Name.Equals( fontName, StringComparison.CurrentCultureIgnoreCase ) )
					{
						throw new SymbolFontNotFoundException ( Resources.SymbolPicker_FontNotFound );
					}


					// The largest descent ratio across all glyphs sets a shared baseline offset
					// for every glyph.
					float thisFontDescent = fonts[j].FontFamily.GetCellDescent(fonts[j].Style) / fonts[j].FontFamily.GetEmHeight(fonts[j].Style);
					if ( thisFontDescent > overallFontDescent )
					{
						overallFontDescent = thisFontDescent;
					}

					byte[] character = new byte[1];
					character[0] = glyph.character;

					// The character byte is decoded as Latin-1, which maps each byte to the code
					// point with the same value.
					glyphTexts[j] = Encoding.GetEncoding("iso-8859-1").GetString(character);

					// Set up the colors
					if ( glyph.color.colormodel == PointSymbolParserApi.ColorModelType.RGB )
					{
						colors[j] = Color.FromArgb(glyph.color.color.rgbcolor.r, glyph.color.color.rgbcolor.g, glyph.color.color.rgbcolor.b);
					}
					else if ( glyph.color.colormodel == PointSymbolParserApi.ColorModelType.CMYK )
					{
						int newr = (int) Math.Round((1 - glyph.color.color.cmykcolor.k) * (1 - glyph.color.color.cmykcolor.c) * 255);
						int newg = (int) Math.Round((1 - glyph.color.color.cmykcolor.k) * (1 - glyph.color.color.cmykcolor.m) * 255);
						int newb = (int) Math.Round((1 - glyph.color.color.cmykcolor.k) * (1 - glyph.color.color.cmykcolor.y) * 255);

						colors[j] = Color.FromArgb ( newr, newg, newb );
					}
					else
					{
						throw new ArgumentException ( Resources.UnsupportedColorModel );
					}

					g.PageUnit = GraphicsUnit.Pixel;
					SizeF glyphImageSize = g.MeasureString ( glyphTexts[j], fonts[j], imageBoundaries.Location, stringFormat ) ;
					// Only glyphs wider than the image shrink the scale, and the narrowest
					// resulting fit wins. A glyph 108 pixels wide in a 72-pixel image gives a
					// factor of 0.667.
					if ( glyphImageSize.Width > imageSize )
					{
						float glyphScalingFactor = (imageSize / glyphImageSize.Width);
						if ( glyphScalingFactor < scaleFactor )
						{
							scaleFactor = glyphScalingFactor;
						}
					}

					j++;
				}

				for (j = 0 ; j < m_symbol.glyphs.Length ; j++ )
				{
					Font font;

					if ( scaleFactor < 1 )
					{
						font = new Font ( fonts[j].FontFamily, fontSize * scaleFactor );
					}
					else
					{
						font = fonts[j];
					}

					// Each glyph is shifted down by the descent fraction of the image size. A
					// descent of 0.2 in a 72-pixel image gives 15 pixels.
					int glyphBottom = (int) Math.Ceiling(imageSize * overallFontDescent);

					Point point = new Point ( 0, glyphBottom );

					using ( SolidBrush brush = new SolidBrush(colors[j]) )
						g.DrawString(glyphTexts[j], font, brush, point, stringFormat);
					if ( font != fonts[j] )
					{
						font.Dispose();
					}
					fonts[j].Dispose();
				}

			}
			catch ( ArgumentException )
			{
				SymbolRenderer.DrawText ( Resources.CouldNotRenderGlyph, image, Color.Red, imageSize, imageSize );
			}
			catch ( SymbolFontNotFoundException )
			{
				SymbolRenderer.DrawText ( Resources.CouldNotRenderGlyph, image, Color.Red, imageSize, imageSize );
			}
			finally
			{
				if ( g != null )
				{
					g.Dispose();
				}
				stringFormat.Dispose();
			}

			return image;
		}
	}
}
