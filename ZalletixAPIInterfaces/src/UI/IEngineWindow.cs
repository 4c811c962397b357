/*
 * Covers the on-screen engine: factories for generic, yes-no, character, menu, item and magic
 * select windows, a text window, field drawing, map events started at points, the menu window, and
 * movement through CanMove, Move and SetDirection.
 */
using Zalletix.API.Interfaces.Enums;
using System.Drawing;

namespace Zalletix.API.Interfaces.UI
{
    public interface IEngineWindow
    {
        ISelectWindow SelectWindow { get; }

        ISelectWindow CreateSelectWindow(string[] items);
        ISelectWindow CreateYesNoWindow();
        ISelectWindow CreateCharacterSelectWindow();
        ISelectWindow CreateFieldMenuSelectWindow();
        ISelectWindow CreateBattleMenuSelectWindow();
        ISelectWindow CreateItemSelectWindow();
        ISelectWindow CreateMagicSelectWindow();

        void CloseTextWindow();
        void ShowTextWindow(string text); 

        void DrawField();
        void FinalizeRenderer();
        /// <summary>
        /// GetDestPoint turns an integer direction and the current point into the destination
        /// point.
        /// </summary>
        Point GetDestPoint(int direction, Point currentPoint);
        int GetCharacterDirection();
        /// <summary>
        /// The three event starters each take a map point and return a bool, while ExecuteEvent
        /// takes an input message instead.
        /// </summary>
        bool StartEvent(Point point);
        bool StartRideEvent(Point point);
        bool StartTouchEvent(Point point);
        bool ExecuteEvent(MessageTypes message);

        IMenuWindow OpenMenuWindow();
        void CloseMenuWindow();

        bool CanMove(int x, int y, MessageTypes direction);
        void Move(MessageTypes direction);

        void SetDirection(MessageTypes direction);
    }
}
