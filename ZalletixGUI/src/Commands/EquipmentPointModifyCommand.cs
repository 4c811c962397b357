/*
 * An undoable command that holds a factory, a list view, and an old and a new equipment point. As
 * written, Action, Undo and Redo each write only their start and end log lines and return true.
 * None of them changes the model or the list.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;

namespace Zalletix.GUI.Commands
{
	/// <summary>
	/// EquipmentPointModifyCommand の概要の説明です。
	/// </summary>
	[UndoableCommand]
	public class EquipmentPointModifyCommand : Command
	{
		private EditingModelFactory editingModelFactory;
		private ListView equipmentPointList;
		private EquipmentPoint oldPoint;
		private EquipmentPoint newPoint;

		/// <summary>
		/// Keeps the references exactly as passed; no copies of the two points are made here.
		/// </summary>
		public EquipmentPointModifyCommand(
			EditingModelFactory editingModelFactory, ListView equipmentPointList,
			EquipmentPoint oldPoint, EquipmentPoint newPoint)
		{
			this.editingModelFactory = editingModelFactory;
			this.equipmentPointList = equipmentPointList;
			this.oldPoint = oldPoint;
			this.newPoint = newPoint;
		}

		#region Action():EquipmentPoint を変更する
		/// <summary>
		/// EquipmentPoint を変更する
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public override bool Action()
		{
			try
			{
				Logger.Info("<Start> EquipmentPoint を変更する");
				Logger.Info("<End> EquipmentPoint を変更する：成功");
				// No condition comes before this return, so Action always reports success unless a
				// logging call throws.
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> EquipmentPoint を変更する：失敗（原因不明）");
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
				Logger.Info("<Start> Undo: EquipmentPoint を変更する");
				Logger.Info("<End> Undo: EquipmentPoint を変更する：成功");
				// Like Action, Undo leaves the game and the list untouched and reports success.
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Undo: EquipmentPoint を変更する：失敗（原因不明）");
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
				Logger.Info("<Start> Redo: EquipmentPoint を変更する");
				Logger.Info("<End> Redo: EquipmentPoint を変更する：成功");
				// Redo also returns true without reading oldPoint or newPoint.
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Redo: EquipmentPoint を変更する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}
		#endregion
	}
}
