/*
 * Plays whole games through GameController on an unshown Panel, with a busy-waiting Tick standing
 * in for the window's timer and Press giving one key stroke as a down event, one tick, an up event
 * and six more ticks. Each test builds a game with EditingModelFactory inside a GameFolder that
 * its using block disposes, and starts the controller. It drives the game with the helpers and
 * asserts on the hero's tile, the switches the game has turned on, the exit flag, or the text held
 * by views, which it reaches by field name through GameFolder.Field. Each test ends with
 * FinalizeGameController.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalletix.API.Interfaces.Enums;
using Zalletix.API.Interfaces.UI;
using Zalletix.API.Realizations;
using Zalletix.API.Realizations.Parts;
using Zalletix.GameRendering;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Events;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable.Orders;
using Action = Zalletix.Model.Events.Action;

namespace Zalletix.Tests
{
    /// <summary>
    /// Plays a game begun by EditingModelFactory through GameController, as the player's window does:
    /// keys go in through SendEvent, and each RunGame is one tick of its timer.
    /// </summary>
    public class EngineTests
    {
        static void Tick(GameController controller, int ticks)
        {
            // The field steps only when Environment.TickCount has moved more than 20 ms since its
            // last step, and under Mono it moves in coarse steps: wait until it surely has.
            for (int i = 0; i < ticks; i++)
            {
                // With last at 1000, the loop sleeps in 5 ms steps until TickCount reads 1021 or
                // more, so RunGame always sees more than 20 ms since the previous tick began.
                int last = System.Environment.TickCount;
                while (System.Environment.TickCount <= last + 20)
                    Thread.Sleep(5);
                controller.RunGame();
            }
        }

        /// <summary>
        /// The key is down for exactly one tick and then seven ticks pass in all, so each assertion
        /// after a Press sees the state left by those seven RunGame calls and not a half-done step.
        /// </summary>
        static void Press(GameController controller, MessageTypes down, MessageTypes up)
        {
            controller.SendEvent(down, null);
            Tick(controller, 1);
            controller.SendEvent(up, null);
            Tick(controller, 6);
        }

        static void Enter(GameController c) { Press(c, MessageTypes.EnterKeyDown, MessageTypes.EnterKeyUp); }

        static Point Tile(GameController controller)
        {
            // The field's own formula (FieldRenderer.NormalizePosition): the map wraps around.
            Point p = controller.Game.CurrentParty.CurrentLocation.Position;
            Map map = controller.Game.EditingGame.StartMap;
            // A traced example on a 20 by 15 map: position (272, 64) gives ((272 + 16) / 32 + 9) %
            // 20 = (9 + 9) % 20 = 18, and (64 / 32 + 7) % 15 = 9, so tile (18, 9).
            return new Point(((p.X + 16) / 32 + 9) % map.Width, (p.Y / 32 + 7) % map.Height);
        }

        /// <summary>
        /// An event below the start tile, facing the hero, whose first action holds the orders.
        /// </summary>
        static Action AddEventBelowStart(EditingModelFactory factory, params Order[] orders)
        {
            Game game = factory.CurrentGame;
            Event e = factory.CreateEvent(new Point(game.StartPosition.X, game.StartPosition.Y + 1));
            // The event goes into layer 1 of the start map, and TalkingToAnEventRunsItsOrders
            // later reads it back as Events[0] of that layer, so it must be the first event added
            // there.
            game.StartMap.Layers[1].Events.Add(e);
            foreach (Order order in orders)
                e.Actions[0].TopOrder.AddChild(order);
            return e.Actions[0];
        }

        static Order SwitchOn(EditingModelFactory factory, string name)
        {
            // The cast throws if the factory hands back any other order type for SwitchOnOrder.
            SwitchOnOrder order = (SwitchOnOrder)factory.CreateOrder(typeof(SwitchOnOrder));
            order.SwitchName = name;
            return order;
        }

        static GameController StartOnField(EditingModelFactory factory, Panel panel)
        {
            // The panel is sized before the controller is built because the controller gets the
            // panel in its constructor.
            panel.Size = new Size(640, 480);
            GameController controller = new GameController(factory.CurrentGame, panel);
            // One tick brings up the title and Enter leaves it, and the assertion stops the test
            // there if the field part is not current, rather than letting later key presses land
            // on the title.
            Tick(controller, 1);
            Enter(controller);
            Assert.IsType<Field2DPart>(GameFolder.Field(controller, "currentPart"));
            return controller;
        }

        static void TalkDown(GameController controller)
        {
            // Down faces the hero toward the tile below the start, where AddEventBelowStart puts
            // the event, and Enter then talks to it.
            Press(controller, MessageTypes.DownKeyDown, MessageTypes.DownKeyUp);
            Enter(controller);
        }

        [Fact]
        public void EnterOnTheTitleGoesToTheFieldAndArrowsMoveWhereTheMapAllows()
        {
            using (new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                // Chip (1, 0) of a new set, the map's second but not the game's, is closed on every
                // side and lies right of the start.
                MapchipSet closed = factory.CreateMapchipSet();
                // Side runs 0 to 3, and SetCollision(false, side) on each closes all four sides of
                // the chip.
                for (int side = 0; side < 4; side++)
                    closed[1, 0].SetCollision(false, side);
                game.StartMap.MapchipSets[1] = closed;
                game.StartMap.Layers[0][game.StartPosition.X + 1, game.StartPosition.Y] = new MapchipPosition(1, 1, 0, 0);
                // The empty title.mid is written first, so the material made from it has a file
                // behind it, and the assertion on bgm is checked right after the controller is
                // constructed.
                Directory.CreateDirectory(Folders.GetMaterialFolder(MaterialTypes.Sounds));
                File.WriteAllBytes(Folders.GetMaterialFolder(MaterialTypes.Sounds) + "title.mid", new byte[0]);
                game.StartMusic = factory.CreateMaterial(MaterialTypes.Sounds, "title.mid");

                GameController controller = new GameController(game, panel);
                Assert.NotNull(GameFolder.Field(GameFolder.Field(controller, "soundManager"), "bgm"));
                // Two ticks leave the game on StartPart, and only then does Enter go to the field
                // at StartPosition.
                Tick(controller, 2);
                Assert.IsType<StartPart>(GameFolder.Field(controller, "currentPart"));
                Enter(controller);
                Assert.Equal(game.StartPosition, Tile(controller));

                Press(controller, MessageTypes.LeftKeyDown, MessageTypes.LeftKeyUp);
                Assert.Equal(new Point(game.StartPosition.X - 1, game.StartPosition.Y), Tile(controller));
                Press(controller, MessageTypes.RightKeyDown, MessageTypes.RightKeyUp);
                Assert.Equal(game.StartPosition, Tile(controller));
                // This second Right would step onto the closed chip placed right of the start, so
                // the tile stays at StartPosition.
                Press(controller, MessageTypes.RightKeyDown, MessageTypes.RightKeyUp);
                Assert.Equal(game.StartPosition, Tile(controller));
                controller.FinalizeGameController();
            }
        }

        [Fact]
        public void TalkingToAnEventRunsItsOrders()
        {
            using (GameFolder folder = new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Directory.CreateDirectory(Folders.GetScriptFolder());
                // The script's processor adds the switch "script" in Enter, so that switch shows
                // whether the DoScriptOrder actually ran.
                File.WriteAllText(Folders.GetScriptFolder() + "switch.py",
                    "import clr\n" +
                    "clr.AddReference('Zalletix.API.Interfaces')\n" +
                    "from Zalletix.API.Interfaces.Extensions import IProcessor\n" +
                    "class SwitchProcessor(IProcessor):\n" +
                    "    def Enter(self):\n" +
                    "        common_api.Game.AvaiableSwitches.Add('script')\n" +
                    "    def Do(self, message):\n" +
                    "        return True\n" +
                    "    def Exit(self):\n" +
                    "        pass\n" +
                    "script_processor = SwitchProcessor()\n");
                DoScriptOrder script = (DoScriptOrder)factory.CreateOrder(typeof(DoScriptOrder));
                script.Script = factory.CreateMaterial(MaterialTypes.Scripts, "switch.py");
                TextWindowOrder text = (TextWindowOrder)factory.CreateOrder(typeof(TextWindowOrder));
                text.Text = "Hello";
                Order yesNo = factory.CreateOrder(typeof(YesNoWindowOrder));
                // The yes/no order's first child branch gets the "yes" switch and the branch after
                // it gets "no", so the resulting switch shows which choice was taken.
                yesNo.GetFirstChild().AddChild(SwitchOn(factory, "yes"));
                yesNo.GetFirstChild().GetNextOnSameLevel().AddChild(SwitchOn(factory, "no"));

                // The first page runs once "first" is on; until then the second page runs.
                Action firstPage = AddEventBelowStart(factory, factory.CreateOrder(typeof(GameCloseOrder)));
                firstPage.Conditions.Add("Switch::first");
                Event e = factory.CurrentGame.StartMap.Layers[1].Events[0];
                Action secondPage = factory.CreateAction();
                e.Actions.Add(secondPage);
                foreach (Order order in new Order[] { text, SwitchOn(factory, "first"), yesNo, script })
                    secondPage.TopOrder.AddChild(order);

                // Traced: talking runs the second page, since "first" is off. The text window
                // "Hello" holds the orders, so ten ticks later no switch is on yet.
                GameController controller = StartOnField(factory, panel);
                var switches = controller.Game.AvaiableSwitches;
                TalkDown(controller);
                Tick(controller, 10);
                Assert.Empty(switches);

                // Enter closes the text, "first" is turned on, and the yes/no window opens.
                Enter(controller);
                Assert.Equal(new[] { "first" }, switches);
                // Right selects the second choice, so Enter turns on "no" and the script order
                // then adds "script", in the page's order.
                Press(controller, MessageTypes.RightKeyDown, MessageTypes.RightKeyUp);
                Enter(controller);
                Tick(controller, 10);
                Assert.Equal(new[] { "first", "no", "script" }, switches);
                Assert.False(controller.IsExit);

                // The hero still faces the event, so Enter talks to it again. With "first" now on,
                // the first page runs its GameCloseOrder and sets IsExit.
                Enter(controller);
                Tick(controller, 10);
                Assert.True(controller.IsExit);
                controller.FinalizeGameController();
            }
        }

        [Fact]
        public void AnEventInTheMapsTopRowStopsTheHeroAndIsTalkedTo()
        {
            using (new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                // The start moves to row 1 so that the event sits in row 0, the map's top row.
                game.StartPosition = new Point(game.StartPosition.X, 1);
                Event e = factory.CreateEvent(new Point(game.StartPosition.X, 0));
                game.StartMap.Layers[1].Events.Add(e);
                e.Actions[0].TopOrder.AddChild(SwitchOn(factory, "top"));

                GameController controller = StartOnField(factory, panel);
                // The event's tile blocks the step up, so the hero stays on StartPosition and
                // faces the event.
                Press(controller, MessageTypes.TopKeyDown, MessageTypes.TopKeyUp);
                Assert.Equal(game.StartPosition, Tile(controller));
                Enter(controller);
                Tick(controller, 10);
                Assert.Equal(new[] { "top" }, controller.Game.AvaiableSwitches);
                controller.FinalizeGameController();
            }
        }

        [Fact]
        public void CancelOpensTheMenuAndItsStatusShowsThePartyMember()
        {
            using (new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                GameController controller = StartOnField(factory, panel);

                // Cancel opens the menu and two Downs move to its third item. Enter chooses that
                // item, and after two ticks a second Enter picks the first entry it offers, which
                // brings up the character status view checked below.
                Press(controller, MessageTypes.CancelKeyDown, MessageTypes.CancelKeyUp);
                Press(controller, MessageTypes.DownKeyDown, MessageTypes.DownKeyUp);
                Press(controller, MessageTypes.DownKeyDown, MessageTypes.DownKeyUp);
                Enter(controller);
                Tick(controller, 2);
                Enter(controller);

                // The menu window is reached by walking the fields currentPart, menuMode and
                // menuWindow.
                IMenuWindow menu = (IMenuWindow)GameFolder.Field(GameFolder.Field(GameFolder.Field(controller, "currentPart"), "menuMode"), "menuWindow");
                CharacterStatusView status = (CharacterStatusView)GameFolder.Field(GameFolder.Field(menu, "menuWindow"), "characterStatusView");
                Assert.NotNull(status);
                TextWindowView name = (TextWindowView)GameFolder.Field(status, "nameText");
                Assert.Contains(factory.CurrentGame.StartParty.Member[0].Name, ((Zalletix.Rendering.APIWrapper.D3DTextData)GameFolder.Field(name, "textData")).Text);

                // Leaving the exit question clears it from the menu's text.
                Press(controller, MessageTypes.CancelKeyDown, MessageTypes.CancelKeyUp);
                Press(controller, MessageTypes.CancelKeyDown, MessageTypes.CancelKeyUp);
                for (int i = 0; i < 3; i++)
                    Press(controller, MessageTypes.DownKeyDown, MessageTypes.DownKeyUp);
                Enter(controller);
                Tick(controller, 2);
                Assert.Contains("終了しますか", ((Zalletix.Rendering.APIWrapper.D3DTextData)GameFolder.Field(menu.TextWindow, "textData")).Text);
                // One Cancel leaves the question, and the same text window must no longer hold its
                // text.
                Press(controller, MessageTypes.CancelKeyDown, MessageTypes.CancelKeyUp);
                Assert.DoesNotContain("終了しますか", ((Zalletix.Rendering.APIWrapper.D3DTextData)GameFolder.Field(menu.TextWindow, "textData")).Text);

                // A menu closed and shown again is on the screen again.
                menu.Close();
                menu.Show();
                MenuWindowView shown = (MenuWindowView)GameFolder.Field(menu, "menuWindow");
                Assert.NotNull(shown.Layer);
                Assert.True(shown.Visible);
                controller.FinalizeGameController();
            }
        }
    }
}
