
using Zalletix.Model;
using Zalletix.Model.Maps;
using Zalletix.Model.Casts;
using Zalletix.Model.Processable.Orders;

using Zalletix.GUI.Properties;
using Zalletix.GUI.Controls;
using Zalletix.GUI.Editor.Dialogs;
using Zalletix.GUI.Commands;


using Zalletix.Framework.Logging;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Commands;


namespace Zalletix.GUI.Properties
{
	/// <summary>
	/// Generated class.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
	}
}
