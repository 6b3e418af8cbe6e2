using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Drag a rectangle on the canvas to select it, then copy, cut, delete or paste. The selection
    /// frame is drawn by the view over the canvas and is never a canvas element. All callers share
    /// the one object from Instance.
    /// </summary>
    public class SelectDrawTool : GraDrawTool
    {
        #region 成员变量
        private static SelectDrawTool instance;
        private RectGra selectRectGra;
        private Bitmap copyImage;
        private Point contextMenuMousePos;
        private Point ptStart;
        private Point ptPre;

        /// <summary>
        /// Raised whenever the selection or the copied image changes.
        /// </summary>
        public event EventHandler StateChanged;
        #endregion

        #region 构造函数
        protected SelectDrawTool()
        {
            toolCursor = Cursors.Cross;
        }
        #endregion

        #region 属性
        public static SelectDrawTool Instance
        {
            get
            {
                if (instance == null)
                    instance = new SelectDrawTool();
                return instance;
            }
        }

        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Select;
            }
        }

        public override bool IsActive
        {
            get
            {
                return base.IsActive;
            }
            // Switching the tool off drops the selection.
            set
            {
                base.IsActive = value;
                if (!value)
                    ClerSelected();
            }
        }

        /// <summary>
        /// The selection frame in canvas coordinates, null with none.
        /// </summary>
        public RectGra SelectRectGra
        {
            get { return selectRectGra; }
        }

        /// <summary>
        /// What the last Copy took, null before.
        /// </summary>
        public Bitmap CopyImage
        {
            get { return copyImage; }
        }

        /// <summary>
        /// Canvas point where Paste puts the image.
        /// </summary>
        public Point ContextMenuMousePos
        {
            get { return contextMenuMousePos; }
            set { contextMenuMousePos = value; }
        }
        #endregion

        #region 方法
        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = GetRoundPoint(new Point(e.X, e.Y));
            ptPre = ptStart;
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);
            SetSelectRect(new Rectangle(pt, new Size(0, 0)));
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptEnd = GetRoundPoint(new Point(e.X, e.Y));
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;

            // The selection stays inside the canvas.
            MainView view = Canvas.Instance.MainView;
            Rectangle rect = CreateValidRect(view.ConvertViewToCanvasPt(ptStart),
                view.ConvertViewToCanvasPt(ptEnd));
            selectRectGra.Rect = Rectangle.Intersect(rect,
                new Rectangle(new Point(0, 0), Canvas.Instance.Size));
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (!isDrawing) return;
            isDrawing = false;
            // A click or a drag with no area selects nothing.
            if (selectRectGra.Rect.Width == 0 || selectRectGra.Rect.Height == 0)
                ClerSelected();
        }

        /// <summary>
        /// Takes the canvas as painted inside the selection into CopyImage.
        /// </summary>
        public void Copy()
        {
            if (selectRectGra == null) return;
            using (Bitmap bmp = Canvas.Instance.CreateBitmap())
            {
                copyImage = bmp.Clone(selectRectGra.Rect, bmp.PixelFormat);
            }
            OnStateChanged();
        }

        public void Cut()
        {
            if (selectRectGra == null) return;
            Copy();
            ClearRectGra();
        }

        /// <summary>
        /// Covers the selected area with the background colour and drops the selection.
        /// </summary>
        public void ClearRectGra()
        {
            if (selectRectGra == null) return;
            Canvas.Instance.AddGra(new EraseRectGra(Canvas.Instance.BackColor, selectRectGra.Rect));
            ClerSelected();
        }

        public void Paste()
        {
            if (copyImage == null) return;
            Canvas.Instance.AddGra(new ImageGra(copyImage,
                new Rectangle(contextMenuMousePos, copyImage.Size)));
        }

        public void AllSelectedRect()
        {
            SetSelectRect(new Rectangle(new Point(0, 0), Canvas.Instance.Size));
        }

        public void ClerSelected()
        {
            selectRectGra = null;
            OnStateChanged();
            Canvas.Instance.Update();
        }

        private void SetSelectRect(Rectangle rect)
        {
            Pen pen = new Pen(Color.Blue);
            pen.DashStyle = DashStyle.Dash;
            selectRectGra = new RectGra(pen, null, GraDrawMode.Frame, rect);
            OnStateChanged();
            Canvas.Instance.Update();
        }

        private void OnStateChanged()
        {
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
