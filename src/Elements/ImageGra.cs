/*
 * Both of these elements are built with no pen. ImageGra has no brush either, and TextGra has only
 * the brush it is given. Each keeps the bitmap, font and brush it receives rather than copies of
 * them.
 */
using System;
using System.Drawing;

namespace GraEditor.Elements
{
    /// <summary>
    /// An image stretched into its rectangle.
    /// </summary>
    public class ImageGra : GraElement
    {
        private Bitmap bmp;
        private Rectangle rect;

        public ImageGra(Bitmap bmp, Rectangle rect) : base(null, null)
        {
            // Paste passes SelectDrawTool's copied image itself, so every paste of one copy shares
            // that bitmap.
            this.bmp = bmp;
            this.rect = rect;
        }

        public override void Draw(Graphics g)
        {
            g.DrawImage(bmp, rect);
        }
    }

    /// <summary>
    /// Text wrapped inside its rectangle.
    /// </summary>
    public class TextGra : GraElement
    {
        private string text;
        private Font font;
        private Rectangle rect;

        public TextGra(string text, Font font, Brush brush, Rectangle rect) : base(null, brush)
        {
            this.text = text;
            this.font = font;
            this.rect = rect;
        }

        public override void Draw(Graphics g)
        {
            // DrawString wraps the text at the rectangle's width.
            g.DrawString(text, font, BrushExt.Brush, rect);
        }
    }
}
