/*
 * Edits the text of a text-window order in a fixed-size dialog, and the OrderEditor attribute ties
 * it to TextWindowOrder. The constructor loads the order's text into the rich text box. OK writes
 * the box back to the order and returns DialogResult.OK, while Cancel closes with the order
 * untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalletix.Model.Processable.Orders;

using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Editor.Orders {
	/// <summary>
	/// コマンドエディタ
	/// </summary>
	[OrderEditor(typeof(TextWindowOrder))]
	public class TextOrderEditor : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RichTextBox textBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private TextWindowOrder order;
		
		#region Disposing
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify,
		/// generated code
		/// </summary>
		private void InitializeComponent() {
			textBox = new RichTextBox();
			cancelButton = new Button();
			acceptButton = new Button();
			SuspendLayout();
			// 
			// textBox
			// 
			textBox.Location = new Point(12, 12);
			textBox.Name = "textBox";
			textBox.Size = new Size(384, 128);
			textBox.TabIndex = 0;
			textBox.Text = "";
			// 
			// cancelButton
			// 
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(308, 146);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(88, 23);
			cancelButton.TabIndex = 20;
			cancelButton.Text = "キャンセル";
			cancelButton.Click += new EventHandler(cancelButton_Click);
			// 
			// acceptButton
			// 
			acceptButton.Location = new Point(214, 146);
			acceptButton.Name = "acceptButton";
			acceptButton.Size = new Size(88, 23);
			acceptButton.TabIndex = 19;
			acceptButton.Text = "OK";
			acceptButton.Click += new EventHandler(acceptButton_Click);
			// 
			// TextOrderEditor
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new Size(409, 179);
			Controls.Add(cancelButton);
			Controls.Add(acceptButton);
			Controls.Add(textBox);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "TextOrderEditor";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "文章の編集";
			ResumeLayout(false);
		}
		#endregion

		// 初期化
		public TextOrderEditor(Order order) {
			InitializeComponent();
			try {
				// Any other order kind yields null, and Close is called instead of loading text.
				this.order = order as TextWindowOrder;
				if (this.order != null) {
					this.textBox.Text = this.order.Text;
				} else {
					this.Close();
				}
			}catch (Exception e) {Logger.Fatal(e);}
		}

		#region ボタンが押されたとき
		private void acceptButton_Click(object sender, System.EventArgs e){
			try {
				// Text returns plain text, so any formatting typed into the rich text box is not
				// kept.
				order.Text = this.textBox.Text;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}catch (Exception a) {Logger.Fatal(a);}
		}
		private void cancelButton_Click(object sender, EventArgs e) {
			try {
				this.Close();
			}catch (Exception a) {Logger.Fatal(a);}
		}
		#endregion

	}

}
