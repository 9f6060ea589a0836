using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    /// <summary>
    /// Answers the dialogs and message boxes the code under test opens, and lets queued UI work
    /// run.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Runs act once on the first visible form of type T that opens, e.g. a modal dialog.
        /// </summary>
        public static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box; its caption goes to captions.
        /// </summary>
        public static void AnswerMessageBox(DialogResult answer, Action<string> caption = null)
        {
            WhenShown<Form>(form =>
            {
                if (caption != null) caption(form.Text);
                form.DialogResult = answer;
            }, form => form.GetType().Name == "MessageBoxForm");
        }

        public static void PumpUntil(Func<bool> done, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
