/*
 * Dialog that lists characters fetched from a CharacterService and turns the selected ones into
 * new model characters. The constructor fills the list box once; the import button creates one
 * model character per selected entry through the editing model factory, copies the entry into it
 * with AssignToModel and closes the dialog. Failures are logged and leave the dialog open.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Services.Character;

namespace Zalletix.GUI.Editor.Dialogs.Imports {
	public class ImportDialog : Form {
		private System.ComponentModel.IContainer components;
		private CharacterService service;
		private EditingModelFactory factory;

		/// <summary>
		/// デザイナで使用する破棄処理です。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent( ) {
            this.importButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.elementList = new System.Windows.Forms.ListBox();
            this.searchText = new System.Windows.Forms.TextBox();
            this.searchLabel = new System.Windows.Forms.Label();
            this.searchButton = new System.Windows.Forms.Button();
            this.previousButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.Location = new System.Drawing.Point(373, 411);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(166, 23);
            this.importButton.TabIndex = 0;
            this.importButton.Text = "インポート";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(545, 411);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // elementList
            // 
            this.elementList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementList.FormattingEnabled = true;
            this.elementList.ItemHeight = 12;
            this.elementList.Location = new System.Drawing.Point(12, 39);
            this.elementList.Name = "elementList";
            this.elementList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.elementList.Size = new System.Drawing.Size(608, 364);
            this.elementList.TabIndex = 2;
            // 
            // searchText
            // 
            this.searchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchText.Location = new System.Drawing.Point(47, 12);
            this.searchText.Name = "searchText";
            this.searchText.Size = new System.Drawing.Size(492, 19);
            this.searchText.TabIndex = 3;
            // 
            // searchLabel
            // 
            this.searchLabel.AutoSize = true;
            this.searchLabel.Location = new System.Drawing.Point(12, 15);
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Size = new System.Drawing.Size(29, 12);
            this.searchLabel.TabIndex = 4;
            this.searchLabel.Text = "検索";
            // 
            // searchButton
            // 
            this.searchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchButton.Location = new System.Drawing.Point(545, 10);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 5;
            this.searchButton.Text = "検索";
            this.searchButton.UseVisualStyleBackColor = true;
            // 
            // previousButton
            // 
            this.previousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.previousButton.Location = new System.Drawing.Point(12, 411);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(41, 23);
            this.previousButton.TabIndex = 6;
            this.previousButton.Text = "前へ";
            this.previousButton.UseVisualStyleBackColor = true;
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.nextButton.Location = new System.Drawing.Point(59, 411);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(41, 23);
            this.nextButton.TabIndex = 7;
            this.nextButton.Text = "次へ";
            this.nextButton.UseVisualStyleBackColor = true;
            // 
            // ImportDialog
            // 
            this.AcceptButton = this.importButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.searchLabel);
            this.Controls.Add(this.searchText);
            this.Controls.Add(this.elementList);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.importButton);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "ImportDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zalletix.net からゲームの情報をインポートする";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private Button importButton;
        private Button cancelButton;
        private ListBox elementList;
        private TextBox searchText;
        private Label searchLabel;
        private Button searchButton;
        private Button previousButton;
        private Button nextButton;

        public ImportDialog(EditingModelFactory factory) {
            // Controls must exist before the list box is filled below; if fetching fails, the
            // exception is logged and the list stays empty.
            this.InitializeComponent();

            try {
                this.factory = factory;
                this.service = new CharacterService();

                Character[] characters = service.FindCharacters();
                this.elementList.Items.Clear();
                this.elementList.Items.AddRange(characters);
            } catch (Exception ex) {
                Logger.Fatal(ex);
            }
        }

        void importButton_Click(object sender, EventArgs e) {
            try {
                // Several entries can be toggled on at once; any selected entry that is not a
                // Character is skipped by the as cast.
                foreach (object item in this.elementList.SelectedItems) {
                    Character c = item as Character;
                    if (null != c) {
                        Zalletix.Model.Casts.Character character = factory.CreateCharacter();
                        c.AssignToModel(character);
                    }
                }
                // Reached only if every selected entry was converted without an exception.
                this.Close();
            } catch (Exception ex) {
                Logger.Fatal(ex);
            }
        }

        void cancelButton_Click(object sender, EventArgs e) {
            try {
                this.Close();
            } catch (Exception ex) {
                Logger.Fatal(ex);
            }
        }
	}
}
