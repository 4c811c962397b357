/*
 * Runs a game inside a dockable window, either as a standalone player or as a test play of a game
 * passed in. The constructor either loads the game from disk or takes the given one, then builds a
 * GameController bound to the view panel. A 16 ms timer calls RunGame on each tick and closes the
 * window once the controller reports it should exit. Mouse and key events are forwarded to the
 * controller through MessageTransfer. Closing releases the shared rendering instance only in the
 * standalone case.
 */
using Zalletix.Framework.Logging;
using Zalletix.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.DataMapping.Binary;
using Zalletix.GUI.Helpers;
using Zalletix.API.Realizations;
using Zalletix.Model.Enums;

namespace Zalletix.GUI.Engine
{
    /// <summary>
    /// ゲーム画面。
    /// </summary>
    public class EngineWindow : DockContent
    {
        //// GameController.
        private GameController gameController;

        //// Game.
        private Game game;

        //// View Panel.
        private Panel viewPanel;

        //// Main Timer.
        private Timer mainTimer;

        //// Components.
        private IContainer components;

        //// Is TestPlay.
        private bool isTestPlay = true;

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EngineWindow(Game game)
        {
            InitializeComponent();

            // This runs after InitializeComponent, so it replaces the designer's 640 by 481 and
            // matches the 640 by 480 view panel.
            this.ClientSize = new Size(640, 480);

            try
            {
                // A null game means a standalone run: the game is read from disk, the window shows
                // in the taskbar and isTestPlay is cleared. A supplied game is used as is, and the
                // window stays a test-play window.
                if (game == null)
                {
                    Logger.Info("Game を読込する：開始");

                    //Set Folders
                    Folders.ApplicationDirectory = Environment.CurrentDirectory;
                    Folders.CurrentDirectory = Folders.ApplicationDirectory + @"\Default\";
                    string directory = Folders.CurrentDirectory;
                    // The file is always Game.dat in the Default folder under the process's
                    // current working directory, which may differ from the executable's folder.
                    string filePath = directory + @"\Game.dat";

                    //Load Game
                    this.game = new BinaryMapper().LoadGame(filePath);
                    this.Text = @"Zalletix - " + this.game.Name;

                    this.ShowInTaskbar = true;

                    isTestPlay = false;

                    Logger.Info("Game を読込する：完了（成功）");
                }
                else
                {
                    this.game = game;
                }

                // The controller is given viewPanel, which exists by now because
                // InitializeComponent ran at the top of the constructor.
                gameController = new GameController(this.game, this.viewPanel);
            }
            catch (Exception e)
            {
                // A failure in loading or in building the controller is logged; the window still
                // opens, but with no game its timer is stopped, since each tick would only fail.
                Logger.Fatal(e);
                this.mainTimer.Enabled = false;
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EngineWindow));
            this.viewPanel = new Panel();
            this.mainTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // viewPanel
            // 
            this.viewPanel.Location = new Point(0, 0);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new Size(640, 480);
            this.viewPanel.TabIndex = 0;
            this.viewPanel.MouseDown += new MouseEventHandler(this.EngineWindow_MouseDown);
            this.viewPanel.MouseUp += new MouseEventHandler(this.EngineWindow_MouseUp);
            // 
            // mainTimer
            // 
            this.mainTimer.Enabled = true;
            this.mainTimer.Interval = 16;
            this.mainTimer.Tick += new EventHandler(this.mainTimer_Tick);
            // 
            // EngineWindow
            // 
            this.AutoScaleBaseSize = new Size(5, 12);
            this.ClientSize = new Size(640, 481);
            this.Controls.Add(this.viewPanel);
            this.DockAreas = DockAreas.Float | DockAreas.Document;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EngineWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TabText = "Zalletix";
            this.Text = "Zalletix";
            this.FormClosed += new FormClosedEventHandler(this.EngineWindow_FormClosed);
            this.MouseUp += new MouseEventHandler(this.EngineWindow_MouseUp);
            this.KeyUp += new KeyEventHandler(this.EngineWindow_KeyUp);
            this.KeyDown += new KeyEventHandler(this.EngineWindow_KeyDown);
            this.MouseDown += new MouseEventHandler(this.EngineWindow_MouseDown);
            this.ResumeLayout(false);
        }
        #endregion

        #region Main_Methods
        /// <summary>
        /// TickEvent.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void mainTimer_Tick(object sender, EventArgs e)
        {
            // The Windows Forms timer fires on the UI thread, so a tick never overlaps the input
            // handlers below. A 16 ms interval gives at most about 62 ticks per second (1000 / 16
            // = 62.5).
            try
            {
                bool isSuccess = this.gameController.RunGame();
                // A false result is only logged and the loop keeps running; only the exit flag
                // below stops it.
                if (!isSuccess)
                {
                    Logger.Error(@"処理の失敗");
                }

                //Exit Check
                if (this.gameController.IsExit)
                {
                    this.gameController.FinalizeGameController();
                    // The flag is reset before Close so that a tick arriving before the window is
                    // torn down does not finalize the controller a second time.
                    this.gameController.IsExit = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }
        #endregion

        #region MouseEvents
        /// <summary>
        /// MouseDownEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EngineWindow_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // This handler is wired to both the panel and the form, so clicks reach the
                // controller whether they land on the view or on the form around it.
                MessageTransfer.MouseDown(e, this.gameController);
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// MouseUpEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EngineWindow_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                MessageTransfer.MouseUp(e, this.gameController);
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// KeyDownEvent。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void EngineWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyPreview is on, so the form sees keys even while a child control has focus.
                // Only the key code is passed on, without modifier flags.
                MessageTransfer.KeyDown(e.KeyCode, this.gameController);
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
            }
        }

        /// <summary>
        /// KeyUpEvent。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void EngineWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                MessageTransfer.KeyUp(e.KeyCode, this.gameController);
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
            }
        }
        #endregion

        #region FormClose
        /// <summary>
        /// Close the Engine.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EngineWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The shared rendering instance is released only after a standalone run; during a
                // test play it is left in place.
                if (!isTestPlay)
                {
                    Zalletix.GameRendering.GameRenderingInitializer.GetInstance().Release();
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(@"Exit ZalletixEditor: Failed(Unknown Cause)");
                Logger.Fatal(ex.ToString());
            }
        }
        #endregion
    }
}
