/*
 * Turns off a named switch as an event step by removing its name from the game's available
 * switches when the step is entered. Do finishes at once, and Exit returns the next order.
 */
using System.Collections.Generic;
using Zalletix.API.Interfaces;
using Zalletix.Model.Processable.Orders;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class SwitchOffProcessor : Processor
    {
        private SwitchOffOrder order;

        public SwitchOffProcessor(IEngineAPI engineAPI)
            : base(engineAPI)
        {

        }

        public override void Enter(Zalletix.Model.Processable.Orders.Order order)
        {
            this.order = order as SwitchOffOrder;

            // スイッチを切る
            if (EngineAPI.Game.AvaiableSwitches.Contains(this.order.SwitchName))
            {
                // Runs only when the name is present, so turning off a switch that is already off
                // does nothing.
                EngineAPI.Game.AvaiableSwitches.Remove(this.order.SwitchName);
            }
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
