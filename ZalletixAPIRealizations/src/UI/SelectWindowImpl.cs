/*
 * Adapts a rendering-library select window to ISelectWindow, forwarding selection, placement and
 * visibility. A window built through the field renderer is also removed from that renderer on
 * Close, while a wrapped existing window is only hidden.
 */
using Zalletix.API.Interfaces.UI;
using Zalletix.GameRendering;

namespace Zalletix.API.Realizations.UI
{
    public class SelectWindowImpl : ISelectWindow
    {
        private UI.Renderers.FieldRenderer fieldRenderer;
        private SelectWindowView selectWindow;
        public SelectWindowView SelectWindow
        {
            get { return selectWindow; }
        }

        /// <summary>
        /// Creates a window with number options at a fixed rectangle through the field renderer,
        /// which this object then removes it from on Close.
        /// </summary>
        public SelectWindowImpl(UI.Renderers.FieldRenderer fieldRenderer, int number)
        {
            this.fieldRenderer = fieldRenderer;
            selectWindow = this.fieldRenderer.CreateSelectWindow(number, 128, 256, 192, 128);
        }

        /// <summary>
        /// fieldRenderer stays null here, so Close only hides the window.
        /// </summary>
        public SelectWindowImpl(SelectWindowView selectWindow)
        {
            this.selectWindow = selectWindow;
        }

        public System.Drawing.Rectangle Rect
        {
            set { this.selectWindow.Rect = value; }
            get { return this.selectWindow.Rect; }
        }

        public void SetOption(int index, string text)
        {
            // Indexes outside 0 to SelectionSize - 1 are ignored.
            if (-1 < index && index < selectWindow.SelectionSize)
            {
                // The hex string parses to -1, an int with all 32 bits set, passed as the third
                // argument.
                selectWindow.SetOption(index, text, int.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber));
            }
        }

        public int SelectedIndex
        {
            get { return selectWindow.CurrentIndex; }
        }

        public void Show()
        {
            // Each Show starts with the first option selected.
            selectWindow.CurrentIndex = 0;
            selectWindow.Visible = true;
        }

        public void Close()
        {
            selectWindow.Visible = false;
            if (fieldRenderer != null)
            {
                fieldRenderer.RemoveSelectWindow(selectWindow);
            }
        }

        public void SelectNext()
        {
            selectWindow.Next();
        }

        public void SelectPrevious()
        {
            selectWindow.Previous();
        }
    }
}
