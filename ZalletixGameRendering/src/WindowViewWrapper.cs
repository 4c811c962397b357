/*
 * Wraps one WindowView in the game view system, forwarding its rectangle and layer index and
 * freeing it in Finalize. It receives the WindowView through its constructor, not through an
 * Initialize call.
 */
using Zalletix.Rendering.ComponentLayer;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// WindowViewWrapper
    /// </summary>
    public class WindowViewWrapper: GameRenderingView
    {
        private WindowView windowView;

        /// <summary>
        /// WindowView を参照で初期化
        /// </summary>
        /// <param name="windowView">windowView</param>
        public WindowViewWrapper(WindowView windowView)
        {
            this.windowView = windowView;
        }

        /// <summary>
        /// WindowView の矩形
        /// </summary>
        public System.Drawing.Rectangle Rect
        {
            get
            {
                return this.windowView.Rect;
            }
            set
            {
                this.windowView.Rect = value;
            }
        }

        /// <summary>
        /// レイヤのインデックス
        /// </summary>
        internal override int LayerIndex
        {
            get
            {
                return this.windowView.LayerIndex;
            }
            set
            {
                this.windowView.LayerIndex = value;
            }
        }

        /// <summary>
        /// 削除前の処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Finalize(GameRenderingManager manager)
        {
            // The window is deleted through the component manager that the game manager exposes.
            manager.Manager.DeleteRenderView(this.windowView);
        }

        /// <summary>
        /// ViewVisible を変更する
        /// </summary>
        /// <param name="visible">表示するか</param>
        internal override void SetVisible(bool visible)
        {
            // TextViewWrapper, TextWindowView and TileViewWrapper set ViewVisible on their
            // components, but this sets the WindowView's Visible property.
            windowView.Visible = visible;
        }
    }
}
