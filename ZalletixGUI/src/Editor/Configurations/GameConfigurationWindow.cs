/*
 * Edits the settings of the game held by the factory: its name, description, screen mode, walking
 * speed, start position with layer, and start music. The constructor copies each value from
 * CurrentGame into a control, and copies the start music into the startMusic field. Nothing is
 * written back until OK, which reads the controls and that field and assigns them to the game. The
 * music button opens a MaterialDialog for sounds and replaces only the field, so Cancel discards
 * every edit. The start map is only displayed, and the party group and the start map button are
 * created disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Materials;
using Zalletix.API.Interfaces;
using Zalletix.GUI.Dialog;

namespace Zalletix.GUI.Editor.Configurations
{
    /// <summary>
    /// ゲーム設定ウィンドウを受け持ちます。
    /// </summary>
    public class GameConfigurationWindow : Form
    {
        private TextBox nameTextBox;
        private Label nameLabel;
        private GroupBox gameConfigGroup;
        private RichTextBox profileText;

        private GroupBox profileGroup;
        private GroupBox startMapGroup;
        private TextBox startMapText;
        private GroupBox musicConfigGroup;
        private Button musicButton;
        private TextBox musicText;
        private GroupBox partyGroup;
        private Button partyButton;
        private TextBox partyText;

        private Button cancelButton;
        private Button acceptButton;

        private System.ComponentModel.Container components;

        private GroupBox detailConfigGroup;
        private GroupBox screenConfigGroup;
        private GroupBox speedConfigGroup;
        private Label slowLabel;
        private Label normalLabel;
        private Label fastLabel;
        private Button startMapButton;
        private RadioButton fullScreenRadioButton;
        private RadioButton windowRadioButton;
        private TrackBar speedTrackBar;
        private Label yLabel;
        private Label xLabel;
        private Label layerLabel;
        private ComboBox layerCombo;
        private TextBox yTextBox;
        private TextBox xTextBox;
        /// <summary>
        /// Supplies CurrentGame, which the constructor reads and acceptButton_Click writes, and is
        /// passed on to the MaterialDialog opened for music.
        /// </summary>
        private EditingModelFactory factory;
        /// <summary>
        /// The start music chosen, which OK gives to the game.
        /// </summary>
        private Material startMusic;

        /// <summary>
        /// ゲーム設定ウィンドウのインスタンスを作成します。
        /// </summary>
        /// <param name="factory">編集中のゲームを保持するファクトリのインスタンス</param>
        public GameConfigurationWindow(EditingModelFactory factory)
        {
            InitializeComponent();

            try
            {
                this.factory = factory;
                Game game = factory.CurrentGame;

                // Checking one radio button clears the other in the same group, so only the
                // matching one is set.
                if (game.IsFullScreen)
                {
                    this.fullScreenRadioButton.Checked = true;
                }
                else
                {
                    this.windowRadioButton.Checked = true;
                }

                // The track bar accepts only 1 to 5; a stored value such as 6 throws here and ends
                // in the catch below, leaving OK disabled.
                this.speedTrackBar.Value = game.WalkingSpeed;
                this.nameTextBox.Text = game.Name;
                this.profileText.Text = game.Profile;
                // Shown only: OK never writes the start map back to the game.
                this.startMapText.Text = game.StartMap.Name;

                this.xTextBox.Text = game.StartPosition.X.ToString();
                this.yTextBox.Text = game.StartPosition.Y.ToString();
                // The combo has three entries, so an index above 2 or below -1 throws here.
                this.layerCombo.SelectedIndex = game.LayerIndex;

                // Copied before the null check, so a null start music stays null and OK writes
                // null back unless a music is chosen.
                this.startMusic = game.StartMusic;
                if (game.StartMusic != null)
                {
                    this.musicText.Text = game.StartMusic.Filename;
                }
                else
                {
                    Zalletix.Framework.Logging.Logger.Error("[ゲーム設定エディタ] 開始音楽が null になっています。missing.mid が存在しないか、原因不明のエラーです。");
                }
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex);
                // The fields not filled from the game keep the designer's sample values, which OK
                // would write over the game: only Cancel closes this window.
                this.acceptButton.Enabled = false;
            }

        }

        /// <summary>
        /// ウィンドウとして使用している全てのリソースを破棄してメモリを解放します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ウィンドウの初期化を行います。
        /// </summary>
        private void InitializeComponent()
        {
            this.gameConfigGroup = new System.Windows.Forms.GroupBox();
            this.profileGroup = new System.Windows.Forms.GroupBox();
            this.profileText = new System.Windows.Forms.RichTextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.startMapGroup = new System.Windows.Forms.GroupBox();
            this.startMapButton = new System.Windows.Forms.Button();
            this.startMapText = new System.Windows.Forms.TextBox();
            this.musicConfigGroup = new System.Windows.Forms.GroupBox();
            this.musicButton = new System.Windows.Forms.Button();
            this.musicText = new System.Windows.Forms.TextBox();
            this.partyGroup = new System.Windows.Forms.GroupBox();
            this.partyButton = new System.Windows.Forms.Button();
            this.partyText = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.detailConfigGroup = new System.Windows.Forms.GroupBox();
            this.speedConfigGroup = new System.Windows.Forms.GroupBox();
            this.fastLabel = new System.Windows.Forms.Label();
            this.normalLabel = new System.Windows.Forms.Label();
            this.slowLabel = new System.Windows.Forms.Label();
            this.speedTrackBar = new System.Windows.Forms.TrackBar();
            this.screenConfigGroup = new System.Windows.Forms.GroupBox();
            this.windowRadioButton = new System.Windows.Forms.RadioButton();
            this.fullScreenRadioButton = new System.Windows.Forms.RadioButton();
            this.layerLabel = new System.Windows.Forms.Label();
            this.xLabel = new System.Windows.Forms.Label();
            this.yLabel = new System.Windows.Forms.Label();
            this.layerCombo = new System.Windows.Forms.ComboBox();
            this.xTextBox = new System.Windows.Forms.TextBox();
            this.yTextBox = new System.Windows.Forms.TextBox();
            this.gameConfigGroup.SuspendLayout();
            this.profileGroup.SuspendLayout();
            this.startMapGroup.SuspendLayout();
            this.musicConfigGroup.SuspendLayout();
            this.partyGroup.SuspendLayout();
            this.detailConfigGroup.SuspendLayout();
            this.speedConfigGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedTrackBar)).BeginInit();
            this.screenConfigGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // gameConfigGroup
            // 
            this.gameConfigGroup.Controls.Add(this.profileGroup);
            this.gameConfigGroup.Controls.Add(this.nameTextBox);
            this.gameConfigGroup.Controls.Add(this.nameLabel);
            this.gameConfigGroup.Location = new System.Drawing.Point(8, 8);
            this.gameConfigGroup.Name = "gameConfigGroup";
            this.gameConfigGroup.Size = new System.Drawing.Size(272, 363);
            this.gameConfigGroup.TabIndex = 2;
            this.gameConfigGroup.TabStop = false;
            this.gameConfigGroup.Text = "ゲームの基本設定";
            // 
            // profileGroup
            // 
            this.profileGroup.Controls.Add(this.profileText);
            this.profileGroup.Location = new System.Drawing.Point(8, 40);
            this.profileGroup.Name = "profileGroup";
            this.profileGroup.Size = new System.Drawing.Size(256, 317);
            this.profileGroup.TabIndex = 5;
            this.profileGroup.TabStop = false;
            this.profileGroup.Text = "ゲームの説明（ゲーム中には表示しません）";
            // 
            // profileText
            // 
            this.profileText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.profileText.Location = new System.Drawing.Point(8, 16);
            this.profileText.Name = "profileText";
            this.profileText.Size = new System.Drawing.Size(240, 293);
            this.profileText.TabIndex = 1;
            this.profileText.Text = "ここには、ゲームの説明を書いてください";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(80, 16);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(184, 19);
            this.nameTextBox.TabIndex = 4;
            this.nameTextBox.Text = "サンプルゲーム";
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(8, 16);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(100, 23);
            this.nameLabel.TabIndex = 3;
            this.nameLabel.Text = "ゲームの名前";
            // 
            // startMapGroup
            // 
            this.startMapGroup.Controls.Add(this.yTextBox);
            this.startMapGroup.Controls.Add(this.xTextBox);
            this.startMapGroup.Controls.Add(this.layerCombo);
            this.startMapGroup.Controls.Add(this.yLabel);
            this.startMapGroup.Controls.Add(this.xLabel);
            this.startMapGroup.Controls.Add(this.layerLabel);
            this.startMapGroup.Controls.Add(this.startMapButton);
            this.startMapGroup.Controls.Add(this.startMapText);
            this.startMapGroup.Location = new System.Drawing.Point(6, 102);
            this.startMapGroup.Name = "startMapGroup";
            this.startMapGroup.Size = new System.Drawing.Size(362, 116);
            this.startMapGroup.TabIndex = 3;
            this.startMapGroup.TabStop = false;
            this.startMapGroup.Text = "開始マップ";
            // 
            // startMapButton
            // 
            this.startMapButton.Enabled = false;
            this.startMapButton.Location = new System.Drawing.Point(272, 16);
            this.startMapButton.Name = "startMapButton";
            this.startMapButton.Size = new System.Drawing.Size(75, 23);
            this.startMapButton.TabIndex = 1;
            this.startMapButton.Text = "選択";
            this.startMapButton.Click += new System.EventHandler(this.startMapButton_Click);
            // 
            // startMapText
            // 
            this.startMapText.Location = new System.Drawing.Point(8, 16);
            this.startMapText.Name = "startMapText";
            this.startMapText.ReadOnly = true;
            this.startMapText.Size = new System.Drawing.Size(256, 19);
            this.startMapText.TabIndex = 0;
            this.startMapText.Text = "オープニングマップ";
            // 
            // musicConfigGroup
            // 
            this.musicConfigGroup.Controls.Add(this.musicButton);
            this.musicConfigGroup.Controls.Add(this.musicText);
            this.musicConfigGroup.Location = new System.Drawing.Point(6, 278);
            this.musicConfigGroup.Name = "musicConfigGroup";
            this.musicConfigGroup.Size = new System.Drawing.Size(364, 48);
            this.musicConfigGroup.TabIndex = 4;
            this.musicConfigGroup.TabStop = false;
            this.musicConfigGroup.Text = "開始音楽";
            // 
            // musicButton
            // 
            this.musicButton.Location = new System.Drawing.Point(272, 16);
            this.musicButton.Name = "musicButton";
            this.musicButton.Size = new System.Drawing.Size(75, 23);
            this.musicButton.TabIndex = 1;
            this.musicButton.Text = "選択";
            this.musicButton.Click += new System.EventHandler(this.musicButton_Click);
            // 
            // musicText
            // 
            this.musicText.Location = new System.Drawing.Point(8, 16);
            this.musicText.Name = "musicText";
            this.musicText.ReadOnly = true;
            this.musicText.Size = new System.Drawing.Size(256, 19);
            this.musicText.TabIndex = 0;
            this.musicText.Text = "missing.mid";
            // 
            // partyGroup
            // 
            this.partyGroup.Controls.Add(this.partyButton);
            this.partyGroup.Controls.Add(this.partyText);
            this.partyGroup.Enabled = false;
            this.partyGroup.Location = new System.Drawing.Point(6, 224);
            this.partyGroup.Name = "partyGroup";
            this.partyGroup.Size = new System.Drawing.Size(364, 48);
            this.partyGroup.TabIndex = 5;
            this.partyGroup.TabStop = false;
            this.partyGroup.Text = "開始パーティ";
            // 
            // partyButton
            // 
            this.partyButton.Location = new System.Drawing.Point(272, 16);
            this.partyButton.Name = "partyButton";
            this.partyButton.Size = new System.Drawing.Size(75, 23);
            this.partyButton.TabIndex = 1;
            this.partyButton.Text = "選択";
            // 
            // partyText
            // 
            this.partyText.Location = new System.Drawing.Point(8, 16);
            this.partyText.Name = "partyText";
            this.partyText.ReadOnly = true;
            this.partyText.Size = new System.Drawing.Size(256, 19);
            this.partyText.TabIndex = 0;
            this.partyText.Text = "初期パーティ";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(574, 348);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(480, 348);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(88, 23);
            this.acceptButton.TabIndex = 8;
            this.acceptButton.Text = "OK";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // detailConfigGroup
            // 
            this.detailConfigGroup.Controls.Add(this.speedConfigGroup);
            this.detailConfigGroup.Controls.Add(this.screenConfigGroup);
            this.detailConfigGroup.Controls.Add(this.startMapGroup);
            this.detailConfigGroup.Controls.Add(this.musicConfigGroup);
            this.detailConfigGroup.Controls.Add(this.partyGroup);
            this.detailConfigGroup.Location = new System.Drawing.Point(288, 8);
            this.detailConfigGroup.Name = "detailConfigGroup";
            this.detailConfigGroup.Size = new System.Drawing.Size(376, 334);
            this.detailConfigGroup.TabIndex = 10;
            this.detailConfigGroup.TabStop = false;
            this.detailConfigGroup.Text = "詳細設定";
            // 
            // speedConfigGroup
            // 
            this.speedConfigGroup.Controls.Add(this.fastLabel);
            this.speedConfigGroup.Controls.Add(this.normalLabel);
            this.speedConfigGroup.Controls.Add(this.slowLabel);
            this.speedConfigGroup.Controls.Add(this.speedTrackBar);
            this.speedConfigGroup.Location = new System.Drawing.Point(6, 16);
            this.speedConfigGroup.Name = "speedConfigGroup";
            this.speedConfigGroup.Size = new System.Drawing.Size(218, 80);
            this.speedConfigGroup.TabIndex = 7;
            this.speedConfigGroup.TabStop = false;
            this.speedConfigGroup.Text = "フィールド上の歩行速度";
            // 
            // fastLabel
            // 
            this.fastLabel.Location = new System.Drawing.Point(176, 56);
            this.fastLabel.Name = "fastLabel";
            this.fastLabel.Size = new System.Drawing.Size(32, 16);
            this.fastLabel.TabIndex = 3;
            this.fastLabel.Text = "速い";
            // 
            // normalLabel
            // 
            this.normalLabel.Location = new System.Drawing.Point(96, 56);
            this.normalLabel.Name = "normalLabel";
            this.normalLabel.Size = new System.Drawing.Size(32, 16);
            this.normalLabel.TabIndex = 2;
            this.normalLabel.Text = "普通";
            // 
            // slowLabel
            // 
            this.slowLabel.Location = new System.Drawing.Point(16, 56);
            this.slowLabel.Name = "slowLabel";
            this.slowLabel.Size = new System.Drawing.Size(32, 16);
            this.slowLabel.TabIndex = 1;
            this.slowLabel.Text = "遅い";
            // 
            // speedTrackBar
            // 
            this.speedTrackBar.LargeChange = 1;
            this.speedTrackBar.Location = new System.Drawing.Point(16, 16);
            this.speedTrackBar.Maximum = 5;
            this.speedTrackBar.Minimum = 1;
            this.speedTrackBar.Name = "speedTrackBar";
            this.speedTrackBar.Size = new System.Drawing.Size(184, 45);
            this.speedTrackBar.TabIndex = 0;
            this.speedTrackBar.Value = 3;
            // 
            // screenConfigGroup
            // 
            this.screenConfigGroup.Controls.Add(this.windowRadioButton);
            this.screenConfigGroup.Controls.Add(this.fullScreenRadioButton);
            this.screenConfigGroup.Location = new System.Drawing.Point(230, 16);
            this.screenConfigGroup.Name = "screenConfigGroup";
            this.screenConfigGroup.Size = new System.Drawing.Size(138, 80);
            this.screenConfigGroup.TabIndex = 6;
            this.screenConfigGroup.TabStop = false;
            this.screenConfigGroup.Text = "画面設定";
            // 
            // windowRadioButton
            // 
            this.windowRadioButton.Checked = true;
            this.windowRadioButton.Location = new System.Drawing.Point(8, 16);
            this.windowRadioButton.Name = "windowRadioButton";
            this.windowRadioButton.Size = new System.Drawing.Size(104, 24);
            this.windowRadioButton.TabIndex = 1;
            this.windowRadioButton.TabStop = true;
            this.windowRadioButton.Text = "ウィンドウ";
            // 
            // fullScreenRadioButton
            // 
            this.fullScreenRadioButton.Location = new System.Drawing.Point(8, 40);
            this.fullScreenRadioButton.Name = "fullScreenRadioButton";
            this.fullScreenRadioButton.Size = new System.Drawing.Size(104, 24);
            this.fullScreenRadioButton.TabIndex = 0;
            this.fullScreenRadioButton.Text = "フルスクリーン";
            // 
            // layerLabel
            // 
            this.layerLabel.AutoSize = true;
            this.layerLabel.Location = new System.Drawing.Point(6, 44);
            this.layerLabel.Name = "layerLabel";
            this.layerLabel.Size = new System.Drawing.Size(43, 12);
            this.layerLabel.TabIndex = 2;
            this.layerLabel.Text = "レイヤー";
            // 
            // xLabel
            // 
            this.xLabel.AutoSize = true;
            this.xLabel.Location = new System.Drawing.Point(34, 70);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(14, 12);
            this.xLabel.TabIndex = 3;
            this.xLabel.Text = "X:";
            // 
            // yLabel
            // 
            this.yLabel.AutoSize = true;
            this.yLabel.Location = new System.Drawing.Point(34, 89);
            this.yLabel.Name = "yLabel";
            this.yLabel.Size = new System.Drawing.Size(14, 12);
            this.yLabel.TabIndex = 4;
            this.yLabel.Text = "Y:";
            // 
            // layerCombo
            // 
            this.layerCombo.FormattingEnabled = true;
            this.layerCombo.Items.AddRange(new object[] {
            "地面",
            "地上",
            "上空"});
            this.layerCombo.Location = new System.Drawing.Point(55, 41);
            this.layerCombo.Name = "layerCombo";
            this.layerCombo.Size = new System.Drawing.Size(209, 20);
            this.layerCombo.TabIndex = 5;
            // 
            // xTextBox
            // 
            this.xTextBox.Location = new System.Drawing.Point(55, 67);
            this.xTextBox.Name = "xTextBox";
            this.xTextBox.Size = new System.Drawing.Size(43, 19);
            this.xTextBox.TabIndex = 6;
            // 
            // yTextBox
            // 
            this.yTextBox.Location = new System.Drawing.Point(55, 89);
            this.yTextBox.Name = "yTextBox";
            this.yTextBox.Size = new System.Drawing.Size(43, 19);
            this.yTextBox.TabIndex = 7;
            // 
            // GameConfigurationWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(674, 383);
            this.Controls.Add(this.detailConfigGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.gameConfigGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GameConfigurationWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ゲーム設定ウィンドウ";
            this.gameConfigGroup.ResumeLayout(false);
            this.gameConfigGroup.PerformLayout();
            this.profileGroup.ResumeLayout(false);
            this.startMapGroup.ResumeLayout(false);
            this.startMapGroup.PerformLayout();
            this.musicConfigGroup.ResumeLayout(false);
            this.musicConfigGroup.PerformLayout();
            this.partyGroup.ResumeLayout(false);
            this.partyGroup.PerformLayout();
            this.detailConfigGroup.ResumeLayout(false);
            this.speedConfigGroup.ResumeLayout(false);
            this.speedConfigGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedTrackBar)).EndInit();
            this.screenConfigGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                Zalletix.Framework.Logging.Logger.Info("ゲーム設定エディタを、編集内容を反映させて閉じた。");

                Game currentGame = factory.CurrentGame;

                // X and Y are parsed before anything is written, so a rejected number leaves the
                // game as it was while the window stays open.
                Point startPosition = new Point(int.Parse(xTextBox.Text), int.Parse(yTextBox.Text));

                //編集結果の反映
                currentGame.IsFullScreen = this.fullScreenRadioButton.Checked;
                // 1 is the slow end at the left of the track bar and 5 the fast end.
                currentGame.WalkingSpeed = this.speedTrackBar.Value;

                currentGame.Name = nameTextBox.Text;
                currentGame.Profile = profileText.Text;

                currentGame.StartPosition = startPosition;
                currentGame.StartMusic = this.startMusic;
                // SelectedIndex 0 to 2 names one of the three layers; it is -1 when no entry is
                // selected.
                currentGame.LayerIndex = layerCombo.SelectedIndex;

                // Close is reached only after every assignment, so a parse error or any other
                // exception keeps the window open.
                this.Close();
            }
            catch (Exception fe) when (fe is FormatException || fe is OverflowException)
            {
                // Non-numeric X or Y text, or a number too large for an int, is shown to the user.
                MessageBox.Show(fe.Message, "Zalletix", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other exception is only logged; assignments already made stay on the game
                // and the window stays open.
                Zalletix.Framework.Logging.Logger.Fatal(ex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                Zalletix.Framework.Logging.Logger.Info("ゲーム設定エディタを、編集内容を反映させずに閉じた。");

                // The game is untouched here, because edits live only in the controls and in
                // startMusic until OK.
                this.Close();
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex);
            }
        }

        private void musicButton_Click(object sender, EventArgs e)
        {
            try
            {
                Zalletix.Framework.Logging.Logger.Info("開始音楽を選択する");

                //楽曲一覧から開始音楽を選択する。
                MaterialDialog selectingMusicDialog = new MaterialDialog(factory, MaterialTypes.Sounds);
                // The dialog's return value is ignored; ResultMaterial alone decides, and it is
                // null after Cancel or an empty pick, which keeps the previous music.
                selectingMusicDialog.ShowDialog();

                if (selectingMusicDialog.ResultMaterial != null)
                {
                    // The music is given to the game by OK, so pressing Cancel on this window
                    // leaves the game's music as it was.
                    this.startMusic = selectingMusicDialog.ResultMaterial;
                    this.musicText.Text = this.startMusic.Filename;
                }
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex.ToString());
            }
        }

        private void startMapButton_Click(object sender, EventArgs e)
        {

        }

    }
}
