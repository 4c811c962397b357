/*
 * Static helpers for an item list view and an item's equipped status. The header helper sets only
 * column 0, from the same glossary entry the character header uses there. The row helper pads a
 * row to eight cells but writes only the name. The status reader parses rows 0 to 5 into
 * EquippedStatus, and all three log exceptions at debug level instead of passing them on.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Zalletix.Model.Casts;
using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Helpers
{
    /// <exclude/>
	public class ItemEditHelper
	{
        //* ListView
        /// <summary>
        /// ListView のヘッダーを設定する。
        /// </summary>
        /// <param name="listView"></param>
        public static void SetListViewHeader(ListView listView, Zalletix.Model.Configurations.Glossaries glossaries)
        {
			try
			{
                listView.Columns[0].Text = glossaries[10001];//アイテム
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevels.Debug,ex.ToString());
            }
        }

        /// <summary>
        /// リストビューに対して、アイテムの情報を設定する
        /// </summary>
        /// <param name="listViewItem"></param>
        /// <param name="item"></param>
        public static void SetInfoToListView(ListViewItem listViewItem, Item item)
        {
            try
            {
                // Eight cells match the character row layout, though only cell 0 is filled here.
                while (listViewItem.SubItems.Count < 8)
                {
                    listViewItem.SubItems.Add("");
                }

                listViewItem.SubItems[0].Text = item.Name;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevels.Debug,ex.ToString());
            }
        }


        /// <summary>
        /// テーブルから装備時ステータスを読み出す
        /// </summary>
        /// <param name="item"></param>
        /// <param name="equippedTable"></param>
        public static void SetStatusFromDataTable(Item item,DataTable equippedTable)
        {
            try
            {
                Status status = item.EquippedStatus;
                // Rows follow the same order as CommonEditHelper.SetStatusToDataTable, HP first.
                // Unlike CommonEditHelper.SetStatusFromDataTable, the exception is not rethrown. A
                // bad value in row 3 leaves HP to Strength updated and Defence to Speed unchanged,
                // and the caller is not told.
                status.HP = int.Parse(equippedTable.Rows[0].ItemArray[1].ToString());
                status.MP = int.Parse(equippedTable.Rows[1].ItemArray[1].ToString());
                status.Strength = int.Parse(equippedTable.Rows[2].ItemArray[1].ToString());
                status.Defence = int.Parse(equippedTable.Rows[3].ItemArray[1].ToString());
                status.Intellect = int.Parse(equippedTable.Rows[4].ItemArray[1].ToString());
                status.Speed = int.Parse(equippedTable.Rows[5].ItemArray[1].ToString());
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevels.Debug,ex.ToString());
            }
        }
	}
}
