/*
 * Removes a map from its parent map's child list, and its tree node from the parent node's
 * collection, as an undoable command. The constructor captures the map, that child list and that
 * node collection once, so Action, Undo and Redo all act on the same objects. Redo repeats
 * Action's two steps. Each method logs its start and end, and any exception is logged and turned
 * into a false return.
 */
using System;
using System.Collections.Generic;
using Zalletix.Framework.Commands;
using System.Windows.Forms;
using Zalletix.Model.Maps;
using Zalletix.GUI.Helpers;
using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Commands
{
    [UndoableCommand]
    public class MapDeleteCommand : Zalletix.Framework.Commands.Command
    {
        private Map map;
        private List<Map> mapList;
        private TreeNode selectedNode;
        private TreeNodeCollection nodes;

        /// <summary>
        /// The selected node must have a parent node whose Tag is a Map, and its own Tag must be a
        /// Map. For a top-level node Parent is null, and the constructor throws, because no try
        /// surrounds it.
        /// </summary>
        public MapDeleteCommand(Zalletix.Model.Game game, TreeView mapTree, TreeNode selectedNode)
        {
            this.selectedNode = selectedNode;
            TreeNode mapNode = selectedNode.Parent;
            this.mapList = ((Map)mapNode.Tag).ChildMaps;
            // This is the parent node's collection, so Undo puts the node back under its parent.
            this.nodes = mapNode.Nodes;
            this.map = (Map)selectedNode.Tag;
        }

        #region 実行

        public override bool Action()
        {
            try
            {
                Logger.Info("<Start> Map を削除する");
                // List.Remove takes out only the first match and returns false, without throwing,
                // when the map is not in the list.
                this.mapList.Remove(this.map);
                // RemoveMap takes the node out of its parent's nodes and selects a neighbour.
                CommonTreeViewDesigner.RemoveMap(this.nodes, this.selectedNode);
                
                Logger.Info("<End> Map を削除する：成功");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Info("<End> Map を削除する：失敗（原因不明）");
                Logger.Fatal(ex.ToString());
            }
            return false;
        }
        #endregion 実行

        #region Undo実行

        public override bool Undo()
        {
            try
            {
                Logger.Info("<Start> Undo: Map を削除する");
                // Add appends, so after Undo the node and the map sit at the end of their
                // collections, not at their old positions.
                this.nodes.Add(this.selectedNode);
                this.mapList.Add(this.map);
                Logger.Info("<End> Undo: Map を削除する：成功");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Info("<End> Undo: Map を削除する：失敗（原因不明）");
                Logger.Fatal(ex.ToString());
            }
            return false;
        }
        #endregion Undo実行

        #region Redo実行

        public override bool Redo()
        {
            try
            {
                Logger.Info("<Start> Redo: Map を削除する");
                this.mapList.Remove(this.map);
                CommonTreeViewDesigner.RemoveMap(this.nodes, this.selectedNode);
                
                Logger.Info("<End> Redo: Map を削除する：成功");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Info("<End> Redo: Map を削除する：失敗（原因不明）");
                Logger.Fatal(ex.ToString());
            }
            return false;
        }
        #endregion Redo実行
    }
}
