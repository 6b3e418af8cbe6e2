/*
 * Lets the user drag out an arrow. Mouse down creates an arrow element with both ends at the press
 * point and adds it to the canvas right away. Each move then drags the element's end point, and
 * mouse up only ends the drag. Mouse positions are taken in view coordinates, passed through
 * GetRoundPoint, and converted to canvas coordinates before they reach the element.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Drawing2D;
using GraEditor.Elements;
using System.Drawing.Imaging;

namespace GraEditor.DrawTools
{
    public class ArrowDrawTool : GraDrawTool
    {
        #region 成员变量
        ArrowGra arrowGra;
        /// <summary>
        /// Press point in view coordinates; the Shift constraint compares the pointer against it,
        /// so it is kept unconverted.
        /// </summary>
        Point ptStart;
        /// <summary>
        /// Last end point applied, in view coordinates; a move that yields the same point returns
        /// early without updating the canvas.
        /// </summary>
        Point ptPre;
        #endregion

        #region 构造函数
        public ArrowDrawTool()
        {
            Bitmap bmp = new Bitmap(Properties.Resources.pen, new Size(64, 64));
            toolCursor = new Cursor(bmp.GetHicon());
        }
        #endregion

        #region 属性
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Arrow;
            }
        }

        public override string Tip
        {
            get
            {
                return "按下“shift'键绘制水平或垂箭头";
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
            Point ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            // The 4-by-4 filled cap is set on the pen reached through the new element's PenExt,
            // which is what puts the arrowhead at the end point.
            AdjustableArrowCap custEndCap = new AdjustableArrowCap(4, 4, true);
            arrowGra = new ArrowGra(DrawEnvMgr.Instance.Pen, ptEnd, ptEnd);
            arrowGra.PenExt.Pen.CustomEndCap = custEndCap;
            Canvas.Instance.AddGra(arrowGra);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptEnd = new Point(e.X, e.Y);
            ptEnd = GetRoundPoint(ptEnd);

            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                int altX = Math.Abs(ptEnd.X - ptStart.X);
                int altY = Math.Abs(ptEnd.Y - ptStart.Y);
                // Shift keeps the larger offset and flattens the other, with ties going vertical.
                // From (100,100) to (130,110), altX is 30 and altY is 10, so Y becomes 100 and the
                // arrow is horizontal.
                if (altY >= altX)
                    ptEnd.X = ptStart.X;
                else
                    ptEnd.Y = ptStart.Y;
            }
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;
            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEnd);
            arrowGra.EndPt = ptEnd;
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;

        }
        #endregion
    }
}
