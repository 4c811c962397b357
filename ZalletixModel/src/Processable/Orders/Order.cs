using System;
using System.Collections.Generic;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    /// <summary>
    /// 命令の基底クラスです。命令は親と子を持つ木になり、イベントはその木を GetNext の順に実行します。
    /// </summary>
    [Serializable]
    public abstract class Order : BaseEntity
    {
        Order parent;
        List<Order> children = new List<Order>();

        public Order Parent { get { return this.parent; } }

        public Order(long id)
            : base(id)
        {
        }

        public virtual string GetDescription()
        {
            return this.Name;
        }

        /// <summary>
        /// True when the order has settings that an editor can change.
        /// </summary>
        public virtual bool HasEditor()
        {
            return true;
        }

        /// <summary>
        /// A composite order (one marked with CompositeOrderAttribute) takes other orders as its
        /// children.
        /// </summary>
        public bool IsComposite()
        {
            return this.GetType().GetCustomAttributes(typeof(CompositeOrderAttribute), true).Length > 0;
        }

        public Order GetFirstChild()
        {
            return this.children.Count > 0 ? this.children[0] : null;
        }

        public Order GetNextOnSameLevel()
        {
            if (this.parent == null)
                return null;
            int index = this.parent.children.IndexOf(this);
            return index + 1 < this.parent.children.Count ? this.parent.children[index + 1] : null;
        }

        /// <summary>
        /// The order that runs after this one: the first child, else the next order on the same
        /// level. At the end of a branch its parent comes next, so that the branch's own
        /// processor leads on; at the end of the top order the event ends with null.
        /// </summary>
        public Order GetNext()
        {
            Order next = GetFirstChild();
            if (next == null)
                next = GetNextOnSameLevel();
            if (next == null && this.parent != null && this.parent.parent != null)
                next = this.parent;
            return next;
        }

        public void AddChild(Order order)
        {
            InsertChild(this.children.Count, order);
        }

        public void InsertChild(int index, Order order)
        {
            this.children.Insert(index, order);
            order.parent = this;
        }

        public void RemoveChild(Order order)
        {
            if (this.children.Remove(order))
                order.parent = null;
        }

        /// <summary>
        /// The children are cloned too, so the copy is a tree of its own.
        /// </summary>
        public override object Clone()
        {
            Order order = (Order)base.Clone();
            order.parent = null;
            order.children = new List<Order>();
            foreach (Order child in this.children)
                order.AddChild((Order)child.Clone());
            return order;
        }
    }
}
