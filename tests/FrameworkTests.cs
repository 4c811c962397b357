using Xunit;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Internationalization;

namespace Zalletix.Tests
{
    public class FrameworkTests
    {
        class Counter { public int Value; }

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
            dispatcher.SendCommand(new AddCommand(counter) { FailUndo = true });
            dispatcher.SendCommand(new AddCommand(counter));
            dispatcher.ProcessCommands();
            Assert.True(dispatcher.Undo());
            Assert.True(dispatcher.HasRedoCommand());

            Assert.False(dispatcher.Undo());
            Assert.False(dispatcher.HasUndoCommand());
            Assert.False(dispatcher.HasRedoCommand());
        }

        [Fact]
        public void StringResourcesGiveTheTextOfAKey()
        {
            Assert.Equal("マップ", StringResources.GetString("Map"));
            Assert.Null(StringResources.GetString("NoSuchKey"));
        }
    }
}
