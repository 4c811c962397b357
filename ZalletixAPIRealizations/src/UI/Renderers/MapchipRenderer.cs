/*
 * Draws a mapchip set for the map editor, with an optional overlay that marks each chip's
 * collision edges, encounter value or movement type. The constructor builds one scene of three
 * layers on the shared rendering manager: the chip image, the attribute tile grid, and a layer for
 * the cursor and the overlay text. SetChipSet supplies the chips that the overlay modes read, and
 * AttributeType picks a mode and fills every cell. SetCollision and SetEncount refresh single
 * cells, Render draws the scene to a control using the stored cursor and camera position, and
 * CleanUp deletes the scene.
 */
using System;
using System.Collections;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.GameRendering;
using System.Drawing;
using Zalletix.Model.Maps;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model.Configurations;
using Zalletix.Model.Materials;

namespace Zalletix.API.Realizations.UI.Renderers
{
	/// <summary>
	/// マップエディタ上でマップチップを表示するためのクラス。
	/// </summary>
	public class MapchipRenderer
	{
		GameRenderingFactory gameRenderingFactory;
		GameRenderingManager gameRenderingManager;

		//taget
		Control target;

		SceneView sceneView;
		LayerView mainLayer;
		LayerView attributeLayer;
		LayerView textLayer;
		MapchipSet chipSet;
		ImageViewWrapper cursorImage;
		ImageViewWrapper mapchipImage;
		int attributeType;
		TileViewWrapper attributeTile;
		TextViewWrapper attributeText;
		Point position = new Point(0, 0);
		Point cursorPosition = new Point(0, 0);
		Game game;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="game">表示に使うGameオブジェクト</param>
		public MapchipRenderer(Game game)
		{
			try
			{
				this.game = game;

				gameRenderingFactory = GameRenderingInitializer.GetInstance().Factory;
				gameRenderingManager = GameRenderingInitializer.GetInstance().Manager;

				sceneView = gameRenderingFactory.CreateSceneView();
				mainLayer = sceneView.AddLayer();
				attributeLayer = sceneView.AddLayer();
				textLayer = sceneView.AddLayer();

				Material m = game.Materials.GetMaterialByFileName(MaterialTypes.MapchipImage, "ChipCursor.png");
				// The cursor image is drawn with the colour of its top-left pixel treated as
				// transparent.
				m.IsTransparencyByTopLeftPixel = true;
				cursorImage = gameRenderingFactory.CreateImageViewWrapper(m);
				textLayer.AddGameRenderingView(cursorImage);

				// One cell per chip of a set, the same size as the loops that fill the modes below.
				attributeTile = CreateAttributeTileView(this.game, new Size(MapchipSet.Width, MapchipSet.Height), gameRenderingFactory);
				FontParameter fp = new FontParameter(-1);
				fp.Height = 12;
				// One text view is shared by every cell of the tile; modes 2 and 3 attach it, and
				// mode 1 detaches it.
				this.attributeText = gameRenderingFactory.CreateTextViewWrapper(fp);
				attributeLayer.AddGameRenderingView(attributeTile);
				textLayer.AddGameRenderingView(attributeText);

				// The overlay starts hidden, in mode 0.
				ChangeToNone();
			}
			catch (Exception e)
			{
				// Logged and passed on, so that no caller is handed a renderer built in part.
				Logger.Fatal(e.ToString());
				throw;
			}
		}


		public static TileViewWrapper CreateAttributeTileView(Game game, Size tileSize, GameRenderingFactory factory)
		{
			// The three textures are indexed 0, 1 and 2 in the order they are added here, and the
			// second list is paired with them by index. The modes below choose texture 0 or 1 for
			// each cell.
			ArrayList tip = new ArrayList();
			tip.Add(game.Materials.GetMaterialByFileName(MaterialTypes.MapchipImage, "Empty.png").GetFullName());
			tip.Add(game.Materials.GetMaterialByFileName(MaterialTypes.MapchipImage, "collisionArrow.png").GetFullName());
			tip.Add(game.Materials.GetMaterialByFileName(MaterialTypes.MapchipImage, "event.png").GetFullName());

			ArrayList pass = new ArrayList();
			pass.Add(false);
			pass.Add(true);
			pass.Add(true);

			TileViewWrapper attributeTile = factory.CreateTileViewWrapper(tip, pass);
			// tileSize is passed straight through as the grid size; the constructor gives it the
			// set's width and height counted in chips.
			attributeTile.ChipSize = new Size(32, 32);
			attributeTile.TileSize = tileSize;

			return attributeTile;
		}

