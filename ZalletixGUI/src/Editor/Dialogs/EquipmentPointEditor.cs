/*
 * Dialog that edits one equipment point's name, how many can be equipped at once, and the points
 * it cannot be equipped together with. Pair changes go straight to the live point as the add and
 * remove buttons are pressed, and the list view is rebuilt after each one. Name and number are
 * written only when OK parses the number. Cancel compares the current pairs with the copy taken at
 * open and restores them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Helpers;
using Zalletix.Model.Casts;
using Zalletix.Model;

namespace Zalletix.GUI.Editor.Dialogs {
	public class EquipmentPointEditor : System.Windows.Forms.Form {
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.GroupBox cannotEquipTogetherGroup;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Label canEquipNumberLabel;
		private System.Windows.Forms.TextBox canEquipNumberText;
		private System.Windows.Forms.Button removeCannotEquipPointButton;
		private System.Windows.Forms.Button addCannotEquipPointButton;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The point being edited, taken from the edited entity and changed in place.
		/// </summary>
		private EquipmentPoint equipmentPoint;
		/// <summary>
		/// Passed to the selection dialog opened by the add button.
		/// </summary>
		private EditingModelFactory factory;
		private System.Windows.Forms.ListView cannotEquipPointList;
		private EquipmentPoint old;
		/// <summary>
		/// The points paired with this one when the dialog opened; the snapshot shares its list.
		/// </summary>
		private System.Collections.Generic.List<EquipmentPoint> oldPairs;
		/// <summary>
		/// If Editable is not an EquipmentPoint, the cast gives null and the first access throws;
		/// the exception is logged and the dialog keeps the designer's placeholder values.
		/// </summary>
		public EquipmentPointEditor(Zalletix.GUI.Model.EditedEntity editedEntity, EditingModelFactory factory, Zalletix.Framework.Commands.Dispatcher dispatcher) {
			InitializeComponent();
			try {
				this.equipmentPoint = editedEntity.Editable as EquipmentPoint;
				this.factory = factory;
				this.nameTextBox.Text = equipmentPoint.Name;
				this.canEquipNumberText.Text = equipmentPoint.CanEquipNumber.ToString();
				this.old = (EquipmentPoint) this.equipmentPoint.Clone();
				// The copy is taken before any edit because the point's own list changes as
				// buttons are pressed; Cancel restores from it.
				this.oldPairs = new System.Collections.Generic.List<EquipmentPoint>(this.equipmentPoint.CannotEquipTogether);
				this.ShowCannotEquipTogether();
			}catch (Exception e) {Logger.Fatal(e);}
		}
		/// <summary>
		/// Called from the constructor and after each add or remove, so the view mirrors the
		/// point's current pairs.
		/// </summary>
		public void ShowCannotEquipTogether() {
			try {
				// Clearing first keeps repeated calls from duplicating entries. The list is
				// rebuilt from the points that cannot be equipped together with this one.
				cannotEquipPointList.Clear();
				CommonListViewDesigner.AddAllItems(cannotEquipPointList, equipmentPoint.CannotEquipTogether, 7);
			}catch (Exception e) {Logger.Fatal(e);}
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.cannotEquipTogetherGroup = new System.Windows.Forms.GroupBox();
			this.removeCannotEquipPointButton = new System.Windows.Forms.Button();
			this.addCannotEquipPointButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.acceptButton = new System.Windows.Forms.Button();
			this.canEquipNumberLabel = new System.Windows.Forms.Label();
			this.canEquipNumberText = new System.Windows.Forms.TextBox();
			this.cannotEquipPointList = new System.Windows.Forms.ListView();
			this.cannotEquipTogetherGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(104, 8);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(96, 19);
			this.nameTextBox.TabIndex = 3;
			this.nameTextBox.Text = "両手武器";
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(48, 23);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.Text = "名前";
			// 
			// cannotEquipTogetherGroup
			// 
			this.cannotEquipTogetherGroup.Controls.Add(this.cannotEquipPointList);
			this.cannotEquipTogetherGroup.Controls.Add(this.removeCannotEquipPointButton);
			this.cannotEquipTogetherGroup.Controls.Add(this.addCannotEquipPointButton);
			this.cannotEquipTogetherGroup.Location = new System.Drawing.Point(8, 56);
			this.cannotEquipTogetherGroup.Name = "cannotEquipTogetherGroup";
			this.cannotEquipTogetherGroup.Size = new System.Drawing.Size(192, 192);
			this.cannotEquipTogetherGroup.TabIndex = 6;
			this.cannotEquipTogetherGroup.TabStop = false;
			this.cannotEquipTogetherGroup.Text = "同時装備不能一覧";
			// 
			// removeCannotEquipPointButton
			// 
			this.removeCannotEquipPointButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.removeCannotEquipPointButton.Location = new System.Drawing.Point(112, 160);
			this.removeCannotEquipPointButton.Name = "removeCannotEquipPointButton";
			this.removeCannotEquipPointButton.TabIndex = 5;
			this.removeCannotEquipPointButton.Text = "削除";
			this.removeCannotEquipPointButton.Click += new System.EventHandler(this.removeCannotEquipPointButton_Click);
			// 
			// addCannotEquipPointButton
			// 
			this.addCannotEquipPointButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.addCannotEquipPointButton.Location = new System.Drawing.Point(8, 160);
			this.addCannotEquipPointButton.Name = "addCannotEquipPointButton";
			this.addCannotEquipPointButton.TabIndex = 4;
			this.addCannotEquipPointButton.Text = "追加";
			this.addCannotEquipPointButton.Click += new System.EventHandler(this.addCannotEquipPointButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(112, 256);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 23);
			this.cancelButton.TabIndex = 18;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// acceptButton
			// 
			this.acceptButton.Location = new System.Drawing.Point(8, 256);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(88, 23);
			this.acceptButton.TabIndex = 17;
			this.acceptButton.Text = "OK";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// canEquipNumberLabel
			// 
			this.canEquipNumberLabel.Location = new System.Drawing.Point(8, 32);
			this.canEquipNumberLabel.Name = "canEquipNumberLabel";
			this.canEquipNumberLabel.TabIndex = 19;
			this.canEquipNumberLabel.Text = "同時装備可能数";
			// 
			// canEquipNumberText
			// 
			this.canEquipNumberText.Location = new System.Drawing.Point(104, 32);
			this.canEquipNumberText.MaxLength = 2;
			this.canEquipNumberText.Name = "canEquipNumberText";
			this.canEquipNumberText.Size = new System.Drawing.Size(96, 19);
			this.canEquipNumberText.TabIndex = 20;
			this.canEquipNumberText.Text = "1";
			// 
			// cannotEquipPointList
			// 
			this.cannotEquipPointList.Location = new System.Drawing.Point(8, 16);
			this.cannotEquipPointList.MultiSelect = false;
			this.cannotEquipPointList.Name = "cannotEquipPointList";
			this.cannotEquipPointList.Size = new System.Drawing.Size(176, 136);
			this.cannotEquipPointList.TabIndex = 6;
			this.cannotEquipPointList.View = System.Windows.Forms.View.List;
			// 
			// EquipmentPointEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(208, 285);
			this.ControlBox = false;
			this.Controls.Add(this.canEquipNumberText);
			this.Controls.Add(this.canEquipNumberLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.cannotEquipTogetherGroup);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EquipmentPointEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "装備個所の編集";
			this.cannotEquipTogetherGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region ボタンが押されたとき
		private void acceptButton_Click(object sender, System.EventArgs e){
			try {
				// Int32.Parse throws on empty or non-numeric text (MaxLength 2 allows up to 99).
				// It runs before the name is assigned, so a rejected number changes nothing, and
				// the dialog stays open with a message.
				int canEquipNumber = Int32.Parse(this.canEquipNumberText.Text);
				this.equipmentPoint.Name = this.nameTextBox.Text;
				this.equipmentPoint.CanEquipNumber = canEquipNumber;
				this.Close();
			}catch (FormatException a) {
				MessageBox.Show(this, canEquipNumberLabel.Text + StringResources.GetString("CannotParseInt"), "Zalletix", MessageBoxButtons.OK);
				Logger.Fatal(a.ToString());
			}catch (Exception a) {Logger.Fatal(a.ToString());}
		}
		private void cancelButton_Click(object sender, EventArgs e) {
			try {
				// The pairs added or removed while the dialog was open are put back as they were,
				// on both points of each pair.
				foreach (EquipmentPoint point in this.equipmentPoint.CannotEquipTogether.ToArray())
					if (!this.oldPairs.Contains(point))
						this.equipmentPoint.RemoveCannotEquipTogether(point);
				// Re-adding the original pairs brings back any that were removed while the dialog
				// was open.
				foreach (EquipmentPoint point in this.oldPairs)
					this.equipmentPoint.AddCannotEquipTogether(point);
				this.Close();
			}catch (Exception a) {Logger.Fatal(a.ToString());}
		}
		private void addCannotEquipPointButton_Click(object sender, EventArgs e) {
			try {
				EquipmentPointListDialog d = new EquipmentPointListDialog(this.factory);
				d.ShowDialog();
				EquipmentPoint point = d.SelectedPoint;
				// A null selection, or the point itself, is ignored, so this button never pairs a
				// point with itself.
				if ((point != null) && (! point.Equals(this.equipmentPoint))) {
					equipmentPoint.AddCannotEquipTogether(point);
					ShowCannotEquipTogether();
				}
				// Disposed right after reading the selection, since a form shown with ShowDialog
				// is not disposed when it closes.
				d.Dispose();
				d = null;
			}catch (Exception a) {Logger.Fatal(a.ToString());}
		}
		private void removeCannotEquipPointButton_Click(object sender, EventArgs e) {
			try {
				// MultiSelect is off, so at most one item is selected; with none, the click does
				// nothing.
				if (cannotEquipPointList.SelectedItems.Count > 0) {
					// The cast expects each list item's Tag to hold its EquipmentPoint; anything
					// else throws and is only logged.
					EquipmentPoint point = (EquipmentPoint) cannotEquipPointList.SelectedItems[0].Tag;
					equipmentPoint.RemoveCannotEquipTogether(point);
					ShowCannotEquipTogether();
				}
			}catch (Exception a) {Logger.Fatal(a.ToString());}
		}

		#endregion

	}

}
