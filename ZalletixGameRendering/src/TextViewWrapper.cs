/*
 * Wraps one TextView so that text takes part in the game view system: layer index, camera
 * dependence and visibility are forwarded to it, and text is drawn or measured through it.
 * Initialize must supply the TextView before any other member is used, and Finalize deletes that
 * TextView through the component manager.
 */
using Zalletix.Rendering.APIWrapper;
using Zalletix.Rendering.ComponentLayer;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// TextViewWrapper
    /// </summary>
    public class TextViewWrapper: GameRenderingView
    {
        private TextView textView;

        /// <summary>
        /// Exposes the inner view so TileViewWrapper can attach it to its tile view.
        /// </summary>
        internal TextView GetTextView()
        {
            return textView;
        }

        /// <summary>
        /// レイヤのインデックス
        /// </summary>
        internal override int LayerIndex
        {
            get
            {
                return textView.LayerIndex;
            }
            set
            {
                textView.LayerIndex = value;
            }
        }

        /// <summary>
        /// カメラに影響されるか
        /// </summary>
        public bool IsDependCamera
        {
            get
            {
                return textView.IsDependCamera;
            }
            set
            {
                textView.IsDependCamera = value;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public TextViewWrapper()
        {
        }

        /// <summary>
        /// 初期化
        /// 
        /// 使用前に必ず呼び出すこと
        /// </summary>
        /// <param name="textView">TextView</param>
        internal void Initialize(TextView textView)
        {
            this.textView = textView;
        }

        /// <summary>
        /// 削除前の処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Finalize(GameRenderingManager manager)
        {
            manager.Manager.DeleteRenderView(textView);
        }

        /// <summary>
        /// レンダリング処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Render(GameRenderingManager manager)
        {
        }

        internal override void SetVisible(bool visible)
        {
            // Called by the base Visible and LayerVisible setters only when the combined
            // visibility actually changes.
            textView.ViewVisible = visible;
        }

        /// <summary>
        /// Both methods pass their arguments to the TextView unchanged. DrawText returns the
        /// D3DTextData for the drawn text, which a caller can later hand to ClearText, as
        /// TextWindowView does.
        /// </summary>
        public int DrawableTextLineCount(int x, int y, int width, int height, string text, int color)
        {
            return textView.DrawableTextLineCount(x, y, width, height, text, color);
        }

        public D3DTextData DrawText(int x, int y, int width, int height, string text, int color)
        {
            return textView.DrawText(x, y, width, height, text, color);
        }
    }
}
