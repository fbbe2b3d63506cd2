using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SeldeVik.Components
{
    /// <summary>
    /// A picture box whose image is drawn dimmed (grey and faint) while the control is disabled
    /// </summary>
    public class DimmedImage : PictureBox
    {
        /// <summary>
        /// Turns colours to grey at 40% opacity.
        /// </summary>
        private static readonly ColorMatrix s_dimMatrix = new ColorMatrix(new float[][] {
            new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
            new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
            new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
            new float[] { 0, 0, 0, 0.4f, 0 },
            new float[] { 0, 0, 0, 0, 1 } });

        /// <summary>
        /// Draws the image dimmed while disabled, as the picture box itself would place it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (Enabled || Image == null)
            {
                base.OnPaint(pe);
                return;
            }
            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(s_dimMatrix);
                Rectangle r = GetImageRectangle();
                pe.Graphics.DrawImage(Image, r, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
            }
        }

        /// <summary>
        /// Repaints when the control is enabled or disabled.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        private Rectangle GetImageRectangle()
        {
            Rectangle client = ClientRectangle;
            Size s = Image.Size;
            switch (SizeMode)
            {
                case PictureBoxSizeMode.StretchImage:
                    return client;
                case PictureBoxSizeMode.CenterImage:
                    return new Rectangle((client.Width - s.Width) / 2, (client.Height - s.Height) / 2, s.Width, s.Height);
                case PictureBoxSizeMode.Zoom:
                    float scale = Math.Min((float)client.Width / s.Width, (float)client.Height / s.Height);
                    int w = (int)(s.Width * scale);
                    int h = (int)(s.Height * scale);
                    return new Rectangle((client.Width - w) / 2, (client.Height - h) / 2, w, h);
                default:
                    return new Rectangle(Point.Empty, s);
            }
        }
    }
}
