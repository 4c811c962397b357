/*
 * Describes a window that is shown, closed and given its text through SetText.
 */
namespace Zalletix.API.Interfaces.UI
{
    public interface ITextWindow
    {
        void Show();
        void Close();

        void SetText(string text);
    }
}
