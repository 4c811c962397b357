using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable.Orders;
using Zalletix.Model.Processable;
using Zalletix.GUI.Helpers;

namespace Zalletix.GUI.Editor.Dialogs.Dialogs
{
    public partial class MapConfigDialog : Form{
        /// <summary>
        /// The map is edited in place. OK writes straight to it and Cancel writes nothing.
        /// </summary>
        private Map map;

        public MapConfigDialog(Map map)
        {
            this.InitializeComponent();

            try
            {
                this.map = map;
                this.nameText.Text = map.Name;
                this.xsizeComboBox.Text = map.Width.ToString();
                this.ysizeComboBox.Text = map.Height.ToString();
                // IsBoxMap maps to the rectangle button; any other map gets the circle button.
                if (map.IsBoxMap)
                {
                    this.rectTypeRadioButton.Checked = true;
                }
                else
                {
                    this.circleTypeRadioButton.Checked = true;
                }
            }
            catch (Exception e) { Logger.Fatal(e); }
        }

        #region イベント

        private void okButton_Click(object sender, EventArgs e) {
            try {
                this.map.Name = this.nameText.Text;
                // Both size boxes discard typed keys, so the text is a list item (32 to 1024) or
                // the map's own size. If parsing fails, the error is logged and the dialog stays
                // open.
                this.map.Width = int.Parse(this.xsizeComboBox.Text);
                this.map.Height = int.Parse(this.ysizeComboBox.Text);
                this.map.IsBoxMap = this.rectTypeRadioButton.Checked ? true : false;
                this.Close();
            }
            catch (Exception ex) { Logger.Fatal(ex); }
        }

        private void cancelButton_Click(object sender, EventArgs e) {
            try {
                this.Close();

            }
            catch (Exception ex) { Logger.Fatal(ex); }
        }

        /// <summary>
        /// Both size combo boxes use this handler. Dropping every keypress limits the size to the
        /// listed choices.
        /// </summary>
        private void xsizeComboBox_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = true;// 入力される文字を破棄する
        }
        #endregion イベント

    }
}
