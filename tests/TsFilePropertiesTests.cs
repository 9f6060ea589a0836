/*
 * Checks TsFilePropertiesDialog and the Type2UseTreeview it holds. The dialog's step and date
 * fields follow each other and bound one another. OK writes the period, step and checked data
 * types back to the node's properties and filters the dataset; Cancel leaves them as they were.
 * The tree unchecks and greys data types when a type they derive from is unchecked, and Show in
 * map asks SelectionService for a selection without changing the file. Tree checks go through
 * ClickCheckBox, which calls the protected OnAfterCheck by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface.TreeNodeData;
using LANNOLOR.Services;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    public class TsFilePropertiesTests : PanelTest
    {
        [Fact]
        public void OkGivesTheNodeAndItsDatasetTheChosenPeriodStepAndDataTypes()
        {
            var file = TestFiles.Write(".res1d", 10);
            var node = Tree.AddFile(file, null);

            ClickMenu<TsFilePropertiesDialog>(node, "menuProperties", dlg =>
            {
                Find<NumericUpDown>(dlg, "numericUpDownBegin").Value = 3;
                Find<NumericUpDown>(dlg, "numericUpDownEnd").Value = 8;
                Find<NumericUpDown>(dlg, "numericUpDownStep").Value = 2;
                // Nodes[0] is the Hydraulic group, and its third child is WaterLevel.
                Find<TreeView>(dlg, "treeViewDataTypes2use").Nodes[0].Nodes[2].Checked = false;
                Find<Button>(dlg, "buttonOk").PerformClick();
            });

            var properties = ((TsFileNode)node.Tag).FileProperties;
            Assert.Equal(new[] { 3, 8, 2 }, new[] { properties.FirstTimeStep, properties.LastTimeStep, properties.TimeStep });
            // Begin step 3 is the third hourly time, hour 2.
            Assert.Equal(new DateTime(2024, 1, 1, 2, 0, 0), properties.BeginDate);
            Assert.False(properties.DataTypesContained.Single(d => d.Key.Id == "WaterLevel").Value);
            // The unchecked WaterLevel is no longer shown under the file node.
            Assert.Equal(new[] { "Discharge", "FlowVelocity" }, node.Nodes.Cast<TreeNode>().Select(n => ((TsItemSet)n.Tag).Id));
            // Steps 3 to 8 at every second step keep steps 3, 5 and 7, which are hours 2, 4 and 6.
            Assert.Equal(new[] { 2, 4, 6 }, TestFiles.Dataset(file).GetDateTimes(false).Select(dt => dt.Hour));

            ClickMenu<TsFilePropertiesDialog>(node, "menuProperties", dlg =>
            {
                Find<NumericUpDown>(dlg, "numericUpDownStep").Value = 3;
                // A changed step is thrown away on Cancel: the node keeps the same properties
                // object, still with step 2.
                Find<Button>(dlg, "buttonCancel").PerformClick();
            });

            Assert.Same(properties, ((TsFileNode)node.Tag).FileProperties);
            Assert.Equal(2, properties.TimeStep);
        }

        [Fact]
        public void StepsAndDatesFollowEachOtherAndBeginNeverPassesEnd()
        {
            var properties = ResultDataAcessor.Instance.OpenResultFile(TestFiles.Write(".res1d", 10));
            using (var dlg = new TsFilePropertiesDialog(properties))
            {
                dlg.Show();
                var begin = Find<NumericUpDown>(dlg, "numericUpDownBegin");
                var end = Find<NumericUpDown>(dlg, "numericUpDownEnd");

                begin.Value = 3;
                // Setting the begin step moves the begin date to that step's time, index 2 for
                // step 3.
                Assert.Equal(properties.DateTimes[2], Find<DateTimePicker>(dlg, "dateTimePickerBegin").Value);

                // A time 20 minutes after step 5 sets the end step to 5. Begin may then go no
                // higher than 5, and end no lower than the begin step, 3.
                Find<DateTimePicker>(dlg, "dateTimePickerEnd").Value = properties.DateTimes[4].AddMinutes(20);
                Assert.Equal(5, end.Value);
                Assert.Equal(5, begin.Maximum);
                Assert.Equal(3, end.Minimum);

                // Full time puts the range back to the first and last of the ten steps.
                Find<Button>(dlg, "buttonFullTime").PerformClick();
                Assert.Equal(new decimal[] { 1, 10 }, new[] { begin.Value, end.Value });
            }
        }

        [Fact]
        public void UncheckingADataTypeUnchecksAndGreysTheOnesDerivedFromIt()
        {
            var properties = ResultDataAcessor.Instance.OpenResultFile(TestFiles.Write(".res1d", 2));
            var tree = new Type2UseTreeview();
            // All three item sets come from Hydraulic item lines, so the tree has one group.
            tree.SetupTypeTree(properties.DataTypesContained);
            var group = tree.Nodes.Cast<TreeNode>().Single();
            var discharge = group.Nodes[0];
            var velocity = group.Nodes[1];
            Assert.Equal("Hydraulic", group.Text);

            discharge.Checked = false;
            // After Checked is set, ClickCheckBox raises AfterCheck for the node with
            // TreeViewAction.ByMouse.
            ClickCheckBox(tree, discharge);
            Assert.False(velocity.Checked);
            Assert.Equal(Color.Gray, velocity.ForeColor);
            // FlowVelocity depends on Discharge, so it is unchecked and greyed, while the group
            // stays checked.
            Assert.True(group.Checked);

            discharge.Checked = true;
            ClickCheckBox(tree, discharge);
            // Re-checking Discharge turns FlowVelocity black again but leaves it unchecked, as
            // Save2Data shows below.
            Assert.Equal(Color.Black, velocity.ForeColor);

            tree.Save2Data(properties.DataTypesContained);
            // The values follow the order Discharge, FlowVelocity, WaterLevel.
            Assert.Equal(new[] { true, false, true }, properties.DataTypesContained.Values);
        }

        [Fact]
        public void ADataTypeDerivedFromTwoStaysGreyUntilBothAreChecked()
        {
            var a = new TsItemSet { Id = "A" };
            var b = new TsItemSet { Id = "B" };
            var derived = new TsItemSet { Id = "Derived" };
            derived.Dependency.Add(a);
            derived.Dependency.Add(b);
            var tree = new Type2UseTreeview();
            tree.SetupTypeTree(new Dictionary<TsItemSet, bool> { { a, false }, { b, true }, { derived, false } });
            var nodes = tree.Nodes[0].Nodes;
            // Derived is greyed while A, one of its two dependencies, is unchecked.
            Assert.Equal(Color.Gray, nodes[2].ForeColor);

            nodes[0].Checked = true;
            ClickCheckBox(tree, nodes[0], TreeViewAction.ByKeyboard);
            // A keyboard check of A, with B already checked, turns Derived black.
            Assert.Equal(Color.Black, nodes[2].ForeColor);
        }

        [Fact]
        public void ShowInMapShowsTheChosenSelectionAndLeavesTheFileAlone()
        {
            var properties = ResultDataAcessor.Instance.OpenResultFile(TestFiles.Write(".res1d", 3));
            SelectionData shown = null;
            // The three handlers answer the dialog's requests: names adds the selection name
            // "upstream", get fills a selection with its id plus ":N1", and show keeps what is
            // shown.
            EventHandler<EventArgs<IList<string>>> names = (sender, e) => e.Value.Add("upstream");
            EventHandler<EventArgs<SelectionData>> get = (sender, e) => e.Value.Data = new List<string> { e.Value.Id + ":N1" };
            EventHandler<EventArgs<SelectionData>> show = (sender, e) => shown = e.Value;
            SelectionService.Instance.GetSelectionIDs += names;
            SelectionService.Instance.GetSelection += get;
            SelectionService.Instance.ShowSelection += show;
            try
            {
                using (var dlg = new TsFilePropertiesDialog(properties))
                {
                    dlg.Show();
                    Find<GroupBox>(dlg, "groupBoxElementSelection").Visible = true;
                    // The asserted data shows that index 1 is the "upstream" entry.
                    Find<ComboBox>(dlg, "cbbSelectionList").SelectedIndex = 1;
                    Find<Button>(dlg, "buttonShowInMap").PerformClick();
                }
            }
            finally
            {
                // SelectionService is a shared instance, so the handlers are removed even if the
                // dialog throws.
                SelectionService.Instance.GetSelectionIDs -= names;
                SelectionService.Instance.GetSelection -= get;
                SelectionService.Instance.ShowSelection -= show;
            }

            Assert.Equal(new[] { "upstream:N1" }, shown.Data);
            // Showing the selection in the map must not turn on element selection for the file.
            Assert.False(properties.UseElementSlection);
        }

        private static void ClickCheckBox(TreeView tree, TreeNode node, TreeViewAction action = TreeViewAction.ByMouse)
        {
            // OnAfterCheck is protected, so it is called by reflection with a TreeViewEventArgs
            // carrying the given action.
            typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new TreeViewEventArgs(node, action) });
        }
    }
}
