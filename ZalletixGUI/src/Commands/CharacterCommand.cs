/*
 * Implements undoable edit and creation commands for characters, keeping the model and the
 * character list view in step. CharacterModifyCommand snapshots a character's name, level, profile
 * and status table in Action, then writes the new values; Undo writes the snapshot back and Redo
 * writes the new values again. CharacterCreateCommand creates a character through the editing
 * model factory and adds a list row for it; Undo removes that same instance from the game and the
 * view, and Redo puts it back. Every method logs and returns false instead of throwing when
 * anything fails.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Helpers;
using Zalletix.Model;
using Zalletix.Model.Casts;

namespace Zalletix.GUI.Commands {
	/// <summary>
	/// キャラクターを変更するコマンドです．
	/// </summary>
	[UndoableCommand]
	public class CharacterModifyCommand : Command {
		/// <summary>
		/// Its glossary list is passed when the current status is copied into the snapshot table.
		/// </summary>
		private Game game;

		private ListView characterList;
		private Character chara;

		/// <summary>
		/// New values, captured at construction and reused unchanged by both Action and Redo.
		/// </summary>
		private string name = "";
		private int level = -1;
		private string profile = "";
		private DataTable table;

		/// <summary>
		/// Snapshot taken in Action; Undo relies on Action having run first, since before that
		/// these hold their initial values and oldTable is null.
		/// </summary>
		private string oldName = "";
		private int oldLevel = -1;
		private string oldProfile = "";
		private DataTable oldTable;

		public CharacterModifyCommand(Game game, ListView characterList, Character chara, string name, int level, string profile, DataTable table) {
			this.game = game;
			this.characterList = characterList;
			this.chara = chara;
			this.name = name;
			this.level = level;
			this.profile = profile;
			this.table = table;
		}
		
		#region method
		public override bool Action() {
			try {
                Logger.Info("<Start> Character を変更する");

				// 古い値を取っておく
				oldName = chara.Name;
				oldLevel = chara.Level;
				oldProfile = chara.Profile;
				// The snapshot table gets three default-named columns before SetStatusToDataTable
				// fills it from chara and the game's glossary list.
				oldTable = new DataTable();
				oldTable.Columns.Add();
				oldTable.Columns.Add();
				oldTable.Columns.Add();
				CharacterEditHelper.SetStatusToDataTable(chara, oldTable, game.GlossaryList);
				
				// 新しい値をセットする
				chara.Name = name;
				chara.Level = level;
				chara.Profile = profile;
				CharacterEditHelper.SetStatusFromDataTable(chara, table);

				// リストビューを更新する
				ListViewItem itm = CommonListViewDesigner.GetItem(characterList, chara);
				CharacterEditHelper.SetStatusToListView(itm, chara);

                Logger.Info("<End> Character を変更する：成功");
				return true;
			} catch (Exception ex) {
               Logger.Info("<End> Character を変更する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}

		public override bool Undo() {
			try {
                Logger.Info("<Start> Undo: Character を変更する");

				// キャラクターを戻す
				chara.Name = oldName;
				chara.Level = oldLevel;
				chara.Profile = oldProfile;
				// Applies the table captured in Action, not a fresh read of the model.
				CharacterEditHelper.SetStatusFromDataTable(chara, oldTable);

				// リストビューを更新する
				ListViewItem itm = CommonListViewDesigner.GetItem(characterList, chara);
				CharacterEditHelper.SetStatusToListView(itm, chara);
				return true;
			} catch (Exception ex) {
				Logger.Info("<End> Undo: Character を変更する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}
		
		public override bool Redo() {
			try {
                Logger.Info("<Start> Redo: Character を変更する");

				// 新しい値をセットする
				chara.Name = name;
				chara.Level = level;
				chara.Profile = profile;
				CharacterEditHelper.SetStatusFromDataTable(chara, table);

				// リストビューを更新する
				ListViewItem itm = CommonListViewDesigner.GetItem(characterList, chara);
				CharacterEditHelper.SetStatusToListView(itm, chara);

				return true;
			} catch (Exception ex) {
				Logger.Info("<End> Redo: Character を変更する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}
		#endregion
	}

    /// <summary>
    /// キャラクターを新規作成するコマンドです．
    /// </summary>
    [UndoableCommand]
	public class CharacterCreateCommand : Command {
		private EditingModelFactory editingModelFactory;
		private ListView characterList;
		/// <summary>
		/// Set by Action and kept, so Undo and Redo work on the same character instance.
		/// </summary>
		private Character chara;

		public CharacterCreateCommand(EditingModelFactory editingModelFactory, ListView characterList) {
			this.editingModelFactory = editingModelFactory;
			this.characterList = characterList;
		}

		public override bool Action() {
			try {
                Logger.Info("<Start> Character を追加する");

				// キャラクターを作成し、リストビューに追加する
				chara = editingModelFactory.CreateCharacter();
				ListViewItem itm = CommonListViewDesigner.AddItem(characterList, chara.Name, chara, ImageIndexes.Character);
				CharacterEditHelper.SetStatusToListView(itm, chara);
				
                Logger.Info("<End> Character を追加する：成功");
                return true;
			} catch (Exception ex) {
                Logger.Info("<End> Character を追加する：失敗（原因不明）");
                Logger.Fatal(ex.ToString());
			}
			return false;
		}

		public override bool Undo() {
			try {
                Logger.Info("<Start> Undo: Character を追加する");

				// キャラクターを削除し、リストビューから消す
				editingModelFactory.CurrentGame.Characters.Remove(chara);
				ListViewItem itm = CommonListViewDesigner.GetItem(characterList, chara);
				CommonListViewDesigner.RemoveItem(itm);

                Logger.Info("<End> Undo: Character を追加する：成功");
                return true;
			} catch (Exception ex) {
                Logger.Info("<End> Undo: Character を追加する：失敗（原因不明）");
                Logger.Fatal(ex.ToString());
			}
			return false;
		}

		public override bool Redo() {
			try {
                Logger.Info("<Start> Redo: Character を追加する");

				// キャラクターを作成し、リストビューに追加する
				editingModelFactory.CurrentGame.Characters.Add(chara);
				ListViewItem itm = CommonListViewDesigner.AddItem(characterList, chara.Name, chara, ImageIndexes.Character);
				CharacterEditHelper.SetStatusToListView(itm, chara);

                Logger.Info("<End> Redo: Character を追加する：成功");
                return true;
			} catch (Exception ex) {
                Logger.Info("<End> Redo: Character を追加する：失敗（原因不明）");
                Logger.Fatal(ex.ToString());
			}
			return false;
		}
	}
}
