/*
 * Lists the current game's equipment points so the user can pick one. A pick is read from
 * SelectedPoint after the dialog closes; it stays null on cancel, or when OK is pressed with no
 * row selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;

namespace Zalletix.GUI.Editor.Dialogs
{
	/// <summary>
	/// ゲームの装備部位から1つを選ぶダイアログです。OK で閉じたときに SelectedPoint が選ばれた部位になります。
	/// </summary>
	public class EquipmentPointListDialog : Form
	{
		private ListBox pointList;
		private Button okButton;
		private Button cancelButton;
		private EquipmentPoint selectedPoint;

		public EquipmentPoint SelectedPoint
		{
			get { return this.selectedPoint; }
		}

		public EquipmentPointListDialog(EditingModelFactory factory)
		{
			InitializeComponent();
			try {
				foreach (EquipmentPoint point in factory.CurrentGame.EquipmentPoints)
					this.pointList.Items.Add(point);
			}catch (Exception e) {Logger.Fatal(e);}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// A double-click on a row also comes here. The OK button has no DialogResult of its
			// own, so a caller tells a pick from a cancel by SelectedPoint being non-null.
			this.selectedPoint = this.pointList.SelectedItem as EquipmentPoint;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void InitializeComponent()
		{
			this.pointList = new ListBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.pointList.Location = new Point(12, 12);
			this.pointList.Size = new Size(200, 160);
			this.pointList.DoubleClick += new EventHandler(this.okButton_Click);
			this.okButton.Location = new Point(56, 180);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(137, 180);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(224, 215);
			this.Controls.Add(this.pointList);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "装備部位の選択";
			this.ResumeLayout(false);
		}
	}
}
