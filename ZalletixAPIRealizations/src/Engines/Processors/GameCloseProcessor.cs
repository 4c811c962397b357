/*
 * Closes the game as an event step: Do finishes at once, and the close happens in Exit just before
 * the next order is returned.
 */
using Zalletix.API.Interfaces;
using Zalletix.Model.Processable.Orders;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class GameCloseProcessor : Processor
    {
        GameCloseOrder order;

        public GameCloseProcessor(IEngineAPI engineAPI)
            : base(engineAPI)
        {

        }

        public override void Enter(Zalletix.Model.Processable.Orders.Order order)
        {
            this.order = order as GameCloseOrder;
        }

        public override bool Do(Zalletix.API.Interfaces.Enums.MessageTypes message)
        {
            return true;
        }

        /// <summary>
        /// Because CloseGame runs here, it happens on the same Execute call that finishes the step.
        /// </summary>
        public override Zalletix.Model.Processable.Orders.Order Exit()
        {
            this.EngineAPI.CloseGame();
            return order.GetNext();
        }
    }
}
