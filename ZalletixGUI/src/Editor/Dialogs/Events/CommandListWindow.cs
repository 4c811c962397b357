/*
 * Shows a dockable list of order types of one kind and turns a double-clicked entry into a new
 * order for the active event action window. On a double-click it creates a blank order of the
 * selected type through the model factory, keeps it as CurrentOrder, and looks up an editor form
 * matching that type. With an editor, the order is added only after an OK result. Without one, an
 * order that needs no editing is added at once, while an order reporting HasEditor gets a
 * BaseOrderEditor dialog and is not added. In each case the order is added only if the active
 * document is an EventActionWindow.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Editor.Orders;
using Zalletix.GUI.Controls;
using Zalletix.Model;
using Zalletix.Model.Processable.Orders;

namespace Zalletix.GUI.Editor.Dialogs.Events
{
    public class CommandListWindow : DockContent
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The designer preselects TextWindowOrder as SelectedType; the constructor then clears and
        /// refills the list.
        /// </summary>
        private Zalletix.GUI.Controls.OrderSelectListPanel orderSelectPanel;

        /// <summary>
        /// 編集中モデルファクトリ
        /// </summary>
        private EditingModelFactory factory;

        /// <summary>
        /// 作成された命令
        /// </summary>
        private Order currentOrder;

        #region プロパティ

        /// <summary>
        /// 現在作成された命令
        /// </summary>
        public Order CurrentOrder
        {
            // This holds the last order created by a double-click even when it was not added, and
            // it is null before the first one.
            get { return this.currentOrder; }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="factory">編集中モデルファクトリ</param>
        /// <param name="orderAttributeType">一覧に表示する命令の種類</param>
        public CommandListWindow(EditingModelFactory factory, Type orderAttributeType)
        {
            // フォーム コントロールの初期化
            InitializeComponent();

            try
            {
                this.orderSelectPanel.ClearList();

                // リストビューのマウスダブルクリックイベントにハッチを噛ませる
                this.orderSelectPanel.SetListDoubleClickEventHandler(new EventHandler(orderSelectPanel_ListDoubleClick));

                this.orderSelectPanel.ChangeOrderType(orderAttributeType);

                // The factory is stored after the panel setup; if that setup throws, the exception
                // is only logged and factory stays null.
                this.factory = factory;
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
        }

        /// <summary>
        /// 命令一覧がダブルクリックされたときの挙動
        /// </summary>
        private void orderSelectPanel_ListDoubleClick(object sender, EventArgs e)
        {
            try
            {
                // 何も選択されていないとき
                if (this.orderSelectPanel.SelectedType == null)
                {
                    // メッセージ表示
                    string message = StringResources.GetString("NotSelectedOrderCommand");
                    // With nothing selected, only the message is shown, and neither currentOrder
                    // nor the event window changes.
                    MessageBox.Show(this, message);
                }
                else
                {
                    Type orderType = this.orderSelectPanel.SelectedType;

                    // モデルファクトリから、作成された命令を取り出す
                    // (とりあえず)ブランク命令を作成しておく
                    this.currentOrder = factory.CreateOrder(orderType);

                    // 命令の種類（クラス型）に合ったエディタを選択してエディターを作成する
                    Form editor = OrderEditorLoader.GetOrderEditor(orderType, currentOrder, factory);

                    // エディタが存在するとき
                    if (editor != null)
                    {
                        // The editor is modal, and the order is added only when the editor was
                        // closed with OK.
                        DialogResult result = editor.ShowDialog();

                        // アクティブドキュメントがイベントアクションかチェック（それ以外はエラー）
                        IDockContent activeContent = this.DockPanel.ActiveDocument;
                        // The active document is read after the modal editor has closed; if it is
                        // not an EventActionWindow, the order is not added even on OK.
                        if (result == DialogResult.OK && activeContent is Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow)
                        {
                            ((Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow)activeContent).AddOrder(currentOrder);
                        }

                        // The editor is disposed whether or not its order was added.
                        editor.Dispose();
                    }
                    // エディタがない場合
                    else
                    {
                        // 編集が必要な命令の場合
                        if (this.currentOrder.HasEditor())
                        {
                            // 編集してください、と表示
                            BaseOrderEditor baseOrderEditor = new BaseOrderEditor();
                            // This modal dialog only tells the user the order needs editing; the
                            // order is not added to the event window.
                            baseOrderEditor.ShowDialog();
                            baseOrderEditor.Dispose();
                        }
                        // 編集が不要な命令の場合
                        else if (!this.currentOrder.HasEditor())
                        {
                            // アクティブドキュメントがイベントアクションかチェック（それ以外はエラー）
                            IDockContent activeContent = this.DockPanel.ActiveDocument;
                            // An order that needs no editing has no dialog result to check, so
                            // only the type of the active document decides whether it is added.
                            if (activeContent is Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow)
                            {
                                ((Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow)activeContent).AddOrder(currentOrder);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from creating the order, loading the editor or adding the order are
                // logged here and not rethrown.
                Logger.Fatal(exception);
            }
        }

        #region インスタンスの破棄

        /// <summary>
        /// リソースの後片付けをする
        /// </summary>
        /// <param name="disposing">リソースが破棄されればtrue、破棄されていなければfalse</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.orderSelectPanel = new OrderSelectListPanel();
            this.SuspendLayout();
            // 
            // orderSelectPanel
            // 
            this.orderSelectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.orderSelectPanel.Location = new System.Drawing.Point(12, 12);
            this.orderSelectPanel.Name = "orderSelectPanel";
            this.orderSelectPanel.SelectedType = typeof(Zalletix.Model.Processable.Orders.TextWindowOrder);
            this.orderSelectPanel.Size = new System.Drawing.Size(175, 253);
            this.orderSelectPanel.TabIndex = 0;
            // 
            // CommandListWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(199, 277);
            this.CloseButton = false;
            this.Controls.Add(this.orderSelectPanel);
            this.Name = "CommandListWindow";
            this.TabText = "コマンド一覧";
            this.Text = "コマンド一覧";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
