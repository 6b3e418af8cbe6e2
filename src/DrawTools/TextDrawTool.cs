/*
 * Places text in a dragged rectangle through a single shared instance. A drag draws a dark blue
 * frame preview, and on release the preview is removed. Unless both sides are under 5, a multiline
 * TextBox is laid over the dragged area in view coordinates, using the current font scaled by the
 * zoom. Enter, a press outside the box or switching the tool off commits the text as a TextGra in
 * the preview's canvas rectangle, and Escape discards it. While isJustEditing is set, mouse moves
 * and releases are ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class TextDrawTool : GraDrawTool
    {
        #region 成员变量
        private static TextDrawTool instance;
        RectGra rectGra;
        private Point ptStart;
        private Point ptEnd;
        private Point ptPre;
        private Point ptStartView;
        private Point ptEndView;
        /// <summary>
        /// Set once the TextBox is shown and cleared in EndTextEditing; while it is set, a mouse
        /// press only tests whether it landed outside the box.
        /// </summary>
        private bool isJustEditing;
        private TextBox textBox;
        #endregion

        #region 构造函数
        /// <summary>
        /// Protected, so other code gets the tool through Instance, which creates it on first use.
        /// </summary>
        protected TextDrawTool()
        {
            toolCursor = Cursors.Cross;
        }
        #endregion

        #region 属性
        public static TextDrawTool Instance
        {
            get
            {
                if (instance == null)
                    instance = new TextDrawTool();
                return instance;
            }
        }

        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Text;
            }
        }

        public override string Tip
        {
            get
            {
                return "按“Enter”键停止，点击“ESC”键取消";
            }
        }

        public override bool IsActive
        {
            get
            {
                return base.IsActive;
            }
            set
            {
                base.IsActive = value;
                if (!base.IsActive)
                {
                    if (textBox != null)
                    {
                        EndTextEditing(true);
                    }
                }
            }
        }

        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            if (isJustEditing)
            {
                Point pt = new Point(e.X, e.Y);
                // textBox.Bounds is in view coordinates, the same space as the mouse event, so the
                // test needs no conversion. A press inside the box changes nothing here.
                if (!textBox.Bounds.Contains(pt))
                    EndTextEditing(true);
            }
            else
            {
                isDrawing = true;
                ptStartView = new Point(e.X, e.Y);
                ptStartView = GetRoundPoint(ptStartView);
                ptPre = ptStartView;
                ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStartView);

                rectGra = new RectGra(Pens.DarkBlue, null, GraDrawMode.Frame,
                    new Rectangle(ptStart, new Size(0, 0)));

                Canvas.Instance.GraList.Add(rectGra);
                Canvas.Instance.Update();
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (isJustEditing) return;
            if (!isDrawing) return;
            ptEndView = new Point(e.X, e.Y);
            ptEndView = GetRoundPoint(ptEndView);
            if (ptEndView == ptPre) return;
            ptPre = ptEndView;
            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEndView);

            rectGra.Rect = CreateValidRect(ptStart, ptEnd);
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (isJustEditing) return;
            if (!isDrawing) return;
            isDrawing = false;
            Canvas.Instance.GraList.Remove(rectGra);
            if (rectGra.Rect.Width < 5 && rectGra.Rect.Height < 5) return;

            textBox = new TextBox();
            textBox.Multiline = true;
            textBox.BackColor = Canvas.Instance.BackColor;
            textBox.ForeColor = DrawEnvMgr.Instance.Color;
            Rectangle rect = CreateValidRect(ptStartView, ptEndView);
            // The box's font is the current font size times the view matrix's first element, so at
            // the current zoom it matches how the text will look. The committed TextGra gets the
            // unscaled DrawEnvMgr font.
            float zoomLevel = Canvas.Instance.MainView.ViewMatrix.Elements[0];
            textBox.Bounds = rect;
            Font font_ = DrawEnvMgr.Instance.Font;
            textBox.Font = new Font(
                    font_.Name,
                    font_.Size * zoomLevel);
            Canvas.Instance.MainView.Controls.Add(textBox);
            textBox.Focus();
            // The handler is attached to each new box, and the box is disposed when editing ends.
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            isJustEditing = true;
        }
        public void EndTextEditing(bool isValid)
        {
       
            if (textBox == null) return;
            isJustEditing = false;
            Canvas.Instance.MainView.Controls.Remove(textBox);
            // The removed box held the keyboard focus; give it back to the window so its keys work.
            Canvas.Instance.MainView.FindForm().Focus();
            // Text is kept only on a valid end with at least one character; otherwise the box is
            // removed and nothing is added. The element uses rectGra.Rect, the canvas rectangle
            // from the drag.
            if (isValid && textBox.Text != null && textBox.Text.Length != 0)
            {
                TextGra textGra = new TextGra(textBox.Text, DrawEnvMgr.Instance.Font
                    , DrawEnvMgr.Instance.Brush, rectGra.Rect);
                Canvas.Instance.AddGra(textGra);
                rectGra = null;
            }
            textBox.Dispose();
            textBox.Font.Dispose();
            textBox = null;
            Canvas.Instance.Update();
        }
        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (textBox == null) return;
            if (e.KeyCode == Keys.Return)
            {
                EndTextEditing(true);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndTextEditing(false);
            }
        }
        #endregion
    }
}
