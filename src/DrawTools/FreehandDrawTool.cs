/*
 * Draws freehand strokes with the current pen from DrawEnvMgr. Each mouse move records the pointer
 * in canvas coordinates and paints a segment from the previous view point directly on the view,
 * clipped to the canvas area. Mouse up turns the recorded points into a FreehandLinesGra, appends
 * it to the canvas element list and flags the canvas modified. Until then, the stroke exists only
 * as pixels on the view.
 */
using System;
using GraEditor;
using GraEditor.Elements;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace GraEditor.DrawTools
{
    public class FreehandDrawTool : GraDrawTool
    {
        #region 成员变量
        private ArrayList ptList;
        private Point ptStart;
        private Point ptStartView;
        private Point ptPreView;
        #endregion

        #region 构造函数
        public FreehandDrawTool()
        {
            ptList = new ArrayList();
            toolCursor = new Cursor(new Bitmap(Properties.Resources.Freehand, new Size(64,64)).GetHicon());

        }
        #endregion

        #region 属性
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Freehand;
            }
        }
        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            ptStartView = new Point(e.X, e.Y);
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStartView);

            // Only a press that starts a stroke clears the list and seeds it with the press point;
            // a second press during a stroke leaves the list alone.
            if (!isDrawing)
            {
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

            // The pen is read from DrawEnvMgr on every move and again at mouse up, so the element
            // gets whatever pen is current when the button is released.
            Pen pen = DrawEnvMgr.Instance.Pen;
            using (Graphics g = Canvas.Instance.MainView.CreateGraphics())
            {
                Rectangle rectView = new Rectangle(new Point(0, 0), Canvas.Instance.Size);
                rectView = Canvas.Instance.MainView.ConvertCanvasToViewBitmapRect(rectView);
                Region region = new Region(rectView);

                Region oldRegion = g.Clip;
                g.Clip = region;

                g.DrawLine(pen, ptPreView, ptView);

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

                Point[] pts = ptList.ToArray(typeof(Point)) as Point[];
                FreehandLinesGra fhlGra = new FreehandLinesGra(DrawEnvMgr.Instance.Pen, pts);
                Canvas.Instance.GraList.Add(fhlGra);
                Canvas.Instance.IsModified = true;
            }
        }
        #endregion
    }
}
