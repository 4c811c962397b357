/*
 * Adds a new magic to the edited game as an undoable command and shows it as a row in the
 * input-screen ListView. Action asks the model factory for a new Magic, keeps it in the magic
 * field and adds a row tagged with that object. Undo and Redo then work on that same stored
 * object, removing it from or adding it to the current game's Magics list along with its row.
 * Action has to run first, because magic is set only there. Each method catches any exception,
 * logs it and returns false instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.GUI.Helpers;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Commands
{
    /// <summary>
    /// 魔法追加コマンド
    /// </summary>
    [UndoableCommandAttribute]
    public class MagicCreateCommand : Command
    {
        /// <summary>
        /// 対応魔法データ
        /// </summary>
        private Magic magic;

        /// <summary>
        /// モデルファクトリ
        /// </summary>
        private EditingModelFactory editingModelFactory;

        /// <summary>
        /// 入力画面ListView
        /// </summary>
        private ListView itemList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="editingModelFactory">モデルファクトリ</param>
        /// <param name="itemList">入力画面ListView</param>
        public MagicCreateCommand(EditingModelFactory editingModelFactory,
            ListView itemList)
        {
            // Only the two references are stored here; magic stays null until Action runs.
            this.editingModelFactory = editingModelFactory;
            this.itemList = itemList;
        }

        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>成功失敗フラグ</returns>
        public override bool Action()
        {
            try
            {
                Logger.Info("<Start> Magic を追加する");

                // 魔法データを作成する
                this.magic = editingModelFactory.CreateMagic();
                // リストビューを作成する
                ListViewItem item = CommonListViewDesigner.AddItem(itemList, this.magic.Name, this.magic, 2);
                // アイコン、色を設定する
                MagicEditHelper.SetInfoToListView(item, this.magic);
                
                Logger.Info("<End> Magic を追加する：成功");
                return true;
            }
            catch (Exception e)
            {
                // The failure is logged twice: a short end marker at Info level, then the full
                // exception text at Fatal level.
                Logger.Info("<End> Magic を追加する：失敗（原因不明）");
                Logger.Fatal(e.ToString());

                return false;
            }
        }

        /// <summary>
        /// 元に戻すメソッド
        /// </summary>
        /// <returns>成功失敗フラグ</returns>
        public override bool Undo()
        {
            try
            {
                // The model entry is removed before the row, so if the removal throws, the row
                // stays in the list and false is returned.
                this.editingModelFactory.CurrentGame.Magics.Remove(this.magic);
                // The row is looked up by the magic object it was tagged with in Action or Redo,
                // not by its displayed name.
                CommonListViewDesigner.RemoveItem(CommonListViewDesigner.GetItem(this.itemList, this.magic));
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Undo: Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());

                return false;
            }
        }

        /// <summary>
        /// 元に戻すをやめるメソッド
        /// </summary>
        /// <returns>成功失敗フラグ</returns>
        public override bool Redo()
        {
            try
            {
                // The same magic comes back, so a later Undo finds its row again.
                this.editingModelFactory.CurrentGame.Magics.Add(this.magic);
                // The new row is built the same way as in Action, with the name as text, the magic
                // as tag and the same third argument, and its icon and colour are then applied
                // again.
                MagicEditHelper.SetInfoToListView(CommonListViewDesigner.AddItem(this.itemList, this.magic.Name, this.magic, 2), this.magic);
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Redo: Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());

                return false;
            }
        }

    }

}
