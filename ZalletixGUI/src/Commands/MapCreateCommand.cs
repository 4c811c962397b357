/*
 * Adds a new map to both the map list and the explorer tree, and can take that addition back and
 * replay it. The constructor fixes the target node collection: the tree's root nodes when nothing
 * is selected, otherwise the children of the selected node. Action creates the map through the
 * factory and keeps it in a field, so Action must run before Undo or Redo. Undo and Redo then work
 * on that same map object instead of creating another. Each method logs Start and End markers and
 * turns any exception into a false return.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Commands.MapEditor;
using Zalletix.GUI.Helpers;
using Zalletix.Model.Maps;
using Zalletix.Model;

namespace Zalletix.GUI.Commands
{
    /// <summary>
    /// マップを追加する処理（プロジェクトエクスプローラ選択可能）
    /// </summary>
    [UndoableCommand]
    public class MapCreateCommand : Command
    {
        /// <summary>
        /// 追加するマップ
        /// </summary>
        private Map map;

        /// <summary>
        /// マップのコレクション
        /// </summary>
        private List<Map> mapList;

        /// <summary>
        /// マップを作成するクラス
        /// </summary>
        private EditingModelFactory editingModelFactory;

        /// <summary>
        /// 親ツリービューのツリーのコレクション
        /// </summary>
        private TreeView mapTree;

        /// <summary>
        /// マップを追加するノードのコレクション
        /// </summary>
        private TreeNodeCollection nodes;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="editingModelFactory">マップを作成するクラス</param>
        /// <param name="mapTree">親ツリービューのツリーのコレクション</param>
        /// <param name="selectedNode">マップを追加するノードのコレクション（選択がない場合はNull）</param>
        /// <param name="mapList">マップのコレクション</param>
        public MapCreateCommand(EditingModelFactory editingModelFactory, TreeView mapTree, TreeNode selectedNode, List<Map> mapList)
        {
            this.editingModelFactory = editingModelFactory;
            this.mapTree = mapTree;
            this.mapList = mapList;
            // A null selection puts the map at the top level; for example, with no node selected,
            // nodes is mapTree.Nodes itself.
            if (selectedNode == null)
            {
                nodes = mapTree.Nodes;
            }
            else
            {
                nodes = selectedNode.Nodes;
            }
        }

        /// <summary>
        /// 実行処理
        /// </summary>
        public override bool Action()
        {
            try
            {
                Logger.Info("<Start> Map を追加する");

                // マップの作成
                map = editingModelFactory.CreateMapWithSize(32, 32);
                // マップのを追加
                mapList.Add(map);
                // ツリーの追加
                CommonTreeViewDesigner.AddMap(mapTree, nodes, map.Name, map, 3);

                // Success is logged only after both the list and the tree are updated; if AddMap
                // throws, the map is already in mapList and the method returns false.
                Logger.Info("<End> Map を追加する：成功");
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Map を追加する：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// 取消処理
        /// </summary>
        public override bool Undo()
        {
            try
            {
                Logger.Info("<Start> Undo: Map を追加する");
                mapList.Remove(map);
                // The node is searched for from the tree's root nodes, not only from nodes, and is
                // then removed from the collection the map was added to.
                TreeNode node = CommonTreeViewDesigner.GetMap(mapTree.Nodes, map);
                CommonTreeViewDesigner.RemoveMap(nodes, node);
                Logger.Info("<End> Undo: Map を追加する：成功");

                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Undo: Map を追加する：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// やり直し
        /// </summary>
        public override bool Redo()
        {
            try
            {
                // Redo adds the tree node before the list entry, the reverse of Action's order,
                // and reuses the map stored by Action.
                Logger.Info("<Start> Redo: Map を追加する");
                // ツリーの追加
                CommonTreeViewDesigner.AddMap(mapTree, nodes, map.Name, map, 3);
                // マップのを追加
                mapList.Add(map);

                Logger.Info("<End> Redo: Map を追加する：成功");
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Redo: Map を追加する：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }
    }
}
