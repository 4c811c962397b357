/*
 * Declares a class that has only an empty public constructor.
 */
namespace Zalletix.Framework
{
	public class Selecter
	{
		public Selecter()
		{
		}
	}
}
