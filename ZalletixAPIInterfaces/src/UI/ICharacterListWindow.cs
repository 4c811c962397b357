/*
 * Shows a character list with a selection Index moved by SelectNext and SelectPrevious, and a
 * select mode that is started and ended.
 */
namespace Zalletix.API.Interfaces.UI
{
    public interface ICharacterListWindow
    {
        int Index { get; }

        void Show();
        void Close();

        void StartSelectMode();
        void EndSelectMode();
        void SelectNext();
        void SelectPrevious();
    }
}
