/*
 * Runs the editor and the player end to end inside a temporary folder made by GameFolder. The
 * first test drives MainWindow the way a user would. It creates a game and entities, undoes and
 * redoes, and moves maps in the tree. It then opens editors and checks their layout, runs a test
 * play, and saves and reopens the game. The second test writes a new game's Game.dat under a
 * Default folder and points the process current directory at the temporary folder. It then checks
 * that EngineWindow reaches the field part, and that without the file it opens with its timer
 * stopped.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zalletix.API.Realizations.Parts;
using Zalletix.DataMapping.Binary;
using Zalletix.GUI.Editor.Main;
using Zalletix.GUI.Engine;
using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Maps;

namespace Zalletix.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheEditorBeginsAGameCreatesEntitiesUndoesAndSavesIt()
        {
            // The usings dispose the window before the folder, so the window closes before the
            // temporary files are removed.
            using (GameFolder folder = new GameFolder())
            using (MainWindow window = new MainWindow())
            {
                // The window is shown first, so its controls have real sizes for the mouse-down
                // position and the bounds checks below.
                window.Show();
                window.NewGame("Quest");
                Game game = window.Factory.CurrentGame;
                Assert.True(File.Exists(Path.Combine(folder.Path, "Quest", "Game.dat")));
                Assert.NotNull(game.SplashImage);
                // The equipment point that a new game begins with is listed, in the list's column.
                ListView points = (ListView)GameFolder.Field(window, "equipmentPointList");
                Assert.Single(points.Items);
                Assert.Single(points.Columns);

                // A click below the maps clears the selection, so a top level map is made.
                TabControl tabs = (TabControl)window.MapTree.Parent.Parent;
                tabs.SelectedIndex = 0;
                window.MapTree.SelectedNode = window.MapTree.Nodes[0];
                GameFolder.MouseDown(window.MapTree, 5, window.MapTree.Height - 5);
                window.CreateEntity();
                tabs.SelectedIndex = 3;
                window.CreateEntity();
                tabs.SelectedIndex = 2;
                window.CreateEntity();
                Assert.Equal(2, game.Maps.Count);
                Assert.Equal(2, game.Characters.Count);
                // Undo takes away one character, so the last CreateEntity, made on tab 2, added a
                // character.
                window.Undo();
                Assert.Single(game.Characters);
                window.Redo();
                Assert.Equal(2, game.Characters.Count);
                // A map is not moved under itself or a map that lies under it.
                TreeNode start = window.MapTree.Nodes[0];
                // Moving map node 1 under the start map is allowed. Moving the start map under its
                // own child is refused, so the start node stays first. game.Maps then lists only
                // the start map, since the other map now sits under it.
                window.MoveMap(window.MapTree.Nodes[1], start);
                window.MoveMap(start, start.Nodes[0]);
                Assert.Same(start, window.MapTree.Nodes[0]);
                Assert.Equal(new[] { game.StartMap }, game.Maps);
                // Undo reverts the accepted move, so the second map is back as top-level node 1
                // for the move below.
                window.Undo();
                // A child map moved onto another map leaves its parent for that map.
                tabs.SelectedIndex = 0;
                window.MapTree.SelectedNode = start;
                // With the start node selected on the maps tab, the new map is made as its child,
                // so start.Nodes[0] is that child.
                window.CreateEntity();
                Map child = (Map)start.Nodes[0].Tag;
                window.MoveMap(start.Nodes[0], window.MapTree.Nodes[1]);
                Assert.Empty(game.StartMap.ChildMaps);
                Assert.Equal(new[] { child }, ((Map)window.MapTree.Nodes[1].Tag).ChildMaps);

                // Opens editors for the start map, the first chip set, the second character and
                // the first item.
                foreach (object entity in new object[] { game.StartMap, game.MapchipSets[0], game.Characters[1], game.Items[0] })
                {
                    Form editor = window.OpenEditor((BaseEntity)entity, null);
                    Assert.IsAssignableFrom<WeifenLuo.WinFormsUI.Docking.DockContent>(editor);
                    // Docked and scaled for the font, every control of an editor lies inside it.
                    foreach (Control control in editor.Controls)
                        Assert.True(editor.ClientRectangle.Contains(control.Bounds), editor.Name + " " + control.Name + " " + control.Bounds);
                }
                // The map panel must end up wider than the edit tool beside it.
                Form mapEditor = window.OpenEditor(game.StartMap, null);
                Assert.True(((Control)GameFolder.Field(mapEditor, "mapPanel")).Width > ((Control)GameFolder.Field(mapEditor, "mapEditTool")).Width);
                // Each チップ button and 設定 lies whole on the chip strip, apart from the others, or in ▼.
                int right = 0;
                foreach (ToolStripItem item in ((ToolStrip)GameFolder.Field(mapEditor, "selectMapchipTool")).Items)
                    if (item.Placement == ToolStripItemPlacement.Main)
                    {
                        Assert.True(item.Bounds.Left >= right && item.Width >= TextRenderer.MeasureText(item.Text, item.Font).Width, item.Text + item.Bounds);
                        right = item.Bounds.Right;
                    }
                    else
                        Assert.Equal(ToolStripItemPlacement.Overflow, item.Placement);
                Control layers = (Control)GameFolder.Field(mapEditor, "layerList");
                // The layer list's client area is mapped to screen coordinates and then into the
                // map editor's client coordinates, and it must lie inside that editor.
                Assert.True(mapEditor.ClientRectangle.Contains(mapEditor.RectangleToClient(layers.RectangleToScreen(layers.ClientRectangle))));
                // マップの設定 puts the chip set chosen into the map, and its チップ button gives it;
                // the editor keeps its layer and mode, so a mode button works after it.
                ((ToolStripButton)GameFolder.Field(mapEditor, "collisionModeButton")).PerformClick();
                MapchipSet made = window.Factory.CreateMapchipSet();
                // The lambda works on the modal form that the handler opens. It picks the new chip
                // set as the second chip set and presses OK.
                GameFolder.WhenModal(form =>
                {
                    ((ComboBox)GameFolder.Field(form, "mapchip2ComboBox")).SelectedItem = made;
                    ((Button)GameFolder.Field(form, "okButton")).PerformClick();
                });
                // The private click handler is invoked by reflection with a null sender.
                mapEditor.GetType().GetMethod("configChipButton_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(mapEditor, new object[] { null, System.EventArgs.Empty });
                // The chosen chip set becomes the map's second chip set and the Tag of the second
                // chip button.
                Assert.Same(made, game.StartMap.MapchipSets[1]);
                Assert.Same(made, ((ToolStripItem)GameFolder.Field(mapEditor, "selectChip2Button")).Tag);
                Assert.Equal(MapEditModeTypes.Collision, ((Zalletix.API.Realizations.UI.Renderers.FieldRenderer)GameFolder.Field(mapEditor, "mapRenderer")).AttributeType);
                ((ToolStripButton)GameFolder.Field(mapEditor, "eventModeButton")).PerformClick();
                // A closed character editor's row shows the character's level.
                game.Characters[1].Level = 9;
                window.OpenEditor(game.Characters[1], null).Close();
                Assert.Equal("9", Zalletix.GUI.Helpers.CommonListViewDesigner.GetItem(window.CharacterList, game.Characters[1]).SubItems[1].Text);

                Zalletix.GUI.Editor.TestPlayWindow play = window.TestPlay();
                Assert.IsType<StartPart>(GameFolder.Field(play.GameController, "currentPart"));
                // An arrow key goes on to the game instead of moving the editor's focus.
                Message arrow = Message.Create(play.Handle, 0x100, (System.IntPtr)Keys.Left, System.IntPtr.Zero);
                Assert.False(play.PreProcessMessage(ref arrow));
                Assert.Equal(4, window.DockPanel.DocumentsCount);

                window.SaveGame();
                // Reopening loads a new Game object. Two top-level maps and two character rows
                // show that the maps and characters made above were saved.
                window.OpenGame(Path.Combine(folder.Path, "Quest", "Game.dat"));
                Assert.NotSame(game, window.Factory.CurrentGame);
                Assert.Equal(2, window.Factory.CurrentGame.Maps.Count);
                Assert.Equal(2, window.CharacterList.Items.Count);
                window.Close();
            }
        }
    

        [Fact]
        public void ThePlayerLoadsDefaultGameDatAndReachesTheField()
        {
            using (GameFolder folder = new GameFolder())
            {
                // A fresh game from EditingModelFactory is saved as Game.dat in the Default
                // folder, next to the materials that WithMaterials provides.
                Folders.CurrentDirectory = Path.Combine(folder.Path, "Default");
                folder.WithMaterials();
                new BinaryMapper().SaveGame(Path.Combine(Folders.CurrentDirectory, "Game.dat"), new EditingModelFactory("Quest").CurrentGame);
                string working = System.Environment.CurrentDirectory;
                // The process current directory is changed for the player, and the finally block
                // restores it even if an assertion fails.
                System.Environment.CurrentDirectory = folder.Path;
                try
                {
                    using (EngineWindow window = new EngineWindow(null))
                    {
                        // The window title carries the game's name.
                        Assert.Equal("Zalletix - Quest", window.Text);
                        Zalletix.API.Realizations.GameController controller = (Zalletix.API.Realizations.GameController)GameFolder.Field(window, "gameController");
                        controller.RunGame();
                        // A Return press and release moves the controller from its start part to
                        // Field2DPart.
                        Zalletix.GUI.Helpers.MessageTransfer.KeyDown(Keys.Return, controller);
                        Zalletix.GUI.Helpers.MessageTransfer.KeyUp(Keys.Return, controller);
                        Assert.IsType<Field2DPart>(GameFolder.Field(controller, "currentPart"));
                        controller.FinalizeGameController();
                    }
                    // With no Default\Game.dat the window opens with its timer stopped.
                    System.Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(folder.Path, "Empty")).FullName;
                    using (EngineWindow window = new EngineWindow(null))
                        Assert.False(((Timer)GameFolder.Field(window, "mainTimer")).Enabled);
                }
                finally
                {
                    System.Environment.CurrentDirectory = working;
                }
            }
        }
    }
}
