/*
 * A fixed-size dialog with character info on the left, a face panel and a read-only profile box,
 * and two data grids on the right. The magic grid is bound through magicDataView to a table of
 * name, learnable flag (bool) and learning level (int). The item grid is bound through
 * itemDataView to a table of name, equipable flag and usable flag (both bool). Both views forbid
 * adding and deleting rows, so the grids can only edit rows that already exist. Both tables belong
 * to one DataSet with the ja-JP locale. The dialog closes on either button, and nothing here loads
 * rows into the tables or reads edits back out.
 */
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
		private System.Windows.Forms.DataGrid learningMagicDataGrid;
		private System.Windows.Forms.GroupBox equipItemGroup;
		private System.Windows.Forms.DataGrid equipItemDataGrid;
		private System.Windows.Forms.GroupBox magicInfoGroup;
		private System.Windows.Forms.GroupBox itemInfoGroup;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private System.Data.DataTable learningMagicTable;
		private System.Data.DataTable equipItemTable;
		private System.Data.DataColumn magicNameColumn;
		private System.Data.DataColumn learnableColumn;
		private System.Data.DataColumn learningLevelColumn;
		private System.Data.DataColumn itemNameColumn;
		private System.Data.DataColumn equipableColumn;
		private System.Data.DataSet equipLearningDataSet;
		private System.Data.DataView magicDataView;
		private System.Data.DataView itemDataView;
		private System.Windows.Forms.GroupBox charaInfoGroup;
		private System.Windows.Forms.GroupBox charaImageGroup;
		private System.Windows.Forms.Panel viewFaceImagePanel;
		private System.Data.DataColumn usableColumn;
		private System.Windows.Forms.TextBox characterProfileText;
		/// <summary> 必要なデザイン変数です。 </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls and the data objects, so both tables start with no rows.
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
			this.learningMagicDataGrid = new System.Windows.Forms.DataGrid();
			this.magicDataView = new System.Data.DataView();
			this.learningMagicTable = new System.Data.DataTable();
			this.magicNameColumn = new System.Data.DataColumn();
			this.learnableColumn = new System.Data.DataColumn();
			this.learningLevelColumn = new System.Data.DataColumn();
			this.equipItemGroup = new System.Windows.Forms.GroupBox();
			this.itemInfoGroup = new System.Windows.Forms.GroupBox();
			this.equipItemDataGrid = new System.Windows.Forms.DataGrid();
			this.itemDataView = new System.Data.DataView();
			this.equipItemTable = new System.Data.DataTable();
			this.itemNameColumn = new System.Data.DataColumn();
			this.equipableColumn = new System.Data.DataColumn();
			this.usableColumn = new System.Data.DataColumn();
			this.cancelButton = new System.Windows.Forms.Button();
			this.acceptButton = new System.Windows.Forms.Button();
			this.equipLearningDataSet = new System.Data.DataSet();
			this.charaInfoGroup = new System.Windows.Forms.GroupBox();
			this.characterProfileText = new System.Windows.Forms.TextBox();
			this.charaImageGroup = new System.Windows.Forms.GroupBox();
			this.viewFaceImagePanel = new System.Windows.Forms.Panel();
			this.learningMagicGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.learningMagicDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.magicDataView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.learningMagicTable)).BeginInit();
			this.equipItemGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.equipItemDataGrid)).BeginInit();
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
			this.learningMagicGroup.Controls.Add(this.learningMagicDataGrid);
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
			// learningMagicDataGrid
			// 
			this.learningMagicDataGrid.CaptionVisible = false;
			this.learningMagicDataGrid.DataMember = "";
			this.learningMagicDataGrid.DataSource = this.magicDataView;
			this.learningMagicDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.learningMagicDataGrid.Location = new System.Drawing.Point(8, 16);
			this.learningMagicDataGrid.Name = "learningMagicDataGrid";
			this.learningMagicDataGrid.RowHeadersVisible = false;
			this.learningMagicDataGrid.Size = new System.Drawing.Size(240, 200);
			this.learningMagicDataGrid.TabIndex = 0;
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
																					  this.magicNameColumn,
																					  this.learnableColumn,
																					  this.learningLevelColumn});
			this.learningMagicTable.TableName = "習得魔法一覧";
			// 
			// magicNameColumn
			// 
			this.magicNameColumn.Caption = "名前";
			this.magicNameColumn.ColumnName = "名前";
			// 
			// learnableColumn
			// 
			this.learnableColumn.Caption = "習得可能";
			this.learnableColumn.ColumnName = "習得可能";
			this.learnableColumn.DataType = typeof(bool);
			// 
			// learningLevelColumn
			// 
			this.learningLevelColumn.Caption = "習得LV";
			this.learningLevelColumn.ColumnName = "習得LV";
			this.learningLevelColumn.DataType = typeof(int);
			// 
			// equipItemGroup
			// 
			this.equipItemGroup.Controls.Add(this.itemInfoGroup);
			this.equipItemGroup.Controls.Add(this.equipItemDataGrid);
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
			// equipItemDataGrid
			// 
			this.equipItemDataGrid.CaptionVisible = false;
			this.equipItemDataGrid.DataMember = "";
			this.equipItemDataGrid.DataSource = this.itemDataView;
			this.equipItemDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.equipItemDataGrid.Location = new System.Drawing.Point(8, 16);
			this.equipItemDataGrid.Name = "equipItemDataGrid";
			this.equipItemDataGrid.RowHeadersVisible = false;
			this.equipItemDataGrid.Size = new System.Drawing.Size(240, 200);
			this.equipItemDataGrid.TabIndex = 0;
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
																				  this.itemNameColumn,
																				  this.equipableColumn,
																				  this.usableColumn});
			this.equipItemTable.TableName = "装備アイテム一覧";
			// 
			// itemNameColumn
			// 
			this.itemNameColumn.Caption = "名前";
			this.itemNameColumn.ColumnName = "名前";
			// 
			// equipableColumn
			// 
			this.equipableColumn.Caption = "装備可";
			this.equipableColumn.ColumnName = "装備可";
			this.equipableColumn.DataType = typeof(bool);
			// 
			// usableColumn
			// 
			this.usableColumn.ColumnName = "使用可";
			this.usableColumn.DataType = typeof(bool);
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
			((System.ComponentModel.ISupportInitialize)(this.learningMagicDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.magicDataView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.learningMagicTable)).EndInit();
			this.equipItemGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.equipItemDataGrid)).EndInit();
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
				// cancelButton also has DialogResult set to Cancel, so a ShowDialog caller
				// receives Cancel.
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
				// acceptButton has no DialogResult set, so when this closes a modal dialog,
				// WinForms reports Cancel to the ShowDialog caller as well.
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
