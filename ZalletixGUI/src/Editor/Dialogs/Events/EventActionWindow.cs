/*
 * Hosts a dockable editor for one event action. The constructor copies the action's settings into
 * the combo boxes and text box, builds a tree that mirrors its order hierarchy from TopOrder, and
 * fills the start-condition list. Order edits (add, delete with the Delete key, move up or down,
 * edit on double-click) change the tree node and the model Order together, so each node's Tag and
 * sibling position must stay in step with the model's child order. The basic settings travel back
 * to the action only through UpdateObject, which runs when the window closes. Start conditions are
 * edited in a modal ConditionWindow, and the list is rebuilt from action.Conditions afterwards.
 */
using System;
using System.Windows.Forms;
using Zalletix.Model;
using Zalletix.Model.Processable;
using Zalletix.Model.Processable.Orders;
using Zalletix.Framework.Logging;

using Zalletix.GUI.Editor.Orders;

using Action = Zalletix.Model.Events.Action;

namespace Zalletix.GUI.Editor.Dialogs.Events
{
    public partial class EventActionWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        //============================================================
        // Accessors
        //============================================================
        public Action CurrentAction
        {
            // Returns the action given to the constructor; the delete and move handlers reach its
            // TopOrder through this property.
            get { return action; }
        }

        //============================================================
        // Fields
        //============================================================
        // 表示しているアクションです。
        private Action action;

        // EditingModelFactoryのインスタンスです
        private EditingModelFactory factory;

        //============================================================
        // Constructor
        //============================================================
        public EventActionWindow(EditingModelFactory factory, Action action)
        {
            // This must run first, because every later step reads or writes the controls it
            // creates.
            InitializeComponent();
            // Under Mono a click leaves the keyboard focus where it was once a dialog opened from
            // this window has closed, so the Delete key (orderTree_KeyDown) and the arrow keys
            // would not reach the tree: the tree takes the focus when it is clicked.
            this.orderTree.MouseDown += delegate { this.orderTree.Focus(); };

            try
            {
                // The factory is kept for the order editors and the ConditionWindow opened later.
                this.factory = factory;
                this.action = action;
                // 基本情報
                this.Text = action.Name;
                this.TabText = action.Name;
                this.nameText.Text = action.Name;
                // Model values are used directly as item indices, so the model's numbering must
                // follow the order of each combo's items. A value outside a combo's item range
                // makes SelectedIndex throw; the catch below logs it, and the remaining setup
                // lines do not run.
                this.collisionCombo.SelectedIndex = action.CollisionType;
                this.moveSpeedCombo.SelectedIndex = action.MoveSpeed;
                this.moveStyleCombo.SelectedIndex = action.MoveStyle;
                this.startComboBox.SelectedIndex = action.StartStyle;
                this.walkingImageConfigGroup.Factory = factory;
                this.walkingImageConfigGroup.ConfigMaterial = action.WalkingImage;
                // イベント命令
                // アクションのOrderをTreeビューに表示する．
                Order topOrder = action.TopOrder;
                // The root node stands for TopOrder itself and its children are added recursively
                // below it. The shown code adds no other top-level node, so the tree has exactly
                // one.
                TreeNode root = this.orderTree.Nodes.Add(topOrder.GetDescription());
                root.Tag = topOrder;
                ViewCompositeOrderToTree(root, topOrder);
                orderTree.ExpandAll();
                // 移動ボタンを初期化する．
                upButton.Enabled = false;
                downButton.Enabled = false;
                // Setting SelectedNode raises AfterSelect. For the root, which is at index 0 and
                // is the only top-level node, that handler keeps both move buttons disabled.
                this.orderTree.SelectedNode = root;
                refreshConditionList();
            }
            catch (Exception exception)
            {
                // A failure during setup is only logged, so the constructor still returns,
                // possibly with partly filled controls.
                Logger.Fatal(exception);
            }
        }

        //============================================================
        // Methods
        //============================================================
        /// <summary>
        /// Factoryで作られたCompositeOwner型のオーダーの階層構造をTreeに反映します。
        /// <param name="node"> 子を追加するNode </param>
        /// <param name="parent"> 子を追加するCompositeなOrder </param>
        /// </summary>
        public void ViewCompositeOrderToTree(TreeNode node, Order parent)
        {
            // Children form a sibling chain: GetFirstChild gives the first, GetNextOnSameLevel the
            // next, and null ends it. Nodes are therefore added in model order, which the move
            // handlers rely on when they use a node index as a model child index. Example:
            // TopOrder holding A and B, where A holds C, yields root, A, C, then B, depth-first.
            for(Order order = parent.GetFirstChild(); order!=null ; order = order.GetNextOnSameLevel())
            {
                TreeNode childNode = node.Nodes.Add(order.GetDescription());
                childNode.Tag = order;
                // The selection is left to the caller, so a moved or added order stays selected.
                // Only Orders that have children recurse; an empty composite shows as a leaf.
                if( order.GetFirstChild() != null )
                {
                    ViewCompositeOrderToTree(childNode, order);
                }
            }
        }

