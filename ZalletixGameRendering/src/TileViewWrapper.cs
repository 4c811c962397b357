using Zalletix.Model.Enums;
using Zalletix.Model.Materials;
using Zalletix.Rendering.ComponentLayer;
using Zalletix.Rendering.APIWrapper;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// TileViewWrapper
    /// </summary>
    public class TileViewWrapper: GameRenderingView
    {
        private TileView tileView;
        private TextViewWrapper textViewWrapper;

        /// <summary>
        /// レイヤのインデックス
        /// </summary>
        internal override int LayerIndex
        {
            get
            {
                return tileView.LayerIndex;
            }
            set
            {
                tileView.LayerIndex = value;
            }
        }

        /// <summary>
        /// 一枚画像の大きさ
        /// </summary>
        public Size ChipSize
        {
            get
            {
                return tileView.ChipSize;
            }
            set
            {
                tileView.ChipSize = value;
            }
        }

        /// <summary>
        /// 一枚画像を表示する大きさを取得する
        /// </summary>
        public Size TileSize
        {
            get
            {
                return tileView.TileSize;
            }
            set
            {
                tileView.TileSize = value;
            }
        }

        /// <summary>
        /// テキストのオフセット
        /// </summary>
        public Point TextOffset
        {
            get
            {
                return tileView.TextOffset;
            }
            set
            {
                tileView.TextOffset = value;
            }
        }

        /// <summary>
        /// ベースカラー
        /// </summary>
        public int BaseColor
        {
            get
            {
                return tileView.BaseColor;
            }
            set
            {
                tileView.BaseColor = value;
            }
        }

        /// <summary>
        /// 各位置での情報配列を取得する
        /// </summary>
        public TileChip[][] Tile
        {
            get
            {
                return tileView.Tile;
            }
        }

        /// <summary>
        /// texture の配列の添え字を取得する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>texture の配列の添え字</returns>
        public int GetTextureIndex(int x, int y)
        {
            // Tile is indexed [y][x], row first.
            return Tile[y][x].textureIndex;
        }

        /// <summary>
        /// texture の配列の添え字を設定する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="textureIndex">texture の配列の添え字</param>
        public void SetTextureIndex(int x, int y, int textureIndex)
        {
            Tile[y][x].textureIndex = textureIndex;
        }

        /// <summary>
        /// 番号を取得する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>チップタイプ</returns>
        public int GetChipType(int x, int y)
        {
            return Tile[y][x].chipType;
        }

        /// <summary>
        /// 番号を設定する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="chipType">チップタイプ</param>
        public void SetChipType(int x, int y, int chipType)
        {
            Tile[y][x].chipType = chipType;
        }

        /// <summary>
        /// 各テクスチャ上での座標を取得する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>各テクスチャ上での座標</returns>
        public Point GetP(int x, int y)
        {
            return Tile[y][x].p;
        }

        /// <summary>
        /// 各テクスチャ上での座標を設定する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="p">各テクスチャ上での座標</param>
        public void SetP(int x, int y, Point p)
        {
            Tile[y][x].p = p;
        }

        /// <summary>
        /// 矩形の色を取得する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>矩形の色</returns>
        public int GetRectColor(int x, int y)
        {
            return Tile[y][x].rectColor;
        }

        /// <summary>
        /// 矩形の色を設定する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="rectColor">矩形の色</param>
        public void SetRectColor(int x, int y, int rectColor)
        {
            Tile[y][x].rectColor = rectColor;
        }

        /// <summary>
        /// テキストを取得する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>テキスト</returns>
        public string GetText(int x, int y)
        {
            return Tile[y][x].text;
        }

        /// <summary>
        /// テキストを設定する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="text">テキスト</param>
        public void SetText(int x, int y, string text)
        {
            Tile[y][x].text = text;
        }

        /// <summary>
        /// テキストの色を取得する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>テキストの色</returns>
        public int GetTextColor(int x, int y)
        {
            return Tile[y][x].textColor;
        }

        /// <summary>
        /// テキストの色を設定する
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="textColor">テキストの色</param>
        public void SetTextColor(int x, int y, int textColor)
        {
            Tile[y][x].textColor = textColor;
        }
        
        /// <summary>
        /// 大画像の幅を取得する
        /// </summary>
        /// <param name="idx">大画像のインデックス</param>
        /// <returns>大画像の幅</returns>
        public int GetImageWidth(int idx)
        {
            // The cast throws InvalidCastException if the mesh at idx is not a DividedTextureMesh.
            return ((DividedTextureMesh)tileView.TextureMesh[idx]).ImageWidth;
        }
        
        /// <summary>
        /// 大画像の高さを取得する
        /// </summary>
        /// <param name="idx">大画像のインデックス</param>
        /// <returns>大画像の高さ</returns>
        public int GetImageHeight(int idx)
        {
            return ((DividedTextureMesh)tileView.TextureMesh[idx]).ImageHeight;
        }

        /// <summary>
        /// TextViewWrapper を設定する
        /// </summary>
        /// <param name="textViewWrapper">tile に描画する TextViewWrapper</param>
        public void SetTextViewWrapper(TextViewWrapper textViewWrapper)
        {
            this.textViewWrapper = textViewWrapper;

            if (textViewWrapper != null)
            {
                // The text view drawn on the tile is set not to follow the camera before it is
                // handed to the tile.
                textViewWrapper.IsDependCamera = false;

                tileView.SetTextView(textViewWrapper.GetTextView());
            }
            else
            {
                // Null detaches any text view from the tile.
                tileView.SetTextView(null);
            }
        }

        /// <summary>
        /// TextViewWrapper を取得する
        /// </summary>
        public TextViewWrapper GetTextViewWrapper()
        {
            return textViewWrapper;
        }

        /// <summary>
        /// テクスチャをセットする
        /// </summary>
        /// <param name="index">テクスチャをセットする index</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="leftTopTransparent">左上透過か</param>
        public void SetTexture(int index, string fileName, bool leftTopTransparent)
        {
            tileView.SetTexture(index, fileName, leftTopTransparent);
        }
        
        /// <summary>
        /// テクスチャをセットする
        /// </summary>
        /// <param name="index">テクスチャをセットする index</param>
        /// <param name="material">マテリアル</param>
        public void SetTexture(int index, Material material)
        {
            // The path is the material type's folder followed by the file name.
            string fileName = Folders.GetMaterialFolder(material.MaterialType) + material.Filename;
            
            tileView.SetTexture(index, fileName, material.IsTransparencyByTopLeftPixel);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public TileViewWrapper()
        {
        }

        /// <summary>
        /// 内部の TileView を参照で初期化
        /// </summary>
        /// <param name="tileView">TileView</param>
        internal void Initialize(TileView tileView)
        {
            this.tileView = tileView;
        }

        /// <summary>
        /// 削除前の処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Finalize(GameRenderingManager manager)
        {
            manager.Manager.DeleteRenderView(tileView);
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
            tileView.ViewVisible = visible;
        }
    }
}
