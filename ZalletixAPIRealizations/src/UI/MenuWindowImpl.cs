/*
 * Adapts a MenuWindowView created by a FieldRenderer to IMenuWindow, handing out its sub-windows
 * and showing or hiding it. Close takes the view off the renderer and the next Show creates a
 * fresh one. Sub-window objects fetched before a Close therefore still belong to the old view.
 */
using Zalletix.GameRendering;
using Zalletix.API.Interfaces.UI;
using Zalletix.API.Interfaces.Model;
using Zalletix.API.Realizations.UI.Renderers;
namespace Zalletix.API.Realizations.UI
{
	public class MenuWindowImpl : IMenuWindow
	{
		FieldRenderer fieldRenderer;
		MenuWindowView menuWindow;
		bool closed;

		public MenuWindowImpl(FieldRenderer fieldRenderer)
		{
			this.fieldRenderer = fieldRenderer;
			menuWindow = fieldRenderer.CreateMenuWindow();
			menuWindow.Visible = true;
		}

		public void Close()
		{
			menuWindow.Visible = false;
			// After Close the view is taken off the renderer, so Show makes it anew.
			fieldRenderer.RemoveMenuWindow(menuWindow);
			closed = true;
		}

		public void Show()
		{
			if (closed)
			{
				menuWindow = fieldRenderer.CreateMenuWindow();
				closed = false;
			}
			menuWindow.Visible = true;
		}

		public ICharacterListWindow CharacterListWindow
		{
			get { return menuWindow.CharacterList; }
		}

		public ISelectWindow MainSelecctWindow
		{
			// Each get makes a new wrapper, so two reads give two distinct objects over the same
			// view.
			get { return new SelectWindowImpl(menuWindow.MainSelectWindow); }
		}

		public ISelectWindow SubSelecctWindow
		{
			get
			{
				return new SelectWindowImpl(menuWindow.SubSelectWindow);
			}
			set
			{
				// Only a SelectWindowImpl is accepted; null or any other ISelectWindow is ignored,
				// and the current sub window stays. The old sub window is removed from the
				// renderer before the replacement is stored.
				SelectWindowImpl selectWindow = value as SelectWindowImpl;
				if (selectWindow != null)
				{
					fieldRenderer.RemoveSelectWindow(menuWindow.SubSelectWindow);
					menuWindow.SubSelectWindow = selectWindow.SelectWindow;
				}
			}
		}

		public ITextWindow TextWindow
		{
			get { return menuWindow.TextWindow; }
		}

		public ITextWindow GoldWindow
		{
			get { return menuWindow.GoldWindow; }
		}

		public ICharacterStatusWindow CharacterStatusWindow
		{
			get { return menuWindow.CharacterStatus; }
		}

		public void ShowCharacterStatus(ICharacter chara)
		{
			menuWindow.ShowCharacterStatus(chara);
		}

		public void CloseCharacterStatus()
		{
			menuWindow.CloseCharacterStatus();
		}
	}
}
