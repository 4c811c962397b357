/*
 * Finds the editor form for an order type. It scans every type in the assembly that contains
 * OrderSelectDialog for an OrderEditorAttribute whose OrderType equals the given type or is one of
 * its base classes. It then constructs the editor by reflection. The three editors named below get
 * an (Order, EditingModelFactory) constructor, and all others get an (Order) constructor. It
 * returns null when no editor matches or when any step throws; a thrown exception is logged as
 * fatal.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using Zalletix.Model;
using Zalletix.Model.Processable.Orders;

using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Editor.Orders
{
	/// <summary>
	/// OrderEditorLoader の概要の説明です。
	/// </summary>
	public class OrderEditorLoader
	{
		/// <summary>
		/// GetOrderEditor
		/// </summary>
		/// <param name="orderType"></param>
		/// <param name="order"></param>
		/// <param name="factory"></param>
		/// <returns></returns>
		public static Form GetOrderEditor(Type orderType, Order order, EditingModelFactory factory)
		{
			try
			{
				Type editorType = null;

				Assembly assembly = Assembly.GetAssembly(typeof(OrderSelectDialog));
				Type[] types = assembly.GetTypes();

				// The first match wins. GetTypes guarantees no order, so if both an exact editor
				// and a base-type editor exist, either one may be picked.
				foreach (Type type in types)
				{
					Object[] attributes = type.GetCustomAttributes(typeof(OrderEditorAttribute), true);

					foreach (Object attribute in attributes)
					{
						if(attribute is OrderEditorAttribute)
						{
							Type targetType = ((OrderEditorAttribute)attribute).OrderType;
                            
							// For example, an editor registered for a base order class also serves
							// every subclass of it. IsSubclassOf does not match interfaces.
							if(orderType.Equals(targetType) || orderType.IsSubclassOf(targetType))
							{
								editorType = type;
								break;
							}
						}
					}
					if(editorType != null)
					{
						break;
					}
				}

				if (editorType != null)
				{
					if(	editorType.Equals(typeof(DoScriptOrderEditor)) ||
						editorType.Equals(typeof(MoveMapOrderEditor)) ||
						editorType.Equals(typeof(AddCharacterOrderEditor)) )
					{
						ConstructorInfo info =  editorType.GetConstructor(new Type[]{typeof(Order), typeof(EditingModelFactory)});
						return (Form)info.Invoke(new object[]{order, factory});
					}
					else
					{
						// GetConstructor returns null when no matching constructor exists, so
						// Invoke then throws and the catch returns null.
						ConstructorInfo info =  editorType.GetConstructor(new Type[]{typeof(Order)});
						return (Form)info.Invoke(new object[]{order});
					}
				}
			}
			catch (System.Exception e)
			{
				Logger.Fatal(e);
			}
			return null;
		}
	}
}
