using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MTools.Tests
{
    /// <summary>
    /// Drives the forms on the test's own thread: pumps the message loop with a bounded wait, and
    /// answers the message boxes and dialogs that an action opens.
    /// </summary>
    static class Ui
    {
        public static void PumpUntil(Func<bool> condition, int milliseconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Runs the action, then pumps until at least `expect` message boxes have been shown; every
        /// message box is answered with the given result and its text is returned. onTick sees each
        /// other open form and may close it.
        /// </summary>
        public static List<string> Answer(Action action, DialogResult answer = DialogResult.OK, Action<Form> onTick = null, int expect = 0)
        {
            List<string> texts = new List<string>();
            Stopwatch watch = Stopwatch.StartNew();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(EnumerateForms()))
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (text != null)
                        {
                            texts.Add((string)text.GetValue(form));
                            form.DialogResult = answer;
                        }
                        else if (onTick != null)
                        {
                            onTick(form);
                        }
                        if (watch.ElapsedMilliseconds > 20000 && form.Modal)
                        {
                            form.DialogResult = DialogResult.Abort;
                        }
                    }
                };
                timer.Start();
                action();
                PumpUntil(() => texts.Count >= expect, 30000);
            }
            return texts;
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }
    }
}
