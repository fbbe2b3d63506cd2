using System.Drawing;
using System.Windows.Forms;

namespace SeldeVik.Common
{
    /// <summary>
    /// A list view sub item that shows an image instead of text; the owner drawn
    /// list view calls <code>DoDraw</code> from its DrawSubItem handler.
    /// </summary>
    public class ImageListViewSubItem : ListViewItem.ListViewSubItem
    {
        private Image m_image;

        /// <summary>
        /// Creates a new sub item showing an image
        /// </summary>
        /// <param name="image">The image</param>
        public ImageListViewSubItem(Image image)
        {
            m_image = image;
        }

        /// <summary>
        /// Gets or sets the image shown
        /// </summary>
        public Image MyImage
        {
            get { return m_image; }
            set { m_image = value; }
        }

        /// <summary>
        /// Draws the background, with the selection highlight, and the image centred
        /// in the sub item's bounds, scaled down when it does not fit.
        /// </summary>
        /// <param name="e">The arguments of the DrawSubItem event</param>
        public void DoDraw(DrawListViewSubItemEventArgs e)
        {
            bool selected = e.Item.Selected;
            using (Brush b = new SolidBrush(selected ? SystemColors.Highlight : e.Item.ListView.BackColor))
            {
                e.Graphics.FillRectangle(b, e.Bounds);
            }
            if (m_image == null)
                return;
            Rectangle r = e.Bounds;
            float scale = System.Math.Min(1f, System.Math.Min((float)r.Width / m_image.Width, (float)r.Height / m_image.Height));
            int w = (int)(m_image.Width * scale);
            int h = (int)(m_image.Height * scale);
            e.Graphics.DrawImage(m_image, r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
        }
    }
}
