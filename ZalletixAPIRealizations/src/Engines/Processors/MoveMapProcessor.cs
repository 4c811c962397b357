/*
 * Moves the party to the map, layer and position given by a MoveMapOrder as soon as the step is
 * entered. Do then finishes on its first call, and Exit returns the next order.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.API.Interfaces.UI;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Engines.Processors
{
    class MoveMapProcessor : Processor
    {
        MoveMapOrder order;

        public MoveMapProcessor(IEngineAPI engineAPI)
            : base(engineAPI)
        {

        }

        /// <summary>
        /// The move is made in Enter, one Execute call before Do runs.
        /// </summary>
        public override void Enter(Zalletix.Model.Processable.Orders.Order order)
        {
            this.order = order as MoveMapOrder;

            EngineAPI.SetCurrentLocation(
                this.order.TargetMap,
                this.order.LayerIndex,
                this.order.Position.X,
                this.order.Position.Y);
        }

        public override bool Do(Zalletix.API.Interfaces.Enums.MessageTypes message)
        {
            return true;
        }

        public override Zalletix.Model.Processable.Orders.Order Exit()
        {
            return order.GetNext();
        }
    }
}
