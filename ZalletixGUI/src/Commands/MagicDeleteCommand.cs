/*
 * Deletes the selected magic from the current game's magic list and from its ListView row, as an
 * undoable command. Action stores the removed Magic in the magic field. Undo adds that object back
 * to the game and builds a new row for it. Redo removes it again by finding the row that holds it.
 * Undo and Redo both rely on that field, so they only make sense after a successful Action. Any
 * exception is logged and the method returns false.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.GUI.Helpers;

#endregion

namespace Zalletix.GUI.Commands
{
	/// <summary>
	/// MagicDeleteCommand の概要の説明です。
	/// </summary>
	[UndoableCommand()]
	public class MagicDeleteCommand : Command
	{
		#region フィールド

		/// <summary>
		/// 編集モデルファクトリ
		/// </summary>
		private EditingModelFactory editingModelFactory;

		/// <summary>
		/// 魔法リスト
		/// </summary>
		private ListView magicList;

		/// <summary>
		/// 魔法
		/// </summary>
		private Magic magic;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="editingModelFactory"></param>
		/// <param name="magicList"></param>
		public MagicDeleteCommand(
			EditingModelFactory editingModelFactory,
			ListView magicList)
		{
			this.editingModelFactory = editingModelFactory;
			this.magicList = magicList;
		}

		#endregion

		#region IUndoableCommand

		/// <summary>
		/// このコマンドを実行します。
		/// </summary>
		/// <returns></returns>
		public override bool Action()
		{
			try
			{
				Logger.Info("<Start> Magic を削除する");

				if (this.magicList.Items.Count > 0)
				{
					// Only the first selected row is deleted, and its Tag must hold the Magic,
					// since the cast below relies on it.
					ListViewItem item = this.magicList.SelectedItems.Count > 0 ? this.magicList.SelectedItems[0] : null;
					if (item != null)
					{
						magic = (Magic)item.Tag;
						editingModelFactory.CurrentGame.Magics.Remove(magic);
						CommonListViewDesigner.RemoveItem(item);
					}
					else
					{
						Logger.Info("<End> Magic を削除する：失敗（魔法が選択されていません）");
						return false;
					}

					Logger.Info("<End> Magic を削除する：成功");

					return true;
				}
				else
				{
					// An empty list returns true even though nothing is removed, while a non-empty
					// list with no selection returns false.
					Logger.Info("<End> Magic を削除する：失敗（削除する Magic が存在しない）");
					return true;
				}
			}
			catch (Exception ex)
			{
				Logger.Info("<End> Magic を削除する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}

		/// <summary>
		/// コマンドを元に戻します。
		/// </summary>
		/// <returns></returns>
		public override bool Undo()
		{
			try
			{
				editingModelFactory.CurrentGame.Magics.Add(magic);
				// The old ListViewItem was removed in Action, so a fresh row is built from the
				// magic's name, with the object as its Tag, and SetInfoToListView fills its
				// columns.
				MagicEditHelper.SetInfoToListView(CommonListViewDesigner.AddItem(magicList, magic.Name, magic, 2), magic);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Info("<End> Undo: Item を削除する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}

		/// <summary>
		/// やり直し
		/// </summary>
		/// <returns></returns>
		public override bool Redo()
		{
			try
			{
				editingModelFactory.CurrentGame.Magics.Remove(magic);
				// The row is looked up by its magic object because the row Undo created is a
				// different item from the one Action removed.
				CommonListViewDesigner.RemoveItem(CommonListViewDesigner.GetItem(magicList, magic));
				return true;
			}
			catch (Exception ex)
			{
				Logger.Info("<End> Redo: Item を削除する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}

		#endregion
	}
}
