/*
 * Describes a select window with a screen rectangle, options set by index, and a selected index
 * moved by SelectNext and SelectPrevious.
 */
using System.Drawing;

namespace Zalletix.API.Interfaces.UI
{
    public interface ISelectWindow
    {
        int SelectedIndex { get; }
        Rectangle Rect { get; set; }

        void SetOption(int index, string text);
        void Show();
        void Close();

        void SelectNext();
        void SelectPrevious();
    }
}
