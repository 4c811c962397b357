/*
 * Draws a grid of tile chips that repeats endlessly in both directions. Each chip chooses one
 * DividedTextureMesh through textureIndex, a source cell through p, and a colour. Render works out
 * which rows and columns the camera can see, wraps their indices into the grid, and sends one draw
 * request per Normal chip, with an optional text pass through a TextView. TileSize must be set to
 * allocate the grid, and Initialize must supply the meshes, before Render runs.
 */
using System.Collections;
using System.Drawing;
using Microsoft.DirectX;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer {
	/// <summary>
	/// TileViewクラスの概要の説明です。
	/// </summary>
	/// 
	public class TileView : RenderView {
		/// <summary>
		/// All four ARGB bytes set; unchecked is needed because 0xffffffff is out of int range.
		/// </summary>
		private const int whiteColor = unchecked((int)0xffffffff);
		private ArrayList textureMesh;
		private Size chipSize;
		private Size tileSize;
		private TileChip[][] tile; //[y][x]
		private TextView textView;
		private Point textOffset;
		private ArrayList textDatas;
		/// <summary>
		/// Only its alpha byte is used: Render scales every channel of each chip's rectColor by it.
		/// </summary>
		private int baseColor;

		public Size ChipSize {
			get {
				return chipSize;
			}
			set {
				chipSize = value;
			}
		}

		public Size TileSize {
			get {
				return tileSize;
			}
			set {
				tileSize = value;
				// Setting TileSize replaces the whole grid. Each chip resets to texture 0, Normal
				// type, cell (0,0), white colour and empty text.
				tile = new TileChip[tileSize.Height][];
				for(int y = 0; y < tileSize.Height; y++) {
					tile[y] = new TileChip[tileSize.Width];
					for(int x = 0; x < tileSize.Width; x++) {
						tile[y][x].textureIndex = 0;
						tile[y][x].chipType = (int)ChipType.Normal;
						tile[y][x].p = new Point(0, 0);
						tile[y][x].rectColor = whiteColor;
						tile[y][x].text = "";
						tile[y][x].textColor = whiteColor;
					}
				}
			}
		}

		public TileChip[][] Tile {
			get {
				return tile;
			}
		}

		public ArrayList TextureMesh {
			get {
				return textureMesh;
			}
		}
		public Point TextOffset {
			get {
				return textOffset;
			}
			set {
				textOffset = value;
			}
		}
		public void SetTextView(TextView textView) {
			this.textView = textView;
		}
		public TextView GetTextView() {
			return textView;
		}

		public override int LayerIndex {
			get {
				// Read from the first mesh, giving -1 when there are none; the setter applies the
				// value to every mesh.
				if(textureMesh != null && textureMesh.Count > 0)
					return ((DividedTextureMesh)textureMesh[0]).LayerIndex;
				return -1;
			}
			set {
				if(textureMesh != null) {
					foreach(DividedTextureMesh d in textureMesh)
						d.LayerIndex = value;
				}
			}
		}

		public int BaseColor {
			get {
				return baseColor;
			}
			set {
				baseColor = value;
			}
		}

		public TileView() {
			tileSize = new Size(0, 0);
			textureMesh = new ArrayList();
			textOffset = new Point(16, 16);
			textDatas = new ArrayList();
			baseColor = whiteColor;
		}

		public void SetTexture(int index, string fileName, bool leftTopTransparent) {
			if(textureMesh != null && index >= 0  && index < textureMesh.Count) {
				DividedTextureMesh divTexMesh = (DividedTextureMesh)textureMesh[index];
				divTexMesh.SetTexture(fileName, leftTopTransparent);
				// Assigning the mesh's own LayerIndex back to it runs the setter again after the
				// texture changes.
				divTexMesh.LayerIndex = divTexMesh.LayerIndex;
			}
		}

		internal void Initialize(ArrayList textureMesh) {
			foreach(DividedTextureMesh d in textureMesh)
				this.textureMesh.Add(d);
		}

		internal override void Finalize(D3DDeviceWrapper device) {
			// Each mesh is deleted through the device wrapper, which removes it from the device's
			// tables, and the list is then emptied.
			foreach(DividedTextureMesh d in textureMesh)
				device.DeleteDividedTextureMesh(d);
			textureMesh.Clear();
			base.Finalize(device);
		}

		internal override void Render(D3DDeviceWrapper device) {
			base.Render(device);
			// Invisible views issue no draw requests.
			if(textureMesh == null || !Visible) return;
			DividedTextureMesh[] meshes = new DividedTextureMesh[textureMesh.Count];
			{
				int i = 0;
				foreach(DividedTextureMesh d in textureMesh) {
					meshes[i] = d;
					i++;
				}
			}
			// ベースカラー
			int baseAlpha = (baseColor >> 24) & 0xff;
			{
				//画面に映っているチップ数を求める
				Matrix camera = device.Camera;
				Matrix invertCamera = device.InverseCamera;
				// M22 and M11 are the camera's scale, so the visible extent is the viewport size
				// times the scale.
				int screenHeight = (int)(device.Height * camera.M22);  //画面の高さ
				int screenWidth = (int)(device.Width * camera.M11); //画面の幅
				// One extra row for a partly visible chip; a height of 480 at scale 1 with
				// 32-pixel chips gives 16.
				int sizeY = screenHeight / chipSize.Height + 1;
				int sizeX = screenWidth / chipSize.Width + 1;
				int y, x;
				{
					Point p = new Point(0, 0);
					// The start comes from the camera translation, minus one chip of margin, and
					// the end adds another. Example: M42 = 100 with 32-pixel chips gives startY 3
					// − 1 = 2 and endY 2 + 16 + 1 = 19.
					int startY = (int)(camera.M42 / chipSize.Height) - 1;
					int startX = (int)(camera.M41 / chipSize.Width) - 1;
					int endY = startY + sizeY + 1;
					int endX = startX + sizeX + 1;
					for(y = startY; y <= endY; y++) {
						// C# % keeps the sign of the dividend, so y = −1 with height 10 gives −1,
						// and the loop lifts it to 9.
						int tileY = y % tileSize.Height;
						while(tileY < 0)
							tileY += tileSize.Height;
						TileChip[] tileLine = tile[tileY];
						p.Y = y * chipSize.Height;
						for(x = startX; x <= endX; x++) {
							int tileX = x % tileSize.Width;
							while(tileX < 0)
								tileX += tileSize.Width;
							if(tileLine[tileX].chipType == (int)ChipType.Normal) {
								// textureIndex must be a valid index into the mesh list.
								DividedTextureMesh m = meshes[tileLine[tileX].textureIndex];
								p.X = x * chipSize.Width;
								// Each channel is multiplied by baseAlpha and shifted right by 8;
								// a white chip with baseAlpha 128 becomes 0x7F7F7F7F.
								int rectColor = tileLine[tileX].rectColor;
								// 掛け算
								rectColor = (((((rectColor >> 24) & 0xff) * baseAlpha) >> 8) & 0xff) << 24 |
											(((((rectColor >> 16) & 0xff) * baseAlpha) >> 8) & 0xff) << 16 |
											(((((rectColor >> 8) & 0xff) * baseAlpha) >> 8) & 0xff) << 8 |
											((((rectColor & 0xff) * baseAlpha) >> 8) & 0xff);
								// The source rectangle is the chip's cell p in chip units, the
								// destination is the world position, and the depth comes from the
								// layer plus the rectangle shifted by the inverse camera
								// translation.
								m.AddDrawRequest(
									new Rectangle(tileLine[tileX].p.X * chipSize.Width, tileLine[tileX].p.Y * chipSize.Height, chipSize.Width, chipSize.Height),
									p,
									ComponentManager.GetZFromRectLayerIndex(m.LayerIndex, new Rectangle((int)(p.X + invertCamera.M41), (int)(p.Y + invertCamera.M42), chipSize.Width, chipSize.Height)),
									rectColor
								);
							}
						}
					}
					// Earlier texts are cleared first. Then each Normal chip's text is placed
					// textOffset into the chip and limited to the space left inside it.
					if(textView != null) {
						textView.ClearTexts();
						for(y = startY; y <= endY; y++) {
							int tileY = y % tileSize.Height;
							while(tileY < 0)
								tileY += tileSize.Height;
							TileChip[] tileLine = tile[tileY];
							p.Y = y * chipSize.Height + textOffset.Y;
							for(x = startX; x <= endX; x++) {
								int tileX = x % tileSize.Width;
								while(tileX < 0)
									tileX += tileSize.Width;
								if(tileLine[tileX].chipType == (int)ChipType.Normal) {
									p.X = x * chipSize.Width + textOffset.X;
									textView.DrawText(p.X, p.Y, chipSize.Width - textOffset.X, chipSize.Height - textOffset.Y, tileLine[tileX].text, tileLine[tileX].textColor);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes the manager-driven visibility on to every mesh of this view.
		/// </summary>
		internal override void SetVisible(bool visible) {
			foreach(DividedTextureMesh d in textureMesh)
				d.Visible = visible;
		}
	}
}
