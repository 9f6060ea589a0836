/*
 * Hosts a TsFileTree of result files and folders, with an Add file button, a Refresh button and a
 * context menu whose items act on the node under the cursor. treeContextMenuStrip_Opening
 * hit-tests the cursor, stores that node in the tree's HitedNode and, for file nodes, in
 * CurrentTsFile, then shows or hides menu items; the click handlers read these values, so they
 * depend on Opening having run first. Plot and map requests open dialogs built from the tree's
 * exported data and are passed on as events. Compare writes a new "A minus B" res1d file over the
 * two files' overlapping time steps and adds it to the tree, and dragging a node out of the tree
 * starts a new drag that carries its file properties.
 */
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface.TreeNodeData;
using LANNOLOR.Services;
using DevExpress.XtraEditors;
using LANNOLOR.Mike1D.Generic;
using System.Globalization;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    public partial class TsFileControl : UserControl
    {
        /// <summary>
        /// Raised from the Display data item with the file node under the cursor; like the other
        /// events it fires only when something has subscribed.
        /// </summary>
        public event EventHandler<EventArgs<TsFileNode>> DisplayDataFired;
        public event EventHandler<NewTsPlotArgs> NewTsPlot;
        public event EventHandler<NewResultMapArgs> NewResultMap;
        /// <summary>
        /// Subscribers get a PickedCallback that forwards the picked ids to NewTsPlot.
        /// </summary>
        public event EventHandler<PickTsIdFromMapArg> PickTsIdFromMap;
        public TsFileTree TsTocTree
        {
            get { return treeViewTsFile; }
        }

        /// <summary>
        /// When playing the animation, freeze the tree.
        /// </summary>
        public bool AnimationLock
        {
            // Write-only; the value goes straight to Enabled, so false freezes the tree and the
            // Refresh button and true releases them.
            set
            {
                treeViewTsFile.Enabled = value;
                buttonRefresh.Enabled = value;
            }
        }

        public TsFileControl()
        {
            InitializeComponent();
            // Every handler wired here acts on HitedNode, the node set when the menu opened.
            // MoveNode steps by -1 for up and +1 for down, and Move2End goes to the top when its
            // flag is true.
            menuAddFolder.Click += (sender, args) => treeViewTsFile.AddFolder();
            menuMoveUp.Click += (sender, args) => treeViewTsFile.MoveNode(treeViewTsFile.HitedNode, -1);
            menuMoveDown.Click += (sender, args) => treeViewTsFile.MoveNode(treeViewTsFile.HitedNode, 1);
            menuMoveBottom.Click += (sender, args) => treeViewTsFile.Move2End(treeViewTsFile.HitedNode, false);
            menuMoveTop.Click += (sender, args) => treeViewTsFile.Move2End(treeViewTsFile.HitedNode, true);
            menuRemove.Click += (sender, args) => treeViewTsFile.RemoveNode(treeViewTsFile.HitedNode, true, true);
            buttonLoad.Click += (sender, args) => AddFile();
        }

        private string BrowserTsFile()
        {
            // A single-file dialog whose filter lists the result formats by group, with a
            // catch-all entry last.
            using (var dlg = new OpenFileDialog
            {
                InitialDirectory = "C://",
                Title = Properties.Resources.BrowserTsFile_Open_file_Dlg,
                Filter =
                    @"All results(*.prf;*.crf;*.bbf;*.nof;*.nrf;*.trf;*.srf;*.smr;*.pmr;*.xrf;*.iir;*.erf;*.res1d;*.res;*.ffr;*.whr;*.dfs2;*.dfs0)|*.prf;*.crf;*.bbf;*.nof;*.nrf;*.trf;*.srf;*.smr;*.pmr;*.xrf;*.iir;*.erf;*.res1d;*.res;*.ffr;*.whr;*.dfs2;*.dfs0|"
                        + @"MOUSE results(*.prf;*.crf;*.bbf;*.nof;*.nrf;*.trf;*.srf;*.smr;*.pmr;*.xrf;*.iir;*.erf)|*.prf;*.crf;*.bbf;*.nof;*.nrf;*.trf;*.srf;*.smr;*.pmr;*.xrf;*.iir;*.erf|"
                        + @"MIKE 1D results(*.res1d)|*.res1d|" + @"EPANET results (*.res;*.ffr;*.whr)|*.res;*.ffr;*.whr|" + @"External time series (*.dfs0)|*.dfs0|" + @"All file (*.*)|*.*",
                RestoreDirectory = true,
                Multiselect = false
            })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return null;

                // With Multiselect off, FileNames holds at most one entry; FirstOrDefault yields
                // null if it is empty, and a cancelled dialog has already returned null above.
                return dlg.FileNames.FirstOrDefault();
            }
        }
        /// <summary>
        /// cNode is the parent to add under; the Add file button passes none.
        /// </summary>
        private void AddFile(TreeNode cNode = null)
        {
            string fileName = BrowserTsFile();
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    treeViewTsFile.AddFile(fileName, cNode);
                }
                catch (Exception)
                {
                    // Any exception from the tree's AddFile is caught here and reported only as
                    // this generic message.
                    MessageBox.Show("Open file error.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void treeContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            var cms = sender as ContextMenuStrip;
            if (cms == null) return;
            // Cursor.Position is in screen coordinates, so it is converted to the tree's client
            // coordinates before the hit test.
            var curPosition = Cursor.Position;
            var curRelativePosition = cms.SourceControl.PointToClient(curPosition);
            TreeViewHitTestInfo info = treeViewTsFile.HitTest(curRelativePosition);
            TreeNode hitNode = info.Node;
            // The right-clicked node is made the selected one; HitedNode is set even when nothing
            // was hit, so handlers do not act on a node from an earlier opening.
            if (hitNode != null) treeViewTsFile.SelectedNode = hitNode;
            treeViewTsFile.HitedNode = hitNode;
            // "valid" here only means the tag is a TsFileNode; whether the file itself is valid is
            // tested separately, so Properties shows for valid files and Repair/Browse only for
            // invalid ones.
            var validTsFileSelect = hitNode != null && (hitNode.Tag is TsFileNode);
            var fileFolderSelect = hitNode != null && (hitNode.Tag is TsFolderNode);
            var enableProperties = validTsFileSelect && ((TsFileNode)hitNode.Tag).Valid;
            var showRepairSource = validTsFileSelect && !((TsFileNode)hitNode.Tag).Valid;

            var showMenuMove = fileFolderSelect || validTsFileSelect;
            menuMoveBottom.Visible = showMenuMove;
            menuMoveTop.Visible = showMenuMove;
            menuMoveDown.Visible = showMenuMove;
            menuMoveUp.Visible = showMenuMove;
            toolStripSeparator1.Visible = showMenuMove;
            menuRemove.Visible = fileFolderSelect || validTsFileSelect;
            menuRename.Visible = fileFolderSelect;

            menuProperties.Visible = enableProperties;
            menuDisplaydata.Visible = false;
            menuAddFile.Visible = false;
            menuItemRepairDataSource.Visible = showRepairSource;
            menuItemBrowseForFile.Visible = showRepairSource;

            // GetTargetResult returns null for folders, invalid files and empty space, so New
            // TS-Plot appears only for a valid file or one of its item-set nodes, and New
            // Result-Map additionally needs a Profile or ProfileUsRs file.
            var target = GetTargetResult(hitNode);
            menuNewTSPlot.Visible = target != null;
            menuNewResultMap.Visible = target != null && (target.TsType == TsFileType.Profile || target.TsType == TsFileType.ProfileUsRs);

            // CurrentTsFile keeps its previous value when the click is not on a file node; the
            // Compare item is hidden in that case.
            if (hitNode != null && hitNode.Tag is TsFileNode)
            {
                CurrentTsFile = (TsFileNode)hitNode.Tag;
            }
            menuItemCompare.Visible = validTsFileSelect;
            // The Compare submenu is rebuilt on every opening.
            menuItemCompare.DropDownItems.Clear();
            // The extension test is case-sensitive: a file ending in ".RES1D" gets no Compare list
            // and is not offered as a partner.
            if (CurrentTsFile != null && CurrentTsFile.Valid && Path.GetExtension(CurrentTsFile.FilePath) == ".res1d")
            {
                foreach (var fileNode in TsFiles)
                {
                    // The right-clicked file is skipped by reference, so a file is never offered
                    // for comparison with itself.
                    if (hitNode != null && hitNode.Tag is TsFileNode && hitNode.Tag == fileNode)
                        continue;
                    if (Path.GetExtension(fileNode.FilePath) != ".res1d")
                        continue;
                    // Invalid partner files are still listed, but disabled.
                    var menuItem = new ToolStripMenuItem(fileNode.Title, null, OnCompareClick)
                    {
                        Tag = fileNode,
                        Enabled = fileNode.Valid
                    };
                    menuItemCompare.DropDownItems.Add(menuItem);
                }
            }
            // With no candidates the Compare item stays visible but disabled.
            menuItemCompare.Enabled = menuItemCompare.DropDownItems.Count > 0;
        }

        private TsFileNode CurrentTsFile { get; set; }

        /// <summary>
        /// Walks only the top-level nodes and their direct children, so a file in a folder inside
        /// another folder is not included.
        /// </summary>
        private IEnumerable<TsFileNode> TsFiles
        {
            get
            {
                var result = new List<TsFileNode>();
                foreach (TreeNode node in treeViewTsFile.Nodes)
                {
                    var tsFile = node.Tag as TsFileNode;
                    if (tsFile != null)
                        result.Add(tsFile);
                    foreach (TreeNode child in node.Nodes)
                    {
                        tsFile = child.Tag as TsFileNode;
                        if (tsFile != null)
                            result.Add(tsFile);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// tsFile1 is the right-clicked file and tsFile2 the file chosen in the submenu.
        /// </summary>
        private void OnCompareClick(object sender, EventArgs eventArgs)
        {
            TsFileNode tsFile1 = CurrentTsFile;
            var menuItem = sender as ToolStripItem;
            var tsFile2 = menuItem.Tag as TsFileNode;
            if (tsFile2 == null)
                return;

            var dataTypes = new List<TsItemSet>();
            // Keeps each data type enabled in file 1 whose Id is also present and enabled in file
            // 2; keys are matched by Id, not by object.
            foreach (var dataType in tsFile1.FileProperties.DataTypesContained)
            {
                if (dataType.Value && tsFile2.FileProperties.DataTypesContained.Keys.Select(k => k.Id).Contains(dataType.Key.Id) && tsFile2.FileProperties.DataTypesContained[tsFile2.FileProperties.DataTypesContained.Keys.First(k => k.Id == dataType.Key.Id)])
                    dataTypes.Add(dataType.Key);
            }
            if (!dataTypes.Any())
            {
                MessageBox.Show(Properties.Resources.TsFileTree_Compare_Datatypes_Message, Properties.Resources.TsFileTree_Compare_Title);
                return;
            }

            var resultFile1 = new ResultDatasetRes1D(tsFile1.FileProperties.FilePath);
            var resultFile2 = new ResultDatasetRes1D(tsFile2.FileProperties.FilePath);

            var beginDate1 = tsFile1.FileProperties.BeginDate;
            var beginDate2 = tsFile2.FileProperties.BeginDate;
            var endDate1 = tsFile1.FileProperties.EndDate;
            var endDate2 = tsFile2.FileProperties.EndDate;
            // Step indices are inclusive: first 3 and last 10 give 8 steps.
            var tsCount1 = tsFile1.FileProperties.LastTimeStep - tsFile1.FileProperties.FirstTimeStep + 1;
            var tsCount2 = tsFile2.FileProperties.LastTimeStep - tsFile2.FileProperties.FirstTimeStep + 1;
            var beginSpan = TimeSpan.FromTicks(Math.Abs((beginDate1 - beginDate2).Ticks));
            var endSpan = TimeSpan.FromTicks(Math.Abs((endDate1 - endDate2).Ticks));
            var dCount = Math.Abs(tsCount1 - tsCount2);
            // Differences of up to one second in start or end, or one step in count, pass
            // silently; counts 100 and 101 do not warn, 100 and 102 do.
            if (beginSpan.TotalSeconds > 1 || endSpan.TotalSeconds > 1 || dCount > 1)
            {
                var message = Properties.Resources.TsFileTree_Compare_TimeSteps_Message;
                if (beginSpan.TotalSeconds > 1)
                    message += string.Format("\n{0}\t{1}\t{2}", Properties.Resources.TsFileTree_Compare_TimeSteps_Start, beginDate1.ToString("G"), beginDate2.ToString("G"));
                if (endSpan.TotalSeconds > 1)
                    message += string.Format("\n{0}\t{1}\t{2}", Properties.Resources.TsFileTree_Compare_TimeSteps_End, endDate1.ToString("G"), endDate2.ToString("G"));
                if (dCount > 1)
                    message += string.Format("\n{0}\t{1}\t\t{2}", Properties.Resources.TsFileTree_Compare_TimeSteps_Count, tsCount1, tsCount2);
                // Adds a no-overlap note when one file ends before the other begins.
                if (endDate1 < beginDate2 || endDate2 < beginDate1)
                    message += string.Format("\n\n{0}", Properties.Resources.TsFileTree_Compare_TimeSteps_NoOverlapping);
                message += "\n\n" + Properties.Resources.TsFileTree_Compare_Continue;
                // The default button is No, so pressing Enter cancels the comparison.
                if (MessageBox.Show(message, Properties.Resources.TsFileTree_Compare_Title,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
            }

            // Time values come from file 1 only. The loop uses 1-based step numbers i+1 up to the
            // smaller last step and keeps those at or after both first steps: with file 1 at steps
            // 3..10 and file 2 at 5..8, i runs 0..7 and steps 5..8 are kept, giving
            // allTimeSteps[4] to [7].
            IList<DateTime> allTimeSteps = resultFile1.GetDateTimes(true);
            var timeSteps = new List<DateTime>();
            for (int i = 0; i < Math.Min(tsFile1.FileProperties.LastTimeStep, tsFile2.FileProperties.LastTimeStep); i++)
            {
                if (i + 1 >= tsFile1.FileProperties.FirstTimeStep && i + 1 >= tsFile2.FileProperties.FirstTimeStep)
                    timeSteps.Add(allTimeSteps[i]);
            }
            if (!timeSteps.Any())
            {
                MessageBox.Show(Properties.Resources.TsFileTree_Compare_EmptyTimeSteps_Message, Properties.Resources.TsFileTree_Compare_Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Get result directory
            var folder = Path.GetDirectoryName(tsFile1.FilePath) ?? Path.GetDirectoryName(tsFile2.FilePath);
            if (folder == null)
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                folder = Path.Combine(folder, "MIKE Zero Projects", "Compare");
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
            }
            // The name is "<title1> minus <title2>", with ".res1d" appended unless it already ends
            // so in any letter case; the final file name is read back after CreateUniqueFileName.
            var fileName = string.Format("{0} minus {1}", tsFile1.Title, tsFile2.Title);
            var resultFullName = Path.Combine(folder, fileName);
            if (string.Compare(Path.GetExtension(resultFullName), ".res1d", true, CultureInfo.InvariantCulture) != 0)
                resultFullName = string.Format("{0}.res1d", resultFullName);
            resultFullName = Result1DEx.CreateUniqueFileName(resultFullName);
            fileName = Path.GetFileName(resultFullName);
            // Create log file
            var logFile = Path.ChangeExtension(resultFullName, ".log");
            if (File.Exists(logFile))
                File.Delete(logFile);
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("File1={0}", tsFile1.FileProperties.FilePath) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("Begin1={0}", tsFile1.FileProperties.BeginDate) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("End1={0}", tsFile1.FileProperties.EndDate) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("Count1={0}", tsFile1.FileProperties.LastTimeStep - tsFile1.FileProperties.FirstTimeStep + 1) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("File2={0}", tsFile2.FileProperties.FilePath) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("Begin2={0}", tsFile2.FileProperties.BeginDate) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("End2={0}", tsFile2.FileProperties.EndDate) });
            Result1DEx.WriteLog(logFile, new Result1DEx.LogMessage { LogType = Result1DEx.LogType.Normal, Message = string.Format("Count2={0}", tsFile2.FileProperties.LastTimeStep - tsFile2.FileProperties.FirstTimeStep + 1) });

            // The wait form is closed in finally, so an exception from CompareResults does not
            // leave it open; the exception still propagates and the result is not added to the
            // tree.
            SplashScreenManager.ShowForm(typeof(LoadWaitForm), true, true);
            SplashScreenManager.Default.SetWaitFormDescription(Properties.Resources.TsFileTree_Compare_Working);
            // Both files are read from the first overlapping step found above (converted to
            // 0-based), so the values line up with timeSteps. The count is the number of
            // overlapping steps, not either file's own count.
            var overlapStart = Math.Max(tsFile1.FileProperties.FirstTimeStep, tsFile2.FileProperties.FirstTimeStep) - 1;
            try
            {
                // In the example above, first steps 3 and 5 give overlapStart 4 for both files and
                // a count of 4.
                Result1DEx.CompareResults(resultFile1, resultFile2, overlapStart, overlapStart, timeSteps.Count, resultFullName, logFile, dataTypes, timeSteps);
            }
            finally
            {
                SplashScreenManager.CloseForm(false);
            }
            // The new file is added with no parent node, as the Add file button does, under the
            // unique file name.
            treeViewTsFile.AddFile(resultFullName, null, true, fileName);
        }

        private void menuDisplaydata_Click(object sender, EventArgs e)
        {
            // HitedNode must be set by the menu opening; a non-file tag raises nothing.
            var tsFile = treeViewTsFile.HitedNode.Tag as TsFileNode;
            if (tsFile != null && DisplayDataFired != null)
                DisplayDataFired(this, new EventArgs<TsFileNode>(tsFile));
        }

        /// <summary>
        /// Starts in-place label editing, which the tree allows; the menu shows Rename only for
        /// folders.
        /// </summary>
        private void menuRename_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewTsFile.HitedNode;
            if (!node.IsEditing)
                node.BeginEdit();
        }

        /// <summary>
        /// The dialog edits a clone, so Cancel leaves the node's properties untouched; on OK the
        /// tree receives the node and the edited copy. The cast relies on Properties being shown
        /// only for valid file nodes.
        /// </summary>
        private void menuProperties_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewTsFile.HitedNode;
            var tsFile = (TsFileNode)node.Tag;
            var tsProperties = tsFile.FileProperties.GetClone();
            using (var dlg = new TsFilePropertiesDialog(tsProperties))
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    treeViewTsFile.OnNodeTsPropertiesChanging(node, tsProperties);
                }
            }
        }

        /// <summary>
        /// Both browse handlers pick one file and differ only in the tree method called:
        /// ResetSourceFile here, RepairSourceFile below; a cancelled dialog changes nothing.
        /// </summary>
        private void menuItemBrowseForFile_Click(object sender, EventArgs e)
        {
            var node = treeViewTsFile.HitedNode;
            var fileName = BrowserTsFile();
            if (!string.IsNullOrEmpty(fileName))
                treeViewTsFile.ResetSourceFile(fileName, node);
        }

        private void menuItemRepairDataSource_Click(object sender, EventArgs e)
        {
            var node = treeViewTsFile.HitedNode;
            var fileName = BrowserTsFile();
            if (!string.IsNullOrEmpty(fileName))
                treeViewTsFile.RepairSourceFile(fileName, node);
        }

        /// <summary>
        /// An empty list, as returned when the dialog is cancelled, raises no event.
        /// </summary>
        private void menuNewResultMap_Click(object sender, EventArgs e)
        {
            var target = GetTargetResult(treeViewTsFile.HitedNode);
            var layers = GetNewLayers2AddResultMap(target);
            if (layers.Count <= 0) return;

            if (NewResultMap != null)
                NewResultMap(this, new NewResultMapArgs(layers));
        }

        /// <summary>
        /// Raises NewTsPlot only when the dialog returned at least one id.
        /// </summary>
        private void menuNewTSPlot_Click(object sender, EventArgs e)
        {
            var target = GetTargetResult(treeViewTsFile.HitedNode);
            var items = GetNewItems2AddTsPlot(target);
            if (items == null || items.Count <= 0) return;

            OnNewTsPlot(items);
        }

        /// <summary>
        /// Lets a caller start a map pick for a file and item set; the subscriber calls
        /// PickedCallback with the picked ids.
        /// </summary>
        public void OnPickTsIdFromMap(TsFileProperties tsFile, TsItemSet itemSet)
        {
            if (PickTsIdFromMap != null)
                PickTsIdFromMap(this, new PickTsIdFromMapArg()
                {
                    TsFile = tsFile,
                    ItemSet = itemSet,
                    PickedCallback = OnNewTsPlot
                });
        }

        /// <summary>
        /// Returns false when no one listens to NewTsPlot, so the caller can tell the ids went
        /// nowhere.
        /// </summary>
        private bool OnNewTsPlot(IList<TsDataId> tsIds)
        {
            if (NewTsPlot != null)
            {
                NewTsPlot(this, new NewTsPlotArgs(tsIds));
                return true;
            }
            else return false;
        }

        /// <summary>
        /// For an item-set node the parent's file node is used and the clone's DataTypesContained
        /// holds just that set; for a file node the clone's set is left empty. Cloning keeps the
        /// tree's own properties unchanged.
        /// </summary>
        private TsFileProperties GetTargetResult(TreeNode hitNode)
        {
            if (hitNode == null) return null;

            TsFileNode fileNode = hitNode.Tag as TsFileNode;
            TsItemSet itemSet = null;
            if (hitNode.Tag is TsItemSet)
            {
                fileNode = hitNode.Parent.Tag as TsFileNode;
                itemSet = hitNode.Tag as TsItemSet;
            }
            if (fileNode == null || !fileNode.Valid) return null;

            var result = fileNode.FileProperties.GetClone();
            result.DataTypesContained.Clear();
            if (itemSet != null)
                result.DataTypesContained.Add(itemSet, true);

            return result;
        }
        /// <summary>
        /// The dialog lists every file in the tree's exported data; the default data type is the
        /// first key of tsFile's set, or null when tsFile is null or its set is empty. Returns one
        /// selected layer on OK, otherwise an empty list.
        /// </summary>
        public IList<ResultMapLayer> GetNewLayers2AddResultMap(TsFileProperties tsFile)
        {
            var tocData = treeViewTsFile.ExportData();
            var fileNodes = TsFileNodeEx.GetAllTsFileNodes(tocData);
            var fileProps = fileNodes.Select(fNode => fNode.FileProperties).ToList();
            var defDataType = tsFile != null ? tsFile.DataTypesContained.Keys.FirstOrDefault() : null;
            var presenter = new DialogAddResultMapPresenter(fileProps, tsFile, defDataType);
            using (var dlg = new DialogAddResultMap(presenter))
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    return new List<ResultMapLayer>() { presenter.GetSelected() };
                }
            }
            return new List<ResultMapLayer>();
        }

        /// <summary>
        /// Same setup as the map dialog, with this control as owner; Cancel yields an empty list.
        /// </summary>
        public IList<TsDataId> GetNewItems2AddTsPlot(TsFileProperties tsFile)
        {
            var tocData = treeViewTsFile.ExportData();
            var fileNodes = TsFileNodeEx.GetAllTsFileNodes(tocData);
            var fileProps = fileNodes.Select(fNode => fNode.FileProperties).ToList();
            var defDataType = tsFile != null ? tsFile.DataTypesContained.Keys.FirstOrDefault() : null;
            var presenter = new DialogAddTSItemsPresenter(fileProps, tsFile, defDataType);
            using (var dlg = new DialogAddTSItems(presenter, this))
            {
                return DialogResult.OK == dlg.ShowDialog(this) ? presenter.SelectedTsId : new List<TsDataId>();
            }
        }

        /// <summary>
        /// Holds the last DragOver arguments, because DragLeave's EventArgs carries no drag data.
        /// It is cleared before use, so a second leave without a new DragOver does nothing.
        /// </summary>
        DragEventArgs _dragEventArgs;
        private void treeViewTsFile_DragLeave(object sender, EventArgs e)
        {
            if (_dragEventArgs == null)
                return;

            var node = _dragEventArgs.Data.GetData(typeof(TreeNode)) as TreeNode;
            _dragEventArgs = null;
            if (node == null)
                return;

            TsFileProperties fileProps = null;
            // A file node drags its own properties object; an item-set node drags a clone narrowed
            // to that set, as GetTargetResult builds it.
            if (node.Tag is TsFileNode)
                fileProps = ((TsFileNode)node.Tag).FileProperties;
            if (node.Tag is TsItemSet && node.Parent.Tag is TsFileNode)
            {
                fileProps = ((TsFileNode)node.Parent.Tag).FileProperties.GetClone();
                fileProps.DataTypesContained.Clear();
                fileProps.DataTypesContained.Add(node.Tag as TsItemSet, true);
            }

            if (fileProps == null) return;
            // Starts a new drag from this control with the file properties as data, so targets
            // outside the tree can receive them.
            DoDragDrop(fileProps, DragDropEffects.All);
        }

        void treeViewTsFile_DragOver(object sender, DragEventArgs e)
        {
            _dragEventArgs = e;
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Refreshing is left entirely to the tree.
            treeViewTsFile.OnTsTreeRefreshed();
        }
    }
}