        /// <summary>
        /// プロパティを設定します。
        /// </summary>
        public void UpdateObject()
        {
            // Each property is assigned on its own line. If one assignment throws, the ones after
            // it are skipped and the exception is only logged.
            try
            {
                // 基本情報
                this.action.Name = this.nameText.Text;
                // SelectedIndex is stored as is, using the same item-position mapping that the
                // constructor used when it read these values.
                this.action.CollisionType = this.collisionCombo.SelectedIndex;
                this.action.MoveSpeed = this.moveSpeedCombo.SelectedIndex;
                this.action.MoveStyle = this.moveStyleCombo.SelectedIndex;
                this.action.StartStyle = this.startComboBox.SelectedIndex;
                this.action.WalkingImage = this.walkingImageConfigGroup.ConfigMaterial;
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
        }

        /// <summary>
        /// 指定された命令をツリーのカレントノードの１つ下に挿入します。 
        /// </summary>
        /// <param name="order"> ツリーに挿入する命令です。</param>
        public void AddOrder(Order order)
        {
            // The new order goes under the selected node if that node holds a composite, otherwise
            // under its nearest composite ancestor. With nothing selected, nothing is added.
            try
            {
                // 命令一覧の選択中のノードを取得する．
                TreeNode parentNode = this.orderTree.SelectedNode;
                // Viewを同期する．
                AddOrderToTree(this.orderTree, order, parentNode);
            }
            catch(Exception exception)
            {
                Logger.Fatal(exception);
            }
        }

        /// <summary>
        /// Orderをツリーに追加します。
        /// <param name="tree">オーダーツリー</param>
        /// <param name="node">オーダーを追加するTreeNode</param>
        /// <param name="order">追加するオーダー</param>
        /// <param name="parent">追加するオーダー</param>
        /// </summary>
        public void AddOrderToNode(TreeView tree, TreeNode node, Order order, Order parent)
        {
            // 選択中のコンポジットに対していつでも足せる．
            // Viewを変更する．
            TreeNode newNode = node.Nodes.Add(order.GetDescription());
            // Nodes.Add appends the node as the last child. Its subtree is filled in below, so an
            // order that already has children shows them.
            newNode.Tag = order;
            // Selecting the new node raises AfterSelect. Because the node is now the last child,
            // the down button is disabled, and the up button is enabled unless the node is the
            // only child.
            tree.SelectedNode = newNode;
            // Objectを変更する．
            parent.AddChild(order);
            // Order以下の子Orderを追加．
            ViewCompositeOrderToTree(newNode, order);
        }

        /// <summary>
        /// オーダーをツリーに追加します。
        /// CompositeではないOrderが選択ノードになっている場合は、リストに挿入できるCompositeノードを探してそこに格納されます。
        /// </summary>
        /// <param name="tree">オーダーツリー</param>
        /// <param name="order">追加するオーダー</param>
        /// <param name="parentNode">ノード</param>
        public void AddOrderToTree(TreeView tree, Order order, TreeNode parentNode)
        {
            // 親を探す．
            for (TreeNode currentNode = parentNode; currentNode != null; currentNode = currentNode.Parent)
	        {
                // The walk starts at the selected node and climbs through Parent. Example: a leaf
                // X under composite P under the root; X is not composite but P is, so the order
                // joins P's children. If no composite is found, the order is not added.
                Order parent = currentNode.Tag as Order;
                if (parent == null)
                {
                    Logger.Fatal("OrderTree has wrong Node. This node has no Order.");
	            }
                if ( parent.IsComposite() )
                {
                    // The break ensures the order is added exactly once, to the nearest composite.
                    AddOrderToNode(tree, currentNode, order, parent);
                    break;
                }
	        }
        }

        //============================================================
        // イベント
        //============================================================
        private void orderTree_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                TreeNode node = orderTree.SelectedNode;
                if (node != null)
                {
                    Order order = node.Tag as Order;
                    // The editor is chosen by the order's runtime type. A null result means that
                    // type has no editor, and the double-click does nothing.
                    Form orderEditor = OrderEditorLoader.GetOrderEditor(order.GetType(), order, this.factory);
                    if (orderEditor != null)
                    {
                        // ShowDialog blocks until the editor closes. A form shown this way is not
                        // disposed on close, hence the explicit Dispose.
                        orderEditor.ShowDialog();
                        orderEditor.Dispose();
                        orderEditor = null;

                        // Textを再設定して、Viewへ反映する。
                        node.Text = order.GetDescription();
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
        }

        private void EventActionWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            { 
                // The basic settings reach the action only here, when the window closes. Order and
                // condition changes, by contrast, are applied to the model as they are made.
                UpdateObject();
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
         }

        //============================================================
        // 文字入力抑止
        //============================================================
        private void collisionCombo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // メニューに表示されたか、選択されたか、Enterを押したか・・・を問わず、
            // 全てのキー入力をキャンセルします。
            e.Handled = true;
        }

        //============================================================
        // Orderの削除
        //============================================================
        private void orderTree_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyData includes modifier keys, so only a bare Delete key matches; Shift+Delete
                // or Ctrl+Delete is ignored.
                if (e.KeyData == Keys.Delete)
                {
                    // 選択されているノード、Order、親ノードを取得する．
                    TreeNode selectedNode = this.orderTree.SelectedNode;
                    if (selectedNode != null)
                    {
                        // A node whose Tag is not an Order is logged and left untouched.
                        Order selectedOrder = selectedNode.Tag as Order;
                        if (selectedOrder == null)
                        {
                            Logger.Error("OrderTree TreeNode must have Order Instance. ");
                            return;
                        }
                        // The root is the action's TopOrder itself, which holds every order and
                        // stays.
                        if (selectedOrder == this.CurrentAction.TopOrder)
                        {
                            return;
                        }
                        TreeNode parentNode = selectedNode.Parent;
                        if (parentNode == null)
                        {
                            // 親が存在しない場合は、ルートのアクションを是非する．
                            // Objectを変更する．
                            Logger.Info("ユーザーがイベント命令を削除した。");
                            this.CurrentAction.TopOrder.RemoveChild(selectedOrder);
                            // Viewを変更する。
                            selectedNode.Remove();
                        }
                        else
                        {
                            // 親を取得する．
                            Order parentOrder = parentNode.Tag as Order;
                            if (parentOrder == null)
                            {
                                Logger.Error("OrderTree TreeNode must have Order Instance. ");
                                return;
                            }
                            // Objectを変更する．
                            Logger.Info("ユーザーがイベント命令を削除した。");
                            // The model child is removed first, then the tree node.
                            // TreeNode.Remove takes all of the node's descendant nodes with it.
                            parentOrder.RemoveChild(selectedOrder);
                            // Viewを変更する。
                            selectedNode.Remove();
                        }
                        
                    }
                    else
                    {
                        // This message is logged only when the Delete key is pressed with no node
                        // selected.
                        Logger.Info("ユーザーがイベント命令を削除しようとしたが、イベント命令が選択されていなかった。");
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
        }
        // ============================================================
        // 移動開始位置の移動
        // ============================================================
        /// <summary>
        /// ユーザーが割り込み処理命令を１つ上に移動させたときに発生するイベントを処理する。
        /// </summary>
        /// <param name="sender">イベントを送ったオブジェクト</param>
        /// <param name="e">イベントの情報を保持するオブジェクト</param>
        private void upButton_Click(object sender, EventArgs e)
        {
            // The log line is written before any check, so it appears even when nothing moves.
            Logger.Info("ユーザーがイベント命令をひとつ上に移動した。");

            // 選択されているノードを取得する。
            TreeNode selectedNode = this.orderTree.SelectedNode;
            if (selectedNode != null)
            {
                // 選択されているノードのIndexを取得して、ボタンをロックする。
                Order selectedOrder = selectedNode.Tag as Order;
                if ( selectedOrder == null )
                {
                    Logger.Error("OrderTree TreeNode must have Order Instance. ");
                    return;
                }
                // Index is the node's position among its siblings. The same number serves as the
                // model child index, so the two orders must agree.
                int currentIndex = selectedNode.Index;
                // 前のindex
                int previousIndex = currentIndex - 1;
                // Moving up needs a previous sibling. Index 0 is refused here as well as by the
                // disabled button.
                if (previousIndex > -1)
                {
                    TreeNode parent = selectedNode.Parent;
                    if (parent != null)
                    {
                        Order parentOrder = parent.Tag as Order;
                        if (parentOrder == null)
                        {
                            Logger.Error("OrderTree TreeNode must have Order Instance. ");
                            return;
                        }
                        // A fresh node replaces the old one and starts without children, so its
                        // subtree is rebuilt from the order. Example: siblings A, B, C with C
                        // selected gives currentIndex 2 and previousIndex 1. RemoveAt(2) leaves A,
                        // B, and Insert(1) gives A, C, B. The model child is removed and
                        // reinserted at index 1 the same way.
                        parent.Nodes.RemoveAt(currentIndex);
                        TreeNode newNode = parent.Nodes.Insert(previousIndex, selectedOrder.GetDescription());
                        newNode.Tag = selectedOrder;
                        // Selecting the new node raises AfterSelect, which recomputes the button
                        // states for the node's new index.
                        this.orderTree.SelectedNode = newNode;
                        ViewCompositeOrderToTree(newNode, selectedOrder);
                        parentOrder.RemoveChild(selectedOrder);
                        parentOrder.InsertChild(previousIndex, selectedOrder);
                    }
                    else
                    {
                        // With no parent node, the tree's own top-level collection and the
                        // action's TopOrder serve as the sibling list and the parent.
                        this.orderTree.Nodes.RemoveAt(currentIndex);
                        TreeNode newNode = this.orderTree.Nodes.Insert(previousIndex, selectedOrder.GetDescription());
                        newNode.Tag = selectedOrder;
                        this.orderTree.SelectedNode = newNode;
                        ViewCompositeOrderToTree(newNode, selectedOrder);
                        this.CurrentAction.TopOrder.RemoveChild(selectedOrder);
                        this.CurrentAction.TopOrder.InsertChild(previousIndex, selectedOrder);
                    }
                }
                else
                {
                    // 上ボタンは選択中のアイテムがリストの先頭にある場合は無効化されている。
                    Logger.Error("OrderTree selected node's index is 0. User should not be able to click upButton. ");
                }
            }
        }


        /// <summary>
        /// ユーザーが割り込み処理命令を１つしたに移動させたときに発生するイベントを処理する。
        /// </summary>
        /// <param name="sender">イベントを送ったオブジェクト</param>
        /// <param name="e">イベントの情報を保持するオブジェクト</param>
        private void downButton_Click(object sender, EventArgs e)
        {
            Logger.Info("ユーザーがイベント命令をひとつ下に移動した。");

            // 選択されているノードを取得する。
            TreeNode selectedNode = this.orderTree.SelectedNode;
            if (selectedNode != null)
            {
                // 選択されているノードのIndexを取得して、ボタンをロックする。
                Order selectedOrder = selectedNode.Tag as Order;
                if (selectedOrder == null)
                {
                    Logger.Error("OrderTree TreeNode must have Order Instance. ");
                    return;
                }
                int currentIndex = selectedNode.Index;
                // 後のindex
                int nextIndex = currentIndex + 1;
                // lastIndex is set to the sibling count in each branch; nextIndex below it means
                // the node is not the last sibling.
                int lastIndex = -1;
                TreeNode parent = selectedNode.Parent;
                if (parent != null)
                {
                    Order parentOrder = parent.Tag as Order;
                    if (parentOrder == null)
                    {
                        Logger.Error("OrderTree TreeNode must have Order Instance. ");
                        return;
                    }
                    lastIndex = parent.Nodes.Count;
                    if (nextIndex < lastIndex)
                    {
                        // Example: siblings A, B, C with A selected gives currentIndex 0,
                        // nextIndex 1 and lastIndex 3. RemoveAt(0) leaves B, C, and Insert(1)
                        // gives B, A, C. nextIndex stays correct after the removal because the
                        // removed node came before it.
                        parent.Nodes.RemoveAt(currentIndex);
                        TreeNode newNode = parent.Nodes.Insert(nextIndex, selectedOrder.GetDescription());
                        newNode.Tag = selectedOrder;
                        this.orderTree.SelectedNode = newNode;
                        ViewCompositeOrderToTree(newNode, selectedOrder);
                        parentOrder.RemoveChild(selectedOrder);
                        parentOrder.InsertChild(nextIndex, selectedOrder);
                    }
                    else
                    {
                        Logger.Error("User should not be able to click downButton. ");
                    }
                }
                else
                {
                    // Same steps as the branch above, using the tree's top-level collection and
                    // TopOrder.
                    lastIndex = this.orderTree.Nodes.Count;
                    if (nextIndex < lastIndex)
                    {
                        this.orderTree.Nodes.RemoveAt(currentIndex);
                        TreeNode newNode = this.orderTree.Nodes.Insert(nextIndex, selectedOrder.GetDescription());
                        newNode.Tag = selectedOrder;
                        this.orderTree.SelectedNode = newNode;
                        ViewCompositeOrderToTree(newNode, selectedOrder);
                        this.CurrentAction.TopOrder.RemoveChild(selectedOrder);
                        this.CurrentAction.TopOrder.InsertChild(nextIndex, selectedOrder);
                    }
                    else
                    {
                        Logger.Error("User should not be able to click downButton. ");
                    }
                }
            }
        }

        /// <summary>
        /// ユーザーが命令一覧のノードを選択したときに発生するイベントを処理する。
        /// </summary>
        /// <param name="sender">イベントを送ったオブジェクト</param>
        /// <param name="e">イベントの情報を保持するオブジェクト</param>
        private void orderTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // 選択されているノードを取得する。
            TreeNode selectedNode = this.orderTree.SelectedNode;
            if (selectedNode != null)
            {
                TreeNode parent = selectedNode.Parent;
                if (parent != null)
                {
                    // Both buttons start enabled and are switched off at the ends of the sibling
                    // list. Example: with three siblings, index 2 equals Count - 1, so only the up
                    // button stays enabled. A single child is both first and last, so both buttons
                    // are disabled.
                    int currentIndex = selectedNode.Index;
                    // 選択されているノードのIndexを取得して、ボタンをロックする。
                    this.upButton.Enabled = true;
                    this.downButton.Enabled = true;
                    // ０番目のときは上ボタンをロックする
                    if (currentIndex == 0)
                    {
                        this.upButton.Enabled = false;
                    }
                    // 最後のときは下ボタンをロックする
                    if (currentIndex == parent.Nodes.Count - 1)
                    {
                        this.downButton.Enabled = false;
                    }
                    // -1の時は・・・
                    if (currentIndex == -1)
                    {
                        this.upButton.Enabled = false;
                        this.downButton.Enabled = false;
                    }
                }
                else
                {
                    // For a top-level node, the count comes from the tree's own Nodes. The root,
                    // as the only top-level node, gets both buttons disabled.
                    int currentIndex = selectedNode.Index;
                    // 選択されているノードのIndexを取得して、ボタンをロックする。
                    this.upButton.Enabled = true;
                    this.downButton.Enabled = true;
                    // ０番目のときは上ボタンをロックする
                    if (currentIndex == 0)
                    {
                        this.upButton.Enabled = false;
                    }
                    // 最後のときは下ボタンをロックする
                    if (currentIndex == this.orderTree.Nodes.Count - 1)
                    {
                        this.downButton.Enabled = false;
                    }
                    // -1の時は・・・
                    if (currentIndex == -1)
                    {
                        this.upButton.Enabled = false;
                        this.downButton.Enabled = false;
                    }

                }
            }
        }

        #region 開始条件設定画面
        /// <summary>
        /// 開始条件一覧を再構成します。
        /// </summary>
        private void refreshConditionList()
        {
            // The list is rebuilt from scratch. The ListBox shows each entry's ToString, which is
            // also the form that the remove handler matches on.
            this.conditionList.Items.Clear();
            this.conditionList.Items.AddRange(this.action.Conditions.ToArray());
        }

        private void addConditionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // ConditionWindow receives the action itself. The list is rebuilt after the window
                // closes, so whatever it changed shows; Dispose is needed because the form was
                // shown with ShowDialog.
                ConditionWindow conditionWindow = new ConditionWindow(this.factory, this.action);
                conditionWindow.ShowDialog();
                conditionWindow.Dispose();
                conditionWindow = null;
                refreshConditionList();
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
        }

        /// <summary>
        /// ユーザーがイベントページの削除ボタンを押したときに発生するイベントを処理する。
        /// </summary>
        /// <param name="sender">イベントを送ったオブジェクト</param>
        /// <param name="e">イベントの情報を保持するオブジェクト</param>
        private void removeConditionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The entry is found by the selected item's string form. With no selection,
                // SelectedItem is null; the resulting exception is caught and logged, and the list
                // is not refreshed.
                this.action.Conditions.Remove(this.conditionList.SelectedItem.ToString());
                refreshConditionList();
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception);
            }
        }
        #endregion
    }
}
