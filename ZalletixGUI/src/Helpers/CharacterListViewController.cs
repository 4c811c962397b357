/*
 * Static helpers for a character list view: one writes eight column headers from the glossary, one
 * fills a row's eight cells from a character, and one finds a character's row by Tag. Headers and
 * cells line up, from name in column 0 to speed in column 7, and each helper logs exceptions at
 * debug level instead of throwing.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model.Casts;
using Zalletix.Model.Configurations;


namespace Zalletix.GUI.Helpers
{
    /// <exclude/>
	public class CharacterListViewController
	{
		#region " static メソッド"

		/// <summary>
		/// ListView のヘッダを設定する。
		/// </summary>
		/// <param name="listView"></param>
		public static void SetCharacterHeader(ListView listView, Glossaries glossaries)
		{
			try
			{
				// Needs at least eight columns. With five, headers 0 to 4 are set, then the
				// Columns[5] access throws and the rest stay unchanged.
				listView.Columns[0].Text = glossaries[10001];//キャラクタ
				listView.Columns[1].Text = glossaries[6];//Lv
				listView.Columns[2].Text = glossaries[0];//HP
				listView.Columns[3].Text = glossaries[1];//MP
				listView.Columns[4].Text = glossaries[2];//力
				listView.Columns[5].Text = glossaries[3];//守
				listView.Columns[6].Text = glossaries[4];//知力
				listView.Columns[7].Text = glossaries[5];//素早さ
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevels.Debug,ex.ToString());
			}
		}

		/// <summary>
		/// ListView からキャラクタの項目を取得する。
		/// </summary>
		/// <param name="listView"></param>
		public static ListViewItem GetItem(ListView listView,Character chara)
		{
			try
			{
				foreach(ListViewItem item in listView.Items)
				{
                    // Returns the first row whose Tag equals the character, or null. A row with no
                    // Tag throws here, which ends the search with null even if a later row
                    // matches.
                    if (item.Tag.Equals(chara))//同一 id
					{
						return item;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevels.Debug,ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// ListView に追加を行う
		/// </summary>
		/// <param name="listViewItem"></param>
		/// <param name="chara"></param>
		public static void SetCharacterStatus(ListViewItem listViewItem, Character chara)
		{
			try
			{
				// Pads the row to eight cells so that indexes 1 to 7 exist. A new item has one
				// cell, its own text, so seven empty cells are added.
				while(listViewItem.SubItems.Count < 8)
				{
					listViewItem.SubItems.Add("");
				}

				listViewItem.SubItems[0].Text = chara.Name;
	            listViewItem.SubItems[1].Text = chara.Level.ToString();
				listViewItem.SubItems[2].Text = chara.BasicStatus.HP.ToString();
				listViewItem.SubItems[3].Text = chara.BasicStatus.MP.ToString();
				listViewItem.SubItems[4].Text = chara.BasicStatus.Strength.ToString();
				listViewItem.SubItems[5].Text = chara.BasicStatus.Defence.ToString();
				listViewItem.SubItems[6].Text = chara.BasicStatus.Intellect.ToString();
				listViewItem.SubItems[7].Text = chara.BasicStatus.Speed.ToString();
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevels.Debug,ex.ToString());
			}
		}

		#endregion
	}
}
