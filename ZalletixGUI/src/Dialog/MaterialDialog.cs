/*
 * Lets the user pick one material of a single kind from the game being edited, and import new
 * files of that kind into the game. The constructor fills a binding source with the game's
 * materials of that kind. The list box shows each Filename and the picture box shows the current
 * item's ImageData through that same source, so both follow one selection. The import button
 * copies the chosen files into the material folder for that kind and appends one material per
 * file. OK stores the current item and Cancel clears it, and the caller reads ResultMaterial after
 * ShowDialog returns.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Materials;
using Microsoft.VisualBasic.FileIO;

namespace Zalletix.GUI.Dialog
{
    /// <summary>
    /// 素材ダイアログを受け持ちます。
    /// </summary>
    public class MaterialDialog : Form
    {
        private GroupBox materialGroupBox;
        private Button okButton;
        private Button cancelButton;
        private Button loadMaterialButton;
        private GroupBox materialImageGroup;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the list returned by GetMaterials, which only the constructor reads; later imports
        /// are added to the binding source instead.
        /// </summary>
        private ArrayList materials;
        private OpenFileDialog openFileDialog;
        private EditingModelFactory factory;
        /// <summary>
        /// Chooses both the file filter offered on import and the kind passed to the factory when
        /// an imported file becomes a material.
        /// </summary>
        private MaterialTypes materialType;
        private ListBox materialListBox;
        private BindingSource materialBindingSource;
        private PictureBox imageDataPictureBox;
        /// <summary>
        /// Stays null unless OK is pressed while an item is current; Cancel and a failed
        /// constructor leave it null.
        /// </summary>
        private Material resultMaterial;

        /// <summary>
        /// 素材ダイアログのインスタンスを作成します。
        /// </summary>
        /// <param name="factory">編集中のゲームを保持するファクトリのインスタンスを指定して下さい。</param>
        /// <param name="materialType">このダイアログで取扱う素材の種類を指定して下さい。（異なる種類の素材を表示する事はありません。）</param>
        public MaterialDialog(EditingModelFactory factory, MaterialTypes materialType)
        {
            InitializeComponent();

            try
            {
                this.factory = factory;

                //リストを素材の配列で初期化する。
                materials = factory.CurrentGame.Materials.GetMaterials(materialType);
                this.materialType = materialType;

                // A null list is treated as empty, so the dialog opens with no entries and OK then
                // yields null.
                if (materials != null)
                {
                    foreach (Material material in materials)
                    {
                        this.materialBindingSource.Add(material);
                    }
                }

                // Makes the first material current so the picture box shows it at once; with an
                // empty list there is no current item.
                this.materialBindingSource.Position = 0;
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex.ToString());
                // The dialog closes as soon as it is shown, which leaves ResultMaterial null for
                // the caller; closed in the constructor, it would be disposed before it is shown.
                this.Load += delegate { this.Close(); };
            }
        }

        /// <summary>
        /// ウィンドウにより使用されているリソースを全て解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。破棄しない場合は false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ウィンドウを初期化します。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.materialGroupBox = new System.Windows.Forms.GroupBox();
            this.materialListBox = new System.Windows.Forms.ListBox();
            this.materialBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.materialImageGroup = new System.Windows.Forms.GroupBox();
            this.imageDataPictureBox = new System.Windows.Forms.PictureBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.loadMaterialButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.materialGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.materialBindingSource)).BeginInit();
            this.materialImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageDataPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // materialGroupBox
            // 
            this.materialGroupBox.Controls.Add(this.materialListBox);
            this.materialGroupBox.Controls.Add(this.materialImageGroup);
            this.materialGroupBox.Location = new System.Drawing.Point(8, 8);
            this.materialGroupBox.Name = "materialGroupBox";
            this.materialGroupBox.Size = new System.Drawing.Size(544, 306);
            this.materialGroupBox.TabIndex = 0;
            this.materialGroupBox.TabStop = false;
            this.materialGroupBox.Text = "素材一覧";
            // 
            // materialListBox
            // 
            this.materialListBox.DataSource = this.materialBindingSource;
            this.materialListBox.DisplayMember = "Filename";
            this.materialListBox.ItemHeight = 12;
            this.materialListBox.Location = new System.Drawing.Point(6, 16);
            this.materialListBox.Name = "materialListBox";
            this.materialListBox.Size = new System.Drawing.Size(252, 280);
            this.materialListBox.TabIndex = 4;
            this.materialListBox.ValueMember = "Filename";
            // 
            // materialBindingSource
            // 
            this.materialBindingSource.DataSource = typeof(Zalletix.Model.Materials.Material);
            // 
            // materialImageGroup
            // 
            this.materialImageGroup.Controls.Add(this.imageDataPictureBox);
            this.materialImageGroup.Location = new System.Drawing.Point(264, 16);
            this.materialImageGroup.Name = "materialImageGroup";
            this.materialImageGroup.Size = new System.Drawing.Size(272, 280);
            this.materialImageGroup.TabIndex = 4;
            this.materialImageGroup.TabStop = false;
            this.materialImageGroup.Text = "素材の詳細";
            // 
            // imageDataPictureBox
            // 
            this.imageDataPictureBox.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.materialBindingSource, "ImageData", true));
            this.imageDataPictureBox.Location = new System.Drawing.Point(6, 18);
            this.imageDataPictureBox.Name = "imageDataPictureBox";
            this.imageDataPictureBox.Size = new System.Drawing.Size(260, 256);
            this.imageDataPictureBox.TabIndex = 1;
            this.imageDataPictureBox.TabStop = false;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(384, 320);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(472, 320);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // loadMaterialButton
            // 
            this.loadMaterialButton.Location = new System.Drawing.Point(8, 320);
            this.loadMaterialButton.Name = "loadMaterialButton";
            this.loadMaterialButton.Size = new System.Drawing.Size(136, 23);
            this.loadMaterialButton.TabIndex = 3;
            this.loadMaterialButton.Text = "素材ファイルの読み込み";
            this.loadMaterialButton.Click += new System.EventHandler(this.loadMaterialButton_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.Title = "素材の選択";
            // 
            // MaterialDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.AutoScroll = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(560, 351);
            this.ControlBox = false;
            this.Controls.Add(this.loadMaterialButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.materialGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximumSize = new System.Drawing.Size(566, 383);
            this.MinimumSize = new System.Drawing.Size(566, 383);
            this.Name = "MaterialDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "画像の選択";
            this.materialGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.materialBindingSource)).EndInit();
            this.materialImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageDataPictureBox)).EndInit();
            this.ResumeLayout(false);

        }


        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Current is null when the list is empty, and the as cast gives null for any item
                // that is not a Material.
                resultMaterial = materialBindingSource.Current as Material;

                if (resultMaterial == null)
                {
                    MessageBox.Show(this, Zalletix.Framework.Internationalization.StringResources.GetString("NoSelectedMaterial"));
                }

                // The dialog closes even after the message, so an empty pick reaches the caller as
                // a null ResultMaterial.
                this.Close();
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex.ToString());
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared so the caller sees null after Cancel, whatever value was set before.
                resultMaterial = null;
                this.Close();
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex.ToString());
            }
        }

        private void loadMaterialButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the Sounds kind gets the music filter; every other kind is offered bitmap
                // and PNG images.
                if (this.materialType.Equals(MaterialTypes.Sounds))
                {
                    openFileDialog.Filter = "音楽ファイル(*.MID;*.WAV;*.MP3)|*.MID;*.WAV;*.MP3";
                }
                else
                {
                    openFileDialog.Filter = "画像ファイル(*.BMP;*.PNG)|*.BMP;*.PNG";
                }

                // Several files may be selected; any result other than OK leaves the folder and
                // the list unchanged.
                DialogResult result = openFileDialog.ShowDialog();

                // 選択したファイルを現在のゲームにコピーし、素材一覧を更新します。
                if (result.Equals(DialogResult.OK))
                {
                    // 素材の保存先フォルダ名を取得
                    string materialFolder = Zalletix.Model.Enums.Folders.GetMaterialFolder(materialType);

                    // ファイル名一覧
                    string[] fileNames = openFileDialog.FileNames;

                    // Each file is copied under its own name with overwrite on, so two selected
                    // files with the same name leave the later copy in the folder.
                    foreach (string filename in fileNames)
                    {
                        FileInfo fileInfo = new FileInfo(filename);

                        // 素材フォルダにファイルをコピー（既存のファイルは上書き）
                        FileSystem.CopyFile(
                                 filename,
                                 materialFolder + fileInfo.Name,
                                 true);

                        // 素材を作ってリストに追加
                        Material newMaterial = factory.CreateMaterial(this.materialType, fileInfo.Name);
                        // The new material appears in the list box at once, after the entries the
                        // constructor loaded.
                        this.materialBindingSource.Add(newMaterial);
                    }
                }
            }
            catch (Exception ex)
            {
                Zalletix.Framework.Logging.Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// ダイアログ表示後にこのプロパティで選択した素材を受け取る事が出来ます。選択されなかった場合は null です。
        /// </summary>
        public Material ResultMaterial
        {
            get { return resultMaterial; }
        }
    }
}
