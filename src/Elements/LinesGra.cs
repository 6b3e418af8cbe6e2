using System;
using System.Drawing;

namespace GraEditor.Elements
{
    /// <summary>
    /// Polyline through its points; a single point draws nothing.
    /// </summary>
    public class LinesGra : GraElement
    {
        private Point[] pts;

        public LinesGra(Pen pen, Point[] pts) : base(pen, null)
        {
            this.pts = pts;
        }

        public Point[] Pts
        {
            get { return pts; }
            set { pts = value; }
        }

        public override void Draw(Graphics g)
        {
            if (pts.Length > 1)
                g.DrawLines(PenExt.Pen, pts);
        }
    }

    /// <summary>
    /// A pencil stroke.
    /// </summary>
    public class FreehandLinesGra : LinesGra
    {
        public FreehandLinesGra(Pen pen, Point[] pts) : base(pen, pts)
        {
        }
    }

    /// <summary>
    /// An eraser stroke; its pen has the canvas background colour.
    /// </summary>
    public class EraseLinesGra : LinesGra
    {
        public EraseLinesGra(Pen pen, Point[] pts) : base(pen, pts)
        {
        }
    }
}