		/// <summary>
		/// CleanUpする。
		/// </summary>
		public void CleanUp()
		{
			// After this the scene is gone from the manager, so Render should not be called again.
			gameRenderingManager.DeleteScene(sceneView);
		}

		/// <summary>
		/// 属性表示を解除する。
		/// </summary>
		private void ChangeToNone()
		{
			attributeType = 0;
			attributeTile.Visible = false;
			attributeText.Visible = false;
		}

		/// <summary>
		/// 侵入属性の属性表示に切り替える。
		/// </summary>
		private void ChangeToCollisionMode()
		{
			// Mode 1 hides and detaches the text and draws every cell from texture 1, at the image
			// cell given by CollisionToTile. chipSet must already have been given through
			// SetChipSet, because each cell reads from it.
			attributeType = 1;
			attributeTile.Visible = true;
			attributeText.Visible = false;
			attributeTile.SetTextViewWrapper(null);

			for (int y = 0; y < MapchipSet.Height; y++)
			{
				for (int x = 0; x < MapchipSet.Width; x++)
				{
					attributeTile.SetP(x, y, CollisionToTile(chipSet[x, y]));
					attributeTile.SetTextureIndex(x, y, 1);
					attributeTile.SetRectColor(x, y, Convert.ToInt32("ffffffff", 16));
				}
			}
		}

		/// <summary>
		/// 障害物の属性表示に切り替える。
		/// </summary>
		private void ChangeToEncountMode()
		{
			attributeType = 2;
			attributeTile.Visible = true;
			attributeText.Visible = true;
			// Mode 2 shows each chip's Encount value as text over texture 0 at image cell (0, 0),
			// offset by (20, 20).
			attributeTile.SetTextViewWrapper(attributeText);
			attributeTile.TextOffset = new Point(20, 20);

			for (int y = 0; y < MapchipSet.Height; y++)
			{
				for (int x = 0; x < MapchipSet.Width; x++)
				{
					attributeTile.SetText(x, y, chipSet[x,y].Encount.ToString());
					attributeTile.SetP(x, y, new Point(0, 0));
					attributeTile.SetTextureIndex(x, y, 0);
					attributeTile.SetRectColor(x, y, Convert.ToInt32("20000000", 16));
					attributeTile.SetTextColor(x, y, Convert.ToInt32("ffffffff", 16));
				}
			}
		}

		/// <summary>
		/// 移動属性の属性表示に切り替える。
		/// </summary>
		public void ChangeToMoveTypeMode()
		{
			attributeType = 3;
			attributeTile.Visible = true;
			attributeText.Visible = true;
			attributeTile.SetTextViewWrapper(attributeText);
			attributeTile.TextOffset = new Point(20, 4);

			for (int y = 0; y < MapchipSet.Height; y++)
			{
				for (int x = 0; x < MapchipSet.Width; x++)
				{
					// A type other than these four sets no new text, so that cell keeps whatever
					// text it had before.
					switch (chipSet[x, y].MapchipType)
					{
						case MapchipTypes.Normal:
							attributeTile.SetText(x, y, "平地");
							break;
						case MapchipTypes.Sea:
							attributeTile.SetText(x, y, "海洋");
							break;
						case MapchipTypes.Forest:
							attributeTile.SetText(x, y, "森林");
							break;
						case MapchipTypes.Mountain:
							attributeTile.SetText(x, y, "高山");
							break;
					}
					attributeTile.SetP(x, y, new Point(0, 0));
					attributeTile.SetTextureIndex(x, y, 0);
					attributeTile.SetRectColor(x, y, Convert.ToInt32("20000000", 16));
					attributeTile.SetTextColor(x, y, Convert.ToInt32("ffffffff", 16));
				}
			}
		}

		/// <summary>
		/// 請け負いさせるターゲットとなるコントロールを設定する
		/// </summary>
		public void SetTarget(Control target)
		{
			this.target = target;
		}

