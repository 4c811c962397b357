/*
 * Deletes the entity behind a tree node by removing the node from its tree and the entity from the
 * current game. Action returns false and changes nothing when the node's Tag is not a BaseEntity.
 * It also returns false after logging an exception.
 */
using System;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using System.Windows.Forms;

namespace Zalletix.GUI.Commands.Explore
{
    /// <exclude/>
	public class EntityDeleteCommand : Command
	{
		/// <summary>
		/// Fixed at construction; Action reads the entity to delete from this node's Tag.
		/// </summary>
		private TreeNode node = null;
        private EditingModelFactory factory = null;

        public EntityDeleteCommand(EditingModelFactory factory, TreeNode node)
        {
            this.node = node;
            this.factory = factory;
        }
        

        public override bool Action()
        {
            try
            {
                // The as-cast gives null for a missing Tag or one of another type, which skips the
                // deletion and falls through to false.
                BaseEntity entity = node.Tag as BaseEntity;
                if (entity != null)
                {
                    node.Remove();
                    this.factory.CurrentGame.RemoveEntity(entity);
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Info("<End> Entity を削除する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
            
        }

        public override bool Undo()
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Undo: Entity を削除する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }

        public override bool Redo()
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Redo: Entity を削除する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }

    }
}
