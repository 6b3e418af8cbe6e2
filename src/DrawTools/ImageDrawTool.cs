/*
 * Places a picture in a dragged rectangle. Mouse down adds a dark blue frame RectGra as a preview,
 * and moves resize it. Mouse up removes the preview and, if the rectangle is large enough, shows a
 * file dialog. The chosen image becomes an ImageGra in the preview's rectangle and is added to the
 * canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class ImageDrawTool : GraDrawTool
    {
        RectGra rectGra;
        Point ptStart;
        Point ptPre;
        /// <summary>
        /// Press point kept in view coordinates for the Shift constraint, because ptStart itself is
        /// overwritten with its canvas conversion.
        /// </summary>
        Point ptStartView;

        public ImageDrawTool()
        {
            toolCursor = Cursors.Cross;
        }

        public override GraDrawType  Type
        {
            get
            {
                return GraDrawType.Image;
            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = new Point(e.X, e.Y);
            ptStart = GetRoundPoint(ptStart);
            ptPre = ptStart;
            ptStartView = ptStart;
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            rectGra = new RectGra(Pens.DarkBlue, null, GraDrawMode.Frame,
                new Rectangle(ptStart, new Size(0, 0)));

            Canvas.Instance.GraList.Add(rectGra);
            Canvas.Instance.Update();
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;

            Point ptEnd = new Point(e.X, e.Y);
            ptEnd = GetRoundPoint(ptEnd);
            // With Shift held, the end point goes through RegularEndPt against the view start
            // point, before the repeat check and the conversion to canvas coordinates.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ptEnd = RegularEndPt(ptStartView, ptEnd);
            }
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;
            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEnd);

            rectGra.Rect = CreateValidRect(ptStart, ptEnd);
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (!isDrawing) return;
            isDrawing = false;
            Canvas.Instance.GraList.Remove(rectGra);
            // The drag is dropped only when both sides are under 5, so a 3-by-40 rectangle still
            // opens the dialog. On this early return rectGra keeps its reference.
            if (rectGra.Rect.Width < 5 && rectGra.Rect.Height < 5) return;

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter =
              "位图文件(*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.gif;*.png|Bitmap files (*.bmp)|*.bmp|Jpg files (*.jpg)|*.jpg|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                Bitmap bmp = null;
                try
                {
                    bmp = new Bitmap(openFileDialog.FileName);
                }
                catch (ArgumentException ex)
                {
                    MessageBox.Show("打开图片出错 - " + ex.Message);
                }
                if (bmp != null)
                {
                    ImageGra imageGra = new ImageGra(bmp, rectGra.Rect);
                    Canvas.Instance.AddGra(imageGra);
                }

            }
            openFileDialog.Dispose();
            rectGra = null;
        }
    }
}
