/*
 * Removes the character named by a RemoveCharacterOrder from the current party, by ID, on the
 * first Do call.
 */
using Zalletix.API.Interfaces;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces.Enums;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class RemoveCharacterProcessor : Processor
    {
        RemoveCharacterOrder order;

        public RemoveCharacterProcessor(IEngineAPI engineAPI)
            :base(engineAPI)
        {

        }

        /// <summary>
        /// Reads the order held by the base class. When it is not a RemoveCharacterOrder nothing is
        /// removed, but true still ends the step.
        /// </summary>
        public override bool Do(MessageTypes message)
        {
            this.order = base.order as RemoveCharacterOrder;
            if (this.order != null)
            {
                this.EngineAPI.Game.CurrentParty.RemoveCharacter(order.Character.ID);
            }
            return true;
        }
    }
}
