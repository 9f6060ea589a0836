/*
 * Checks the result-file tree inside a panel that PanelTest builds and shows on a new form for
 * each test and disposes afterwards. Each test writes result files with TestFiles and then calls
 * the tree's public methods. Label edits and drag-and-drop are driven by invoking the TreeView's
 * protected handlers through reflection. Message boxes are answered by Ui.AnswerMessageBox, which
 * starts a timer that looks for the box, so the answer must be set up before the call that opens
 * it. Ui.cs turns off parallel test runs, so only one of these forms exists at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface.TreeNodeData;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    public class TsFileTreeTests : PanelTest
    {
        /// <summary>
        /// Casts the node's Tag, so it throws InvalidCastException for a folder node or an item-set
        /// child.
        /// </summary>
        private static TsFileNode Data(TreeNode node)
        {
            return (TsFileNode)node.Tag;
        }

        [Fact]
        public void AddFileShowsTheFileWithOneChildPerUsedItemSet()
        {
            // The count given here is the number later read back as
            // FileProperties.DateTimes.Count, as the refresh and repair tests show.
            var file = TestFiles.Write(".res1d", 3);

            var node = Tree.AddFile(file, null);
            // With the extra arguments, the given title replaces the file name as the node text,
            // and this newest node ends up selected.
            var titled = Tree.AddFile(TestFiles.Write(".dfs0", 3), null, true, "compared");

            Assert.Equal(new[] { node, titled }, Tree.Nodes.Cast<TreeNode>());
            Assert.Equal("result.res1d", node.Text);
            Assert.Equal(file, node.ToolTipText);
            Assert.Equal("OKSign", node.ImageKey);
            Assert.True(Data(node).Valid);
            Assert.Equal(file, Data(node).FilePath);
            // The file node gets one child per item set, in this order, each tagged with a
            // TsItemSet.
            Assert.Equal(new[] { "Discharge", "FlowVelocity", "WaterLevel" }, node.Nodes.Cast<TreeNode>().Select(n => ((TsItemSet)n.Tag).Id));
            Assert.Equal("compared", titled.Text);
            Assert.Same(titled, Tree.SelectedNode);
        }

        [Fact]
        public void AFileThatCannotBeOpenedThrowsAndLeavesTheTree()
        {
            var unreadable = TestFiles.Write(".res1d", 3);
            // The extension stays a known result type, but the content cannot be parsed.
            File.WriteAllText(unreadable, "not a result file");

            Assert.ThrowsAny<Exception>(() => Tree.AddFile(unreadable, null));
            // This .txt path is never written, so both failures must leave the tree with no nodes.
            Assert.ThrowsAny<Exception>(() => Tree.AddFile(Path.ChangeExtension(unreadable, ".txt"), null));
            Assert.Empty(Tree.Nodes);
        }

        [Theory]
        [InlineData(" ")]
        [InlineData("a/b")]
        [InlineData("a;b")]
        public void AFolderLabelThatIsBlankOrHasInvalidCharactersIsRefused(string label)
        {
            var folder = Tree.AddFolder();
            Assert.IsType<TsFolderNode>(folder.Tag);
            Assert.Equal("FolderSign", folder.ImageKey);
            string caption = null;
            // The answer is set up before the handler runs, so the warning it shows is closed with
            // OK and its caption is recorded.
            Ui.AnswerMessageBox(DialogResult.OK, c => caption = c);

            var args = new NodeLabelEditEventArgs(folder, label);
            // MethodInfo.Invoke on the base virtual method dispatches to the tree's override, just
            // as a real end of a label edit would.
            typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { args });

            Assert.True(args.CancelEdit);
            Assert.Equal("Invalid Label", caption);
        }

        [Fact]
        public void MovedNodesStopAtTheEnds()
        {
            var a = Tree.AddFile(TestFiles.Write(".res1d", 2), null);
            var b = Tree.AddFolder();
            var c = Tree.AddFile(TestFiles.Write(".res1d", 2), null);

            // Start order is [a, b, c]; moving c up one gives [a, c, b], and moving the first node
            // up or the last node down leaves that order.
            Tree.MoveNode(c, -1);
            Assert.Equal(new[] { a, c, b }, Tree.Nodes.Cast<TreeNode>());
            Tree.MoveNode(a, -1);
            Tree.MoveNode(b, 1);
            Assert.Equal(new[] { a, c, b }, Tree.Nodes.Cast<TreeNode>());
            Tree.Move2End(a, false);
            Assert.Equal(new[] { c, b, a }, Tree.Nodes.Cast<TreeNode>());
            Tree.Move2End(a, true);
            Assert.Equal(new[] { a, c, b }, Tree.Nodes.Cast<TreeNode>());
        }

        [Fact]
        public void AFileDroppedOnAFolderMovesInAndOnEmptySpaceBackToTheRoot()
        {
            var folder = Tree.AddFolder();
            var node = Tree.AddFile(TestFiles.Write(".res1d", 2), null);

            // A point 5 pixels inside the folder's bounds, turned into screen coordinates because
            // DragEventArgs carries screen positions.
            Drop(node, Tree.PointToScreen(new Point(folder.Bounds.X + 5, folder.Bounds.Y + 5)));
            Assert.Same(folder, node.Parent);
            // The bottom-left corner of the client area lies below both nodes, so the drop hits no
            // node.
            Drop(node, Tree.PointToScreen(new Point(5, Tree.ClientSize.Height - 5)));
            Assert.Null(node.Parent);
        }

        private void Drop(TreeNode node, Point screenPoint)
        {
            // The dragged node itself is the data, with Move as the effect.
            var args = new DragEventArgs(new DataObject(node), 0, screenPoint.X, screenPoint.Y, DragDropEffects.All, DragDropEffects.Move);
            typeof(TreeView).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { args });
        }

        [Fact]
        public void RemoveAsksAndTakesTheFileOffTheServer()
        {
            var file = TestFiles.Write(".res1d", 2);
            var node = Tree.AddFile(file, null);
            string caption = null;

            // Cancelling the confirmation keeps the node in the tree.
            Ui.AnswerMessageBox(DialogResult.Cancel);
            Tree.RemoveNode(node, true, true);
            Assert.Contains(node, Tree.Nodes.Cast<TreeNode>());

            Ui.AnswerMessageBox(DialogResult.OK, c => caption = c);
            Tree.RemoveNode(node, true, true);
            Assert.Empty(Tree.Nodes);
            Assert.Equal("Warning", caption);
            // Removal also takes the file off the TestFiles server.
            Assert.False(TestFiles.Server.Exists(file));
        }

        [Fact]
        public void RemovingAFolderRemovesItsFilesAndSaysSo()
        {
            var folder = Tree.AddFolder();
            var file = TestFiles.Write(".res1d", 2);
            Tree.AddFile(file, folder);
            var answered = 0;

            // With these arguments exactly one box is shown, so the counter reaches 1.
            Ui.AnswerMessageBox(DialogResult.OK, c => answered++);
            Tree.RemoveNode(folder, true, false);
            Assert.Empty(Tree.Nodes);
            Assert.False(TestFiles.Server.Exists(file));
            Assert.Equal(1, answered);

            folder = Tree.AddFolder();
            Tree.AddFile(TestFiles.Write(".res1d", 2), folder);
            // The second answer is only set up once the first box is found, so the counter rises
            // only if a second box follows the first.
            Ui.AnswerMessageBox(DialogResult.OK, c => Ui.AnswerMessageBox(DialogResult.OK, d => answered++));
            Tree.RemoveNode(folder, true, true);
            Assert.Equal(2, answered);
        }

        [Fact]
        public void RefreshReloadsEveryFileAndMarksAMissingOneInvalid()
        {
            var folder = Tree.AddFolder();
            var file = TestFiles.Write(".res1d", 2);
            var node = Tree.AddFile(file, folder);
            var gone = Tree.AddFile(TestFiles.Write(".res1d", 2), null);
            // One file gets five time steps and the other file is deleted, so a single refresh
            // covers both the reload and the invalid case.
            TestFiles.Rewrite(file, 5);
            File.Delete(Data(gone).FilePath);

            Tree.OnTsTreeRefreshed();

            Assert.Equal(5, Data(node).FileProperties.DateTimes.Count);
            // The data on disk also holds five steps, so the tree's count reflects the reload and
            // not a stale cache.
            Assert.Equal(5, TestFiles.Dataset(file).GetDateTimes(false).Count);
            Assert.False(Data(gone).Valid);
            Assert.Equal("ErrorSign", gone.ImageKey);
        }

        [Fact]
        public void AFileChangedOnDiskIsReloaded()
        {
            var file = TestFiles.Write(".res1d", 2);
            var node = Tree.AddFile(file, null);

            TestFiles.Rewrite(file, 7);

            // The change is picked up while the message loop runs; PumpUntil returns quietly after
            // 10 seconds, so the assert below reports a timeout.
            Ui.PumpUntil(() => Data(node).FileProperties.DateTimes.Count == 7);
            Assert.Equal(7, Data(node).FileProperties.DateTimes.Count);
        }

        [Fact]
        public void RepairKeepsTheSettingsAndBrowseLoadsAfresh()
        {
            var node = Tree.AddFile(TestFiles.Write(".res1d", 3), null);
            var properties = Data(node).FileProperties;
            // Turning WaterLevel off in the properties is the setting that repair must keep.
            properties.DataTypesContained[properties.DataTypesContained.Keys.Single(k => k.Id == "WaterLevel")] = false;
            File.Delete(Data(node).FilePath);
            Tree.OnTsTreeRefreshed();
            var other = TestFiles.Write(".res1d", 4);

            Tree.RepairSourceFile(other, node);

            Assert.True(Data(node).Valid);
            Assert.Equal(other, Data(node).FilePath);
            Assert.Equal(4, Data(node).FileProperties.DateTimes.Count);
            // WaterLevel is missing here because repair kept the choice made above.
            Assert.Equal(new[] { "Discharge", "FlowVelocity" }, node.Nodes.Cast<TreeNode>().Select(n => ((TsItemSet)n.Tag).Id));

            var third = TestFiles.Write(".dfs0", 5);
            // Reset loads the new dfs0 file from scratch: all three item sets come back, and the
            // server holds only the new file.
            Tree.ResetSourceFile(third, node);

            Assert.True(Data(node).Valid);
            Assert.Equal(TsFileType.Dfs0, Data(node).FileProperties.TsType);
            Assert.Equal(3, node.Nodes.Count);
            Assert.True(TestFiles.Server.Exists(third));
            Assert.False(TestFiles.Server.Exists(other));
        }

        [Fact]
        public void ExportDataGivesFoldersAndFilesAtEveryDepth()
        {
            var folder = Tree.AddFolder();
            var inner = Tree.AddFile(TestFiles.Write(".res1d", 2), folder);
            var outer = Tree.AddFile(TestFiles.Write(".res1d", 2), null);

            var data = Tree.ExportData();

            // The folder was added first, so it comes first in the export, with its default title.
            Assert.Equal("New Folder", ((TsFolderNode)data[0]).Title);
            // Collects file nodes from nested folders as well as the root, inner before outer, in
            // tree order.
            Assert.Equal(new[] { inner.Tag, outer.Tag }, TsFileNodeEx.GetAllTsFileNodes(data));
        }
    }
}
