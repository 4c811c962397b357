/*
 * Edits one spell (Magic) taken from an EditedEntity, in a docked document window. The constructor
 * snapshots the spell, fills the form from it and binds three picture boxes to its images through
 * a BindingSource. Effects and images are written into the spell as soon as the user adds, removes
 * or picks them. Name, MP cost, effect turns, target, usability flags and profile are written only
 * when OK parses both numbers. Cancel puts the snapshot back and closes the window, and most
 * handlers log exceptions instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Processable.Orders;
using Zalletix.Model.Processable.Attributes;
using Zalletix.GUI.Helpers;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Dialog;

namespace Zalletix.GUI.Editor.Dialogs
{
    /// <summary>
    /// 魔法エディタ。
    /// </summary>
    public class MagicEditor : DockContent
    {
        /// <summary>　≪基本魔法設定≫　</summary>
        private GroupBox basicMagicGroup;
        private TextBox nameTextBox;
        private Label nameLabel;
        /// <summary>　≪使用可能箇所≫　</summary> 
        private GroupBox usableGroup;
        private CheckBox canUseOnBattleCheckBox;
        private CheckBox canUseOnFieldCheckBox;
        private Label effectTurnLabel;
        private Label costMPLabel;
        private TextBox costMPTextBox;
        /// <summary>　≪画像設定≫　</summary>
        private GroupBox configImageGroup;
        private Button cancelButton;
        private Button acceptButton;
        private GroupBox effectGroup;
        private ComboBox useTargetComboBox;
        private Label useTargetLabel;
        private System.ComponentModel.IContainer components;
        /// <summary> このエディタの編集対象のゲーム。 </summary>
        private Game game;
        /// <summary>
        /// Supplies the current game, and is handed to the order selector, the order editors and
        /// the material dialogs so they all work on the same game.
        /// </summary>
        private EditingModelFactory factory;
        /// <summary>　このエディタの編集対象の魔法。　</summary>
        private Magic magic;
        private Zalletix.GUI.Model.EditedEntity editedEntity;
        private TextBox effectTurnText;
        private ListView effectList;
        private Button removeEffectButton;
        private Button addEffectButton;
        private BindingSource magicBindingSource;
        /// <summary>　≪表示画像設定≫　</summary>
        private GroupBox faceImageGroup;
        private Button faceImageButton;
        private PictureBox faceImagePictureBox;
        /// <summary>　≪戦闘画面時アニメ設定≫　</summary>
        private GroupBox battleImageGroup;
        private Button battleImageButton;
        private PictureBox battleImagePictureBox;
        /// <summary>　≪効果画面時アニメ設定≫　</summary>
        private GroupBox effectImageGroup;
        private Button effectImageButton;
        private PictureBox effectImagePictureBox;
        private GroupBox profileGroup;
        private RichTextBox profileText;
                #region dispose and initialize
        /// <summary> クリーンアップ処理 </summary>
        protected override void Dispose(bool disposing)
        {
            // The BindingSource was created with this container, so disposing components also
            // disposes magicBindingSource.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Clone of the spell taken in the constructor, which cancelButton_Click copies back into
        /// the spell with Assign.
        /// </summary>
        private Zalletix.Model.Casts.Magic oldMagic;
        /// <summary>
        /// The spell's effects when the editor opened; the snapshot shares the spell's list.
        /// </summary>
        private System.Collections.ArrayList oldEffects;
        public MagicEditor(Zalletix.GUI.Model.EditedEntity editedEntity, EditingModelFactory factory, Zalletix.Framework.Commands.Dispatcher dispatcher)
        {
            InitializeComponent();
            try
            {
                // The combo box must be filled before SelectedIndex is set from magic.UseTarget
                // below, because setting an index with no matching item throws
                // ArgumentOutOfRangeException, which the catch then logs.
                CommonEditHelper.SetTargetToComboBox(this.useTargetComboBox);
                this.game = factory.CurrentGame;
                this.factory = factory;
                this.editedEntity = editedEntity;
                // If Editable is not a Magic, the as-cast gives null and Clone throws
                // NullReferenceException. The catch logs it and the fields keep the designer's
                // sample text such as 魔法1, 5 and 20.
                this.magic = this.editedEntity.Editable as Magic;
                this.oldMagic = (Magic)magic.Clone();
                // The ArrayList constructor copies the element references into a separate list, so
                // later adds and removes on magic.UseEffects leave this snapshot unchanged.
                // Changes made inside an Order object are seen through both lists.
                this.oldEffects = new System.Collections.ArrayList(magic.UseEffects);
                // The picture boxes show the images of this spell through the binding source.
                this.magicBindingSource.Add(magic);

                nameTextBox.Text = magic.Name;
                costMPTextBox.Text = magic.CostMP.ToString();
                effectTurnText.Text = magic.EffectTurnNumber.ToString();
                // UseTarget is kept as a position in the combo box's item list, and
                // acceptButton_Click writes SelectedIndex back the same way.
                useTargetComboBox.SelectedIndex = magic.UseTarget;
                canUseOnFieldCheckBox.Checked = magic.CanUseOnField;
                canUseOnBattleCheckBox.Checked = magic.CanUseOnBattle;
                profileText.Text = magic.Profile;
                CommonListViewDesigner.AddAllItems(effectList, magic.UseEffects, 14);
            }
            catch (Exception e)
            {
                Logger.Fatal(e.ToString());
            }
        }
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.basicMagicGroup = new System.Windows.Forms.GroupBox();
            this.profileGroup = new System.Windows.Forms.GroupBox();
            this.profileText = new System.Windows.Forms.RichTextBox();
            this.useTargetComboBox = new System.Windows.Forms.ComboBox();
            this.useTargetLabel = new System.Windows.Forms.Label();
            this.costMPTextBox = new System.Windows.Forms.TextBox();
            this.costMPLabel = new System.Windows.Forms.Label();
            this.effectTurnText = new System.Windows.Forms.TextBox();
            this.effectTurnLabel = new System.Windows.Forms.Label();
            this.usableGroup = new System.Windows.Forms.GroupBox();
            this.canUseOnBattleCheckBox = new System.Windows.Forms.CheckBox();
            this.canUseOnFieldCheckBox = new System.Windows.Forms.CheckBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.configImageGroup = new System.Windows.Forms.GroupBox();
            this.effectImageGroup = new System.Windows.Forms.GroupBox();
            this.effectImageButton = new System.Windows.Forms.Button();
            this.effectImagePictureBox = new System.Windows.Forms.PictureBox();
            this.battleImageGroup = new System.Windows.Forms.GroupBox();
            this.battleImageButton = new System.Windows.Forms.Button();
            this.battleImagePictureBox = new System.Windows.Forms.PictureBox();
            this.faceImageGroup = new System.Windows.Forms.GroupBox();
            this.faceImageButton = new System.Windows.Forms.Button();
            this.faceImagePictureBox = new System.Windows.Forms.PictureBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.effectGroup = new System.Windows.Forms.GroupBox();
            this.effectList = new System.Windows.Forms.ListView();
            this.removeEffectButton = new System.Windows.Forms.Button();
            this.addEffectButton = new System.Windows.Forms.Button();
            this.magicBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.basicMagicGroup.SuspendLayout();
            this.profileGroup.SuspendLayout();
            this.usableGroup.SuspendLayout();
            this.configImageGroup.SuspendLayout();
            this.effectImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.effectImagePictureBox)).BeginInit();
            this.battleImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.battleImagePictureBox)).BeginInit();
            this.faceImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.faceImagePictureBox)).BeginInit();
            this.effectGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.magicBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // basicMagicGroup
            // 
            this.basicMagicGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.basicMagicGroup.Controls.Add(this.profileGroup);
            this.basicMagicGroup.Controls.Add(this.useTargetComboBox);
            this.basicMagicGroup.Controls.Add(this.useTargetLabel);
            this.basicMagicGroup.Controls.Add(this.costMPTextBox);
            this.basicMagicGroup.Controls.Add(this.costMPLabel);
            this.basicMagicGroup.Controls.Add(this.effectTurnText);
            this.basicMagicGroup.Controls.Add(this.effectTurnLabel);
            this.basicMagicGroup.Controls.Add(this.usableGroup);
            this.basicMagicGroup.Controls.Add(this.nameTextBox);
            this.basicMagicGroup.Controls.Add(this.nameLabel);
            this.basicMagicGroup.Location = new System.Drawing.Point(8, 8);
            this.basicMagicGroup.Name = "basicMagicGroup";
            this.basicMagicGroup.Size = new System.Drawing.Size(296, 440);
            this.basicMagicGroup.TabIndex = 19;
            this.basicMagicGroup.TabStop = false;
            this.basicMagicGroup.Text = "魔法の基本設定";
            // 
            // profileGroup
            // 
            this.profileGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.profileGroup.Controls.Add(this.profileText);
            this.profileGroup.Location = new System.Drawing.Point(8, 200);
            this.profileGroup.Name = "profileGroup";
            this.profileGroup.Size = new System.Drawing.Size(280, 232);
            this.profileGroup.TabIndex = 27;
            this.profileGroup.TabStop = false;
            this.profileGroup.Text = "魔法のプロフィール（ゲーム中非表示）";
            // 
            // profileText
            // 
            this.profileText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.profileText.Location = new System.Drawing.Point(8, 16);
            this.profileText.Name = "profileText";
            this.profileText.Size = new System.Drawing.Size(264, 208);
            this.profileText.TabIndex = 28;
            this.profileText.Text = "";
            // 
            // useTargetComboBox
            // 
            this.useTargetComboBox.Location = new System.Drawing.Point(80, 88);
            this.useTargetComboBox.Name = "useTargetComboBox";
            this.useTargetComboBox.Size = new System.Drawing.Size(104, 20);
            this.useTargetComboBox.TabIndex = 23;
            this.useTargetComboBox.Text = "敵単体";
            // 
            // useTargetLabel
            // 
            this.useTargetLabel.Location = new System.Drawing.Point(8, 88);
            this.useTargetLabel.Name = "useTargetLabel";
            this.useTargetLabel.Size = new System.Drawing.Size(72, 23);
            this.useTargetLabel.TabIndex = 24;
            this.useTargetLabel.Text = "効果対象";
            // 
            // costMPTextBox
            // 
            this.costMPTextBox.Location = new System.Drawing.Point(72, 40);
            this.costMPTextBox.Name = "costMPTextBox";
            this.costMPTextBox.Size = new System.Drawing.Size(100, 19);
            this.costMPTextBox.TabIndex = 22;
            this.costMPTextBox.Text = "5";
            // 
            // costMPLabel
            // 
            this.costMPLabel.Location = new System.Drawing.Point(8, 40);
            this.costMPLabel.Name = "costMPLabel";
            this.costMPLabel.Size = new System.Drawing.Size(56, 23);
            this.costMPLabel.TabIndex = 21;
            this.costMPLabel.Text = "消費 MP";
            // 
            // effectTurnText
            // 
            this.effectTurnText.Location = new System.Drawing.Point(184, 64);
            this.effectTurnText.Name = "effectTurnText";
            this.effectTurnText.Size = new System.Drawing.Size(48, 19);
            this.effectTurnText.TabIndex = 20;
            this.effectTurnText.Text = "20";
            // 
            // effectTurnLabel
            // 
            this.effectTurnLabel.Location = new System.Drawing.Point(8, 64);
            this.effectTurnLabel.Name = "effectTurnLabel";
            this.effectTurnLabel.Size = new System.Drawing.Size(176, 23);
            this.effectTurnLabel.TabIndex = 19;
            this.effectTurnLabel.Text = "効果ターン数（戦闘中のみ有効）";
            // 
            // usableGroup
            // 
            this.usableGroup.Controls.Add(this.canUseOnBattleCheckBox);
            this.usableGroup.Controls.Add(this.canUseOnFieldCheckBox);
            this.usableGroup.Location = new System.Drawing.Point(8, 120);
            this.usableGroup.Name = "usableGroup";
            this.usableGroup.Size = new System.Drawing.Size(216, 72);
            this.usableGroup.TabIndex = 14;
            this.usableGroup.TabStop = false;
            this.usableGroup.Text = "使用可能箇所";
            // 
            // canUseOnBattleCheckBox
            // 
            this.canUseOnBattleCheckBox.Checked = true;
            this.canUseOnBattleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.canUseOnBattleCheckBox.Location = new System.Drawing.Point(8, 40);
            this.canUseOnBattleCheckBox.Name = "canUseOnBattleCheckBox";
            this.canUseOnBattleCheckBox.Size = new System.Drawing.Size(104, 24);
            this.canUseOnBattleCheckBox.TabIndex = 1;
            this.canUseOnBattleCheckBox.Text = "戦闘中";
            // 
            // canUseOnFieldCheckBox
            // 
            this.canUseOnFieldCheckBox.Checked = true;
            this.canUseOnFieldCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.canUseOnFieldCheckBox.Location = new System.Drawing.Point(8, 16);
            this.canUseOnFieldCheckBox.Name = "canUseOnFieldCheckBox";
            this.canUseOnFieldCheckBox.Size = new System.Drawing.Size(104, 24);
            this.canUseOnFieldCheckBox.TabIndex = 0;
            this.canUseOnFieldCheckBox.Text = "フィールド上";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(72, 16);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(160, 19);
            this.nameTextBox.TabIndex = 3;
            this.nameTextBox.Text = "魔法1";
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(8, 16);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(48, 23);
            this.nameLabel.TabIndex = 2;
            this.nameLabel.Text = "名前";
            // 
            // configImageGroup
            // 
            this.configImageGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.configImageGroup.Controls.Add(this.effectImageGroup);
            this.configImageGroup.Controls.Add(this.battleImageGroup);
            this.configImageGroup.Controls.Add(this.faceImageGroup);
            this.configImageGroup.Location = new System.Drawing.Point(552, 8);
            this.configImageGroup.Name = "configImageGroup";
            this.configImageGroup.Size = new System.Drawing.Size(112, 400);
            this.configImageGroup.TabIndex = 24;
            this.configImageGroup.TabStop = false;
            this.configImageGroup.Text = "画像の設定";
            // 
            // effectImageGroup
            // 
            this.effectImageGroup.Controls.Add(this.effectImageButton);
            this.effectImageGroup.Controls.Add(this.effectImagePictureBox);
            this.effectImageGroup.Location = new System.Drawing.Point(6, 264);
            this.effectImageGroup.Name = "effectImageGroup";
            this.effectImageGroup.Size = new System.Drawing.Size(100, 116);
            this.effectImageGroup.TabIndex = 7;
            this.effectImageGroup.TabStop = false;
            this.effectImageGroup.Text = "効果アニメ";
            // 
            // effectImageButton
            // 
            this.effectImageButton.Location = new System.Drawing.Point(19, 88);
            this.effectImageButton.Name = "effectImageButton";
            this.effectImageButton.Size = new System.Drawing.Size(64, 23);
            this.effectImageButton.TabIndex = 2;
            this.effectImageButton.Text = "設定";
            this.effectImageButton.UseVisualStyleBackColor = true;
            this.effectImageButton.Click += new System.EventHandler(this.effectImageButton_Click);
            // 
            // effectImagePictureBox
            // 
            this.effectImagePictureBox.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.magicBindingSource, "EffectImage.ImageData", true));
            this.effectImagePictureBox.Location = new System.Drawing.Point(19, 18);
            this.effectImagePictureBox.Name = "effectImagePictureBox";
            this.effectImagePictureBox.Size = new System.Drawing.Size(64, 64);
            this.effectImagePictureBox.TabIndex = 1;
            this.effectImagePictureBox.TabStop = false;
            // 
            // battleImageGroup
            // 
            this.battleImageGroup.Controls.Add(this.battleImageButton);
            this.battleImageGroup.Controls.Add(this.battleImagePictureBox);
            this.battleImageGroup.Location = new System.Drawing.Point(6, 142);
            this.battleImageGroup.Name = "battleImageGroup";
            this.battleImageGroup.Size = new System.Drawing.Size(100, 116);
            this.battleImageGroup.TabIndex = 6;
            this.battleImageGroup.TabStop = false;
            this.battleImageGroup.Text = "戦闘時アニメ";
            // 
            // battleImageButton
            // 
            this.battleImageButton.Location = new System.Drawing.Point(19, 88);
            this.battleImageButton.Name = "battleImageButton";
            this.battleImageButton.Size = new System.Drawing.Size(64, 23);
            this.battleImageButton.TabIndex = 2;
            this.battleImageButton.Text = "設定";
            this.battleImageButton.UseVisualStyleBackColor = true;
            this.battleImageButton.Click += new System.EventHandler(this.battleImageButton_Click);
            // 
            // battleImagePictureBox
            // 
            this.battleImagePictureBox.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.magicBindingSource, "BattleImage.ImageData", true));
            this.battleImagePictureBox.Location = new System.Drawing.Point(19, 18);
            this.battleImagePictureBox.Name = "battleImagePictureBox";
            this.battleImagePictureBox.Size = new System.Drawing.Size(64, 64);
            this.battleImagePictureBox.TabIndex = 1;
            this.battleImagePictureBox.TabStop = false;
            // 
            // faceImageGroup
            // 
            this.faceImageGroup.Controls.Add(this.faceImageButton);
            this.faceImageGroup.Controls.Add(this.faceImagePictureBox);
            this.faceImageGroup.Location = new System.Drawing.Point(6, 18);
            this.faceImageGroup.Name = "faceImageGroup";
            this.faceImageGroup.Size = new System.Drawing.Size(100, 116);
            this.faceImageGroup.TabIndex = 5;
            this.faceImageGroup.TabStop = false;
            this.faceImageGroup.Text = "表示画像";
            // 
            // faceImageButton
            // 
            this.faceImageButton.Location = new System.Drawing.Point(19, 88);
            this.faceImageButton.Name = "faceImageButton";
            this.faceImageButton.Size = new System.Drawing.Size(64, 23);
            this.faceImageButton.TabIndex = 2;
            this.faceImageButton.Text = "設定";
            this.faceImageButton.UseVisualStyleBackColor = true;
            this.faceImageButton.Click += new System.EventHandler(this.faceImageButton_Click);
            // 
            // faceImagePictureBox
            // 
            this.faceImagePictureBox.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.magicBindingSource, "FaceImage.ImageData", true));
            this.faceImagePictureBox.Location = new System.Drawing.Point(19, 18);
            this.faceImagePictureBox.Name = "faceImagePictureBox";
            this.faceImagePictureBox.Size = new System.Drawing.Size(64, 64);
            this.faceImagePictureBox.TabIndex = 1;
            this.faceImagePictureBox.TabStop = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(572, 418);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 23);
            this.cancelButton.TabIndex = 26;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(478, 417);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(88, 23);
            this.acceptButton.TabIndex = 25;
            this.acceptButton.Text = "OK";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // effectGroup
            // 
            this.effectGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.effectGroup.Controls.Add(this.effectList);
            this.effectGroup.Controls.Add(this.removeEffectButton);
            this.effectGroup.Controls.Add(this.addEffectButton);
            this.effectGroup.Location = new System.Drawing.Point(312, 8);
            this.effectGroup.Name = "effectGroup";
            this.effectGroup.Size = new System.Drawing.Size(232, 400);
            this.effectGroup.TabIndex = 27;
            this.effectGroup.TabStop = false;
            this.effectGroup.Text = "魔法効果";
            // 
            // effectList
            // 
            this.effectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.effectList.Location = new System.Drawing.Point(8, 16);
            this.effectList.MultiSelect = false;
            this.effectList.Name = "effectList";
            this.effectList.Size = new System.Drawing.Size(216, 344);
            this.effectList.TabIndex = 3;
            this.effectList.UseCompatibleStateImageBehavior = false;
            this.effectList.View = System.Windows.Forms.View.List;
            this.effectList.DoubleClick += new System.EventHandler(this.effectList_DoubleClick);
            // 
            // removeEffectButton
            // 
            this.removeEffectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.removeEffectButton.Location = new System.Drawing.Point(152, 368);
            this.removeEffectButton.Name = "removeEffectButton";
            this.removeEffectButton.Size = new System.Drawing.Size(75, 23);
            this.removeEffectButton.TabIndex = 2;
            this.removeEffectButton.Text = "削除";
            this.removeEffectButton.Click += new System.EventHandler(this.removeEffectButton_Click);
            // 
            // addEffectButton
            // 
            this.addEffectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addEffectButton.Location = new System.Drawing.Point(8, 368);
            this.addEffectButton.Name = "addEffectButton";
            this.addEffectButton.Size = new System.Drawing.Size(75, 23);
            this.addEffectButton.TabIndex = 1;
            this.addEffectButton.Text = "追加";
            this.addEffectButton.Click += new System.EventHandler(this.addEffectButton_Click);
            // 
            // magicBindingSource
            // 
            this.magicBindingSource.DataSource = typeof(Zalletix.Model.Casts.Magic);
            // 
            // MagicEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(672, 453);
            this.Controls.Add(this.effectGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.configImageGroup);
            this.Controls.Add(this.basicMagicGroup);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(WeifenLuo.WinFormsUI.Docking.DockAreas.Document));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(678, 485);
            this.Name = "MagicEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TabText = "魔法の編集";
            this.Text = "魔法の編集";
            this.basicMagicGroup.ResumeLayout(false);
            this.basicMagicGroup.PerformLayout();
            this.profileGroup.ResumeLayout(false);
            this.usableGroup.ResumeLayout(false);
            this.configImageGroup.ResumeLayout(false);
            this.effectImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.effectImagePictureBox)).EndInit();
            this.battleImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.battleImagePictureBox)).EndInit();
            this.faceImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.faceImagePictureBox)).EndInit();
            this.effectGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.magicBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region event handlers

        private void acceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on empty or non-numeric text. Both numbers are read before
                // anything is written, so a rejected one leaves the spell as it was, and the
                // window stays open with a message.
                int costMP = int.Parse(costMPTextBox.Text);
                int effectTurnNumber = int.Parse(effectTurnText.Text);
                magic.Name = nameTextBox.Text;
                magic.CostMP = costMP;
                magic.EffectTurnNumber = effectTurnNumber;
                magic.UseTarget = useTargetComboBox.SelectedIndex;
                magic.CanUseOnField = canUseOnFieldCheckBox.Checked;
                magic.CanUseOnBattle = canUseOnBattleCheckBox.Checked;
                magic.Profile = profileText.Text;

                this.Close();
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // The message names both fields because either parse may be the one that failed,
                // and the window is not closed.
                MessageBox.Show(this, costMPLabel.Text + "・" + effectTurnLabel.Text + StringResources.GetString("CannotParseInt"), "Zalletix", MessageBoxButtons.OK);
                Logger.Fatal(ex.ToString());
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The effects and images chosen while the editor was open are put back as they
                // were.
                magic.Assign(oldMagic);
                // Clear followed by AddRange refills the spell's own list object from the snapshot
                // instead of giving the spell a new list.
                magic.UseEffects.Clear();
                magic.UseEffects.AddRange(oldEffects);
                this.Close();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        private void addEffectButton_Click(object sender, EventArgs e)
        {
            try
            {
                Zalletix.GUI.Editor.Orders.OrderSelectDialog dialog = new Zalletix.GUI.Editor.Orders.OrderSelectDialog(this.factory, typeof(MagicEffectAttribute));
                dialog.ShowDialog();
                // A null Result leaves both the spell and the list view unchanged, and the dialog
                // is disposed either way unless an exception skips that line.
                Order o = dialog.Result;
                if (o != null)
                {
                    magic.UseEffects.Add(o);
                    // The Order is kept in the item's Tag, which is how the remove and
                    // double-click handlers find the matching entry in magic.UseEffects.
                    CommonListViewDesigner.AddItem(effectList, o.GetDescription(), o, 14);
                }
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        private void removeEffectButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected, and with none selected the
            // click does nothing. This handler has no try block, so exceptions from it are not
            // logged here.
            if (effectList.SelectedItems.Count > 0)
            {
                Order o = (Order)effectList.SelectedItems[0].Tag;
                magic.UseEffects.Remove(o);
                CommonListViewDesigner.RemoveItem(effectList.SelectedItems[0]);
            }
        }

        private void effectList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (effectList.SelectedItems.Count > 0)
                {
                    Order o = (Order)effectList.SelectedItems[0].Tag;
                    Form editor = Zalletix.GUI.Editor.Orders.OrderEditorLoader.GetOrderEditor(o.GetType(), o, factory);
                    editor.ShowDialog();
                    editor.Dispose();
                    // The list view is filled again from magic.UseEffects after the order editor
                    // closes, so its text follows any change the editor made to the order.
                    CommonListViewDesigner.AddAllItems(effectList, magic.UseEffects, 14);
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        private void faceImageButton_Click(object sender, EventArgs e)
        {
            try
            {
                MaterialDialog dialog = new MaterialDialog(this.factory, Zalletix.Model.Enums.MaterialTypes.MagicImage);
                dialog.ShowDialog();
                if (dialog.ResultMaterial != null)
                {
                    // The material goes into the spell at once rather than on OK, so it is already
                    // set before the user accepts or cancels.
                    magic.FaceImage = dialog.ResultMaterial;
                    // ResetBindings(false) makes the bound picture boxes read FaceImage.ImageData
                    // again. false means only the values changed, not the property layout.
                    magicBindingSource.ResetBindings(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        private void battleImageButton_Click(object sender, EventArgs e)
        {
            try
            {
                MaterialDialog dialog = new MaterialDialog(this.factory, Zalletix.Model.Enums.MaterialTypes.Anime);
                dialog.ShowDialog();
                if (dialog.ResultMaterial != null)
                {
                    // Same flow as the face image, but it asks for an Anime material and sets
                    // BattleImage, which battleImagePictureBox shows.
                    magic.BattleImage = dialog.ResultMaterial;
                    magicBindingSource.ResetBindings(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        private void effectImageButton_Click(object sender, EventArgs e)
        {
            
        }

        #endregion
    }
}
