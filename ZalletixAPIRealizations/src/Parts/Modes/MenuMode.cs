/*
 * Runs the field menu as a small state machine driven by one key list per call. The hundreds of
 * the mode value hold the section, and the units hold the step within it. Execute sends each call
 * to the section's handler, which reads the keys, updates the menu windows and moves the mode on.
 * Start must come before Execute because it opens the window the handlers use, and End closes the
 * windows and resets to Root. Execute returns true only on Cancel at the root or on the final
 * Enter after confirming to quit.
 */
using Zalletix.API.Interfaces;
using Zalletix.API.Interfaces.Enums;
using Zalletix.Framework.Logging;
using Zalletix.API.Interfaces.UI;
using System.Collections;
using Zalletix.API.Interfaces.Model;

namespace Zalletix.API.Realizations.Parts.Modes
{
    public class MenuMode
    {
        /// <summary>
        /// Section codes: the root selection maps index i to (i + 1) * 100, so the first six
        /// entries reach Item through Exit.
        /// </summary>
        const int Root = 0;
        const int Item = 100;
        const int Magic = 200;
        const int Status = 300;
        const int Save = 400;
        const int Load = 500;
        const int Exit = 600;

        /// <summary>
        /// Step codes inside a section stay below the next hundred, so the section can be recovered
        /// by integer division.
        /// </summary>
        const int ItemSelect = 101;
        const int ItemUserSelect = 102;
        const int ItemTargetSelect = 103;
        const int ItemEffect = 104;
        const int MagicSelect = 201;
        const int MagicUserSelect = 202;
        const int MagicTargetSelect = 203;
        const int MagicEffect = 204;
        const int StatusCharaSelect = 301;
        const int StatusCharaShow = 302;
        const int ExitYesNoSelect = 601;
        const int ExitEffect = 602;

        /// <summary>
        /// Current section and step, reset to Root by Start and End and on leaving any section.
        /// </summary>
        private int mode;
        private IEngineAPI engineAPI;
        private IMenuWindow menuWindow;

        public MenuMode(IEngineAPI engineAPI)
        {
            this.engineAPI = engineAPI;
        }

        /// <summary>
        /// Stores the menu window that every handler reads, so this must precede Execute.
        /// </summary>
        public void Start()
        {
            Logger.Info("Start Menu Mode.");

            mode = Root;

            menuWindow = this.engineAPI.EngineWindow.OpenMenuWindow();

            // メニューを表示する
        }

        public void End()
        {
            Logger.Info("End Menu Mode.");

            this.mode = Root;

            // With the window dropped, Execute must not be called again until Start opens a new
            // one.
            menuWindow = null;

            engineAPI.EngineWindow.CloseMenuWindow();
            engineAPI.EngineWindow.CloseTextWindow();
            // メニューを消す
        }

        public bool Execute(ArrayList keyStates)
        {
            // Integer division drops the step: mode 302 gives 302 / 100 * 100 = 300, which routes
            // to executeStatus.
            int serialMode = mode / Item * Item;

            if (serialMode == Root) return this.executeRoot(keyStates);
            if (serialMode == Item) return this.executeItem(keyStates);
            if (serialMode == Magic) return this.executeMagic(keyStates);
            if (serialMode == Status) return this.executeStatus(keyStates);
            if (serialMode == Save) return this.executeSave(keyStates);
            if (serialMode == Load) return this.executeLoad(keyStates);
            if (serialMode == Exit) return this.executeExit(keyStates);

            // A value outside the seven sections leaves the menu open and changes nothing.
            return false;
        }

        /// <summary>
        /// Cancel is checked first and wins over other keys. Among the rest, Up beats Down and Down
        /// beats Enter when several are held. Returning true asks Field2DPart to end the menu.
        /// </summary>
        private bool executeRoot(ArrayList keyStates)
        {
            if (keyStates.Contains(MessageTypes.CancelKeyDown))
            {
                return true; // 消えましたよ報告
            }

            if (keyStates.Contains(MessageTypes.TopKeyDown))
            {
                menuWindow.MainSelecctWindow.SelectPrevious();
            }
            else if (keyStates.Contains(MessageTypes.DownKeyDown))
            {
                menuWindow.MainSelecctWindow.SelectNext();
            }
            else if (keyStates.Contains(MessageTypes.EnterKeyDown))
            {
                // Moves to the chosen section's entry code: index 0 gives 100 (Item), 2 gives 300
                // (Status) and 5 gives 600 (Exit). That section's handler first runs on the next
                // call, with that call's keys.
                mode = (menuWindow.MainSelecctWindow.SelectedIndex + 1) * Item;
            }

            return false;
        }

        /// <summary>
        /// Returns to Root at once after writing a message to the text window, keeping the menu
        /// open. The Magic, Save and Load handlers follow the same pattern.
        /// </summary>
        private bool executeItem(ArrayList keyStates)
        {
            mode = Root;
            menuWindow.TextWindow.SetText("アイテムメニューはまだ実装されていません。");
            return false;
        }

        private bool executeMagic(ArrayList keyStates)
        {
            mode = Root;
            menuWindow.TextWindow.SetText("魔法メニューはまだ実装されていません。");
            return false;
        }

