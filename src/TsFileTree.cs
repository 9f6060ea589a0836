using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface.TreeNodeData;
using LANNOLOR.Services;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    /// <summary>
    /// The tree of result files: folders (Tag TsFolderNode) and file nodes (Tag TsFileNode) at the
    /// root, file nodes inside folders, and under each file node one node per used item set (Tag
    /// TsItemSet). Every file added is watched and reloaded when it changes on disk.
    /// </summary>
    public class TsFileTree : TreeView
    {
        private static readonly char[] InvalidLabelChars = { ';', '\\', '/', '<', '>' };

        public TsFileTree()
        {
            ImageList = new ImageList();
            ImageList.Images.Add("BlankSign", Properties.Resources.BlankSign);
            ImageList.Images.Add("OKSign", Properties.Resources.OKSign);
            ImageList.Images.Add("ErrorSign", Properties.Resources.ErrorSign);
            ImageList.Images.Add("FolderSign", Properties.Resources.FolderSign);
            ImageList.Images.Add("tsItem", Properties.Resources.tsItem);
            FileWatcherManager.Instance.FileChanged += FileWatcherManager_FileChanged;
        }

        /// <summary>
        /// The node the context menu was opened on; null when it opened on empty space.
        /// </summary>
        public TreeNode HitedNode { get; set; }

        public TreeNode AddFile(string file, TreeNode parentNode)
        {
            return AddFile(file, parentNode, false, null);
        }

        /// <summary>
        /// Loads the file and adds its node into parentNode when that is a folder, else at the
        /// root. Throws when the file cannot be opened; the tree is then unchanged.
        /// </summary>
        /// <param name="selectNode">select the new node</param>
        /// <param name="title">the node's title; the file name when null</param>
        public TreeNode AddFile(string file, TreeNode parentNode, bool selectNode, string title)
        {
            var properties = ResultDataAcessor.Instance.OpenResultFile(file);
            if (properties == null)
                throw new InvalidOperationException(string.Format("{0} cannot be opened.", file));

            var node = new TreeNode();
            node.Tag = new TsFileNode { FileProperties = properties, Title = title ?? Path.GetFileName(file), Valid = true };
            UpdateFileNode(node);
            var nodes = parentNode != null && parentNode.Tag is TsFolderNode ? parentNode.Nodes : Nodes;
            nodes.Add(node);
            FileWatcherManager.Instance.GetWatcher(file);
            if (selectNode)
                SelectedNode = node;
            return node;
        }

        /// <summary>
        /// Adds a folder at the root and starts editing its name.
        /// </summary>
        public TreeNode AddFolder()
        {
            var node = new TreeNode("New Folder") { Tag = new TsFolderNode(), ImageKey = "FolderSign", SelectedImageKey = "FolderSign" };
            Nodes.Add(node);
            SelectedNode = node;
            node.BeginEdit();
            return node;
        }

        /// <summary>
        /// Moves the node by offset among its siblings, stopping at the first and the last place.
        /// </summary>
        public void MoveNode(TreeNode node, int offset)
        {
            if (node == null) return;
            var siblings = node.Parent != null ? node.Parent.Nodes : Nodes;
            var index = Math.Max(0, Math.Min(siblings.Count - 1, node.Index + offset));
            if (index == node.Index) return;
            node.Remove();
            siblings.Insert(index, node);
            SelectedNode = node;
        }

        public void Move2End(TreeNode node, bool top)
        {
            if (node == null) return;
            var siblings = node.Parent != null ? node.Parent.Nodes : Nodes;
            MoveNode(node, top ? -node.Index : siblings.Count - 1 - node.Index);
        }

        /// <summary>
        /// Removes a file node, or a folder with its files, from the tree, the results server and
        /// the file watcher.
        /// </summary>
        /// <param name="confirm">ask the user first</param>
        /// <param name="report">tell the user when a folder's files have been removed</param>
        public void RemoveNode(TreeNode node, bool confirm, bool report)
        {
            if (node == null) return;
            var fileNode = node.Tag as TsFileNode;
            var folderNode = node.Tag as TsFolderNode;
            if (fileNode == null && folderNode == null) return;
            if (confirm && MessageBox.Show(node.Text + Properties.Resources.TsFileTree_Remove__will_be_removed,
                    Properties.Resources.TsFileTree_Remove_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;

            if (fileNode != null)
            {
                ResultDataAcessor.Instance.RemoveResultFile(fileNode.FilePath);
                ResultDataAcessor.Instance.ReleaseCacheDs(fileNode.FilePath);
                FileWatcherManager.Instance.RemoveWatcher(fileNode.FilePath);
            }
            foreach (var child in node.Nodes.Cast<TreeNode>().ToList())
            {
                RemoveNode(child, false, false);
            }
            node.Remove();
            if (folderNode != null && report)
                MessageBox.Show(string.Format(Properties.Resources.TsFileTree_Remove_All_TS_files_inside_folder_, node.Text));
        }

        /// <summary>
        /// The tree as node data: folders with their folders and file nodes, and file nodes.
        /// </summary>
        public IList<object> ExportData()
        {
            return ExportData(Nodes);
        }

        private static IList<object> ExportData(TreeNodeCollection nodes)
        {
            var data = new List<object>();
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is TsFileNode)
                {
                    data.Add(node.Tag);
                }
                else if (node.Tag is TsFolderNode)
                {
                    var folder = new TsFolderNode { Title = node.Text };
                    foreach (var child in ExportData(node.Nodes))
                        folder.Nodes.Add(child);
                    data.Add(folder);
                }
            }
            return data;
        }

        /// <summary>
        /// Gives the file node the properties chosen by the user and filters its dataset by them.
        /// </summary>
        public void OnNodeTsPropertiesChanging(TreeNode node, TsFileProperties properties)
        {
            var fileNode = (TsFileNode)node.Tag;
            fileNode.FileProperties = properties;
            ResultDataAcessor.Instance.ApplyFilter(properties);
            ResultDataAcessor.Instance.UpdateTimeAxes(properties);
            UpdateFileNode(node);
            UpdateAnimateAxes(new[] { node });
        }

        /// <summary>
        /// Points the node at another file and loads that afresh.
        /// </summary>
        public void ResetSourceFile(string file, TreeNode node)
        {
            var fileNode = (TsFileNode)node.Tag;
            fileNode.FileProperties = new TsFileProperties { FilePath = fileNode.FilePath };
            RepairSourceFile(file, node);
        }

        /// <summary>
        /// Points the node at another file and reloads it, keeping the node's settings.
        /// </summary>
        public void RepairSourceFile(string file, TreeNode node)
        {
            var fileNode = (TsFileNode)node.Tag;
            ResultDataAcessor.Instance.RemoveResultFile(fileNode.FilePath);
            FileWatcherManager.Instance.RemoveWatcher(fileNode.FilePath);
            fileNode.FileProperties.FilePath = file;
            fileNode.Title = Path.GetFileName(file);
            FileWatcherManager.Instance.GetWatcher(file);
            ReloadNodes(new[] { node });
        }

        /// <summary>
        /// Reloads every file from disk.
        /// </summary>
        public void OnTsTreeRefreshed()
        {
            ReloadNodes(GetFileNodes(Nodes));
        }

        private void FileWatcherManager_FileChanged(object sender, EventArgs<string> e)
        {
            if (!IsHandleCreated) return;
            BeginInvoke(new Action(() => ReloadNodes(GetFileNodes(Nodes).Where(n => ((TsFileNode)n.Tag).FilePath == e.Value).ToList())));
        }

        private static IList<TreeNode> GetFileNodes(TreeNodeCollection nodes)
        {
            var result = new List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is TsFileNode)
                    result.Add(node);
                else if (node.Tag is TsFolderNode)
                    result.AddRange(GetFileNodes(node.Nodes));
            }
            return result;
        }

        /// <summary>
        /// A node whose file cannot be read becomes invalid.
        /// </summary>
        private void ReloadNodes(IList<TreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                var fileNode = (TsFileNode)node.Tag;
                try
                {
                    fileNode.Valid = ResultDataAcessor.Instance.ReloadFile(fileNode.FileProperties);
                }
                catch (Exception)
                {
                    fileNode.Valid = false;
                }
                if (fileNode.Valid)
                    ResultDataAcessor.Instance.UpdateTimeAxes(fileNode.FileProperties);
                UpdateFileNode(node);
            }
            UpdateAnimateAxes(nodes);
        }

        private static void UpdateAnimateAxes(IEnumerable<TreeNode> nodes)
        {
            var files = nodes.Select(n => ((TsFileNode)n.Tag).FilePath)
                .Where(AnimateService.Instance.AnimatedFiles.Contains).Distinct().ToList();
            if (files.Any())
                ResultDataAcessor.Instance.UpdateAnimateAxes(files);
        }

        /// <summary>
        /// Shows the file node's title, path, state and used item sets.
        /// </summary>
        private static void UpdateFileNode(TreeNode node)
        {
            var fileNode = (TsFileNode)node.Tag;
            node.Text = fileNode.Title;
            node.ToolTipText = fileNode.FilePath;
            node.ImageKey = node.SelectedImageKey = fileNode.Valid ? "OKSign" : "ErrorSign";
            node.Nodes.Clear();
            foreach (var dataType in fileNode.FileProperties.DataTypesContained.Where(d => d.Value))
            {
                node.Nodes.Add(new TreeNode(string.Format("{0} ({1})", dataType.Key.Id, dataType.Key.NetType))
                {
                    Tag = dataType.Key,
                    ImageKey = "tsItem",
                    SelectedImageKey = "tsItem"
                });
            }
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            // Only folders are renamed.
            e.CancelEdit = !(e.Node.Tag is TsFolderNode);
            base.OnBeforeLabelEdit(e);
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                string message = null;
                if (e.Label.Trim().Length == 0)
                    message = Properties.Resources.TreeViewEx_AfterLabelEdit_Invalid_Label_Blank;
                else if (e.Label.IndexOfAny(InvalidLabelChars) >= 0)
                    message = Properties.Resources.TreeViewEx_AfterLabelEdit_Invalid_Label;
                if (message != null)
                {
                    e.CancelEdit = true;
                    MessageBox.Show(message, Properties.Resources.TreeViewEx_AfterLabelEdit_Invalid_Label_Msg_Caption);
                }
            }
            base.OnAfterLabelEdit(e);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            var node = e.Item as TreeNode;
            if (node != null && (node.Tag is TsFileNode || node.Tag is TsItemSet))
                DoDragDrop(node, DragDropEffects.Move | DragDropEffects.Copy);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) ? DragDropEffects.Move : DragDropEffects.None;
            base.OnDragOver(e);
        }

        /// <summary>
        /// A file node dropped on a folder moves into it; dropped on empty space, to the root.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node == null || !(node.Tag is TsFileNode) || node.TreeView != this) return;
            var target = GetNodeAt(PointToClient(new Point(e.X, e.Y)));
            if (target == null)
            {
                node.Remove();
                Nodes.Add(node);
            }
            else if (target.Tag is TsFolderNode && target != node.Parent)
            {
                node.Remove();
                target.Nodes.Add(node);
                target.Expand();
            }
            SelectedNode = node;
        }
    }
}
