using System;
using System.Drawing;

namespace GraEditor
{
	/// <summary>
	/// The current pen colour, pen width and font that new elements are drawn with.
	/// </summary>
	public class DrawEnvMgr
	{
		#region 成员变量
		private static DrawEnvMgr instance;
		private Color color = Color.Black;
		private int penWidth = 1;
		private Font font = new Font(FontFamily.GenericSansSerif, 12);
		#endregion

		#region 属性
		public static DrawEnvMgr Instance
		{
			get
			{
				if (instance == null)
					instance = new DrawEnvMgr();
				return instance;
			}
		}

		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

		public int PenWidth
		{
			get { return penWidth; }
			set { penWidth = value; }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		/// <summary>
		/// A new pen of the current colour and width.
		/// </summary>
		public Pen Pen
		{
			get { return new Pen(color, penWidth); }
		}

		public Brush Brush
		{
			get { return new SolidBrush(color); }
		}
		#endregion
	}
}
