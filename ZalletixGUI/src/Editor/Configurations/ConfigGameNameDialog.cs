/*
 * A fixed-size modal dialog asks for a game name and holds the answer in the public GameName
 * field. OK stores the typed text and closes only when the name passes the check. Every other way
 * of closing, such as Cancel, Escape or the title-bar button, ends with GameName cleared, so the
 * field holds a name only after an OK close.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Zalletix.GUI.Editor.Configurations
{
	/// <exclude/>
	public class ConfigGameNameDialog : System.Windows.Forms.Form
	{
		#region " フィールド"

		/// <summary> 必要なデザイナ変数です。 </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox gameText;
		private System.Windows.Forms.Label gameLabel;
		public string GameName = "NewGame";//返すことのできるゲーム名 "NewGame" が初期値

		#endregion

		#region " コンストラクタ"
		/// <summary>
		/// GameNameDialog の新しいインスタンスを初期化します。
		/// </summary>
		public ConfigGameNameDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//前回（デフォルト初期値は"NewGame"）の値を表示
			this.gameText.Text = this.GameName;
		}
		#endregion
	  
		#region " メソッド"

		#region " okButton_Click"
		private void okButton_Click(object sender, System.EventArgs e)
        {
			// GameName takes the typed text before the check, so it holds a rejected name while
			// the dialog stays open. A name must be the half-width letters and digits that the label
			// asks for.
			GameName = gameText.Text;
			//設定できない名前が入力された場合
			if(!Regex.IsMatch(GameName, "^[0-9A-Za-z]+$") || GameName.ToUpper().Equals("DEFAULT") || GameName.ToUpper().Equals("LOGS") || GameName.ToUpper().Equals("CONFIG"))
			{
				// Reached also for empty text, since the pattern needs at least one character, and
				// for the reserved words in any letter case: "Logs" upper-cases to "LOGS" and is
				// refused. Returning without a DialogResult keeps the dialog open for another try.
				MessageBox.Show(this,"この名前を設定することはできません。","Zalletix",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// DialogResult is set before Close so that OnFormClosed sees OK and leaves GameName as
			// typed.
			DialogResult = DialogResult.OK;
			Close();
		}
		#endregion

		/// <summary>
		/// Closed other than by OK, by the window's own close button too, the dialog is cancelled.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				GameName = "";
			base.OnFormClosed(e);
		}

		#region " cancelButton_Click"
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			GameName = "";
			Close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigGameNameDialog));
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.gameText = new System.Windows.Forms.TextBox();
			this.gameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okButton.Location = new System.Drawing.Point(156, 61);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(237, 61);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// gameText
			// 
			this.gameText.Location = new System.Drawing.Point(14, 36);
			this.gameText.MaxLength = 16;
			this.gameText.Name = "gameText";
			this.gameText.Size = new System.Drawing.Size(288, 19);
			this.gameText.TabIndex = 2;
			// 
			// gameLabel
			// 
			this.gameLabel.AutoSize = true;
			this.gameLabel.Location = new System.Drawing.Point(12, 9);
			this.gameLabel.Name = "gameLabel";
			this.gameLabel.Size = new System.Drawing.Size(164, 24);
			this.gameLabel.TabIndex = 3;
			this.gameLabel.Text = "ここにゲーム名を記述してください。\r\n（半角英数、16文字以内）";
			// 
			// ConfigGameNameDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(314, 85);
			this.Controls.Add(this.gameLabel);
			this.Controls.Add(this.gameText);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigGameNameDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ゲーム名の設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
