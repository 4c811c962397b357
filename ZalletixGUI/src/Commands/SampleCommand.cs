/*
 * Declares an undoable command whose Action, Undo and Redo each return true without touching any
 * state. Each catch block would log a failure and return false, but none of the try blocks holds
 * code that can throw.
 */
using System;
using Zalletix.Framework.Commands;
using System.Windows.Forms;
using Zalletix.GUI.Editor.Orders;
using Zalletix.Model.Processable;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Helpers;
using Zalletix.Model.Maps;

namespace Zalletix.GUI.Commands
{
    [UndoableCommand]
    public class SampleCommand : Command
    {
        #region コンストラクタ


        /// <summary>
        /// Captures no state, so Undo and Redo have nothing to restore.
        /// </summary>
        public SampleCommand()
            : base()
        {

        }
        #endregion コンストラクタ

        #region 実行

        public override bool Action()
        {
            try
            {
                // Nothing here can throw, so the false path below is never reached.
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
        #endregion 実行

        #region Undo実行

        public override bool Undo()
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Undo: Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
        #endregion Undo実行

        #region Redo実行

        public override bool Redo()
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("<End> Redo: Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
        #endregion Redo実行
    }
}
