/*
 * A modal window adds one condition to an event action passed in by the caller. With the switch
 * option chosen, OK appends a text condition built from the typed switch name straight into the
 * action's Conditions and closes. Cancel only closes, so only OK changes the action.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zalletix.Framework.Internationalization;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Configurations;
using Zalletix.Framework.Logging;


namespace Zalletix.GUI.Editor.Dialogs.Events
{
	/// <summary>
	/// ConditionWindow の概要の説明です。
	/// </summary>
	/// <exclude/>
	public class ConditionWindow : System.Windows.Forms.Form
	{
		#region " フィールド"

		/// <summary> 必要なデザイナ変数です。 </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button acceptButton;
		private Zalletix.Model.EditingModelFactory factory;
		/// <summary>
		/// The caller's action object, changed in place rather than returned.
		/// </summary>
		private Zalletix.Model.Events.Action action = null;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.RadioButton switchRadioButton;
		private System.Windows.Forms.TextBox switchNameTextBox;

		#endregion

		#region " コンストラクタ"

		/// <summary>
		/// ConditionWindow の新しいインスタンスを初期化します。
		/// </summary>
		public ConditionWindow(Zalletix.Model.EditingModelFactory factory,Zalletix.Model.Events.Action action)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.factory = factory;
			this.action = action;
		}

		#endregion

		#region " メソッド"

		#region " cancelButton_Click : キャンセルボタンを押した"

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#endregion

		#region " acceptButton_Click : OKボタンを押した"

		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(switchRadioButton.Checked)
				{//スイッチ
					// The condition is "Switch::" + name + "::ON", so a name of door gives
					// "Switch::door::ON". The name is not checked, so empty text gives
					// "Switch::::ON".
					action.Conditions.Add("Switch::"+switchNameTextBox.Text+"::ON");
					this.Close();
				}
			}
			catch (Exception ex)
			{
				// Close is reached only after the add succeeds, so a failure there is logged and
				// leaves the window open.
				Logger.Fatal(ex);
			}
		}
		#endregion
		#endregion

		#region " 以下は、Windows フォーム デザイナで生成されたコードです。 "
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionWindow));
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.switchRadioButton = new System.Windows.Forms.RadioButton();
			this.switchNameTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// acceptButton
			// 
			this.acceptButton.Location = new System.Drawing.Point(477, 387);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 0;
			this.acceptButton.Text = "OK";
			this.acceptButton.UseVisualStyleBackColor = true;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(558, 387);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// switchRadioButton
			// 
			this.switchRadioButton.AutoSize = true;
			this.switchRadioButton.Checked = true;
			this.switchRadioButton.Location = new System.Drawing.Point(12, 12);
			this.switchRadioButton.Name = "switchRadioButton";
			this.switchRadioButton.Size = new System.Drawing.Size(57, 16);
			this.switchRadioButton.TabIndex = 2;
			this.switchRadioButton.TabStop = true;
			this.switchRadioButton.Text = "スイッチ";
			this.switchRadioButton.UseVisualStyleBackColor = true;
			// 
			// switchNameTextBox
			// 
			this.switchNameTextBox.Location = new System.Drawing.Point(75, 11);
			this.switchNameTextBox.Name = "switchNameTextBox";
			this.switchNameTextBox.Size = new System.Drawing.Size(558, 19);
			this.switchNameTextBox.TabIndex = 3;
			// 
			// ConditionWindow
			// 
			this.AcceptButton = this.acceptButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(645, 422);
			this.Controls.Add(this.switchNameTextBox);
			this.Controls.Add(this.switchRadioButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConditionWindow";
			this.Text = "条件の設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
