/*
 * Event order that ends the game; it has no settings, so it reports no editor and a fixed
 * description.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    [Serializable]
    [Order("ゲームの終了")]
    [EventOrder]
    public class GameCloseOrder : Order
    {
        public GameCloseOrder(long id)
            : base(id)
        {
        }

        /// <summary>
        /// Nothing on this order can be edited, so no editor is offered.
        /// </summary>
        public override bool HasEditor()
        {
            return false;
        }

        public override string GetDescription()
        {
            return "ゲームの終了";
        }
    }
}
