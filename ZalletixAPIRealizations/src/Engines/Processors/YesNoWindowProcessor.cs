/*
 * A processor that opens a two-choice select window on Enter and lets Left and Right move the
 * selection until Enter is pressed. Exit then picks a branch of the order tree from the chosen
 * index.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces;
using Zalletix.API.Interfaces.UI;
using Zalletix.Framework.Logging;

namespace Zalletix.API.Realizations.Engines.Processors
{
	public class YesNoWindowProcessor : Processor
	{
		private YesNoWindowOrder order;
		private ISelectWindow selectWindow;

		public YesNoWindowProcessor(IEngineAPI engineAPI)
			: base(engineAPI)
		{
		}

		public override void Enter(Order order)
		{
			Logger.Info("Open yes/no select window. ");
			this.order = order as YesNoWindowOrder;
			//Yes,Noウィンドウ作成
			selectWindow = EngineAPI.EngineWindow.CreateYesNoWindow();
			//ウィンドウ表示
			selectWindow.Show();
		}

		public override bool Do(MessageTypes message)
		{
			//キー待ちなし？
			bool result = false;
			// Only Enter finishes. Up and Down are accepted but change nothing, and any other
			// message is ignored.
			switch (message)
			{
				case MessageTypes.EnterKeyDown:
					result = true;
					break;
				case MessageTypes.LeftKeyDown:
					selectWindow.SelectPrevious();
					break;
				case MessageTypes.RightKeyDown:
					selectWindow.SelectNext();
					break;
				case MessageTypes.TopKeyDown:
					break;
				case MessageTypes.DownKeyDown:
					break;
			}
			return result;
		}

		public override Order Exit()
		{
			Logger.Info("Close yes/no select window. ");
			selectWindow.Close();
			Order next = null;
			//YES
			if (selectWindow.SelectedIndex == 0)
			{
				// Index 0 runs the first child of the order's first child, and any other index
				// runs the first child of the second child. The order is therefore expected to
				// hold its two branch nodes as consecutive children.
				next = order.GetFirstChild().GetFirstChild();
			}
			else
			{
				next = order.GetFirstChild().GetNextOnSameLevel().GetFirstChild();
			}
			if (next == null)
			{
				// An empty branch falls through to the order that follows this yes/no order.
				Logger.Info("Yes/No node has no children. ");
				next = order.GetNextOnSameLevel();
			}
			return next;
		}

    }
}
