/*
 * Finds and builds the processor for an order by naming convention and reflection. SelectProcessor
 * turns the order's class name into a processor class name in the Processors namespace, and
 * GetType looks that name up across the loaded assemblies. CreateNewInstance then calls the
 * constructor that takes the engine API. Failures are logged and yield null, which EventEngine
 * treats as an order to skip.
 */
using System;
using Zalletix.Model.Processable.Orders;
using System.Reflection;
using Zalletix.API.Realizations.Engines.Processors;
using Zalletix.API.Interfaces;
using Zalletix.Framework.Logging;

namespace Zalletix.API.Realizations.Engines
{
    public class ProcessorSelector
    {
        /// <summary>
        /// Returns null in six cases: the order is null, its class name does not end in "Order", no
        /// matching type is loaded, no suitable constructor exists, the new object is not a
        /// Processor, or an exception is thrown. A new instance is built on every call, so no
        /// processor object is shared between orders.
        /// </summary>
        public Processor SelectProcessor(Order order, IEngineAPI engineAPI)
        {
            try
            {
                if (order == null)
                {
                    Logger.Error("The parameter [order] is null. ");
                    return null;
                }

                Type orderType = order.GetType();

                // Only the short class name is checked, so the order's own namespace plays no part
                // in the match.
                if (orderType.Name.EndsWith("Order"))
                {
                    // "MoveMapOrder" gives "MoveMap", and so the type name
                    // Zalletix.API.Realizations.Engines.Processors.MoveMapProcessor.
                    string processorName = orderType.Name.Substring(0, orderType.Name.Length - "Order".Length);
                    string processorTypeName = "Zalletix.API.Realizations.Engines.Processors." + processorName + "Processor";

                    // Resolves through this class's own GetType(string) below, not object.GetType.
                    Type processorType = this.GetType(processorTypeName);

                    if (processorType == null)
                    {
                        Logger.Error(processorTypeName + " is not exist. ");
                        return null;
                    }

                    object newProcessorInstance = CreateNewInstance(processorType, new object[] { engineAPI });

                    if (newProcessorInstance is Processor)
                    {
                        return (Processor)newProcessorInstance;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc);
            }
            return null;
        }

        private object CreateNewInstance(Type type, object[] parameters)
        {
            try
            {
                if (type == null)
                {
                    Logger.Error("The parameter [Type type] is null. ");
                    return null;
                }

                // Non-public constructors are included, so a processor need not expose a public
                // one.
                ConstructorInfo[] constInfos = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                ConstructorInfo selectedConstructor = null;

                foreach (ConstructorInfo info in constInfos)
                {
                    // The first parameter must be exactly IEngineAPI, compared with Equals, so a
                    // constructor taking a type derived from it does not match. The first matching
                    // constructor found wins.
                    if (info.GetParameters().Length == parameters.Length && info.GetParameters()[0].ParameterType.Equals(typeof(IEngineAPI)))
                    {
                        selectedConstructor = info;
                        break;
                    }
                }

                if (selectedConstructor == null)
                {
                    Logger.Error("Cannot find constructor. TypeName: " + type.FullName);
                    return null;
                }

                return selectedConstructor.Invoke(parameters);

            }
            catch (Exception exc)
            {
                Logger.Fatal(exc);
            }
            return null;
        }

        public Type GetType(string typeName)
        {
            // Assemblies are searched in the order the domain returns them, and the first one that
            // knows the full name wins. A processor type must already be loaded to be found.
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = a.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }


    }
}
