/*
 * A processor that finishes at once and then continues after its parent order, so this order's
 * later siblings are skipped.
 */
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces.Enums;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class NoProcessor : Processor
	{
		private Order order;

        public NoProcessor(IEngineAPI engineAPI)
			: base(engineAPI)
		{
		}

		public override void Enter(Order order)
		{
			this.order = order;
		}

		public override bool Do(MessageTypes message)
		{
			return true;
		}

		public override Order Exit()
		{
			return order.Parent.GetNextOnSameLevel();
		}
    }
}
