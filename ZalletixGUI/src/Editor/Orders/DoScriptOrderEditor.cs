/*
 * Edits the script that a DoScriptOrder runs. The label starts from the order's description. The
 * select button picks a file from the game's script materials, and OK writes the chosen script
 * back into the order. Cancel closes with the order untouched.
 */
using Zalletix.Framework.Logging;
using Zalletix.GUI.Dialog;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Materials;
using Zalletix.Model.Processable.Orders;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalletix.GUI.Editor.Orders
{
    /// <summary>
    /// DoScriptOrder Editor: chooses the script file through the material dialog.
    /// </summary>
    [OrderEditor(typeof(DoScriptOrder))]
    public class DoScriptOrderEditor : Form
    {
        private DoScriptOrder order;
        private EditingModelFactory factory;
        /// <summary>
        /// The pending choice starts as the order's own script, so OK with no new pick writes the
        /// same script back.
        /// </summary>
        private Material script;
        private Label scriptLabel;
        private Button selectButton;
        private Button okButton;
        private Button cancelButton;

        public DoScriptOrderEditor(Order order, EditingModelFactory factory)
        {
            this.InitializeComponent();
            try
            {
                this.factory = factory;
                this.order = order as DoScriptOrder;
                if (this.order != null)
                {
                    this.script = this.order.Script;
                    this.scriptLabel.Text = this.order.GetDescription();
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(e);
            }
        }

        private void SelectButton_Click(object sender, EventArgs e)
        {
            try
            {
                MaterialDialog dialog = new MaterialDialog(this.factory, MaterialTypes.Scripts);
                dialog.ShowDialog();
                // Closing the material dialog without a result keeps the earlier choice and the
                // label text.
                if (dialog.ResultMaterial != null)
                {
                    this.script = dialog.ResultMaterial;
                    this.scriptLabel.Text = this.script.Filename;
                }
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.order.Script = this.script;
                // DialogResult is set here because the OK button has none of its own, and this
                // lets the caller tell a saved edit from a cancel.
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

        private void InitializeComponent()
        {
            this.scriptLabel = new Label();
            this.selectButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.scriptLabel.Location = new Point(12, 15);
            this.scriptLabel.Size = new Size(200, 23);
            this.selectButton.Location = new Point(218, 12);
            this.selectButton.Size = new Size(75, 23);
            this.selectButton.Text = "選択...";
            this.selectButton.Click += new EventHandler(this.SelectButton_Click);
            this.okButton.Location = new Point(137, 48);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(218, 48);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(305, 83);
            this.Controls.Add(this.scriptLabel);
            this.Controls.Add(this.selectButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "スクリプトの実行";
            this.ResumeLayout(false);
        }
    }
}
