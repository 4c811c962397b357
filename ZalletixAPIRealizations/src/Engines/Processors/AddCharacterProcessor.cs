/*
 * Adds the character named by an AddCharacterOrder to the current party, by ID, on the first Do
 * call.
 */
using Zalletix.API.Interfaces;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces.Enums;


namespace Zalletix.API.Realizations.Engines.Processors
{
    public class AddCharacterProcessor : Processor
    {
        AddCharacterOrder order;

        public AddCharacterProcessor(IEngineAPI engineAPI)
            : base(engineAPI)
        {

        }

        /// <summary>
        /// Reads the order held by the base class. When it is not an AddCharacterOrder nothing is
        /// added, but true still ends the step.
        /// </summary>
        public override bool Do(MessageTypes message)
        {
            this.order = base.order as AddCharacterOrder;
            if (this.order != null)
            {
                this.EngineAPI.Game.CurrentParty.AddCharacter(order.Character.ID);
            }
            return true;
        }
    }
}
