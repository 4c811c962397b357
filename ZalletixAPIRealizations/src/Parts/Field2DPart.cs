/*
 * Drives the 2D field screen. ReceiveEvent keeps the list of held keys, and Run advances the game
 * at most once per 20 ms while drawing the field on every call. Each step is in one of three
 * modes. In walking mode, keys start events, open the menu or begin a four-step move. In event
 * mode, keys go to the engine window's event runner, and in menu mode they go to MenuMode.
 * Initialize must run before Run or ReceiveEvent, since it creates the key list, the engine API
 * and the menu.
 */
using System;
using Zalletix.API.Interfaces;
using Zalletix.Model.Engine;
using System.Collections;
using Zalletix.API.Interfaces.Enums;
using Zalletix.API.Realizations.Parts.Modes;

namespace Zalletix.API.Realizations.Parts
{
    public class Field2DPart : IGamePart
    {
        /// <summary>
        /// Values held in mode, which starts at Walking because an int field defaults to 0.
        /// </summary>
        const int Walking = 0;
        const int Event = 1;
        const int Menu = 2;

        private GameController controller;
        private PlayingGame playingGame;
        private IEngineAPI engineAPI;
        private MenuMode menuMode;
        private int mode;

        /// <summary>
        /// TickCount at the last logic step; it starts at 0, so the first step runs once TickCount
        /// exceeds 20.
        /// </summary>
        private int currentTime;
        /// <summary>
        /// Held key-down messages in the order pressed, each at most once. Only ReceiveEvent adds
        /// to it, and Run removes or clears entries as keys are used.
        /// </summary>
        private ArrayList keyStates;

        /// <summary>
        /// Move steps left in the current walk; Run sets it to 4 and spends one per Move until it
        /// reaches 0.
        /// </summary>
        private int moveNum;
        private MessageTypes direction;

        public Field2DPart(GameController controller)
        {
            this.controller = controller;
        }
        
        public bool Initialize()
        {
            this.playingGame = controller.Game;
            keyStates = new ArrayList();
            engineAPI = new EngineAPIImpl(playingGame,controller.RenderTarget, controller);
            menuMode = new MenuMode(engineAPI);

            return true;
        }

        /// <summary>
        /// After this engineAPI is null, so Run must not be called again.
        /// </summary>
        public void FinalizeGamePart()
        {
            engineAPI.EngineWindow.FinalizeRenderer();
            engineAPI = null;
            GC.Collect();
        }

