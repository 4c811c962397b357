/*
 * A modal dialog that edits the target and value of one OrderWithTarget. The constructor casts the
 * passed order and takes the window title from its OrderAttribute Name. It fills the target combo
 * box, selects order.Target by index and shows the current Value. OK writes both fields straight
 * into the passed order only when the text parses, then closes with DialogResult.OK. Cancel closes
 * with the Cancel result set on the button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Logging;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable;
using Zalletix.Model.Processable.Orders;
using Zalletix.Model.Processable.Attributes;

using Zalletix.GUI.Helpers;

namespace Zalletix.GUI.Editor.Orders {
    /// <summary>
    /// Valueを使用するEditorを表示するエディタ
    /// </summary>
    [OrderEditor(typeof(OrderWithTarget))]
	public class ValueOrderEditor : System.Windows.Forms.Form
	{
        //
		// Fields
		//
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.TextBox valueText;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.GroupBox configGroup;
		private System.Windows.Forms.Label targetLabel;
		private System.Windows.Forms.ComboBox targetComboBox;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Edits go directly into this object, so the caller sees them without reading anything
        /// back.
        /// </summary>
        private OrderWithTarget order;

        /// <summary>
        /// If order is not an OrderWithTarget, the cast throws and is logged. The dialog then shows
        /// its designer defaults while this.order stays null.
        /// </summary>
        public ValueOrderEditor(Order order) {
            InitializeComponent();

            try {
                //コマンド
                this.order = (OrderWithTarget)order;

                //ダイヤログのメニュー名
                System.Type orderType = this.order.GetType();
                Object[] orderAttrs = orderType.GetCustomAttributes(typeof(OrderAttribute), true);
                // With several attributes the last Name wins. With none, the title stays "編集".
                foreach(Object orderAttr in orderAttrs) {
                    if (orderAttr is OrderAttribute) {
                        this.Text = ((OrderAttribute)orderAttr).Name;
                    }
                }

                //対象
                CommonEditHelper.SetTargetToComboBox(this.targetComboBox);
                // Target is used as a combo box index. An index out of range throws, and the catch
                // below skips the value line, so the text stays "0".
                this.targetComboBox.SelectedIndex = this.order.Target;

                //効果量
                this.valueText.Text = this.order.Value.ToString();
            } catch(Exception e) {
                Logger.Fatal(e);
            }
        }

        /// <summary>
		/// 使用しているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成したコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            this.configGroup = new System.Windows.Forms.GroupBox();
            this.valueLabel = new System.Windows.Forms.Label();
            this.valueText = new System.Windows.Forms.TextBox();
            this.targetLabel = new System.Windows.Forms.Label();
            this.targetComboBox = new System.Windows.Forms.ComboBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.configGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // configGroup
            // 
            this.configGroup.Controls.Add(this.targetComboBox);
            this.configGroup.Controls.Add(this.targetLabel);
            this.configGroup.Controls.Add(this.valueText);
            this.configGroup.Controls.Add(this.valueLabel);
            this.configGroup.Location = new System.Drawing.Point(8, 8);
            this.configGroup.Name = "configGroup";
            this.configGroup.Size = new System.Drawing.Size(256, 72);
            this.configGroup.TabIndex = 0;
            this.configGroup.TabStop = false;
            this.configGroup.Text = "設定";
            // 
            // valueLabel
            // 
            this.valueLabel.Location = new System.Drawing.Point(8, 16);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(48, 23);
            this.valueLabel.TabIndex = 0;
            this.valueLabel.Text = "効果量";
            // 
            // valueText
            // 
            this.valueText.Location = new System.Drawing.Point(64, 16);
            this.valueText.MaxLength = 5;
            this.valueText.Name = "valueText";
            this.valueText.Size = new System.Drawing.Size(72, 19);
            this.valueText.TabIndex = 1;
            this.valueText.Text = "0";
            // 
            // targetLabel
            // 
            this.targetLabel.Location = new System.Drawing.Point(8, 40);
            this.targetLabel.Name = "targetLabel";
            this.targetLabel.Size = new System.Drawing.Size(48, 23);
            this.targetLabel.TabIndex = 2;
            this.targetLabel.Text = "対象";
            // 
            // targetComboBox
            // 
            this.targetComboBox.Location = new System.Drawing.Point(64, 40);
            this.targetComboBox.Name = "targetComboBox";
            this.targetComboBox.Size = new System.Drawing.Size(184, 20);
            this.targetComboBox.TabIndex = 3;
            this.targetComboBox.Text = "comboBox1";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(176, 88);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Location = new System.Drawing.Point(72, 88);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(88, 23);
            this.acceptButton.TabIndex = 8;
            this.acceptButton.Text = "OK";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // ValueOrderEditor
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(272, 117);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.configGroup);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValueOrderEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "編集";
            this.configGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        private void acceptButton_Click(object sender, System.EventArgs e) {
            try {
                // Parsing as Int16 limits the value to -32768..32767; text such as "40000" or
                // "abc" throws before anything is written, which leaves the order as it was and
                // the dialog open with a message.
                int value = (int)Int16.Parse(this.valueText.Text);
                //値を更新
                this.order.Target = this.targetComboBox.SelectedIndex;
                // Both fields are assigned only after the parse has succeeded, so a bad entry
                // never leaves one of them changed.
                this.order.Value = value;

                this.DialogResult = DialogResult.OK;
                this.Close();
            } catch(Exception ex) when (ex is FormatException || ex is OverflowException) {
                // The message is the label text followed by the localized parse-error string.
                MessageBox.Show(this, this.valueLabel.Text + StringResources.GetString("CannotParseInt"), "Zalletix", MessageBoxButtons.OK);
                Logger.Fatal(ex);
            } catch(Exception ex) {
                Logger.Fatal(ex);
            }            
        }

        /// <summary>
        /// cancelButton has DialogResult.Cancel set in the designer, so ShowDialog returns Cancel
        /// here and the order is left untouched.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e) {
            try {
                this.Close();
            } catch(Exception ex) {
                Logger.Fatal(ex);
            }            
        }
	}
}
