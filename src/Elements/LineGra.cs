using System;
using System.Drawing;

namespace GraEditor.Elements
{
    /// <summary>
    /// Straight line from a start point to an end point that the line tool moves.
    /// </summary>
    public class LineGra : GraElement
    {
        private Point startPt;
        private Point endPt;

        public LineGra(Pen pen, Point start, Point end) : base(pen, null)
        {
            startPt = start;
            endPt = end;
        }

        public Point EndPt
        {
            get { return endPt; }
            set { endPt = value; }
        }

        public override void Draw(Graphics g)
        {
            g.DrawLine(PenExt.Pen, startPt, endPt);
        }
    }

    /// <summary>
    /// A line whose own pen carries the arrow cap that ArrowDrawTool sets.
    /// </summary>
    public class ArrowGra : LineGra
    {
        public ArrowGra(Pen pen, Point start, Point end) : base(pen, start, end)
        {
        }
    }
}
