/*
 * Runs the orders of one game event one at a time. Setting CurrentEvent looks up the event's
 * action and starts at its top order. Each Execute call then does one of two things: it picks and
 * enters a processor for the current order, or it feeds the message to the running processor. Once
 * that processor's Do returns true, the engine moves to the order its Exit returns. ExitEvent
 * clears all of this state and closes the text window.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Events;
using Zalletix.API.Interfaces;
using Zalletix.Model.Engine;
using Zalletix.Model.Processable.Orders;
using Zalletix.Framework.Logging;

namespace Zalletix.API.Realizations.Engines
{
    public class EventEngine
    {
        IEngineAPI engineAPI;
        PlayingGame playingGame;

        ProcessorSelector selector;

        /// <summary>
        /// Null between orders, which is how Execute knows the current order still needs a
        /// processor chosen and entered.
        /// </summary>
        Processors.Processor currentProcessor;

        Zalletix.Model.Events.Event currentEvent;
        Zalletix.Model.Events.Action currentAction;

        Order currentOrder;

        public Event CurrentEvent
        {
            // Setting null only clears the event field and leaves hasNext and the current order as
            // they were. An event whose action lookup fails ends at once through ExitEvent.
            set 
            {
                currentEvent = value;
                if (currentEvent != null)
                {
                    currentAction = playingGame.GetActionFromEvent(currentEvent);
                    if (currentAction == null)
                    {
                        this.ExitEvent();
                        return;
                    }
                    currentOrder = currentAction.TopOrder;
                    hasNext = true;
                }
            }
            get { return currentEvent; }
        }

        bool hasNext = false;
        public bool HasNext()
        {
            return hasNext;
        }

        public void ExitEvent()
        {
            hasNext = false;
            currentProcessor = null;
            currentEvent = null;
            currentAction = null;
            currentOrder = null;
            engineAPI.EngineWindow.CloseTextWindow();
        }

        /// <summary>
        /// Entering a processor and calling Do happen on separate calls, so each order takes at
        /// least two calls. Take an order whose Do returns true at once: call 1 enters it, call 2
        /// runs Do and Exit gives the next order, and call 3 enters that one. When Exit returns
        /// null, the next call ends the event.
        /// </summary>
        public void Execute(MessageTypes message)
        {
            if (currentOrder != null)
            {
                if (currentProcessor == null)
                {
                    currentProcessor = selector.SelectProcessor(currentOrder, engineAPI);

                    if (currentProcessor != null)
                    {
                        currentProcessor.Enter(currentOrder);
                    }
                    else
                    {
                        Logger.Error("This order is not implemented. OrderType is [" + currentOrder.GetType().FullName + "].");
                        // An order with no processor is logged and skipped, not retried.
                        currentOrder = currentOrder.GetNext();
                    }
                }
                else
                {
                    if (currentProcessor.Do(message))
                    {
                        currentOrder = currentProcessor.Exit();
                        currentProcessor = null;
                    }
                }
            }
            else
            {
                this.ExitEvent();
            }
        }

        public EventEngine(IEngineAPI engineAPI)
        {
            this.engineAPI = engineAPI;
            playingGame = engineAPI.Game as PlayingGame;
            selector = new ProcessorSelector();
        }
    }
}
