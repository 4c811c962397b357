/*
 * Edits a SwitchOnOrder's switch name and detail text in place. The constructor loads both fields
 * into text boxes. OK writes them back and closes with DialogResult.OK. Cancel closes with the
 * cancel button's DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model.Processable.Orders;

namespace Zalletix.GUI.Editor.Orders {
    [OrderEditor(typeof(SwitchOnOrder))]
    public partial class SwitchOnEditor : Form {
        private SwitchOnOrder order;

        /// <summary>
        /// If order is not a SwitchOnOrder, the field stays null and Close is called. A later OK
        /// click would then throw, and the catch would log it.
        /// </summary>
        public SwitchOnEditor(Order order) {
            this.InitializeComponent();

            try {
                this.order = order as SwitchOnOrder;
                if (this.order != null) {
                    this.nameText.Text = this.order.SwitchName;
                    this.detailText.Text = this.order.SwitchDetail;
                }
                else {
                    this.Close();
                }
            }
            catch (Exception e) { Logger.Fatal(e); }
        }

        #region イベント

        private void okButton_Click(object sender, EventArgs e) {
            try {
                this.order.SwitchName = this.nameText.Text;
                this.order.SwitchDetail = this.detailText.Text;
                // Lets the caller tell a confirmed edit from a cancelled one before it reads the
                // order.
                this.DialogResult = DialogResult.OK;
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
        #endregion イベント
    }
}
