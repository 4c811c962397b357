using System.Windows.Forms;

namespace Zalletix.GUI.Editor
{
    partial class TestPlayWindow
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestPlayWindow));
            this.viewPanel = new System.Windows.Forms.Panel();
            this.mainTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // viewPanel
            // 
            this.viewPanel.Location = new System.Drawing.Point(2, 2);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(640, 480);
            this.viewPanel.TabIndex = 0;
            this.viewPanel.TabStop = true;
            this.viewPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.viewPanel_MouseDown);
            this.viewPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewPanel_MouseUp);
            // 
            // mainTimer
            // 
            this.mainTimer.Enabled = true;
            this.mainTimer.Interval = 16;
            this.mainTimer.Tick += new System.EventHandler(this.mainTimer_Tick);
            // 
            // TestPlayWindow
            // 
            this.ClientSize = new System.Drawing.Size(645, 484);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.viewPanel);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(653, 518);
            this.Name = "TestPlayWindow";
            this.ShowInTaskbar = false;
            this.TabText = "テストプレー";
            this.Text = "テストプレー";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TestPlayWindow_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TestPlayWindow_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel viewPanel;
        private System.Windows.Forms.Timer mainTimer;
    }
}
