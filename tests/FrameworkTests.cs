/*
 * Checks Dispatcher, Logger and StringResources with small Command subclasses and files. Commands
 * are queued by SendCommand and run only when ProcessCommands is called, and only classes marked
 * UndoableCommand enter the undo history. Undo moves a command to the redo stack, a newly
 * processed command empties that stack, and a failed Undo empties both. The logging test points
 * the working directory at a GameFolder and checks that StartLog moves a log over 5,000,000 bytes
 * aside. It then restores the directory and the static logger state.
 */
using Xunit;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Internationalization;
using Zalletix.Framework.Logging;

namespace Zalletix.Tests
{
    public class FrameworkTests
    {
        class Counter { public int Value; }

        /// <summary>
        /// Undo gives false without touching the counter when FailUndo is set. Redo reuses Action,
        /// so each redo adds one again.
        /// </summary>
        [UndoableCommand]
        class AddCommand : Command
        {
            private readonly Counter counter;
            public bool FailUndo;
            public AddCommand(Counter counter) { this.counter = counter; }
            public override bool Action() { counter.Value++; return true; }
            public override bool Undo() { if (FailUndo) return false; counter.Value--; return true; }
            public override bool Redo() { return Action(); }
        }

        /// <summary>
        /// Has no UndoableCommand attribute, so processing it leaves HasUndoCommand false.
        /// </summary>
        class PlainCommand : Command
        {
            public override bool Action() { return true; }
        }

        [Fact]
        public void OnlyUndoableCommandsEnterTheHistory()
        {
            Dispatcher dispatcher = new Dispatcher();
            dispatcher.SendCommand(new PlainCommand());
            Assert.True(dispatcher.ProcessCommands());
            Assert.False(dispatcher.HasUndoCommand());

            Counter counter = new Counter();
            dispatcher.SendCommand(new AddCommand(counter));
            Assert.True(dispatcher.ProcessCommands());
            Assert.True(dispatcher.HasUndoCommand());
            Assert.True(dispatcher.Undo());
            Assert.Equal(0, counter.Value);
            Assert.True(dispatcher.Redo());
            Assert.Equal(1, counter.Value);

            // A command sent from another thread waits until the queue has been drained.
            using (System.Threading.ManualResetEvent running = new System.Threading.ManualResetEvent(false))
            using (System.Threading.ManualResetEvent release = new System.Threading.ManualResetEvent(false))
            {
                // Traced: the processing thread runs BlockingCommand, which sets running and then
                // waits on release. A SendCommand from a second thread must still be waiting after
                // 200 ms, so Join(200) is false. Setting release lets both threads finish.
                dispatcher.SendCommand(new BlockingCommand(running, release));
                System.Threading.Thread processing = new System.Threading.Thread(() => dispatcher.ProcessCommands());
                processing.Start();
                running.WaitOne();
                System.Threading.Thread sending = new System.Threading.Thread(() => dispatcher.SendCommand(new PlainCommand()));
                sending.Start();
                Assert.False(sending.Join(200));
                release.Set();
                processing.Join();
                sending.Join();
            }
        }

        class BlockingCommand : Command
        {
            private readonly System.Threading.ManualResetEvent running, release;
            public BlockingCommand(System.Threading.ManualResetEvent running, System.Threading.ManualResetEvent release) { this.running = running; this.release = release; }
            public override bool Action() { running.Set(); release.WaitOne(); return true; }
        }

        [Fact]
        public void ANewCommandEmptiesTheRedoStack()
        {
            Dispatcher dispatcher = new Dispatcher();
            Counter counter = new Counter();
            dispatcher.SendCommand(new AddCommand(counter));
            dispatcher.ProcessCommands();
            dispatcher.Undo();
            Assert.True(dispatcher.HasRedoCommand());

            dispatcher.SendCommand(new AddCommand(counter));
            dispatcher.ProcessCommands();
            Assert.False(dispatcher.HasRedoCommand());
        }

        [Fact]
        public void AFailedUndoEmptiesBothStacks()
        {
            Dispatcher dispatcher = new Dispatcher();
            Counter counter = new Counter();
            // Both commands are queued before one ProcessCommands, which leaves the counter at 2.
            // The first Undo reverts the later command, leaving the counter at 1 and one command
            // on the redo stack.
            dispatcher.SendCommand(new AddCommand(counter) { FailUndo = true });
            dispatcher.SendCommand(new AddCommand(counter));
            dispatcher.ProcessCommands();
            Assert.True(dispatcher.Undo());
            Assert.True(dispatcher.HasRedoCommand());

            // This Undo reaches the FailUndo command, whose Undo returns false. The counter stays
            // at 1 and both stacks are emptied.
            Assert.False(dispatcher.Undo());
            Assert.False(dispatcher.HasUndoCommand());
            Assert.False(dispatcher.HasRedoCommand());
        }

        [Fact]
        public void ALogOverFiveMegabytesIsKeptAsTheOldOneAndStartedAgain()
        {
            string working = System.Environment.CurrentDirectory;
            using (GameFolder folder = new GameFolder())
            {
                System.Environment.CurrentDirectory = folder.Path;
                try
                {
                    System.IO.Directory.CreateDirectory(Logger.LoggingDirectory);
                    // 5,000,001 bytes is one byte over 5,000,000, so StartLog must move this file
                    // to OldLoggingFilename and begin a new, shorter log.
                    System.IO.File.WriteAllBytes(Logger.LoggingDirectory + Logger.LoggingFilename, new byte[5000001]);
                    Logger.StartLog("Test");
                    // Shutting log4net down closes its appenders before the file lengths are read.
                    log4net.LogManager.Shutdown();
                    Assert.Equal(5000001, new System.IO.FileInfo(Logger.OldLoggingFilename).Length);
                    Assert.True(new System.IO.FileInfo(Logger.LoggingDirectory + Logger.LoggingFilename).Length < 5000000);
                }
                finally
                {
                    // Clearing the static logger field makes any later StartLog in the same
                    // process start from no logger.
                    typeof(Logger).GetField("logger", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
                    log4net.LogManager.ResetConfiguration();
                    // This is in finally so the working directory comes back even when an
                    // assertion fails.
                    System.Environment.CurrentDirectory = working;
                }
            }
        }

        [Fact]
        public void StringResourcesGiveTheTextOfAKey()
        {
            Assert.Equal("マップ", StringResources.GetString("Map"));
            // An unknown key gives null rather than throwing.
            Assert.Null(StringResources.GetString("NoSuchKey"));
        }
    }
}
