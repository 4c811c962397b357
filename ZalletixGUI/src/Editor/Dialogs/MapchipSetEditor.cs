/*
 * A docked window for editing a map chip set's name, image and per-chip collision and encounter
 * values, drawn by a MapchipRenderer onto a panel. The constructor clones the chip set it is
 * given, and every edit (collision clicks, encounter clicks and drags, image choice) changes only
 * the clone. The update button writes the name and the clone back onto the original with Assign,
 * while cancel just closes the window. The type toolbar sets editType, which decides what mouse
 * input does and which attribute the renderer shows. Holding Shift switches collision clicks to
 * single triangles, and the scroll bar offsets both drawing and hit testing over a 256 by 1024
 * pixel sheet.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.Framework.Logging;
using Zalletix.Framework.Commands;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Maps;
using Zalletix.GUI.Commands;
using Zalletix.GUI.Dialog;
using Zalletix.GUI.Helpers;
using Zalletix.GUI.Model;
using Zalletix.API.Realizations;
using Zalletix.API.Realizations.UI.Renderers;

#endregion

namespace Zalletix.GUI.Editor.Dialogs
{
	/// <summary>
	/// MapchipSetEditor の概要の説明です。
	/// </summary>
	public class MapchipSetEditor : DockContent
	{
		#region フィールド

		/// <summary>
		/// 画像変更ボタン
		/// </summary>
		private Button changeImageButton;

		/// <summary>
		/// 更新ボタン
		/// </summary>
		private Button acceptButton;

		/// <summary>
		/// 中止ボタン
		/// </summary>
		private Button cancelButton;

		/// <summary>
		/// タイプ ToolBar
		/// </summary>
		private ToolBar typeToolBar;

		/// <summary>
		/// 衝突判定 ToolButton
		/// </summary>
		private ToolBarButton collisionTypeButton;

		/// <summary>
		/// 敵出現率 ToolButton
		/// </summary>
		private ToolBarButton encountTypeButton;

		/// <summary>
		/// なし ToolButton
		/// </summary>
		private ToolBarButton noneTypeButton;

		/// <summary>
		/// マップチップ Panel
		/// </summary>
		private Panel mapchipPanel;

		/// <summary>
		/// 乗り物 ToolButton
		/// </summary>
		private ToolBarButton rideTypeButton;

		/// <summary>
		/// 名前ラベル
		/// </summary>
		private Label nameLabel;

		/// <summary>
		/// 名前テキストボックス
		/// </summary>
		private TextBox nameTextBox;

		/// <summary>
		/// 詳細 GroupBox
		/// </summary>
		private GroupBox infoGroup;

		/// <summary>
		/// V スクロールバー
		/// </summary>
		private VScrollBar mapchipScrollBar;

		/// <summary>
		/// 編集モデルファクトリ
		/// </summary>
		private EditingModelFactory factory;

		/// <summary>
		/// ゲーム
		/// </summary>
		private Game game;

		/// <summary>
		/// 古いマップチップセット
		/// </summary>
		private MapchipSet oldchip;

		/// <summary>
		/// マップチップセット
		/// </summary>
		private MapchipSet mapchip;

		/// <summary>
		/// マップチップセントレンダラ
		/// </summary>
		private MapchipRenderer mapchipSetRenderer;

		/// <summary>
		/// 編集タイプ
		/// </summary>
		private int editType;

		/// <summary>
		/// シフトキーが押されてるか否か
		/// </summary>
		private bool shiftPressed;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="editingModelFactory"></param>
		/// <param name="dispatcher"></param>
		public MapchipSetEditor(EditedEntity editedEntity, EditingModelFactory factory, Dispatcher dispatcher)
		{
			InitializeComponent();

			this.factory = factory;
			this.game = factory.CurrentGame;

			oldchip = editedEntity.Editable as MapchipSet;
			// Edits are made on a copy of the chip set passed in, which the update button assigns
			// back, so Cancel leaves the set as it was.
			mapchip = (MapchipSet)oldchip.Clone();
			nameTextBox.Text = mapchip.Name;

			mapchipSetRenderer = new MapchipRenderer(game);
			// The cursor is set to a point far outside the 256 by 1024 sheet.
			mapchipSetRenderer.SetCursor(new Point(-30000, -30000));
			mapchipSetRenderer.SetChipSet(mapchip);
			mapchipSetRenderer.SetTarget(mapchipPanel);

			// Called directly so the scroll range and first drawing are set up at once. It needs
			// the renderer created above because the handler draws with it.
			MapchipScrollBarResize(null, null);
		}

		#endregion

		#region メソッド

		#region (GUI) 初期化

		/// <summary>
		/// 初期化
		/// </summary>
		private void InitializeComponent()
		{
			this.mapchipScrollBar = new System.Windows.Forms.VScrollBar();
			this.infoGroup = new System.Windows.Forms.GroupBox();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.rideTypeButton = new System.Windows.Forms.ToolBarButton();
			this.mapchipPanel = new System.Windows.Forms.Panel();
			this.noneTypeButton = new System.Windows.Forms.ToolBarButton();
			this.encountTypeButton = new System.Windows.Forms.ToolBarButton();
			this.collisionTypeButton = new System.Windows.Forms.ToolBarButton();
			this.typeToolBar = new System.Windows.Forms.ToolBar();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.changeImageButton = new System.Windows.Forms.Button();
			this.infoGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// mapchipScrollBar
			// 
			this.mapchipScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mapchipScrollBar.Location = new System.Drawing.Point(508, 72);
			this.mapchipScrollBar.Name = "mapchipScrollBar";
			this.mapchipScrollBar.Size = new System.Drawing.Size(18, 367);
			this.mapchipScrollBar.TabIndex = 1;
			this.mapchipScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.MapchipScrollBarScroll);
			this.mapchipScrollBar.Resize += new System.EventHandler(this.MapchipScrollBarResize);
			// 
			// infoGroup
			// 
			this.infoGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.infoGroup.Controls.Add(this.nameTextBox);
			this.infoGroup.Controls.Add(this.nameLabel);
			this.infoGroup.Location = new System.Drawing.Point(8, 8);
			this.infoGroup.Name = "infoGroup";
			this.infoGroup.Size = new System.Drawing.Size(236, 458);
			this.infoGroup.TabIndex = 4;
			this.infoGroup.TabStop = false;
			this.infoGroup.Text = "マップチップの詳細";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.nameTextBox.Location = new System.Drawing.Point(56, 24);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(172, 19);
			this.nameTextBox.TabIndex = 3;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 24);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(40, 23);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.Text = "名前";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rideTypeButton
			// 
			this.rideTypeButton.Name = "rideTypeButton";
			this.rideTypeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.rideTypeButton.Tag = "Type3";
			this.rideTypeButton.Text = "乗り物";
			// 
			// mapchipPanel
			// 
			this.mapchipPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mapchipPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.mapchipPanel.Location = new System.Drawing.Point(252, 72);
			this.mapchipPanel.Name = "mapchipPanel";
			this.mapchipPanel.Size = new System.Drawing.Size(256, 367);
			this.mapchipPanel.TabIndex = 0;
			this.mapchipPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mapchipPanel_MouseUp);
			this.mapchipPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mapchipPanel_MouseDown);
			this.mapchipPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapchipPanelMouseMove);
			this.mapchipPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.MapchipPanelPaint);
			// 
			// noneTypeButton
			// 
			this.noneTypeButton.Name = "noneTypeButton";
			this.noneTypeButton.Pushed = true;
			this.noneTypeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.noneTypeButton.Tag = "Type0";
			this.noneTypeButton.Text = "無し";
			// 
			// encountTypeButton
			// 
			this.encountTypeButton.Name = "encountTypeButton";
			this.encountTypeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.encountTypeButton.Tag = "Type2";
			this.encountTypeButton.Text = "敵出現率";
			// 
			// collisionTypeButton
			// 
			this.collisionTypeButton.Name = "collisionTypeButton";
			this.collisionTypeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.collisionTypeButton.Tag = "Type1";
			this.collisionTypeButton.Text = "衝突";
			// 
			// typeToolBar
			// 
			this.typeToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.typeToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.noneTypeButton,
																							this.collisionTypeButton,
																							this.encountTypeButton,
																							this.rideTypeButton});
			this.typeToolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.typeToolBar.DropDownArrows = true;
			this.typeToolBar.Location = new System.Drawing.Point(252, 16);
			this.typeToolBar.Name = "typeToolBar";
			this.typeToolBar.ShowToolTips = true;
			this.typeToolBar.Size = new System.Drawing.Size(272, 41);
			this.typeToolBar.TabIndex = 8;
			this.typeToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TypeToolBarButtonClick);
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Location = new System.Drawing.Point(364, 472);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 24);
			this.acceptButton.TabIndex = 6;
			this.acceptButton.Text = "更新(&U)";
			this.acceptButton.Click += new System.EventHandler(this.AcceptButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(445, 472);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "中止(&C)";
			this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// changeImageButton
			// 
			this.changeImageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.changeImageButton.Location = new System.Drawing.Point(336, 442);
			this.changeImageButton.Name = "changeImageButton";
			this.changeImageButton.Size = new System.Drawing.Size(184, 24);
			this.changeImageButton.TabIndex = 9;
			this.changeImageButton.Text = "使用する画像の変更(&C)";
			this.changeImageButton.Click += new System.EventHandler(this.ChangeImageButtonClick);
			// 
			// MapchipSetEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(532, 508);
			this.Controls.Add(this.changeImageButton);
			this.Controls.Add(this.typeToolBar);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.mapchipScrollBar);
			this.Controls.Add(this.mapchipPanel);
			this.Controls.Add(this.infoGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MapchipSetEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TabText = "マップチップの設定";
			this.Text = "マップチップの設定";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MapchipEditor_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapchipEditor_KeyDown);
			this.infoGroup.ResumeLayout(false);
			this.infoGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region メソッド(Event Handler)

		/// <summary>
		/// mapchipScrollBar の mapchipScrollBar_Scroll イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapchipScrollBarScroll(object sender, ScrollEventArgs e)
		{
			// The scroll value is the vertical pixel offset into the sheet, the same offset the
			// edit methods add to mouse Y.
			mapchipSetRenderer.SetPosition(0, e.NewValue);
			mapchipSetRenderer.Render(mapchipPanel);
		}

		/// <summary>
		/// mapchipScrollBar の mapchipScrollBar_Resize イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapchipScrollBarResize(object sender, System.EventArgs e)
		{
			// rest is how many pixels of the 1024-pixel-high sheet don't fit. At height 367 it is
			// 656, so scrolling is enabled; from height 1023 up it is 0 or less, so the bar is
			// reset to 0 and disabled.
			int rest = 1024 - mapchipScrollBar.Height - 1;
			if (rest <= 0)
			{
				mapchipScrollBar.Value = 0;
				mapchipScrollBar.Enabled = false;
			}
			else
			{
				mapchipScrollBar.Enabled = true;
				mapchipScrollBar.Maximum = 1024;
				// WinForms lets a scroll bar reach at most Maximum - LargeChange + 1. At height
				// 367 that is 658, and 658 + 367 covers the sheet's last row; SmallChange is then
				// 36.
				mapchipScrollBar.LargeChange = mapchipScrollBar.Height;
				mapchipScrollBar.SmallChange = mapchipScrollBar.LargeChange / 10;
			}
			// The renderer is re-synced after each resize because the value may have just been
			// forced to 0.
			mapchipSetRenderer.SetPosition(0, mapchipScrollBar.Value);
			mapchipSetRenderer.Render(mapchipPanel);
		}

		/// <summary>
		/// mapchipPanel の mapchipPanel_Paint イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapchipPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The renderer draws straight onto the panel on every repaint, so scrolling, edits and
			// image changes all show through the same call.
			this.mapchipSetRenderer.Render(this.mapchipPanel);
		}

		/// <summary>
		/// cancelButton の cancelButton_Click イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CancelButtonClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// acceptButton の acceptButton_Click イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AcceptButtonClick(object sender, System.EventArgs e)
		{
			// The name and every edit of the copy are written back to the chip set on update.
			mapchip.Name = nameTextBox.Text;
			// The original object is updated through Assign rather than replaced, so anything
			// already holding it sees the edits.
			oldchip.Assign(mapchip);
			this.Close();
		}

		/// <summary>
		/// typeToolBar の typeToolBar_ButtonClick イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TypeToolBarButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The other Type buttons are unpushed so the toolbar acts as one choice. The clicked
			// button keeps whatever Pushed state its toggle click left it in.
			MapEditHelper.SetGroupButton(e.Button, typeToolBar.Buttons, "Type");
			// Tags Type0 to Type3 (none, collision, encounter, ride) become editType 0 to 3; any
			// other tag leaves editType as it was.
			switch ((string)e.Button.Tag)
			{
				case "Type0":
					this.editType = 0;
					break;
				case "Type1":
					this.editType = 1;
					break;
				case "Type2":
					this.editType = 2;
					break;
				case "Type3":
					this.editType = 3;
					break;
			}
			// Types 0 and 3 only change what is shown, since the mouse handlers act on types 1 and
			// 2 alone.
			this.mapchipSetRenderer.AttributeType = this.editType;
			this.mapchipSetRenderer.Render(this.mapchipPanel);
		}

		/// <summary>
		/// mapchipPanel の mapchipPanel_MouseDown イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mapchipPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A press edits collision or encounter; the other types ignore it.
			switch (this.editType)
			{
				case 1:
					this.collisionEdit(e);
					break;
				case 2:
					this.encountEdit(e);
					break;
			}
		}

		/// <summary>
		/// マップチップパネルの MouseMove イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapchipPanelMouseMove(object sender, MouseEventArgs e)
		{
			switch (this.editType)
			{

				// Each move event with type 2 runs an encounter edit, so dragging with a button
				// held keeps changing counts. With no button held, it only redraws.
				case 2:
					this.encountEdit(e);
					break;
			}
		}

		/// <summary>
		/// 当たり判定を編集する
		/// </summary>
		/// <param name="e"></param>
		private void collisionEdit(MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					int x = e.X;
					// Panel Y plus the scroll offset gives the Y on the full sheet.
					int y = e.Y + mapchipScrollBar.Value;
					int sheetWidth = 256;
					int sheetHeight = 1024;

					// The sheet is 8 chips wide and 32 tall at 32 pixels each; points outside the
					// tested range are ignored.
					if (x > 0 && x < sheetWidth && y > 0 && y < sheetHeight)
					{
						// 32x32のマップチップでの現座標を割り出す
						int sub_x = x % 32;
						int sub_y = y % 32;
						// Example: x 70, y 45 at scroll 0 gives sub 6, 13 and chip (2, 1).
						x = (x / 32);
						y = (y / 32);

						if (shiftPressed)
						{
							// With Shift held, the chip's two diagonals split it into four
							// triangles, and only one is flipped: top 0, right 1, bottom 2, left
							// 3. For sub 6, 13, sub_x < sub_y and the sum 19 <= 32, so triangle 3
							// (left) flips.
							if (sub_x >= sub_y)
							{
								if ((sub_x + sub_y) <= 32)
									this.mapchip[x, y].FlipCollision(0);
								else
									this.mapchip[x, y].FlipCollision(1);
							}
							else if (sub_x < sub_y)
							{
								if ((sub_x + sub_y) <= 32)
									this.mapchip[x, y].FlipCollision(3);
								else
									this.mapchip[x, y].FlipCollision(2);
							}
						}
						else
						{
							// 既に当たり判定が入っていればdelete
							if (this.mapchip[x, y].GetCollision(0) ||
									this.mapchip[x, y].GetCollision(1) ||
									this.mapchip[x, y].GetCollision(2) ||
									this.mapchip[x, y].GetCollision(3))
							{
								// 全部消す
								this.mapchip[x, y].SetCollision(false, 0);
								this.mapchip[x, y].SetCollision(false, 1);
								this.mapchip[x, y].SetCollision(false, 2);
								this.mapchip[x, y].SetCollision(false, 3);
							}
							else
							{
								// 全部入れる
								this.mapchip[x, y].SetCollision(true, 0);
								this.mapchip[x, y].SetCollision(true, 1);
								this.mapchip[x, y].SetCollision(true, 2);
								this.mapchip[x, y].SetCollision(true, 3);
							}
						}
						// The renderer is told which chip changed before the panel is redrawn.
						mapchipSetRenderer.SetCollision(x, y);
						mapchipSetRenderer.Render(mapchipPanel);
					}
				}
			}
			catch (Exception ex)
			{
				// An exception ends only this edit, and any flags already set on the clone stay
				// set.
				Logger.Fatal(ex.ToString());
			}
		}

		/// <summary>
		/// 敵出現率を編集する
		/// </summary>
		/// <param name="e"></param>
		private void encountEdit(MouseEventArgs e)
		{
			try
			{
				int x = e.X;
				int y = e.Y + mapchipScrollBar.Value;
				// Unlike collision, coordinates 0 are accepted here, so chip x runs 0 to 7 and y
				// runs 0 to 31.
				if (x < 0)
					return;
				if (y < 0)
					return;
				if (x >= 256)
					return;
				if (y >= 1024)
					return;

				x /= 32;
				y /= 32;

				// Left adds one and right subtracts one per event, with no clamping here. A drag
				// over one chip changes it once per move event.
				if (e.Button == MouseButtons.Left)
					mapchip[x, y].Encount++;
				else if (e.Button == MouseButtons.Right)
					mapchip[x, y].Encount--;

				mapchipSetRenderer.SetEncount(x, y);
				mapchipSetRenderer.Render(mapchipPanel);
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
		}

		/// <summary>
		/// changeImageButton の changeImageButton_Click イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ChangeImageButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.Info("マップチップ画像選択画面を表示する");
				// The dialog lists map chip images; when it gives back no material, the image
				// stays as it was.
				MaterialDialog dialog = new MaterialDialog(factory, MaterialTypes.MapchipImage);
				dialog.ShowDialog();
				if (dialog.ResultMaterial != null)
				{
					// Only the clone gets the new image, so it also reaches the original only
					// through the update button.
					this.mapchip.ChipImage = dialog.ResultMaterial;
					this.mapchipSetRenderer.Render(this.mapchipPanel);
				}
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
		}

		/// <summary>
		/// マップチップパネルの MouseUp イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mapchipPanel_MouseUp(object sender, MouseEventArgs e)
		{
			// A full garbage collection runs after every mouse release over the panel.
			System.GC.Collect();
		}

		/// <summary>
		/// マップチップエディタのKeyDownイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapchipEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview routes keys here before the child controls. Only releasing Shift itself
			// clears the flag.
			if (e.Shift)
				shiftPressed = true;
		}

		/// <summary>
		/// マップチップエディタのKeyUpイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapchipEditor_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ShiftKey)
				shiftPressed = false;
		}

		#endregion

		#endregion
	}
}
