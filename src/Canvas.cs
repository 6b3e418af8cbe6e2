using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GraEditor.Elements;

namespace GraEditor
{
	/// <summary>
	/// The document: its size, background colour, the original drawing under the elements and the
	/// elements themselves. All callers share the one object from Instance.
	/// </summary>
	public class Canvas
	{
		#region 成员变量
		private static Canvas instance;
		private MainView mainView;
		private ArrayList graList = new ArrayList();
		/// <summary>
		/// The drawing under the elements, and the one ReloadCanvas goes back to.
		/// </summary>
		private Bitmap originalBitmap;
		/// <summary>
		/// The bitmap Open read, holding its file until Close.
		/// </summary>
		private Bitmap fileBitmap;
		private Size originalSize;
		private Color originalBackColor;
		private Size size;
		private Color backColor;
		private string name = "";
		private bool isModified;
		private bool isSavedOnce;

		/// <summary>
		/// Raised whenever IsModified or Name is set.
		/// </summary>
		public event EventHandler Modified;
		#endregion

		#region 属性
		public static Canvas Instance
		{
			get
			{
				if (instance == null)
					instance = new Canvas();
				return instance;
			}
		}

		public MainView MainView
		{
			get { return mainView; }
			set { mainView = value; }
		}

		public ArrayList GraList
		{
			get { return graList; }
		}

		public bool IsModified
		{
			get { return isModified; }
			set
			{
				isModified = value;
				OnModified();
			}
		}

		/// <summary>
		/// The file path of the document, empty for a new one.
		/// </summary>
		public string Name
		{
			get { return name; }
			set
			{
				name = value;
				OnModified();
			}
		}

		public bool IsSavedOnce
		{
			get { return isSavedOnce; }
		}

		public Color BackColor
		{
			get { return backColor; }
			set
			{
				// Erase elements carry the background colour, so they follow it; otherwise erased
				// areas would show up in the old colour.
				foreach (GraElement ent in graList)
				{
					if (ent is EraseLinesGra || ent is EraseRectGra)
						ent.PenExt.Color = value;
					if (ent is EraseRectGra)
						ent.BrushExt.Color = value;
				}
				backColor = value;
				Update();
			}
		}

		public Size Size
		{
			get { return size; }
			set
			{
				size = value;
				mainView.UpdateScrollSize();
			}
		}
		#endregion

		#region 方法
		/// <summary>
		/// Starts a new document on the original drawing, which may be null.
		/// </summary>
		public void Init(Bitmap original, Size size, Color backColor)
		{
			graList.Clear();
			originalBitmap = original;
			originalSize = size;
			originalBackColor = backColor;
			this.backColor = backColor;
			Size = size;
			name = "";
			isSavedOnce = false;
			IsModified = false;
		}

		public void AddGra(GraElement gra)
		{
			graList.Add(gra);
			IsModified = true;
			Update();
		}

		/// <summary>
		/// Repaints the view.
		/// </summary>
		public void Update()
		{
			mainView.Invalidate();
		}

		/// <summary>
		/// Paints the background colour, the original drawing and every element.
		/// </summary>
		public void Draw(Graphics g)
		{
			using (SolidBrush br = new SolidBrush(backColor))
			{
				g.FillRectangle(br, new Rectangle(new Point(0, 0), size));
			}
			if (originalBitmap != null)
				g.DrawImage(originalBitmap, new Rectangle(new Point(0, 0), originalBitmap.Size));
			foreach (GraElement gra in graList)
				gra.Draw(g);
		}

		/// <summary>
		/// The canvas as it is saved: a bitmap of its size painted by Draw.
		/// </summary>
		public Bitmap CreateBitmap()
		{
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				Draw(g);
			}
			return bmp;
		}

		/// <summary>
		/// Writes the bitmap in the format of the file's extension: jpg, gif, png, else bmp.
		/// </summary>
		public static void SaveBitmap(Bitmap bmp, string fileName)
		{
			ImageFormat format = ImageFormat.Bmp;
			string ext = Path.GetExtension(fileName).ToLower();
			if (ext == ".jpg")
				format = ImageFormat.Jpeg;
			else if (ext == ".gif")
				format = ImageFormat.Gif;
			else if (ext == ".png")
				format = ImageFormat.Png;
			bmp.Save(fileName, format);
		}

		public void Save()
		{
			using (Bitmap bmp = CreateBitmap())
			{
				SaveBitmap(bmp, name);
			}
			isSavedOnce = true;
			IsModified = false;
		}

		/// <summary>
		/// Asks for an image that becomes the original drawing; false when cancelled.
		/// </summary>
		public bool Open()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "位图文件|*.bmp;*.jpg;*.gif;*.png|Bitmap files (*.bmp)|*.bmp|Jpg files (*.jpg)|*.jpg|Gif files (*.gif)|*.gif";
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() != DialogResult.OK)
				return false;

			try
			{
				fileBitmap = new Bitmap(dlg.FileName);
			}
			catch (ArgumentException ex)
			{
				MessageBox.Show("打开图片出错 - " + ex.Message);
				return false;
			}
			Init(fileBitmap, fileBitmap.Size, backColor);
			// Not saved once, so the first save asks before overwriting the file.
			Name = dlg.FileName;
			return true;
		}

		/// <summary>
		/// Releases the file Open read; the drawing stays as a copy.
		/// </summary>
		public void Close()
		{
			if (fileBitmap == null) return;
			originalBitmap = new Bitmap(fileBitmap);
			fileBitmap.Dispose();
			fileBitmap = null;
		}

		/// <summary>
		/// Goes back to the original drawing, size and colour with no elements.
		/// </summary>
		public void ReloadCanvas()
		{
			graList.Clear();
			GraEditStackMgr.Instance.Clear();
			backColor = originalBackColor;
			Size = originalSize;
		}

		private void OnModified()
		{
			if (Modified != null)
				Modified(this, EventArgs.Empty);
		}
		#endregion
	}
}
