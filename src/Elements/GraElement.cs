using System;
using System.Drawing;

namespace GraEditor.Elements
{
    /// <summary>
    /// A drawn element of the canvas. It keeps its own pen and brush, so later changes to
    /// DrawEnvMgr or to other elements do not reach it.
    /// </summary>
    public abstract class GraElement
    {
        #region 成员变量
        private PenExt penExt;
        private BrushExt brushExt;
        #endregion

        #region 构造函数
        protected GraElement(Pen pen, Brush brush)
        {
            penExt = new PenExt(pen);
            brushExt = new BrushExt(brush);
        }
        #endregion

        #region 属性
        public PenExt PenExt
        {
            get { return penExt; }
        }

        public BrushExt BrushExt
        {
            get { return brushExt; }
        }
        #endregion

        #region 方法
        public abstract void Draw(Graphics g);
        #endregion
    }

    /// <summary>
    /// The element's own copy of the pen it was given (null when it has none).
    /// </summary>
    public class PenExt
    {
        private Pen pen;

        public PenExt(Pen pen)
        {
            if (pen != null)
                this.pen = (Pen)pen.Clone();
        }

        public Pen Pen
        {
            get { return pen; }
        }

        public Color Color
        {
            get { return pen.Color; }
            set { pen.Color = value; }
        }
    }

    /// <summary>
    /// The element's brush; setting the colour gives it a new solid brush, so a brush shared with
    /// others is never changed.
    /// </summary>
    public class BrushExt
    {
        private Brush brush;

        public BrushExt(Brush brush)
        {
            this.brush = brush;
        }

        public Brush Brush
        {
            get { return brush; }
        }

        public Color Color
        {
            get { return ((SolidBrush)brush).Color; }
            set { brush = new SolidBrush(value); }
        }
    }
}
