
/*
 * A public class whose only member is a parameterless constructor.
 */
using Zalletix.Model;
using Zalletix.Model.Casts;

using Zalletix.GameRendering;
namespace Zalletix.GUI.Helpers
{
	public class EditorHelper
	{
		public EditorHelper(){}
	}
}
