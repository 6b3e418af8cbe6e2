/*
 * Builds a polyline one click at a time. The first press creates a LinesGra in the canvas element
 * list, and later presses append vertices. Moves keep the last list entry as a rubber-band preview
 * point that follows the pointer. Enter, Escape or switching the tool off replaces the preview
 * with the last press point, while a double click only stops drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GraEditor.Elements;
using System.Collections;

namespace GraEditor.DrawTools
{
    public class LinesDrawTool : GraDrawTool
    {
        #region 成员变量
        LinesGra linesGra;
        /// <summary>
        /// Vertices in canvas coordinates. After the first move, the last entry is a preview point
        /// that each move replaces, and each press pushes it down into the fixed vertices.
        /// </summary>
        ArrayList ptList;
        Point ptStart;
        Point ptPre;
        #endregion

        #region 构造函数
        public LinesDrawTool()
        {
            ptList = new ArrayList();
            Bitmap bmp = new Bitmap(Properties.Resources.pen, new Size(64, 64));
            toolCursor = new Cursor(bmp.GetHicon());
        }
        #endregion

        #region 属性
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Lines;
            }
        }

        public override string Tip
        {
            get
            {
                return "双击鼠标左键，完成画线";
            }
        }

        public override bool IsActive
        {
            get
            {
                return base.IsActive;
            }
            // Switching the tool off ends the polyline being drawn, as Enter does.
            set
            {
                base.IsActive = value;
                if (!value)
                    OnKeyUp(new KeyEventArgs(Keys.Return));
            }
        }
        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            ptStart = new Point(e.X, e.Y);
            ptStart = GetRoundPoint(ptStart);
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);
            if (!isDrawing)
            {
                isDrawing = true;
                ptList.Clear();
                ptList.Add(pt);

                linesGra = new LinesGra(DrawEnvMgr.Instance.Pen, new Point[] { pt });
                Canvas.Instance.GraList.Add(linesGra);
                Canvas.Instance.IsModified = true;
            }
            else
            {
                // A press appends without removing the preview, so the point placed by the last
                // move stays as a vertex: [p0, m] becomes [p0, m, p1], and the next move replaces
                // p1.
                ptList.Add(pt);
                Point[] pts = ptList.ToArray(typeof(Point)) as Point[];
                linesGra.Pts = pts;
            }

            Canvas.Instance.Update();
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
                if (altY >= altX)
                    ptEnd.X = ptStart.X;
                else
                    ptEnd.Y = ptStart.Y;
            }
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;
            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEnd); //转换到画布坐标

            // With only the start point in the list nothing is removed, so the first move appends
            // rather than replaces.
            if (ptList.Count > 1) ptList.RemoveAt(ptList.Count - 1);//去除预览点
            ptList.Add(ptEnd);

            Point[] pts = ptList.ToArray(typeof(Point)) as Point[];
            linesGra.Pts = pts;
            Canvas.Instance.Update();

        }

        public override void OnMouseUp(MouseEventArgs e)
        {

        }

        /// <summary>
        /// A double click ends drawing without trimming, so the last preview point stays in the
        /// element.
        /// </summary>
        public override void OnDoubleClick(EventArgs e)
        {
            isDrawing = false;
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            // Escape and Return finish the line the same way: the last entry is swapped for the
            // last press point, converted again from view to canvas coordinates.
            if (isDrawing && (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return))
            {
                isDrawing = false;
                Point ptPre = new Point(ptStart.X, ptStart.Y);
                ptPre = GetRoundPoint(ptPre);
                ptPre = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptPre);

                if (ptList.Count > 1) ptList.RemoveAt(ptList.Count - 1);//去除预览点
                ptList.Add(ptPre);
                Point[] pts = ptList.ToArray(typeof(Point)) as Point[];
                linesGra.Pts = pts;
                Canvas.Instance.Update();
            }
        }
        #endregion
    }
}
