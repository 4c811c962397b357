/*
 * A base for orders that hold a target number and a value, both zero until set.
 */
using System;

namespace Zalletix.Model.Processable.Orders
{
    /// <summary>
    /// 対象と値を持つ命令です。Target は 味方単体、味方全体、味方ランダム、敵単体、敵全体、敵ランダム、全体 の順の番号です。
    /// </summary>
    [Serializable]
    public abstract class OrderWithTarget : Order
    {
        int target;
        int value;

        /// <summary>
        /// Target accepts any int; nothing here keeps it within the listed choices.
        /// </summary>
        public int Target { get { return this.target; } set { this.target = value; } }
        public int Value { get { return this.value; } set { this.value = value; } }

        public OrderWithTarget(long id)
            : base(id)
        {
        }
    }
}
