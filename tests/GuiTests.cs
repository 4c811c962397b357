/*
 * Drives the editor's commands, editors and dialogs against a new game that EditingModelFactory
 * makes inside a GameFolder filled with the default materials. Commands go through a Dispatcher,
 * and SendUndoRedo checks a predicate after the command, after its undo and after its redo.
 * Private handlers and fields of forms are reached by reflection through Click, GameFolder.Field
 * and GameFolder.MouseDown. A modal form is answered by registering an action with
 * GameFolder.WhenModal before the call that shows it. Tests that render first initialize
 * GameRenderingInitializer on a control and release it at their end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Zalletix.API.Realizations.UI.Renderers;
using Zalletix.Framework.Commands;
using Zalletix.GameRendering;
using Zalletix.GUI.Commands;
using Zalletix.GUI.Commands.MapEditor;
using Zalletix.GUI.Editor.Orders;
using Zalletix.GUI.Helpers;
using Zalletix.GUI.Model;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable.Orders;

namespace Zalletix.Tests
{
    /// <summary>
    /// Every test sets the shared static Folders paths through GameFolder, and the assembly turns
    /// off parallel test runs.
    /// </summary>
    public class GuiTests
    {
        /// <summary>
        /// Queues the command and at once has the dispatcher process its queue. A false result from
        /// processing fails the test, so state can be checked on the next line.
        /// </summary>
        static void Send(Dispatcher dispatcher, Command command)
        {
            dispatcher.SendCommand(command);
            Assert.True(dispatcher.ProcessCommands());
        }

        /// <summary>
        /// Sends the command, then undoes and redoes it, checking the state after each step.
        /// </summary>
        static void SendUndoRedo(Dispatcher dispatcher, Command command, Func<bool> done)
        {
            // The command's type name labels every assertion message, so a failure shows which
            // command and which step broke.
            string name = command.GetType().Name;
            Send(dispatcher, command);
            Assert.True(done(), name + " done");
            // Undo and redo must each report success on their own, apart from the predicate's
            // result.
            Assert.True(dispatcher.Undo(), name + " undo");
            // This passes only if the predicate is false before the command, so each caller checks
            // what the command changes rather than something that holds either way.
            Assert.False(done(), name + " undone");
            Assert.True(dispatcher.Redo(), name + " redo");
            Assert.True(done(), name + " redone");
        }

        /// <summary>
        /// Tag and tag are both typed object, so == compares references: only items holding that
        /// very entity end up selected, and every other item is deselected.
        /// </summary>
        static void Select(ListView list, object tag)
        {
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Tag == tag;
        }

        /// <summary>
        /// Runs a form's handler of a click, as its button does.
        /// </summary>
        static void Click(object form, string handler)
        {
            // The handler gets a null sender, so this works only for handlers that ignore their
            // sender.
            form.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Types the text into the form's text box, then runs its OK handler and closes the message
        /// that rejects the text.
        /// </summary>
        static void Reject(Form form, string box, string text)
        {
            ((Control)GameFolder.Field(form, box)).Text = text;
            // The action is registered before the click because the rejecting message blocks
            // inside the handler. The Idle event fires in the message box's own loop, closes it
            // and lets the handler return.
            GameFolder.WhenModal(message => message.Close());
            Click(form, "acceptButton_Click");
        }

        [Fact]
        public void ListCommandsChangeTheGameAndUndoAndRedo()
        {
            // The folder is disposed last, after the list, and deletes everything the test wrote.
            using (new GameFolder().WithMaterials())
            using (ListView list = new ListView())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                Dispatcher dispatcher = new Dispatcher();
                CharacterEditHelper.SetListViewHeader(list, game.GlossaryList);
                // Gives the list a window handle, as a list on a shown form has.
                list.CreateControl();

                // The new game already holds one character, so a created one makes two and sits at
                // index 1.
                SendUndoRedo(dispatcher, new CharacterCreateCommand(factory, list), () => game.Characters.Count == 2);
                Character chara = game.Characters[1];
                Select(list, chara);
                DataTable table = new DataTable();
                for (int i = 0; i < 3; i++) table.Columns.Add();
                // The table has three columns, and the status rows are written into it. Setting
                // row 0, column 1 to "99" is what the modify check reads back as a MaxHP of 99.
                CharacterEditHelper.SetStatusToDataTable(chara, table, game.GlossaryList);
                table.Rows[0][1] = "99";
                SendUndoRedo(dispatcher, new CharacterModifyCommand(game, list, chara, "Hero", 5, "brave", table),
                    () => chara.Name == "Hero" && chara.BasicStatus.MaxHP == 99);
                SendUndoRedo(dispatcher, new CharacterDeleteCommand(factory, list), () => !game.Characters.Contains(chara));

                // The list is emptied before each kind, so the next create and select see only
                // rows of that kind.
                list.Items.Clear();
                SendUndoRedo(dispatcher, new ItemCreateCommand(factory, list), () => game.Items.Count == 1);
                Item item = game.Items[0];
                Select(list, item);
                SendUndoRedo(dispatcher, new ItemDeleteCommand(factory, list), () => !game.Items.Contains(item));

                list.Items.Clear();
                SendUndoRedo(dispatcher, new MagicCreateCommand(factory, list), () => game.Magics.Count == 1);
                Magic magic = game.Magics[0];
                Select(list, magic);
                SendUndoRedo(dispatcher, new MagicDeleteCommand(factory, list), () => !game.Magics.Contains(magic));

                list.Items.Clear();
                // As with characters, the new game already holds one equipment point, so the
                // created one is at index 1.
                SendUndoRedo(dispatcher, new EquipmentPointCreateCommand(factory, list), () => game.EquipmentPoints.Count == 2);
                EquipmentPoint point = game.EquipmentPoints[1];
                Select(list, point);
                SendUndoRedo(dispatcher, new EquipmentPointDeleteCommand(factory, list), () => !game.EquipmentPoints.Contains(point));
            }
        }

        [Fact]
        public void MapCommandsChangeTheGameAndUndoAndRedo()
        {
            using (new GameFolder().WithMaterials())
            using (TreeView tree = new TreeView())
            using (ListBox chipSets = new ListBox())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                Dispatcher dispatcher = new Dispatcher();
                Map start = game.StartMap;
                // The start map's node is tagged with the map itself, as the commands and
                // CommonTreeViewDesigner.GetMap expect of the tree.
                TreeNode startNode = tree.Nodes.Add(start.Name);
                startNode.Tag = start;

                // A null parent node with game.Maps makes a top-level map, so the game then holds
                // two maps.
                SendUndoRedo(dispatcher, new MapCreateCommand(factory, tree, null, game.Maps), () => game.Maps.Count == 2);
                Map created = game.Maps[1];
                TreeNode createdNode = CommonTreeViewDesigner.GetMap(tree.Nodes, created);
                // Undone, a move puts the map back among the top ones, and a delete back under its parent.
                SendUndoRedo(dispatcher, new MapMoveCommand(game, tree, createdNode, startNode),
                    () => start.ChildMaps.Contains(created) || createdNode.Parent == startNode || !game.Maps.Contains(created));
                // After the redo the top list holds only the start map, and the moved map is its
                // only child.
                Assert.Equal(new[] { start }, game.Maps);
                Assert.Equal(new[] { created }, start.ChildMaps);
                // A second child goes under the start map. The delete's check of one child left
                // then means two became one.
                Send(dispatcher, new MapCreateCommand(factory, tree, startNode, start.ChildMaps));
                SendUndoRedo(dispatcher, new MapDeleteCommand(game, tree, createdNode), () => start.ChildMaps.Count == 1 && createdNode.Parent != startNode);
                // Deleted again from the end of the list, the map leaves its neighbour selected.
                Assert.True(dispatcher.Undo());
                // The node about to be deleted is selected, so the redo must move the selection.
                tree.SelectedNode = createdNode;
                Assert.True(dispatcher.Redo());
                // The remaining child, the one made by the second create, takes the selection.
                Assert.Same(startNode.Nodes[0], tree.SelectedNode);

                // The changes go onto a clone, so the start map only takes them when the command
                // applies them.
                Map edited = (Map)start.Clone();
                edited.Name = "Town";
                edited.Width = 64;
                SendUndoRedo(dispatcher, new MapModifyCommand(start, edited, startNode), () => start.Name == "Town" && start.Width == 64);

                // The list rows hold the set names, so the command's rename shows in row 0 as
                // "Field".
                foreach (MapchipSet set in game.MapchipSets) chipSets.Items.Add(set.Name);
                // The clone's cell change of Encount 6 reaches the game's set only through the
                // command.
                MapchipSet newSet = (MapchipSet)game.MapchipSets[0].Clone();
                newSet.Name = "Field";
                newSet[0, 0].Encount = 6;
                SendUndoRedo(dispatcher, new MapchipModifyCommand(game, game.MapchipSets[0], newSet, chipSets),
                    () => (string)chipSets.Items[0] == "Field" && game.MapchipSets[0][0, 0].Encount == 6);

                // A child map moved under another map leaves its parent.
                Map child = start.ChildMaps[0];
                // The start map's only child after the delete and its redo.
                TreeNode childNode = startNode.Nodes[0];
                // A new top-level map lands at index 1, since the start map is the only other one.
                Send(dispatcher, new MapCreateCommand(factory, tree, null, game.Maps));
                Map other = game.Maps[1];
                TreeNode otherNode = CommonTreeViewDesigner.GetMap(tree.Nodes, other);
                SendUndoRedo(dispatcher, new MapMoveCommand(game, tree, childNode, otherNode),
                    () => other.ChildMaps.Contains(child) && !start.ChildMaps.Contains(child) && childNode.Parent == otherNode);
            }
        }

        [Fact]
        public void APsetCommandPaintsAChipOnALayerAndUndoes()
        {
            using (new GameFolder().WithMaterials())
            using (Panel map = new Panel())
            using (Panel miniMap = new Panel())
            {
                // The panel is sized before rendering is initialized on it.
                map.Size = new Size(640, 480);
                EditingModelFactory factory = new EditingModelFactory("Test");
                // Rendering must be initialized on the panel before FieldRenderer is made and
                // initialized.
                Assert.True(GameRenderingInitializer.GetInstance().Initialize(map, true));
                Map start = factory.CurrentGame.StartMap;
                FieldRenderer renderer = new FieldRenderer(factory.CurrentGame, start, map, miniMap);
                renderer.Initialize();
                Maplayer layer = start.Layers[1];
                Dispatcher dispatcher = new Dispatcher();

                // Paints cell (3, 4) of layer 1. The check reads Chipset 2, X 5 and Y 6 from that
                // cell, matching the first three numbers of the MapchipPosition; its last number
                // is not checked.
                SendUndoRedo(dispatcher, new PsetCommand(renderer, start, 3, 4, new MapchipPosition(2, 5, 6, 0), layer),
                    () => layer[3, 4].Chipset == 2 && layer[3, 4].X == 5 && layer[3, 4].Y == 6);
                // The same cell on layer 0 is untouched, so the command paints only the layer it
                // is given.
                Assert.Equal(0, start.Layers[0][3, 4].Chipset);
                // Released in every test that initializes it, once its rendering work is done.
                GameRenderingInitializer.GetInstance().Release();
            }
        }

        [Fact]
        public void EachEntityKindAndOrderTypeHasItsEditor()
        {
            using (new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                Assert.True(GameRenderingInitializer.GetInstance().Initialize(panel, true));
                // Covers a map, a chip set, a character, an item, a spell and an equipment point,
                // the last three made fresh by the factory.
                BaseEntity[] entities = { game.StartMap, game.MapchipSets[0], game.Characters[0],
                    factory.CreateItem(), factory.CreateMagic(), factory.CreateEquipmentPoint() };
                // One registry list is shared by every EditedEntity made in this test.
                List<EditedEntity> registry = new List<EditedEntity>();
                foreach (BaseEntity entity in entities)
                {
                    EditedEntity edited = new EditedEntity(registry, entity, null, new TreeNode(entity.Name));
                    Form editor = new ExploreHelper().LoadEditor(edited, factory, new Dispatcher());
                    // The editor's class is named after the entity's type plus "Editor", so a Map
                    // opens a MapEditor.
                    Assert.Equal(entity.GetType().Name + "Editor", editor.GetType().Name);
                    editor.Dispose();
                }
                GameRenderingInitializer.GetInstance().Release();

                // The equipment point editor lists the points paired with the one edited.
                EquipmentPoint point = factory.CreateEquipmentPoint();
                point.AddCannotEquipTogether(game.EquipmentPoints[0]);
                // The entity is given no tree node here, and the editor still loads.
                using (Form editor = new ExploreHelper().LoadEditor(new EditedEntity(registry, point, null, null), factory, new Dispatcher()))
                {
                    ListView paired = (ListView)GameFolder.Field(editor, "cannotEquipPointList");
                    Assert.Single(paired.Items);
                    Assert.Same(game.EquipmentPoints[0], paired.Items[0].Tag);
                }

                // Order type to the editor class expected for it. Removing and adding a character
                // share one editor, and the MP cure uses the general value editor.
                Dictionary<Type, Type> editors = new Dictionary<Type, Type> {
                    { typeof(TextWindowOrder), typeof(TextOrderEditor) },
                    { typeof(SwitchOnOrder), typeof(SwitchOnEditor) },
                    { typeof(MPCureOrder), typeof(ValueOrderEditor) },
                    { typeof(AddCharacterOrder), typeof(AddCharacterOrderEditor) },
                    { typeof(RemoveCharacterOrder), typeof(AddCharacterOrderEditor) },
                    { typeof(DoScriptOrder), typeof(DoScriptOrderEditor) },
                    { typeof(MoveMapOrder), typeof(MoveMapOrderEditor) },
                };
                foreach (KeyValuePair<Type, Type> pair in editors)
                {
                    // Each order is made by the factory for its type and handed to the loader with
                    // that type.
                    Form editor = OrderEditorLoader.GetOrderEditor(pair.Key, factory.CreateOrder(pair.Key), factory);
                    Assert.IsType(pair.Value, editor);
                    editor.Dispose();
                }
                // A game close order has no editor, and the loader returns null.
                Assert.Null(OrderEditorLoader.GetOrderEditor(typeof(GameCloseOrder), factory.CreateOrder(typeof(GameCloseOrder)), factory));
            }
        }
    

        /// <summary>
        /// Double-clicks the row of the order type in the order list of the window, and presses
        /// the named button of the order editor that opens.
        /// </summary>
        static void PickOrder(Control window, Type orderType, string button)
        {
            // The list sits in a private panel field of the window, itself reached by reflection.
            ListView list = (ListView)GameFolder.Field(GameFolder.Field(window, "orderSelectPanel"), "orderCommandList");
            // Clears any earlier pick, so only the wanted row is selected when the double click
            // runs.
            list.SelectedItems.Clear();
            foreach (ListViewItem row in list.Items)
                if ((Type)row.Tag == orderType) row.Selected = true;
            // Registered before the double click, because the handler shows the order editor
            // modally and does not return until it closes.
            GameFolder.WhenModal(form => ((Button)GameFolder.Field(form, button)).PerformClick());
            // The list is passed as sender, as a real double click on it would pass.
            window.GetType().GetMethod("orderSelectPanel_ListDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(window, new object[] { list, EventArgs.Empty });
        }

        [Fact]
        public void TheEventEditorAddsPickedOrdersAndPagesAndDeletesAnOrder()
        {
            using (new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Assert.True(GameRenderingInitializer.GetInstance().Initialize(panel, true));
                // The event is made at cell (1, 1) and comes with one action page.
                Zalletix.Model.Events.Event e = factory.CreateEvent(new Point(1, 1));
                // Naming the first page lets the test tell it apart once a new page goes in front
                // of it.
                e.Actions[0].Name = "First";
                using (Zalletix.GUI.Editor.Dialogs.EventEditor editor = new Zalletix.GUI.Editor.Dialogs.EventEditor(factory, e))
                {
                    // Shown so that the dock panel creates and lays out its documents.
                    editor.Show();
                    WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel = (WeifenLuo.WinFormsUI.Docking.DockPanel)editor.Controls[0];
                    Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow page = (Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow)dockPanel.ActiveDocument;
                    Assert.Same(e.Actions[0], page.CurrentAction);
                    // One document is the page of the action, and the other is the window of
                    // orders to pick from.
                    Assert.Equal(2, dockPanel.DocumentsCount);
                    Control commands = null;
                    foreach (Control document in dockPanel.Documents)
                        if (document != page) commands = document;

                    // No row is picked before the user picks one; the picked row's order is made,
                    // and only when its editor ends with OK.
                    Assert.Empty(((ListView)GameFolder.Field(GameFolder.Field(commands, "orderSelectPanel"), "orderCommandList")).SelectedItems);
                    // Cancel in the text order's editor must leave the page's top order with no
                    // child.
                    PickOrder(commands, typeof(TextWindowOrder), "cancelButton");
                    Assert.Null(e.Actions[0].TopOrder.GetFirstChild());
                    // Accept adds a text window order as the first child.
                    PickOrder(commands, typeof(TextWindowOrder), "acceptButton");
                    Assert.IsType<TextWindowOrder>(e.Actions[0].TopOrder.GetFirstChild());

                    // A click gives the tree the keys, and Delete takes the selected order away.
                    TreeView tree = (TreeView)GameFolder.Field(page, "orderTree");
                    // A press at (5, 5) inside the tree, as a click begins.
                    GameFolder.MouseDown(tree, 5, 5);
                    Assert.True(tree.Focused);
                    // Runs the tree's private key handler with the Delete key, as a key press on
                    // the focused tree would.
                    Action pressDelete = () => page.GetType().GetMethod("orderTree_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(page, new object[] { tree, new KeyEventArgs(Keys.Delete) });
                    // Deletes the text window order that was added.
                    pressDelete();
                    Assert.Null(e.Actions[0].TopOrder.GetFirstChild());

                    // An order with branches stays selected once added, and Delete on the tree's
                    // root, the page's top order, takes nothing away.
                    tree.SelectedNode = tree.Nodes[0];
                    // The order is added under the selected root node.
                    page.AddOrder(factory.CreateOrder(typeof(YesNoWindowOrder)));
                    Assert.IsType<YesNoWindowOrder>(tree.SelectedNode.Tag);
                    tree.SelectedNode = tree.Nodes[0];
                    pressDelete();
                    Assert.Single(tree.Nodes);
                    Assert.IsType<YesNoWindowOrder>(e.Actions[0].TopOrder.GetFirstChild());

                    // A new page goes in front, made as the first one was, and is the one shown.
                    foreach (Control control in editor.Controls)
                        if (control is MenuStrip) ((MenuStrip)control).Items[0].PerformClick();
                    // The event now has two pages, and the old one has moved to index 1.
                    Assert.Equal(2, e.Actions.Count);
                    Assert.Equal("First", e.Actions[1].Name);
                    Assert.Same(e.Actions[0], ((Zalletix.GUI.Editor.Dialogs.Events.EventActionWindow)dockPanel.ActiveDocument).CurrentAction);
                    Assert.IsType<TopLevelOrder>(e.Actions[0].TopOrder);
                    Assert.Null(e.Actions[0].TopOrder.GetFirstChild());
                    // The new page uses the very same walking image object as the old one.
                    Assert.Same(e.Actions[1].WalkingImage, e.Actions[0].WalkingImage);
                    editor.Close();
                }
                // An item's effect, too, is made only when its editor ends with OK.
                using (OrderSelectDialog dialog = new OrderSelectDialog(factory, typeof(Zalletix.Model.Processable.Attributes.ItemEffectAttribute)))
                {
                    dialog.Show();
                    PickOrder(dialog, typeof(MPCureOrder), "cancelButton");
                    // Cancel in the effect's editor leaves the dialog with no result.
                    Assert.Null(dialog.Result);
                }
                GameRenderingInitializer.GetInstance().Release();
            }
        }

        [Fact]
        public void EditorsAndDialogsChangeTheGameOnlyWithWhatOKTakes()
        {
            using (new GameFolder().WithMaterials())
            using (Panel panel = new Panel())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                Assert.True(GameRenderingInitializer.GetInstance().Initialize(panel, true));
                List<EditedEntity> registry = new List<EditedEntity>();
                // Loads the entity's editor with no tree node and a new dispatcher, then shows it.
                Func<BaseEntity, Form> open = entity =>
                {
                    Form editor = new ExploreHelper().LoadEditor(new EditedEntity(registry, entity, null, null), factory, new Dispatcher());
                    editor.Show();
                    return editor;
                };

                // A game name dialog closed by its window's close button names no game.
                using (Zalletix.GUI.Editor.Configurations.ConfigGameNameDialog dialog = new Zalletix.GUI.Editor.Configurations.ConfigGameNameDialog())
                {
                    // The dialog is itself the modal form, so closing it ends ShowDialog.
                    GameFolder.WhenModal(form => form.Close());
                    dialog.ShowDialog();
                    Assert.Equal("", dialog.GameName);
                }

                // A spell's editor shows its images, and its effect removed is put back by
                // cancel; a rejected number leaves its name.
                Magic magic = factory.CreateMagic();
                // One MP cure effect gives the editor a row to remove.
                magic.UseEffects.Add(factory.CreateOrder(typeof(MPCureOrder)));
                using (Form editor = open(magic))
                {
                    // The editor binds the spell object itself, not a copy.
                    Assert.Same(magic, ((BindingSource)GameFolder.Field(editor, "magicBindingSource")).Current);
                    ((ListView)GameFolder.Field(editor, "effectList")).Items[0].Selected = true;
                    // Removing the row empties the spell's effects at once, before OK or cancel.
                    Click(editor, "removeEffectButton_Click");
                    Assert.Empty(magic.UseEffects);
                    ((Control)GameFolder.Field(editor, "nameTextBox")).Text = "Fire";
                    // The name typed above is pending when the cost gets a value that is not a
                    // number.
                    Reject(editor, "costMPTextBox", "many");
                    Assert.NotEqual("Fire", magic.Name);
                    // Cancel restores the removed effect, which the check after the editor closes
                    // confirms.
                    Click(editor, "cancelButton_Click");
                }
                Assert.Single(magic.UseEffects);

                // A chip set's editor edits a copy, which only the update button gives to the set.
                MapchipSet set = game.MapchipSets[0];
                // Records the chip's collision flag before either editor runs.
                bool collision = set[1, 1].GetCollision(0);
                // Cancel runs first on a fresh editor, then accept on another, both starting from
                // the recorded flag.
                foreach (string button in new[] { "CancelButtonClick", "AcceptButtonClick" })
                    using (Form editor = open(set))
                    {
                        // Sets the private editType field to 1 before the mouse press.
                        editor.GetType().GetField("editType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(editor, 1);
                        // The press at (40, 40) is the one whose effect the check reads on chip
                        // (1, 1).
                        editor.GetType().GetMethod("mapchipPanel_MouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(editor, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 40, 40, 0) });
                        Click(editor, button);
                        // After cancel the flag is as recorded. After accept it differs, so only
                        // the update button writes the copy back.
                        Assert.Equal(button == "CancelButtonClick", set[1, 1].GetCollision(0) == collision);
                    }

                // An equipment point's pair removed is put back, on both points, by cancel.
                EquipmentPoint point = factory.CreateEquipmentPoint();
                point.AddCannotEquipTogether(game.EquipmentPoints[0]);
                using (Form editor = open(point))
                {
                    ((ListView)GameFolder.Field(editor, "cannotEquipPointList")).Items[0].Selected = true;
                    // Removes the pair from the editor's list before cancelling.
                    Click(editor, "removeCannotEquipPointButton_Click");
                    Click(editor, "cancelButton_Click");
                }
                // Both sides of the pair are back, each point listing the other.
                Assert.Equal(new[] { game.EquipmentPoints[0] }, point.CannotEquipTogether);
                Assert.Equal(new[] { point }, game.EquipmentPoints[0].CannotEquipTogether);

                // A rejected effect value leaves the order as it was.
                OrderWithTarget cure = (OrderWithTarget)factory.CreateOrder(typeof(MPCureOrder));
                using (ValueOrderEditor editor = new ValueOrderEditor(cure))
                {
                    ((ComboBox)GameFolder.Field(editor, "targetComboBox")).SelectedIndex = 2;
                    // The value 40000 is rejected, and the target picked above is dropped with it.
                    Reject(editor, "valueText", "40000");
                }
                Assert.NotEqual(2, cure.Target);

                // A settings window that can't be filled from the game can't write its samples
                // over it, and a map's editor is not made for what is not a map.
                game.WalkingSpeed = 9;
                using (Form window = new Zalletix.GUI.Editor.Configurations.GameConfigurationWindow(factory))
                    Assert.False(((Button)GameFolder.Field(window, "acceptButton")).Enabled);
                // Building a map editor for a spell throws.
                Assert.ThrowsAny<Exception>(() => new Zalletix.GUI.Editor.Dialogs.MapEditor(new EditedEntity(registry, magic, null, null), factory, new Dispatcher()));
                GameRenderingInitializer.GetInstance().Release();
            }
        }

        [Fact]
        public void TheImportDialogMakesModelCharactersOfTheServiceCharacters()
        {
            using (GameFolder folder = new GameFolder().WithMaterials())
            {
                string file = System.IO.Path.Combine(folder.Path, "characters.txt");
                // Two tab-separated lines give a name, a number and a text, and the second line's
                // text is empty.
                System.IO.File.WriteAllText(file, "Alice\t3\tA knight\nBob\t1\t\n");
                // The variable points at the file before the factory and dialog are made. It is
                // cleared again after the dialog closes, so later tests don't see it.
                Environment.SetEnvironmentVariable("ZALLETIX_CHARACTER_FILE", file);
                EditingModelFactory factory = new EditingModelFactory("Test");
                using (Zalletix.GUI.Editor.Dialogs.Imports.ImportDialog dialog = new Zalletix.GUI.Editor.Dialogs.Imports.ImportDialog(factory))
                {
                    ListBox list = null;
                    Button import = null;
                    foreach (Control control in dialog.Controls)
                    {
                        if (control is ListBox) list = (ListBox)control;
                        // The import button is found by its shown text.
                        if (control.Text == "インポート") import = (Button)control;
                    }
                    // The list gets one row per line of the file.
                    Assert.Equal(2, list.Items.Count);
                    dialog.Show();
                    // Only the first row, Alice, is selected before the import.
                    list.SetSelected(0, true);
                    import.PerformClick();
                }
                Environment.SetEnvironmentVariable("ZALLETIX_CHARACTER_FILE", null);
                Character alice = factory.CurrentGame.Characters[1];
                // Two characters means only the selected row was imported, next to the character
                // the new game already holds.
                Assert.Equal(2, factory.CurrentGame.Characters.Count);
                Assert.Equal("Alice", alice.Name);
                // The level 3 and the profile come from the second and third fields of Alice's
                // line.
                Assert.Equal(3, alice.Level);
                Assert.Equal("A knight", alice.Profile);
            }
        }
    }
}
