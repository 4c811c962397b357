/*
 * Builds a resizable window frame from a fixed tile sheet on every frame. It draws four corner
 * tiles, repeats the edges in border-sized steps, and fills the centre the same way, queuing each
 * piece as a draw request on one divided texture mesh. Leftover widths and heights smaller than a
 * tile are covered by a cut-down tile. All requests in a frame share one depth, taken from the
 * layer and the whole screen rectangle.
 */
using System.Drawing;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer
{
	/// <summary>
	/// WindowView の概要の説明です。
	/// </summary>
	public class WindowView : RenderView
	{
		/// <summary>
		/// -1 has all bits set, which is opaque white in ARGB.
		/// </summary>
		private const int whiteColor = -1;
		private DividedTextureMesh textureMesh;
		/// <summary>
		/// Tile size in both texture and screen pixels; it has only a getter, so it stays at 16.
		/// </summary>
		private int border = 16;
		private Rectangle rect;

		#region publicなプロパティ

		/// <summary>
		/// 外枠を含めた四角の大きさ
		/// </summary>
		public Rectangle Rect
		{
			get { return rect; }
			set { rect = value; }
		}
		/// <summary>
		/// 外枠の枠の大きさ
		/// </summary>
		public int Border
		{
			get { return border; }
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
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WindowView()
		{
			rect = new Rectangle(0, 0, 0, 0);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="textureMesh">テクスチャメッシュ</param>
		internal void Initialize(DividedTextureMesh textureMesh)
		{
			this.textureMesh = textureMesh;
			// The window's mesh is set not to depend on the camera, whatever it was set to before.
			textureMesh.IsDependCamera = false;
		}

		/// <summary>
		/// 元に戻す
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Finalize(D3DDeviceWrapper device)
		{
			device.DeleteDividedTextureMesh(textureMesh);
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
				Rectangle screenRect = new Rectangle(0, 0, device.Width, device.Height);
				float zValue = ComponentManager.GetZFromRectLayerIndex(textureMesh.LayerIndex, screenRect);

				if (Visible && ViewVisible)
				{
					// The corner tiles sit in the sheet's top row at x = border, 2·border,
					// 3·border and 4·border, for top-left, top-right, bottom-left and
					// bottom-right.
					textureMesh.Visible = true;
					// 左上
					textureMesh.AddDrawRequest(new Rectangle(border, 0, border, border), rect.Location, zValue, whiteColor);
					// 右上
					textureMesh.AddDrawRequest(new Rectangle(border * 2, 0, border, border), new Point(rect.Right - border, rect.Top), zValue, whiteColor);
					// 左下
					textureMesh.AddDrawRequest(new Rectangle(border * 3, 0, border, border), new Point(rect.Left, rect.Bottom - border), zValue, whiteColor);
					// 右下
					textureMesh.AddDrawRequest(new Rectangle(border * 4, 0, border, border), new Point(rect.Right - border, rect.Bottom - border), zValue, whiteColor);

					// Counts the whole tiles between the two corners and the leftover width. For a
					// width of 70: numberX = (70 - 32) / 16 = 2 and fragmentX = 70 - 4 × 16 = 6,
					// so the top edge gets tiles at Left+16 and Left+32, a 6-pixel piece at
					// Left+48, and the right corner at Left+54.
					int numberX = (rect.Width - border * 2) / border;
					int fragmentX = rect.Width - (2 + numberX) * border;
					// 上下
					for (int i = 0; i < numberX; i++)
					{
						// The top and bottom edges use the same source tile, at (border, border).
						textureMesh.AddDrawRequest(new Rectangle(border, border, border, border), new Point(rect.Left + border * (i + 1), rect.Top), zValue, whiteColor);
						textureMesh.AddDrawRequest(new Rectangle(border, border, border, border), new Point(rect.Left + border * (i + 1), rect.Bottom - border), zValue, whiteColor);
					}
					// A leftover of zero or less is skipped; the cut-down piece takes the left
					// part of the source tile.
					if (fragmentX > 0)
					{
						textureMesh.AddDrawRequest(new Rectangle(border, border, fragmentX, border), new Point(rect.Left + (1 + numberX) * border, rect.Top), zValue, whiteColor);
						textureMesh.AddDrawRequest(new Rectangle(border, border, fragmentX, border), new Point(rect.Left + (1 + numberX) * border, rect.Bottom - border), zValue, whiteColor);
					}

					// The same split is applied to the height, and it is used for the side edges
					// and the centre rows.
					int numberY = (rect.Height - border * 2) / border;
					int fragmentY = rect.Height - (2 + numberY) * border;
					// 左右
					for (int i = 0; i < numberY; i++)
					{
						// The left and right edges share the tile at (0, border).
						textureMesh.AddDrawRequest(new Rectangle(0, border, border, border), new Point(rect.Left, rect.Top + border * (i + 1)), zValue, whiteColor);
						textureMesh.AddDrawRequest(new Rectangle(0, border, border, border), new Point(rect.Right - border, rect.Top + border * (i + 1)), zValue, whiteColor);
					}
					if (fragmentY > 0)
					{
						textureMesh.AddDrawRequest(new Rectangle(0, border, border, fragmentY), new Point(rect.Left, rect.Top + (1 + numberY) * border), zValue, whiteColor);
						textureMesh.AddDrawRequest(new Rectangle(0, border, border, fragmentY), new Point(rect.Right - border, rect.Top + (1 + numberY) * border), zValue, whiteColor);
					}

					// 中央
					for (int ix = 0; ix < numberY; ix++)
					{
						for (int i = 0; i < numberX; i++)
						{
							// Centre tiles come from (2·border, border), and each full row ends
							// with a piece fragmentX wide.
							textureMesh.AddDrawRequest(new Rectangle(border * 2, border, border, border), new Point(rect.Left + border * (i + 1), rect.Top + border * (ix + 1)), zValue, whiteColor);
						}
						if (fragmentX > 0)
						{
							textureMesh.AddDrawRequest(new Rectangle(border * 2, border, fragmentX, border), new Point(rect.Left + (1 + numberX) * border, rect.Top + border * (ix + 1)), zValue, whiteColor);
						}
					}
					for (int i = 0; i < numberX; i++)
					{
						// The last centre row is fragmentY tall, and its corner piece is both
						// fragmentX wide and fragmentY tall.
						textureMesh.AddDrawRequest(new Rectangle(border * 2, border, border, fragmentY), new Point(rect.Left + border * (i + 1), rect.Top + border * (numberY + 1)), zValue, whiteColor);
					}
					if (fragmentX > 0 && fragmentY > 0)
					{
						textureMesh.AddDrawRequest(new Rectangle(border * 2, border, fragmentX, fragmentY), new Point(rect.Left + (1 + numberX) * border, rect.Top + border * (numberY + 1)), zValue, whiteColor);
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
