/*
 * Loads a map's name, size, shape and five chip sets into the dialog's controls. When OK is
 * clicked, it writes them back onto the same Map object. Cancel closes without writing. Exceptions
 * in the constructor and the handlers are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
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
        /// The map is edited in place, so changes show wherever the same Map is referenced.
        /// </summary>
        private Map map;

        /// <summary>
        /// One box for each of the map's chip sets, in the order of MapchipSets.
        /// </summary>
        private ComboBox[] mapchipComboBoxes;

        /// <summary>
        /// map.MapchipSets needs at least five entries. With three, for example, i = 3 throws and
        /// the catch logs it. Boxes 4 and 5 then stay disabled with no selection, and OK skips
        /// them.
        /// </summary>
        public MapConfigDialog(Map map, List<MapchipSet> mapchipSets)
        {
            this.InitializeComponent();

            try
            {
                this.map = map;
                this.nameText.Text = map.Name;
                this.xsizeComboBox.Text = map.Width.ToString();
                this.ysizeComboBox.Text = map.Height.ToString();
                if (map.IsBoxMap)
                {
                    this.rectTypeRadioButton.Checked = true;
                }
                else
                {
                    this.circleTypeRadioButton.Checked = true;
                }
                // Each box lists the game's chip sets, with the map's own set chosen.
                this.mapchipComboBoxes = new ComboBox[] { this.mapchip1ComboBox, this.mapchip2ComboBox, this.mapchip3ComboBox, this.mapchip4ComboBox, this.mapchip5ComboBox };
                for (int i = 0; i < this.mapchipComboBoxes.Length; i++)
                {
                    this.mapchipComboBoxes[i].Items.AddRange(mapchipSets.ToArray());
                    // If the map's set is not among the listed items, the box ends up with no
                    // selection.
                    this.mapchipComboBoxes[i].SelectedItem = map.MapchipSets[i];
                    this.mapchipComboBoxes[i].Enabled = true;
                }
            }
            catch (Exception e) { Logger.Fatal(e); }
        }

        #region イベント

        private void okButton_Click(object sender, EventArgs e) {
            try {
                this.map.Name = this.nameText.Text;
                // If Parse throws, Name has already been written. The error is logged, and the
                // dialog stays open.
                this.map.Width = int.Parse(this.xsizeComboBox.Text);
                this.map.Height = int.Parse(this.ysizeComboBox.Text);
                this.map.IsBoxMap = this.rectTypeRadioButton.Checked ? true : false;
                // A box with no set chosen (the map's set is no longer in the game) keeps it.
                for (int i = 0; i < this.mapchipComboBoxes.Length; i++)
                    if (this.mapchipComboBoxes[i].SelectedItem != null)
                        this.map.MapchipSets[i] = (MapchipSet)this.mapchipComboBoxes[i].SelectedItem;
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
        /// Both size boxes share this handler, so a size changes only by picking one of the listed
        /// values.
        /// </summary>
        private void xsizeComboBox_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = true;// 入力される文字を破棄する
        }
        #endregion イベント

    }
}
