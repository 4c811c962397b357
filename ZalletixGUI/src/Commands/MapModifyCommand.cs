/*
 * Changes a map's contents in place to match another map, keeping the same Map object, and renames
 * its tree node to match. Action clones the map as a snapshot and then copies newMap's contents
 * onto it with Assign. Undo assigns the snapshot back, and Redo assigns newMap again. Undo
 * therefore needs a prior Action to have set oldMap. Errors are logged and returned as false.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model.Maps;

#endregion

namespace Zalletix.GUI.Commands
{
	/// <summary>
	/// MapModifyCommand の概要の説明です。
	/// </summary>
	[UndoableCommand()]
	public class MapModifyCommand : Command
	{
		#region フィールド

		/// <summary>
		/// 古いマップ
		/// </summary>
		private Map oldMap = null;

		/// <summary>
		/// 新しいマップ
		/// </summary>
		private Map tempMap = null;

		/// <summary>
		/// マップ
		/// </summary>
		private Map map;

		/// <summary>
		/// マップTreeノード
		/// </summary>
		private TreeNode node;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="map"></param>
		/// <param name="newMap"></param>
		public MapModifyCommand(Map map, Map newMap, TreeNode node)
		{
			this.map = map;
			this.tempMap = newMap;
			this.node = node;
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
				// The snapshot is taken on each Action, so it holds the state just before the
				// change, not the state at construction.
				oldMap = (Map)map.Clone();
				map.Assign(tempMap);
				// The node label follows the map's name, which Assign may have changed.
				node.Text = map.Name;
				return true;
			}
			catch (Exception ex)
			{
				Logger.Info("<End> Map を変更する：失敗（原因不明）");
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
				map.Assign(oldMap);
				node.Text = map.Name;
				return true;
			}
			catch (Exception ex)
			{
				Logger.Info("<End> Undo: Item を変更する：失敗（原因不明）");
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
				map.Assign(tempMap);
				node.Text = map.Name;
				return true;
			}
			catch (Exception ex)
			{
				Logger.Info("<End> Redo: Item を変更する：失敗（原因不明）");
				Logger.Fatal(ex.ToString());
			}
			return false;
		}

		#endregion
	}
}
