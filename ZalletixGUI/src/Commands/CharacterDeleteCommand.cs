/*
 * Removes the selected character from the list view and from the current game's Characters, but
 * refuses when the character is a member of the start party. Undo adds the character back to the
 * game and builds a new list row with its status. Redo removes that character again. Action has to
 * run first, because it stores the character in chara and both Undo and Redo act on that field.
 * Each method logs its start and end, and turns any exception into a fatal log entry and a false
 * return.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Framework.Internationalization;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.GUI.Helpers;

namespace Zalletix.GUI.Commands
{
	/// <summary>
	/// CharacterDeleteCommand の概要の説明です。
	/// </summary>
	[UndoableCommand]
	public class CharacterDeleteCommand : Command
	{
		private EditingModelFactory editingModelFactory;
		private ListView characterList;
		/// <summary>
		/// Set by Action from the selected row's Tag before the start-party check, so it is also
		/// set when the deletion is refused.
		/// </summary>
		private Character chara;

		public CharacterDeleteCommand(EditingModelFactory editingModelFactory, ListView characterList)
		{
			this.editingModelFactory = editingModelFactory;
			this.characterList = characterList;
		}

		public override bool Action()
		{
			try
			{
				Logger.Info("<Start> Character を削除する");
				// Only the first selected row is used. With nothing selected, control skips the
				// block and returns false.
				ListViewItem selectItem = characterList.SelectedItems.Count > 0 ? characterList.SelectedItems[0] : null;
				if (selectItem != null)
				{
					// The Tag is cast directly, so a Tag that is not a Character throws here and
					// the catch returns false.
					this.chara = (Character)selectItem.Tag;
					Game game = editingModelFactory.CurrentGame;
					//削除しようとするキャラが初期パーティーかどうかの判断
					if(game.StartParty.Member.Contains(chara))
					{
						string message = StringResources.GetString("CannotRemovePartyCharacter");
						MessageBox.Show(
							message,
							StringResources.GetString("Zalletix"), MessageBoxButtons.OK,
							MessageBoxIcon.Information);

						Logger.Info("<End> 初期 Party の Character は削除できない：成功");
						return false;
					}

					CommonListViewDesigner.RemoveItem(selectItem);
					editingModelFactory.CurrentGame.Characters.Remove(chara);

					Logger.Info("<End> Character を削除する：成功");
				
					return true;
				}

				Logger.Info("<End> Character を削除する：失敗（キャラクタが選択されていません）");
				return false;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Character を削除する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}

		public override bool Undo()
		{
			try
			{
				Logger.Info("<Start> Undo: Character を削除する");
				//削除したCharacterを元に戻す
				editingModelFactory.CurrentGame.Characters.Add(chara);
				// Undo creates a fresh row rather than reusing the removed one, with the character
				// itself as the row's object and 1 passed as the last argument.
				ListViewItem item = CommonListViewDesigner.AddItem(characterList,chara.Name,chara, 1);
				//ListViewItemにステータスを設定する
				CharacterEditHelper.SetStatusToListView(item, chara);

				Logger.Info("<End> Undo: Character を削除する：成功");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Undo: Character を削除する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}

		public override bool Redo()
		{
			try
			{
				Logger.Info("<Start> Redo: Character を削除する");
				// The row is looked up by the character object, because after Undo the row in the
				// list is not the one Action removed.
				ListViewItem item = CommonListViewDesigner.GetItem(characterList, chara);
				CommonListViewDesigner.RemoveItem(item);
				editingModelFactory.CurrentGame.Characters.Remove(chara);

				Logger.Info("<End> Redo: Character を削除する：成功");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Redo: Character を削除する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}
	}
}
