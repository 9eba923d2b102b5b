using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jaltetor.TechWriter;

// Test classes run one at a time: Mono's System.Web start-up deadlocks when two reach it at once (WSDL loads, crawls,
// HtmlDecode), which the program, one worker at a time, never does.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TechWriter.Tests
{
    /// <summary>Drives the real MainForm in this process, one window at a time, with the program's user settings in a temp folder.</summary>
    internal static class WindowDriver
    {
        private static readonly object Gate = new object();
        private static Exception sError;

        static WindowDriver()
        {
            // Mono keeps user.config under XDG_DATA_HOME; the first Run takes the program's first-run path (trial start).
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "twwindow-" + Guid.NewGuid().ToString("N")));
            Application.ThreadException += (s, e) => sError = sError ?? e.Exception;
        }

        public static void Run(string projectFile, Action<MainForm> steps, Func<Form, bool> onDialog = null)
        {
            lock (Gate)
            {
                sError = null;
                var thread = new Thread(() =>
                {
                    // Mono's WindowsFormsSynchronizationContext posts to one static control, made on the first UI thread;
                    // give it one of this thread, or BackgroundWorkers started here never complete.
                    new WindowsFormsSynchronizationContext().Dispose();
                    var marshal = new Control();
                    marshal.CreateControl();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, marshal);
                    MainForm form = null;
                    bool closing = false;
                    var seen = new HashSet<Form>();
                    var timer = new System.Windows.Forms.Timer { Interval = 150 };
                    timer.Tick += (s, e) => Answer(form, onDialog, seen, closing);
                    timer.Start();
                    try
                    {
                        form = projectFile == null ? new MainForm() : new MainForm(projectFile);
                        typeof(MainForm).GetMethod("StopSplash", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                        form.Shown += (s, e) => form.BeginInvoke((Action)(() =>
                        {
                            try { WaitIdle(form); steps(form); WaitIdle(form); }
                            catch (Exception ex) { sError = sError ?? ex; }
                            closing = true;
                            form.Close();
                            if (!form.IsDisposed) Application.ExitThread();
                        }));
                        Application.Run(form);
                    }
                    catch (Exception ex) { sError = sError ?? (ex is TargetInvocationException ? ex.InnerException : ex); }
                    timer.Dispose();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                if (!thread.Join(TimeSpan.FromMinutes(3))) throw new TimeoutException("MainForm did not finish");
                if (sError != null) throw new Exception("Window run failed: " + sError.Message, sError);
            }
        }

        // The newest modal dialog of this thread not yet seen goes to onDialog; else a MessageBox is answered OK/Yes
        // (No while the window closes), and any other dialog is cancelled.
        private static void Answer(Form main, Func<Form, bool> onDialog, HashSet<Form> seen, bool closing)
        {
            seen.RemoveWhere(f => f.IsDisposed || !f.Visible);   // Mono reuses a file dialog's form
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main && !f.InvokeRequired && f.Modal && f.Visible && !seen.Contains(f));
            if (dialog == null) return;
            seen.Add(dialog);
            try
            {
                if (onDialog != null && onDialog(dialog)) return;
            }
            catch (Exception ex) { sError = sError ?? ex; }
            if (dialog.IsDisposed || !dialog.Visible) return;
            if (AnswerMessage(dialog, closing ? new[] { "No", "OK" } : new[] { "OK", "Yes" })) return;
            dialog.DialogResult = DialogResult.Cancel;
        }

        /// <summary>Presses the first button of a message box whose text is one of texts; false for any other dialog.</summary>
        public static bool AnswerMessage(Form dialog, params string[] texts)
        {
            if (dialog.GetType().FullName != "System.Windows.Forms.MessageBox+MessageBoxForm") return false;
            var button = Get<Button[]>(dialog, "buttons").FirstOrDefault(b => b != null && texts.Contains(b.Text.Replace("&", "")));
            button?.PerformClick();
            return button != null;
        }

        /// <summary>Answers a file dialog (Mono's dialog form) with a full path, as a user types it and presses Open/Save.</summary>
        public static bool AnswerFile(Form dialog, string path)
        {
            var fileDialog = Get<object>(dialog, "owner") as FileDialog;
            if (fileDialog == null) return false;
            Get<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
            Get<Button>(fileDialog, "openSaveButton").PerformClick();
            return true;
        }

        public static void Click(Control root, string name)
        {
            var item = Items(root).FirstOrDefault(i => i.Name == name || i.Text == name);
            if (item != null) { item.PerformClick(); return; }
            var button = Controls(root).OfType<IButtonControl>().Cast<Control>().FirstOrDefault(c => c.Name == name || c.Text == name);
            if (button == null) throw new ArgumentException("No menu item or button " + name);
            ((IButtonControl)button).PerformClick();
        }

        private static IEnumerable<Control> Controls(Control root) =>
            new[] { root }.Concat(root.Controls.Cast<Control>().SelectMany(Controls));

        private static IEnumerable<ToolStripItem> Items(Control root) =>
            Controls(root).OfType<ToolStrip>().SelectMany(s => Items(s.Items))
                .Concat(root.ContextMenuStrip == null ? new ToolStripItem[0] : Items(root.ContextMenuStrip.Items));

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? Items(d.DropDownItems) : new ToolStripItem[0]));

        public static T Get<T>(object target, string field)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var f = type.GetField(field, all);
                if (f != null) return (T)f.GetValue(target);
                var p = type.GetProperty(field, all);
                if (p != null) return (T)p.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, field);
        }

        public static void WaitIdle(MainForm form)
        {
            var worker = Get<BackgroundWorker>(form, "mWorker");
            do { Application.DoEvents(); Thread.Sleep(50); } while (worker.IsBusy);
        }
    }
}
