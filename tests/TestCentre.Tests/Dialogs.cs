using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>How the tests answer the windows that a job opens, as a user would.</summary>
    static class Dialogs
    {
        public static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static void Click(Control root, string text)
        {
            All(root).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>The item of the given text in a page's menu or dropdown, kept in the page's field of the given name.</summary>
        public static ToolStripItem MenuItem(object page, string field, string text)
        {
            object menu = page.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            Svg.Elements.ContextMenuBuilder builder = menu as Svg.Elements.ContextMenuBuilder ?? ((Svg.Elements.DropdownPanel)menu).MenuBuilder();
            return builder.ContextMenu().Items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        /// <summary>Runs the message loop until done holds (30 seconds at most); what a later task does after that doesn't count.</summary>
        public static void Pump(Func<bool> done)
        {
            bool held = false;
            for (var clock = Stopwatch.StartNew(); !(held = done()) && clock.ElapsedMilliseconds < 30000; Thread.Sleep(10))
                Application.DoEvents();
            Assert.True(held);
        }

        /// <summary>
        /// Waits until no toast is showing: the notifier drops a toast while three are showing, and a
        /// test that waits for its own toast must not take an earlier test's for it.
        /// </summary>
        public static void NoToasts()
        {
            Pump(() => Alerts.ToastManager.GetInstance().GetActiveCount() == 0);
        }

        /// <summary>A toast or a dialog that shows the text.</summary>
        public static bool Shown(string text)
        {
            return Application.OpenForms.Cast<Form>().Any(f => All(f).Any(c => c.Text == text));
        }

        /// <summary>
        /// While the action runs, a timer hands each modal window that has opened (faded in) to
        /// answer, once, after the tick, so that a window the answer opens in turn is answered too.
        /// A window answered false is closed, and so is one still open 10 seconds after its answer
        /// (a dialog that refused what was typed, or one that faded out under a dialog it opened
        /// and stayed, unseen, when that one closed). Given done, the message loop then runs until it holds. Gives each
        /// window's title and the texts of its labels.
        /// </summary>
        public static List<string> Answering(Action action, Func<Form, bool> answer, Func<bool> done = null)
        {
            var seen = new List<string>();
            var answered = new Dictionary<Form, Stopwatch>();
            Exception failed = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // A tick that throws is never run again (Mono's timer stays busy): the fault is kept.
                try
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (answered.ContainsKey(open))
                        {
                            if (answered[open].ElapsedMilliseconds > 10000) open.Close();
                            continue;
                        }
                        if (open.Opacity < 1) continue;
                        answered[open] = Stopwatch.StartNew();
                        seen.Add((open is Alerts.ModalForm ? ((Alerts.ModalForm)open).Title : open.Text) + ": " + string.Join(" ", All(open).OfType<Label>().Select(l => l.Text)));
                        open.BeginInvoke((Action)delegate
                        {
                            bool goOn = false;
                            try { goOn = answer(open); }
                            catch (Exception e) { failed = failed ?? e; }
                            if (!goOn) open.Close();
                        });
                    }
                }
                catch (Exception e)
                {
                    failed = failed ?? e;
                }
            };
            timer.Start();
            try
            {
                action();
                if (done != null) Pump(done);
            }
            finally
            {
                timer.Dispose();
            }
            if (failed != null) throw failed;
            return seen;
        }

        /// <summary>Answers the windows in turn with the steps (one left without a step is closed).</summary>
        public static Func<Form, bool> Steps(params Func<Form, bool>[] steps)
        {
            int next = 0;
            return dialog => next < steps.Length && steps[next++](dialog);
        }

        /// <summary>Ticks the check boxes of the given texts and presses the button of the given text (without one, closes).</summary>
        public static Func<Form, bool> Press(string button, params string[] ticks)
        {
            return dialog =>
            {
                foreach (CheckBox box in All(dialog).OfType<CheckBox>().Where(b => ticks.Contains(b.Text)))
                    box.Checked = true;
                Button choice = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text == button);
                choice?.PerformClick();
                return choice != null;
            };
        }

        /// <summary>
        /// Answers Mono's file dialog with a path, as a user does: opens the file's folder in the
        /// dialog's file view (the folder that the dialog remembers may be gone since, and then it
        /// refuses any name), types the path and presses OK. The view draws the thumbnails of a
        /// folder's pictures on a thread that waits for the window while it holds the lock that
        /// leaving the folder takes: each step lets the window finish that first.
        /// </summary>
        public static Func<Form, bool> FileAnswer(string path)
        {
            return dialog =>
            {
                Action settle = () => { for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 500; Thread.Sleep(10)) Application.DoEvents(); };
                Control view = dialog.Controls.Cast<Control>().Single(c => c.GetType().Name == "MWFFileView");
                settle();
                view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
                settle();
                All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.AcceptButton.PerformClick();
                return true;
            };
        }
    }
}
