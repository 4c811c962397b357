using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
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

		/// <summary>
		/// Shows the content as a document of the panel. Under Mono, a form that scales for its
		/// font when it loads (AutoScaleBaseSize) would scale after its pane has sized it, and a
		/// form laid out while its new pane is still small loses its anchored controls' places; so
		/// the form is scaled at its own size first, without the border that docking takes away,
		/// and laid out once it is in the pane.
		/// </summary>
		public static void ShowDocument(DockContent content, DockPanel panel)
		{
			if (content.AutoScale)
			{
				content.FormBorderStyle = FormBorderStyle.None;
				SizeF font = Form.GetAutoScaleSize(content.Font);
				content.Scale(new SizeF(font.Width / content.AutoScaleBaseSize.Width, font.Height / content.AutoScaleBaseSize.Height));
				content.AutoScale = false;
			}
			content.SuspendLayout();
			content.Show(panel, DockState.Document);
			content.ResumeLayout();
		}
	}
}
