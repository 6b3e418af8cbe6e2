using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GraEditor.DrawTools;
using GraEditor.Elements;

namespace GraEditor
{
	/// <summary>
	/// The scrollable view of the canvas, painted at the zoom of ViewMatrix. Its mouse and key
	/// events go to the active drawing tool; it takes no keyboard focus, so the form gets the keys.
	/// </summary>
	public class MainView : Panel
	{
		#region 成员变量
		private Matrix viewMatrix = new Matrix();
		#endregion

		#region 构造函数
		public MainView()
		{
			AutoScroll = true;
			DoubleBuffered = true;
			SetStyle(ControlStyles.Selectable, false);
		}
		#endregion

		#region 属性
		public Matrix ViewMatrix
		{
			get { return viewMatrix; }
			set
			{
				viewMatrix = value;
				UpdateScrollSize();
			}
		}
		#endregion

		#region 方法
		/// <summary>
		/// Multiplies the zoom by the factor.
		/// </summary>
		public void ScaleView(float factor)
		{
			viewMatrix.Scale(factor, factor);
			UpdateScrollSize();
		}

		public void ResetScale()
		{
			viewMatrix.Reset();
			UpdateScrollSize();
		}

		/// <summary>
		/// Makes the scroll area the canvas size at the current zoom, and repaints.
		/// </summary>
		public void UpdateScrollSize()
		{
			Size size = Canvas.Instance.Size;
			float zoom = viewMatrix.Elements[0];
			AutoScrollMinSize = new Size((int)(size.Width * zoom), (int)(size.Height * zoom));
			Invalidate();
		}

		/// <summary>
		/// Canvas to view: the zoom, then the scroll position.
		/// </summary>
		private Matrix GetViewTransform()
		{
			Matrix m = viewMatrix.Clone();
			m.Translate(AutoScrollPosition.X, AutoScrollPosition.Y, MatrixOrder.Append);
			return m;
		}

		public Point ConvertViewToCanvasPt(Point pt)
		{
			Point[] pts = { pt };
			using (Matrix m = GetViewTransform())
			{
				m.Invert();
				m.TransformPoints(pts);
			}
			return pts[0];
		}

		public Rectangle ConvertCanvasToViewBitmapRect(Rectangle rect)
		{
			Point[] pts = { rect.Location, new Point(rect.Right, rect.Bottom) };
			using (Matrix m = GetViewTransform())
			{
				m.TransformPoints(pts);
			}
			return Rectangle.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Transform = GetViewTransform();
			g.SetClip(new Rectangle(new Point(0, 0), Canvas.Instance.Size));
			Canvas.Instance.Draw(g);

			// The selection frame is drawn over the canvas and is no element of it.
			g.ResetClip();
			RectGra selectRectGra = SelectDrawTool.Instance.SelectRectGra;
			if (selectRectGra != null)
				selectRectGra.Draw(g);
		}

		// The right button only opens the canvas menu.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Right)
				GraDrawToolMgr.Instance.ActiveDrawTool.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button != MouseButtons.Right)
				GraDrawToolMgr.Instance.ActiveDrawTool.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Right)
				GraDrawToolMgr.Instance.ActiveDrawTool.OnMouseUp(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			GraDrawToolMgr.Instance.ActiveDrawTool.OnDoubleClick(e);
		}

		public void OnKeyUpTool(KeyEventArgs e)
		{
			GraDrawToolMgr.Instance.ActiveDrawTool.OnKeyUp(e);
		}

		/// <summary>
		/// Called when the canvas menu opens: Paste puts the image at the canvas point under the
		/// mouse.
		/// </summary>
		public void contextMenu1_Popup(object sender, EventArgs e)
		{
			SelectDrawTool.Instance.ContextMenuMousePos =
				ConvertViewToCanvasPt(PointToClient(Control.MousePosition));
		}
		#endregion
	}
}
