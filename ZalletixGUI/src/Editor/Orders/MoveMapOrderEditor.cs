/*
 * Edits the map, tile and layer that a MoveMapOrder targets. A combo lists every map in the game,
 * each followed by its child maps, and number boxes hold X, Y and the layer. The combo's indexes
 * match the maps list, which turns the selection back into a Map on OK.
 */
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable.Orders;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalletix.GUI.Editor.Orders
{
    /// <summary>
    /// MoveMapOrder Editor: the target map, its layer and the tile to move to.
    /// </summary>
    [OrderEditor(typeof(MoveMapOrder))]
    public class MoveMapOrderEditor : Form
    {
        private MoveMapOrder order;
        /// <summary>
        /// Flattened depth-first. For example, maps A (children A1 and A2) and B give A, A1, A2, B,
        /// at indexes 0 to 3 in both this list and the combo.
        /// </summary>
        private List<Map> maps = new List<Map>();
        private ComboBox mapCombo;
        private NumericUpDown xUpDown;
        private NumericUpDown yUpDown;
        private NumericUpDown layerUpDown;
        private Button okButton;
        private Button cancelButton;

        public MoveMapOrderEditor(Order order, EditingModelFactory factory)
        {
            this.InitializeComponent();
            try
            {
                this.order = order as MoveMapOrder;
                AddMaps(factory.CurrentGame.Maps);
                foreach (Map map in this.maps)
                    this.mapCombo.Items.Add(map.Name);
                if (this.order != null)
                {
                    // A target map that is not in the list makes IndexOf return -1, which leaves
                    // the combo with no selection.
                    this.mapCombo.SelectedIndex = this.maps.IndexOf(this.order.TargetMap);
                    this.xUpDown.Value = this.order.Position.X;
                    this.yUpDown.Value = this.order.Position.Y;
                    this.layerUpDown.Value = this.order.LayerIndex;
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(e);
            }
        }

        /// <summary>
        /// Lists the maps with their child maps.
        /// </summary>
        private void AddMaps(List<Map> list)
        {
            foreach (Map map in list)
            {
                this.maps.Add(map);
                AddMaps(map.ChildMaps);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no map chosen the order keeps its earlier target, but the position and
                // layer are still written.
                if (this.mapCombo.SelectedIndex >= 0)
                    this.order.TargetMap = this.maps[this.mapCombo.SelectedIndex];
                this.order.Position = new Point((int)this.xUpDown.Value, (int)this.yUpDown.Value);
                this.order.LayerIndex = (int)this.layerUpDown.Value;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds a label and number box pair at height y. The box runs from the default minimum of 0
        /// up to maximum, so X and Y take 0 to Map.MaxMapsize - 1 and the layer takes 0 to 2.
        /// </summary>
        private NumericUpDown AddNumber(string label, int y, int maximum)
        {
            Label text = new Label();
            text.Location = new Point(12, y + 3);
            text.Size = new Size(60, 20);
            text.Text = label;
            NumericUpDown upDown = new NumericUpDown();
            upDown.Location = new Point(78, y);
            upDown.Size = new Size(80, 20);
            upDown.Maximum = maximum;
            this.Controls.Add(text);
            this.Controls.Add(upDown);
            return upDown;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.mapCombo = new ComboBox();
            this.mapCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mapCombo.Location = new Point(12, 12);
            this.mapCombo.Size = new Size(281, 20);
            this.Controls.Add(this.mapCombo);
            this.xUpDown = AddNumber("X", 42, Map.MaxMapsize - 1);
            this.yUpDown = AddNumber("Y", 68, Map.MaxMapsize - 1);
            this.layerUpDown = AddNumber("レイヤー", 94, 2);
            this.okButton = new Button();
            this.okButton.Location = new Point(137, 126);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.cancelButton = new Button();
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(218, 126);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(305, 161);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "マップの移動";
            this.ResumeLayout(false);
        }
    }
}
