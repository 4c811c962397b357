using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model.Casts;
using Zalletix.GameRendering;
using Zalletix.Model;
using Zalletix.GUI.Commands;
using System.Data;
namespace Zalletix.GUI.Editor.Dialogs
{
	/// <summary>
	/// EquipLearningEditor の概要の説明です。
	/// </summary>
	public class EquipLearningEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox learningMagicGroup;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.GroupBox equipItemGroup;
		private System.Windows.Forms.DataGrid dataGrid2;
		private System.Windows.Forms.GroupBox magicInfoGroup;
		private System.Windows.Forms.GroupBox itemInfoGroup;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private System.Data.DataTable learningMagicTable;
		private System.Data.DataTable equipItemTable;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataSet equipLearningDataSet;
		/// <summary>
		/// Both views forbid adding and deleting rows, so the grids can only edit rows put in by
		/// code.
		/// </summary>
		private System.Data.DataView magicDataView;
		private System.Data.DataView itemDataView;
		private System.Windows.Forms.GroupBox charaInfoGroup;
		private System.Windows.Forms.GroupBox charaImageGroup;
		private System.Windows.Forms.Panel viewFaceImagePanel;
		private System.Data.DataColumn dataColumn6;
		private System.Windows.Forms.TextBox characterProfileText;
		/// <summary> 必要なデザイン変数です。 </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Dialog showing a character with two grids: magic it can learn (name, learnable flag,
		/// level) and items it can equip (name, equippable, usable). The tables are built empty in
		/// the designer; no rows are filled here.
		/// </summary>
		public EquipLearningEditor()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the base form is always
			// disposed.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.learningMagicGroup = new System.Windows.Forms.GroupBox();
			this.magicInfoGroup = new System.Windows.Forms.GroupBox();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.magicDataView = new System.Data.DataView();
			this.learningMagicTable = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.equipItemGroup = new System.Windows.Forms.GroupBox();
			this.itemInfoGroup = new System.Windows.Forms.GroupBox();
			this.dataGrid2 = new System.Windows.Forms.DataGrid();
			this.itemDataView = new System.Data.DataView();
			this.equipItemTable = new System.Data.DataTable();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.cancelButton = new System.Windows.Forms.Button();
			this.acceptButton = new System.Windows.Forms.Button();
			this.equipLearningDataSet = new System.Data.DataSet();
			this.charaInfoGroup = new System.Windows.Forms.GroupBox();
			this.characterProfileText = new System.Windows.Forms.TextBox();
			this.charaImageGroup = new System.Windows.Forms.GroupBox();
			this.viewFaceImagePanel = new System.Windows.Forms.Panel();
			this.learningMagicGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.magicDataView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.learningMagicTable)).BeginInit();
			this.equipItemGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemDataView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.equipItemTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.equipLearningDataSet)).BeginInit();
			this.charaInfoGroup.SuspendLayout();
			this.charaImageGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// learningMagicGroup
			// 
			this.learningMagicGroup.Controls.Add(this.magicInfoGroup);
			this.learningMagicGroup.Controls.Add(this.dataGrid1);
			this.learningMagicGroup.Location = new System.Drawing.Point(192, 16);
			this.learningMagicGroup.Name = "learningMagicGroup";
			this.learningMagicGroup.Size = new System.Drawing.Size(488, 224);
			this.learningMagicGroup.TabIndex = 13;
			this.learningMagicGroup.TabStop = false;
			this.learningMagicGroup.Text = "習得できる魔法の設定";
			// 
			// magicInfoGroup
			// 
			this.magicInfoGroup.Location = new System.Drawing.Point(256, 16);
			this.magicInfoGroup.Name = "magicInfoGroup";
			this.magicInfoGroup.Size = new System.Drawing.Size(224, 200);
			this.magicInfoGroup.TabIndex = 1;
			this.magicInfoGroup.TabStop = false;
			this.magicInfoGroup.Text = "魔法の情報";
			// 
			// dataGrid1
			// 
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.DataSource = this.magicDataView;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(8, 16);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.Size = new System.Drawing.Size(240, 200);
			this.dataGrid1.TabIndex = 0;
			// 
			// magicDataView
			// 
			this.magicDataView.AllowDelete = false;
			this.magicDataView.AllowNew = false;
			this.magicDataView.Table = this.learningMagicTable;
			// 
			// learningMagicTable
			// 
			this.learningMagicTable.Columns.AddRange(new System.Data.DataColumn[] {
																					  this.dataColumn1,
																					  this.dataColumn2,
																					  this.dataColumn3});
			this.learningMagicTable.TableName = "習得魔法一覧";
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "名前";
			this.dataColumn1.ColumnName = "名前";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "習得可能";
			this.dataColumn2.ColumnName = "習得可能";
			this.dataColumn2.DataType = typeof(bool);
			// 
			// dataColumn3
			// 
			this.dataColumn3.Caption = "習得LV";
			this.dataColumn3.ColumnName = "習得LV";
			this.dataColumn3.DataType = typeof(int);
			// 
			// equipItemGroup
			// 
			this.equipItemGroup.Controls.Add(this.itemInfoGroup);
			this.equipItemGroup.Controls.Add(this.dataGrid2);
			this.equipItemGroup.Location = new System.Drawing.Point(192, 240);
			this.equipItemGroup.Name = "equipItemGroup";
			this.equipItemGroup.Size = new System.Drawing.Size(488, 224);
			this.equipItemGroup.TabIndex = 14;
			this.equipItemGroup.TabStop = false;
			this.equipItemGroup.Text = "装備できるアイテムの一覧";
			// 
			// itemInfoGroup
			// 
			this.itemInfoGroup.Location = new System.Drawing.Point(256, 16);
			this.itemInfoGroup.Name = "itemInfoGroup";
			this.itemInfoGroup.Size = new System.Drawing.Size(224, 200);
			this.itemInfoGroup.TabIndex = 1;
			this.itemInfoGroup.TabStop = false;
			this.itemInfoGroup.Text = "アイテムの情報";
			// 
			// dataGrid2
			// 
			this.dataGrid2.CaptionVisible = false;
			this.dataGrid2.DataMember = "";
			this.dataGrid2.DataSource = this.itemDataView;
			this.dataGrid2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid2.Location = new System.Drawing.Point(8, 16);
			this.dataGrid2.Name = "dataGrid2";
			this.dataGrid2.RowHeadersVisible = false;
			this.dataGrid2.Size = new System.Drawing.Size(240, 200);
			this.dataGrid2.TabIndex = 0;
			// 
			// itemDataView
			// 
			this.itemDataView.AllowDelete = false;
			this.itemDataView.AllowNew = false;
			this.itemDataView.Table = this.equipItemTable;
			// 
			// equipItemTable
			// 
			this.equipItemTable.Columns.AddRange(new System.Data.DataColumn[] {
																				  this.dataColumn4,
																				  this.dataColumn5,
																				  this.dataColumn6});
			this.equipItemTable.TableName = "装備アイテム一覧";
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "名前";
			this.dataColumn4.ColumnName = "名前";
			// 
			// dataColumn5
			// 
			this.dataColumn5.Caption = "装備可";
			this.dataColumn5.ColumnName = "装備可";
			this.dataColumn5.DataType = typeof(bool);
			// 
			// dataColumn6
			// 
			this.dataColumn6.ColumnName = "使用可";
			this.dataColumn6.DataType = typeof(bool);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(584, 472);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 23);
			this.cancelButton.TabIndex = 16;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// acceptButton
			// 
			this.acceptButton.Location = new System.Drawing.Point(480, 472);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(88, 23);
			this.acceptButton.TabIndex = 15;
			this.acceptButton.Text = "OK";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// equipLearningDataSet
			// 
			this.equipLearningDataSet.DataSetName = "NewDataSet";
			this.equipLearningDataSet.Locale = new System.Globalization.CultureInfo("ja-JP");
			this.equipLearningDataSet.Tables.AddRange(new System.Data.DataTable[] {
																					  this.learningMagicTable,
																					  this.equipItemTable});
			// 
			// charaInfoGroup
			// 
			this.charaInfoGroup.Controls.Add(this.characterProfileText);
			this.charaInfoGroup.Controls.Add(this.charaImageGroup);
			this.charaInfoGroup.Location = new System.Drawing.Point(8, 8);
			this.charaInfoGroup.Name = "charaInfoGroup";
			this.charaInfoGroup.Size = new System.Drawing.Size(176, 456);
			this.charaInfoGroup.TabIndex = 17;
			this.charaInfoGroup.TabStop = false;
			this.charaInfoGroup.Text = "キャラの情報";
			// 
			// characterProfileText
			// 
			this.characterProfileText.Location = new System.Drawing.Point(8, 120);
			this.characterProfileText.Multiline = true;
			this.characterProfileText.Name = "characterProfileText";
			this.characterProfileText.ReadOnly = true;
			this.characterProfileText.Size = new System.Drawing.Size(160, 328);
			this.characterProfileText.TabIndex = 11;
			this.characterProfileText.Text = "";
			// 
			// charaImageGroup
			// 
			this.charaImageGroup.Controls.Add(this.viewFaceImagePanel);
			this.charaImageGroup.Location = new System.Drawing.Point(40, 16);
			this.charaImageGroup.Name = "charaImageGroup";
			this.charaImageGroup.Size = new System.Drawing.Size(96, 96);
			this.charaImageGroup.TabIndex = 10;
			this.charaImageGroup.TabStop = false;
			this.charaImageGroup.Text = "画像";
			// 
			// viewFaceImagePanel
			// 
			this.viewFaceImagePanel.Location = new System.Drawing.Point(16, 16);
			this.viewFaceImagePanel.Name = "viewFaceImagePanel";
			this.viewFaceImagePanel.Size = new System.Drawing.Size(64, 64);
			this.viewFaceImagePanel.TabIndex = 6;
			// 
			// EquipLearningEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(690, 503);
			this.Controls.Add(this.charaInfoGroup);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.equipItemGroup);
			this.Controls.Add(this.learningMagicGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EquipLearningEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EquipLearningEditor";
			this.learningMagicGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.magicDataView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.learningMagicTable)).EndInit();
			this.equipItemGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemDataView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.equipItemTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.equipLearningDataSet)).EndInit();
			this.charaInfoGroup.ResumeLayout(false);
			this.charaImageGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region ButtonEvents

		#region cancelButton_Click
		/// <summary>
		/// キャンセルを押した時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cancel also carries DialogResult.Cancel from the designer, so a modal caller
				// gets Cancel.
				this.Close();
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
		}
		#endregion

		#region acceptButton_Click
		/// <summary>
		/// OKを押した時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// OK closes the same way as cancel and sets no DialogResult, so a caller cannot
				// tell the two apart by result.
				this.Close();
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
		}
		#endregion
		#endregion
	}
}
