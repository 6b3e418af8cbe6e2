using System;
using System.Windows.Forms;
using System.Drawing;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Press, drag and release draw a rectangle-shaped element; Shift makes it a square (or a
    /// circle).
    /// </summary>
    public abstract class RectDrawTool : GraDrawTool
    {
        #region 成员变量
        RectGra rectGra;
        Point ptStart;
        Point ptPre;
        #endregion

        #region 构造函数
        protected RectDrawTool()
        {
            toolCursor = Cursors.Cross;
        }
        #endregion

        #region 方法
        protected abstract RectGra CreateRectGra(Rectangle rect);

        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = GetRoundPoint(new Point(e.X, e.Y));
            ptPre = ptStart;
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            rectGra = CreateRectGra(new Rectangle(pt, new Size(0, 0)));
            Canvas.Instance.AddGra(rectGra);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptEnd = GetRoundPoint(new Point(e.X, e.Y));
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ptEnd = RegularEndPt(ptStart, ptEnd);
            }
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;

            MainView view = Canvas.Instance.MainView;
            rectGra.Rect = CreateValidRect(view.ConvertViewToCanvasPt(ptStart),
                view.ConvertViewToCanvasPt(ptEnd));
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;
        }
        #endregion
    }

    public class FrameRectDrawTool : RectDrawTool
    {
        public override GraDrawType Type
        {
            get { return GraDrawType.FrameRect; }
        }

        protected override RectGra CreateRectGra(Rectangle rect)
        {
            return new RectGra(DrawEnvMgr.Instance.Pen, DrawEnvMgr.Instance.Brush, GraDrawMode.Frame, rect);
        }
    }

    public class FillRectDrawTool : RectDrawTool
    {
        public override GraDrawType Type
        {
            get { return GraDrawType.FillRect; }
        }

        protected override RectGra CreateRectGra(Rectangle rect)
        {
            return new RectGra(DrawEnvMgr.Instance.Pen, DrawEnvMgr.Instance.Brush, GraDrawMode.Fill, rect);
        }
    }

    public class FrameEllipseDrawTool : RectDrawTool
    {
        public override GraDrawType Type
        {
            get { return GraDrawType.FrameEllipse; }
        }

        protected override RectGra CreateRectGra(Rectangle rect)
        {
            return new EllipseGra(DrawEnvMgr.Instance.Pen, DrawEnvMgr.Instance.Brush, GraDrawMode.Frame, rect);
        }
    }

    public class FillEllipseDrawTool : RectDrawTool
    {
        public override GraDrawType Type
        {
            get { return GraDrawType.FillEllipse; }
        }

        protected override RectGra CreateRectGra(Rectangle rect)
        {
            return new EllipseGra(DrawEnvMgr.Instance.Pen, DrawEnvMgr.Instance.Brush, GraDrawMode.Fill, rect);
        }
    }
}
