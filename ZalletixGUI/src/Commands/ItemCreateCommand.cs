/*
 * Adds a new item to the editor as an undoable step and mirrors it as a row in a list view. Action
 * asks the factory for a new item, keeps it in the item field and adds a row for it. Undo takes
 * that same instance out of the current game's item list and removes its row. Redo puts the
 * instance back into the item list and rebuilds its row. Each step logs its start and end; any
 * exception is logged and becomes a false result.
 */
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Helpers;
using Zalletix.Model;
using Zalletix.Model.Casts;
using System;
using System.Windows.Forms;

namespace Zalletix.GUI.Commands
{
    /// <summary>
    /// ItemCreateCommand
    /// </summary>
    [UndoableCommand]
    public class ItemCreateCommand : Command
    {
        #region Instance_Variables
        /// <summary>
        /// Item
        /// </summary>
        private Item item = null;

        /// <summary>
        /// Editing Factory
        /// </summary>
        private EditingModelFactory editingModelFactory = null;

        /// <summary>
        /// ListView
        /// </summary>
        private ListView itemList;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="editingModelFactory">Factory</param>
        /// <param name="itemList">ItemList</param>
        public ItemCreateCommand(EditingModelFactory editingModelFactory, ListView itemList)
        {
            // Both references are kept for the command's lifetime. Each later call reads the
            // factory's current game at that moment, not a game captured here.
            this.editingModelFactory = editingModelFactory;
            this.itemList = itemList;
        }
        #endregion

        #region Main_Methods
        /// <summary>
        /// Action
        /// </summary>
        /// <returns></returns>
        public override bool Action()
        {
            try
            {
                Logger.Info(@"<Start> Item を追加する");


                //Create
                this.item = this.editingModelFactory.CreateItem();

                //ListView
                ListViewItem listViewItem = CommonListViewDesigner.AddItem(this.itemList, this.item.Name, this.item, 2);
                // The row is added with the item's name as its text and the item itself attached,
                // which lets Undo find the row again from this.item. SetInfoToListView then fills
                // in the rest of the row.
                ItemEditHelper.SetInfoToListView(listViewItem, this.item);


                Logger.Info(@"<End> Item を追加する：成功");
                // True tells the caller that the item and its row were both created. False from
                // the catch below means the step may have stopped part way through.
                return true;
            }
            catch (Exception e)
            {
                Logger.Info(@"<End> Item を追加する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }

            return false;
        }


        /// <summary>
        /// Undo
        /// </summary>
        /// <returns></returns>
        public override bool Undo()
        {
            // Undo works on the instance Action saved, so it needs a successful Action first. The
            // model is changed before the row is removed.
            try
            {
                Logger.Info(@"<Start> Undo: Item を追加する");


                //Remove .
                this.editingModelFactory.CurrentGame.Items.Remove(this.item);

                ListViewItem listViewItem =
                    CommonListViewDesigner.GetItem(this.itemList, this.item);
                CommonListViewDesigner.RemoveItem(listViewItem);


                Logger.Info(@"<End> Undo: Item を追加する：成功");
                return true;
            }
            catch (Exception e)
            {
                Logger.Info(@"<End> Undo: Item を追加する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Redo
        /// </summary>
        /// <returns></returns>
        public override bool Redo()
        {

            try
            {
                Logger.Info("<Start> Redo: Item を追加する");

                // Redo re-adds the same object instead of asking the factory for a fresh one. The
                // object stays the same across repeated undo and redo, so Undo keeps finding both
                // it and its row.
                this.editingModelFactory.CurrentGame.Items.Add(this.item);

                //ListView
                ListViewItem listViewItem =
                    CommonListViewDesigner.AddItem(this.itemList, this.item.Name, this.item, 2);

                // This uses the same row set-up as Action, so a redone item looks the same as a
                // newly created one.
                ItemEditHelper.SetInfoToListView(listViewItem, this.item);


                Logger.Info("<End> Redo: Item を追加する：成功");
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Redo: Item を追加する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }

            return false;
        }
        #endregion

    }
}
