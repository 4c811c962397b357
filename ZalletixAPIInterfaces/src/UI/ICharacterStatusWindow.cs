/*
 * Describes a character status window that is only shown and closed.
 */
namespace Zalletix.API.Interfaces.UI
{
    public interface ICharacterStatusWindow
    {
        void Show();
        void Close();
    }
}
