/*
 * Shows a two-level check-box tree: top-level nodes are group headings, and their children are
 * item nodes tagged with TsItemSet. SetupTypeTree builds the tree from an item-to-enabled
 * dictionary, and Save2Data writes the final check states back into such a dictionary. When the
 * user checks or clears a box, the change cascades from a group to its items. Dependency rules
 * then clear and grey the items whose dependencies are unchecked, and each group box is recomputed
 * from its children. BeforeCheck cancels check changes on grey nodes, and WndProc swallows
 * double-clicks on a check box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    internal class Type2UseTreeview : TreeView
    {
        /// <summary>
        /// Win32 WM_LBUTTONDBLCLK.
        /// </summary>
        private const int WM_LBUTTONDBLCLK = 0x0203;

        public Type2UseTreeview()
        {
            // These handlers work only on nodes already in the tree, so SetupTypeTree must fill it
            // before they do anything useful.
            AfterCheck += Type2UseTreeview_AfterCheck;
            BeforeCheck += Type2UseTreeview_BeforeCheck;
        }

        protected override void WndProc(ref Message m)
        {
            // If some quick user interaction happens:
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // The LParam of a mouse message packs x in its low word and y in its high word,
                // which is the split that the Point(int) constructor uses.
                TreeViewHitTestInfo info = HitTest(new Point((int)m.LParam));
                //in such an interaction which results in the icon being clicked twice... 
                if (info.Location == TreeViewHitTestLocations.StateImage)
                {
                    // Ignore the message, simply return.
                    m.Result = IntPtr.Zero;

                    // The base handler never sees this message, so a double click on a box is
                    // ignored, and only single clicks change a box.
                    return;
                }
            }

            // else pass the messages on
            base.WndProc(ref m);
        }

        private void Type2UseTreeview_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var oTreeNode = e.Node;
            // Grey marks an item with a cleared dependency, and cancelling here blocks any check
            // change on that node.
            if (oTreeNode.ForeColor == Color.Gray)
            {
                e.Cancel = true;
            }
        }

        private void Type2UseTreeview_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only the user's mouse clicks and key presses cascade. The Checked assignments below
            // raise AfterCheck with TreeViewAction.Unknown, so they return here instead of recursing.
            if (e.Action == TreeViewAction.Unknown)
                return;

            var oTreeNode = e.Node;

            // A group node passes its new state to all its items. An item node has no children, so
            // this loop does nothing for it.
            for (var i = 0; i < oTreeNode.Nodes.Count; i++)
            {
                oTreeNode.Nodes[i].Checked = oTreeNode.Checked;
            }

            //sub nodes
            if (oTreeNode.Nodes.Count < 1)
            {
                // For a single item, only the items that depend on it are re-evaluated.
                CheckDependency(oTreeNode);
            }
            else
            {
                // When a whole group was toggled, every item is re-evaluated against the items it
                // depends on.
                CheckDependency();
            }

            UpdateParentNodeCheckState();
        }

        private void UpdateParentNodeCheckState()
        {
            // Only top-level group nodes are updated. A group is checked if any of its items is
            // checked, so children [false, true] give true, and a group with no items ends
            // unchecked.
            foreach (var tNode in Nodes.OfType<TreeNode>())
            {
                var parentNodeCheckState = false;
                for (var i = 0; i < tNode.Nodes.Count; i++)
                {
                    if (tNode.Nodes[i].Checked)
                    {
                        parentNodeCheckState = true;
                        break;
                    }

                }
                tNode.Checked = parentNodeCheckState;
            }
        }

        private void CheckDependency()
        {
            var tItemNodes = GetAllTsItemNode();
            foreach (var tItemNode in tItemNodes)
            {
                CheckDependency(tItemNode);
            }
        }

        private void CheckDependency(TreeNode tNode)
        {
            var tItem = tNode.Tag as TsItemSet;
            if (tItem == null)
                return;

            // The list is built fresh on each call, so it reflects the Checked values that earlier
            // iterations of the outer loop have already changed.
            IList<TreeNode> tItemNodes = GetAllTsItemNode();
            foreach (var tItemNode in tItemNodes)
            {
                var actingOnTItem = tItemNode.Tag as TsItemSet;
                if (actingOnTItem == null)
                    continue;

                var depends = actingOnTItem.Dependency;
                // Equal2D decides what counts as the same item, not reference equality.
                var dependOn = depends.Any(t => t.Equal2D(tItem));
                if (dependOn)
                {
                    // A dependent can be cleared here but never checked. It stays gray while any of
                    // its dependencies is cleared.
                    tItemNode.Checked = tItemNode.Checked && tNode.Checked; //only false from true
                    // For example, if C depends on A and B and A is cleared, C is cleared and
                    // greyed. If A is checked again while B is checked, C turns black but stays
                    // cleared.
                    var dependencyCleared = tItemNodes.Any(n => !n.Checked && depends.Any(t => t.Equal2D(n.Tag as TsItemSet)));
                    tItemNode.ForeColor = dependencyCleared ? Color.Gray : Color.Black;
                }
            }
        }

        /// <summary>
        /// Collects the direct children of each top-level node in tree order, and deeper levels are
        /// left out.
        /// </summary>
        private IList<TreeNode> GetAllTsItemNode()
        {
            var tItemNodes = new List<TreeNode>();
            foreach (var tNodeCollection in Nodes.OfType<TreeNode>().Select(n => n.Nodes))
            {
                for (var i = 0; i < tNodeCollection.Count; i++)
                {
                    tItemNodes.Add(tNodeCollection[i]);
                }
            }
            return tItemNodes;
        }

        public void SetupTypeTree(IDictionary<TsItemSet, bool> types2Use)
        {
            var tNodeColl = Nodes;
            // OrderBy is stable, and a new group node starts whenever GroupName differs from the
            // previous item's. Two runs with the same GroupName that are split by another name
            // therefore get two separate group nodes.
            var ordered = types2Use.Keys.OrderBy(t => t.TypeGroup);
            string groupname = null;
            TreeNode tGroupNode = null;
            foreach (var type in ordered)
            {
                //Add group node
                if (type.GroupName != groupname)
                {
                    if (tGroupNode != null)
                    {
                        tGroupNode.ExpandAll();
                    }
                    tGroupNode = tNodeColl.Add(type.GroupName);
                    groupname = type.GroupName;
                }
                //Add item node
                if (tGroupNode != null)
                {
                    // The node text is the item's Id, and its Tag holds the item itself for the
                    // dependency checks and for Save2Data.
                    var tNode = tGroupNode.Nodes.Add(type.Id);
                    tNode.Checked = types2Use[type];
                    if (types2Use[type])
                    {
                        // This is only a first guess, because UpdateParentNodeCheckState below
                        // recomputes every group after dependencies may have cleared items.
                        tGroupNode.Checked = true;
                    }
                    tNode.Tag = type;
                }
            }
            ExpandAll();
            if (tNodeColl.Count > 0)
            {
                SelectedNode = tNodeColl[0];
            }

            // Applies greying from the initial choices, since setting Checked above raises no
            // mouse-driven AfterCheck, then lets the group boxes follow the cleared items.
            CheckDependency();
            UpdateParentNodeCheckState();
        }

        public void Save2Data(IDictionary<TsItemSet, bool> types2Use)
        {
            var tNodeColl = Nodes;
            foreach (var tSubNodes in from tNode in tNodeColl.OfType<TreeNode>() select tNode.Nodes)
            {
                for (var i = 0; i < tSubNodes.Count; i++)
                {
                    // The cast expects every second-level node to carry a TsItemSet. The indexer
                    // adds the key or overwrites its existing value.
                    var tItem = (TsItemSet)tSubNodes[i].Tag;
                    types2Use[tItem] = tSubNodes[i].Checked;
                }
            }
        }



    }


    public enum AniBarButton
    {
        /// <summary>
        /// None is -1, which keeps it apart from every real button value.
        /// </summary>
        None = -1,
        Stop = 0,
        Run = 10,
        Faster = 11,
        Slower = 12,
        Pause = 20,
        Previous = 21,
        Next = 22,
        Back2Start = 100,
        Save2Avi = 1000,
        AnimationTrackBar = 2000
    }

}
