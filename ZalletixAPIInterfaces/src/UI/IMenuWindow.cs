/*
 * Groups the menu's sub-windows: main and sub select windows, a character list, character status,
 * text and gold windows.
 */
using Zalletix.API.Interfaces.Model;

namespace Zalletix.API.Interfaces.UI
{
    public interface IMenuWindow
    {
        ISelectWindow MainSelecctWindow { get; }
        /// <summary>
        /// SubSelecctWindow alone has a setter, letting callers swap in another select window.
        /// </summary>
        ISelectWindow SubSelecctWindow { get; set; }
        ICharacterListWindow CharacterListWindow { get; }
        ICharacterStatusWindow CharacterStatusWindow { get; }
        ITextWindow TextWindow { get; }
        ITextWindow GoldWindow { get; }

        void Show();
        void Close();

        void ShowCharacterStatus(ICharacter chara);
        void CloseCharacterStatus();
    }
}
