/*
 * Targeted order usable by magic and items whose description shows the inherited Value.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    [Serializable]
    [Order("MP 回復")]
    [MagicEffect]
    [ItemEffect]
    public class MPCureOrder : OrderWithTarget
    {
        public MPCureOrder(long id)
            : base(id)
        {}

        public override string GetDescription()
        {
            return "MP 回復: " + this.Value;
        }
    }
}