        public bool Run()
        {
            int t = Environment.TickCount;

            // Throttles game logic to one step per 20 ms or more; drawing below still runs on
            // every call.
            if (t > currentTime + 20)
            {
                this.currentTime = Environment.TickCount;

                // 前回起動から20ms 処理が進んでいれば実行

                System.Drawing.Point cameraPoint = playingGame.CurrentParty.CurrentLocation.Position;

                // Converts the camera position in pixels to a 32-pixel tile, with X shifted by 16
                // first: a position of (48, 40) gives tile (2, 1). The checks below use that tile
                // offset by (9, 7).
                int x = (cameraPoint.X + 16) / 32;
                int y = cameraPoint.Y / 32;

                // 移動中、キーに入力がない、なにもないならスキップ
                // 移動中 or 最も上のモードがイベントとは言えない場合スキップ

                // 移動中でないなら
                if (moveNum <= 0 && mode == Walking)
                {
                    // 自分の場所に乗れる物がないか確かめる
                    if (engineAPI.EngineWindow.StartRideEvent(new System.Drawing.Point(x + 9, y + 7)))
                    {
                        // A ride event switches to Event mode at once, which also keeps the key
                        // handling below from running this step.
                        this.mode = Event;
                    }

                    // 移動中でないなら、入力を見て、コントロールを実行する。
                    if (keyStates.Count > 0 && moveNum <= 0 && mode == Walking)
                    {
                        // 決定キーが入力されていたら
                        if (keyStates.Contains(MessageTypes.EnterKeyDown))
                        {
                            // スタートイベントを実行
                            if (engineAPI.EngineWindow.StartEvent(new System.Drawing.Point(x + 9, y + 7)))
                            {
                                this.mode = Event;
                            }
                            // Enter is removed whether or not an event starts, so one press is
                            // checked only once.
                            keyStates.Remove(MessageTypes.EnterKeyDown);
                        }
                        else if (keyStates.Contains(MessageTypes.CancelKeyDown))
                        {
                            menuMode.Start();
                            mode = Menu;
                            // Clearing keeps the Cancel press that opened the menu out of the
                            // MenuMode call later in this same step, where Cancel at the root
                            // would close the menu again.
                            keyStates.Clear();
                        }
                        else
                        {
                            // それ以外なら
                            direction = (MessageTypes)keyStates[0];

                            // Enter and Cancel are ruled out above, and only the six key-down
                            // messages are ever stored, so this is the earliest held arrow key.
                            // The facing changes even when the move is blocked.
                            engineAPI.EngineWindow.SetDirection(direction);

                            // 進めそうなら移動開始
                            if (engineAPI.EngineWindow.CanMove(x + 9, y + 7, direction))
                            {
                                // Mode is still Walking, so the moving branch below also runs in
                                // this same step. The four Move calls fall on this step and the
                                // next three.
                                moveNum = 4;
                            }
                            else
                            {
                                // A blocked move tries a touch event at the current tile instead,
                                // and keys are cleared only when one starts.
                                if (engineAPI.EngineWindow.StartTouchEvent(new System.Drawing.Point(x + 9, y + 7)))
                                {
                                    keyStates.Clear();
                                    this.mode = Event;
                                }
                            }
                        }
                    }
                }

                // 最も上のモードがイベント
                if (mode == Event)
                {
                    // Only the earliest held key, or Nothing, reaches the event runner, and a true
                    // result ends the event. Keys are cleared every step, so each press reaches
                    // the event once.
                    MessageTypes key = MessageTypes.Nothing;
                    if (keyStates.Count > 0) key = (MessageTypes)keyStates[0];
                    if (engineAPI.EngineWindow.ExecuteEvent(key)) mode = Walking;

                    keyStates.Clear();
                }
                // 最も上のモードがメニューモード
                else if (mode == Menu)
                {
                    // Execute gets the whole key list. True means the menu finished, so End closes
                    // its windows before walking resumes.
                    if (menuMode.Execute(keyStates))
                    {
                        menuMode.End();
                        mode = Walking;
                    }
                    keyStates.Clear();
                }
                // 移動中
                else if (moveNum > 0)
                {
                    // Each step moves once in the stored direction until the four steps set at the
                    // start of the walk are used.
                    this.engineAPI.EngineWindow.Move(direction);
                    moveNum--;
                }
            }

            // Drawn on every Run call, even when the throttle skips the logic.
            this.engineAPI.EngineWindow.DrawField();

            return true;
        }

        /// <summary>
        /// Key-down messages are added once each in press order, and a key-up removes its matching
        /// key-down. Any other message type is ignored.
        /// </summary>
        public void ReceiveEvent(Zalletix.API.Interfaces.Enums.MessageTypes eventType, object parameter)
        {
            switch (eventType)
            {
                case MessageTypes.TopKeyDown:
                case MessageTypes.LeftKeyDown:
                case MessageTypes.RightKeyDown:
                case MessageTypes.DownKeyDown:
                case MessageTypes.EnterKeyDown:
                case MessageTypes.CancelKeyDown:
                    // The Contains check keeps repeats out, so keyStates[0] stays the earliest key
                    // still held.
                    if (!keyStates.Contains(eventType))
                    {
                        keyStates.Add(eventType);
                    }
                    break;
                case MessageTypes.TopKeyUp:
                    if (keyStates.Contains(MessageTypes.TopKeyDown))
                    {
                        keyStates.Remove(MessageTypes.TopKeyDown);
                    }
                    break;
                case MessageTypes.LeftKeyUp:
                    if (keyStates.Contains(MessageTypes.LeftKeyDown))
                    {
                        keyStates.Remove(MessageTypes.LeftKeyDown);
                    }
                    break;
                case MessageTypes.RightKeyUp:
                    if (keyStates.Contains(MessageTypes.RightKeyDown))
                    {
                        keyStates.Remove(MessageTypes.RightKeyDown);
                    }
                    break;
                case MessageTypes.DownKeyUp:
                    if (keyStates.Contains(MessageTypes.DownKeyDown))
                    {
                        keyStates.Remove(MessageTypes.DownKeyDown);
                    }
                    break;
                case MessageTypes.EnterKeyUp:
                    if (keyStates.Contains(MessageTypes.EnterKeyDown))
                    {
                        keyStates.Remove(MessageTypes.EnterKeyDown);
                    }
                    break;
                case MessageTypes.CancelKeyUp:
                    if (keyStates.Contains(MessageTypes.CancelKeyDown))
                    {
                        keyStates.Remove(MessageTypes.CancelKeyDown);
                    }
                    break;
            }
        }
    }
}
