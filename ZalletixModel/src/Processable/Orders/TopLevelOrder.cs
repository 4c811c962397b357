/*
 * Composite order used as the root of an order tree; its description is a fixed label.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    /// <summary>
    /// マップ上のCharacterに設定することが出来るOrderです。
    /// </summary>
    [Serializable]
    [CompositeOrder]
    public class TopLevelOrder : Order
    {
        public TopLevelOrder(long id)
            : base(id)
        {
        }

        public override string GetDescription()
        {
            return "命令・効果";
        }
    }
}
