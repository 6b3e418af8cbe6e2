/*
 * Checks saving, opening, reloading, undo and redo, and zoom and scroll on the canvas singleton
 * through a freshly built main window. Each test gets its own Editor, and disposing it also fails
 * the test if a queued dialog answer was never used.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;
using static GraEditor.Tests.Editor;

namespace GraEditor.Tests
{
    /// <summary>
    /// The canvas, its view and the edit stack, as the main window joins them.
    /// </summary>
    public class DocumentTests : IDisposable
    {
        readonly Editor ed = new Editor();

        public void Dispose()
        {
            ed.Dispose();
        }

        /// <summary>
        /// The extension alone decides the format, and the upper-case PNG row shows the match
        /// ignores case.
        /// </summary>
        [Theory]
        [InlineData("a.bmp", "Bmp")]
        [InlineData("a.jpg", "Jpeg")]
        [InlineData("a.gif", "Gif")]
        [InlineData("a.PNG", "Png")]
        public void Save_WritesTheCanvasInTheFormatOfItsExtension(string name, string format)
        {
            Canvas.Instance.BackColor = Color.Yellow;
            ed.Press("tlBtnFillRect");
            ed.Drag(100, 100, 200, 200);
            Canvas.Instance.Name = TempFile(name);
            Canvas.Instance.Save();
            Assert.False(Canvas.Instance.IsModified);
            Assert.True(Canvas.Instance.IsSavedOnce);
            using (Bitmap saved = new Bitmap(Canvas.Instance.Name))
            {
                Assert.Equal(format, new ImageFormatConverter().ConvertToString(saved.RawFormat));
                Assert.Equal(new Size(600, 600), saved.Size);
                // Brightness and saturation thresholds stand in for exact colours because JPEG and
                // GIF may shift pixel values; (150, 150) is inside the black fill and (50, 50) is
                // on the yellow background.
                Assert.True(saved.GetPixel(150, 150).GetBrightness() < 0.1);
                Assert.True(saved.GetPixel(50, 50).GetSaturation() > 0.8);
            }
        }

        [Fact]
        public void Open_CancelledChangesNothing_ReloadGoesBackToTheOpenedImage()
        {
            Answer(DialogResult.Cancel);
            Assert.False(Canvas.Instance.Open());
            Assert.Equal("", Canvas.Instance.Name);

            string file = TempFile("reload.png");
            using (Bitmap bmp = new Bitmap(80, 60))
            {
                bmp.SetPixel(5, 5, Color.Green);
                bmp.Save(file);
            }
            Answer(DialogResult.OK, dlg => ChooseFile(dlg, file));
            Assert.True(Canvas.Instance.Open());
            Canvas.Instance.Close();
            Assert.False(Canvas.Instance.IsSavedOnce);
            ed.Press("tlBtnFillRect");
            ed.Drag(0, 0, 20, 20);
            ed.Press("tlBtnUndo");
            Canvas.Instance.Size = new Size(300, 300);
            Canvas.Instance.BackColor = Color.Red;

            // Reload drops the elements and the redo history set up above, restores the opened
            // file's 80 by 60 size and pixels, and sets the background back to white rather than
            // the red set above.
            Canvas.Instance.ReloadCanvas();
            Assert.Empty(Canvas.Instance.GraList);
            Assert.Empty(GraEditStackMgr.Instance.GraRedoList);
            Assert.Equal(new Size(80, 60), Canvas.Instance.Size);
            AssertPixel(Color.Green, 5, 5);
            Assert.Equal(Color.White.ToArgb(), Canvas.Instance.BackColor.ToArgb());
        }

        [Fact]
        public void UndoAndRedo_MoveTheNewestFirst_AndNothingWhenEmpty()
        {
            GraEditStackMgr.Instance.Redo();
            ed.Drag(100, 100, 200, 100);
            ed.Drag(100, 200, 200, 200);
            // The third undo runs with nothing left and must change nothing. The redo then
            // restores the element undone last, the line at y = 100, and leaves the line at y =
            // 200 on the redo list.
            GraEditStackMgr.Instance.Undo();
            GraEditStackMgr.Instance.Undo();
            GraEditStackMgr.Instance.Undo();
            GraEditStackMgr.Instance.Redo();
            AssertPixel(Color.Black, 150, 100);
            AssertPixel(Color.White, 150, 200);
            Assert.Single(GraEditStackMgr.Instance.GraRedoList);
        }

        [Fact]
        public void ViewAndCanvasPoints_FollowZoomAndScroll()
        {
            ed.View.ScaleView(2f);
            ed.View.AutoScrollPosition = new Point(100, 50);
            Application.DoEvents();
            Point scroll = ed.View.AutoScrollPosition;
            Assert.Equal(new Point(-100, -50), scroll);
            // At zoom 2 with scroll (100, 50), view point (100, 100) maps to canvas ((100 + 100) /
            // 2, (100 + 50) / 2) = (100, 75); going the other way, canvas rectangle (50, 50, 100,
            // 50) gives x = 50 × 2 − 100 = 0, y = 50 × 2 − 50 = 50 and a doubled size of 200 by
            // 100.
            Assert.Equal(new Point(100, 75), ed.View.ConvertViewToCanvasPt(new Point(100, 100)));
            Assert.Equal(new Rectangle(0, 50, 200, 100), ed.View.ConvertCanvasToViewBitmapRect(new Rectangle(50, 50, 100, 50)));

            ed.Press("tlBtnFillRect");
            // The view drag covers canvas (100, 75) to (120, 95), so (110, 85) is filled and (95,
            // 85), left of it, is not.
            ed.Drag(100, 100, 140, 140);
            AssertPixel(Color.Black, 110, 85);
            AssertPixel(Color.White, 95, 85);
        }
    }
}
