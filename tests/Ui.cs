using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Xunit;

namespace Sto_Product.Tests
{
    // Runs every form on one UI thread, as the host does, and answers the dialogs they open as a user would.
    public static class Ui
    {
        static Control marshal;
        sealed class Expectation { public Func<Form, bool> Match; public Action<Form>[] Steps; public string What; }
        static readonly List<Expectation> expected = new List<Expectation>();   // dialogs expected and not yet opened
        static readonly HashSet<Form> seen = new HashSet<Form>();
        static Exception failure;   // the first failure inside a handler, thrown by the Ui.Run it happened in
        static int driving;   // dialogs whose steps have not all run
        public static readonly List<string> Messages = new List<string>();
        public static DialogResult Answer = DialogResult.Yes;

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Control m = null;   // no static of Ui is touched on the thread until this constructor has ended
            var t = new Thread(() =>
            {
                m = new Control(); m.CreateControl(); var h = m.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Poll();
                timer.Start();
                ready.Set();
                for (;;)   // a fault of the message loop itself (Mono's RunLoop) is kept for Ui.Run to throw; the loop goes on
                    try { Application.Run(); } catch (Exception e) { lock (expected) if (failure == null) failure = e; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            ready.WaitOne();
            marshal = m;
        }

        /// <summary>Runs f on the UI thread; dialogs it opens are answered by the handlers given to Expect. Then fails with a
        /// handler's failure, f's own, or when a dialog expected before (or during) it never opened.</summary>
        public static T Run<T>(Func<T> f, int seconds = 120)
        {
            T result = default(T); Exception error = null;
            var done = new ManualResetEvent(false);
            marshal.BeginInvoke((MethodInvoker)(() =>
            {
                try { result = f(); } catch (Exception e) { error = e; } finally { done.Set(); }
            }));
            if (!done.WaitOne(seconds * 1000))
            {
                marshal.BeginInvoke((MethodInvoker)CloseDialogs);
                throw new TimeoutException("UI action did not end; messages: " + string.Join(" | ", Messages));
            }
            if (error == null) marshal.Invoke((MethodInvoker)(() => Application.DoEvents()));
            for (int i = 0; i < 50 && error == null; i++)   // a dialog that a key queued by f opens comes after f: wait for it a while
            {
                lock (expected) if (expected.Count == 0 && driving == 0) break;
                Thread.Sleep(100);
            }
            Exception inDialog; var missed = new List<string>();
            lock (expected)
            {
                inDialog = failure; failure = null;
                foreach (var x in expected) missed.Add(x.What);
                expected.Clear();
            }
            if (inDialog != null)
                throw new Exception("on the UI thread: " + inDialog.Message + (error != null ? " (then the action failed: " + error.Message + ")" : ""), inDialog);
            if (error != null) throw new Exception("UI action failed: " + error, error);
            if (missed.Count > 0) throw new Exception("expected dialog(s) did not open: " + string.Join(", ", missed));
            return result;
        }

        public static void Run(Action a, int seconds = 120) { Run<object>(() => { a(); return null; }, seconds); }

        /// <summary>The next form of type T that opens is handed to the steps, on the UI thread; see Expect(match, act).</summary>
        public static void Expect<T>(params Action<T>[] steps) where T : Form
        {
            Add(f => f is T, Array.ConvertAll(steps, a => (Action<Form>)(f => a((T)f))), typeof(T).Name);
        }

        /// <summary>The next form that match takes is handed to act (run on the UI thread) once it is visible and enabled and no
        /// message box is up (one from its Load is answered first). A failure in act is kept for Ui.Run to throw; the form is
        /// closed if act left it open. The Ui.Run that follows fails if no such form opened. With several steps, each runs after
        /// the form's message loop has handed on what the one before queued (Key).</summary>
        public static void Expect(Func<Form, bool> match, Action<Form> act) { Add(match, new[] { act }, "a form by predicate"); }

        static void Add(Func<Form, bool> match, Action<Form>[] steps, string what)
        {
            lock (expected) expected.Add(new Expectation { Match = match, Steps = steps, What = what });
        }

        public static void Reset()
        {
            lock (expected) { expected.Clear(); failure = null; driving = 0; }
            Messages.Clear(); Answer = DialogResult.Yes;
        }

        static bool IsMessageBox(Form f) => f.GetType().FullName.Contains("MessageBox");

        static void Poll()
        {
            var forms = new List<Form>(OpenForms());
            bool boxUp = false;
            foreach (Form f in forms)
            {
                if (f.IsDisposed || !f.Visible || !IsMessageBox(f)) continue;
                boxUp = true;
                if (!seen.Add(f)) continue;
                var fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Messages.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                var answer = Answer;
                f.BeginInvoke((MethodInvoker)(() => f.DialogResult = answer));
            }
            if (boxUp) return;
            foreach (Form f in forms)
            {
                if (seen.Contains(f) || f.IsDisposed || !f.Visible || !f.Enabled) continue;
                Expectation hit;
                lock (expected)
                {
                    int i = expected.FindIndex(x => x.Match(f));
                    if (i < 0) continue;
                    hit = expected[i]; expected.RemoveAt(i); driving++;
                }
                seen.Add(f);
                f.BeginInvoke((MethodInvoker)(() => Drive(f, hit.Steps, 0)));
            }
        }

        static void Drive(Form f, Action<Form>[] steps, int i)
        {
            bool next = false;
            try { steps[i](f); next = i + 1 < steps.Length; }
            catch (Exception e) { lock (expected) if (failure == null) failure = e; }
            finally
            {
                if (next && !f.IsDisposed && f.Visible) f.BeginInvoke((MethodInvoker)(() => Drive(f, steps, i + 1)));
                else
                {
                    lock (expected) driving--;
                    if (!f.IsDisposed && f.Visible)
                    {
                        if (!f.Modal) f.Close();
                        else if (f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
                    }
                }
            }
        }

        /// <summary>Opens the lookup's dropdown by its ▼ button.</summary>
        public static void Open(LookUpEdit e) => e.PerformClick(e.Properties.Buttons.Cast<EditorButton>().First(b => b.Kind == ButtonPredefines.Combo));

        /// <summary>Opens the lookup's dropdown and clicks the row whose value is value in its list.</summary>
        public static void Pick(LookUpEdit e, object value)
        {
            Open(e);
            var lv = (ListView)e.PopupControl;
            var want = e.Properties.GetDataSourceRowByKeyValue(value);
            var item = lv.Items.Cast<ListViewItem>().First(i => Row(i.Tag) == Row(want));
            item.Selected = true;
            Call(lv, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + 2, item.Bounds.Y + 2, 0));
        }

        static DataRow Row(object o) => o as DataRow ?? (o as DataRowView)?.Row;

        /// <summary>Presses key as the keyboard does: its messages go to the window that has the focus, into the UI thread's queue
        /// (Mono's X11 driver), and the message loop hands them on once the code on the UI thread that called Key has returned.</summary>
        public static void Key(Keys key)
        {
            var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            var post = xplat.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4 && m.GetParameters()[0].ParameterType == typeof(IntPtr));
            var focus = (IntPtr)xplat.GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            var msg = post.GetParameters()[1].ParameterType;
            foreach (int m in new[] { 0x100, 0x101 })   // WM_KEYDOWN, WM_KEYUP
                post.Invoke(null, new object[] { focus, Enum.ToObject(msg, m), (IntPtr)(int)key, IntPtr.Zero });
        }

        /// <summary>Clicks p of c as the mouse does, which reaches only a point that c's window shows.</summary>
        public static void Click(Control c, Point p)
        {
            var s = c.PointToScreen(p);
            for (var x = c; x != null; x = x.Parent)
                if (!x.RectangleToScreen(x.ClientRectangle).Contains(s)) throw new Exception(p + " of " + c.GetType().Name + " is not shown by " + x.GetType().Name);
            var e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            Call(c, "OnMouseDown", e);
            Call(c, "OnMouseUp", e);
        }

        static IEnumerable<Form> OpenForms()
        {
            var list = new List<Form>();
            foreach (Form f in Application.OpenForms) list.Add(f);
            return list;
        }

        static void CloseDialogs()
        {
            foreach (Form f in OpenForms()) if (f.Modal) f.DialogResult = DialogResult.Cancel;
        }

        /// <summary>A private member of a form (its designer fields), by name.</summary>
        public static T Get<T>(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                if (fi != null) return (T)fi.GetValue(o);
                var pi = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                if (pi != null) return (T)pi.GetValue(o, null);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (mi != null) return mi.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }
    }
}
