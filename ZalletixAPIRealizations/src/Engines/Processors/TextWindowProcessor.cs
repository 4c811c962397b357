/*
 * A processor that shows the order's text in the engine window on Enter and stays active until an
 * arrow, Enter or Cancel key message arrives.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class TextWindowProcessor : Processor
	{
		private TextWindowOrder order;

		public TextWindowProcessor(IEngineAPI engineAPI)
			: base(engineAPI)
		{
		}

		public override bool Do(MessageTypes message)
		{
			//キー待ちするか？
			bool result = false;
			// Any other message returns false, so the processor keeps waiting.
			switch (message)
			{
				case MessageTypes.CancelKeyDown:
				case MessageTypes.EnterKeyDown:
				case MessageTypes.DownKeyDown:
				case MessageTypes.LeftKeyDown:
				case MessageTypes.RightKeyDown:
				case MessageTypes.TopKeyDown:
					result = true;
					break;
				default:
					break;
			}
			return result;
		}

		public override void Enter(Order order)
		{
			this.order = order as TextWindowOrder;
			if (this.order != null)
			{
				EngineAPI.EngineWindow.ShowTextWindow(this.order.Text);
			}
		}

		public override Order Exit()
		{
			// The text window is not closed here; Exit only moves on to the next order.
			return order.GetNext();
		}
    }
}
