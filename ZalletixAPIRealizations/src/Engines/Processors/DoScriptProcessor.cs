/*
 * Runs a script file as one event step. Enter starts the script by its full name and enters the
 * processor it returns. Do forwards each message to that processor until it reports done, and Exit
 * leaves it and hands back the next order.
 */
using System;
using Zalletix.API.Interfaces;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces.Extensions;

namespace Zalletix.API.Realizations.Engines.Processors
{
    public class DoScriptProcessor : Processor
    {
        DoScriptOrder order;
        IProcessor processor;

        public DoScriptProcessor(IEngineAPI engineAPI)
            : base(engineAPI)
        {

        }

        public override void Enter(Zalletix.Model.Processable.Orders.Order order)
        {
            this.order = order as DoScriptOrder;

            try
            {
                if (order != null)
                {
                    processor = EngineAPI.DoScriptFile(this.order.Script.GetFullName());
                    if (processor != null)
                    {
                        processor.Enter();
                    }
                }
            }
            catch (Exception exc)
            {
                Zalletix.Framework.Logging.Logger.Fatal(exc);
            }
        }

        /// <summary>
        /// Returns true, ending this step, when the script gave no processor or when forwarding
        /// throws, so the event moves on in both cases.
        /// </summary>
        public override bool Do(Zalletix.API.Interfaces.Enums.MessageTypes message)
        {
            bool result = true;
            try
            {
                if (processor != null)
                {
                    return processor.Do(message);
                }
            }
            catch (Exception exc)
            {
                Zalletix.Framework.Logging.Logger.Fatal(exc);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The inner script processor is exited before the next order is handed back.
        /// </summary>
        public override Zalletix.Model.Processable.Orders.Order Exit()
        {
            if (processor != null)
            {
                processor.Exit();
            }
            return order.GetNext();
        }
    }
}
