/*
 * Maps ground coordinates into a screen rectangle. The constructor copies the ground bounds and
 * shrinks the screen size by 20-pixel margins. It then widens flat bounds and derives a separate
 * scale per axis, so the aspect ratio is not kept.
 */
using System.Drawing;
using Safe.FMEObjects;

namespace DataInspector
{
	public class ViewPort
	{
		private double groundMinX_;
		private double groundMaxX_;
		private double groundMinY_;
		private double groundMaxY_;
		private double groundWidth_;
		private double groundHeight_;

		private int screenWidth_;
		private int screenHeight_;

		int heightOffset = 20;
		int widthOffset = 20;

		private double scaleFactorX_;
		private double scaleFactorY_;

		private int offsetX = 10;
		private int offsetY = 10;

		public ViewPort (Rectangle screenRectangle, IFMEORectangle groundRectangle)
		{
			groundMinX_ = groundRectangle.MinX;
			groundMaxX_ = groundRectangle.MaxX;
			groundMinY_ = groundRectangle.MinY;
			groundMaxY_ = groundRectangle.MaxY;

			// With the 10-pixel offsets this leaves 10 pixels on each side, e.g. a 400-wide screen
			// gives 380 drawable pixels, spanning x 10 to 390.
			screenWidth_ = screenRectangle.Width - widthOffset;
			screenHeight_ = screenRectangle.Height - heightOffset;

			// Must run before CalculateScaleFactor, which divides by the adjusted width and
			// height.
			AdjustGroundDimensions();
			CalculateScaleFactor();
		}

		private void CalculateScaleFactor ()
		{
			scaleFactorX_ = screenWidth_ / groundWidth_;
			scaleFactorY_ = screenHeight_ / groundHeight_;
		}

		private void AdjustGroundDimensions ()
		{
			groundWidth_ = groundMaxX_ - groundMinX_;
			groundHeight_ = groundMaxY_ - groundMinY_;

			// A single point becomes a 1x1 square centred on it; a zero extent on one axis gets 5%
			// of the other, e.g. height 200 gives width 10, added as 5 on each side.
			if (groundWidth_ == 0.0 && groundHeight_ == 0.0)
			{
				groundMinX_ -= 0.5;
				groundMinY_ -= 0.5;
				groundMaxX_ += 0.5;
				groundMaxY_ += 0.5;
				groundWidth_ = 1;
				groundHeight_ = 1;
			}
			else if (groundWidth_ == 0)
			{
				groundWidth_ = (groundHeight_ * 5.0 / 100.0);
				groundMinX_ -= groundWidth_ / 2.0;
				groundMaxX_ += groundWidth_ / 2.0;
			}
			else if (groundHeight_ == 0)
			{
				groundHeight_ = (groundWidth_ * 5.0 / 100.0);
				groundMinY_ -= groundHeight_ / 2.0;
				groundMaxY_ += groundHeight_ / 2.0;
			}
		}
		public int GroundToScreenX (double groundX)
		{
			double xPos = (groundX - groundMinX_) * scaleFactorX_;
			// With min 100 and scale 2, ground 150 maps to 100 plus 10, giving 110; the cast
			// truncates toward zero.
			return (int)xPos + offsetX;
		}

		public int GroundToScreenY (double groundY)
		{
			double yPos = (groundY - groundMinY_) * scaleFactorY_;
			// Y is flipped: groundMinY lands at screenHeight_ + 10 (bottom) and groundMaxY lands
			// at 10 (top).
			return screenHeight_ - (int)yPos + offsetY;
		}

		public double MinGroundX
		{
			get
			{
				return groundMinX_;
			}
		}

		public double MaxGroundX
		{
			get
			{
				return groundMaxX_;
			}
		}

		public double MinGroundY
		{
			get
			{
				return groundMinY_;
			}
		}

		public double MaxGroundY
		{
			get
			{
				return groundMaxY_;
			}
		}

		public double ScaleFactorX
		{
			get
			{
				return scaleFactorX_;
			}
		}

		public double ScaleFactorY
		{
			get
			{
				return scaleFactorY_;
			}
		}
	}
}
