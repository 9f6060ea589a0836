/*
 * Checks the dialogs behind the New TS plot and New result map menus: what they preselect for the
 * right-clicked item set, and what they hand to the panel's NewTsPlot and NewResultMap events. The
 * constructor collects every raised TsDataId and ResultMapLayer. xUnit builds a new instance per
 * test, so these lists start empty. One test drives DialogAddResultMapPresenter on its own to
 * check which files, groups and items it offers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    public class PlotAndMapDialogTests : PanelTest
    {
        private readonly List<TsDataId> _plotted = new List<TsDataId>();
        private readonly List<ResultMapLayer> _mapped = new List<ResultMapLayer>();

        public PlotAndMapDialogTests()
        {
            Panel.NewTsPlot += (sender, e) => _plotted.AddRange(e.TsIds);
            Panel.NewResultMap += (sender, e) => _mapped.AddRange(e.Layers);
        }

        [Fact]
        public void ChosenElementsOfTheRightClickedItemSetGoToNewTsPlot()
        {
            Tree.AddFile(TestFiles.Write(".dfs0", 2), null);
            var fileNode = Tree.AddFile(TestFiles.Write(".res1d", 2), null);
            // Item sets are listed as Discharge, FlowVelocity, WaterLevel, so index 2 is
            // WaterLevel.
            var waterLevel = fileNode.Nodes[2];
            var stayedOpen = false;
            object preselected = null;

            ClickMenu<DialogAddTSItems>(waterLevel, "menuNewTSPlot", dlg =>
            {
                // The res1d file was added second, so index 1 in the file box means it is
                // preselected, and the item box must then hold the right-clicked item set.
                preselected = Find<ComboBox>(dlg, "cbbTsFile").SelectedIndex == 1 ? Find<ComboBox>(dlg, "cbbTsItem").SelectedItem : null;
                // Add with no element chosen must leave the dialog open; the single plotted id
                // checked below shows this press raised nothing.
                Find<Button>(dlg, "buttonAdd").PerformClick();
                stayedOpen = dlg.Visible;
                Find<Button>(dlg, "buttonList").PerformClick();
                // Element index 1 of WaterLevel is N2.
                Find<ListBox>(dlg, "listBoxElements").SetSelected(1, true);
                Find<Button>(dlg, "buttonAdd").PerformClick();
            });

            Assert.True(stayedOpen);
            Assert.Same(waterLevel.Tag, preselected);
            var id = _plotted.Single();
            // The plotted file is matched by its path against the node's tooltip text.
            Assert.Equal(new object[] { fileNode.ToolTipText, waterLevel.Tag, "N2" }, new object[] { id.TsFile.FilePath, id.ItemSet, id.ElementId });
        }

        [Fact]
        public void SelectInMapRaisesNewTsPlotWithThePickedElement()
        {
            var fileNode = Tree.AddFile(TestFiles.Write(".res1d", 2), null);
            // This handler answers at once with the last element of the item set it was given; for
            // Discharge that is its only reach, R1.
            Panel.PickTsIdFromMap += (sender, e) =>
                e.PickedCallback(new List<TsDataId> { new TsDataId { TsFile = e.TsFile, ItemSet = e.ItemSet, ElementId = e.ItemSet.ElementIds.Last() } });

            ClickMenu<DialogAddTSItems>(fileNode.Nodes[0], "menuNewTSPlot", dlg => Find<Button>(dlg, "buttonMap").PerformClick());

            Assert.Equal(new object[] { fileNode.Nodes[0].Tag, "R1" }, new object[] { _plotted.Single().ItemSet, _plotted.Single().ElementId });
        }

        [Fact]
        public void TheResultMapPresenterListsBothFileKindsAndNoSystemGroup()
        {
            // TimeStep is a Global item set, and the presenter must offer no group for it, only
            // Node.
            var level = new TsItemSet { Id = "WaterLevel", NetType = NetElementType.Node };
            var global = new TsItemSet { Id = "TimeStep", NetType = NetElementType.Global };
            var res1D = new TsFileProperties { FilePath = "a.res1d", TsType = TsFileType.Res1D };
            res1D.DataTypesContained.Add(global, true);
            res1D.DataTypesContained.Add(level, true);
            var dfs0 = new TsFileProperties { FilePath = "b.dfs0", TsType = TsFileType.Dfs0 };
            var eqTable = new TsFileProperties { FilePath = "c.eq", TsType = TsFileType.EqTable };
            // target is a different object from res1D that shares its path, yet the presenter
            // still selects res1D, at index 1.
            var target = new TsFileProperties { FilePath = "a.res1d" };
            target.DataTypesContained.Add(level, true);

            var presenter = new DialogAddResultMapPresenter(new[] { eqTable, dfs0, res1D }, target, level);

            // The EqTable file is dropped, and the other two keep their order.
            Assert.Equal(new[] { dfs0, res1D }, presenter.GetTsFileList());
            Assert.Equal(1, presenter.SelectedFileIndex());
            Assert.Equal(new[] { NetElementGroup.Node }, presenter.GetNetGroups(res1D));
            Assert.Equal(0, presenter.SelectedGroupIndex());
            Assert.Equal(new[] { level }, presenter.GetTsitemList(NetElementGroup.Node));
            Assert.Equal(0, presenter.SelectedItemIndex());
        }

        [Fact]
        public void NewResultMapCarriesTheChosenLayer()
        {
            var fileNode = Tree.AddFile(TestFiles.Write(".res1d", 2), null);
            var discharge = fileNode.Nodes[0];

            ClickMenu<DialogAddResultMap>(discharge, "menuNewResultMap", dlg =>
            {
                // The Maximum choice is expected to become LayerDataMode.ValueOnMax on the layer.
                Find<RadioButton>(dlg, "radioButtonMaximum").Checked = true;
                Find<TextBox>(dlg, "textBoxAlias").Text = "peak";
                Find<Button>(dlg, "buttonAdd").PerformClick();
            });
            // A cancelled dialog must raise nothing, which _mapped.Single then confirms.
            ClickMenu<DialogAddResultMap>(discharge, "menuNewResultMap", dlg => Find<Button>(dlg, "buttonCancel").PerformClick());

            var layer = _mapped.Single();
            Assert.Equal(fileNode.ToolTipText, layer.File.FilePath);
            // Both the file path and the SourceId of the layer must be the file's path.
            Assert.Equal(fileNode.ToolTipText, layer.SourceId);
            Assert.Same(discharge.Tag, layer.Type);
            Assert.Equal(LayerDataMode.ValueOnMax, layer.Mode);
            Assert.Equal("peak", layer.Alias);
        }
    }
}
