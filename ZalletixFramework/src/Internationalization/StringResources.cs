/*
 * Looks up strings by key in the resource set embedded in this assembly, which the static
 * constructor loads once. If the lookup throws, the error is logged and the key itself is
 * returned.
 */
using System;
using System.Resources;
using System.Reflection;

using Zalletix.Framework.Logging;

namespace Zalletix.Framework.Internationalization
{
	public class StringResources
	{
		private static ResourceManager manager;

		static StringResources()
		{
			manager = new ResourceManager("Zalletix.Framework.Internationalization.StringResources", Assembly.GetAssembly(typeof(StringResources)));
		}
		private StringResources() {}


		public static string GetString(string key)
		{
			try
			{
				return manager.GetString(key);
			}
			catch(Exception ex)
			{
				Logger.Fatal(ex.ToString());
			}
			return key;
		}
	}
}
