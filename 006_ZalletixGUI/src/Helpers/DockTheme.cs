using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;

namespace Zalletix.GUI.Helpers
{
	/// <summary>
	/// The DockPanel's own default theme made public: DockPanel Suite 3 ships no public theme, and
	/// a DockContent can't be shown in a panel that has none.
	/// </summary>
	public class DockTheme : ThemeBase
	{
		public DockTheme()
		{
			ThemeBase theme = new DockPanel().Theme;
			foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties())
				if (property.CanWrite)
					property.SetValue(Extender, property.GetValue(theme.Extender, null), null);
			Skin = theme.Skin;
			ColorPalette = theme.ColorPalette;
			ImageService = theme.ImageService;
			PaintingService = theme.PaintingService;
		}
	}
}
