using System;
using System.Drawing;

namespace GraEditor.Elements
{
    public enum GraDrawMode
    {
        Frame,
        Fill
    }

    /// <summary>
    /// Rectangle drawn as an outline with the pen (Frame) or filled with the brush (Fill).
    /// </summary>
    public class RectGra : GraElement
    {
        protected GraDrawMode mode;
        protected Rectangle rect;

        public RectGra(Pen pen, Brush brush, GraDrawMode mode, Rectangle rect) : base(pen, brush)
        {
            this.mode = mode;
            this.rect = rect;
        }

        public Rectangle Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        public override void Draw(Graphics g)
        {
            if (mode == GraDrawMode.Frame)
                g.DrawRectangle(PenExt.Pen, rect);
            else
                g.FillRectangle(BrushExt.Brush, rect);
        }
    }

    /// <summary>
    /// The ellipse inside the rectangle, outlined or filled as RectGra.
    /// </summary>
    public class EllipseGra : RectGra
    {
        public EllipseGra(Pen pen, Brush brush, GraDrawMode mode, Rectangle rect)
            : base(pen, brush, mode, rect)
        {
        }

        public override void Draw(Graphics g)
        {
            if (mode == GraDrawMode.Frame)
                g.DrawEllipse(PenExt.Pen, rect);
            else
                g.FillEllipse(BrushExt.Brush, rect);
        }
    }

    /// <summary>
    /// A filled rectangle in the canvas background colour, put over a cut or deleted area.
    /// </summary>
    public class EraseRectGra : RectGra
    {
        public EraseRectGra(Color backColor, Rectangle rect)
            : base(new Pen(backColor), new SolidBrush(backColor), GraDrawMode.Fill, rect)
        {
        }
    }
}
