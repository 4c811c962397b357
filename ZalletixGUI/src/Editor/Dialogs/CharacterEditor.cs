/*
 * Provides a dockable form for editing one character: its name, initial level, profile, status
 * table, and face and walking images. The constructor copies the character's values into the text
 * boxes and, through CharacterEditHelper, into the status DataTable. It also puts the character
 * into a binding source that drives the two picture boxes and the form title. Text and table edits
 * reach the character only when OK is pressed, while an image picked in the material dialog is
 * written to the character at once. Closing the form by any route ends the edit on the entity, and
 * exceptions in the constructor and handlers are logged rather than thrown.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Enums;
using Zalletix.GUI.Dialog;
using Zalletix.GUI.Helpers;
using Zalletix.GUI.Model;

namespace Zalletix.GUI.Editor.Dialogs
{
	/// <summary>
	/// キャラクタ編集画面
	/// </summary>
	public class CharacterEditor : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		#region フィールド
		private System.ComponentModel.IContainer components;
		private System.Data.DataTable characterDataTable;
		private System.Data.DataColumn statusNameColumn;
		private System.Data.DataColumn basicStatusColumn;
		private System.Data.DataSet characterDataSet;
        private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// The view sets AllowNew to false, so the grid can edit the status rows filled by
		/// CharacterEditHelper but cannot append new ones.
		/// </summary>
		private System.Data.DataView characterDataSetView;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.TextBox lvTextBox;
		private System.Windows.Forms.DataGrid statusDataGrid;
		private System.Windows.Forms.Label lvLabel;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox profileTextBox;
		/// <summary>
		/// This is the third integer status column; it has no Caption set, so DataColumn falls back
		/// to the column name for its header.
		/// </summary>
		private System.Data.DataColumn upStatus;
		private System.Windows.Forms.Button configBattleImageButton;
		private System.Windows.Forms.Button configWalkingImageButton;
		private System.Windows.Forms.Button configFaceImageButton;
		private System.Windows.Forms.GroupBox profileGroup;
		private System.Windows.Forms.GroupBox basicStatusGroup;
		private System.Windows.Forms.GroupBox configBattleImageGroup;
		private System.Windows.Forms.GroupBox configWalkingImageGroup;
		private System.Windows.Forms.GroupBox configFaceImageGroup;
		private System.Windows.Forms.GroupBox configImageGroup;

		/// <summary>
		/// 編集中キャラクタ
		/// </summary>
		private Character editable;

		/// <summary>
		/// 編集中キャラクタを含んだコンテナ（？）
		/// </summary>
		private EditedEntity editedEntity;

		/// <summary>
		/// コマンドディスパッチャー
		/// </summary>
		private Dispatcher dispatcher;

		/// <summary>
		/// 現在のゲーム
		/// </summary>
		private Game game;

		/// <summary>
		/// 編集中モデルファクトリ
		/// </summary>
		private EditingModelFactory factory;

        private System.Windows.Forms.PictureBox facePictureBox;
        /// <summary>
        /// Its DataSource is the Character type, and the constructor adds the edited character as
        /// its only item; the face and walking picture boxes bind to its image data, and the form
        /// title binds to its Name.
        /// </summary>
        private System.Windows.Forms.BindingSource characterBindingSource;
        private System.Windows.Forms.PictureBox walkingPictureBox;
        #endregion

		#region 基本メソッド*/
		/**
		* コンストラクタ
		* @param editedEntity 編集中エンティティ
		* @param factory モデルファクトリ
		* @param dispatcher コマンドディスパッチャー
		*/
        public CharacterEditor(EditedEntity editedEntity, EditingModelFactory factory, Dispatcher dispatcher)
        {
            // フォーム コントロールの初期化
            InitializeComponent();

            try
            {

                // Both the entity and the factory must be non-null or the form closes itself; the
                // dispatcher is stored without a check.
                if (editedEntity != null && factory != null)
                {
                    this.editedEntity = editedEntity;
                    // If Editable is not a Character, the cast gives null and the next access to
                    // editable throws; the catch below only logs this, and the form keeps its
                    // designer default texts.
                    this.editable = editedEntity.Editable as Character;
                    this.factory = factory;
                    this.dispatcher = dispatcher;
                    this.game = factory.CurrentGame;

                    // 入力エリアのデータに設定する
                    this.nameTextBox.Text = editable.Name;
                    // The level box has a MaxLength of 2, so for example 12 or -5 fit, but a value
                    // of 100 or more would be shown cut off.
                    this.lvTextBox.Text = editable.Level.ToString();
                    this.profileTextBox.Text = editable.Profile;

                    // 編集中のキャラクタ名を表示
                    this.Text = editable.Name;

                    // データセットのデータを入力エリアに当てはめる
                    CharacterEditHelper.SetStatusToDataTable(editable, this.characterDataSet.Tables[0], this.factory.CurrentGame.GlossaryList);

                    // データソースを設定する
                    this.characterBindingSource.Add(editable);
                    // The character just added is the only item, so position 0 makes it current
                    // and the bound picture boxes and title show it.
                    this.characterBindingSource.Position = 0;
                }
                else
                {
                    // 編集中エンティティがない場合は、エディターを閉じる
                    this.Close();
                }
            }
            catch (Exception exception)
            {
                // The exception is not rethrown, so the caller still receives a constructed form.
                Logger.Fatal(exception.ToString());
            }
        }

        /**
		* リソースの後片付けをする
		* @param disposing リソースが破棄されればtrue、破棄されていなければfalse
		*/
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

        /**
		* デザイナ サポートに必要なメソッドです。
		* このメソッドの内容をコード エディタで変更しないでください。
		*/
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CharacterEditor));
            this.characterDataSet = new System.Data.DataSet();
            this.characterDataTable = new System.Data.DataTable();
            this.statusNameColumn = new System.Data.DataColumn();
            this.basicStatusColumn = new System.Data.DataColumn();
            this.upStatus = new System.Data.DataColumn();
            this.basicStatusGroup = new System.Windows.Forms.GroupBox();
            this.statusDataGrid = new System.Windows.Forms.DataGrid();
            this.characterDataSetView = new System.Data.DataView();
            this.lvTextBox = new System.Windows.Forms.TextBox();
            this.characterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lvLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.configImageGroup = new System.Windows.Forms.GroupBox();
            this.configBattleImageGroup = new System.Windows.Forms.GroupBox();
            this.configBattleImageButton = new System.Windows.Forms.Button();
            this.configWalkingImageGroup = new System.Windows.Forms.GroupBox();
            this.walkingPictureBox = new System.Windows.Forms.PictureBox();
            this.configWalkingImageButton = new System.Windows.Forms.Button();
            this.configFaceImageGroup = new System.Windows.Forms.GroupBox();
            this.facePictureBox = new System.Windows.Forms.PictureBox();
            this.configFaceImageButton = new System.Windows.Forms.Button();
            this.profileGroup = new System.Windows.Forms.GroupBox();
            this.profileTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.characterDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterDataTable)).BeginInit();
            this.basicStatusGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterDataSetView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterBindingSource)).BeginInit();
            this.configImageGroup.SuspendLayout();
            this.configBattleImageGroup.SuspendLayout();
            this.configWalkingImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.walkingPictureBox)).BeginInit();
            this.configFaceImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.facePictureBox)).BeginInit();
            this.profileGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // characterDataSet
            // 
            this.characterDataSet.DataSetName = "キャラクタデータ";
            this.characterDataSet.Locale = new System.Globalization.CultureInfo("ja-JP");
            this.characterDataSet.Tables.AddRange(new System.Data.DataTable[] {
                                                                                  this.characterDataTable});
            // 
            // characterDataTable
            // 
            this.characterDataTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                                      this.statusNameColumn,
                                                                                      this.basicStatusColumn,
                                                                                      this.upStatus});
            this.characterDataTable.TableName = "能力表";
            // 
            // statusNameColumn
            // 
            this.statusNameColumn.Caption = "項目名";
            this.statusNameColumn.ColumnName = "項目名";
            this.statusNameColumn.ReadOnly = true;
            // 
            // basicStatusColumn
            // 
            this.basicStatusColumn.Caption = "基本能力";
            this.basicStatusColumn.ColumnName = "基本能力";
            this.basicStatusColumn.DataType = typeof(int);
            // 
            // upStatus
            // 
            this.upStatus.ColumnName = "上昇値";
            this.upStatus.DataType = typeof(int);
            // 
            // basicStatusGroup
            // 
            this.basicStatusGroup.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left;
            this.basicStatusGroup.Controls.Add(this.statusDataGrid);
            this.basicStatusGroup.Controls.Add(this.lvTextBox);
            this.basicStatusGroup.Controls.Add(this.lvLabel);
            this.basicStatusGroup.Controls.Add(this.nameTextBox);
            this.basicStatusGroup.Controls.Add(this.nameLabel);
            this.basicStatusGroup.Location = new System.Drawing.Point(8, 8);
            this.basicStatusGroup.Name = "basicStatusGroup";
            this.basicStatusGroup.Size = new System.Drawing.Size(320, 431);
            this.basicStatusGroup.TabIndex = 5;
            this.basicStatusGroup.TabStop = false;
            this.basicStatusGroup.Text = "キャラクタの基本設定";
            // 
            // statusDataGrid
            // 
            this.statusDataGrid.AllowNavigation = false;
            this.statusDataGrid.AllowSorting = false;
            this.statusDataGrid.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left;
            this.statusDataGrid.CaptionText = "能力設定";
            this.statusDataGrid.DataMember = "";
            this.statusDataGrid.DataSource = this.characterDataSetView;
            this.statusDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.statusDataGrid.Location = new System.Drawing.Point(8, 64);
            this.statusDataGrid.Name = "statusDataGrid";
            this.statusDataGrid.RowHeadersVisible = false;
            this.statusDataGrid.Size = new System.Drawing.Size(304, 359);
            this.statusDataGrid.TabIndex = 4;
            // 
            // characterDataSetView
            // 
            this.characterDataSetView.AllowNew = false;
            this.characterDataSetView.Table = this.characterDataTable;
            // 
            // lvTextBox
            // 
            this.lvTextBox.Location = new System.Drawing.Point(112, 40);
            this.lvTextBox.MaxLength = 2;
            this.lvTextBox.Name = "lvTextBox";
            this.lvTextBox.Size = new System.Drawing.Size(200, 19);
            this.lvTextBox.TabIndex = 3;
            this.lvTextBox.Text = "0";
            // 
            // characterBindingSource
            // 
            this.characterBindingSource.DataSource = typeof(Zalletix.Model.Casts.Character);
            // 
            // lvLabel
            // 
            this.lvLabel.Location = new System.Drawing.Point(8, 40);
            this.lvLabel.Name = "lvLabel";
            this.lvLabel.Size = new System.Drawing.Size(100, 23);
            this.lvLabel.TabIndex = 2;
            this.lvLabel.Text = "初期レベル";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(112, 16);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(200, 19);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.Text = "キャラクタ1";
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(8, 16);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(100, 23);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "名前";
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.acceptButton.Location = new System.Drawing.Point(422, 416);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(88, 23);
            this.acceptButton.TabIndex = 6;
            this.acceptButton.Text = "OK";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(516, 416);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // configImageGroup
            // 
            this.configImageGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.configImageGroup.Controls.Add(this.configBattleImageGroup);
            this.configImageGroup.Controls.Add(this.configWalkingImageGroup);
            this.configImageGroup.Controls.Add(this.configFaceImageGroup);
            this.configImageGroup.Location = new System.Drawing.Point(336, 8);
            this.configImageGroup.Name = "configImageGroup";
            this.configImageGroup.Size = new System.Drawing.Size(268, 144);
            this.configImageGroup.TabIndex = 8;
            this.configImageGroup.TabStop = false;
            this.configImageGroup.Text = "画像の設定";
            // 
            // configBattleImageGroup
            // 
            this.configBattleImageGroup.Controls.Add(this.configBattleImageButton);
            this.configBattleImageGroup.Enabled = false;
            this.configBattleImageGroup.Location = new System.Drawing.Point(181, 18);
            this.configBattleImageGroup.Name = "configBattleImageGroup";
            this.configBattleImageGroup.Size = new System.Drawing.Size(78, 120);
            this.configBattleImageGroup.TabIndex = 11;
            this.configBattleImageGroup.TabStop = false;
            this.configBattleImageGroup.Text = "戦闘画像";
            // 
            // configBattleImageButton
            // 
            this.configBattleImageButton.Enabled = false;
            this.configBattleImageButton.Location = new System.Drawing.Point(8, 86);
            this.configBattleImageButton.Name = "configBattleImageButton";
            this.configBattleImageButton.Size = new System.Drawing.Size(64, 23);
            this.configBattleImageButton.TabIndex = 7;
            this.configBattleImageButton.Text = "設定";
            // 
            // configWalkingImageGroup
            // 
            this.configWalkingImageGroup.Controls.Add(this.walkingPictureBox);
            this.configWalkingImageGroup.Controls.Add(this.configWalkingImageButton);
            this.configWalkingImageGroup.Location = new System.Drawing.Point(95, 18);
            this.configWalkingImageGroup.Name = "configWalkingImageGroup";
            this.configWalkingImageGroup.Size = new System.Drawing.Size(80, 120);
            this.configWalkingImageGroup.TabIndex = 10;
            this.configWalkingImageGroup.TabStop = false;
            this.configWalkingImageGroup.Text = "歩行画像";
            // 
            // walkingPictureBox
            // 
            this.walkingPictureBox.BackColor = System.Drawing.Color.Black;
            this.walkingPictureBox.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.characterBindingSource, "WalkingImage.ImageData", true));
            this.walkingPictureBox.Location = new System.Drawing.Point(8, 16);
            this.walkingPictureBox.Name = "walkingPictureBox";
            this.walkingPictureBox.Size = new System.Drawing.Size(64, 64);
            this.walkingPictureBox.TabIndex = 10;
            this.walkingPictureBox.TabStop = false;
            // 
            // configWalkingImageButton
            // 
            this.configWalkingImageButton.Location = new System.Drawing.Point(8, 86);
            this.configWalkingImageButton.Name = "configWalkingImageButton";
            this.configWalkingImageButton.Size = new System.Drawing.Size(64, 23);
            this.configWalkingImageButton.TabIndex = 7;
            this.configWalkingImageButton.Text = "設定";
            this.configWalkingImageButton.Click += new System.EventHandler(this.configWalkingImageButton_Click);
            // 
            // configFaceImageGroup
            // 
            this.configFaceImageGroup.Controls.Add(this.facePictureBox);
            this.configFaceImageGroup.Controls.Add(this.configFaceImageButton);
            this.configFaceImageGroup.Location = new System.Drawing.Point(8, 16);
            this.configFaceImageGroup.Name = "configFaceImageGroup";
            this.configFaceImageGroup.Size = new System.Drawing.Size(81, 120);
            this.configFaceImageGroup.TabIndex = 9;
            this.configFaceImageGroup.TabStop = false;
            this.configFaceImageGroup.Text = "顔画像";
            // 
            // facePictureBox
            // 
            this.facePictureBox.BackColor = System.Drawing.Color.Black;
            this.facePictureBox.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.characterBindingSource, "FaceImage.ImageData", true));
            this.facePictureBox.Location = new System.Drawing.Point(8, 16);
            this.facePictureBox.Name = "facePictureBox";
            this.facePictureBox.Size = new System.Drawing.Size(64, 64);
            this.facePictureBox.TabIndex = 11;
            this.facePictureBox.TabStop = false;
            // 
            // configFaceImageButton
            // 
            this.configFaceImageButton.Location = new System.Drawing.Point(8, 88);
            this.configFaceImageButton.Name = "configFaceImageButton";
            this.configFaceImageButton.Size = new System.Drawing.Size(64, 23);
            this.configFaceImageButton.TabIndex = 7;
            this.configFaceImageButton.Text = "設定";
            this.configFaceImageButton.Click += new System.EventHandler(this.configFaceImageButton_Click);
            // 
            // profileGroup
            // 
            this.profileGroup.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.profileGroup.Controls.Add(this.profileTextBox);
            this.profileGroup.Location = new System.Drawing.Point(336, 160);
            this.profileGroup.Name = "profileGroup";
            this.profileGroup.Size = new System.Drawing.Size(268, 250);
            this.profileGroup.TabIndex = 9;
            this.profileGroup.TabStop = false;
            this.profileGroup.Text = "キャラクタのプロフィール（ゲーム中には表示されません）";
            // 
            // profileTextBox
            // 
            this.profileTextBox.AcceptsReturn = true;
            this.profileTextBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Cell;
            this.profileTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.profileTextBox.Location = new System.Drawing.Point(8, 16);
            this.profileTextBox.Multiline = true;
            this.profileTextBox.Name = "profileTextBox";
            this.profileTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.profileTextBox.Size = new System.Drawing.Size(254, 226);
            this.profileTextBox.TabIndex = 1;
            this.profileTextBox.Text = "キャラクタのプロフィール";
            // 
            // CharacterEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(609, 451);
            this.ControlBox = false;
            this.Controls.Add(this.profileGroup);
            this.Controls.Add(this.configImageGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.basicStatusGroup);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(615, 457);
            this.Name = "CharacterEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "キャラクタの編集";
            this.Text = "キャラクタの編集";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CharacterEditor_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.characterDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterDataTable)).EndInit();
            this.basicStatusGroup.ResumeLayout(false);
            this.basicStatusGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterDataSetView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterBindingSource)).EndInit();
            // Bound once the binding source has ended its initialization: under Mono, binding the
            // form checks every binding at once, and fails while the source is still initializing.
            this.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.characterBindingSource, "Name", true));
            this.configImageGroup.ResumeLayout(false);
            this.configBattleImageGroup.ResumeLayout(false);
            this.configWalkingImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.walkingPictureBox)).EndInit();
            this.configFaceImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.facePictureBox)).EndInit();
            this.profileGroup.ResumeLayout(false);
            this.profileGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

		#region イベントハンドラ
		/**
		* 取消ボタン押下時の挙動
		* @param sender 操作対象のオブジェクト
		* @param e 呼び出し元のレスポンス
		*/
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
            try
            {
                Logger.Info("編集内容を反映しないでエディタを閉じる");

                // Nothing is copied back from the text boxes or the grid; image choices were
                // already assigned to the character by the picture buttons and stay in place.
                this.Close();
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception.ToString());
            }
		}

		/**
		* OKボタン押下時の挙動
		*/
		private void acceptButton_Click(object sender, System.EventArgs e)
		{
            // The level is parsed before the name is assigned, so a bad level leaves the character
            // as it was while the editor stays open.
            try
            {
                Logger.Info("編集内容を反映してエディタを閉じる");

                // An empty or non-numeric level throws a FormatException here; for example, "ab"
                // leads to the combined message below.
                int level = int.Parse(lvTextBox.Text);
                // 名前の設定
                editable.Name = nameTextBox.Text;
                // 初期レベルの設定
                editable.Level = level;
                // プロフィールの設定
                editable.Profile = profileTextBox.Text;
                // ステータステーブルのデータを取り出す
                DataTable dt = characterDataSet.Tables[0];
                // 入力されている基本ステータスを反映
                CharacterEditHelper.SetStatusFromDataTable(editable, dt);

                // フォームを閉じる
                this.Close();
            }
            // 数値に変換できない場合
            catch (FormatException fe)
            {
                string fes = "";
                fes = StringResources.GetString("Lv");
                fes += StringResources.GetString("CannotParseInt");

                MessageBox.Show(this, fes, "Zalletix", MessageBoxButtons.OK);

                Logger.Fatal(fe.ToString());
            }
            catch (Exception exception)
            {
                // Any other failure, for example inside SetStatusFromDataTable, is only logged and
                // the form stays open; name, level and profile assigned before that point remain
                // changed.
                Logger.Fatal(exception.ToString());
            }
		}

		/**
		* 歩行画像設定ボタン押下時の挙動
		*/
		private void configWalkingImageButton_Click(object sender, System.EventArgs e)
		{
            try
            {
                Logger.Info("キャラクタ画像選択画面を表示する");

                // 素材選択画面を表示する
                MaterialDialog dialog = new MaterialDialog(this.factory, MaterialTypes.CharacterWalkingImage);
                dialog.ShowDialog();
                if (dialog.ResultMaterial != null)
                {
                    // The chosen material goes straight into the character; ResetBindings(true)
                    // also reports a metadata change, whereas the face handler passes false.
                    this.editable.WalkingImage = dialog.ResultMaterial;

                    // データソースを再設定し表示を更新させる
                    this.characterBindingSource.ResetBindings(true);
                }
                dialog.Dispose();
            }
            catch (Exception exp)
            {
                Logger.Fatal(exp.ToString());
            }
		}

		/**
		* 顔イメージ設定ボタン押下時の挙動
		*/
		private void configFaceImageButton_Click(object sender, System.EventArgs e)
		{
            try
            {
                Logger.Info("顔選択画面を表示する");

                // 素材選択画面を表示する
                MaterialDialog dialog = new MaterialDialog(this.factory, MaterialTypes.FaceImage);
                dialog.ShowDialog();
                if (dialog.ResultMaterial != null)
                {
                    this.editable.FaceImage = dialog.ResultMaterial;

                    // データソースを再設定し表示を更新させる
                    this.characterBindingSource.ResetBindings(false);
                }
                dialog.Dispose();
            }
            catch (Exception exp)
            {
                Logger.Fatal(exp.ToString());
            }
		}

		#endregion

        /// <summary>
        /// 編集終了
        /// </summary>
        private void CharacterEditor_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                // This runs however the form closes, so the entity leaves edit mode whether or not
                // the changes were accepted.
                this.editedEntity.ExitEdit(); 
                this.editedEntity = null;
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception.ToString());
            }
        }
    }
}
