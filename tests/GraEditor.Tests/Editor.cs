using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using GraEditor.DrawTools;
using Xunit;

// The program's classes are singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GraEditor.Tests
{
    /// <summary>
    /// The main window as the start creates it, on fresh singletons, with drivers that press its
    /// toolbar buttons, use the mouse on its view, press keys on it and answer its dialogs.
    /// </summary>
    public class Editor : IDisposable
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly Queue<KeyValuePair<DialogResult, Action<object>>> answers = new Queue<KeyValuePair<DialogResult, Action<object>>>();
        static readonly HashSet<Form> answered = new HashSet<Form>();
        static Timer timer;

        public readonly frmMain Form;
        public readonly MainView View;

        public Editor() : this(NewForm())
        {
        }

        Editor(frmMain form)
        {
            Form = form;
            View = Get<MainView>("mainView");
        }

        static frmMain NewForm()
        {
            ResetProgram();
            frmMain form = new frmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Starts the program through its Main with these arguments, does act in the running
        /// window, then closes it.
        /// </summary>
        public static void Run(string[] args, Action<Editor> act)
        {
            ResetProgram();
            ExceptionDispatchInfo error = null;
            Timer start = new Timer();
            start.Interval = 50;
            start.Tick += delegate
            {
                start.Stop();
                frmMain main = null;
                foreach (Form form in Application.OpenForms)
                    if (form is frmMain) main = (frmMain)form;
                Editor ed = new Editor(main);
                try
                {
                    act(ed);
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                ed.Form.Close();
            };
            start.Start();
            typeof(frmMain).Assembly.GetType("GraEditor.Program").GetMethod("Main", All).Invoke(null, new object[] { args });
            if (error != null) error.Throw();
        }

        /// <summary>
        /// Forgets every singleton and static handler, as a new process would start.
        /// </summary>
        public static void ResetProgram()
        {
            foreach (Type t in typeof(Canvas).Assembly.GetTypes())
            {
                FieldInfo f = t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
                if (f != null) f.SetValue(null, null);
            }
            typeof(GraDrawTool).GetField("ActiveStateChanged", All).SetValue(null, null);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(frmMain).GetField(field, All).GetValue(Form);
        }

        public string Panel(string field)
        {
            return Get<StatusBarPanel>(field).Text;
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        /// <summary>
        /// Clicks a toolbar button: its toolbar raises ButtonClick as on a real click.
        /// </summary>
        public void Press(string button)
        {
            ToolBarButton btn = Get<ToolBarButton>(button);
            typeof(ToolBar).GetMethod("OnButtonClick", All).Invoke(btn.Parent, new object[] { new ToolBarButtonClickEventArgs(btn) });
            Application.DoEvents();
        }

        public void Mouse(string what, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            typeof(MainView).GetMethod("On" + what, All).Invoke(View, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        public void Click(int x, int y)
        {
            Mouse("MouseDown", x, y);
            Mouse("MouseUp", x, y);
        }

        public void Drag(int x1, int y1, int x2, int y2)
        {
            Mouse("MouseDown", x1, y1);
            Mouse("MouseMove", (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse("MouseMove", x2, y2);
            Mouse("MouseUp", x2, y2);
        }

        /// <summary>
        /// A key released on the main window.
        /// </summary>
        public void Key(Keys keyData)
        {
            Call(Form, "OnKeyUp", new KeyEventArgs(keyData));
        }

        /// <summary>
        /// The canvas as it would be saved.
        /// </summary>
        public static Color Pixel(int x, int y)
        {
            using (Bitmap bmp = Canvas.Instance.CreateBitmap())
            {
                return bmp.GetPixel(x, y);
            }
        }

        public static void AssertPixel(Color expected, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), Pixel(x, y).ToArgb());
        }

        public static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "GraEditorTests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.Delete(path);
            return path;
        }

        /// <summary>
        /// Answers the next modal dialog the program opens: act gets the common dialog behind it
        /// (or the form itself) to fill in, then the dialog closes with the result.
        /// </summary>
        public static void Answer(DialogResult result, Action<object> act = null)
        {
            answers.Enqueue(new KeyValuePair<DialogResult, Action<object>>(result, act));
            if (timer == null) StartTimer();
        }

        // A new timer for each answer, so that a dialog opened while answering is answered too.
        static void StartTimer()
        {
            timer = new Timer();
            timer.Interval = 50;
            timer.Tick += AnswerDialog;
            timer.Start();
        }

        static void AnswerDialog(object sender, EventArgs e)
        {
            Form dlg = null;
            foreach (Form form in Application.OpenForms)
                if (form.Visible && form.Modal && !answered.Contains(form)) dlg = form;
            if (answers.Count == 0 || dlg == null) return;
            timer.Stop();
            timer.Dispose();
            timer = null;
            answered.Add(dlg);
            KeyValuePair<DialogResult, Action<object>> answer = answers.Dequeue();
            if (answers.Count > 0) StartTimer();
            FieldInfo owner = dlg.GetType().GetField("owner", All);
            if (answer.Value != null) answer.Value(owner != null ? owner.GetValue(dlg) : dlg);
            if (dlg.Visible) dlg.DialogResult = answer.Key;
        }

        /// <summary>
        /// Types the file name into a file dialog and presses its Open or Save button.
        /// </summary>
        public static void ChooseFile(object fileDialog, string path)
        {
            // Mono's dialog makes thumbnails on a thread that holds this lock while it calls the
            // window; closing the dialog before that ends dead-locks, so it ends first.
            object view = typeof(FileDialog).GetField("mwfFileView", All).GetValue(fileDialog);
            object creator = view.GetType().GetField("thumbCreator", All).GetValue(view);
            object busy = creator == null ? new object() : creator.GetType().GetField("lockobject", All).GetValue(creator);
            for (int i = 0; i < 500; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                if (i >= 10 && System.Threading.Monitor.TryEnter(busy))
                {
                    System.Threading.Monitor.Exit(busy);
                    break;
                }
            }
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(fileDialog)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", All).GetValue(fileDialog)).PerformClick();
        }

        public void Dispose()
        {
            int unanswered = answers.Count;
            answers.Clear();
            Form.Dispose();
            Assert.True(unanswered == 0, "a dialog that was to be answered did not open");
        }
    }
}
