/*
 * Builds a demo window that hosts the result-file panel and the animation bar and answers the
 * panel's events. Plot and map requests are written to the log list. Map layers that take values
 * on all steps register their file and its steps with the shared AnimateService, whose step moves
 * are then logged with their dates. Map picks are answered at once, and file properties dragged
 * out of the panel can be dropped on the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl;
using LANNOLOR.Services;

namespace Example
{
    /// <summary>
    /// Hosts the animation bar and the result-file panel, and plays the host's part: it logs what
    /// the panel asks of the plots and the map, answers map picks and keeps the animation going.
    /// </summary>
    public class MainForm : Form
    {
        private readonly AnimationBar _animationBar = new AnimationBar { Dock = DockStyle.Top };
        private readonly TsFileControl _tsFileControl = new TsFileControl { Dock = DockStyle.Left };
        private readonly ListBox _log = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true, AllowDrop = true };

        public MainForm()
        {
            Text = "Result files";
            Width = 900;
            Height = 620;
            // The log is added first and the bar last, because docking lays out the last-added
            // control first: the bar takes the top, the panel the left, and the log fills what
            // remains.
            Controls.Add(_log);
            Controls.Add(_tsFileControl);
            Controls.Add(_animationBar);

            _tsFileControl.NewTsPlot += (sender, e) =>
            {
                foreach (var id in e.TsIds)
                    Log("New TS-Plot: {0} {1} {2}", id.TsFile, id.ItemSet, id.ElementId);
            };
            _tsFileControl.NewResultMap += (sender, e) =>
            {
                foreach (var layer in e.Layers)
                {
                    Log("New Result-Map: {0} {1} {2} {3}", layer.File, layer.Type, layer.Mode, layer.Alias);
                    // Only layers that show a value on every step join the animation; min, max,
                    // average and single-step layers are just logged.
                    if (layer.Mode != LayerDataMode.ValueOnAll) continue;
                    // The path is added once, however often a layer of that file is created.
                    if (!AnimateService.Instance.AnimatedFiles.Contains(layer.File.FilePath))
                        AnimateService.Instance.AnimatedFiles.Add(layer.File.FilePath);
                    // Hands the service the file's full step list as its time axis, keyed by the
                    // same path.
                    AnimateService.Instance.OnApplyAxesChange(new Dictionary<string, TsTimeAxis>
                    {
                        { layer.File.FilePath, new TsTimeAxis { layer.File.DateTimes } }
                    });
                }
            };
            // A map click on the first element of the item set.
            _tsFileControl.PickTsIdFromMap += (sender, e) => e.PickedCallback(new List<TsDataId>
            {
                new TsDataId { TsFile = e.TsFile, ItemSet = e.ItemSet, ElementId = e.ItemSet.ElementIds.First() }
            });
            AnimateService.Instance.StepMoved += (sender, e) =>
            {
                // Steps are 1-based, so the first axis with at least that many steps is used. With
                // axes of 2 and 5 steps, step 3 picks the second axis and logs its third date;
                // step 0 logs an empty date.
                var axis = AnimateService.Instance.TimeAxes.Values.FirstOrDefault(a => a.Count >= e.Value);
                Log("Step {0}: {1}", e.Value, e.Value > 0 && axis != null ? axis[e.Value - 1].ToString("G") : string.Empty);
            };
            // The panel's drag out of the tree carries the file's properties, as a plot or the map takes them.
            _log.DragEnter += (sender, e) => e.Effect =
                e.Data.GetDataPresent(typeof(TsFileProperties)) ? DragDropEffects.Copy : DragDropEffects.None;
            _log.DragDrop += (sender, e) =>
            {
                var file = (TsFileProperties)e.Data.GetData(typeof(TsFileProperties));
                Log("Dropped: {0} {1}", file, string.Join(", ", file.DataTypesContained.Where(d => d.Value).Select(d => d.Key)));
            };
            // AnimationLock is true in every state except Playing.
            AnimateService.Instance.AnimationStateChanged += (sender, e) =>
                _tsFileControl.AnimationLock = e.Value != AnimateState.Playing;
        }

        private void Log(string format, params object[] args)
        {
            _log.Items.Add(string.Format(format, args));
            // Scrolls so the newest line is in view.
            _log.TopIndex = _log.Items.Count - 1;
        }

        /// <summary>
        /// Windows Forms and OLE drag and drop need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
