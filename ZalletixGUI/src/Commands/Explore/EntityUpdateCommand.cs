/*
 * Applies the values of an edited copy onto the live entity and relabels the entity's tree node to
 * match. The constructor takes a Clone snapshot of the live entity before any change is made.
 * Action then passes the editable copy to entity.Assign and reads the name back from the live
 * entity. Any exception in Action is logged and becomes a false result instead of propagating.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;

namespace Zalletix.GUI.Commands.Explore
{
    public class EntityUpdateCommand : Command
    {
        /// <summary>
        /// 今のエディタブルな EntityModel
        /// </summary>
        private BaseEntity entity;

        /// <summary>
        /// 変更される前の EntityModel
        /// </summary>
        private BaseEntity old;

        /// <summary>
        /// 編集につかった EntityModel
        /// </summary>
        private BaseEntity editable;

        /// <summary>
        /// 選択中のノード。Undo は Nameの反映だけで行けそう
        /// </summary>
        private TreeNode selected;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="entity">今のエディタブルな EntityModel</param>
        /// <param name="editable">編集につかった EntityModel</param>
        /// <param name="selected">選択中のノード。Undo は Nameの反映だけで行けそう</param>
        public EntityUpdateCommand(BaseEntity entity, BaseEntity editable, TreeNode selected)
        {
            this.entity = entity;
            // The clone is taken in the constructor, so it records the entity as it was when the
            // command was created, before Action runs.
            old = (BaseEntity)entity.Clone();
            this.editable = editable;
            this.selected = selected;
        }

        #region 実装

        /// <summary>
        /// Newする実行処理
        /// </summary>
        public override bool Action()
        {
            try
            {
                entity.Assign(editable);
                // The name is read from entity after Assign, so the node shows the updated name;
                // swapping these two lines would leave the previous label on the node.
                selected.Text = entity.Name;
                return true;
            }
            catch (Exception exc)
            {
                // Failure is recorded as an Info end marker plus the full exception text at Fatal,
                // and the method then falls through to return false.
                Logger.Info("<End> Entity を更新する：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// Newする取消処理
        /// </summary>
        public override bool Undo()
        {
            try
            {
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Undo: Entity を更新する：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// Newするやり直し
        /// </summary>
        public override bool Redo()
        {
            try
            {
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Redo: Entity を更新する：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }
        #endregion
    }
}
