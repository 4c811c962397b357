/*
 * Defines the base command whose Action, Undo and Redo each log a debug line and return false
 * unless overridden; marking a subclass with UndoableCommandAttribute lets the dispatcher keep it
 * for undo.
 */
using System;

using Zalletix.Framework.Logging;


namespace Zalletix.Framework.Commands
{
	/// <summary>
	/// 抽象化されたコマンドを表す。
	/// </summary>
	public abstract class Command
	{
		public virtual bool Action()
		{
			Logger.Log(LogLevels.Debug, "action abstract Command!.");
			return false;
		}
		public virtual bool Undo()
		{
			Logger.Log(LogLevels.Debug, "undo abstract Command!.");
			return false;
		}
		public virtual bool Redo()
		{
			Logger.Log(LogLevels.Debug, "redo abstract Command!.");
			return false;
		}
	}
	
	/// <summary>
	/// Undo可能なコマンドであることを表す。
	/// Undo可能なコマンドは、Commandを継承したコマンドに、
	/// Attributeとしてラベルをはるだけ。
	/// </summary>
	public class UndoableCommandAttribute : Attribute
	{
	}
}