        /// <summary>
        /// Three steps. Step 300 prepares character selection, 301 moves through the list, and 302
        /// shows one character until Cancel goes back to 301. The menu never closes from this
        /// section.
        /// </summary>
        private bool executeStatus(ArrayList keyStates)
        {
            // The entry step ignores this call's keys; it only shows the prompt, starts list
            // selection and moves on to 301.
            if (mode == Status)
            {
                menuWindow.TextWindow.SetText("ステータスを表示するキャラクタを選択してください。");
                menuWindow.CharacterListWindow.StartSelectMode();


                mode = StatusCharaSelect;
            }

            else if (mode == StatusCharaSelect)
            {
                if (keyStates.Contains(MessageTypes.CancelKeyDown))
                {
                    menuWindow.TextWindow.SetText("");
                    menuWindow.CharacterListWindow.EndSelectMode();
                    mode = Root;
                    return false;
                }

                if (keyStates.Contains(MessageTypes.TopKeyDown))
                {
                    menuWindow.CharacterListWindow.SelectPrevious();
                }
                else if (keyStates.Contains(MessageTypes.DownKeyDown))
                {
                    menuWindow.CharacterListWindow.SelectNext();
                }
                else if (keyStates.Contains(MessageTypes.EnterKeyDown))
                {
                    mode = StatusCharaShow;
                    // The list window's Index is taken directly as the position in the party's
                    // Members.
                    ICharacter chara = engineAPI.Game.CurrentParty.Members[menuWindow.CharacterListWindow.Index];
                    menuWindow.ShowCharacterStatus(chara);
                    menuWindow.CharacterListWindow.EndSelectMode();
                    menuWindow.TextWindow.SetText("ステータスメニューはまだ実装されていません。X キーを押してください。");
                }
            }

            else if (mode == StatusCharaShow)
            {
                if (keyStates.Contains(MessageTypes.CancelKeyDown))
                {
                    menuWindow.TextWindow.SetText("");
                    menuWindow.CloseCharacterStatus();
                    // Re-entering select mode lets the player pick another character without going
                    // back through the root menu.
                    menuWindow.CharacterListWindow.StartSelectMode();
                    mode = StatusCharaSelect;
                    return false;
                }
            }

            return false;
        }

        private bool executeSave(ArrayList keyStates)
        {
            mode = Root;
            menuWindow.TextWindow.SetText("セーブメニューまだ実装されていません。");
            return false;
        }

        private bool executeLoad(ArrayList keyStates)
        {
            mode = Root;
            menuWindow.TextWindow.SetText("ロードメニューはまだ実装されていません。");
            return false;
        }

        /// <summary>
        /// Three steps. Step 600 asks the question and opens a yes/no window, 601 handles the
        /// choice, and 602 waits for Enter to close the game. Returning true from 602 is the only
        /// way this section closes the menu.
        /// </summary>
        private bool executeExit(ArrayList keyStates)
        {
            if (mode == Exit)
            {
                // はいでおわり、いいえで戻る窓が開く。
                menuWindow.TextWindow.SetText("ゲームを終了しますか？");
                // A new yes/no window is created on each visit, and every way out of step 601
                // closes it.
                menuWindow.SubSelecctWindow = engineAPI.EngineWindow.CreateYesNoWindow();
                menuWindow.SubSelecctWindow.Rect = new System.Drawing.Rectangle(0, 144, 192, 288);
                menuWindow.SubSelecctWindow.Show();
                mode = ExitYesNoSelect;

            }

            // はいOKでゲームを終了する
            else if (mode == ExitYesNoSelect)
            {
                if (keyStates.Contains(MessageTypes.CancelKeyDown))
                {
                    // キャンセルボタンで終了。
                    menuWindow.TextWindow.SetText("");
                    menuWindow.SubSelecctWindow.Close();
                    mode = Root; // キャンセルだったら、モードをルートに戻して、ゲームに戻る

                    return false;
                }

                if (keyStates.Contains(MessageTypes.TopKeyDown))
                {
                    menuWindow.SubSelecctWindow.SelectPrevious();
                }
                else if (keyStates.Contains(MessageTypes.DownKeyDown))
                {
                    menuWindow.SubSelecctWindow.SelectNext();
                }
                else if (keyStates.Contains(MessageTypes.EnterKeyDown))
                {
                    // Index 0 is taken as yes; any other index goes back to the root menu.
                    if (menuWindow.SubSelecctWindow.SelectedIndex == 0)
                    {
                        menuWindow.TextWindow.SetText("ゲームを終了します。お疲れさまでした。");
                        menuWindow.SubSelecctWindow.Close();
                        mode = ExitEffect; // 終了エフェクトへ
                    }
                    else // 返した時。
                    {
                        menuWindow.TextWindow.SetText(""); // ゲームを終了するか、という文
                        menuWindow.SubSelecctWindow.Close();
                        mode = Root; // モードをルートに戻して、ゲームに戻る
                    }
                }
            }

            else if (mode == ExitEffect)
            {
                // Field2DPart clears the key list after each Execute, so the Enter that chose yes
                // does not also pass this step. A later key list holding Enter is needed.
                if (keyStates.Contains(MessageTypes.EnterKeyDown))
                {
                    this.engineAPI.CloseGame();
                    return true;// ゲーム終了
                }
            }
            return false;
        }
    }
}
