/*
 * Shows one rectangle cut from a divided texture mesh at a screen point, and each Render call
 * queues a fresh draw request on that mesh. The mesh comes from Initialize and is handed back to
 * the device wrapper in Finalize. Transform, ImageWidth, ImageHeight, IsDependCamera and
 * SetVisible read the mesh without a check, so they need Initialize to have run. The depth of each
 * request comes from ComponentManager, using the mesh's layer and the rectangle being drawn.
 */
using System.Drawing;
using Microsoft.DirectX;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer
{
	/// <summary>
	/// ImageView の概要の説明です。
	/// </summary>
	public class ImageView : RenderView
	{
		private Rectangle sourceRectangle;
		private Point destinationPoint;
		private DividedTextureMesh textureMesh;
		/// <summary>
		/// As a 32-bit ARGB value, -1 has every bit set, which is opaque white; it is passed with
		/// each draw request.
		/// </summary>
		private int rectColor = -1;

		#region publicなプロパティ

		/// <summary>
		/// ソースの描く大きさ
		/// </summary>
		public Rectangle SourceRectangle
		{
			get { return sourceRectangle; }
			set { sourceRectangle = value; }
		}
		/// <summary>
		/// データを描く場所
		/// </summary>
		public Point DestinationPoint
		{
			get { return destinationPoint; }
			set { destinationPoint = value; }
		}

		/// <summary>
		/// 分割テクスチャメッシュ
		/// </summary>
		public DividedTextureMesh TextureMesh
		{
			get { return textureMesh; }
			set { textureMesh = value; }
		}

		/// <summary>
		/// 変換行列
		/// </summary>
		public Matrix Transform
		{
			get { return textureMesh.Transform; }
			set { textureMesh.Transform = value; }
		}

		/// <summary>
		/// 当たり判定用枠表示色
		/// </summary>
		public int RectColor
		{
			get { return rectColor; }
			set { rectColor = value; }
		}

		/// <summary>
		/// 画像の横の長さ
		/// </summary>
		public int ImageWidth
		{
			get { return textureMesh.ImageWidth; }
		}

		/// <summary>
		/// 画像の縦の長さ
		/// </summary>
		public int ImageHeight
		{
			get { return textureMesh.ImageHeight; }
		}

		/// <summary>
		/// レイヤー番号
		/// </summary>
		public override int LayerIndex
		{
			get
			{
				if (textureMesh != null)
				{
					return textureMesh.LayerIndex;
				}
				// Without a mesh, the view reports layer -1 and ignores assignments.
				return -1;
			}
			set 
			{
				if (textureMesh != null)
				{
					textureMesh.LayerIndex = value;
				}
			}
		}
		/// <summary>
		/// カメラに依存するかどうか
		/// </summary>
		public bool IsDependCamera
		{
			get { return textureMesh.IsDependCamera; }
			set { textureMesh.IsDependCamera = value; }
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ImageView()
		{
			sourceRectangle = new Rectangle(0, 0, 0, 0);
			destinationPoint = new Point(0, 0);
		}

		/// <summary>
		/// テクスチャをセットする
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <param name="leftTopTransparent">左上が透明色か</param>
		public void SetTexture(string fileName, bool leftTopTransparent)
		{
			if (textureMesh != null)
			{
				textureMesh.SetTexture(fileName, leftTopTransparent);
				// レイヤー番号セットしとく
				textureMesh.LayerIndex = textureMesh.LayerIndex;
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="textureMesh">テクスチャメッシュ</param>
		internal void Initialize(DividedTextureMesh textureMesh)
		{
			this.textureMesh = textureMesh;
		}

		/// <summary>
		/// 元に戻す
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Finalize(D3DDeviceWrapper device)
		{
			if (textureMesh != null)
			{
				// The mesh is handed back to the device wrapper before the reference is dropped,
				// and the base class finishes last.
				device.DeleteDividedTextureMesh(textureMesh);
			}
			textureMesh = null;
			base.Finalize(device);
		}

		/// <summary>
		/// 描く
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Render(D3DDeviceWrapper device)
		{
			base.Render(device);

			if (textureMesh != null)
			{
				// Both the view's own flag and ViewVisible must be true; otherwise the mesh is
				// hidden and no request is queued this frame.
				if (Visible && ViewVisible)
				{
					textureMesh.Visible = true;
					if (textureMesh.IsDependCamera)
					{
						// カメラ依存の描画
						Matrix invCamera = device.InverseCamera;
						// Only the rectangle used for depth is shifted by the inverse camera's
						// translation (M41, M42), and the destination point passes unchanged. With
						// destination (100, 50), M41 = -20 and M42 = 10, depth is taken for a
						// rectangle at (80, 60).
						textureMesh.AddDrawRequest(sourceRectangle, destinationPoint, ComponentManager.GetZFromRectLayerIndex(textureMesh.LayerIndex, new Rectangle((int)(destinationPoint.X + invCamera.M41), (int)(destinationPoint.Y + invCamera.M42), sourceRectangle.Width, sourceRectangle.Height)), rectColor);
					}
					else
					{
						// カメラ依存しない描画
						textureMesh.AddDrawRequest(sourceRectangle, destinationPoint, ComponentManager.GetZFromRectLayerIndex(textureMesh.LayerIndex, new Rectangle(destinationPoint.X, destinationPoint.Y, sourceRectangle.Width, sourceRectangle.Height)), rectColor);
					}
				}
				else
				{
					textureMesh.Visible = false;
				}
			}
		}
		/// <summary>
		/// 表示状態を変更する
		/// </summary>
		internal override void SetVisible(bool visible)
		{
			textureMesh.Visible = visible;
		}
	}
}
