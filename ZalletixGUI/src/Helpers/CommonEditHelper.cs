/*
 * Static helpers move model data into and out of WinForms controls. Status values go into a data
 * table as six label/value rows and are read back from the same row positions. Targets, entities
 * and mapchip set names fill combo and list boxes, and maps are added to a tree recursively. The
 * entity fillers append entities to tags in the same order as the names, so a combo index also
 * indexes tags when tags starts empty. Only the status reader rethrows; the others log and stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Configurations;
using Zalletix.Framework.Internationalization;
using Zalletix.Model.Maps;
using System.ComponentModel.Design;

namespace Zalletix.GUI.Helpers
{
    /// <exclude/>
	public class CommonEditHelper
	{
		#region " Status"
		/// <summary>
		/// 現在の値を表示する。
		/// </summary>
		/// <param name="status"></param>
		/// <param name="table"></param>
		/// <param name="glossaries"></param>
        public static void SetStatusToDataTable(Status status, DataTable table, Glossaries glossaries)
		{
			try
			{
				// Each row is [label, value], so the table needs two columns that accept them.
				// Rows are appended without clearing, so a second call leaves twelve rows.
				object[][] statuses = new object[][]
		    	{//システム値	  	  表示用辞書
			    	new object[] {glossaries[0],status.HP},
			    	new object[] {glossaries[1],status.MP},
			    	new object[] {glossaries[2],status.Strength},
			    	new object[] {glossaries[3],status.Defence},
			    	new object[] {glossaries[4],status.Intellect},
			    	new object[] {glossaries[5],status.Speed}
			    };

		    	table.Rows.Add(statuses[0]);
		    	table.Rows.Add(statuses[1]);
		    	table.Rows.Add(statuses[2]);
		    	table.Rows.Add(statuses[3]);
		    	table.Rows.Add(statuses[4]);
		    	table.Rows.Add(statuses[5]);
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevels.Debug,ex.ToString());
			}
		}


		/// <summary>
		/// テーブルからステータスを読み出す
		/// </summary>
		/// <param name="status"></param>
		/// <param name="table"></param>
		public static void SetStatusFromDataTable(Status status, DataTable table)
		{
		    // Rows are read by position, so they must still be in the HP-to-Speed order that
		    // SetStatusToDataTable wrote.
		    try
			{
		        // Values come from column 1 of rows 0 to 5. int.Parse throws on non-numeric text
		        // and ends the loop there: if row 2 holds "abc", HP and MP are updated while
		        // Strength to Speed keep their old values, and the caller is told by the exception.
		        status.HP = int.Parse(table.Rows[0].ItemArray[1].ToString());
		        status.MP = int.Parse(table.Rows[1].ItemArray[1].ToString());
		        status.Strength = int.Parse(table.Rows[2].ItemArray[1].ToString());
		       	status.Defence = int.Parse(table.Rows[3].ItemArray[1].ToString());
		       	status.Intellect = int.Parse(table.Rows[4].ItemArray[1].ToString());
		       	status.Speed = int.Parse(table.Rows[5].ItemArray[1].ToString());
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevels.Debug,ex.ToString());
				throw;
			}
		}

        #endregion

        #region " Target / Range"
        //その他

	  	/// <summary>
	  	/// Target をコンボボックスに読み出す。
	  	/// </summary>
	  	/// <param name="comboBox"></param>
        public static void SetTargetToComboBox(ComboBox comboBox)
		{
			try
			{
				// Entries go in a fixed order, so a selected index maps back by position: index 3
				// is the TargetSingleEnemy text.
				comboBox.Items.Clear();
                comboBox.Items.Add(StringResources.GetString("TargetSingleMember"));
                comboBox.Items.Add(StringResources.GetString("TargetAllMembers"));
                comboBox.Items.Add(StringResources.GetString("TargetRandomMember"));
                comboBox.Items.Add(StringResources.GetString("TargetSingleEnemy"));
                comboBox.Items.Add(StringResources.GetString("TargetAllEnemies"));
                comboBox.Items.Add(StringResources.GetString("TargetRandomEnemy"));
                comboBox.Items.Add(StringResources.GetString("TargetAll"));
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevels.Debug,ex.ToString());
			}
		}
		#endregion

		#region " コンボボックスへの読み出し"

		/// <summary>
		/// 全ての要素をコンボボックスに表示する
		/// </summary>
		public static void AddAllItemsToComboBox(ComboBox comboBox, Hashtable hashtable, ArrayList tags)
		{
			try
			{
				// Only the combo box is cleared. Tags keeps its earlier contents, and the new
				// entities are appended after them.
				comboBox.Items.Clear();

                SortedList sortedList = new SortedList();
				BaseEntity entity;
				foreach(DictionaryEntry entry in hashtable)
				{
					if(entry.Value is BaseEntity)
					{
						entity = (BaseEntity)entry.Value;
						// The SortedList orders entities by ID, so IDs 7, 2 and 5 show as 2, 5, 7.
						// Two entities with the same ID make Add throw. The catch then leaves the
						// combo box empty and tags unchanged, because the second loop never
						// starts.
						sortedList.Add(entity.ID,entity);
					}
				}

				foreach(DictionaryEntry entry in sortedList)
				{
					if(entry.Value is BaseEntity)
					{
						entity = (BaseEntity)entry.Value;
						comboBox.Items.Add(entity.Name);
						tags.Add(entity);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
		}
		/// <summary>
		/// 全ての要素をコンボボックスに表示する
		/// </summary>
		public static void AddAllItemsToComboBox(ComboBox comboBox, IList list, IList tags)
		{
			try
			{
				comboBox.Items.Clear();

                // Keeps the list's own order and skips anything that is not a BaseEntity. As in
                // the other overload, tags is appended to, not cleared.
                foreach (object obj in list)
				{
					if(obj is BaseEntity)
					{
						BaseEntity entity = (BaseEntity)obj;
						comboBox.Items.Add(entity.Name);
						tags.Add(entity);
					}
				}				
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
		}
		#endregion

    

		#region " TreeView"
		/// <summary>
		/// マップのツリーを作る。
		/// </summary>
		public static void MapToTreeView(TreeView treeView, TreeNodeCollection nodes, Map map)
		{
			try
			{
				// Pre-order, depth-first: each map's node is added before its children go under
				// that node's Nodes, so the tree mirrors the ChildMaps nesting.
				TreeNode treenode = CommonTreeViewDesigner.AddMap(treeView, nodes, map.Name, map, 0);

				for(int i = 0; i < map.ChildMaps.Count; i++)
				{
					// A failure inside a child's call is caught in that call, so this loop goes on
					// with the next sibling.
					MapToTreeView(treeView, treenode.Nodes, map.ChildMaps[i]);
				}

			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
            
		}
		#endregion

        #region " MapchipSetを一覧表示"

        /// <summary>
        /// マップチップ一覧をリストボックスに読み出す。
        /// </summary>
        /// <param name="listBox"></param>
        public static void MapchipSetToListBox(ListBox listBox, List<MapchipSet> mapchipSetList)
        {
            try
            {
                listBox.Items.Clear();
                // Names go in list order, so ListBox index i shows mapchipSetList[i].
                for (int i = 0; i < mapchipSetList.Count; i++)
                {
                    listBox.Items.Add(mapchipSetList[i].Name);
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }
        #endregion
	}
}
