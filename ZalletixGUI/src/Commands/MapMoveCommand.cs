using System;
using Zalletix.Framework.Commands;
using Zalletix.Model;
using System.Windows.Forms;
using Zalletix.Model.Maps;
using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Commands
{
    [UndoableCommand]
    public class MapMoveCommand : Zalletix.Framework.Commands.Command
    {
        Game game;
        TreeView treeView;
        TreeNode srcNode;
        TreeNode targetNode;
        TreeNode parentNode;
        /// <summary>
        /// srcNode.Tag and targetNode.Tag must both be Maps, or the casts throw inside the try and
        /// the step returns false.
        /// </summary>
        public MapMoveCommand(Game game,TreeView treeView,TreeNode srcNode,TreeNode targetNode)
        {
            this.game = game;
            this.treeView = treeView;
            this.srcNode = srcNode;
            this.targetNode = targetNode;
            // The original parent is captured here, before any move, so Undo can put the node back
            // under it after Action has moved it.
            parentNode = srcNode.Parent;
        }

        #region 実行

        public override bool Action()
        {
            try
            {
                // A TreeNode can sit in only one collection, so it is detached, from the top
                // nodes or from its parent alike, before being added under the target. The map
                // leaves the game's maps or its parent's child maps in the same way.
                game.Maps.Remove((Map)srcNode.Tag);
                if (parentNode != null)
                    ((Map)parentNode.Tag).ChildMaps.Remove((Map)srcNode.Tag);
                srcNode.Remove();
                targetNode.Nodes.Add(srcNode);
                ((Map)targetNode.Tag).ChildMaps.Add((Map)srcNode.Tag);
                
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Map を移動する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
        #endregion 実行

        #region Undo実行

        /// <summary>
        /// This reverses Action by taking the node and its map out of the target and attaching
        /// them back under the parent captured at construction; a top level map, which has none,
        /// goes back among the game's maps and the tree's top nodes.
        /// </summary>
        public override bool Undo()
        {
            try
            {
                ((Map)targetNode.Tag).ChildMaps.Remove((Map)srcNode.Tag);
                targetNode.Nodes.Remove(srcNode);
                if (parentNode == null)
                {
                    treeView.Nodes.Add(srcNode);
                    game.Maps.Add((Map)srcNode.Tag);
                }
                else
                {
                    parentNode.Nodes.Add(srcNode);
                    ((Map)parentNode.Tag).ChildMaps.Add((Map)srcNode.Tag);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Undo: Map を移動する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
        #endregion Undo実行

        #region Redo実行

        /// <summary>
        /// Redo repeats Action's steps in the same order.
        /// </summary>
        public override bool Redo()
        {
            try
            {
                game.Maps.Remove((Map)srcNode.Tag);
                if (parentNode != null)
                    ((Map)parentNode.Tag).ChildMaps.Remove((Map)srcNode.Tag);
                srcNode.Remove();
                targetNode.Nodes.Add(srcNode);
                ((Map)targetNode.Tag).ChildMaps.Add((Map)srcNode.Tag);
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Redo: Map を移動する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
        #endregion Redo実行

    }
}
