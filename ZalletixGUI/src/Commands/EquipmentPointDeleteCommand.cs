/*
 * Deletes the equipment point behind the selected list view row from the current game and from the
 * list, as a command with undo and redo. Action keeps the removed object in a field. Undo adds
 * that same object back to the game and the list. Redo removes it again, finding its row through
 * the tag. Each method logs an escaping exception and returns false.
 */
using System;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.GUI.Helpers;
using System.Windows.Forms;

namespace Zalletix.GUI.Commands
{
    [UndoableCommand]
    
    public class EquipmentPointDeleteCommand : Command
    {
        #region " フィールド"

        private EditingModelFactory editingModelFactory;
        private ListView equipmentPointList;
        /// <summary>
        /// Set only by Action, and both Undo and Redo work on it, so they must come after a
        /// successful Action.
        /// </summary>
        private EquipmentPoint equipmentPoint;

        #endregion

        public EquipmentPointDeleteCommand(EditingModelFactory editingModelFactory, ListView equipmentPointList)
        {
            this.editingModelFactory = editingModelFactory;
            this.equipmentPointList = equipmentPointList;
        }

        public override bool Action()
        {
            try
            {
                Logger.Info("<Start> EquipmentPoint を削除する");

                // Takes the first selected row. Its Tag must hold an EquipmentPoint, because the
                // cast below throws for any other type and ends in the catch with false.
                ListViewItem selectedItem = this.equipmentPointList.SelectedItems[0];

                if (selectedItem != null)
                {
                    // Kept before removal so Undo can restore this exact object.
                    this.equipmentPoint = (EquipmentPoint)selectedItem.Tag;

                    this.editingModelFactory.CurrentGame.EquipmentPoints.Remove(equipmentPoint);
                    CommonListViewDesigner.RemoveItem(selectedItem);

                    Logger.Info("<End> EquipmentPoint を削除する：成功");
                    return true;
                }
                else
                {
                    Logger.Info("<End> EquipmentPoint を削除する：失敗（キャラクタが選択されていません）");
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Info("<End> EquipmentPoint を削除する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }

        public override bool Undo()
        {
            try
            {
                Logger.Info("<Start> Undo: EquipmentPoint を削除する");

                this.editingModelFactory.CurrentGame.EquipmentPoints.Add(equipmentPoint);
                CommonListViewDesigner.AddItem(this.equipmentPointList, equipmentPoint.Name, equipmentPoint, 7);
                
                Logger.Info("<End> Undo: EquipmentPoint を削除する：成功");
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Undo: EquipmentPoint を削除する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }

        public override bool Redo()
        {
            try
            {
                Logger.Info("<Start> Redo: EquipmentPoint を削除する");

                this.editingModelFactory.CurrentGame.EquipmentPoints.Remove(equipmentPoint);
                // The row is found by matching its Tag to the stored point, so Redo does not
                // depend on which row is selected now.
                ListViewItem foundItem = CommonListViewDesigner.GetItem(this.equipmentPointList, equipmentPoint);
                CommonListViewDesigner.RemoveItem(foundItem);

                Logger.Info("<End> Redo: EquipmentPoint を削除する：成功");
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Redo: EquipmentPoint を削除する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
    }
}
