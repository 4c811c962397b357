/*
 * A framed text box made of a WindowView and a TextView that share one layer index and one
 * visibility flag. Text is placed inside the window's rectangle, inset by the border plus 4
 * pixels. Only the latest text is kept, because each DrawText clears the previous block before
 * drawing. Close deletes the view through the manager, releasing it rather than hiding it.
 */
using Zalletix.Rendering.APIWrapper;
using Zalletix.Rendering.ComponentLayer;
using Rectangle = System.Drawing.Rectangle;
using Zalletix.API.Interfaces.UI;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// テキストウィンドウ
    /// </summary>
    public class TextWindowView : GameRenderingView, ITextWindow
    {
        private WindowView windowView;
        private TextView textView;
        /// <summary>
        /// Handle of the text drawn last; it is null until the first DrawText.
        /// </summary>
        private D3DTextData textData;

        internal override int LayerIndex
        {
            get
            {
                return windowView.LayerIndex;
            }
            set
            {
                // Both parts take the same index, whereas CharacterListView stacks its parts at
                // offsets.
                windowView.LayerIndex = value;
                textView.LayerIndex = value;
            }
        }

        /// <summary>
        /// WindowView の矩形
        /// </summary>
        public Rectangle Rect
        {
            get
            {
                return windowView.Rect;
            }
            set
            {
                windowView.Rect = value;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public TextWindowView()
        {
            textData = null;
        }

        internal void Initialize(WindowView windowView, TextView textView)
        {
            this.windowView = windowView;
            this.textView = textView;
        }

        /// <summary>
        /// 削除前の処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Finalize(GameRenderingManager manager)
        {
            manager.Manager.DeleteRenderView(this.windowView);
            manager.Manager.DeleteRenderView(this.textView);
        }

        /// <summary>
        /// レンダリング処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Render(GameRenderingManager manager)
        {
        }

        /// <summary>
        /// ViewVisible を変更する
        /// </summary>
        /// <param name="visible">表示するか</param>
        internal override void SetVisible(bool visible)
        {
            windowView.ViewVisible = visible;
            textView.ViewVisible = visible;
        }

        public int DrawableTextLineCount(int x, int y, int width, int height, string text, int color)
        {
            return textView.DrawableTextLineCount(x, y, width, height, text, color);
        }

        public void DrawText(string text, int color)
        {
            if (textData != null)
            {
                textView.ClearText(textData);
            }
            // The inset is Border + 4 on every side. With Rect (100, 50, 300, 120) and Border 8,
            // the text goes at (112, 62) with width 300 - 24 = 276 and height 120 - 24 = 96.
            textData = textView.DrawText(this.Rect.X + windowView.Border + 4, this.Rect.Y + windowView.Border + 4, this.Rect.Width - (windowView.Border + 4) * 2, this.Rect.Height - (windowView.Border + 4) * 2, text, color);
        }

        public void Show()
        {
            this.Visible = true;
        }

        public void Close()
        {
            // Needs the Manager set by the factory. Deletion unregisters the view and frees both
            // of its component views.
            this.Manager.DeleteRenderingView(this);
        }

        public void SetText(string text)
        {
            // The colour is parsed from a hexadecimal string, the same one the character list
            // uses.
            this.DrawText(text, int.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber));
        }
    }
}
