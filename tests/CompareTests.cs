/*
 * Checks the comparison reached from the Compare with menu of TsFileControl. The difference of two
 * result files is written to a new file beside file 1, added to the tree and logged. The compare
 * handler is private, so the helper sets the current file and invokes the click handler by
 * reflection. Tests cover values, element mismatches, name clashes and differing periods, plus two
 * cases where nothing may be written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface.TreeNodeData;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    public class CompareTests : PanelTest
    {
        /// <summary>
        /// As the Compare with menu does: file 1 is the node the menu was opened on, file 2 the
        /// entry clicked.
        /// </summary>
        private void Compare(TreeNode node1, TreeNode node2)
        {
            // The current file must be set before the handler runs, since the handler takes file 1
            // from it. GetProperty or GetMethod returns null if the member is renamed, and the
            // call then throws.
            typeof(TsFileControl).GetProperty("CurrentTsFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Panel, node1.Tag);
            typeof(TsFileControl).GetMethod("OnCompareClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Panel, new object[] { new ToolStripMenuItem { Tag = node2.Tag }, EventArgs.Empty });
        }

        [Fact]
        public void CompareWritesFile1MinusFile2AndAddsIt()
        {
            // File 1 has Discharge 5, 6, 7 for steps 0 to 2, while file 2 has 0, 1, 2.
            var node1 = Tree.AddFile(TestFiles.Write(".res1d", 3, 5), null);
            var file2 = TestFiles.Write(".res1d", 3);
            // Item lines keep all their fields, while the header and data rows keep only their
            // first four. This drops the Node:WaterLevel:N2 column, so file 2 has WaterLevel on N1
            // only.
            File.WriteAllLines(file2, File.ReadAllLines(file2).Select(l => string.Join("\t", l.Split('\t').Take(l.StartsWith("item") ? 5 : 4))));
            var node2 = Tree.AddFile(file2, null);
            var folder = Path.GetDirectoryName(((TsFileNode)node1.Tag).FilePath);

            Compare(node1, node2);

            // Each written file has its own temporary folder; the result goes into file 1's folder
            // and is named from both file names.
            var result = Path.Combine(folder, "result.res1d minus result.res1d");
            var added = Tree.Nodes[2];
            Assert.Equal("result.res1d minus result.res1d", added.Text);
            Assert.Equal(3, added.Nodes.Count);
            var compared = new ResultDatasetRes1D(result);
            var discharge = compared.GetTsItemSet().First();
            var waterLevel = compared.GetTsItemSet().Last();
            // Discharge differs by the offset: (i + 5) minus i is 5 at every step. WaterLevel on
            // N1 is 10 + i in both files, so the difference is 0.
            Assert.Equal(new[] { 5.0, 5.0, 5.0 }, compared.GetValues(discharge, "R1"));
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, compared.GetValues(waterLevel, "N1"));
            // N2, found only in file 1, is left out of the result and noted in the log.
            Assert.Equal(new[] { "N1" }, waterLevel.ElementIds);
            Assert.Equal(3, compared.GetDateTimes(true).Count);
            var log = File.ReadAllText(Path.ChangeExtension(result, ".log"));
            Assert.Contains("File1=" + ((TsFileNode)node1.Tag).FilePath, log);
            Assert.Contains("WaterLevel N2 is only in file 1", log);

            // A second compare with the same names must not reuse the first result name; it gets "
            // (1)" before the extension and becomes the fourth root node.
            Compare(node1, node2);
            Assert.Equal("result.res1d minus result (1).res1d", Tree.Nodes[3].Text);
        }

        [Fact]
        public void BothFilesAreReadFromTheFirstStepOfTheOverlap()
        {
            var node1 = Tree.AddFile(TestFiles.Write(".res1d", 6), null);
            var file2 = TestFiles.Write(".res1d", 6);
            // Data rows get 0 in place of their second field, Discharge, so each difference equals
            // file 1's discharge.
            File.WriteAllLines(file2, File.ReadAllLines(file2).Select(l => l.StartsWith("2024") ? l.Substring(0, l.IndexOf('\t')) + "\t0" + l.Substring(l.IndexOf('\t', l.IndexOf('\t') + 1)) : l));
            var node2 = Tree.AddFile(file2, null);
            var properties2 = ((TsFileNode)node2.Tag).FileProperties;
            // File 2 is limited to start at step 3 (hour 2), while file 1 keeps its full six
            // hours.
            properties2.UseFullTime = false;
            properties2.FirstTimeStep = 3;
            properties2.BeginDate = properties2.DateTimes[2];

            Ui.AnswerMessageBox(DialogResult.Yes);
            Compare(node1, node2);

            var compared = new ResultDatasetRes1D(((TsFileNode)Tree.Nodes[2].Tag).FilePath);
            // The overlap of hours 0 to 5 and hours 2 to 5 is hours 2 to 5, and file 1 is read
            // from there too: its discharges 2 to 5 minus 0 give 2, 3, 4, 5.
            Assert.Equal(new[] { 2, 3, 4, 5 }, compared.GetDateTimes(true).Select(dt => dt.Hour));
            Assert.Equal(new[] { 2.0, 3.0, 4.0, 5.0 }, compared.GetValues(compared.GetTsItemSet().First(), "R1"));
        }

        [Fact]
        public void NoCommonDataTypeWritesNothing()
        {
            var node1 = Tree.AddFile(TestFiles.Write(".res1d", 3), null);
            var node2 = Tree.AddFile(TestFiles.Write(".res1d", 3), null);
            var properties = ((TsFileNode)node1.Tag).FileProperties;
            // Unchecking every data type of file 1 leaves no type the two files share.
            foreach (var dataType in properties.DataTypesContained.Keys.ToList())
                properties.DataTypesContained[dataType] = false;
            string caption = null;

            Ui.AnswerMessageBox(DialogResult.OK, c => caption = c);
            Compare(node1, node2);

            // The message must carry this caption, file 1's folder must still hold only file 1,
            // and the tree must hold only the two files.
            Assert.Equal("Comparing Files", caption);
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(properties.FilePath)));
            Assert.Equal(2, Tree.Nodes.Count);
        }

        [Fact]
        public void AnsweringNoToDifferentStepsWritesNothing()
        {
            var node1 = Tree.AddFile(TestFiles.Write(".res1d", 3), null);
            // The files have three and six steps; with No as the answer, no result file appears
            // and no node is added.
            var node2 = Tree.AddFile(TestFiles.Write(".res1d", 6), null);

            Ui.AnswerMessageBox(DialogResult.No);
            Compare(node1, node2);

            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(((TsFileNode)node1.Tag).FilePath)));
            Assert.Equal(2, Tree.Nodes.Count);
        }
    }
}