		/// <summary>
		/// 属性表示を取得・設定する。
		/// </summary>
		public int AttributeType
		{
			get
			{
				return attributeType;
			}
			set
			{
				// Values outside 0 to 3 are ignored and the current mode stays. Setting the
				// current value again rebuilds every cell, which is how the overlay is refreshed
				// after SetChipSet, since SetChipSet does not touch it.
				switch (value)
				{
					case 0:
						ChangeToNone();
						break;
					case 1:
						ChangeToCollisionMode();
						break;
					case 2:
						ChangeToEncountMode();
						break;
					case 3:
						ChangeToMoveTypeMode();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// カーソルの位置を設定する。
		/// </summary>
		public void SetCursor(Point value)
		{
			// The point is only stored here; Render moves the cursor image to it on the next draw.
			cursorPosition = value;
		}

		/// <summary>
		/// 侵入属性を設定する。
		/// </summary>
		/// <param name="x">配置位置</param>
		/// <param name="y">配置位置</param>
		public void SetCollision(int x, int y)
		{
			// Rereads the chip's collision edges and updates only this cell's image position,
			// whatever mode is current.
			attributeTile.SetP(x, y, CollisionToTile(chipSet[x, y]));
		}

		/// <summary>
		/// 障害物を設定する。
		/// </summary>
		/// <param name="x">配置位置</param>
		/// <param name="y">配置位置</param>
		public void SetEncount(int x, int y)
		{
			// Rewrites only this cell's text from the chip's Encount value, whatever mode is
			// current.
			attributeTile.SetText(x, y, chipSet[x, y].Encount.ToString());
		}
	
		/// <summary>
		/// マップチップセットを設定する。
		/// </summary>
		public void SetChipSet(MapchipSet value)
		{
			// Null, or the set already shown, changes nothing. A new set replaces the chip image,
			// and a set with no image leaves the main layer empty.
			if (value != null && chipSet != value)
			{
				chipSet = value;
				mainLayer.ClearGameRenderingView();
				if (chipSet.ChipImage != null)
				{
					mapchipImage = gameRenderingFactory.CreateImageViewWrapper(chipSet.ChipImage);
					mainLayer.AddGameRenderingView(mapchipImage);
				}
			}
		}

		/// <summary>
		/// 侵入属性を画像ファイル上の位置に変換する。
		/// 実機で使用されているコードとは違うので注意すること。
		/// </summary>
		public static Point CollisionToTile(Zalletix.Model.Maps.Mapchip mapchip)
		{
			// The edges 0 to 3 (top, right, bottom, left) give a cell in the arrow image: the top
			// adds 1 to x, and the right, bottom and left add 1, 2 and 4 to y; for example, the
			// right and left edges together give (0, 5).
			bool top = mapchip.GetCollision(0);
			bool right = mapchip.GetCollision(1);
			bool bottom = mapchip.GetCollision(2);
			bool left = mapchip.GetCollision(3);

			// With all four edges set, the result is (1, 7).
			int x = 0;
			int y = 0;
			if (top) x++;
			if (right) y++;
			if (bottom) y += 2;
			if (left) y += 4;
			return new Point(x, y);
		}

		/// <summary>
		/// 描画する
		/// </summary>
		public void Render(Control target)
		{
			try
			{
				// A null target draws nothing.
				if (target != null)
				{
					// The cursor position and the manager's size and clear colour are applied on
					// every call, so SetCursor and a resized control take effect on the next draw.
					cursorImage.DestinationPoint = cursorPosition;
					
					gameRenderingManager.Width = target.Width;
					gameRenderingManager.Height = target.Height;
					gameRenderingManager.ClearColor = Color.Black;

					gameRenderingManager.Clear();
					// The camera sits at the point last given to SetPosition, which is (0, 0)
					// until SetPosition is first called.
					gameRenderingManager.CameraPosition = position;
					gameRenderingManager.Render(sceneView);
					gameRenderingManager.Present(target);
				}
			}
			catch (Exception e)
			{
				// Unlike errors in the constructor, draw errors are logged and not rethrown.
				Logger.Fatal(e.ToString());
			}
		}

		/// <summary>
		/// カメラ位置を設定する。
		/// </summary>
		public void SetPosition(int x, int y)
		{
			position = new Point(x, y);
		}
	}
}
