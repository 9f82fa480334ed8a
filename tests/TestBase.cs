using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChapterMaster.Tests
{
    /// <summary>
    /// Each test gets its own folder with copies of the test audio, an app-data folder of its own,
    /// and Options.xml beside the program with the automatic update check off and that folder as
    /// the last one opened.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "cmtest-" + Guid.NewGuid().ToString("N"));

        protected TestBase()
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Path.Combine(Application.StartupPath, "Options.xml"), "<?xml version=\"1.0\"?><Options><CheckForUpdates>false</CheckForUpdates>" +
                "<LastOpenAudioPath>" + Dir + "</LastOpenAudioPath><LastOpenImagePath>" + Dir + "</LastOpenImagePath></Options>");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Dir, "config"));
            Globals.MyOptions = Options.Load(Path.Combine(Application.StartupPath, "Options.xml"));
            foreach (string f in Directory.GetFiles(Path.Combine(Application.StartupPath, "data"))) File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
        }

        /// <summary>
        /// Dialogs the program closed but did not dispose are finalized while their owner still
        /// lives; Mono's finalizer fails on a form whose owner is already gone.
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            try { Directory.Delete(Dir, true); } catch { }
        }

        protected string DataFile(string name) => Path.Combine(Dir, name);

        /// <summary>Calls a private method of the program, as its own event wiring would.</summary>
        protected static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length
                    && x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        protected static T Get<T>(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(field);
        }

        /// <summary>Shows the main window with these files on its command line, as Program.Main does.</summary>
        protected static frmMaster OpenMaster(params string[] files)
        {
            var master = new frmMaster(files);
            master.Show();
            Pump(100);
            Activate(master);
            Pump(100);
            return master;
        }

        /// <summary>
        /// Raises Activated as a window manager would when the window gets the focus; Xvfb has
        /// none, and the forms do their first-time setup there.
        /// </summary>
        protected static void Activate(Form f) =>
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { EventArgs.Empty });

        protected static void Pump(int milliseconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            } while (clock.ElapsedMilliseconds < milliseconds);
        }

        protected static Control Find(Control parent, string name) => parent.Controls.Find(name, true).First();

        /// <summary>
        /// Answers the modal dialogs that open, in turn, from a timer on the test's own thread.
        /// Each answer gets the dialog and may fill and close it.
        /// </summary>
        protected static Answers Answer(params Action<Form>[] answers) => new Answers(answers);

        protected sealed class Answers : IDisposable
        {
            private readonly Queue<Action<Form>> queue;
            private readonly HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            private readonly Timer timer;
            private Exception error;
            public readonly List<string> Seen = new List<string>();

            public Answers(Action<Form>[] answers)
            {
                queue = new Queue<Action<Form>>(answers);
                timer = StartTimer();
            }

            private Timer StartTimer()
            {
                var t = new Timer { Interval = 100 };
                t.Tick += Tick;
                t.Start();
                return t;
            }

            /// <summary>
            /// A timer does not tick again inside its own Tick, so while an answer runs a second
            /// timer answers the dialogs it opens. A failing answer cancels its dialog and fails
            /// the test afterwards.
            /// </summary>
            private void Tick(object sender, EventArgs e)
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal && !seen.Contains(x));
                if (f == null) return;
                seen.Add(f);
                Seen.Add(Text(f));
                if (queue.Count == 0) return;
                if (f.GetType().Assembly == typeof(frmMaster).Assembly) Activate(f);
                using (StartTimer())
                {
                    try { queue.Dequeue()(f); }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            }

            /// <summary>Pumps messages until every dialog was answered, or the time is up.</summary>
            public void Wait(int milliseconds)
            {
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (queue.Count > 0 && clock.ElapsedMilliseconds < milliseconds) Pump(50);
            }

            public void Dispose()
            {
                timer.Dispose();
                // The dialogs are left to the finalizer, as the program leaves them.
                seen.Clear();
                if (error != null) throw new Exception("An answer failed: " + error.Message, error);
                Assert.True(queue.Count == 0, queue.Count + " dialogs did not show; seen: " + string.Join(" | ", Seen));
            }
        }

        /// <summary>The text a dialog or message box shows.</summary>
        protected static string Text(Form f)
        {
            FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return msg != null ? (string)msg.GetValue(f) : string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
        }

        /// <summary>Clicks the dialog's button with that text.</summary>
        protected static void Click(Form f, string text)
        {
            Button b = All(f).OfType<Button>().First(x => x.Text.Replace("&", "") == text);
            b.PerformClick();
        }

        protected static Action<Form> Press(string text) => f => Click(f, text);

        /// <summary>Types the file names into an open or save dialog and accepts it.</summary>
        protected static Action<Form> ChooseFiles(params string[] paths) => f =>
        {
            // Mono fills the file list on another thread; accepting before it is done can hang.
            Pump(800);
            ComboBox name = All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = paths.Length == 1 ? paths[0] : string.Join(" ", paths.Select(p => "\"" + Path.GetFileName(p) + "\""));
            Button accept = All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save");
            accept.PerformClick();
        };

        protected static void SeekTo(frmMaster master, double fraction)
        {
            var timeline = Get<ContinuousBar>(master, "progTimeline");
            Call(master, "progTimeline_MouseClick", timeline, new MouseEventArgs(MouseButtons.Left, 1, (int)(timeline.Width * fraction), 5, 0));
        }

        protected static void Select(frmMaster master, params int[] rows)
        {
            ListBox list = Get<ListBox>(master, "lstTimeLabels");
            list.ClearSelected();
            foreach (int r in rows) list.SetSelected(r, true);
        }

        protected static void Key(frmMaster master, Keys keys) => Call(master, "frm_KeyDown", master, new KeyEventArgs(keys));

        protected static void Drop(frmMaster master, params string[] files)
        {
            var data = new DataObject(DataFormats.FileDrop, files);
            Call(master, "frm_DragDrop", master, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        protected static List<string> Chapters(frmMaster master) =>
            Get<ListBox>(master, "lstTimeLabels").Items.Cast<TimeMark>().Select(m => m.ToString()).ToList();

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
