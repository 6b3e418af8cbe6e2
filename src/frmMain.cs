/*
 * Main window of a drawing editor. It builds two toolbars, a status bar, an owner-drawn pen-width
 * drop-down and a canvas context menu, then routes toolbar clicks, menu clicks and key-ups to
 * shared singletons: Canvas, GraDrawToolMgr, SelectDrawTool, TextDrawTool, DrawEnvMgr and
 * GraEditStackMgr. The constructor binds Canvas.Instance to the MainView control, registers each
 * drawing tool with its toolbar button, and starts with the freehand tool active. The Undo and
 * Redo buttons are enabled or disabled from two counts: the canvas element list and the edit
 * stack's redo list. Saving, printing and the explain-image export all read the shared canvas
 * state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using GraEditor.DrawTools;
using GraEditor.Elements;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace GraEditor
{
	/// <summary>
	/// 图形编辑器主窗体。
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region 定义变量

		/// <summary>
		/// Outline bitmap set through SourceBitmap; assigning it also re-initialises the canvas
		/// from the bitmap.
		/// </summary>
		private Bitmap sourceBitmap = null;
		private string sourceBitmapFilePath  = "";

		/// <summary>
		/// The single checked item of the pen-width menu; PenWidthMenu_Click moves the check so
		/// only one item is checked at a time.
		/// </summary>
		private MenuItem selectedPenWidthMenuItem;
		private MainView mainView;

		private System.Windows.Forms.ToolBar GE_toolBar1;
		private System.Windows.Forms.ToolBarButton tlBtnNew;
		private System.Windows.Forms.ToolBarButton tlBtnOpen;
		private System.Windows.Forms.ToolBarButton tlBtnSave;
		private System.Windows.Forms.ToolBarButton sp1;
		private System.Windows.Forms.ToolBarButton tlBtnSelect;
		private System.Windows.Forms.ToolBarButton tlBtnCopy;
		private System.Windows.Forms.ToolBarButton tlBtnCut;
		private System.Windows.Forms.ToolBarButton sp2;
		private System.Windows.Forms.ToolBarButton sp5;
		private System.Windows.Forms.ToolBarButton tlBtnUndo;
		private System.Windows.Forms.ToolBarButton tlBtnRedo;
		private System.Windows.Forms.ToolBarButton tlBtnFont;
		private System.Windows.Forms.ToolBarButton tlBtnColor;
		private System.Windows.Forms.ToolBarButton tlBtnPenWidth;
		private System.Windows.Forms.StatusBar GE_statusBar;
		private System.Windows.Forms.StatusBarPanel sbPanelTip;
		private System.Windows.Forms.StatusBarPanel sbPanelFont;
		private System.Windows.Forms.StatusBarPanel sbPanelViewScale;
		private System.Windows.Forms.StatusBarPanel sbPanelMousePos;
		private System.Windows.Forms.ToolBar GE_toolBar;
		private System.Windows.Forms.ToolBarButton tlBtnErase;
		private System.Windows.Forms.ToolBarButton sep2;
		private System.Windows.Forms.ToolBarButton tlBtnLine;
		private System.Windows.Forms.ToolBarButton tlBtnArrow;
		private System.Windows.Forms.ToolBarButton tlBtnLines;
		private System.Windows.Forms.ToolBarButton tlBtnFreehand;
		private System.Windows.Forms.ToolBarButton tlBtnFrameRect;
		private System.Windows.Forms.ToolBarButton tlBtnFillRect;
		private System.Windows.Forms.ToolBarButton tlBtnFrameEllipse;
		private System.Windows.Forms.ToolBarButton tlBtnFillEllipse;
		private System.Windows.Forms.ToolBarButton tlBtnImage;
		private System.Windows.Forms.ToolBarButton tlBtnText;
		private System.Windows.Forms.ToolBarButton sep3;
		private System.Windows.Forms.ToolBarButton tlBtnZoomIn;
		private System.Windows.Forms.ToolBarButton tlBtnZoomOut;
		private System.Windows.Forms.ToolBarButton tlBtnZoomResume;
		private System.Windows.Forms.ToolBarButton sep4;
		private System.Windows.Forms.ImageList GE_imageList;
		private System.Windows.Forms.ContextMenu muPenWidth;
		/// <summary>
		/// Filter shared by both save dialogs. GetFilterIndexByFileName returns 1-based positions
		/// in it: 1 for all image types, 2 for bmp, 3 for jpg, 4 for gif.
		/// </summary>
		string fileFilter = "位图文件|*.bmp;*.jpg;*.gif;*.png|Bitmap files (*.bmp)|*.bmp|Jpg files (*.jpg)|*.jpg|Gif files (*.gif)|*.gif";
		private System.Windows.Forms.ContextMenuStrip cmsCanvasMenuItem;
		private ToolStripMenuItem pasteMenuItem;
		private ToolStripMenuItem menuItemCanvasBgColor;
		private ToolStripMenuItem menuItemCanvasSize;

		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.ToolBarButton tlbtnprintpreview;
		private System.Windows.Forms.ToolBarButton tlbtnprint;
		private System.Windows.Forms.ToolBarButton tlbtnprintSet;

		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton tlbtnExit;
		private System.Windows.Forms.ToolBarButton tlbtnSaves;
		private System.Windows.Forms.ToolBarButton tlbtnhand;
		private System.Windows.Forms.ToolBarButton tlbtnreload;

		/// <summary>
		/// Snapshot of the canvas, filled by tlbtnSaveExplain_Click just before it is written to
		/// eplainBitmapFilePath.
		/// </summary>
		private System.Drawing.Bitmap eplainBitmap = null;
		private string eplainBitmapTitle="";
		private string eplainBitmapFilePath = "";
		private System.Windows.Forms.ToolBarButton tlbtnSaveExplain;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Order matters here: InitializeComponent creates mainView, and the canvas must be bound
		/// to that view before Init, the tool setup and the status updates run.
		/// </summary>
		public frmMain()
		{

			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			Canvas c = Canvas.Instance;

			c.MainView = mainView;
			// Subscribed before Init so that the title handler is already attached when the canvas
			// is first set up.
			c.Modified += new EventHandler(canvas_Modified);

			InitPenWidthToolBarButton();

			// Starts with no source bitmap, a 600 by 600 canvas and a white background.
			c.Init(null, new Size(600, 600), Color.White);

			// Registers every drawing tool. It also runs the undo and redo handlers once so the
			// two buttons start in the right Enabled state.
			InitGraDrawTool();

			// The font panel, zoom panel and colour icon start from DrawEnvMgr's current values
			// and the view's initial matrix.
			UpdateFontPanel();
			OnViewZoomChanged();
			UpdateColorBtnImage(DrawEnvMgr.Instance.Color);

			GraDrawTool.ActiveStateChanged += new EventHandler(GraDrawTool_ActiveStateChanged);

		
			mainView.MouseMove += new MouseEventHandler(mainView_MouseMove);

			// The freehand tool starts active, and its button is pushed directly here as well.
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
			tlBtnFreehand.Pushed = true;

		}

		
		#endregion

		#region mousemove
		private void GraDrawTool_ActiveStateChanged(object sender, EventArgs e)
		{
			GraDrawTool tool = sender as GraDrawTool;
			// The status tip always shows the Tip of whichever tool raised the event.
			sbPanelTip.Text = tool.Tip;
		}

		private void mainView_MouseMove(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			// The position goes through GraDrawTool.GetRoundPoint before display, so the panel
			// shows the same rounded point the tools work with.
			p = GraEditor.DrawTools.GraDrawTool.GetRoundPoint(p);
			string str = string.Format("X= {0} Y= {1}", p.X, p.Y);
			sbPanelMousePos.Text = str;
		}
		#endregion
		private void canvas_Modified(object sender, EventArgs e)
		{
			Canvas c = Canvas.Instance;
			// Builds the title as the prefix plus the canvas name, or NewImage.bmp if there is no
			// name, plus "*" while modified. For example, a modified canvas named a.bmp gives
			// "图形编辑器 -- a.bmp*".
			string str = "图形编辑器 -- ";

			if(c.Name != null && c.Name.Length > 0)
				str += c.Name;
			else
				str += "NewImage.bmp";

			if(c.IsModified)
				str += "*";
			
			this.Text = str;	

			//更新undo操作
			if (Canvas.Instance.GraList.Count > 0)//如果有图形,undo可用
			{
				// This only ever enables Undo. Disabling it is left to tlBtnUndo_Click and
				// InitEditStackMgr.
				this.tlBtnUndo.Enabled = true;
			}
		}
		#region 初始绘图工具栏
		private void InitPenWidthToolBarButton()
		{
			// Sixteen owner-drawn items labelled 0 to 15. Each item's Index, not its text, decides
			// both the preview and the pen width.
			MenuItem[] items = new MenuItem[16];

			for(int i=0; i<items.Length; i++)
			{
				items[i] = new MenuItem(i.ToString());
				items[i].MeasureItem += new MeasureItemEventHandler(GE_MeasureItem);
				items[i].DrawItem += new DrawItemEventHandler(PenWidthMenu_DrawItem);
				items[i].Click += new EventHandler(PenWidthMenu_Click);
				items[i].OwnerDraw = true;
			}

			this.muPenWidth.MenuItems.AddRange(items);
			// Item 0 starts checked. This matches a pen width of 1 only if DrawEnvMgr also starts
			// at 1.
			selectedPenWidthMenuItem = items[0];
			selectedPenWidthMenuItem.Checked = true;
		}

		private void GE_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			// Every pen-width item is measured at a fixed 80 by 20 pixels.
			e.ItemHeight = 20;
			e.ItemWidth = 80;
		}

		private void PenWidthMenu_DrawItem(object sender, DrawItemEventArgs e)
		{
			// The preview line runs 6 pixels in from each side, through the vertical middle of the
			// item.
			Point p1 = new Point(e.Bounds.X+6, e.Bounds.Y + e.Bounds.Height/2);
			Point p2 = new Point(e.Bounds.Right-6, p1.Y);
			MenuItem item = sender as MenuItem;

			// The preview pen is Index+1 wide, so item 3 draws a 4-pixel line.
			using(Pen p=new Pen(Color.Black, item.Index+1))
			{
				e.Graphics.DrawLine(p, p1, p2);
			}

			if(item.Checked)
			{
				Rectangle r = e.Bounds;
				// The checked item gets a red frame, inset 4 pixels horizontally.
				r.Inflate(-4, 0);
				e.Graphics.DrawRectangle(Pens.Red, r);
			}
		}

		private void PenWidthMenu_Click(object sender, EventArgs e)
		{
			MenuItem item = sender as MenuItem;

			// Clicking the item that is already checked changes nothing.
			if(item == selectedPenWidthMenuItem)
				return;

			selectedPenWidthMenuItem.Checked = false;
			selectedPenWidthMenuItem = item;
			selectedPenWidthMenuItem.Checked = true;

			// Indices 0 to 5 give widths 1 to 6. Above 5 the width is Index*2, so index 6 gives 12
			// and index 15 gives 30, while the menu preview still draws Index+1.
			DrawEnvMgr.Instance.PenWidth = item.Index + 1;

			if (item.Index > 5)
			{
				DrawEnvMgr.Instance.PenWidth = item.Index * 2;
			}
		}
	

		#endregion

		#region 加载绘图工具
		private void selectTool_StateChanged(object sender, EventArgs e)
		{
			SelectDrawTool tool = sender as SelectDrawTool;

			// Cut and Copy are enabled only while the select tool holds a selection rectangle.
			if(tool.SelectRectGra != null)
			{
				tlBtnCut.Enabled = true;
				tlBtnCopy.Enabled = true;
			}
			else
			{
				tlBtnCut.Enabled = false;
				tlBtnCopy.Enabled = false;
			}

			// Paste in the context menu is enabled only while the select tool holds a copied
			// image.
			if(tool.CopyImage != null)
			{
				pasteMenuItem.Enabled = true;
			}
			else
			{
				pasteMenuItem.Enabled = false;
			}
		}

		private void InitGraDrawTool()
		{
			GraDrawToolMgr mgr = GraDrawToolMgr.Instance;

			// The select and text tools are shared singletons; the other tools are created fresh
			// here. Each tool is told its toolbar button through TblBtn before it is registered
			// with the manager.
			SelectDrawTool selectTool = SelectDrawTool.Instance;
			selectTool.TblBtn = tlBtnSelect;
			selectTool.StateChanged += new EventHandler(selectTool_StateChanged);
			// Called once by hand so the Cut, Copy and Paste states match the tool before any
			// StateChanged event fires.
			selectTool_StateChanged(selectTool, EventArgs.Empty);
			GraDrawToolMgr.Instance.AddDrawTool(selectTool);

			LineDrawTool lineTool = new LineDrawTool();
			lineTool.TblBtn = tlBtnLine;
			GraDrawToolMgr.Instance.AddDrawTool(lineTool);

			
			ArrowDrawTool ArrowTool = new ArrowDrawTool();
			ArrowTool.TblBtn = tlBtnArrow;
			GraDrawToolMgr.Instance.AddDrawTool(ArrowTool);
			//手型工具
			MobileViewsDrawTool HandTool = new MobileViewsDrawTool();
			HandTool.TblBtn = tlbtnhand;
			GraDrawToolMgr.Instance.AddDrawTool(HandTool);

			LinesDrawTool linesTool = new LinesDrawTool();
			linesTool.TblBtn = tlBtnLines;
			GraDrawToolMgr.Instance.AddDrawTool(linesTool);

			FreehandDrawTool freehandTool = new FreehandDrawTool();
			freehandTool.TblBtn = tlBtnFreehand;
			GraDrawToolMgr.Instance.AddDrawTool(freehandTool);

			EraseDrawTool eraseTool = new EraseDrawTool();
			eraseTool.TblBtn = tlBtnErase;
			GraDrawToolMgr.Instance.AddDrawTool(eraseTool);

			FrameRectDrawTool frameRectTool = new FrameRectDrawTool();
			frameRectTool.TblBtn = tlBtnFrameRect;
			GraDrawToolMgr.Instance.AddDrawTool(frameRectTool);

			FillRectDrawTool fillRectTool = new FillRectDrawTool();
			fillRectTool.TblBtn = tlBtnFillRect;
			GraDrawToolMgr.Instance.AddDrawTool(fillRectTool);

			FrameEllipseDrawTool frameEllipseTool = new FrameEllipseDrawTool();
			frameEllipseTool.TblBtn = tlBtnFrameEllipse;
			GraDrawToolMgr.Instance.AddDrawTool(frameEllipseTool);

			FillEllipseDrawTool fillEllipseTool = new FillEllipseDrawTool();
			fillEllipseTool.TblBtn = tlBtnFillEllipse;
			GraDrawToolMgr.Instance.AddDrawTool(fillEllipseTool);

			ImageDrawTool imageTool = new ImageDrawTool();
			imageTool.TblBtn = tlBtnImage;
			GraDrawToolMgr.Instance.AddDrawTool(imageTool);

			TextDrawTool textTool = TextDrawTool.Instance;
			textTool.TblBtn = tlBtnText;
			GraDrawToolMgr.Instance.AddDrawTool(textTool);
			//撤销恢复
			tlBtnUndo_Click();
			tlBtnRedo_Click();
		}

		#endregion

		#region 按钮操作定义
		private void GE_toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolBarButton tlbtn = e.Button;

			// Any button other than the text button ends text editing first, so text in progress
			// is finished before another tool or view action runs.
			if (tlbtn != this.tlBtnText)
				TextDrawTool.Instance.EndTextEditing(true);

			if (tlbtn == this.tlBtnLine)
				tlBtnLine_Click();
			else if (tlbtn == this.tlBtnArrow)
				tlBtnArrow_Click();
			else if (tlbtn == this.tlBtnLines)
				tlBtnLines_Click();
			else if (tlbtn == this.tlBtnFreehand)
				tlBtnFreehand_Click();
			else if (tlbtn == this.tlBtnFrameRect)
				tlBtnFrameRect_Click();
			else if (tlbtn == this.tlBtnFillRect)
				tlBtnFillRect_Click();
			else if (tlbtn == this.tlBtnFrameEllipse)
				tlBtnFrameEllipse_Click();
			else if (tlbtn == this.tlBtnFillEllipse)
				tlBtnFillEllipse_Click();
			else if (tlbtn == this.tlBtnZoomIn)
				tlBtnZoomIn_Click();
			else if (tlbtn == this.tlBtnZoomOut)
				tlBtnZoomOut_Click();
			else if (tlbtn == this.tlbtnhand)//手型工具
				tlbtnhand_Click();	
			else if (tlbtn == this.tlBtnZoomResume)
				tlBtnZoomResume_Click();
			else if (tlbtn == this.tlBtnImage)
				tlBtnImage_Click();
			else if (tlbtn == this.tlBtnText)
				tlBtnText_Click();
			else if (tlbtn == this.tlBtnErase)
				tlBtnErase_Click();
			else if (tlbtn == this.tlbtnExit)
				this.Close();
		}

		private void tlBtnSelect_Click()
		{
			// Each tool button activates the matching GraDrawType in the tool manager.
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Select);
		}

		private void tlBtnLine_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Line);
		}

		private void tlBtnArrow_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Arrow);
		}

		private void tlBtnLines_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Lines);
		}

		private void tlBtnFreehand_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
		}

		private void tlBtnErase_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Erase);
		}

		private void tlBtnFrameRect_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FrameRect);
		}

		private void tlBtnFillRect_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FillRect);
		}

		private void tlBtnFrameEllipse_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FrameEllipse);
		}

		private void tlBtnFillEllipse_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FillEllipse);
		}

		private void tlBtnImage_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Image);
		}

		private void tlBtnText_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Text);
		}
		private void tlBtnCut_Click()
		{
			SelectDrawTool.Instance.Cut();
		}
		private void tlBtnZoomIn_Click()
		{
			// The zoom buttons pass a factor of 1.2 or 0.8 to ScaleView, then refresh the zoom
			// panel.
			mainView.ScaleView(1.2f);
			OnViewZoomChanged();
		}

		private void tlBtnZoomOut_Click()
		{
			mainView.ScaleView(0.8f);
			OnViewZoomChanged();
		}
		private void tlbtnhand_Click()
		{
			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.MobileViews);		
		}

		private void OnViewZoomChanged()
		{
			// Shows the view matrix's first element (the horizontal scale term) as a whole
			// percentage, so 1.2 shows as about 120%.
			float f = mainView.ViewMatrix.Elements[0];
			string str = f.ToString("p0");
			sbPanelViewScale.Text = str;
		}

		private void tlBtnZoomResume_Click()
		{
			// Resets the view scale, then refreshes the zoom panel so it shows the new value.
			mainView.ResetScale();
			OnViewZoomChanged();
		}
		#endregion
		private void GE_toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolBarButton tlbtn = e.Button;

			// The text button sits on the other toolbar, so every button on this toolbar ends text
			// editing.
			if (tlbtn != this.tlBtnText)
				TextDrawTool.Instance.EndTextEditing(true);

			if (tlbtn == this.tlBtnNew)
				tlBtnNew_Click();
			else if (tlbtn == this.tlBtnOpen)
				tlBtnOpen_Click();
			else if (tlbtn == tlbtnreload)//重置
				tlbtnreload_Click();
			else if (tlbtn == this.tlbtnSaveExplain)
				tlbtnSaveExplain_Click();
			else if (tlbtn == this.tlBtnSave)
				tlBtnSave_Click();
			else if (tlbtn == this.tlBtnUndo)
				tlBtnUndo_Click();
			else if (tlbtn == this.tlBtnRedo)
				tlBtnRedo_Click();
			else if (tlbtn == this.tlBtnColor)//画笔和字体颜色
				tlBtnColor_Click();
			else if (tlbtn == this.tlBtnFont)//字体设置大小
				tlBtnFont_Click();
			else if (tlbtn == this.tlBtnCut)//剪切
				tlBtnCut_Click();
			else if (tlbtn == this.tlBtnCopy)//复制
				tlBtnCopy_Click();
			else if (tlbtn == this.tlBtnSelect)//选择
				tlBtnSelect_Click();
			else if (tlbtn == this.tlbtnprintpreview)//打印预览
				this.printPreviewDialog1.ShowDialog();
			else if (tlbtn == this.tlbtnprint)//打印
				menuPrint_Click(null,null);
			else if (tlbtn == this.tlbtnprintSet)//打印页面设置
				menuPageSetting_Click(null, null);
			else if (tlbtn == this.tlbtnSaves)//另存为
				tlBtnSaves_Click();
		}

		private void menuPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Mono's print preview leaves its own controller on the document, which prints nothing.
				this.printDocument1.PrintController = new StandardPrintController();
				// Print or driver errors are reported in a message box instead of propagating.
				this.printDocument1.Print();
			}
			catch (Exception ex)
			{
				MessageBox.Show("打印文件出错 - " + ex.Message);
			}
		}

		private void menuPageSetting_Click(object sender, System.EventArgs e)
		{
			try  
			{
				// The page setup dialog edits the same PrintDocument that printing and preview
				// use, so margin changes apply to both.
				this.pageSetupDialog1.ShowDialog(); 
			}
			catch(Exception ex)
			{
				MessageBox.Show("错误 - " + ex.Message);
			}
		}
		private void tlBtnCopy_Click()
		{
			SelectDrawTool.Instance.Copy();
		}

		private void tlBtnColor_Click()
		{
			ColorDialog dlg = new ColorDialog();
			// The dialog opens on the current drawing colour. On OK, both the environment and the
			// colour strip in the toolbar icons are updated.
			dlg.Color = DrawEnvMgr.Instance.Color;
			
			if(DialogResult.OK == dlg.ShowDialog())
			{
				DrawEnvMgr.Instance.Color = dlg.Color;
				UpdateColorBtnImage(dlg.Color);
			}
		}

		private void UpdateColorBtnImage(Color color)
		{
			int index = tlBtnColor.ImageIndex;
			Image img = GE_imageList.Images[index];

			using(Graphics g = Graphics.FromImage(img))
			using(SolidBrush br=new SolidBrush(color))
			{
				// Paints the colour into the lower band of the colour button's icon: x from 2 to
				// 30, y from 24 to 32.
				g.FillRectangle(br, new Rectangle(2, 24, 28, 8));
			}

			// The edited image is written back into the list, and ImageIndex is switched to 0 and
			// back so the button picks up the changed image.
			GE_imageList.Images[index] = img;
			tlBtnColor.ImageIndex = 0;
			tlBtnColor.ImageIndex = index;

			index = tlBtnText.ImageIndex;
			Image img2 = GE_imageList.Images[index];

			using(Graphics g = Graphics.FromImage(img2))
			using(SolidBrush br=new SolidBrush(color))
			{
				// The text button's icon gets the same colour band, here across the full 32-pixel
				// width.
				g.FillRectangle(br, new Rectangle(0, 24, 32, 8));
			}

			GE_imageList.Images[index] = img2;
			tlBtnText.ImageIndex = 0;
			tlBtnText.ImageIndex = index;
		}

		private void tlBtnFont_Click()
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = DrawEnvMgr.Instance.Font;

			// The font dialog is owned by this form. Only OK changes the shared font and the
			// status panel.
			if(DialogResult.OK == dlg.ShowDialog(this))
			{
				DrawEnvMgr.Instance.Font = dlg.Font;
				UpdateFontPanel();
			}
		}

		private void UpdateFontPanel()
		{
			Font f = DrawEnvMgr.Instance.Font;
			// Shows the name and size, for example "Arial -- 12".
			string str = string.Format("{0} -- {1}", f.Name, f.Size);
			sbPanelFont.Text = str;
		}

		private void tlBtnUndo_Click()
		{
			GraEditStackMgr.Instance.Undo();

			// After undoing, Undo is disabled once the canvas has no elements. This handler never
			// re-enables Undo or disables Redo.
			if (Canvas.Instance.GraList.Count <= 0)//如果没有图形了,undo不可用
			{
				this.tlBtnUndo.Enabled = false;
			}
			// Redo becomes available as soon as the redo list holds anything.
			if (GraEditStackMgr.Instance.GraRedoList.Count >0)//如果有图形,redo可用
			{
				this.tlBtnRedo.Enabled = true;
			}
		}

		private void tlBtnRedo_Click()
		{
			GraEditStackMgr.Instance.Redo();

			// Mirror of the undo handler: Redo is disabled once its list is empty, and Undo is
			// enabled while the canvas has elements.
			if (GraEditStackMgr.Instance.GraRedoList.Count <= 0)//如果没有图形redo不可用
			{
				this.tlBtnRedo.Enabled = false;
			}
			
			if (Canvas.Instance.GraList.Count > 0)//如果有图形,undo可用
			{
				this.tlBtnUndo.Enabled = true;
			}
		}
		#region 按钮操作定义
		private void InitEditStackMgr()
		{
			// Both history buttons are disabled and the edit stack is cleared. The active tool is
			// also deactivated so no half-finished operation carries over to the new canvas.
			tlBtnUndo.Enabled = false;
			tlBtnRedo.Enabled = false;
			GraEditStackMgr.Instance.Clear();

			GraDrawTool activeTool = GraDrawToolMgr.Instance.ActiveDrawTool;
			if (activeTool != null)
				activeTool.IsActive = false;
		}

		private void tlBtnNew_Click()
		{
			// Prompts to save first. Cancel, or dismissing the save dialog, aborts the new-canvas
			// action.
			bool isOk = this.SaveFile(true);
			if (!isOk)
				return;

			Canvas.Instance.Close();

			NewCanvasCfg cfg = new NewCanvasCfg();
			cfg.Text = "新建画图";
			isOk = (DialogResult.OK == cfg.ShowDialog());
			if (!isOk)
				return;

			// After the size and colour dialog returns OK, the selection is dropped, the canvas is
			// re-initialised with the chosen size and background, the history is reset and
			// freehand is activated again.
			SelectDrawTool.Instance.IsActive = false;
			Canvas.Instance.Init(null, cfg.CanvasSize, cfg.CanvasBackColor);
			InitEditStackMgr();
			Canvas.Instance.Update();

			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);

			tlBtnFreehand.Pushed = true;
		}

		private void tlBtnOpen_Click()
		{
			// Nothing is reset if Canvas.Open reports false.
			if (!Canvas.Instance.Open())
				return;

			SelectDrawTool.Instance.IsActive = false;
			InitEditStackMgr();

			GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
			tlBtnFreehand.Pushed = true;

			Canvas.Instance.Close();
		}

		/// <summary>
		/// 重新加载最原始的图纸
		/// </summary>
		private void tlbtnreload_Click()
		{
			// Reloads the canvas, then re-syncs the Undo and Redo buttons through their handlers,
			// which also call Undo and Redo.
			Canvas.Instance.ReloadCanvas();
			//撤销恢复
			tlBtnUndo_Click();
			tlBtnRedo_Click();
		}
		#endregion
		/// <summary>
		/// 指定重置绘图区图纸，相当于轮廓图。
		/// </summary>
		public Bitmap SourceBitmap
		{
			get{return sourceBitmap;}
			// The value must be non-null, because its Size is read. The canvas keeps its current
			// background colour.
			set{sourceBitmap=value; Canvas.Instance.Init(value, value.Size, Canvas.Instance.BackColor);}
		}

		public string SourceBitmapFilePath
		{
			get{return sourceBitmapFilePath;}
			set{sourceBitmapFilePath=value;}
		}
		/// <summary>
		/// 产品说明图资源
		/// </summary>
		public Bitmap EplainBitmap
		{
			get{return eplainBitmap;}
			set{eplainBitmap=value;}
		}

		/// <summary>
		/// 产品说明图。标题
		/// </summary>
		public string EplainBitmapTitle
		{
			get{return eplainBitmapTitle;}
			set{eplainBitmapTitle=value;}
		}

		/// <summary>
		/// 产品说明图。保存地址
		/// </summary>
		public string EplainBitmapFilePath
		{
			get{return eplainBitmapFilePath;}
			set{eplainBitmapFilePath=value;}
		}

		/// <summary>
		/// 保存说明图。
		/// </summary>
		private void tlbtnSaveExplain_Click()
		{
			// A path that is shorter than 2 characters after trimming, such as "" or "a", is
			// rejected with a message.
			if(EplainBitmapFilePath.Trim().Length<=1)
			{
				MessageBox.Show(this,"保存产品说明图出错，关闭后重试！");
			}
			else
			{
				// Takes a fresh snapshot from the canvas on every click, so the saved explain
				// image matches what is currently drawn.
				EplainBitmap = Canvas.Instance.CreateBitmap();
				Canvas.SaveBitmap(EplainBitmap, EplainBitmapFilePath);
			}
		}

		/// <summary>
		/// 保存绘图
		/// </summary>
		private void tlBtnSave_Click()
		{
			// Saves without the "save changes?" prompt.
			SaveFile(false);
		}


		private void tlBtnSaves_Click()
		{
			menuSaveAs_Click(null,null);
		}

		//传入参数：只是否提示保存
		private bool SaveFile(bool isNeedWarning)
		{
			// Returns true when there is nothing to save, when the user picks No, or after saving.
			// Returns false on Cancel or a dismissed dialog, and callers treat false as "abort".
			if (!Canvas.Instance.IsModified)
				return true;

			if (isNeedWarning)
			{
				DialogResult result = MessageBox.Show(this, 
					"该文件已被修改，你需要保存它吗?", 
					"警告", MessageBoxButtons.YesNoCancel);

				if (result == DialogResult.Cancel)
					return false;
				if (result == DialogResult.No)
					return true;
			}

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = fileFilter;
			dlg.RestoreDirectory = true;

			// An unnamed canvas always asks for a file name, starting on the all-images filter.
			if (Canvas.Instance.Name == null || Canvas.Instance.Name.Length == 0)
			{
				dlg.FilterIndex = 1;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					Canvas.Instance.Name = dlg.FileName;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// A named canvas that has never been saved gets a dialog pre-filled with its name
				// and the matching filter. A named canvas that was saved before is written
				// straight away.
				if (!Canvas.Instance.IsSavedOnce)
				{
					dlg.FileName = Canvas.Instance.Name;
					dlg.FilterIndex = GetFilterIndexByFileName(dlg.FileName);

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						Canvas.Instance.Name = dlg.FileName;
					}
					else
					{
						return false;
					}
				}
			}

			Canvas.Instance.Save();
			return true;
		}

		private int GetFilterIndexByFileName(string fileName)
		{
			// The extension comparison is exact and case-sensitive, so ".BMP", ".png" or no
			// extension all fall back to filter 1.
			string s = System.IO.Path.GetExtension(fileName);

			if (s == ".bmp")
				return 2;

			if (s == ".jpg")
				return 3;

			if (s == ".gif")
				return 4;

			return 1;
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			// Save As always shows the dialog. Cancelling leaves the canvas name unchanged and
			// saves nothing.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = fileFilter;
			dlg.RestoreDirectory = true;
			dlg.FileName = Canvas.Instance.Name;
			dlg.FilterIndex = GetFilterIndexByFileName(dlg.FileName);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Canvas.Instance.Name = dlg.FileName;
				Canvas.Instance.Save();
			}
		}

		/// <summary>
		/// 粘贴
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Pastes at the select tool's current ContextMenuMousePos. Ctrl+V, by contrast, resets
			// that position to (0,0) first.
			SelectDrawTool.Instance.Paste();
		}
		/// <summary>
		/// 显示菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The context menu's Opening event is handled by the view's own popup logic.
			mainView.contextMenu1_Popup(sender, e);
		}
		/// <summary>
		/// 菜单栏的画布背景
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			// The dialog opens on the current canvas background.
			dlg.Color = Canvas.Instance.BackColor;

			if (DialogResult.OK == dlg.ShowDialog())
			{
				// Canvas.BackColor recolours the erase elements along with the background.
				Canvas.Instance.BackColor = dlg.Color;
			}
		}
		/// <summary>
		/// 菜单栏画布尺寸
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			// The resize dialog is pre-filled with the current size and background. On OK both are
			// applied, then the canvas is updated.
			NewCanvasCfg cfg = new NewCanvasCfg();
			cfg.Text = "修改画布";
			cfg.CanvasSize = Canvas.Instance.Size;
			cfg.CanvasBackColor = Canvas.Instance.BackColor;

			if (DialogResult.OK == cfg.ShowDialog())
			{
				Canvas.Instance.Size = cfg.CanvasSize;
				Canvas.Instance.BackColor = cfg.CanvasBackColor;
				Canvas.Instance.Update();
			}
		}

		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;

				// Clips output to the canvas rectangle from (0,0). With OriginAtMargins set, that
				// is the margin corner of the page.
				Region canvasRegion = new Region(new Rectangle(new Point(0, 0), Canvas.Instance.Size));
				Region oldRegion = g.Clip;
				g.Clip = canvasRegion; //画图区域

				ArrayList list = Canvas.Instance.GraList;

				foreach (GraElement ent in list)
				{
					// Erase elements are drawn white on paper rather than in the canvas background
					// colour, then set back to Canvas.BackColor so the on-screen canvas keeps its
					// colours.
					if (ent is EraseLinesGra)
					{
						ent.PenExt.Color = Color.White;
						ent.Draw(g);
						ent.PenExt.Color = Canvas.Instance.BackColor;
					}
					else
					{
						if (ent is EraseRectGra)
						{
							ent.PenExt.Color = Color.White;
							ent.BrushExt.Color = Color.White;
							ent.Draw(g);
							ent.PenExt.Color = Canvas.Instance.BackColor;
							ent.BrushExt.Color = Canvas.Instance.BackColor;
						}
						else
							ent.Draw(g);
					}
				}
				// The previous clip is restored, and both regions are disposed once drawing is
				// done.
				g.Clip = oldRegion;
				canvasRegion.Dispose();
				oldRegion.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show("当前文档打印错误 - " + ex.Message);
			}
		}

		private void frmMain_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is set, so these shortcuts reach the form even when a child control has
			// focus.
			if (e.KeyCode == Keys.Delete)
			{
				SelectDrawTool.Instance.ClearRectGra();
			}
			else if (e.KeyCode == Keys.A && e.Control)
			{
				SelectDrawTool.Instance.AllSelectedRect();
			}
			else if (e.KeyCode == Keys.V && e.Control)
			{
				// Keyboard paste always lands at the canvas origin.
				SelectDrawTool.Instance.ContextMenuMousePos = new Point(0, 0);
				SelectDrawTool.Instance.Paste();
			}
			else if (e.KeyCode == Keys.C && e.Control)
			{
				SelectDrawTool.Instance.Copy();
			}
			else if (e.KeyCode == Keys.X && e.Control)
			{
				SelectDrawTool.Instance.Cut();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				SelectDrawTool.Instance.ClerSelected();
			}

			// Every key-up is also passed to the view's tool handling, whether or not a shortcut
			// above matched.
			mainView.OnKeyUpTool(e);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's component container is disposed only on explicit disposal, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			System.Drawing.Drawing2D.Matrix matrix1 = new System.Drawing.Drawing2D.Matrix();
			this.GE_toolBar1 = new System.Windows.Forms.ToolBar();
			this.tlBtnNew = new System.Windows.Forms.ToolBarButton();
			this.tlBtnOpen = new System.Windows.Forms.ToolBarButton();
			this.tlBtnSave = new System.Windows.Forms.ToolBarButton();
			this.tlbtnSaves = new System.Windows.Forms.ToolBarButton();
			this.sp1 = new System.Windows.Forms.ToolBarButton();
			this.tlBtnSelect = new System.Windows.Forms.ToolBarButton();
			this.tlBtnCopy = new System.Windows.Forms.ToolBarButton();
			this.tlBtnCut = new System.Windows.Forms.ToolBarButton();
			this.sp2 = new System.Windows.Forms.ToolBarButton();
			this.tlBtnUndo = new System.Windows.Forms.ToolBarButton();
			this.tlBtnRedo = new System.Windows.Forms.ToolBarButton();
			this.sp5 = new System.Windows.Forms.ToolBarButton();
			this.tlBtnFont = new System.Windows.Forms.ToolBarButton();
			this.tlBtnColor = new System.Windows.Forms.ToolBarButton();
			this.tlBtnPenWidth = new System.Windows.Forms.ToolBarButton();
			this.muPenWidth = new System.Windows.Forms.ContextMenu();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.tlbtnprintpreview = new System.Windows.Forms.ToolBarButton();
			this.tlbtnprint = new System.Windows.Forms.ToolBarButton();
			this.tlbtnprintSet = new System.Windows.Forms.ToolBarButton();
			this.GE_imageList = new System.Windows.Forms.ImageList(this.components);
			this.GE_statusBar = new System.Windows.Forms.StatusBar();
			this.sbPanelTip = new System.Windows.Forms.StatusBarPanel();
			this.sbPanelFont = new System.Windows.Forms.StatusBarPanel();
			this.sbPanelViewScale = new System.Windows.Forms.StatusBarPanel();
			this.sbPanelMousePos = new System.Windows.Forms.StatusBarPanel();
			this.GE_toolBar = new System.Windows.Forms.ToolBar();
			this.tlBtnErase = new System.Windows.Forms.ToolBarButton();
			this.sep2 = new System.Windows.Forms.ToolBarButton();
			this.tlBtnFreehand = new System.Windows.Forms.ToolBarButton();
			this.tlBtnLine = new System.Windows.Forms.ToolBarButton();
			this.tlBtnArrow = new System.Windows.Forms.ToolBarButton();
			this.tlBtnLines = new System.Windows.Forms.ToolBarButton();
			this.tlBtnFrameRect = new System.Windows.Forms.ToolBarButton();
			this.tlBtnFillRect = new System.Windows.Forms.ToolBarButton();
			this.tlBtnFrameEllipse = new System.Windows.Forms.ToolBarButton();
			this.tlBtnFillEllipse = new System.Windows.Forms.ToolBarButton();
			this.tlBtnImage = new System.Windows.Forms.ToolBarButton();
			this.tlBtnText = new System.Windows.Forms.ToolBarButton();
			this.sep3 = new System.Windows.Forms.ToolBarButton();
			this.tlBtnZoomIn = new System.Windows.Forms.ToolBarButton();
			this.tlBtnZoomOut = new System.Windows.Forms.ToolBarButton();
			this.tlbtnhand = new System.Windows.Forms.ToolBarButton();
			this.tlBtnZoomResume = new System.Windows.Forms.ToolBarButton();
			this.sep4 = new System.Windows.Forms.ToolBarButton();
			this.tlbtnExit = new System.Windows.Forms.ToolBarButton();
			this.cmsCanvasMenuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCanvasBgColor = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCanvasSize = new System.Windows.Forms.ToolStripMenuItem();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.tlbtnreload = new System.Windows.Forms.ToolBarButton();
			this.mainView = new GraEditor.MainView();
			this.tlbtnSaveExplain = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelFont)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelViewScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelMousePos)).BeginInit();
			this.cmsCanvasMenuItem.SuspendLayout();
			this.SuspendLayout();
			// 
			// GE_toolBar1
			// 
			this.GE_toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.GE_toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlbtnreload,
            this.tlbtnSaveExplain,
            this.toolBarButton2,
            this.tlBtnNew,
            this.tlBtnOpen,
            this.tlBtnSave,
            this.tlbtnSaves,
            this.sp1,
            this.tlBtnSelect,
            this.tlBtnCopy,
            this.tlBtnCut,
            this.sp2,
            this.tlBtnUndo,
            this.tlBtnRedo,
            this.sp5,
            this.tlBtnFont,
            this.tlBtnColor,
            this.tlBtnPenWidth,
            this.toolBarButton1,
            this.tlbtnprintpreview,
            this.tlbtnprint,
            this.tlbtnprintSet});
            this.GE_toolBar1.DropDownArrows = true;
            this.GE_toolBar1.ImageList = this.GE_imageList;
            this.GE_toolBar1.Location = new System.Drawing.Point(0, 0);
            this.GE_toolBar1.Name = "GE_toolBar1";
            this.GE_toolBar1.ShowToolTips = true;
            this.GE_toolBar1.Size = new System.Drawing.Size(784, 44);
            this.GE_toolBar1.TabIndex = 1;
            this.GE_toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.GE_toolBar1_ButtonClick);
            // 
            // tlBtnNew
            // 
            this.tlBtnNew.ImageIndex = 32;
            this.tlBtnNew.Name = "tlBtnNew";
            this.tlBtnNew.ToolTipText = "新建文件";
            // 
            // tlBtnOpen
            // 
            this.tlBtnOpen.ImageIndex = 20;
            this.tlBtnOpen.Name = "tlBtnOpen";
            this.tlBtnOpen.ToolTipText = "打开图像";
            // 
            // tlBtnSave
            // 
            this.tlBtnSave.ImageIndex = 17;
            this.tlBtnSave.Name = "tlBtnSave";
            this.tlBtnSave.ToolTipText = "保存";
            // 
            // tlbtnSaves
            // 
            this.tlbtnSaves.ImageIndex = 47;
            this.tlbtnSaves.Name = "tlbtnSaves";
            this.tlbtnSaves.ToolTipText = "另存为";
            // 
            // sp1
            // 
            this.sp1.Name = "sp1";
            this.sp1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnSelect
            // 
            this.tlBtnSelect.ImageIndex = 42;
            this.tlBtnSelect.Name = "tlBtnSelect";
            this.tlBtnSelect.ToolTipText = "选择";
            // 
            // tlBtnCopy
            // 
            this.tlBtnCopy.ImageIndex = 30;
            this.tlBtnCopy.Name = "tlBtnCopy";
            this.tlBtnCopy.ToolTipText = "复制";
            // 
            // tlBtnCut
            // 
            this.tlBtnCut.ImageIndex = 31;
            this.tlBtnCut.Name = "tlBtnCut";
            this.tlBtnCut.ToolTipText = "剪切";
            // 
            // sp2
            // 
            this.sp2.Name = "sp2";
            this.sp2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnUndo
            // 
            this.tlBtnUndo.ImageIndex = 25;
            this.tlBtnUndo.Name = "tlBtnUndo";
            this.tlBtnUndo.ToolTipText = "撤销";
            // 
            // tlBtnRedo
            // 
            this.tlBtnRedo.ImageIndex = 26;
            this.tlBtnRedo.Name = "tlBtnRedo";
            this.tlBtnRedo.ToolTipText = "恢复";
            // 
            // sp5
            // 
            this.sp5.Name = "sp5";
            this.sp5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnFont
            // 
            this.tlBtnFont.ImageIndex = 46;
            this.tlBtnFont.Name = "tlBtnFont";
            this.tlBtnFont.ToolTipText = "字体设置";
            // 
            // tlBtnColor
            // 
            this.tlBtnColor.ImageIndex = 23;
            this.tlBtnColor.Name = "tlBtnColor";
            this.tlBtnColor.ToolTipText = "画笔和字体颜色";
            // 
            // tlBtnPenWidth
            // 
            this.tlBtnPenWidth.DropDownMenu = this.muPenWidth;
            this.tlBtnPenWidth.ImageIndex = 12;
            this.tlBtnPenWidth.Name = "tlBtnPenWidth";
            this.tlBtnPenWidth.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.tlBtnPenWidth.ToolTipText = "画笔大小";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlbtnprintpreview
            // 
            this.tlbtnprintpreview.ImageIndex = 29;
            this.tlbtnprintpreview.Name = "tlbtnprintpreview";
            this.tlbtnprintpreview.ToolTipText = "打印预览";
            // 
            // tlbtnprint
            // 
            this.tlbtnprint.ImageIndex = 28;
            this.tlbtnprint.Name = "tlbtnprint";
            this.tlbtnprint.ToolTipText = "打印";
            // 
            // tlbtnprintSet
            // 
            this.tlbtnprintSet.ImageIndex = 27;
            this.tlbtnprintSet.Name = "tlbtnprintSet";
            this.tlbtnprintSet.ToolTipText = "打印页面设置";
            // 
            // GE_imageList
            // 
            this.GE_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("GE_imageList.ImageStream")));
            this.GE_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.GE_imageList.Images.SetKeyName(0, "");
            this.GE_imageList.Images.SetKeyName(1, "");
            this.GE_imageList.Images.SetKeyName(2, "");
            this.GE_imageList.Images.SetKeyName(3, "");
            this.GE_imageList.Images.SetKeyName(4, "");
            this.GE_imageList.Images.SetKeyName(5, "");
            this.GE_imageList.Images.SetKeyName(6, "");
            this.GE_imageList.Images.SetKeyName(7, "");
            this.GE_imageList.Images.SetKeyName(8, "");
            this.GE_imageList.Images.SetKeyName(9, "");
            this.GE_imageList.Images.SetKeyName(10, "");
            this.GE_imageList.Images.SetKeyName(11, "");
            this.GE_imageList.Images.SetKeyName(12, "");
            this.GE_imageList.Images.SetKeyName(13, "printpreview.png");
            this.GE_imageList.Images.SetKeyName(14, "Print.png");
            this.GE_imageList.Images.SetKeyName(15, "PrintSet.png");
            this.GE_imageList.Images.SetKeyName(16, "Exit.png");
            this.GE_imageList.Images.SetKeyName(17, "Save_128.png");
            this.GE_imageList.Images.SetKeyName(18, "new_256.png");
            this.GE_imageList.Images.SetKeyName(19, "imgae_767.png");
            this.GE_imageList.Images.SetKeyName(20, "Open.png");
            this.GE_imageList.Images.SetKeyName(21, "text_128.png");
            this.GE_imageList.Images.SetKeyName(22, "draw_256.png");
            this.GE_imageList.Images.SetKeyName(23, "color_128.png");
            this.GE_imageList.Images.SetKeyName(24, "textColor_128.png");
            this.GE_imageList.Images.SetKeyName(25, "l_128.png");
            this.GE_imageList.Images.SetKeyName(26, "r_128.png");
            this.GE_imageList.Images.SetKeyName(27, "pageSte_128.png");
            this.GE_imageList.Images.SetKeyName(28, "Print_128.png");
            this.GE_imageList.Images.SetKeyName(29, "printpreview2.png");
            this.GE_imageList.Images.SetKeyName(30, "new_128.png");
            this.GE_imageList.Images.SetKeyName(31, "cut_256.png");
            this.GE_imageList.Images.SetKeyName(32, "newFile_256.png");
            this.GE_imageList.Images.SetKeyName(33, "select_256.png");
            this.GE_imageList.Images.SetKeyName(34, "pencil_512.png");
            this.GE_imageList.Images.SetKeyName(35, "ellipse_512.png");
            this.GE_imageList.Images.SetKeyName(36, "JT.png");
            this.GE_imageList.Images.SetKeyName(37, "line.png");
            this.GE_imageList.Images.SetKeyName(38, "rec_512.png");
            this.GE_imageList.Images.SetKeyName(39, "recs.png");
            this.GE_imageList.Images.SetKeyName(40, "fillellipse_512.png");
            this.GE_imageList.Images.SetKeyName(41, "Zline.png");
            this.GE_imageList.Images.SetKeyName(42, "select2_128.png");
            this.GE_imageList.Images.SetKeyName(43, "201hf.png");
            this.GE_imageList.Images.SetKeyName(44, "Fd.png");
            this.GE_imageList.Images.SetKeyName(45, "SX.png");
            this.GE_imageList.Images.SetKeyName(46, "T_128.png");
            this.GE_imageList.Images.SetKeyName(47, "saves_64.png");
            this.GE_imageList.Images.SetKeyName(48, "hand_48.png");
            this.GE_imageList.Images.SetKeyName(49, "reload_128.png");
            this.GE_imageList.Images.SetKeyName(50, "S_256.png");
            // 
            // GE_statusBar
            // 
            this.GE_statusBar.Location = new System.Drawing.Point(0, 539);
            this.GE_statusBar.Name = "GE_statusBar";
            this.GE_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbPanelTip,
            this.sbPanelFont,
            this.sbPanelViewScale,
            this.sbPanelMousePos});
            this.GE_statusBar.ShowPanels = true;
            this.GE_statusBar.Size = new System.Drawing.Size(784, 23);
            this.GE_statusBar.TabIndex = 6;
            // 
            // sbPanelTip
            // 
            this.sbPanelTip.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbPanelTip.Name = "sbPanelTip";
            this.sbPanelTip.Width = 457;
            // 
            // sbPanelFont
            // 
            this.sbPanelFont.Name = "sbPanelFont";
            this.sbPanelFont.Width = 150;
            // 
            // sbPanelViewScale
            // 
            this.sbPanelViewScale.Name = "sbPanelViewScale";
            this.sbPanelViewScale.Width = 60;
            // 
            // sbPanelMousePos
            // 
            this.sbPanelMousePos.Name = "sbPanelMousePos";
            // 
            // GE_toolBar
            // 
            this.GE_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.GE_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlBtnErase,
            this.sep2,
            this.tlBtnFreehand,
            this.tlBtnLine,
            this.tlBtnArrow,
            this.tlBtnLines,
            this.tlBtnFrameRect,
            this.tlBtnFillRect,
            this.tlBtnFrameEllipse,
            this.tlBtnFillEllipse,
            this.tlBtnImage,
            this.tlBtnText,
            this.sep3,
            this.tlBtnZoomIn,
            this.tlBtnZoomOut,
            this.tlbtnhand,
            this.tlBtnZoomResume,
            this.sep4,
            this.tlbtnExit});
            this.GE_toolBar.DropDownArrows = true;
            this.GE_toolBar.ImageList = this.GE_imageList;
            this.GE_toolBar.Location = new System.Drawing.Point(0, 44);
            this.GE_toolBar.Name = "GE_toolBar";
            this.GE_toolBar.ShowToolTips = true;
            this.GE_toolBar.Size = new System.Drawing.Size(784, 44);
            this.GE_toolBar.TabIndex = 5;
            this.GE_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.GE_toolBar_ButtonClick);
            // 
            // tlBtnErase
            // 
            this.tlBtnErase.ImageIndex = 22;
            this.tlBtnErase.Name = "tlBtnErase";
            this.tlBtnErase.ToolTipText = "橡皮擦";
            // 
            // sep2
            // 
            this.sep2.Name = "sep2";
            this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnFreehand
            // 
            this.tlBtnFreehand.ImageIndex = 34;
            this.tlBtnFreehand.Name = "tlBtnFreehand";
            this.tlBtnFreehand.ToolTipText = "铅笔 自由画线";
            // 
            // tlBtnLine
            // 
            this.tlBtnLine.ImageIndex = 37;
            this.tlBtnLine.Name = "tlBtnLine";
            this.tlBtnLine.ToolTipText = "画线 按住“Shift”画水平或垂直线条";
            // 
            // tlBtnArrow
            // 
            this.tlBtnArrow.ImageIndex = 36;
            this.tlBtnArrow.Name = "tlBtnArrow";
            this.tlBtnArrow.ToolTipText = "画箭头";
            // 
            // tlBtnLines
            // 
            this.tlBtnLines.ImageIndex = 41;
            this.tlBtnLines.Name = "tlBtnLines";
            this.tlBtnLines.ToolTipText = "画多段线";
            // 
            // tlBtnFrameRect
            // 
            this.tlBtnFrameRect.ImageIndex = 38;
            this.tlBtnFrameRect.Name = "tlBtnFrameRect";
            this.tlBtnFrameRect.ToolTipText = "画空心矩形";
            // 
            // tlBtnFillRect
            // 
            this.tlBtnFillRect.ImageIndex = 39;
            this.tlBtnFillRect.Name = "tlBtnFillRect";
            this.tlBtnFillRect.ToolTipText = "画实心矩形";
            // 
            // tlBtnFrameEllipse
            // 
            this.tlBtnFrameEllipse.ImageIndex = 35;
            this.tlBtnFrameEllipse.Name = "tlBtnFrameEllipse";
            this.tlBtnFrameEllipse.ToolTipText = "画空心矩形";
            // 
            // tlBtnFillEllipse
            // 
            this.tlBtnFillEllipse.ImageIndex = 40;
            this.tlBtnFillEllipse.Name = "tlBtnFillEllipse";
            this.tlBtnFillEllipse.ToolTipText = "画实心矩形";
            // 
            // tlBtnImage
            // 
            this.tlBtnImage.ImageIndex = 19;
            this.tlBtnImage.Name = "tlBtnImage";
            this.tlBtnImage.ToolTipText = "导入图像";
            // 
            // tlBtnText
            // 
            this.tlBtnText.ImageIndex = 21;
            this.tlBtnText.Name = "tlBtnText";
            this.tlBtnText.ToolTipText = "输入文字";
            // 
            // sep3
            // 
            this.sep3.Name = "sep3";
            this.sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnZoomIn
            // 
            this.tlBtnZoomIn.ImageIndex = 44;
            this.tlBtnZoomIn.Name = "tlBtnZoomIn";
            this.tlBtnZoomIn.ToolTipText = "放大视图";
            // 
            // tlBtnZoomOut
            // 
            this.tlBtnZoomOut.ImageIndex = 45;
            this.tlBtnZoomOut.Name = "tlBtnZoomOut";
            this.tlBtnZoomOut.ToolTipText = "缩小视图";
            // 
            // tlbtnhand
            // 
            this.tlbtnhand.ImageIndex = 48;
            this.tlbtnhand.Name = "tlbtnhand";
            this.tlbtnhand.ToolTipText = "移动视图";
            // 
            // tlBtnZoomResume
            // 
            this.tlBtnZoomResume.ImageIndex = 43;
            this.tlBtnZoomResume.Name = "tlBtnZoomResume";
            this.tlBtnZoomResume.ToolTipText = "恢复视图";
            // 
            // sep4
            // 
            this.sep4.Name = "sep4";
            this.sep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlbtnExit
            // 
            this.tlbtnExit.ImageIndex = 16;
            this.tlbtnExit.Name = "tlbtnExit";
            this.tlbtnExit.ToolTipText = "退出";
            // 
            // cmsCanvasMenuItem
            // 
            this.cmsCanvasMenuItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteMenuItem,
            this.menuItemCanvasBgColor,
            this.menuItemCanvasSize});
            this.cmsCanvasMenuItem.Name = "contextMenuStrip1";
            this.cmsCanvasMenuItem.Size = new System.Drawing.Size(125, 70);
            this.cmsCanvasMenuItem.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Size = new System.Drawing.Size(124, 22);
            this.pasteMenuItem.Text = "粘贴";
            this.pasteMenuItem.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // menuItemCanvasBgColor
            // 
            this.menuItemCanvasBgColor.Name = "menuItemCanvasBgColor";
            this.menuItemCanvasBgColor.Size = new System.Drawing.Size(124, 22);
            this.menuItemCanvasBgColor.Text = "画布背景";
            this.menuItemCanvasBgColor.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // menuItemCanvasSize
            // 
            this.menuItemCanvasSize.Name = "menuItemCanvasSize";
            this.menuItemCanvasSize.Size = new System.Drawing.Size(124, 22);
            this.menuItemCanvasSize.Text = "画布尺寸";
            this.menuItemCanvasSize.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.OriginAtMargins = true;
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            this.pageSetupDialog1.MinMargins = new System.Drawing.Printing.Margins(0, 20, 0, 20);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // tlbtnreload
            // 
            this.tlbtnreload.ImageIndex = 49;
            this.tlbtnreload.Name = "tlbtnreload";
            this.tlbtnreload.ToolTipText = "重置 开始新的绘制";
            // 
            // mainView
            // 
            this.mainView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainView.BackColor = System.Drawing.Color.Lavender;
            this.mainView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainView.ContextMenuStrip = this.cmsCanvasMenuItem;
            this.mainView.Location = new System.Drawing.Point(1, 92);
            this.mainView.Name = "mainView";
            this.mainView.Size = new System.Drawing.Size(782, 447);
            this.mainView.TabIndex = 7;
            this.mainView.ViewMatrix = matrix1;
            // 
            // tlbtnSaveExplain
            // 
            this.tlbtnSaveExplain.ImageIndex = 50;
            this.tlbtnSaveExplain.Name = "tlbtnSaveExplain";
            this.tlbtnSaveExplain.ToolTipText = "保存绘制完成的说明图片";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.GE_toolBar);
            this.Controls.Add(this.mainView);
            this.Controls.Add(this.GE_toolBar1);
            this.Controls.Add(this.GE_statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.KeyPreview = true;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelViewScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelMousePos)).EndInit();
            this.cmsCanvasMenuItem.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
