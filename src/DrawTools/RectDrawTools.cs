/*
 * A tool in this file adds an element of zero size to the canvas when the mouse is pressed. Each
 * move then only replaces the element's rectangle and repaints, so the shape is already in the
 * element list, and can be undone, while it is being dragged. Points are snapped on the view grid
 * and kept in view coordinates. They are turned into canvas points on every move, so the current
 * zoom and scroll always apply. The four subclasses differ only in the type, mode and shape they
 * pass to the base constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Press, drag and release draw a rectangle or an ellipse, framed with the current pen or
    /// filled with the current brush; Shift makes it a square or a circle.
    /// </summary>
    public abstract class RectDrawTool : GraDrawTool
    {
        #region 成员变量
        GraDrawType type;
        GraDrawMode mode;
        bool isEllipse;
        RectGra rectGra;
        Point ptStart;
        /// <summary>
        /// This is the last snapped end point. A move that snaps to it again is skipped. For
        /// example, with a grid step of 5, (12,7) and (13,8) both become (10,5).
        /// </summary>
        Point ptPre;
        #endregion

        #region 构造函数
        protected RectDrawTool(GraDrawType type, GraDrawMode mode, bool isEllipse)
        {
            this.type = type;
            this.mode = mode;
            this.isEllipse = isEllipse;
            toolCursor = Cursors.Cross;
        }
        #endregion

        #region 属性
        public override GraDrawType Type
        {
            get
            {
                return type;
            }
        }
        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = GetRoundPoint(new Point(e.X, e.Y));
            ptPre = ptStart;
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            Rectangle rect = new Rectangle(pt, new Size(0, 0));
            Pen pen = DrawEnvMgr.Instance.Pen;
            Brush brush = DrawEnvMgr.Instance.Brush;
            if (isEllipse)
                rectGra = new EllipseGra(pen, brush, mode, rect);
            else
                rectGra = new RectGra(pen, brush, mode, rect);
            // AddGra marks the canvas modified and repaints it. A click with no drag therefore
            // still leaves an empty element in the list.
            Canvas.Instance.AddGra(rectGra);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptEnd = GetRoundPoint(new Point(e.X, e.Y));
            // Shift is read on each move, so pressing or releasing it during a drag switches
            // between a free shape and a square at once.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ptEnd = RegularEndPt(ptStart, ptEnd);
            }
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;

            MainView view = Canvas.Instance.MainView;
            // CreateValidRect orders the corners. A start of (50,50) dragged to (20,30) gives X
            // 20, Y 30, width 30, height 20. With Shift, RegularEndPt first makes the end (20,20),
            // which gives a 30 by 30 square at (20,20).
            rectGra.Rect = CreateValidRect(view.ConvertViewToCanvasPt(ptStart),
                view.ConvertViewToCanvasPt(ptEnd));
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing only ends the drag; the element stays as it is.
            isDrawing = false;
        }
        #endregion
    }

    public class FrameRectDrawTool : RectDrawTool
    {
        public FrameRectDrawTool() : base(GraDrawType.FrameRect, GraDrawMode.Frame, false)
        {
        }
    }

    public class FillRectDrawTool : RectDrawTool
    {
        public FillRectDrawTool() : base(GraDrawType.FillRect, GraDrawMode.Fill, false)
        {
        }
    }

    public class FrameEllipseDrawTool : RectDrawTool
    {
        public FrameEllipseDrawTool() : base(GraDrawType.FrameEllipse, GraDrawMode.Frame, true)
        {
        }
    }

    public class FillEllipseDrawTool : RectDrawTool
    {
        public FillEllipseDrawTool() : base(GraDrawType.FillEllipse, GraDrawMode.Fill, true)
        {
        }
    }
}
