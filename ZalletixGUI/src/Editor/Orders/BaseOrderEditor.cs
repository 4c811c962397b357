/*
 * Shows a fixed, read-only message window saying the chosen order is not implemented. It has no
 * handlers or state besides its designer-built controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalletix.GUI.Editor.Orders
{
    /// <summary>
    /// まだ実装されていない命令を呼び出した場合のメッセージボックス
    /// </summary>
	public class BaseOrderEditor : System.Windows.Forms.Form
	{
        private System.Windows.Forms.RichTextBox messageText;
        // Required designer variable.
		private System.ComponentModel.Container components = null;

		public BaseOrderEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never created in InitializeComponent, so only base.Dispose does any
			// work here.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.messageText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // messageText
            // 
            this.messageText.Location = new System.Drawing.Point(8, 8);
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.Size = new System.Drawing.Size(280, 72);
            this.messageText.TabIndex = 0;
            this.messageText.Text = "この命令（効果）は未実装です。もしこのメッセージが表示された場合は、開発チーム" +
                "(info@devteam.example)までご連絡ください。";
            // 
            // BaseOrderEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(292, 85);
            this.Controls.Add(this.messageText);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseOrderEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "命令の編集";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
