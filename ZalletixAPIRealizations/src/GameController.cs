/*
 * Owns the game session. It builds the PlayingGame, keeps one instance of each game part keyed by
 * GamePartTypes, and passes each frame and each input event to whichever part is current.
 * ChangeGamePart finalizes the old part before initializing the new one, and the parts call back
 * into the controller to switch parts or raise IsExit. Background music starts in the constructor,
 * is polled on every RunGame call and is stopped in FinalizeGameController.
 */
using System;
using System.Windows.Forms;
using Zalletix.GameRendering;
using Zalletix.Model.Engine;
using Zalletix.API.Interfaces.Enums;
using Zalletix.API.Interfaces;
using Zalletix.API.Realizations.Parts;
using Zalletix.Framework.Logging;
using Zalletix.Sound;

namespace Zalletix.API.Realizations
{
	/// <summary>
	/// ゲーム全体を制御するクラス。
	/// </summary>
	public class GameController
	{
		Control renderTarget;

		bool isExit;

		//ゲームの状態
		IGamePart currentPart;
		/// <summary>
		/// Holds only the three parts added in the constructor, so ChangeGamePart returns false for
		/// any other GamePartTypes value.
		/// </summary>
		System.Collections.Hashtable gameParts;
		PlayingGame game;

		GameRenderingInitializer gameRenderingInitializer;

		//音楽
		SoundManager soundManager = new SoundManager();

		public Control RenderTarget
		{
			get { return renderTarget; }
			set { renderTarget = value; }
		}

		public PlayingGame Game
		{
			get { return game; }
		}

		public bool IsExit
		{
			get { return isExit; }
			set { isExit = value; }
		}

		/// <summary>
		/// コンストラクタ
		/// Gameのインスタンスと描画ターゲットを与えて、必要なすべてのGamePartを初期化する。
		/// </summary>
		public GameController(Zalletix.Model.Game game, Control renderTarget)
		{
			try
			{
				this.renderTarget = renderTarget;
				//ゲーム自体を初期化する。
				this.game = new PlayingGame(game);

				//ゲームパートを初期化する。
				gameParts = new System.Collections.Hashtable();
				gameParts.Add(GamePartTypes.StartScreen, new StartPart(this));
				gameParts.Add(GamePartTypes.Adventure, new AdventurePart(this));
				gameParts.Add(GamePartTypes.Field2D, new Field2DPart(this));

				//描画用モジュールを初期化する。
				gameRenderingInitializer = GameRenderingInitializer.GetInstance();
				// The rendering initializer comes from GetInstance, so a second controller reuses
				// the existing setup and only applies the size below again.
				if (!gameRenderingInitializer.Initialized)
				{
					gameRenderingInitializer.Initialize(renderTarget, true);
				}
				//FullScreen対応。
				this.gameRenderingInitializer.Manager.Width = RenderTarget.Width;
				this.gameRenderingInitializer.Manager.Height = RenderTarget.Height;

				// This must come after the rendering setup, because StartPart.Initialize builds
				// its views through the initializer's factory and manager.
				ChangeGamePart(GamePartTypes.StartScreen);
				this.isExit = false;

				// The music chosen in the editor plays from the start of play, over and over.
				if (game.StartMusic != null)
				{
					soundManager.PlayBGM(game.StartMusic.GetFullName());
				}
			}
			catch (Exception e)
			{
				Logger.Fatal(e);
			}
		}

		/// <summary>
		/// ゲームをメインループで実行する。
		/// </summary>
		/// <returns>ゲームを終了する場合にはfalse。</returns>
		public bool RunGame()
		{
			try
			{
				soundManager.Poll();
				// The part's return value is passed straight through; any exception, including a
				// call with no current part, gives false.
				return currentPart.Run();
			}
			catch (Exception e)
			{
				Logger.Fatal(e.ToString());
			}
			return false;
		}

		/// <summary>
		/// ゲームパートへイベントを送る。
		/// </summary>
		public void SendEvent(MessageTypes eventType, object parameter)
		{
			try
			{
				currentPart.ReceiveEvent(eventType, parameter);
			}
			catch (Exception e)
			{
				Logger.Fatal(e.ToString());
			}
		}

		/// <summary>
		/// 保有しているオブジェクトをすべて解放する。
		/// </summary>
		public void FinalizeGameController()
		{
			soundManager.StopBGM();
			soundManager.Poll();
			foreach (System.Collections.DictionaryEntry de in gameParts)
			{
				IGamePart part = (IGamePart)de.Value;
				// Every registered part is finalized, whether or not it was ever made current.
				part.FinalizeGamePart();
			}
		}

		/// <summary>
		/// ゲームの実行状態を変更する。
		/// </summary>
		/// <param name="gamePartType">ゲームの実行状態</param>
		/// <returns>対応するPartがなかった場合にはfalse。</returns>
		public bool ChangeGamePart(GamePartTypes gamePartType)
		{
			try
			{
				if (currentPart != null)
				{
					// The old part is finalized before the lookup, so an unknown type leaves
					// currentPart pointing at a part that has already been finalized.
					currentPart.FinalizeGamePart();
				}

				IGamePart part = (IGamePart)gameParts[gamePartType];
				if (part != null)
				{
					// The result of Initialize is ignored, and the part becomes current either
					// way.
					part.Initialize();
					currentPart = part;
					return true;
				}
				else
					return false;
			}
			catch (Exception e)
			{
				Logger.Fatal(e.ToString());
			}
			return false;
		}

		/// <summary>
		/// ゲームを再開する。
		/// </summary>
		public void RestartGame()
		{
			if (currentPart != null)
			{
				// The current part is rebuilt in place by finalizing and then re-initializing it;
				// when there is no current part, nothing happens.
				currentPart.FinalizeGamePart();
				currentPart.Initialize();
				GC.Collect();
			}
		}

		/// <summary>
		/// ゲームを保存する。
		/// </summary>
		public void SaveGame()
		{
		}

		/// <summary>
		/// ゲームを読み込む。
		/// </summary>
		public void LoadGame()
		{
		}
	}
}
