/*
 * Targeted order usable by magic and items whose description shows the inherited Value.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    [Serializable]
    [MagicEffect]
    [ItemEffect]
    [Order("MP ダメージ")]
    public class MPDamageOrder : OrderWithTarget
    {
        public MPDamageOrder(long id)
            : base(id)
        {}

        public override string GetDescription()
        {
            return "MP ダメージ: " + this.Value;
        }
    }
}
