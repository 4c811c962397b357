/*
 * Builds the in-game menu screen from several child views: a full-screen frame, a text window
 * along the top, a six-item main select window, a two-slot sub select window, a gold window at the
 * bottom left and a character list. A character status window is added when shown and deleted when
 * closed. The constructor creates and places the fixed children through the factory. LayerIndex,
 * SetVisible and Finalize then pass each call on to the children, while Render redraws the two
 * select windows after the base view.
 */
using System.Drawing;

using Zalletix.API.Interfaces.Model;
using Zalletix.Model.Engine;

using Zalletix.Rendering.ComponentLayer;

namespace Zalletix.GameRendering
{
	/// <summary>
	/// メニューウィンドウのView
	/// </summary>
	public class MenuWindowView : GameRenderingView
	{
		public const int Menu = 0;

		// フィールド
		private PlayingGame game;
		/// <summary>
		/// Kept together with game so that ShowCharacterStatus can create the status view after
		/// construction.
		/// </summary>
		private GameRenderingFactory factory;

		private WindowViewWrapper windowView;
		private TextWindowView textWindowView;
		private TextWindowView goldTextWindowView;
		private SelectWindowView mainSelectView;
		private SelectWindowView subSelectView;

		private CharacterListView characterListView;
		private CharacterStatusView characterStatusView;

		/// <summary>
		/// メインの選択ウィンドウを取得する
		/// </summary>
		public SelectWindowView MainSelectWindow
		{
			get { return this.mainSelectView; }
		}

		/// <summary>
		/// サブの選択ウィンドウを設定/取得する
		/// </summary>
		public SelectWindowView SubSelectWindow
		{
			set
			{
				if (value != null)
				{
					this.subSelectView = value;
					// Assigning the layer index to itself reruns the setter below, which puts the
					// new sub window two layers above the frame. A null value is ignored and the
					// old window is kept.
					this.LayerIndex = this.LayerIndex;
				}
			}
			get { return this.subSelectView; }
		}

		/// <summary>
		/// キャラクターのリストビューを取得する
		/// </summary>
		public CharacterListView CharacterList
		{
			get { return this.characterListView; }
		}

		/// <summary>
		/// キャラクターのステータスビューを取得する
		/// </summary>
		public CharacterStatusView CharacterStatus
		{
			get { return this.characterStatusView; }
		}

		/// <summary>
		/// TextWindowView
		/// </summary>
		public TextWindowView TextWindow
		{
            get { return this.textWindowView; }
		}

