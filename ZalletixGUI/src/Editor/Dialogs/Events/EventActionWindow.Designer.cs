namespace Zalletix.GUI.Editor.Dialogs.Events
{
    partial class EventActionWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.contentGroup = new System.Windows.Forms.GroupBox();
            this.orderGroup = new System.Windows.Forms.GroupBox();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.orderTree = new System.Windows.Forms.TreeView();
            this.triggerGroup = new System.Windows.Forms.GroupBox();
            this.startComboBox = new System.Windows.Forms.ComboBox();
            this.basicGroup = new System.Windows.Forms.GroupBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameText = new System.Windows.Forms.TextBox();
            this.walkingImageConfigGroup = new Zalletix.GUI.Controls.MaterialConfigGroup();
            this.moveStyleCombo = new System.Windows.Forms.ComboBox();
            this.moveSpeedCombo = new System.Windows.Forms.ComboBox();
            this.moveStyleLabel = new System.Windows.Forms.Label();
            this.moveSpeedLabel = new System.Windows.Forms.Label();
            this.collisionCombo = new System.Windows.Forms.ComboBox();
            this.collisionLabel = new System.Windows.Forms.Label();
            this.startConditionGroup = new System.Windows.Forms.GroupBox();
            this.removeConditionButton = new System.Windows.Forms.Button();
            this.addConditionButton = new System.Windows.Forms.Button();
            this.conditionList = new System.Windows.Forms.ListBox();
            this.contentGroup.SuspendLayout();
            this.orderGroup.SuspendLayout();
            this.triggerGroup.SuspendLayout();
            this.basicGroup.SuspendLayout();
            this.startConditionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentGroup
            // 
            this.contentGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.contentGroup.Controls.Add(this.orderGroup);
            this.contentGroup.Controls.Add(this.triggerGroup);
            this.contentGroup.Location = new System.Drawing.Point(257, 3);
            this.contentGroup.Name = "contentGroup";
            this.contentGroup.Size = new System.Drawing.Size(320, 560);
            this.contentGroup.TabIndex = 10;
            this.contentGroup.TabStop = false;
            this.contentGroup.Text = "イベントの内容（イベント開始方法毎に設定します）";
            // 
            // orderGroup
            // 
            this.orderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.orderGroup.Controls.Add(this.upButton);
            this.orderGroup.Controls.Add(this.downButton);
            this.orderGroup.Controls.Add(this.orderTree);
            this.orderGroup.Location = new System.Drawing.Point(8, 72);
            this.orderGroup.Name = "orderGroup";
            this.orderGroup.Size = new System.Drawing.Size(304, 480);
            this.orderGroup.TabIndex = 19;
            this.orderGroup.TabStop = false;
            this.orderGroup.Text = "命令一覧";
            // 
            // upButton
            // 
            this.upButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upButton.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.upButton.Location = new System.Drawing.Point(273, 18);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(25, 190);
            this.upButton.TabIndex = 1;
            this.upButton.Text = "↑";
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // downButton
            // 
            this.downButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.downButton.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.downButton.Location = new System.Drawing.Point(271, 284);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(25, 190);
            this.downButton.TabIndex = 2;
            this.downButton.Text = "↓";
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // orderTree
            // 
            this.orderTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.orderTree.HideSelection = false;
            this.orderTree.Location = new System.Drawing.Point(8, 18);
            this.orderTree.Name = "orderTree";
            this.orderTree.Size = new System.Drawing.Size(259, 456);
            this.orderTree.TabIndex = 0;
            this.orderTree.DoubleClick += new System.EventHandler(this.orderTree_DoubleClick);
            this.orderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.orderTree_AfterSelect);
            this.orderTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderTree_KeyDown);
            // 
            // triggerGroup
            // 
            this.triggerGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.triggerGroup.Controls.Add(this.startComboBox);
            this.triggerGroup.Location = new System.Drawing.Point(8, 18);
            this.triggerGroup.Name = "triggerGroup";
            this.triggerGroup.Size = new System.Drawing.Size(304, 48);
            this.triggerGroup.TabIndex = 18;
            this.triggerGroup.TabStop = false;
            this.triggerGroup.Text = "イベント開始方法";
            // 
            // startComboBox
            // 
            this.startComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.startComboBox.FormattingEnabled = true;
            this.startComboBox.Items.AddRange(new object[] {
            "はなす／しらべるの実行",
            "主人公キャラがイベントに接触",
            "イベントと重なったとき",
            "自動的に開始（未実装）"});
            this.startComboBox.Location = new System.Drawing.Point(8, 18);
            this.startComboBox.Name = "startComboBox";
            this.startComboBox.Size = new System.Drawing.Size(288, 20);
            this.startComboBox.TabIndex = 1;
            // 
            // basicGroup
            // 
            this.basicGroup.Controls.Add(this.nameLabel);
            this.basicGroup.Controls.Add(this.nameText);
            this.basicGroup.Controls.Add(this.walkingImageConfigGroup);
            this.basicGroup.Controls.Add(this.moveStyleCombo);
            this.basicGroup.Controls.Add(this.moveSpeedCombo);
            this.basicGroup.Controls.Add(this.moveStyleLabel);
            this.basicGroup.Controls.Add(this.moveSpeedLabel);
            this.basicGroup.Controls.Add(this.collisionCombo);
            this.basicGroup.Controls.Add(this.collisionLabel);
            this.basicGroup.Location = new System.Drawing.Point(3, 3);
            this.basicGroup.Name = "basicGroup";
            this.basicGroup.Size = new System.Drawing.Size(248, 184);
            this.basicGroup.TabIndex = 9;
            this.basicGroup.TabStop = false;
            this.basicGroup.Text = "基本設定";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(109, 14);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(59, 12);
            this.nameLabel.TabIndex = 25;
            this.nameLabel.Text = "アクション名";
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(111, 29);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(131, 19);
            this.nameText.TabIndex = 24;
            // 
            // walkingImageConfigGroup
            // 
            this.walkingImageConfigGroup.ConfigMaterial = null;
            this.walkingImageConfigGroup.Factory = null;
            this.walkingImageConfigGroup.LabelName = "歩行画像";
            this.walkingImageConfigGroup.Location = new System.Drawing.Point(9, 14);
            this.walkingImageConfigGroup.Name = "walkingImageConfigGroup";
            this.walkingImageConfigGroup.Size = new System.Drawing.Size(96, 120);
            this.walkingImageConfigGroup.TabIndex = 23;
            this.walkingImageConfigGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.collisionCombo_KeyPress);
            // 
            // moveStyleCombo
            // 
            this.moveStyleCombo.Items.AddRange(new object[] {
            "固定（向きは可変）",
            "固定（向きも固定）",
            "ランダム",
            "主人公を追う",
            "主人公から逃げる"});
            this.moveStyleCombo.Location = new System.Drawing.Point(111, 154);
            this.moveStyleCombo.Name = "moveStyleCombo";
            this.moveStyleCombo.Size = new System.Drawing.Size(131, 20);
            this.moveStyleCombo.TabIndex = 22;
            this.moveStyleCombo.Text = "固定（向きは可変）";
            this.moveStyleCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.collisionCombo_KeyPress);
            // 
            // moveSpeedCombo
            // 
            this.moveSpeedCombo.Items.AddRange(new object[] {
            "遅い",
            "普通",
            "早い"});
            this.moveSpeedCombo.Location = new System.Drawing.Point(111, 110);
            this.moveSpeedCombo.Name = "moveSpeedCombo";
            this.moveSpeedCombo.Size = new System.Drawing.Size(131, 20);
            this.moveSpeedCombo.TabIndex = 21;
            this.moveSpeedCombo.Text = "普通";
            this.moveSpeedCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.collisionCombo_KeyPress);
            // 
            // moveStyleLabel
            // 
            this.moveStyleLabel.Location = new System.Drawing.Point(109, 133);
            this.moveStyleLabel.Name = "moveStyleLabel";
            this.moveStyleLabel.Size = new System.Drawing.Size(56, 18);
            this.moveStyleLabel.TabIndex = 20;
            this.moveStyleLabel.Text = "移動方法";
            // 
            // moveSpeedLabel
            // 
            this.moveSpeedLabel.Location = new System.Drawing.Point(109, 92);
            this.moveSpeedLabel.Name = "moveSpeedLabel";
            this.moveSpeedLabel.Size = new System.Drawing.Size(56, 15);
            this.moveSpeedLabel.TabIndex = 19;
            this.moveSpeedLabel.Text = "移動速度";
            // 
            // collisionCombo
            // 
            this.collisionCombo.Items.AddRange(new object[] {
            "通行可能",
            "通行不能"});
            this.collisionCombo.Location = new System.Drawing.Point(111, 69);
            this.collisionCombo.Name = "collisionCombo";
            this.collisionCombo.Size = new System.Drawing.Size(131, 20);
            this.collisionCombo.TabIndex = 18;
            this.collisionCombo.Text = "通常（地面）";
            this.collisionCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.collisionCombo_KeyPress);
            // 
            // collisionLabel
            // 
            this.collisionLabel.Location = new System.Drawing.Point(109, 51);
            this.collisionLabel.Name = "collisionLabel";
            this.collisionLabel.Size = new System.Drawing.Size(112, 15);
            this.collisionLabel.TabIndex = 17;
            this.collisionLabel.Text = "イベントのあたり判定";
            // 
            // startConditionGroup
            // 
            this.startConditionGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.startConditionGroup.Controls.Add(this.removeConditionButton);
            this.startConditionGroup.Controls.Add(this.addConditionButton);
            this.startConditionGroup.Controls.Add(this.conditionList);
            this.startConditionGroup.Location = new System.Drawing.Point(3, 193);
            this.startConditionGroup.Name = "startConditionGroup";
            this.startConditionGroup.Size = new System.Drawing.Size(248, 370);
            this.startConditionGroup.TabIndex = 11;
            this.startConditionGroup.TabStop = false;
            this.startConditionGroup.Text = "開始条件";
            // 
            // removeConditionButton
            // 
            this.removeConditionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeConditionButton.Location = new System.Drawing.Point(163, 341);
            this.removeConditionButton.Name = "removeConditionButton";
            this.removeConditionButton.Size = new System.Drawing.Size(75, 23);
            this.removeConditionButton.TabIndex = 2;
            this.removeConditionButton.Text = "条件の削除";
            this.removeConditionButton.Click += new System.EventHandler(this.removeConditionButton_Click);
            // 
            // addConditionButton
            // 
            this.addConditionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addConditionButton.Location = new System.Drawing.Point(8, 341);
            this.addConditionButton.Name = "addConditionButton";
            this.addConditionButton.Size = new System.Drawing.Size(144, 23);
            this.addConditionButton.TabIndex = 1;
            this.addConditionButton.Text = "条件の追加";
            this.addConditionButton.Click += new System.EventHandler(this.addConditionButton_Click);
            // 
            // conditionList
            // 
            this.conditionList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.conditionList.ItemHeight = 12;
            this.conditionList.Items.AddRange(new object[] {
            ""});
            this.conditionList.Location = new System.Drawing.Point(8, 16);
            this.conditionList.Name = "conditionList";
            this.conditionList.Size = new System.Drawing.Size(232, 316);
            this.conditionList.TabIndex = 0;
            // 
            // EventActionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 566);
            this.CloseButton = false;
            this.Controls.Add(this.startConditionGroup);
            this.Controls.Add(this.contentGroup);
            this.Controls.Add(this.basicGroup);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "EventActionWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "イベント";
            this.Text = "イベント";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EventActionWindow_FormClosed);
            this.contentGroup.ResumeLayout(false);
            this.orderGroup.ResumeLayout(false);
            this.triggerGroup.ResumeLayout(false);
            this.basicGroup.ResumeLayout(false);
            this.basicGroup.PerformLayout();
            this.startConditionGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox contentGroup;
        private System.Windows.Forms.GroupBox orderGroup;
        private System.Windows.Forms.GroupBox triggerGroup;
        private System.Windows.Forms.GroupBox basicGroup;
        private System.Windows.Forms.ComboBox moveStyleCombo;
        private System.Windows.Forms.ComboBox moveSpeedCombo;
        private System.Windows.Forms.Label moveStyleLabel;
        private System.Windows.Forms.Label moveSpeedLabel;
        private System.Windows.Forms.ComboBox collisionCombo;
        private System.Windows.Forms.Label collisionLabel;
        private System.Windows.Forms.GroupBox startConditionGroup;
        private System.Windows.Forms.Button removeConditionButton;
        private System.Windows.Forms.Button addConditionButton;
        private System.Windows.Forms.ListBox conditionList;
        private System.Windows.Forms.TreeView orderTree;
        private System.Windows.Forms.ComboBox startComboBox;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.Button downButton;
        private Zalletix.GUI.Controls.MaterialConfigGroup walkingImageConfigGroup;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameText;
    }
}
