/*
 * Runs a game inside a docked window for test play. The constructor wraps the game and the view
 * panel in a GameController. A 16 ms designer timer then calls RunGame on every tick and closes
 * the window once the controller asks to exit. Mouse events on the panel and key events on the
 * form are forwarded to the controller through MessageTransfer. Each handler logs exceptions at
 * Fatal instead of letting them escape the UI thread.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Helpers;
using Zalletix.Model;
using Zalletix.API.Realizations;

namespace Zalletix.GUI.Editor
{
	public partial class TestPlayWindow : WeifenLuo.WinFormsUI.Docking.DockContent
	{
        /// <summary>
        /// ゲーム
        /// </summary>
        private Game game;

        /// <summary>
        /// ゲームコントローラー
        /// </summary>
        private GameController gameController;

        /// <summary>
        /// ゲームコントローラー
        /// </summary>
        public GameController GameController
        {
            get { return gameController; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TestPlayWindow(Game game)
        {
            this.InitializeComponent();
            try
            {
                // ゲームを保存する
                this.game = game;
                // ゲームコントローラを作成する
                gameController = new GameController(game, viewPanel);
            }
            catch (Exception exc)
            {
                // If construction fails, the exception is only logged and gameController stays
                // null, so each timer tick then logs a NullReferenceException from RunGame.
                Logger.Fatal(exc.ToString());
            }
        }

        /// <summary>
        /// 条件を確認して、画面を書く
        /// </summary>
        private void mainTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A false result is only logged; the timer keeps ticking and the exit check below
                // still runs.
                bool result = gameController.RunGame();
                if (!result)
                {
                    Logger.Error("処理の失敗");
                }
                if (gameController.IsExit)
                {
                    // The controller is finalized and its exit flag cleared before Close, so the
                    // flag cannot trigger this shutdown again if another tick arrives.
                    gameController.FinalizeGameController();
                    gameController.IsExit = false;
                    Close();
                }
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc.ToString());
            }
        }

        /// <summary>
        /// 独自のマウスダウン処理
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">マウスのイベント</param>
        private void viewPanel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                MessageTransfer.MouseDown(e, gameController);
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc.ToString());
            }
        }

        /// <summary>
        /// 独自のマウスアップ処理
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">マウスのイベント</param>
        private void viewPanel_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                MessageTransfer.MouseUp(e, gameController);
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc.ToString());
            }
        }

        /// <summary>
        /// キー入力
        /// </summary>
        private void TestPlayWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                MessageTransfer.KeyDown(e.KeyCode, gameController);
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc.ToString());
            }
        }

        /// <summary>
        /// キー入力
        /// </summary>
        private void TestPlayWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                MessageTransfer.KeyUp(e.KeyCode, gameController);
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc.ToString());
            }
        }

        /// <summary>
        /// The arrow keys move the hero: they reach KeyDown instead of moving the editor's focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Keys.Left through Keys.Down are the four arrow keys: Left, Up, Right and Down.
            // keyData carries modifier bits, so Shift+Left falls outside this range and is left to
            // the base decision.
            return (keyData >= Keys.Left && keyData <= Keys.Down) || base.IsInputKey(keyData);
        }
    }
}
