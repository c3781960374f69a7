using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using Form = System.Windows.Forms.Form;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    /// <summary>Runs the message loop from a test and reaches the form's own fields and handlers.</summary>
    public static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>Pumps until the condition holds; false when it never did within the time.</summary>
        public static bool Until(Func<bool> condition, int ms = 8000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Any).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        /// <summary>Handler for a control event, called as the control would.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>Clicks the named indicator of a gauge container and types the keys on it.</summary>
        public static void Type(object form, GaugeContainer gc, string indicator, string keys)
        {
            NumericIndicator ind = gc.NumericIndicators[indicator];
            int y = (int)((ind.Location.Y + ind.Size.Height / 2) / 100f * gc.Height);
            Call(form, "monitorContainer_Click", gc, new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
            foreach (char c in keys)
                Call(form, "monitorContainer_KeyPress", gc, new KeyPressEventArgs(c));
        }

        /// <summary>Runs xdotool against the virtual display, pumping the loop until it ends.</summary>
        public static void XDo(string args)
        {
            Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false });
            Until(() => p.HasExited, 10000);
        }

        public static Point Centre(Control c)
        {
            return c.PointToScreen(new Point(c.Width / 2, c.Height / 2));
        }
    }

    /// <summary>
    /// Answers each modal dialog as it opens, in order: a message box by the caption of the button
    /// queued for it (OK, else No, when nothing is queued), any other dialog by the queued action.
    /// Every message box text is kept in Messages.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        readonly Queue<object> answers = new Queue<object>();
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly Timer timer = new Timer();

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public Dialogs Answer(string button)
        {
            answers.Enqueue(button);
            return this;
        }

        public Dialogs Answer(Action<Form> action)
        {
            answers.Enqueue(action);
            return this;
        }

        /// <summary>Answers a PasswordBox with the given text.</summary>
        public Dialogs Password(string text)
        {
            return Answer(f =>
            {
                f.Controls.OfType<TextBox>().First().Text = text;
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>Answers an open or save file dialog with the given path.</summary>
        public Dialogs File(string path)
        {
            return Answer(f =>
            {
                List<Control> all = new List<Control>();
                Action<Control> walk = null;
                walk = c => { foreach (Control k in c.Controls) { all.Add(k); walk(k); } };
                walk(f);
                all.Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
                all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }

        public string Last
        {
            get { return Messages.Count > 0 ? Messages[Messages.Count - 1] : null; }
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || seen.Contains(f))
                    continue;
                seen.Add(f);
                object answer = answers.Count > 0 ? answers.Dequeue() : null;
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(f));
                    List<Button> buttons = f.Controls.OfType<Button>().ToList();
                    Button b = buttons.FirstOrDefault(x => x.Text == (answer as string))
                        ?? buttons.FirstOrDefault(x => x.Text == "OK") ?? buttons.FirstOrDefault(x => x.Text == "No") ?? buttons[0];
                    b.PerformClick();
                }
                else if (answer is Action<Form>)
                    ((Action<Form>)answer)(f);
                else
                    f.Close();
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    /// <summary>The program's form, built with the arguments Main passes, shown, in a folder of its own.</summary>
    public sealed class FormSession : IDisposable
    {
        public readonly global::MonoblockX.MonoblockX Form;
        public readonly string Dir;
        readonly string oldDir = Environment.CurrentDirectory;

        public FormSession(string config, string port = "", string baud = "", string parity = "", bool connect = false, string dir = null)
        {
            Dir = dir ?? Repo.TempDir();
            Environment.CurrentDirectory = Dir;
            MiriTra.Config.isSimulation = false;
            // As Main does before it builds the form.
            Application.EnableVisualStyles();
            Form = new global::MonoblockX.MonoblockX(config, port, baud, parity, -1, -1, connect);
            Form.Show();
            Ui.Pump(200);
        }

        public T Get<T>(string field)
        {
            return Ui.Get<T>(Form, field);
        }

        public GaugeContainer Gauge(string name)
        {
            return Get<GaugeContainer>(name);
        }

        public string Status
        {
            get { return Get<TextBox>("txt_connectStatus").Text; }
        }

        /// <summary>Clicks Connect; true once the status reads Connected.</summary>
        public bool Connect()
        {
            Ui.Click(Form, "btn_Connect_Click");
            return Ui.Until(() => Status == "Connected");
        }

        public void Dispose()
        {
            Ui.Get<Timer>(Form, "autoPolling").Enabled = false;
            Ui.Get<MiriTra.Comms>(Form, "Monoblock").Disconnect();
            Form.Close();
            Form.Dispose();
            Ui.Pump(50);
            Environment.CurrentDirectory = oldDir;
        }
    }
}
