/*
 * Undoable command for changing an item. Its Action, Undo and Redo each return true at once,
 * without touching any model or view state. Each keeps the same try/catch shape as the other
 * commands: an exception is logged and turns into false.
 */
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using System;

namespace Zalletix.GUI.Commands
{
    /// <summary>
    /// ItemModifyCommand
    /// </summary>
    [UndoableCommand]
    public class ItemModifyCommand : Command
    {

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ItemModifyCommand()
        {

        }
        #endregion

        #region Main_Methods
        /// <summary>
        /// Action
        /// </summary>
        /// <returns></returns>
        public override bool Action()
        {
            try
            {

                // The caller gets a success result even though nothing in the game or the view has
                // changed.
                return true;
            }
            catch (Exception e)
            {
                Logger.Info(@"<End> Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }

            return false;
        }


        /// <summary>
        /// Undo
        /// </summary>
        /// <returns></returns>
        public override bool Undo()
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                Logger.Info(@"<End> Undo: Item を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }

            return false;
        }

        /// <summary>Redo.</summary>
        /// <returns>Successes</returns>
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
        #endregion

    }
}
