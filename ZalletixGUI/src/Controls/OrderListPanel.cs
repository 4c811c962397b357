/*
 * A user control made of a group box that fills the panel. Inside it sits a list box anchored on
 * all four sides, so the list box resizes with the panel. The list starts with a single empty
 * entry, and nothing in this class fills it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zalletix.GUI.Helpers;
using Zalletix.Framework.Logging;
using Zalletix.Framework.Internationalization;
using Zalletix.Model;
using Zalletix.Model.Processable.Orders;
namespace Zalletix.GUI.Controls
{
	public class OrderListPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox orderListGroup;
		private System.Windows.Forms.ListBox orderList;

		/// <summary>
		/// Holds designer components; Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OrderListPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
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

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.orderListGroup = new System.Windows.Forms.GroupBox();
			this.orderList = new System.Windows.Forms.ListBox();
			this.orderListGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// orderListGroup
			// 
			this.orderListGroup.Controls.Add(this.orderList);
			this.orderListGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.orderListGroup.Location = new System.Drawing.Point(0, 0);
			this.orderListGroup.Name = "orderListGroup";
			this.orderListGroup.Size = new System.Drawing.Size(192, 392);
			this.orderListGroup.TabIndex = 20;
			this.orderListGroup.TabStop = false;
			this.orderListGroup.Text = "命令一覧";
			// 
			// orderList
			// 
			this.orderList.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.orderList.ItemHeight = 12;
			this.orderList.Items.AddRange(new object[] {
														   ""});
			this.orderList.Location = new System.Drawing.Point(8, 16);
			this.orderList.Name = "orderList";
			this.orderList.Size = new System.Drawing.Size(176, 364);
			this.orderList.TabIndex = 0;
			// 
			// OrderListPanel
			// 
			this.Controls.Add(this.orderListGroup);
			this.Name = "OrderListPanel";
			this.Size = new System.Drawing.Size(192, 392);
			this.orderListGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
