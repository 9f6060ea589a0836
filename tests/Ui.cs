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

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    /// <summary>
    /// A shown form with the result-file panel, as the host places it.
    /// </summary>
    public abstract class PanelTest : IDisposable
    {
        private readonly Form _form = new Form();
        protected readonly TsFileControl Panel = new TsFileControl { Dock = DockStyle.Fill };

        protected PanelTest()
        {
            _form.Controls.Add(Panel);
            _form.Show();
        }

        protected TsFileTree Tree
        {
            get { return Panel.TsTocTree; }
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Right-clicks the node and clicks the menu entry; act answers the dialog it opens.
        /// </summary>
        protected void ClickMenu<TDialog>(TreeNode node, string menu, Action<TDialog> act) where TDialog : Form
        {
            Tree.HitedNode = node;
            Ui.WhenShown(act);
            Tree.ContextMenuStrip.Items[menu].PerformClick();
        }
    }
}
