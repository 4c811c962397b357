/*
 * A processor that finishes at once and continues with the order after its parent, leaving the
 * enclosing order.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class YesProcessor : Processor
	{
		private Order order;

        public YesProcessor(IEngineAPI engineAPI)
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
