using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Sto_Product.Tests
{
    // Runs every form on one UI thread, as the host does, and answers the dialogs they open as a user would.
    public static class Ui
    {
        static Control marshal;
        static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> expected = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        static readonly HashSet<Form> seen = new HashSet<Form>();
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
                Application.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            ready.WaitOne();
            marshal = m;
        }

        /// <summary>Runs f on the UI thread; dialogs it opens are answered by the handlers given to Expect.</summary>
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
            if (error != null) throw new Exception("UI action failed: " + error, error);
            marshal.Invoke((MethodInvoker)(() => Application.DoEvents()));
            return result;
        }

        public static void Run(Action a, int seconds = 120) { Run<object>(() => { a(); return null; }, seconds); }

        /// <summary>The next form of type T that opens is handed to act (run on the UI thread).</summary>
        public static void Expect<T>(Action<T> act) where T : Form
        {
            lock (expected) expected.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => act((T)f)));
        }

        public static void Reset() { lock (expected) expected.Clear(); Messages.Clear(); Answer = DialogResult.Yes; }

        static void Poll()
        {
            foreach (Form f in new List<Form>(OpenForms()))
            {
                if (seen.Contains(f) || !f.Visible) continue;
                if (f.GetType().FullName.Contains("MessageBox"))
                {
                    seen.Add(f);
                    var fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Messages.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    var answer = Answer;
                    f.BeginInvoke((MethodInvoker)(() => f.DialogResult = answer));
                    continue;
                }
                KeyValuePair<Func<Form, bool>, Action<Form>> hit = default(KeyValuePair<Func<Form, bool>, Action<Form>>);
                lock (expected)
                {
                    int i = expected.FindIndex(p => p.Key(f));
                    if (i < 0) continue;
                    hit = expected[i]; expected.RemoveAt(i);
                }
                seen.Add(f);
                f.BeginInvoke((MethodInvoker)(() => hit.Value(f)));
            }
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
