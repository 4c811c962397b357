namespace Zalletix.GUI.Editor.Dialogs.Dialogs
{
    partial class MapConfigDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameText = new System.Windows.Forms.TextBox();
            this.maptypeGroup = new System.Windows.Forms.GroupBox();
            this.rectTypeRadioButton = new System.Windows.Forms.RadioButton();
            this.circleTypeRadioButton = new System.Windows.Forms.RadioButton();
            this.configMapChipGroup = new System.Windows.Forms.GroupBox();
            this.mapchip5ComboBox = new System.Windows.Forms.ComboBox();
            this.mapchip4ComboBox = new System.Windows.Forms.ComboBox();
            this.mapchip3ComboBox = new System.Windows.Forms.ComboBox();
            this.mapchip2ComboBox = new System.Windows.Forms.ComboBox();
            this.mapchip1ComboBox = new System.Windows.Forms.ComboBox();
            this.basicConfigGroup = new System.Windows.Forms.GroupBox();
            this.mapSizeGroup = new System.Windows.Forms.GroupBox();
            this.ysizeComboBox = new System.Windows.Forms.ComboBox();
            this.xsizeComboBox = new System.Windows.Forms.ComboBox();
            this.ysizeLabel = new System.Windows.Forms.Label();
            this.xsizeLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.maptypeGroup.SuspendLayout();
            this.configMapChipGroup.SuspendLayout();
            this.basicConfigGroup.SuspendLayout();
            this.mapSizeGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(6, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(42, 12);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "マップ名";
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(54, 12);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(140, 19);
            this.nameText.TabIndex = 1;
            // 
            // maptypeGroup
            // 
            this.maptypeGroup.Controls.Add(this.rectTypeRadioButton);
            this.maptypeGroup.Controls.Add(this.circleTypeRadioButton);
            this.maptypeGroup.Location = new System.Drawing.Point(8, 122);
            this.maptypeGroup.Name = "maptypeGroup";
            this.maptypeGroup.Size = new System.Drawing.Size(186, 65);
            this.maptypeGroup.TabIndex = 2;
            this.maptypeGroup.TabStop = false;
            this.maptypeGroup.Text = "マップのタイプ";
            // 
            // rectTypeRadioButton
            // 
            this.rectTypeRadioButton.AutoSize = true;
            this.rectTypeRadioButton.Checked = true;
            this.rectTypeRadioButton.Location = new System.Drawing.Point(6, 40);
            this.rectTypeRadioButton.Name = "rectTypeRadioButton";
            this.rectTypeRadioButton.Size = new System.Drawing.Size(72, 16);
            this.rectTypeRadioButton.TabIndex = 1;
            this.rectTypeRadioButton.TabStop = true;
            this.rectTypeRadioButton.Text = "箱状マップ";
            this.rectTypeRadioButton.UseVisualStyleBackColor = true;
            // 
            // circleTypeRadioButton
            // 
            this.circleTypeRadioButton.AutoSize = true;
            this.circleTypeRadioButton.Location = new System.Drawing.Point(6, 18);
            this.circleTypeRadioButton.Name = "circleTypeRadioButton";
            this.circleTypeRadioButton.Size = new System.Drawing.Size(72, 16);
            this.circleTypeRadioButton.TabIndex = 0;
            this.circleTypeRadioButton.Text = "環状マップ";
            this.circleTypeRadioButton.UseVisualStyleBackColor = true;
            // 
            // configMapChipGroup
            // 
            this.configMapChipGroup.Controls.Add(this.mapchip5ComboBox);
            this.configMapChipGroup.Controls.Add(this.mapchip4ComboBox);
            this.configMapChipGroup.Controls.Add(this.mapchip3ComboBox);
            this.configMapChipGroup.Controls.Add(this.mapchip2ComboBox);
            this.configMapChipGroup.Controls.Add(this.mapchip1ComboBox);
            this.configMapChipGroup.Location = new System.Drawing.Point(218, 12);
            this.configMapChipGroup.Name = "configMapChipGroup";
            this.configMapChipGroup.Size = new System.Drawing.Size(275, 154);
            this.configMapChipGroup.TabIndex = 3;
            this.configMapChipGroup.TabStop = false;
            this.configMapChipGroup.Text = "マップチップの設定";
            // 
            // mapchip5ComboBox
            // 
            this.mapchip5ComboBox.Enabled = false;
            this.mapchip5ComboBox.FormattingEnabled = true;
            this.mapchip5ComboBox.Location = new System.Drawing.Point(6, 122);
            this.mapchip5ComboBox.Name = "mapchip5ComboBox";
            this.mapchip5ComboBox.Size = new System.Drawing.Size(263, 20);
            this.mapchip5ComboBox.TabIndex = 4;
            // 
            // mapchip4ComboBox
            // 
            this.mapchip4ComboBox.Enabled = false;
            this.mapchip4ComboBox.FormattingEnabled = true;
            this.mapchip4ComboBox.Location = new System.Drawing.Point(6, 96);
            this.mapchip4ComboBox.Name = "mapchip4ComboBox";
            this.mapchip4ComboBox.Size = new System.Drawing.Size(263, 20);
            this.mapchip4ComboBox.TabIndex = 3;
            // 
            // mapchip3ComboBox
            // 
            this.mapchip3ComboBox.Enabled = false;
            this.mapchip3ComboBox.FormattingEnabled = true;
            this.mapchip3ComboBox.Location = new System.Drawing.Point(6, 70);
            this.mapchip3ComboBox.Name = "mapchip3ComboBox";
            this.mapchip3ComboBox.Size = new System.Drawing.Size(263, 20);
            this.mapchip3ComboBox.TabIndex = 2;
            // 
            // mapchip2ComboBox
            // 
            this.mapchip2ComboBox.Enabled = false;
            this.mapchip2ComboBox.FormattingEnabled = true;
            this.mapchip2ComboBox.Location = new System.Drawing.Point(6, 44);
            this.mapchip2ComboBox.Name = "mapchip2ComboBox";
            this.mapchip2ComboBox.Size = new System.Drawing.Size(263, 20);
            this.mapchip2ComboBox.TabIndex = 1;
            // 
            // mapchip1ComboBox
            // 
            this.mapchip1ComboBox.Enabled = false;
            this.mapchip1ComboBox.FormattingEnabled = true;
            this.mapchip1ComboBox.Location = new System.Drawing.Point(6, 18);
            this.mapchip1ComboBox.Name = "mapchip1ComboBox";
            this.mapchip1ComboBox.Size = new System.Drawing.Size(263, 20);
            this.mapchip1ComboBox.TabIndex = 0;
            // 
            // basicConfigGroup
            // 
            this.basicConfigGroup.Controls.Add(this.mapSizeGroup);
            this.basicConfigGroup.Controls.Add(this.nameLabel);
            this.basicConfigGroup.Controls.Add(this.maptypeGroup);
            this.basicConfigGroup.Controls.Add(this.nameText);
            this.basicConfigGroup.Location = new System.Drawing.Point(12, 12);
            this.basicConfigGroup.Name = "basicConfigGroup";
            this.basicConfigGroup.Size = new System.Drawing.Size(200, 198);
            this.basicConfigGroup.TabIndex = 4;
            this.basicConfigGroup.TabStop = false;
            this.basicConfigGroup.Text = "基本設定";
            // 
            // mapSizeGroup
            // 
            this.mapSizeGroup.Controls.Add(this.ysizeComboBox);
            this.mapSizeGroup.Controls.Add(this.xsizeComboBox);
            this.mapSizeGroup.Controls.Add(this.ysizeLabel);
            this.mapSizeGroup.Controls.Add(this.xsizeLabel);
            this.mapSizeGroup.Location = new System.Drawing.Point(8, 37);
            this.mapSizeGroup.Name = "mapSizeGroup";
            this.mapSizeGroup.Size = new System.Drawing.Size(186, 79);
            this.mapSizeGroup.TabIndex = 3;
            this.mapSizeGroup.TabStop = false;
            this.mapSizeGroup.Text = "マップサイズの設定";
            // 
            // ysizeComboBox
            // 
            this.ysizeComboBox.FormattingEnabled = true;
            this.ysizeComboBox.Items.AddRange(new object[] {
            "32",
            "64",
            "96",
            "128",
            "256",
            "512",
            "1024"});
            this.ysizeComboBox.Location = new System.Drawing.Point(26, 46);
            this.ysizeComboBox.Name = "ysizeComboBox";
            this.ysizeComboBox.Size = new System.Drawing.Size(154, 20);
            this.ysizeComboBox.TabIndex = 3;
            this.ysizeComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.xsizeComboBox_KeyPress);
            // 
            // xsizeComboBox
            // 
            this.xsizeComboBox.FormattingEnabled = true;
            this.xsizeComboBox.Items.AddRange(new object[] {
            "32",
            "64",
            "96",
            "128",
            "256",
            "512",
            "1024"});
            this.xsizeComboBox.Location = new System.Drawing.Point(26, 20);
            this.xsizeComboBox.Name = "xsizeComboBox";
            this.xsizeComboBox.Size = new System.Drawing.Size(154, 20);
            this.xsizeComboBox.TabIndex = 2;
            this.xsizeComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.xsizeComboBox_KeyPress);
            // 
            // ysizeLabel
            // 
            this.ysizeLabel.AutoSize = true;
            this.ysizeLabel.Location = new System.Drawing.Point(6, 46);
            this.ysizeLabel.Name = "ysizeLabel";
            this.ysizeLabel.Size = new System.Drawing.Size(14, 12);
            this.ysizeLabel.TabIndex = 1;
            this.ysizeLabel.Text = "Y:";
            // 
            // xsizeLabel
            // 
            this.xsizeLabel.AutoSize = true;
            this.xsizeLabel.Location = new System.Drawing.Point(6, 20);
            this.xsizeLabel.Name = "xsizeLabel";
            this.xsizeLabel.Size = new System.Drawing.Size(14, 12);
            this.xsizeLabel.TabIndex = 0;
            this.xsizeLabel.Text = "X:";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(337, 187);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(418, 187);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // MapConfigDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(503, 223);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.basicConfigGroup);
            this.Controls.Add(this.configMapChipGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapConfigDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "マップの設定";
            this.maptypeGroup.ResumeLayout(false);
            this.maptypeGroup.PerformLayout();
            this.configMapChipGroup.ResumeLayout(false);
            this.basicConfigGroup.ResumeLayout(false);
            this.basicConfigGroup.PerformLayout();
            this.mapSizeGroup.ResumeLayout(false);
            this.mapSizeGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameText;
        private System.Windows.Forms.GroupBox maptypeGroup;
        private System.Windows.Forms.RadioButton rectTypeRadioButton;
        private System.Windows.Forms.RadioButton circleTypeRadioButton;
        private System.Windows.Forms.GroupBox configMapChipGroup;
        private System.Windows.Forms.ComboBox mapchip5ComboBox;
        private System.Windows.Forms.ComboBox mapchip4ComboBox;
        private System.Windows.Forms.ComboBox mapchip3ComboBox;
        private System.Windows.Forms.ComboBox mapchip2ComboBox;
        private System.Windows.Forms.ComboBox mapchip1ComboBox;
        private System.Windows.Forms.GroupBox basicConfigGroup;
        private System.Windows.Forms.GroupBox mapSizeGroup;
        private System.Windows.Forms.ComboBox xsizeComboBox;
        private System.Windows.Forms.Label ysizeLabel;
        private System.Windows.Forms.Label xsizeLabel;
        private System.Windows.Forms.ComboBox ysizeComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
