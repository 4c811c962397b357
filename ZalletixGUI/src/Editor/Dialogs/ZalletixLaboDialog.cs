/*
 * Builds the designer layout, which creates the docked web browser, and only then sets its start
 * address, because webBrowser is null before InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace Zalletix.GUI.Editor.Dialogs
{
	public partial class ZalletixLaboDialog : WeifenLuo.WinFormsUI.Docking.DockContent
	{
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ZalletixLaboDialog()
        {
            InitializeComponent();
            webBrowser.Url = new Uri("http://www.sample-site.example/");
        }

        #endregion
    }
}
