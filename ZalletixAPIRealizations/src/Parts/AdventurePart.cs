/*
 * A game part that, on each Run, only clears the shared rendering manager and presents the empty
 * frame to the render target; it ignores all input.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Engine;
using Zalletix.GameRendering;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Parts
{
    public class AdventurePart: IGamePart
	{
		GameController controller;

		PlayingGame playingGame;
		GameRenderingFactory gameRenderingFactory;
		GameRenderingManager gameRenderingManager;

		public AdventurePart(GameController controller)
		{
			this.controller = controller;
		}

		public bool Initialize()
		{
			// Initialize must run before Run, because Run uses the manager fetched here.
			playingGame = controller.Game;

			gameRenderingFactory = GameRenderingInitializer.GetInstance().Factory;
			gameRenderingManager = GameRenderingInitializer.GetInstance().Manager;

			return true;
		}

		public void FinalizeGamePart()
		{
		}

		public bool Run()
		{
			gameRenderingManager.Clear();
			gameRenderingManager.Present(controller.RenderTarget);
			return true;
		}

		public void ReceiveEvent(MessageTypes eventType, object parameter)
		{
		}
	}
}
