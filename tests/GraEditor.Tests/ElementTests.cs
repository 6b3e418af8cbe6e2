/*
 * Draws elements onto a white 50 by 50 bitmap and checks sample pixels, without the main window or
 * any singleton. The Draw helper paints its arguments in order, so a later element covers an
 * earlier one where they overlap.
 */
using System;
using System.Drawing;
using GraEditor.Elements;
using Xunit;

namespace GraEditor.Tests
{
    /// <summary>
    /// The rules of the drawing elements, checked on the pixels they draw.
    /// </summary>
    public class ElementTests
    {
        static Bitmap Draw(params GraElement[] elements)
        {
            Bitmap bmp = new Bitmap(50, 50);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                foreach (GraElement gra in elements)
                    gra.Draw(g);
            }
            return bmp;
        }

        /// <summary>
        /// ARGB values are compared because Color equality also compares names, so a named colour
        /// never equals the unnamed colour GetPixel returns.
        /// </summary>
        static void AssertColor(Color expected, Bitmap bmp, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bmp.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void ElementKeepsItsOwnCopyOfThePen()
        {
            Pen pen = new Pen(Color.Black, 1);
            ArrowGra arrow = new ArrowGra(pen, new Point(5, 25), new Point(45, 25));
            // Widening the element's pen must leave the caller's pen at width 1, and the 9-pixel
            // arrow drawn along y = 25 then reaches y = 25 + 4 = 29.
            arrow.PenExt.Pen.Width = 9;
            Assert.Equal(1, pen.Width);
            using (Bitmap bmp = Draw(arrow))
                AssertColor(Color.Black, bmp, 25, 29);
        }

        [Fact]
        public void ColourSetters_ChangeWhatEraseElementsDraw()
        {
            EraseRectGra rect = new EraseRectGra(Color.White, new Rectangle(0, 0, 20, 20));
            // The erase elements are created white, and recolouring their pen and brush must
            // change the colour they paint.
            rect.PenExt.Color = Color.Red;
            rect.BrushExt.Color = Color.Red;
            EraseLinesGra line = new EraseLinesGra(new Pen(Color.White, 3), new[] { new Point(30, 40), new Point(48, 40) });
            line.PenExt.Color = Color.Blue;
            using (Bitmap bmp = Draw(rect, line))
            {
                AssertColor(Color.Red, bmp, 10, 10);
                AssertColor(Color.Blue, bmp, 40, 40);
            }
        }

        [Fact]
        public void OnePointPolyline_DrawsNothing()
        {
            // A single point gives no segment, so the white background at that point stays.
            using (Bitmap bmp = Draw(new FreehandLinesGra(Pens.Black, new[] { new Point(10, 10) })))
                AssertColor(Color.White, bmp, 10, 10);
        }

        [Fact]
        public void Frame_OutlinesWithThePen_Fill_FillsWithTheBrush()
        {
            Rectangle left = new Rectangle(2, 2, 20, 20);
            Rectangle right = new Rectangle(26, 2, 20, 20);
            using (Bitmap bmp = Draw(new RectGra(Pens.Black, null, GraDrawMode.Frame, left),
                new RectGra(Pens.Black, Brushes.Red, GraDrawMode.Fill, right)))
            {
                // (2, 12) lies on the left outline and (12, 12) at its centre, which a frame
                // leaves white; (36, 12) is the centre of the filled right rectangle.
                AssertColor(Color.Black, bmp, 2, 12);
                AssertColor(Color.White, bmp, 12, 12);
                AssertColor(Color.Red, bmp, 36, 12);
            }
            using (Bitmap bmp = Draw(new EllipseGra(Pens.Black, null, GraDrawMode.Frame, left),
                new EllipseGra(Pens.Black, Brushes.Red, GraDrawMode.Fill, right)))
            {
                AssertColor(Color.Black, bmp, 2, 12);
                AssertColor(Color.White, bmp, 12, 12);
                // The corners (3, 3) and (27, 3) lie inside the bounding squares but outside the
                // ellipses, so both stay white.
                AssertColor(Color.White, bmp, 3, 3);
                AssertColor(Color.Red, bmp, 36, 12);
                AssertColor(Color.White, bmp, 27, 3);
            }
        }
    }
}
