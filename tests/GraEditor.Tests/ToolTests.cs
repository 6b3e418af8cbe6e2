/*
 * Tests the drawing tools through a fresh Editor per test, which xUnit creates with each
 * test-class instance and disposes afterwards, while tools, canvas and selection are reached
 * through shared singletons. Each test presses toolbar buttons or registers a tool, sends mouse
 * and key input to the view, then checks the canvas element list, the view's child controls,
 * toolbar state or rendered pixels. The Shift subclasses report Shift as held, so the modifier
 * rules can be tested without a real keyboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GraEditor.DrawTools;
using Xunit;
using static GraEditor.Tests.Editor;

namespace GraEditor.Tests
{
    /// <summary>
    /// The rules of the drawing tools, driven through the tool manager and the view.
    /// </summary>
    public class ToolTests : IDisposable
    {
        /// <summary>
        /// A new instance per test keeps one test's editor from leaking into the next.
        /// </summary>
        readonly Editor ed = new Editor();

        /// <summary>
        /// Reports Shift as always held, so every drag uses the tool's Shift behaviour.
        /// </summary>
        class ShiftLineTool : LineDrawTool
        {
            protected override Keys ModifierKeys { get { return Keys.Shift; } }
        }

        class ShiftFillRectTool : FillRectDrawTool
        {
            protected override Keys ModifierKeys { get { return Keys.Shift; } }
        }

        class ShiftFrameEllipseTool : FrameEllipseDrawTool
        {
            protected override Keys ModifierKeys { get { return Keys.Shift; } }
        }

        class ShiftImageTool : ImageDrawTool
        {
            protected override Keys ModifierKeys { get { return Keys.Shift; } }
        }

        public void Dispose()
        {
            ed.Dispose();
        }

        void Use(GraDrawTool tool)
        {
            // The tool is registered before it is activated, because SetActiveTool selects by
            // type.
            GraDrawToolMgr.Instance.AddDrawTool(tool);
            GraDrawToolMgr.Instance.SetActiveTool(tool.Type);
        }

        [Fact]
        public void Shift_SnapsLinesAndMakesSquaresAndCirclesInTheDragDirection()
        {
            Use(new ShiftLineTool());
            // A drag of dx 100, dy 30 snaps to horizontal, ending at (200,100); the next drag, dx
            // 20, dy 100, snaps to vertical, ending at (300,200).
            ed.Drag(100, 100, 200, 130);
            ed.Drag(300, 100, 320, 200);
            AssertPixel(Color.Black, 200, 100);
            AssertPixel(Color.Black, 300, 200);

            Use(new ShiftFillRectTool());
            // A drag of dx -50, dy -20 makes a 50-pixel square up and to the left, spanning x
            // 250..300 and y 350..400, so (255,355) is inside and (305,355) is outside.
            ed.Drag(300, 400, 250, 380);
            AssertPixel(Color.Black, 255, 355);
            AssertPixel(Color.White, 305, 355);

            Use(new ShiftFrameEllipseTool());
            // The larger extent, 100, gives a circle in 400..500 on both axes: (450,500) lies on
            // its frame and the centre (450,450) stays unfilled.
            ed.Drag(400, 400, 500, 430);
            AssertPixel(Color.Black, 450, 500);
            AssertPixel(Color.White, 450, 450);

            ed.Press("tlBtnZoomIn");
            Use(new ShiftImageTool());
            ed.Mouse("MouseDown", 100, 300);
            ed.Mouse("MouseMove", 300, 350);
            // The last element in the list is taken as the image's frame, which must be square.
            Rectangle frame = ((Elements.RectGra)Canvas.Instance.GraList[Canvas.Instance.GraList.Count - 1]).Rect;
            Assert.Equal(frame.Width, frame.Height);
        }

        [Fact]
        public void SwitchingTools_PushesTheButtonAndShowsTheTip()
        {
            ed.Press("tlBtnLine");
            Assert.IsType<LineDrawTool>(GraDrawToolMgr.Instance.ActiveDrawTool);
            Assert.True(ed.Get<ToolBarButton>("tlBtnLine").Pushed);
            Assert.False(ed.Get<ToolBarButton>("tlBtnFreehand").Pushed);
            Assert.Equal("按下“shift'键绘制水平或垂直线", ed.Panel("sbPanelTip"));
            ed.Press("tlBtnFreehand");
            Assert.Equal("", ed.Panel("sbPanelTip"));
        }

        [Fact]
        public void Selection_StaysInTheCanvas_ClickSelectsNothing_NeverAnElement()
        {
            ed.Press("tlBtnSelect");
            ed.Drag(500, 500, 700, 700);
            // The drag is clipped, so 200 pixels of movement yield a 100-pixel selection.
            Assert.Equal(new Rectangle(500, 500, 100, 100), SelectDrawTool.Instance.SelectRectGra.Rect);
            Assert.Empty(Canvas.Instance.GraList);
            AssertPixel(Color.White, 500, 550);
            ed.Click(100, 100);
            Assert.Null(SelectDrawTool.Instance.SelectRectGra);

            // Cut, Delete and paste with nothing selected must add no element.
            ed.Press("tlBtnCut");
            ed.Key(Keys.Delete);
            ed.Key(Keys.Control | Keys.V);
            Assert.Empty(Canvas.Instance.GraList);

            ed.Key(Keys.Control | Keys.A);
            ed.Press("tlBtnLine");
            Assert.Null(SelectDrawTool.Instance.SelectRectGra);
        }

        [Fact]
        public void Text_EscapeCancels_AnotherButtonOrAClickOutsideCommits()
        {
            ed.Press("tlBtnText");
            ed.Drag(100, 100, 300, 150);
            ((TextBox)ed.View.Controls[0]).Text = "x";
            // Escape on the text box removes it and adds no element.
            Call(ed.View.Controls[0], "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Empty(ed.View.Controls);
            Assert.Empty(Canvas.Instance.GraList);

            ed.Drag(100, 100, 300, 150);
            ((TextBox)ed.View.Controls[0]).Text = "x";
            // A click outside the box commits its text as one element.
            ed.Click(400, 400);
            Assert.Single(Canvas.Instance.GraList);
            ed.Drag(100, 200, 300, 250);
            ((TextBox)ed.View.Controls[0]).Text = "y";
            // Pressing another button commits the open text and removes the box.
            ed.Press("tlBtnZoomIn");
            Assert.Equal(2, Canvas.Instance.GraList.Count);
            Assert.Empty(ed.View.Controls);
        }

        [Fact]
        public void ImageAndText_ClickWithoutDrag_LeavesNothing()
        {
            ed.Press("tlBtnImage");
            ed.Click(100, 100);
            ed.Press("tlBtnText");
            ed.Click(100, 100);
            Assert.Empty(Canvas.Instance.GraList);
            Assert.Empty(ed.View.Controls);
        }

        [Fact]
        public void Polyline_EndsOnEnterReleasedWhileTheToolbarHasFocus()
        {
            ed.Press("tlBtnLines");
            ed.Click(100, 100);
            ed.Mouse("MouseMove", 200, 100);
            ed.Click(200, 100);
            ToolBar bar = ed.Get<ToolBar>("GE_toolBar");
            // A key-up message for Return is sent straight to the toolbar, as if Enter were
            // released while it has focus.
            object[] message = { Message.Create(bar.Handle, 0x101, (IntPtr)Keys.Return, IntPtr.Zero) };
            Call(bar, "ProcessKeyMessage", message);
            ed.Press("tlBtnZoomIn");
            ed.Key(Keys.Return); // the ended line stays as it is
            ed.Mouse("MouseMove", 200, 300);
            // The first segment stays drawn, and no rubber band follows the mouse to (200,300).
            AssertPixel(Color.Black, 150, 100);
            AssertPixel(Color.White, 200, 200);
            AssertPixel(Color.White, 184, 92);

            ed.Click(100, 400);
            ed.Press("tlBtnLine");
            ed.Press("tlBtnLines");
            ed.Click(300, 400);
            ed.Mouse("MouseMove", 400, 400);
            AssertPixel(Color.White, 166, 333); // a new line, not joined to the one left open
        }
    }
}
