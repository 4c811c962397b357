/*
 * A docked list view that shows order types found by reflection in the assembly containing
 * Character. It adds one row for each type that carries OrderAttribute and also the attribute type
 * used as the filter. A row's text is the attribute's Name and its Tag is the Type. The
 * constructor fills the list with OrderAttribute as the filter, which lists every order type.
 * ChangeOrderType rebuilds it with another filter. SelectedType reads the selected row's Tag each
 * time it is read, and callers react to a double click through the handler added with
 * SetListDoubleClickEventHandler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using Zalletix.GUI.Helpers;
using Zalletix.API.Realizations;
using Zalletix.Framework.Logging;
using Zalletix.Model.Maps;
using Zalletix.Model.Casts;
using Zalletix.Model.Processable.Orders;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.GUI.Controls {	
	/// <summary>
	/// OrderSelectListPanel の概要の説明です。
	/// </summary>
	public class OrderSelectListPanel : System.Windows.Forms.UserControl {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		//
		// Fields
		//
		private System.Windows.Forms.ListView orderCommandList;

        /// <summary>
        /// The getter overwrites this on every read, so a value stored through the setter is
        /// replaced the next time SelectedType is read.
        /// </summary>
        private System.Type selectedType;
        public System.Type SelectedType {
            get {
                // MultiSelect is false, so at most one row is selected and index 0 is that row.
                if (orderCommandList.SelectedItems.Count > 0) {
                    Object type = orderCommandList.SelectedItems[0].Tag;
                    // A row whose Tag is not a Type gives null, the same as no selection.
                    if (type is System.Type) {
                        selectedType = (System.Type)type;
                    } else {
                        selectedType = null;
                    }
                } else {
                    selectedType = null;
                }
                return selectedType;
            }
            set {
                this.selectedType = value;
            }
        }

        /// <summary>
        /// リストの一括破棄
        /// </summary>
        public void ClearList() {
            // Only the selection is cleared; the rows stay.
            try {
                this.orderCommandList.SelectedItems.Clear();
                return;
            } catch(Exception e) {
                Logger.Fatal(e);
            }
            return;
        }

		public OrderSelectListPanel() {
			//
			// デザイナ サポートに必要なコードです。
			//
			InitializeComponent();

            try {
                this.ShowOrderList(typeof(OrderAttribute));
                return;
            } catch(Exception e) {
                Logger.Fatal(e);
            }
            return;
        }

        private void ShowOrderList(System.Type attributeType) {
            //オーダーリストを一掃
            this.orderCommandList.Clear();

            //オーダーを探して表示する
            Assembly assembly = Assembly.GetAssembly(typeof(Zalletix.Model.Casts.Character));
            // GetTypes can throw if some type fails to load. That exception reaches the try in the
            // constructor or in ChangeOrderType, where it is logged and the list stays cleared.
            Type[] type = assembly.GetTypes();

            System.Object[] attrs;
            foreach(Type t in type) {
                // The true argument also finds OrderAttribute when it is declared on a base class.
                attrs = t.GetCustomAttributes(typeof(OrderAttribute), true);
                // A type carrying more than one OrderAttribute instance gets one row per instance.
                foreach(System.Object attr in attrs) {
                    if (attr is OrderAttribute) {
                        // This is the filter check. With OrderAttribute as attributeType it is
                        // always true here, so every order type is listed.
                        if (t.GetCustomAttributes(attributeType, true).Length > 0) {
							//メニューを生成して表示させる
							string menuName = ((OrderAttribute)attr).Name;
                            CommonListViewDesigner.AddItem(this.orderCommandList, menuName, t, 14);
						}                        
                    }
                }
            }

            //ListView表示の初期化
            // Each row is deselected itself: before the list has a handle, Mono's SelectedItems
            // is empty and clearing it leaves every row that AddItem selected still selected.
            foreach (ListViewItem item in this.orderCommandList.Items)
                item.Selected = false;
        }

        /// <summary>
        /// オーダーの種類を変更する。会話・戦闘のみ
        /// </summary>
        /// <param name="type"></param>
        public void ChangeOrderType(System.Type type) {
            try {
                this.ShowOrderList(type);
                return;
            } catch(Exception e) {
                Logger.Fatal(e);
            }
            return;
        }

		/// <summary>
		/// 使用しているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
            this.orderCommandList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // orderCommandList
            // 
            this.orderCommandList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderCommandList.Location = new System.Drawing.Point(0, 0);
            this.orderCommandList.MultiSelect = false;
            this.orderCommandList.Name = "orderCommandList";
            this.orderCommandList.Size = new System.Drawing.Size(192, 336);
            this.orderCommandList.TabIndex = 1;
            this.orderCommandList.View = System.Windows.Forms.View.List;
            this.Controls.Add(this.orderCommandList);
            this.Name = "OrderSelectListPanel";
            this.Size = new System.Drawing.Size(192, 336);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// リストのダブルクリック用イベントハンドラを設定する
        /// </summary>
        /// <param name="listDoubleClick"></param>
        public void SetListDoubleClickEventHandler(System.EventHandler listDoubleClick) {
            // A null handler is ignored. Calling this again adds another handler rather than
            // replacing the first one.
            if (listDoubleClick != null) {
                this.orderCommandList.DoubleClick += listDoubleClick;
            }            
        }
    }
}
