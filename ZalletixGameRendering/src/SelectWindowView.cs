/*
 * Draws a framed list with a fixed number of text options and a cursor image beside the current
 * one. Initialize supplies the window, text and cursor views and sizes the slot array. SetOption
 * then draws each label and stores its text and color, so that setting Rect later can clear every
 * label and redraw it at the new place. CurrentIndex, Next and Previous move the selection, and
 * Render only moves the cursor to the current row.
 */
using System.Drawing;
using System.Collections.Generic;


using Zalletix.Model.Events;
using Zalletix.Model.Materials;
using Zalletix.Model.Enums;

using Zalletix.Rendering.ComponentLayer;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.GameRendering
{
	/// <summary>
	/// 選択ウィンドウのView
	/// </summary>
    public class SelectWindowView : GameRenderingView
    {
        #region フィールド

        private WindowView windowView;
        private TextView textView;
        private ImageView imageView;

        /// <summary>
        /// Holds one drawn-text handle per slot, null until SetOption fills it; a slot's old handle
        /// is cleared before it is drawn again.
        /// </summary>
        private D3DTextData[] textDatas;

        /// <summary>
        /// Text and color for each option, kept so that the Rect setter can redraw labels without
        /// being passed them.
        /// </summary>
        private List<string> texts;
        private List<int> colors;

        private int selectionSize;
        private int currentIndex;

        #endregion

        #region プロパティ

        /// <summary>
        /// 選択肢の数を取得
        /// </summary>
        public int SelectionSize
        {
            get { return this.selectionSize; }
        }

        /// <summary>
        /// レイヤーの順序を設定(0が最背面)
        /// </summary>
        internal override int LayerIndex
        {
            set
            {
                this.windowView.LayerIndex = value;
                this.textView.LayerIndex = value;

                // The cursor sits one layer above the frame and the text, so it is drawn over
                // them.
                this.imageView.LayerIndex = value + 1;
            }
            get
            {
                return this.windowView.LayerIndex;
            }
        }

        /// <summary>
        /// 現在の選択肢の位置を設定/取得する
        /// </summary>
        public int CurrentIndex
        {
            set
            {
                // This clamps rather than wraps: with six options, -3 becomes 0 and 10 becomes 5.
                if (value < 0)
                {
                    this.currentIndex = 0;
                    return;
                }
                else if (value >= this.selectionSize)
                {
                    this.currentIndex = this.selectionSize - 1;
                    return;
                }
                this.currentIndex = value;
            }
            get
            {
                return this.currentIndex;
            }
        }

        /// <summary>
        /// ウィンドウの矩形を設定/取得する
        /// </summary>
        public Rectangle Rect
        {
            set
            {
                this.windowView.Rect = value;
                for (int a = 0; a < this.textDatas.Length; a++)
                {
                    if (textDatas[a] != null)
                    {
                        this.textView.ClearText(this.textDatas[a]);
                        // Uses the same layout as SetOption. With a border of 8, a font height of
                        // 20 and a Rect of (0, 0, 192, 160), row 1 starts at x 32 (border, 4
                        // padding, 16 for the cursor, 4 gap) and y 32, with a width of 148 and a
                        // height of 116 left below it.
                        this.textDatas[a] = this.textView.DrawText(
                            this.Rect.X + this.windowView.Border + 4 + 16 + 4,
                            this.Rect.Y + this.windowView.Border + 4 + this.textView.FontHeight * a,
                            this.Rect.Width - (this.windowView.Border + 4) * 2 - 20,
                            this.Rect.Height - (this.windowView.Border + 4) * 2 - this.textView.FontHeight*a,
                            this.texts[a],
                            this.colors[a]);
                    }
                }
            }
            get
            {
                return this.windowView.Rect;
            }
        }

        #endregion

        #region コンストラクタ

        public SelectWindowView()
        {
            this.texts = new List<string>();
            this.colors = new List<int>();
        }

        #endregion

        internal void Initialize(WindowView windowView,TextView textView,ImageView imageView,int selectionSize)
        {
            this.windowView = windowView;
            this.textView = textView;
            this.imageView = imageView;

            this.selectionSize = selectionSize;

            // The cursor is not moved by the camera, so its coordinates are used as screen
            // positions.
            this.imageView.IsDependCamera = false;

            this.textDatas = new D3DTextData[selectionSize];
            for (int a = 0; a < selectionSize; a++)
            {
                this.textDatas[a] = null;
            }

            // The cursor is the 16 by 16 cell at (48, 16) of the texture, and it stays hidden
            // until SetOption draws a label.
            this.imageView.SourceRectangle = new Rectangle(48,16,16,16);
            this.imageView.Visible = false;
        }

        internal override void Finalize(GameRenderingManager manager)
        {
            // 描画ビューを削除する
            manager.Manager.DeleteRenderView(this.windowView);
            manager.Manager.DeleteRenderView(this.textView);
            manager.Manager.DeleteRenderView(this.imageView);

            // With the handles gone, Rect and SetOption can no longer be used on this view.
            this.textDatas = null;
        }

        internal override void Render(GameRenderingManager manager)
        {
            // Places the cursor in the current row. With a border of 8, a font height of 20,
            // Rect.Y 0 and index 2, y is 8 + 3 + (20 - 12) / 2 + 40 = 55, and x is the border plus
            // 4. The division is integer division, so an odd difference rounds toward zero.
            this.imageView.DestinationPoint = new Point(this.Rect.X + this.windowView.Border + 4, this.Rect.Y + this.windowView.Border + 3 + (this.textView.FontHeight-12)/2 + this.textView.FontHeight * this.currentIndex);
        }

        /// <summary>
        /// ビューの表示非表示を行う
        /// </summary>
        /// <param name="visible"></param>
        internal override void SetVisible(bool visible)
        {
            this.windowView.ViewVisible = visible;
            this.textView.ViewVisible = visible;
            this.imageView.ViewVisible = visible;
        }

        /// <summary>
        /// 指定したインデックスに表示文字列と色を設定
        /// </summary>
        /// <param name="index"></param>
        /// <param name="text"></param>
        /// <param name="color"></param>
        public void SetOption(int index,string text,int color)
        {
            // An index at or above the slot count throws IndexOutOfRangeException on this access.
            if (this.textDatas[index] != null)
            {
                this.textView.ClearText(this.textDatas[index]);
            }
            textDatas[index] = this.textView.DrawText(this.Rect.X + this.windowView.Border + 4 + 16 + 4,
                this.Rect.Y + this.windowView.Border + 4 + this.textView.FontHeight * index,
                this.Rect.Width - (this.windowView.Border + 4) * 2 - 20,
                this.Rect.Height - (this.windowView.Border + 4) * 2 - this.textView.FontHeight * index,
                text,
                color);

            // The lists grow by one for each new index, so their positions line up with the slots
            // only when options are first set in index order, as the menu's constructor does.
            if (index < this.texts.Count)
            {
                this.texts[index] = text;
                this.colors[index] = color;
            }
            else
            {
                this.texts.Add(text);
                this.colors.Add(color);
            }

            this.imageView.Visible = true;
        }

        /// <summary>
        /// 次の選択肢へ移動する
        /// </summary>
        public void Next()
        {
            this.currentIndex++;
            // This wraps: with six options, Next from the last option goes to 0, and Previous from
            // 0 goes to 5.
            if (this.currentIndex >= this.selectionSize)
            {
                this.currentIndex = 0;
            }
        }

        /// <summary>
        /// 前の選択肢へ移動する
        /// </summary>
        public void Previous()
        {
            this.currentIndex--;
            if (this.currentIndex < 0)
            {
                this.currentIndex = this.selectionSize - 1;
            }
        }
    }
}
