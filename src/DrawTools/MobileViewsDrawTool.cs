/*
 * Pans the main view by dragging. Mouse down records the press point and swaps in a slightly
 * smaller cursor. While the left button is held, each mouse move more than 30 pixels from the
 * press point on an axis steps that axis's scroll value by 10, clamped to 0 and the maximum. Mouse
 * up restores the tool cursor. Scrolling happens per move event, so holding the mouse still stops
 * it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Drawing2D;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class MobileViewsDrawTool : GraDrawTool
    {
        #region 成员变量
        Point ptStart;
        Point ptPre;
        /// <summary>
        /// Both cursors come from the same resource, at 64 and 60 pixels; the 60-pixel one is shown
        /// only while the button is down.
        /// </summary>
        private Bitmap cursorBmp64 = new Bitmap(Properties.Resources.hand_48, new Size(64, 64));
        private Bitmap cursorBmp56 = new Bitmap(Properties.Resources.hand_48, new Size(60, 60));
        private Cursor cursor56;
        #endregion

        #region 构造函数
        public MobileViewsDrawTool()
        {
            toolCursor = new Cursor(cursorBmp64.GetHicon());
            cursor56 = new Cursor(cursorBmp56.GetHicon());
        }
        #endregion

        #region 属性
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.MobileViews;
            }
        }

        public override string Tip
        {
            get
            {
                return "按下左键移动视图";
            }
        }
        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = new Point(e.X, e.Y);
            ptStart = GetRoundPoint(ptStart);
            ptPre = ptStart;

            Canvas.Instance.MainView.Cursor = cursor56;
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptEnd = new Point(e.X, e.Y);
            ptEnd = GetRoundPoint(ptEnd);
            // Offsets within 30 pixels on an axis leave that axis unscrolled, and a farther offset
            // does not scroll faster: every qualifying move steps by exactly 10.
            int clickDis = 30;//点击边界范围宽度
            int wheelDelta = 10;//滚动的转速

            if (e.Button == MouseButtons.Left)//如果是左键点击拖动则移动视图位置，起始点所在
            {
                // A pointer more than 30 above the press point raises the vertical value. With
                // press Y 200 and pointer Y 160, 200 > 190, so the value grows by 10, or is set to
                // Maximum if adding 10 would not stay below it.
                if (ptStart.Y > ptEnd.Y + clickDis)//起点在下方时要把视图向下滚动
                {
                    //向下滚动
                    if (Canvas.Instance.MainView.VerticalScroll.Value + wheelDelta
                        < Canvas.Instance.MainView.VerticalScroll.Maximum)
                    {
                        Canvas.Instance.MainView.VerticalScroll.Value += wheelDelta;
                    }
                    else
                    {
                        Canvas.Instance.MainView.VerticalScroll.Value = Canvas.Instance.MainView.VerticalScroll.Maximum;
                    }
                }
                else if (ptStart.Y < ptEnd.Y - clickDis)
                {
                    // A step that would reach 0 or below sets 0 instead; at value 6 the next step
                    // sets 0.
                    if (Canvas.Instance.MainView.VerticalScroll.Value - wheelDelta > 0)
                    {
                        Canvas.Instance.MainView.VerticalScroll.Value -= wheelDelta;
                    }
                    else
                    {
                        Canvas.Instance.MainView.VerticalScroll.Value = 0;
                    }
                }

                // The same rule applies horizontally: a pointer more than 30 left of the press
                // point raises the value, and more than 30 right lowers it.
                if (ptStart.X > ptEnd.X + clickDis)//起点在右方时要把视图向右滚动
                {
                    //向右滚动
                    if (Canvas.Instance.MainView.HorizontalScroll.Value + wheelDelta
                        < Canvas.Instance.MainView.HorizontalScroll.Maximum)
                    {
                        Canvas.Instance.MainView.HorizontalScroll.Value += wheelDelta;
                    }
                    else
                    {
                        Canvas.Instance.MainView.HorizontalScroll.Value = Canvas.Instance.MainView.HorizontalScroll.Maximum;
                    }
                }
                else if (ptStart.X < ptEnd.X - clickDis)
                {
                    if (Canvas.Instance.MainView.HorizontalScroll.Value - wheelDelta > 0)
                    {
                        Canvas.Instance.MainView.HorizontalScroll.Value -= wheelDelta;
                    }
                    else
                    {
                        Canvas.Instance.MainView.HorizontalScroll.Value = 0;
                    }
                }
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;
            Canvas.Instance.MainView.Cursor = toolCursor;
        }
        #endregion
    }
}
