using System;
using System.Windows.Forms;
using System.Drawing;

namespace GraEditor.DrawTools
{
    public enum GraDrawType
    {
        Select,
        Line,
        Arrow,
        Lines,
        Freehand,
        Erase,
        FrameRect,
        FillRect,
        FrameEllipse,
        FillEllipse,
        Image,
        Text,
        MobileViews
    }

    /// <summary>
    /// Base of the drawing tools: the main view hands its mouse and key events to the active one.
    /// </summary>
    public abstract class GraDrawTool
    {
        #region 成员变量
        /// <summary>
        /// Step of the grid that GetRoundPoint snaps view points to.
        /// </summary>
        private const int GridStep = 5;
        protected Cursor toolCursor;
        protected bool isDrawing;
        private bool isActive;
        private ToolBarButton tblBtn;

        /// <summary>
        /// Raised with the tool as sender whenever a tool is switched on or off.
        /// </summary>
        public static event EventHandler ActiveStateChanged;
        #endregion

        #region 属性
        public abstract GraDrawType Type { get; }

        /// <summary>
        /// The status-bar tip of the tool.
        /// </summary>
        public virtual string Tip
        {
            get { return ""; }
        }

        public virtual bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                if (tblBtn != null)
                    tblBtn.Pushed = value;
                if (value)
                    Canvas.Instance.MainView.Cursor = toolCursor;
                if (ActiveStateChanged != null)
                    ActiveStateChanged(this, EventArgs.Empty);
            }
        }

        public ToolBarButton TblBtn
        {
            get { return tblBtn; }
            set { tblBtn = value; }
        }

        /// <summary>
        /// The keyboard modifiers held now.
        /// </summary>
        protected virtual Keys ModifierKeys
        {
            get { return Control.ModifierKeys; }
        }
        #endregion

        #region 方法
        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        public virtual void OnDoubleClick(EventArgs e)
        {
        }

        public virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// The nearest point of the grid to a view point.
        /// </summary>
        public static Point GetRoundPoint(Point pt)
        {
            int x = (int)Math.Round((double)pt.X / GridStep) * GridStep;
            int y = (int)Math.Round((double)pt.Y / GridStep) * GridStep;
            return new Point(x, y);
        }

        /// <summary>
        /// The rectangle between two corners, whichever way it was dragged.
        /// </summary>
        protected Rectangle CreateValidRect(Point pt1, Point pt2)
        {
            return new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y),
                Math.Abs(pt2.X - pt1.X), Math.Abs(pt2.Y - pt1.Y));
        }

        /// <summary>
        /// The end point that makes the dragged rectangle a square, its side the longer one of the
        /// drag, in the direction of the drag.
        /// </summary>
        protected Point RegularEndPt(Point ptStart, Point ptEnd)
        {
            int side = Math.Max(Math.Abs(ptEnd.X - ptStart.X), Math.Abs(ptEnd.Y - ptStart.Y));
            int x = ptEnd.X < ptStart.X ? ptStart.X - side : ptStart.X + side;
            int y = ptEnd.Y < ptStart.Y ? ptStart.Y - side : ptStart.Y + side;
            return new Point(x, y);
        }
        #endregion
    }
}
