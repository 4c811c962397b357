/*
 * A processor that adds the order's switch name to the game's available switches on Enter, then
 * finishes at once and moves on to the next order.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class SwitchOnProcessor : Processor
	{
		private SwitchOnOrder order;

		public SwitchOnProcessor(IEngineAPI engineAPI)
			: base(engineAPI)
		{
		}

		public override void Enter(Order order)
		{
			this.order = order as SwitchOnOrder;
			//スイッチを有効にする。
			if (!EngineAPI.Game.AvaiableSwitches.Contains(this.order.SwitchName))
			{
				// The Contains check keeps each name in the list only once, so entering the same
				// order twice adds nothing.
				EngineAPI.Game.AvaiableSwitches.Add(this.order.SwitchName);
			}
		}
		public override bool Do(MessageTypes message)
		{
			return true;
		}
		public override Order Exit()
		{
			return order.GetNext();
		}
    }
}
