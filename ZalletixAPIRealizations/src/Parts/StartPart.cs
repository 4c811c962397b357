/*
 * The title-screen part. Initialize wipes every view held by the shared rendering manager and then
 * builds a scene with a splash-image layer and a select-window layer, and Run renders that scene
 * on each call. ReceiveEvent moves the selection with Left and Right. On Enter it either switches
 * the controller to the Field2D part or raises the exit flag.
 */
using System;
using Zalletix.API.Interfaces;
using Zalletix.GameRendering;
using Zalletix.Model.Engine;
using Zalletix.API.Interfaces.Enums;

namespace Zalletix.API.Realizations.Parts
{
	public class StartPart: IGamePart
	{
		GameController controller;

		PlayingGame playingGame;
		GameRenderingFactory gameRenderingFactory;
		GameRenderingManager gameRenderingManager;

		SceneView sceneView;
		LayerView bgLayer;
		LayerView selectWindowLayer;

		ImageViewWrapper splashImage;
		SelectWindowView selectWindow;

		System.Drawing.Point selectWindowPoint = new System.Drawing.Point(0, 0);
		System.Drawing.Size selectWindowSize = new System.Drawing.Size(0, 0);

		Zalletix.Model.Configurations.Glossaries glossaries;

		public StartPart(GameController controller)
		{
			this.controller = controller;

			selectWindowPoint = new System.Drawing.Point(80, 280);
			selectWindowSize = new System.Drawing.Size(200, 120);
		}

		public bool Initialize()
		{
			playingGame = controller.Game;
			glossaries = playingGame.EditingGame.GlossaryList;
			gameRenderingFactory = GameRenderingInitializer.GetInstance().Factory;
			gameRenderingManager = GameRenderingInitializer.GetInstance().Manager;

			//不要なリソースを削除する。
			gameRenderingManager.DeleteAllRenderView();
			gameRenderingManager.DeleteAllSceneView();
			GC.Collect();

			sceneView = gameRenderingFactory.CreateSceneView();
			bgLayer = sceneView.AddLayer();
			selectWindowLayer = sceneView.AddLayer();
			splashImage = gameRenderingFactory.CreateImageViewWrapper(playingGame.EditingGame.SplashImage);
			bgLayer.AddGameRenderingView(splashImage);
			selectWindow = gameRenderingFactory.CreateSelectWindowView(playingGame.EditingGame.Materials.GetSystemImage(), true, 1);

			// The start-game term gives the label for option 0.
			string text = glossaries[GlossaryTypes.StartGame];
			selectWindow.Rect = new System.Drawing.Rectangle(50, 280, 250, 150);
			selectWindow.SetOption(0, text, Convert.ToInt32("FFFFFFFF", 16));
			selectWindowLayer.AddGameRenderingView(selectWindow);
			return true;
		}

		public void FinalizeGamePart()
		{
			//不要なリソースを削除する。
			gameRenderingManager.DeleteAllRenderView();
			gameRenderingManager.DeleteAllSceneView();
			GC.Collect();
		}

		public bool Run()
		{
			gameRenderingManager.Clear();
			gameRenderingManager.Render(sceneView);
			gameRenderingManager.Present(controller.RenderTarget);
			return true;
		}

		public void ReceiveEvent(MessageTypes eventType, object parameter)
		{
			switch (eventType)
			{
				case MessageTypes.RightKeyDown:
					selectWindow.Next();
					break;
				case MessageTypes.LeftKeyDown:
					selectWindow.Previous();
					break;
				case MessageTypes.EnterKeyDown:
					if (selectWindow.CurrentIndex == 0)
					{
						// ChangeGamePart finalizes this part from inside its own event handler,
						// which deletes this scene's views before Field2D is initialized.
						controller.ChangeGamePart(GamePartTypes.Field2D);
					}
					else if (selectWindow.CurrentIndex == 1)
					{
					}
					else if (selectWindow.CurrentIndex == 2)
					{
						// Index 2 only sets IsExit, and index 1 does nothing.
						controller.IsExit = true;
					}
					break;
				case MessageTypes.CancelKeyDown:
					break;
			}
		}
	}
}
