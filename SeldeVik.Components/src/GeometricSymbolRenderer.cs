using System.Drawing;
using System.Drawing.Text;

namespace SeldeVik.Components
{
	public class GeometricSymbolRenderer : SymbolRenderer
	{
		public GeometricSymbolRenderer ( PointSymbolParserApi.SymbolDefinition symbol ) : base ( symbol )
		{
		}

		public override Image RenderImage( int imageSize )
		{
			// Geometric symbols always render as a red notice that the type is unsupported.
			Bitmap image = new Bitmap(imageSize, imageSize);

			// Just let the user know that this type of symbol is not supported
			SymbolRenderer.DrawText ( Resources.UnsupportedSymbolType, image, Color.Red, imageSize, imageSize );

			return image;
		}
	}
}
