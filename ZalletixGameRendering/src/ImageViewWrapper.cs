/*
 * Wraps an ImageView from the component layer as a game rendering view. Layer, source rectangle,
 * destination, camera dependence and texture pass straight through to it. Scale and position are
 * read from and written into the view's transform matrix: the X and Y scales are the lengths of
 * its first and second rows, and the position is its fourth row. Initialize must supply the
 * ImageView before any other member is used, and Finalize removes it through the manager.
 */
using System;
using System.Drawing;

using Microsoft.DirectX;

using Zalletix.Model.Materials;
using Zalletix.Model.Enums;

using Zalletix.Rendering.ComponentLayer;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// イメージビューラップ
    /// </summary>
    public class ImageViewWrapper : GameRenderingView
    {
        /// <summary>
        /// Set only by Initialize, and every member below reads it, so each one throws
        /// NullReferenceException while it is still null.
        /// </summary>
        private ImageView imageView;

        /// <summary>
        /// レイヤーの順序を設定(0が最背面)
        /// </summary>
        internal override int LayerIndex
        {
            set
            {
                this.imageView.LayerIndex = value;
            }
            get
            {
                return this.imageView.LayerIndex;
            }
        }

        /// <summary>
        /// 元矩形
        /// </summary>
        public Rectangle SourceRectangle
        {
            set { this.imageView.SourceRectangle = value; }
            get { return this.imageView.SourceRectangle; }
        }

        /// <summary>
        /// 移動先座標
        /// </summary>
        public Point DestinationPoint
        {
            set { this.imageView.DestinationPoint = value; }
            get { return this.imageView.DestinationPoint; }
        }

        /// <summary>
        /// X方向の拡大率
        /// </summary>
        public float ScaleX
        {
            get
            {
                Matrix matrix = this.imageView.Transform;
                // This is the length of the first row, so rotation does not change it: a row of
                // (0, 3, 0) gives 3, the same as (3, 0, 0).
                return (float)Math.Sqrt(matrix.M11 * matrix.M11 + matrix.M12 * matrix.M12 + matrix.M13 * matrix.M13);
            }
            set
            {
                // The current scale is divided out so the result is an absolute scale. A zero X
                // scale has lost the row's direction, which then starts again along X.
                float origin = this.ScaleX;
                Matrix matrix = this.imageView.Transform;
                if (origin == 0)
                {
                    matrix.M11 = 1;
                    origin = 1;
                }
                // Multiplying on the left scales the first row alone, so Position and the
                // rotation stay as they are.
                this.imageView.Transform = Matrix.Scaling(value / origin, 1, 1) * matrix;
            }
        }

        /// <summary>
        /// Y方向の拡大率
        /// </summary>
        public float ScaleY
        {
            get
            {
                Matrix matrix = this.imageView.Transform;
                return (float)Math.Sqrt(matrix.M21 * matrix.M21 + matrix.M22 * matrix.M22 + matrix.M23 * matrix.M23);
            }
            set
            {
                // This follows the ScaleX scheme on the second row, so going from 2 to 5
                // multiplies the row by 2.5. A row of zero length has all three entries zero, so
                // setting M22 makes it (0, 1, 0) before scaling. A negative value flips the row,
                // and the getter then reports its absolute value.
                float origin = this.ScaleY;
                Matrix matrix = this.imageView.Transform;
                if (origin == 0)
                {
                    matrix.M22 = 1;
                    origin = 1;
                }
                this.imageView.Transform = Matrix.Scaling(1, value / origin, 1) * matrix;
            }
        }

        /// <summary>
        /// ビュー座標
        /// </summary>
        public Point Position
        {
            get
            {
                Matrix matrix = this.imageView.Transform;
                // The casts truncate toward zero, so a translation of 10.7 reads back as 10 and
                // -0.5 reads back as 0.
                return new Point((int)matrix.M41, (int)matrix.M42);
            }
            set
            {
                Matrix matrix = this.imageView.Transform;
                // Only the translation entries change, so the scale and rotation held in the upper
                // rows stay as they were.
                matrix.M41 = value.X;
                matrix.M42 = value.Y;
                this.imageView.Transform = matrix;
            }
        }

        /// <summary>
        /// イメージの全幅
        /// </summary>
        public int ImageWidth
        {
            get { return this.imageView.ImageWidth; }
        }

        /// <summary>
        /// イメージの全高
        /// </summary>
        public int ImageHeight
        {
            get { return this.imageView.ImageHeight; }
        }

        /// <summary>
        /// カメラからの影響を受けるかどうか
        /// </summary>
        public bool IsDependCamera
        {
            get { return this.imageView.IsDependCamera; }
            set { this.imageView.IsDependCamera = value; }
        }

        public void SetTexture(string fileName, bool leftTopTransparent)
        {
            this.imageView.SetTexture(fileName,leftTopTransparent);
        }

        public void SetTexture(Material material)
        {
            // The folder and file name are joined by plain concatenation, so the folder string
            // must already end with any separator the path needs.
            string fileName = Folders.GetMaterialFolder(material.MaterialType) + material.Filename;
            this.imageView.SetTexture(fileName, material.IsTransparencyByTopLeftPixel);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageViewWrapper()
        {
        }

        /// <summary>
        /// Calling this again only swaps which view the wrapper drives; the previous view is not
        /// deleted here.
        /// </summary>
        internal void Initialize(ImageView imageView)
        {
            this.imageView = imageView;
        }

        /// <summary>
        /// ビューの持つリソースを解放する
        /// </summary>
        internal override void Finalize(GameRenderingManager manager)
        {
            // 描画ビューを削除する
            manager.Manager.DeleteRenderView(this.imageView);
        }

        /// <summary>
        /// Nothing is done per frame, because each setting reaches the ImageView as soon as its
        /// setter runs.
        /// </summary>
        internal override void Render(GameRenderingManager manager)
        {
        }

        internal override void SetVisible(bool visible)
        {
            this.imageView.ViewVisible = visible;
        }
    }
}
