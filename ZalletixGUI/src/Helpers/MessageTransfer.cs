/*
 * Translates Windows Forms key and mouse events into GameController messages. Z and Return both
 * mean enter, X and Escape mean cancel, the arrow keys and keypad 8, 6, 2, 4 give the four
 * directions, and keypad 9, 3, 1, 7 give the diagonals; key messages carry no payload. Keys and
 * buttons outside these cases send nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using Zalletix.API.Realizations;
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Maps;

namespace Zalletix.GUI.Helpers {
	public class MessageTransfer {
		#region GameControlerにメッセージを送る処理
		/// <summary>
		/// Each case sends exactly one press message.
		/// </summary>
		public static void KeyDown(Keys key, GameController gameController) {
			switch (key) {
				case Keys.Z:
				case Keys.Return:						gameController.SendEvent(MessageTypes.EnterKeyDown, null);					break;
				case Keys.X:
				case Keys.Escape:						gameController.SendEvent(MessageTypes.CancelKeyDown, null);					break;
				case Keys.NumPad8:
				case Keys.Up:							gameController.SendEvent(MessageTypes.TopKeyDown, null);						break;
				case Keys.NumPad6:
				case Keys.Right:						gameController.SendEvent(MessageTypes.RightKeyDown, null);					break;
				case Keys.NumPad2:
				case Keys.Down:							gameController.SendEvent(MessageTypes.DownKeyDown, null);					break;
				case Keys.NumPad4:
				case Keys.Left:							gameController.SendEvent(MessageTypes.LeftKeyDown, null);					break;
				// Diagonals exist only on the keypad; no combination of arrow keys produces them
				// here.
				case Keys.NumPad9:						gameController.SendEvent(MessageTypes.TopRightKeyDown, null);				break; 
				case Keys.NumPad3:						gameController.SendEvent(MessageTypes.DownRightKeyDown, null);				break; 
				case Keys.NumPad1:						gameController.SendEvent(MessageTypes.DownLeftKeyDown, null);				break; 
				case Keys.NumPad7:						gameController.SendEvent(MessageTypes.TopLeftKeyDown, null);				break;
			}
		}
		/// <summary>
		/// Mirrors KeyDown case for case; a key added to one method needs the same case in the
		/// other, or the game would see a press with no release.
		/// </summary>
		public static void KeyUp(Keys key, GameController gameController) {
			switch (key) {
				case Keys.Return:
				case Keys.Z:							gameController.SendEvent(MessageTypes.EnterKeyUp, null);				break;
				case Keys.X:
				case Keys.Escape:						gameController.SendEvent(MessageTypes.CancelKeyUp, null);				break;
				case Keys.NumPad8:
				case Keys.Up:							gameController.SendEvent(MessageTypes.TopKeyUp, null);					break;
				case Keys.NumPad6:
				case Keys.Right:						gameController.SendEvent(MessageTypes.RightKeyUp, null);				break;
				case Keys.NumPad2:
				case Keys.Down:							gameController.SendEvent(MessageTypes.DownKeyUp, null);					break;
				case Keys.NumPad4:
				case Keys.Left:							gameController.SendEvent(MessageTypes.LeftKeyUp, null);					break;
				case Keys.NumPad9:						gameController.SendEvent(MessageTypes.TopRightKeyUp, null);			break; 
				case Keys.NumPad3:						gameController.SendEvent(MessageTypes.DownRightKeyUp, null);			break; 
				case Keys.NumPad1:						gameController.SendEvent(MessageTypes.DownLeftKeyUp, null);			break; 
				case Keys.NumPad7:						gameController.SendEvent(MessageTypes.TopLeftKeyUp, null);			break;
			}
		}
		/// <summary>
		/// Only the left and right buttons are passed on, with the cursor position relative to the
		/// control as the payload; middle and extra buttons are ignored.
		/// </summary>
		public static void MouseDown(MouseEventArgs e, GameController gameController) {
			switch (e.Button) {
				case MouseButtons.Left:					gameController.SendEvent(MessageTypes.LeftMouseDown, new Point(e.X, e.Y));	break;
				case MouseButtons.Right:					gameController.SendEvent(MessageTypes.RightMouseDown, new Point(e.X, e.Y));	break;
			}
		}
		/// <summary>
		/// The release carries the position where the button was let go, which can differ from the
		/// press position after a drag.
		/// </summary>
		public static void MouseUp(MouseEventArgs e, GameController gameController) {
			switch (e.Button) {
				case MouseButtons.Left:					gameController.SendEvent(MessageTypes.LeftMouseUp, new Point(e.X, e.Y));break;
				case MouseButtons.Right:					gameController.SendEvent(MessageTypes.RightMouseUp, new Point(e.X, e.Y));break;
			}
		}
		#endregion
	}
}
