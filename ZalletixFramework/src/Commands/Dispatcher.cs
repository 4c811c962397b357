/*
 * Queues commands and runs them in sending order, keeping two stacks for undo and redo.
 * SendCommand enqueues under a lock on the dispatcher, and ProcessCommands drains the queue under
 * the same lock, running each command's Action. A successful command whose type carries
 * UndoableCommandAttribute is pushed onto the sent history, and the undo history is cleared. Undo
 * moves the top command from the sent history to the undo history, Redo moves it back, and a
 * failed Undo or Redo empties both stacks.
 */
using System;
using System.Collections;

using Zalletix.Framework.Logging;


namespace Zalletix.Framework.Commands
{
	/// <summary>
	/// commanderに送られてきたコマンドを、
	/// 適切な順序で実行する。
	/// </summary>
	public class Dispatcher
	{
		public Dispatcher()
		{
			commandQueue = new Queue();
			sentHistory = new Stack();
			undoHistory = new Stack();
		}

		private Queue commandQueue;
		/// <summary>
		/// Commands that ran and can be undone, most recent on top.
		/// </summary>
		private Stack sentHistory;
		/// <summary>
		/// Commands that were undone and can be redone, most recent undo on top.
		/// </summary>
		private Stack undoHistory;

		/// <summary>
		/// コマンドオブジェクトを受け取り、
		/// 自身のコマンドキューにいれ、Commanderへ送ることを記録する
		/// </summary>
		/// <param name="command">コマンドオブジェクト</param>
		/// <returns>送信記録にせいこした場合はtrue</returns>
		public bool SendCommand(Command command)
		{
			try
			{
				if(command == null)
				{
					return false;
				}
				lock(this)
				{
					commandQueue.Enqueue(command);
					return true;
				}
			}
			catch(Exception ex)
			{
				Logger.Log(LogLevels.Fatal, ex.Message);
				return false;
			}
		}

		/// <summary>
		/// コマンドキューを発行順に処理する
		/// </summary>
		public bool ProcessCommands()
		{
			try
			{
				bool isSucceeded = true;
				// Locks this dispatcher, as SendCommand does, so that no command is queued while
				// the queue is being drained.
				lock(this)
				{
					// A failing command does not stop the loop; the rest still run, and the method
					// returns false at the end. Example: with three queued commands where the
					// second fails, all three run and the result is false.
					while(commandQueue.Count > 0)
					{
						if(!ProcessCommand())
						{
							isSucceeded = false;
						}
					}
				}
				return isSucceeded;
			}
			catch(Exception ex)
			{
				Logger.Log(LogLevels.Fatal, ex.Message);
				return false;
			}
		}
		/// <summary>
		/// コマンドキューからひとつアイテムをだして、
		/// コマンドを実行する
		/// </summary>
		private bool ProcessCommand()
		{
			try
			{
				Command command = null;
				object obj = commandQueue.Dequeue();
				if(obj == null)
				{
					Logger.Log(LogLevels.Error, "CommandQueue has no item. ");
					return false;
				}
				else if(obj is Command)
				{
					command = (Command)obj;
				}
				else
				{
					Logger.Log(LogLevels.Error,
						"Queued object is not Command. (Wrong type object is queued.)");
					return false;
				}
				
				if(!(command.Action()))
				{
					Logger.Log(LogLevels.Error, command.ToString() + " command is Failed.");
					return false;
				}

				// With inherit set to false, only the command's own runtime type is checked, so a
				// subclass of a marked command is not undoable unless it is marked too.
				object[] attributes = command.GetType().GetCustomAttributes(typeof(UndoableCommandAttribute), false);
				if((attributes != null) && (attributes.Length > 0))
				{
					lock(sentHistory)
					{
						Logger.Log(LogLevels.Debug, "UndoableCommand is stacked. ");
						sentHistory.Push(command);
					}
					lock(undoHistory)
					{
						//新しいアクションが行われたら、
						//Undo履歴はリセットされて、Undoすることができなくなる
						undoHistory.Clear();
					}
				}

				return true;
			}
			catch(Exception ex)
			{
				Logger.Log(LogLevels.Fatal, ex.Message);
				return false;
			}
		}

		public bool HasUndoCommand()
		{
			return (sentHistory.Count > 0);
		}
		public bool HasRedoCommand()
		{
			return (undoHistory.Count > 0);
		}

		public bool Undo()
		{
			try
			{
				if(HasUndoCommand())
				{
					Command command = (Command)sentHistory.Pop();
					if(command.Undo())
					{
						// Keeping the undone command here lets Redo return it to the top of the
						// sent history.
						undoHistory.Push(command);		
						return true;
					}
					else
					{
						// After a failed undo, nothing can be undone or redone until new undoable
						// commands run.
						sentHistory.Clear();
						undoHistory.Clear();
						Logger.Log(LogLevels.Error, "Undo command is failed.");
						return false;
					}
				}
				else
				{
					Logger.Log(LogLevels.Error, "There is no undo command.");
					return false;
				}
			}
			catch(Exception ex)
			{
				Logger.Log(LogLevels.Fatal, ex.Message);
				return false;
			}
		}

		public bool Redo()
		{
			if(HasRedoCommand())
			{
				Command command = (Command)undoHistory.Pop();

				if(command.Redo())
				{
					sentHistory.Push(command);		
					return true;
				}
				else
				{
					// A failed redo drops both histories in the same way as a failed undo.
					sentHistory.Clear();
					undoHistory.Clear();
					Logger.Error("Redo command is failed.");
					return false;
				}
			}
			else
			{
				Logger.Error("There is no redo command.");
				return false;
			}

		}
	}
}
