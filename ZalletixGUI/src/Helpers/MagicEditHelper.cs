/*
 * Writes a magic's name into the first column of a list view row, logging any exception at debug
 * level instead of letting it reach the caller.
 */
using System;
using System.Windows.Forms;
using Zalletix.Model.Casts;
using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Helpers
{
    /// <exclude/>
	public class MagicEditHelper
	{
        /// <summary>
        /// リストビューに対して、魔法の情報を設定する
        /// </summary>
        /// <param name="listViewItem"></param>
        /// <param name="magic"></param>
        public static void SetInfoToListView(ListViewItem listViewItem, Magic magic)
        {
            // If the row or the magic is null, the exception is logged and the row's text stays as
            // it was.
            try
            {
                listViewItem.SubItems[0].Text = magic.Name;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevels.Debug,ex.ToString());
            }
        }
	}
}
