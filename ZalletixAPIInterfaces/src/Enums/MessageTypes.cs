/*
 * Enumerates input messages: enter, cancel and eight directions, each as a key-down and key-up
 * pair, plus generic key and mouse button events.
 */
namespace Zalletix.API.Interfaces.Enums
{
    public enum MessageTypes
    {
        /// <summary>
        /// Nothing is the first member, so it is the enum's default value, 0.
        /// </summary>
        Nothing,

        EnterKeyDown,
        CancelKeyDown,

        TopKeyDown,
        TopLeftKeyDown,
        LeftKeyDown,
        DownLeftKeyDown,
        DownKeyDown,
        DownRightKeyDown,
        RightKeyDown,
        TopRightKeyDown,

        EnterKeyUp,
        CancelKeyUp,

        TopKeyUp,
        TopLeftKeyUp,
        LeftKeyUp,
        DownLeftKeyUp,
        DownKeyUp,
        DownRightKeyUp,
        RightKeyUp,
        TopRightKeyUp,

        KeyDown,
        KeyUp,
        LeftMouseDown,
        RightMouseDown,
        LeftMouseUp,
        RightMouseUp,
    }
}
