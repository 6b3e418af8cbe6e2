/*
 * Lets the user drag out a straight line with the current pen. Mouse down adds a LineGra whose two
 * ends are the press point in canvas coordinates, and each move sets its end point. Mouse up only
 * clears the drawing flag, since the element is already on the canvas.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class LineDrawTool : GraDrawTool
    {
        #region 成员变量
        LineGra lineGra;
        Point ptStart;
        Point ptPre;
        #endregion

        #region 构造函数
        public LineDrawTool()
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
                return GraDrawType.Line;
            }
        }

        public override string Tip
        {
            get
            {
                return "按下“shift'键绘制水平或垂直线";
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

            lineGra = new LineGra(DrawEnvMgr.Instance.Pen, ptEnd, ptEnd);
            Canvas.Instance.AddGra(lineGra);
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
                // Shift keeps the larger offset from the press point and flattens the other, with
                // ties going vertical. From (50,50) to (52,80), altX is 2 and altY is 30, so X
                // becomes 50 and the line is vertical.
                if (altY >= altX)
                    ptEnd.X = ptStart.X;
                else
                    ptEnd.Y = ptStart.Y;
            }
            // The comparison uses view points, so a move that rounds to the same point causes no
            // update.
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;
            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEnd);
            lineGra.EndPt = ptEnd;
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;
           
        }
        #endregion
    }
}
