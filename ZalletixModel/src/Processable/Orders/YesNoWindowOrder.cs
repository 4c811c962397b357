/*
 * The yes/no choice order and its two branch orders. None of the three has settings to edit, so
 * each returns false from HasEditor and describes itself with fixed text. YesOrder and NoOrder
 * carry CompositeOrderAttribute, so IsComposite is true for them and they take other orders as
 * children.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    /// <summary>
    /// はい／いいえの選択肢を出す命令です。
    /// 1つ目の子が「はい」の分岐(YesOrder)、その次が「いいえ」の分岐(NoOrder)です。
    /// </summary>
    [Serializable]
    [EventOrder]
    [Order("はい／いいえの選択")]
    public class YesNoWindowOrder : Order
    {
        public YesNoWindowOrder(long id)
            : base(id)
        {
        }

        /// <summary>
        /// There are no settings to edit here; the choice's branches are its children.
        /// </summary>
        public override bool HasEditor()
        {
            return false;
        }

        public override string GetDescription()
        {
            return "はい／いいえの選択";
        }
    }

    /// <summary>
    /// 「はい」を選んだときに実行する命令を子に持ちます。
    /// </summary>
    [Serializable]
    [CompositeOrder]
    public class YesOrder : Order
    {
        /// <summary>
        /// The orders that run when "yes" is chosen are added as this order's children.
        /// </summary>
        public YesOrder(long id)
            : base(id)
        {
        }

        public override bool HasEditor()
        {
            return false;
        }

        public override string GetDescription()
        {
            return "はい";
        }
    }

    /// <summary>
    /// 「いいえ」を選んだときに実行する命令を子に持ちます。
    /// </summary>
    [Serializable]
    [CompositeOrder]
    public class NoOrder : Order
    {
        public NoOrder(long id)
            : base(id)
        {
        }

        public override bool HasEditor()
        {
            return false;
        }

        public override string GetDescription()
        {
            return "いいえ";
        }
    }
}
