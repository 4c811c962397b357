/*
 * Creates an equipment point through the factory and shows it as a new row in the list view. Undo
 * removes that point from the current game's EquipmentPoints and from the list. Redo adds the same
 * instance back to both. The instance from Action is kept in a field, so Undo and Redo never
 * create a second point. Each step logs, and any exception becomes a fatal log entry and a false
 * return.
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
	/// EquipmentPointCreateCommand の概要の説明です。
	/// </summary>
	[UndoableCommand]
	public class EquipmentPointCreateCommand : Command
	{
		private EditingModelFactory editingModelFactory;
		private ListView equipmentPointList;
		/// <summary>
		/// Holds the point created by Action. Undo and Redo dereference it, so they depend on
		/// Action having succeeded first.
		/// </summary>
		private EquipmentPoint equipmentPoint;

		public EquipmentPointCreateCommand(EditingModelFactory editingModelFactory, ListView equipmentPointList)
		{
			this.editingModelFactory = editingModelFactory;
			this.equipmentPointList = equipmentPointList;
		}

		#region Action():EquipmentPoint を作成する
		/// <summary>
		/// EquipmentPoint を作成する
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public override bool Action()
		{
			try
			{
				Logger.Info("<Start> EquipmentPoint を追加する");
				// This method does not touch CurrentGame.EquipmentPoints itself, while Undo and
				// Redo change that collection directly.
				equipmentPoint = editingModelFactory.CreateEquipmentPoint();
				// Redo passes the same image index, 7, so a restored row looks like the one
				// created here.
				CommonListViewDesigner.AddItem(equipmentPointList, equipmentPoint.Name, equipmentPoint, 7);
				Logger.Info("<End> EquipmentPoint を追加する：成功");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> EquipmentPoint を追加する：失敗（原因不明）");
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
				Logger.Info("<Start> Undo: EquipmentPoint を追加する");
				
				//作成したEquipmentPointを削除する
				editingModelFactory.CurrentGame.EquipmentPoints.Remove(equipmentPoint);
				// GetItem finds the row by the point object, so this works even after Redo has
				// replaced the row.
				ListViewItem listItem = CommonListViewDesigner.GetItem(equipmentPointList, equipmentPoint);
				CommonListViewDesigner.RemoveItem(listItem);

				Logger.Info("<End> Undo: EquipmentPoint を追加する：成功");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Undo: EquipmentPoint を追加する：失敗（原因不明）");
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
				Logger.Info("<Start> Redo: EquipmentPoint を追加する");
				//EquipmentPoint の作成
				editingModelFactory.CurrentGame.EquipmentPoints.Add(equipmentPoint);
				CommonListViewDesigner.AddItem(equipmentPointList, equipmentPoint.Name, equipmentPoint, 7);

				Logger.Info("<End> Redo: EquipmentPoint を追加する：成功");
				return true;
			}
			catch (Exception e)
			{
				Logger.Info("<End> Redo: EquipmentPoint を追加する：失敗（原因不明）");
				Logger.Fatal(e.ToString());
			}
			return false;
		}
		#endregion
	}
}
