/*
 * Erases by painting freehand strokes in the canvas background color. While the button is down,
 * each move draws a segment straight onto the view and records the point in canvas coordinates. On
 * mouse up, the recorded points and the same pen become an EraseLinesGra appended to the canvas
 * element list, and the canvas is flagged modified. Nothing enters the element list before mouse
 * up.
 */
using System;
using GraEditor;
using GraEditor.Elements;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace GraEditor.DrawTools
{
    public class EraseDrawTool : GraDrawTool
    {
        #region 成员变量
        /// <summary>
        /// Stroke points in canvas coordinates, stored as boxed Points; the first is the press
        /// point, then one per move, duplicates included.
        /// </summary>
        private ArrayList ptList;
        private Point ptStart;
        private Point ptStartView;
        private Point ptPreView;
        private Pen erasePen;
        #endregion

        #region 构造函数
        public EraseDrawTool()
        {
            ptList = new ArrayList();
            toolCursor = new Cursor(new Bitmap(Properties.Resources.draw_2562, new Size(64, 64)).GetHicon());

        }
        #endregion

        #region 属性
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Erase;
            }
        }
        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            ptStartView = new Point(e.X, e.Y);
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStartView);

            // A press while a stroke is already in progress only recomputes ptStart; the list and
            // the pen are left as they are.
            if (!isDrawing)
            {
                Color eraseColor;
                eraseColor = Canvas.Instance.BackColor;
                // The pen is sized once per stroke as the view matrix's first element times 10; at
                // 1.5 that gives a pen 15 wide.
                float zoomLevel = Canvas.Instance.MainView.ViewMatrix.Elements[0];
                float penWidth = zoomLevel * 10;
                erasePen = new Pen(eraseColor, penWidth);

                isDrawing = true;
                ptList.Clear();
                ptList.Add(ptStart);
                ptPreView = ptStartView;
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptView = new Point(e.X, e.Y);
            Point ptCanvas = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptView);
            ptList.Add(ptCanvas);

            using (Graphics g = Canvas.Instance.MainView.CreateGraphics())
            {
                // The canvas area, converted to view coordinates, is used as the clip so the live
                // stroke does not paint beyond the canvas on the view.
                Rectangle rectView = new Rectangle(new Point(0, 0), Canvas.Instance.Size);
                rectView = Canvas.Instance.MainView.ConvertCanvasToViewBitmapRect(rectView);
                Region region = new Region(rectView);

                Region oldRegion = g.Clip;
                g.Clip = region;

                g.DrawLine(erasePen, ptPreView, ptView);

                g.Clip = oldRegion;
                region.Dispose();
                oldRegion.Dispose();
            }
            ptPreView = ptView;       
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (isDrawing)
            {
                isDrawing = false;

                // ToArray with the Point type unboxes the list into the typed array the element
                // takes.
                Point[] pts = ptList.ToArray(typeof(Point)) as Point[];
                EraseLinesGra ersGra = new EraseLinesGra(erasePen, pts);
                Canvas.Instance.GraList.Add(ersGra);
                Canvas.Instance.IsModified = true;
            }
        }
        #endregion
    }
}
