/*
 * A dockable window lets the user pick an order type from a list panel. OK, or a double-click on
 * the list, creates an order of that type through the model factory and opens the editor that
 * matches the type. The created order is exposed through Result for the caller to read after the
 * window closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.Framework.Logging;
using Zalletix.Framework.Internationalization;
using Zalletix.Model.Casts;
using Zalletix.Model.Configurations;
using Zalletix.Model.Processable.Orders;
using Zalletix.GUI.Controls;

namespace Zalletix.GUI.Editor.Orders
{
	/// <summary>
	/// OrderSelectDialog の概要の説明です。
	/// </summary>
	/// <exclude/>
	public class OrderSelectDialog : DockContent
	{
		#region " フィールド"

		//*******
		//	フォームに表示するコントロール
		//*******
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private OrderSelectListPanel orderSelectPanel;

		//*******
		//	Control のインスタンスを構築するための変数
		//*******
		private System.ComponentModel.Container components = null;
		private Zalletix.Model.EditingModelFactory factory;//ModelFactory
		private Zalletix.Model.Processable.Orders.Order result;//選択した結果

		#endregion
    
		#region " プロパティ"
		/// <summary>
		/// 結果のパラメータ
		/// </summary>
		public Zalletix.Model.Processable.Orders.Order Result
		{
			get
			{ 
				return result; 
			}
		}
		#endregion

		#region " コンストラクタ"

		/// <summary>
		/// OrderSelectDialog の新しいインスタンスを初期化します。
		/// </summary>
		public OrderSelectDialog(Zalletix.Model.EditingModelFactory factory, Type orderAttributeType)
		{
		    //
		    // Windows フォーム デザイナ サポートに必要です。
		    //
		    InitializeComponent();

			// The panel is cleared, wired to the double-click handler and switched to the given
			// order attribute type before the factory is stored. None of these steps reads the
			// factory.
			this.orderSelectPanel.ClearList();
			this.orderSelectPanel.SetListDoubleClickEventHandler(new EventHandler(this.orderSelectPanel_ListDoubleClick));
			this.orderSelectPanel.ChangeOrderType(orderAttributeType);

			this.factory = factory;
		}
		#endregion

		#region " メソッド"
		#region " acceptButton_Click"
		private void acceptButton_Click(object sender, EventArgs e)
		{
			try
			{
				// With no type chosen, the user is told so and the dialog stays open.
				if(this.orderSelectPanel.SelectedType == null)
				{
					string msg = StringResources.GetString("NotSelectedOrderCommand");
					MessageBox.Show(this, msg);
					return;
				}

				Type type = this.orderSelectPanel.SelectedType;
				// result is set before any editor opens, and Result keeps the new order only when
				// that editor is closed with OK.
				this.result = this.factory.CreateOrder(type);
				
				Form editor = OrderEditorLoader.GetOrderEditor(type,this.result,this.factory);
				if(editor != null)
				{
					// The editor is disposed after its modal run ends, and this dialog then closes
					// whatever that editor returned.
					if (editor.ShowDialog() != DialogResult.OK)
						this.result = null;
					editor.Dispose();
					this.Close();
				}
				else
				{
					//専用のエディタがない場合
					BaseOrderEditor baseEditor = new BaseOrderEditor();
					baseEditor.ShowDialog();
					baseEditor.Dispose();

				}
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex);
			}
		}
		#endregion

		#region " cancelButton_Click"
		private void cancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex);
			}
		}
		#endregion

		#region " orderSelectPanel_ListDoubleClick"
		private void orderSelectPanel_ListDoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Sends a double-click through the OK handler, so both share the selection check
				// and the editor flow.
				this.acceptButton_Click(sender, e);
			}
			catch (Exception ex)
			{
				Logger.Fatal(ex);
			}
		}
		#endregion
		#endregion

		#region " 以下はフォーム デザイナによって作成されたコード"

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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.orderSelectPanel = new Zalletix.GUI.Controls.OrderSelectListPanel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.acceptButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// orderSelectPanel
			// 
			this.orderSelectPanel.Location = new System.Drawing.Point(8, 8);
			this.orderSelectPanel.Name = "orderSelectPanel";
			this.orderSelectPanel.SelectedType = typeof(Zalletix.Model.Processable.Orders.MPCureOrder);
			this.orderSelectPanel.Size = new System.Drawing.Size(200, 376);
			this.orderSelectPanel.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(120, 392);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 23);
			this.cancelButton.TabIndex = 18;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// acceptButton
			// 
			this.acceptButton.Location = new System.Drawing.Point(8, 392);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(88, 23);
			this.acceptButton.TabIndex = 17;
			this.acceptButton.Text = "OK";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// OrderSelectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(218, 423);
			this.CloseButton = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.orderSelectPanel);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OrderSelectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TabText = "命令（効果）の選択";
			this.Text = "命令（効果）の選択";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
