/*
 * Makes a toolbar's toggle buttons behave as one group keyed by a word in their Tag. Each button
 * other than the pressed one whose string Tag contains the keyword is unpushed. Buttons without
 * the keyword keep their state, and the pressed button is never touched.
 */
#region Using Directives

using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Framework;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Maps;
using Zalletix.GameRendering;
using Zalletix.API.Realizations.UI.Renderers;

#endregion

namespace Zalletix.GUI.Helpers
{
	/// <summary>
	/// MapEditHelper の概要の説明です。
	/// </summary>
	public class MapEditHelper
	{
		#region メソッド（パブリック）

		/// <summary>
		/// ボタングループの設定
		/// </summary>
		/// <param name="pushButton"></param>
		/// <param name="buttons"></param>
		/// <param name="keyword"></param>
		public static void SetGroupButton(ToolBarButton pushButton, ToolBar.ToolBarButtonCollection buttons, string keyword)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				if (buttons[i] != pushButton)
				{
					// Each non-pressed button's Tag is cast to string, and a substring match
					// counts, so the keyword "Type" matches Type0 to Type3.
					int num = ((string)buttons[i].Tag).IndexOf(keyword);
					if (num != -1)
					{
						buttons[i].Pushed = false;
					}
				}
			}
		}

		#endregion
	}
}
