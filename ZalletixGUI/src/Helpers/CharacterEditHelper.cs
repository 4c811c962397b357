/*
 * Static helpers that move a character's level and six status values between Character objects,
 * list view rows and a status DataTable. SetListViewHeader builds eight columns (name, level, then
 * HP, MP, Str, Vit, Int, Spd), and SetStatusToListView fills a row in that same order.
 * SetStatusToDataTable writes one row per status as label, basic value and UpStatus value;
 * SetStatusFromDataTable reads those rows back by position. Each method logs an exception instead
 * of throwing, so callers can't tell a failure from a success.
 */
using Zalletix.Framework.Logging;
using Zalletix.Model.Casts;
using Zalletix.Model.Configurations;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Zalletix.GUI.Helpers
{
    /// <summary>
    /// CharacterEditHelper
    /// </summary>
    public class CharacterEditHelper
    {
        #region Main_Methods
        /// <summary>
        /// Set Status info to ListView.
        /// </summary>
        /// <param name="listView">ListView</param>
        /// <param name="hashtable">Hashtable</param>
        /// <param name="imageIndex">ImageIndex</param>
        public static void SetStatusesToListView(ListView listView, Hashtable hashtable, int imageIndex)
        {
            try
            {
                Character editItem;
                ListViewItem currentItem;

                // Only the values are used. Each row is found by looking its character up in the
                // list, so hashtable order doesn't matter. A value that isn't a Character throws
                // here, and the entries after it are skipped.
                foreach (DictionaryEntry de in hashtable)
                {
                    editItem = (Character)de.Value;
                    currentItem = CommonListViewDesigner.GetItem(listView, editItem);

                    CharacterEditHelper.SetStatusToListView(currentItem, editItem);
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(e.ToString());
            }
        }


        /// <summary>
        /// Set ListView Header.
        /// </summary>
        /// <param name="listView">ListView</param>
        /// <param name="glossaries">Glossaries</param>
        public static void SetListViewHeader(ListView listView, Glossaries glossaries)
        {
            try
            {
                // Clearing first and then padding makes the column count exactly eight, whatever
                // the list had before.
                listView.Columns.Clear();
                while (listView.Columns.Count < 8)
                {
                    listView.Columns.Add(string.Empty, 60, HorizontalAlignment.Left);
                }

                // Column 0 holds the name and is widened to 200. The other columns keep the width
                // of 60 they were added with.
                listView.Columns[0].Text = glossaries[10001];
                listView.Columns[0].Width = 200;

                listView.Columns[1].Text = glossaries[6]; // LV
                listView.Columns[2].Text = glossaries[0]; // HP
                listView.Columns[3].Text = glossaries[1]; // MP
                listView.Columns[4].Text = glossaries[2]; // Str
                listView.Columns[5].Text = glossaries[3]; // Vit
                listView.Columns[6].Text = glossaries[4]; // Int
                listView.Columns[7].Text = glossaries[5]; // Spd
            }
            catch (Exception e)
            {
                Logger.Log(LogLevels.Fatal, e.ToString());
            }
        }


        /// <summary>
        /// Set Status from DataTable
        /// </summary>
        /// <param name="chara">Character</param>
        /// <param name="table">DataTable</param>
        public static void SetStatusFromDataTable(Character chara, DataTable table)
        {
            // Rows are read by position, 0 to 5 in the order HP, MP, Strength, Defence, Intellect,
            // Speed, which is the order SetStatusToDataTable writes. Column 1 is the basic value
            // and column 2 the UpStatus value. For example, row 0 holding { label, 120, 8 } sets
            // BasicStatus.HP to 120 and UpStatus.HP to 8.
            try
            {
                //Basic Status
                chara.BasicStatus.HP = int.Parse(table.Rows[0].ItemArray[1].ToString());
                // A cell that isn't a whole number makes int.Parse throw. Fields already assigned
                // keep their new values, and the rest stay as they were.
                chara.BasicStatus.MP = int.Parse(table.Rows[1].ItemArray[1].ToString());
                chara.BasicStatus.Strength = int.Parse(table.Rows[2].ItemArray[1].ToString());
                chara.BasicStatus.Defence = int.Parse(table.Rows[3].ItemArray[1].ToString());
                chara.BasicStatus.Intellect = int.Parse(table.Rows[4].ItemArray[1].ToString());
                chara.BasicStatus.Speed = int.Parse(table.Rows[5].ItemArray[1].ToString());

                //StatusChangeRate
                chara.UpStatus.HP = int.Parse(table.Rows[0].ItemArray[2].ToString());
                chara.UpStatus.MP = int.Parse(table.Rows[1].ItemArray[2].ToString());
                chara.UpStatus.Strength = int.Parse(table.Rows[2].ItemArray[2].ToString());
                chara.UpStatus.Defence = int.Parse(table.Rows[3].ItemArray[2].ToString());
                chara.UpStatus.Intellect = int.Parse(table.Rows[4].ItemArray[2].ToString());
                chara.UpStatus.Speed = int.Parse(table.Rows[5].ItemArray[2].ToString());
            }
            catch (Exception e)
            {
                Logger.Log(LogLevels.Fatal, e.ToString());
            }
        }

        /// <summary>
        /// Set Status To DataTable
        /// </summary>
        /// <param name="chara">Character.</param>
        /// <param name="table">DataTable</param>
        /// <param name="glossaries">Glossaries</param>
        public static void SetStatusToDataTable(Character chara, DataTable table, Glossaries glossaries)
        {
            try
            {
                // Each row is label, basic value, UpStatus value, so the table needs at least
                // three columns whose types accept these values.
                object[][] arr = new object[6][];
                arr[0] = new object[3] { glossaries[0], chara.BasicStatus.HP, chara.UpStatus.HP };
                arr[1] = new object[3] { glossaries[1], chara.BasicStatus.MP, chara.UpStatus.MP };
                arr[2] = new object[3] { glossaries[2], chara.BasicStatus.Strength, chara.UpStatus.Strength };
                arr[3] = new object[3] { glossaries[3], chara.BasicStatus.Defence, chara.UpStatus.Defence };
                arr[4] = new object[3] { glossaries[4], chara.BasicStatus.Intellect, chara.UpStatus.Intellect };
                arr[5] = new object[3] { glossaries[5], chara.BasicStatus.Speed, chara.UpStatus.Speed };

                // Rows are appended, not replaced. The table should start empty, because
                // SetStatusFromDataTable reads only rows 0 to 5.
                table.Rows.Add(arr[0]);
                table.Rows.Add(arr[1]);
                table.Rows.Add(arr[2]);
                table.Rows.Add(arr[3]);
                table.Rows.Add(arr[4]);
                table.Rows.Add(arr[5]);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevels.Fatal, e.ToString());
            }
        }


        /// <summary>
        /// Set Status to ListView
        /// </summary>
        /// <param name="listViewItem">ListViewItem</param>
        /// <param name="chara">Character</param>
        public static void SetStatusToListView(ListViewItem listViewItem, Character chara)
        {
            try
            {
                // Padding to eight sub-items lets the indexed writes below reach index 7.
                // SubItems[0] is the row's own text, so the name also replaces the text the row
                // was added with.
                while (listViewItem.SubItems.Count < 8)
                {
                    listViewItem.SubItems.Add("");
                }

                listViewItem.SubItems[0].Text = chara.Name;
                // Positions 1 to 7 match the header from SetListViewHeader: level, then the six
                // basic status values. UpStatus values are not shown in the list.
                listViewItem.SubItems[1].Text = chara.Level.ToString();
                listViewItem.SubItems[2].Text = chara.BasicStatus.HP.ToString();
                listViewItem.SubItems[3].Text = chara.BasicStatus.MP.ToString();
                listViewItem.SubItems[4].Text = chara.BasicStatus.Strength.ToString();
                listViewItem.SubItems[5].Text = chara.BasicStatus.Defence.ToString();
                listViewItem.SubItems[6].Text = chara.BasicStatus.Intellect.ToString();
                listViewItem.SubItems[7].Text = chara.BasicStatus.Speed.ToString();
            }
            catch (Exception e)
            {
                Logger.Log(LogLevels.Fatal, e.ToString());
            }
        }
        #endregion

    }
}
