/*
 * Deletes the selected item from the current game's Items and from the list view. Undo adds the
 * item back to the game and builds a new list row filled with the item's info. Redo removes the
 * item from both again. The deleted item is stored in the field item only when Action finds a
 * selected row, and Undo and Redo both rely on that field.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.GUI.Helpers;

namespace Zalletix.GUI.Commands
{
	/// <summary>
	/// ItemDeleteCommand の概要の説明です。
	/// </summary>
	[UndoableCommand]
	public class ItemDeleteCommand : Command
	{
		//削除する対象
		private Item item;

		private EditingModelFactory editingModelFactory;
		private ListView itemList;

		public ItemDeleteCommand(EditingModelFactory editingModelFactory, ListView itemList)
		{
			this.editingModelFactory = editingModelFactory;
			this.itemList = itemList;
		}

		#region Action():アイテムを削除する
		/// <summary>
		/// アイテムを削除する
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public override bool Action()
		{
			try
			{
				Logger.Info("<Start> Item を削除する");
				// An empty list fails right away with its own log message. A non-empty list with
				// no selection fails in the inner else branch.
				if (itemList.Items.Count > 0)
				{
					ListViewItem selectItem = itemList.SelectedItems.Count > 0 ? itemList.SelectedItems[0] : null;

					if (selectItem != null)
					{
						// A Tag that is not an Item makes this cast throw, and the catch returns
						// false.
						this.item = (Item)selectItem.Tag;
						// The item is removed from the model before its row is removed from the
						// list.
						editingModelFactory.CurrentGame.Items.Remove(item);
						CommonListViewDesigner.RemoveItem(selectItem);
					}
					else
					{
						Logger.Info("<End> Character を削除する：失敗（キャラクタが選択されていません）");
						return false;
					}
				
					Logger.Info("<End> Item を削除する：成功");
					return true;
				}
				else
				{
					Logger.Info("<End> Item を削除する：失敗（削除する Item が存在しない）");
				}
			}
			catch (Exception e)
			{
				Logger.Info("<End> Item を削除する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}
		#endregion

		#region Undo():Undo処理
		/// <summary>
		/// Undo処理
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public override bool Undo()
		{
			try
			{
				Logger.Info("<Start> Undo: Item を削除する");

				//削除したItemを元に戻す
				editingModelFactory.CurrentGame.Items.Add(this.item);
			
				
				// A new row is built with image index 2, and SetInfoToListView then fills in its
				// remaining columns from the item.
				ListViewItem listViewItem = CommonListViewDesigner.AddItem(itemList, item.Name, item, 2);
				ItemEditHelper.SetInfoToListView(listViewItem, item);

				Logger.Info("<End> Undo: Item を削除する：成功（原因不明）");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Undo: Item を削除する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}
		#endregion

		#region Redo():Redo処理
		/// <summary>
		/// Redo処理
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public override bool Redo()
		{
			try
			{
				Logger.Info("<Start> Redo: Item を削除する");
				
				//Itemを削除する
				editingModelFactory.CurrentGame.Items.Remove(this.item);
				// The row is found by the item object, because the row Undo created replaced the
				// one Action removed.
				ListViewItem listItem = CommonListViewDesigner.GetItem(itemList, item);

				CommonListViewDesigner.RemoveItem(listItem);

				Logger.Info("<End> Redo: Item を削除する：成功（原因不明）");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Redo: Item を削除する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}
		#endregion
	}
}