		/// <summary>
		/// GoldWindowView
		/// </summary>
		public TextWindowView GoldWindow
		{
            get { return this.goldTextWindowView; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="game"></param>
		public MenuWindowView(GameRenderingFactory factory,PlayingGame game)
		{
			this.factory = factory;
			this.game = game;

			// The frame covers the whole 640 by 480 screen.
			this.windowView = factory.CreateWindowViewWrapper(game.EditingGame.Materials.GetSystemImage(),false);
			this.windowView.Rect = new Rectangle(0,0,640,480);

            this.textWindowView = factory.CreateTextWindowView(game.EditingGame.Materials.GetSystemImage().GetFullName(), false);
            this.textWindowView.Rect = new Rectangle(176, 0, 464, 80);
            this.textWindowView.Visible = true;

			this.mainSelectView = factory.CreateSelectWindowView(game.EditingGame.Materials.GetSystemImage(), true,6);

			string[] mainString = new string[] { "アイテム", "魔法", "ステータス", "セーブ", "ロード", "終了" };
			for (int a = 0; a < mainString.Length; a++)
			{
				// Reading FFFFFFFF with HexNumber sets all 32 bits, which int.Parse returns as -1.
				// The six labels fill slots 0 to 5 of the six-slot window created just above.
				this.mainSelectView.SetOption(a, mainString[a], int.Parse("FFFFFFFF",System.Globalization.NumberStyles.HexNumber));
			}			
			// The labels are drawn before Rect is set, but the SelectWindowView Rect setter
			// redraws every stored label at the new place, so this order still works.
			this.mainSelectView.Rect = new Rectangle(0,0,192,160);

			this.subSelectView = factory.CreateSelectWindowView(game.EditingGame.Materials.GetSystemImage(), true, 2);
			// This window starts 144 pixels down, overlapping the lower 16 pixels of the main
			// window, which ends at 160.
			this.subSelectView.Rect = new Rectangle(0,144,192,288);

			this.goldTextWindowView = factory.CreateTextWindowView(game.EditingGame.Materials.GetSystemImage().GetFullName(),false);
			this.goldTextWindowView.Rect = new Rectangle(0, 416, 192, 64);
			// The amount is drawn once here from the party's money, and nothing in this class
			// draws it again.
			this.goldTextWindowView.DrawText("G: " + game.CurrentParty.Money, int.Parse("FFFFFFFF",System.Globalization.NumberStyles.HexNumber));

			this.characterListView = factory.CreateCharacterListView(game);
		}

		/// <summary>
		/// キャラクターのステータスウィンドウを表示する
		/// </summary>		
		public void ShowCharacterStatus(ICharacter character)
		{
			// A view is created only when none exists; otherwise the existing view is shown again
			// as it is.
			if (this.characterStatusView == null)			
				this.characterStatusView = factory.CreateCharacterStatusView(this.game, character);			
			this.characterStatusView.Visible = true;
		}

		/// <summary>
		/// キャラクターのステータスウィンドウを閉じる
		/// </summary>
		public void CloseCharacterStatus()
		{
			if (this.characterStatusView != null)
			{
				// The view is removed through the singleton's manager, and the field is cleared so
				// that the next ShowCharacterStatus builds a new view.
				GameRenderingInitializer.GetInstance().Manager.DeleteRenderingView(this.characterStatusView);
				this.characterStatusView = null;
			}
		}

		internal override void AddLayer(LayerView layer)
		{
			base.AddLayer(layer);
		}

		internal override void RemoveLayer(LayerView layer)
		{
			base.RemoveLayer(layer);
		}

		/// <summary>
		/// ビューの再描画を行う
		/// </summary>
		internal override void Render(GameRenderingManager manager)
		{
			// ビューの描画
			base.Render(manager);

			// メインの選択ウィンドウの描画
			this.mainSelectView.Render(manager);
			// The sub select window's cursor follows its selection in the same way.
			this.subSelectView.Render(manager);
		}

		/// <summary>
		/// ビューの表示非表示を行う
		/// </summary>
		/// <param name="visible"></param>
		internal override void SetVisible(bool visible)
		{
			this.windowView.Visible = visible;
			this.textWindowView.Visible = false;
			this.mainSelectView.Visible = visible;
			this.subSelectView.Visible = visible;
			this.goldTextWindowView.Visible = visible;
			this.characterListView.Visible = visible;
			// The status view exists only between ShowCharacterStatus and CloseCharacterStatus,
			// hence the null check.
			if (this.characterStatusView != null)
			{
				this.characterStatusView.Visible = visible;
			}
		}

		/// <summary>
		/// レイヤーの順序を設定(0が最背面)
		/// </summary>
		internal override int LayerIndex
		{
			set
			{
				// For example, a value of 3 puts the frame at 3, the text, select, gold and list
				// views at 5, and a status view at 6. A status view created later gets no layer
				// from here until this setter runs again.
				this.windowView.LayerIndex = value;

				this.textWindowView.LayerIndex = value + 2;
				this.mainSelectView.LayerIndex = value + 2;
				this.subSelectView.LayerIndex = value + 2;
				this.goldTextWindowView.LayerIndex = value + 2;
				this.characterListView.LayerIndex = value + 2;
				if (this.characterStatusView != null)
				{
					this.characterStatusView.LayerIndex = value + 3;
				}
			}
			get
			{
				// The frame's index stands for the whole menu, which SubSelectWindow relies on
				// when it reassigns it.
				return this.windowView.LayerIndex;
			}
		}

		/// <summary>
		/// ビューの持つリソースを解放する
		/// </summary>
		internal override void Finalize(GameRenderingManager manager)
		{
			// 描画ビューを削除する
			manager.DeleteRenderingView(this.windowView);
			manager.DeleteRenderingView(this.textWindowView);
			manager.DeleteRenderingView(this.mainSelectView);
			manager.DeleteRenderingView(this.subSelectView);
			manager.DeleteRenderingView(this.goldTextWindowView);
			manager.DeleteRenderingView(this.characterListView);
			if (this.characterStatusView != null)
			{
				manager.DeleteRenderingView(this.characterStatusView);
			}
		}
	}
}
