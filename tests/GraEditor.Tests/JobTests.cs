/*
 * Drives the main window the way a user would, through Editor: pressing toolbar buttons, dragging
 * on the view, pressing keys and answering dialogs. It then checks the canvas pixels as they would
 * be saved, along with button states and status panels. JobTests starts each test from a new
 * window on reset singletons, where a drag with no tool pressed draws a black line on a 600 by 600
 * white canvas. StartTests instead goes through the program's Main, optionally with a drawing file
 * and an explanation path. Answers must be queued before the action that opens their dialog, and
 * each must be used.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GraEditor.DrawTools;
using Xunit;
using static GraEditor.Tests.Editor;

namespace GraEditor.Tests
{
    /// <summary>
    /// One test a job of the program, from its start, as a user would do it.
    /// </summary>
    public class JobTests : IDisposable
    {
        readonly Editor ed = new Editor();

        public void Dispose()
        {
            ed.Dispose();
        }

        [Fact]
        public void PencilEraserLineArrowAndPolyline_Draw()
        {
            // No tool is pressed first, so this drag uses the tool active at start, the pencil.
            ed.Drag(100, 100, 300, 100);
            ed.Press("tlBtnErase");
            // The eraser covers the middle of the pencil line from x = 150 to 250, so x = 120
            // stays black and x = 200 turns white.
            ed.Drag(150, 100, 250, 100);
            AssertPixel(Color.Black, 120, 100);
            AssertPixel(Color.White, 200, 100);

            ed.Press("tlBtnLine");
            ed.Drag(100, 200, 300, 200);
            AssertPixel(Color.Black, 200, 200);

            ed.Press("tlBtnArrow");
            ed.Drag(100, 300, 300, 300);
            // The arrow head is wider than the line just before its end.
            AssertPixel(Color.Black, 297, 301);
            // One pixel below the axis, the line body at x = 200 is white, so the black at x = 297
            // can only come from the head.
            AssertPixel(Color.White, 200, 301);

            ed.Press("tlBtnLines");
            ed.Key(Keys.Escape); // no line to end yet
            ed.Click(100, 400);
            ed.Mouse("MouseMove", 200, 400);
            ed.Click(200, 400);
            ed.Mouse("MouseMove", 200, 500);
            // Return ends the polyline at its two clicked points and drops the rubber-band segment
            // toward (200, 500), and later moves add nothing. So (150, 400) on the first segment
            // is black while (200, 450) and (250, 500) stay white.
            ed.Key(Keys.Return);
            ed.Mouse("MouseMove", 300, 500);
            AssertPixel(Color.Black, 150, 400);
            AssertPixel(Color.White, 200, 450);
            AssertPixel(Color.White, 250, 500);
        }

        [Fact]
        public void FrameAndFilledRectangleAndEllipse_Draw()
        {
            ed.Press("tlBtnFrameRect");
            ed.Drag(100, 100, 200, 200);
            ed.Press("tlBtnFillRect");
            ed.Drag(300, 100, 400, 200);
            ed.Press("tlBtnFrameEllipse");
            ed.Drag(100, 300, 200, 400);
            ed.Press("tlBtnFillEllipse");
            ed.Drag(300, 300, 400, 400);

            // Frames and fills are told apart at the squares' centres (150, 150) and (350, 150),
            // while the ellipses' corners (102, 302) and (302, 302) lie inside their bounding
            // boxes but outside the curves.
            AssertPixel(Color.Black, 100, 150);
            AssertPixel(Color.White, 150, 150);
            AssertPixel(Color.Black, 350, 150);
            AssertPixel(Color.Black, 100, 350);
            AssertPixel(Color.White, 150, 350);
            AssertPixel(Color.White, 102, 302);
            AssertPixel(Color.Black, 350, 350);
            AssertPixel(Color.White, 302, 302);
        }

        [Fact]
        public void ImageFillsDraggedRectangle_TextCommitsOnEnter()
        {
            string file = TempFile("insert.png");
            using (Bitmap bmp = new Bitmap(40, 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
                bmp.Save(file);
            }
            ed.Press("tlBtnImage");
            // The drag opens the file dialog. Choosing a file holding text instead of image data
            // brings an error box, answered by the second queued OK, and no element is added.
            string bad = TempFile("bad.png");
            File.WriteAllText(bad, "no image");
            Answer(DialogResult.OK, dlg => ChooseFile(dlg, bad));
            Answer(DialogResult.OK); // the error message
            ed.Drag(100, 100, 300, 200);
            Assert.Empty(Canvas.Instance.GraList);
            Answer(DialogResult.OK, dlg => ChooseFile(dlg, file));
            ed.Drag(100, 100, 300, 200);
            // The 40 by 20 image, red on its left half and blue on its right, is stretched over
            // the 200 by 100 dragged rectangle, so its halves meet at x = 200: (150, 150) is red
            // and (250, 150) is blue.
            AssertPixel(Color.Red, 150, 150);
            AssertPixel(Color.Blue, 250, 150);

            ed.Press("tlBtnText");
            ed.Drag(100, 300, 400, 350);
            // The text drag puts exactly one TextBox on the view. Enter in it must remove the box,
            // hand focus back to the window and append a TextGra element.
            TextBox box = Assert.IsType<TextBox>(Assert.Single(ed.View.Controls));
            box.Text = "Hello";
            Call(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Empty(ed.View.Controls);
            Assert.True(ed.Form.ContainsFocus); // the window's keys work again
            Assert.IsType<Elements.TextGra>(Canvas.Instance.GraList[Canvas.Instance.GraList.Count - 1]);
            // Only some pixel in the 300 by 50 text area must be dark, because glyph shapes depend
            // on the font.
            Assert.Contains(Pixels(100, 300, 300, 50), c => c.R < 128);
        }

        static Color[] Pixels(int x, int y, int w, int h)
        {
            using (Bitmap bmp = Canvas.Instance.CreateBitmap())
            {
                // Reads a w by h block row by row: index i maps to column i % w and row i / w, so
                // with w = 300, i = 301 is pixel (x + 1, y + 1).
                Color[] colors = new Color[w * h];
                for (int i = 0; i < colors.Length; i++)
                    colors[i] = bmp.GetPixel(x + i % w, y + i / w);
                return colors;
            }
        }

        [Fact]
        public void ZoomInOutAndReset_ShowPercent_HandScrolls()
        {
            ed.Press("tlBtnZoomIn");
            Assert.StartsWith("120", ed.Panel("sbPanelViewScale"));
            // At 120 percent the 600 by 600 canvas needs 720 by 720 of scroll area. Zoom out then
            // shows 96, which is 120 × 0.8 rather than a return to 100, and only the reset button
            // restores 100.
            Assert.Equal(new Size(720, 720), ed.View.AutoScrollMinSize);
            ed.Press("tlBtnZoomOut");
            Assert.StartsWith("96", ed.Panel("sbPanelViewScale"));
            ed.Press("tlBtnZoomResume");
            Assert.StartsWith("100", ed.Panel("sbPanelViewScale"));

            ed.Press("tlbtnhand");
            ed.Mouse("MouseDown", 300, 300);
            ed.Mouse("MouseMove", 300, 200);
            ed.Mouse("MouseMove", 300, 199);
            ed.Mouse("MouseUp", 300, 199);
            // The hand drag moves the pointer up by 101 view pixels in two steps, and the test
            // pins the resulting vertical scroll value at 20.
            Assert.Equal(20, ed.View.VerticalScroll.Value);
        }

        [Fact]
        public void SelectCopyPasteCutDeleteAll_AndTheirEnabledStates()
        {
            ToolBarButton cut = ed.Get<ToolBarButton>("tlBtnCut");
            ToolBarButton copy = ed.Get<ToolBarButton>("tlBtnCopy");
            ToolStripMenuItem paste = ed.Get<ToolStripMenuItem>("pasteMenuItem");
            ed.Press("tlBtnFillRect");
            ed.Drag(100, 100, 200, 200);
            // Drawing alone enables none of cut, copy or paste: only a selection enables the first
            // two, and only a copy enables paste.
            Assert.False(cut.Enabled || copy.Enabled || paste.Enabled);

            ed.Press("tlBtnSelect");
            ed.Drag(100, 100, 150, 150);
            Assert.True(cut.Enabled && copy.Enabled);
            ed.Press("tlBtnCopy");
            Assert.True(paste.Enabled);
            ed.Key(Keys.Control | Keys.V);
            // Ctrl+V places the copied 50 by 50 block at the canvas origin, so (10, 10) is black
            // and (60, 60), past the block, is white.
            AssertPixel(Color.Black, 10, 10);
            AssertPixel(Color.White, 60, 60);

            ed.Press("tlBtnCut");
            // Cut clears the still-selected area from (100, 100) to (150, 150) and drops the
            // selection, which disables cut and copy. The rest of the square, such as (180, 180),
            // stays black.
            AssertPixel(Color.White, 120, 120);
            AssertPixel(Color.Black, 180, 180);
            Assert.False(cut.Enabled || copy.Enabled);

            ed.Key(Keys.Control | Keys.A);
            // Ctrl+A selects the whole 600 by 600 canvas and Escape clears the selection. Delete
            // after a new Ctrl+A wipes everything, the pasted block included.
            Assert.Equal(new Rectangle(0, 0, 600, 600), SelectDrawTool.Instance.SelectRectGra.Rect);
            ed.Key(Keys.Escape);
            Assert.Null(SelectDrawTool.Instance.SelectRectGra);
            ed.Key(Keys.Control | Keys.A);
            ed.Key(Keys.Delete);
            AssertPixel(Color.White, 180, 180);
            AssertPixel(Color.White, 10, 10);
        }

        [Fact]
        public void UndoRedo_MoveTheNewestElement_ButtonsFollow()
        {
            ToolBarButton undo = ed.Get<ToolBarButton>("tlBtnUndo");
            ToolBarButton redo = ed.Get<ToolBarButton>("tlBtnRedo");
            // The buttons follow the element lists: with one element drawn, undo disables undo and
            // enables redo, and redo swaps them back.
            Assert.False(undo.Enabled || redo.Enabled);

            ed.Drag(100, 100, 200, 100);
            Assert.True(undo.Enabled);
            ed.Press("tlBtnUndo");
            AssertPixel(Color.White, 150, 100);
            Assert.False(undo.Enabled);
            Assert.True(redo.Enabled);
            ed.Press("tlBtnRedo");
            AssertPixel(Color.Black, 150, 100);
            Assert.True(undo.Enabled);
            Assert.False(redo.Enabled);
        }

        [Fact]
        public void PenColourFontAndWidth_ReachTheDrawingAndToolbar()
        {
            // The colour dialog's answer picks red, and two toolbar images are expected to show it
            // at their pixel (10, 28).
            Answer(DialogResult.OK, dlg => ((ColorDialog)dlg).Color = Color.Red);
            ed.Press("tlBtnColor");
            ImageList images = ed.Get<ImageList>("GE_imageList");
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)images.Images[23]).GetPixel(10, 28).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)images.Images[21]).GetPixel(10, 28).ToArgb());

            Answer(DialogResult.OK, dlg => ((FontDialog)dlg).Font = new Font(FontFamily.GenericSerif, 20));
            ed.Press("tlBtnFont");
            Assert.Equal(FontFamily.GenericSerif.Name + " -- 20", ed.Panel("sbPanelFont"));

            // The width menu has 16 items and checks only the chosen one. The eighth item gives a
            // red line that reaches 6 pixels below its axis at y = 100 but not 8.
            Menu.MenuItemCollection widths = ed.Get<ContextMenu>("muPenWidth").MenuItems;
            Assert.Equal(16, widths.Count);
            widths[7].PerformClick();
            Assert.True(widths[7].Checked);
            Assert.False(widths[0].Checked);
            ed.Press("tlBtnLine");
            ed.Drag(100, 100, 300, 100);
            AssertPixel(Color.Red, 200, 106);
            AssertPixel(Color.White, 200, 108);
        }

        [Fact]
        public void NewAfterOfferingToSave_OpenImage_SaveAndSaveAs()
        {
            ed.Drag(100, 100, 200, 100);
            // New first offers to save the pencil line, answered No, then shows the canvas dialog.
            // Its colour button opens a third dialog, whose answer is queued from inside the
            // second answer so that it is waiting when the colour dialog opens.
            Answer(DialogResult.No);
            Answer(DialogResult.OK, dlg =>
            {
                NewCanvasCfg cfg = (NewCanvasCfg)dlg;
                cfg.CanvasSize = new Size(300, 200);
                Answer(DialogResult.OK, colorDlg => ((ColorDialog)colorDlg).Color = Color.Yellow);
                Call(cfg, "btnBackColor_Click", cfg, EventArgs.Empty);
            });
            ed.Press("tlBtnNew");
            Assert.Equal(new Size(300, 200), Canvas.Instance.Size);
            AssertPixel(Color.Yellow, 150, 100);
            // The new canvas takes the dialog's 300 by 200 size and yellow background, and the
            // title goes back to the default name.
            Assert.Equal("图形编辑器 -- NewImage.bmp", ed.Form.Text);

            string file = TempFile("open.png");
            using (Bitmap bmp = new Bitmap(40, 30))
            {
                bmp.SetPixel(5, 5, Color.Green);
                bmp.Save(file);
            }
            string bad = TempFile("bad.png");
            File.WriteAllText(bad, "no image");
            Answer(DialogResult.OK, dlg => ChooseFile(dlg, bad));
            Answer(DialogResult.OK); // the error message
            ed.Press("tlBtnOpen");
            // A failed open, answered by an error box, keeps the 300 by 200 canvas. A good one
            // takes the file's 40 by 30 size and puts its path in the title.
            Assert.Equal(new Size(300, 200), Canvas.Instance.Size);
            Answer(DialogResult.OK, dlg => ChooseFile(dlg, file));
            ed.Press("tlBtnOpen");
            Assert.Equal(new Size(40, 30), Canvas.Instance.Size);
            AssertPixel(Color.Green, 5, 5);
            Assert.Equal("图形编辑器 -- " + file, ed.Form.Text);

            // The first save of an opened file asks, with its name filled in; the next does not.
            ed.Press("tlBtnFillRect");
            ed.Drag(20, 10, 30, 20);
            string png = TempFile("save.png");
            Answer(DialogResult.OK, dlg =>
            {
                Assert.Equal(file, ((SaveFileDialog)dlg).FileName);
                ChooseFile(dlg, png);
            });
            ed.Press("tlBtnSave");
            // No answer is queued for this second save, so it must write to the chosen PNG without
            // a dialog. The black pixel at (35, 25) comes from the rectangle drawn after the first
            // save.
            ed.Drag(30, 20, 40, 30);
            ed.Press("tlBtnSave");
            using (Bitmap saved = new Bitmap(png))
                Assert.Equal(Color.Black.ToArgb(), saved.GetPixel(35, 25).ToArgb());

            string jpg = TempFile("saveas.jpg");
            Answer(DialogResult.OK, dlg => ChooseFile(dlg, jpg));
            // Save as asks even after a save has happened, writes JPEG for the .jpg name and moves
            // the title to the new path.
            ed.Press("tlbtnSaves");
            using (Image saved = Image.FromFile(jpg))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, saved.RawFormat);
            Assert.Equal("图形编辑器 -- " + jpg, ed.Form.Text);
        }

        [Fact]
        public void CanvasMenu_BackgroundColourRecoloursEraseMarks_AndCanvasSize()
        {
            ed.Drag(100, 100, 200, 100);
            ed.Press("tlBtnErase");
            ed.Drag(150, 100, 250, 100);
            Answer(DialogResult.OK, dlg => ((ColorDialog)dlg).Color = Color.Cyan);
            ed.Get<ToolStripMenuItem>("menuItemCanvasBgColor").PerformClick();
            // The background colour reaches erased marks too: (200, 100), erased from the pencil
            // line, turns cyan along with the untouched background, while (120, 100) on the line
            // stays black.
            AssertPixel(Color.Cyan, 300, 300);
            AssertPixel(Color.Cyan, 200, 100);
            AssertPixel(Color.Black, 120, 100);

            Answer(DialogResult.OK, dlg =>
            {
                // The size dialog opens showing the current 600 by 600. The new 250 by 150 reaches
                // both the canvas and the view's scroll area, and the cyan background survives.
                Assert.Equal(new Size(600, 600), ((NewCanvasCfg)dlg).CanvasSize);
                ((NewCanvasCfg)dlg).CanvasSize = new Size(250, 150);
            });
            ed.Get<ToolStripMenuItem>("menuItemCanvasSize").PerformClick();
            Assert.Equal(new Size(250, 150), Canvas.Instance.Size);
            Assert.Equal(new Size(250, 150), ed.View.AutoScrollMinSize);
            AssertPixel(Color.Cyan, 240, 140); // the background is kept

            Answer(DialogResult.OK, dlg =>
            {
                Answer(DialogResult.OK, colorDlg => ((ColorDialog)colorDlg).Color = Color.Yellow);
                // The size dialog's colour button recolours the erased marks as well, here to
                // yellow.
                Call(dlg, "btnBackColor_Click", dlg, EventArgs.Empty);
            });
            ed.Get<ToolStripMenuItem>("menuItemCanvasSize").PerformClick();
            AssertPixel(Color.Yellow, 200, 100);
        }

        [Fact]
        public void SaveExplanation_WithoutPath_ShowsTheError()
        {
            string message = null;
            // Started without arguments, the window has no explanation path, so the button shows
            // an error box instead of storing an explanation bitmap. The box's text is read from
            // its non-public field.
            Answer(DialogResult.OK, dlg => message = (string)dlg.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dlg));
            ed.Press("tlbtnSaveExplain");
            Assert.Equal("保存产品说明图出错，关闭后重试！", message);
            Assert.Null(ed.Form.EplainBitmap);
        }

        [Fact]
        public void Exit_ClosesTheWindow()
        {
            ed.Press("tlbtnExit");
            // Exit closes the window and disposes it.
            Assert.True(ed.Form.IsDisposed);
        }

        [Fact]
        public void PreviewPrintAndPageSetup_OnThePrinter_EraseMarksPrintWhite()
        {
            Canvas.Instance.BackColor = Color.Cyan;
            ed.Press("tlBtnFillRect");
            ed.Drag(50, 50, 250, 200);
            ed.Press("tlBtnErase");
            // The eraser crosses the black square at y = 120. On screen that line shows the cyan
            // background, but printed it must be white.
            ed.Drag(30, 120, 280, 120);

            Answer(DialogResult.OK, dlg => Assert.IsType<PageSetupDialog>(dlg));
            ed.Press("tlbtnprintSet");
            Answer(DialogResult.OK, dlg => Assert.IsType<PrintPreviewDialog>(dlg));
            ed.Press("tlbtnprintpreview");
            // Mono's preview leaves a controller on the document that only previews.
            ed.Get<PrintDocument>("printDocument1").PrintController = new PreviewPrintController();
            // The test counts the files in the PDF folder under the personal folder and expects
            // printing to add one, waiting up to 150 × 200 ms = 30 seconds for it.
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
            int printed = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir).Length : 0;
            ed.Press("tlbtnprint");
            for (int i = 0; i < 150 && (!Directory.Exists(pdfDir) || Directory.GetFiles(pdfDir).Length == printed); i++)
                Thread.Sleep(200);
            Assert.Equal(printed + 1, Directory.GetFiles(pdfDir).Length);

            using (Bitmap page = new Bitmap(600, 600))
            using (Graphics g = Graphics.FromImage(page))
            {
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(0, 0, 600, 600), new Rectangle(0, 0, 600, 600), new PageSettings());
                // The page handler is called directly on a 600 by 600 bitmap so the printed pixels
                // can be read: (100, 100) inside the square is black and (100, 120) on the erase
                // line is white, while the canvas keeps cyan there.
                Call(ed.Form, "printDocument1_PrintPage", ed.Get<PrintDocument>("printDocument1"), e);
                Assert.Equal(Color.Black.ToArgb(), page.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(100, 120).ToArgb());
            }
            AssertPixel(Color.Cyan, 100, 120);
        }
    }

    /// <summary>
    /// The jobs that begin at the program's start, through its Main.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Start_ShowsTitleCanvasPencilAndStatusBar()
        {
            // Main with no arguments gives the default title, the pencil with its button pushed, a
            // white 600 by 600 canvas, a 12-point font and 100 percent zoom.
            Run(new string[0], ed =>
            {
                Assert.Equal("图形编辑器 -- NewImage.bmp", ed.Form.Text);
                Assert.IsType<FreehandDrawTool>(GraDrawToolMgr.Instance.ActiveDrawTool);
                Assert.True(ed.Get<ToolBarButton>("tlBtnFreehand").Pushed);
                Assert.Equal(new Size(600, 600), Canvas.Instance.Size);
                AssertPixel(Color.White, 599, 599);
                Assert.Equal(DrawEnvMgr.Instance.Font.Name + " -- 12", ed.Panel("sbPanelFont"));
                Assert.StartsWith("100", ed.Panel("sbPanelViewScale"));

                ed.Mouse("MouseMove", 13, 11);
                // The panel reports 15 and 10 for the raw event point (13, 11), so it does not
                // show the raw view position.
                Assert.Equal("X= 15 Y= 10", ed.Panel("sbPanelMousePos"));
                ed.Drag(100, 100, 200, 100);
                // The first drawing marks the document as modified with an asterisk in the title.
                Assert.Equal("图形编辑器 -- NewImage.bmp*", ed.Form.Text);
            });
        }

        [Fact]
        public void StartWithOutlineAndPath_ResetKeepsOutline_SaveExplanationWritesIt()
        {
            string outline = TempFile("outline.png");
            string explain = TempFile("explain.png");
            using (Bitmap bmp = new Bitmap(300, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Green, 10, 10, 20, 20);
                bmp.Save(outline);
            }
            // Main gets the drawing as its first argument and the explanation path as its second,
            // and the canvas takes the drawing's 300 by 200 size.
            Run(new[] { outline, explain }, ed =>
            {
                Assert.Equal(new Size(300, 200), Canvas.Instance.Size);
                ed.Press("tlBtnLine");
                ed.Drag(100, 100, 200, 100);
                // Reload drops the drawn line and the undo history but keeps the original drawing,
                // so (15, 15) stays green and undo is disabled.
                ed.Press("tlbtnreload");
                AssertPixel(Color.White, 150, 100);
                AssertPixel(Color.Green, 15, 15);
                Assert.False(ed.Get<ToolBarButton>("tlBtnUndo").Enabled);

                ed.Drag(100, 150, 200, 150);
                ed.Press("tlbtnSaveExplain");
                Assert.NotNull(ed.Form.EplainBitmap);
            });
            // Run returns only after the window closes, so the file written by the explanation
            // button can be opened here. It holds the original drawing plus the line drawn after
            // the reload.
            using (Bitmap saved = new Bitmap(explain))
            {
                Assert.Equal(new Size(300, 200), saved.Size);
                Assert.Equal(Color.Green.ToArgb(), saved.GetPixel(15, 15).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), saved.GetPixel(150, 150).ToArgb());
            }
        }
    }
}
