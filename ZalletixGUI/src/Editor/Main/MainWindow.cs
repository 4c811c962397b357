/*
 * Runs the editor's main window: a left tab control of explorer pages, a dock panel where entity
 * editors and test play open as documents, and a menu bar. The factory, the command Dispatcher and
 * the list of open editors are shared state. SetFactory replaces all three when a game is created
 * or opened, then UpdateView rebuilds every page from that game. Creating, deleting and moving
 * entities go through Send, which processes a command and then refreshes the undo and redo menus.
 * OpenEditor keeps one editor per entity, and when that editor closes it shows the entity's name
 * again in the explorer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.DataMapping.Binary;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Internationalization;
using Zalletix.GameRendering;
using Zalletix.GUI.Commands;
using Zalletix.GUI.Commands.Explore;
using Zalletix.GUI.Editor.Configurations;
using Zalletix.GUI.Editor.Dialogs;
using Zalletix.GUI.Editor.Dialogs.Imports;
using Zalletix.GUI.Helpers;
using Zalletix.GUI.Model;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Enums;
using Zalletix.Model.Maps;

namespace Zalletix.GUI.Editor.Main
{
	/// <summary>
	/// エディタのメインウィンドウです。
	/// 編集中のゲーム(EditingModelFactory)、コマンドの Dispatcher、エディタを開く DockPanel と、
	/// マップ・マップチップセット・キャラクター・アイテム・魔法・装備部位の一覧を持ちます。
	/// </summary>
	public class MainWindow : Form
	{
		/// <summary>
		/// The folder, beside the program, whose materials a new game begins with.
		/// </summary>
		public static readonly string DefaultMaterialsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Materials");

		/// <summary>
		/// Null until a game is created or opened. While it is null, UpdateView disables the
		/// explorer and every untagged menu item.
		/// </summary>
		private EditingModelFactory factory;
		/// <summary>
		/// SetFactory replaces this, so the undo history of one game is dropped when another game
		/// is set.
		/// </summary>
		private Dispatcher dispatcher = new Dispatcher();
		/// <summary>
		/// Holds one entry per editor opened through OpenEditor. The entry lets a second open bring
		/// the same editor forward, and the editor's FormClosed handler removes it.
		/// </summary>
		private List<EditedEntity> editedEntities = new List<EditedEntity>();

		private DockPanel dockPanel;
		private TabControl explorerTabs;
		private TreeView mapTree;
		private TreeView explorerTree;
		private ListView characterList;
		private ListView itemList;
		private ListView magicList;
		private ListView equipmentPointList;
		private ToolStripMenuItem undoMenu;
		private ToolStripMenuItem redoMenu;

		public EditingModelFactory Factory { get { return this.factory; } }
		public DockPanel DockPanel { get { return this.dockPanel; } }
		public TreeView MapTree { get { return this.mapTree; } }
		public ListView CharacterList { get { return this.characterList; } }

		public MainWindow()
		{
			InitializeComponent();
			// The editors' renderers read the shared rendering module, which only a game start
			// would set up otherwise.
			GameRenderingInitializer.GetInstance().Initialize(this, true);
			// No factory is set yet, so the window starts with the explorer disabled and only the
			// tagged New, Open and Exit items enabled.
			UpdateView();
		}

		#region ゲーム

		/// <summary>
		/// Begins a new game in a folder of its name under the application folder, with the
		/// default materials.
		/// </summary>
		public void NewGame(string name)
		{
			// A name such as Quest gives the folder Quest under the application folder. The
			// materials are copied and the current folder is set before SaveGame, because SaveGame
			// writes Game.dat into Folders.CurrentDirectory.
			string folder = Path.Combine(Folders.ApplicationDirectory, name);
			CopyFolder(DefaultMaterialsFolder, folder);
			Folders.CurrentDirectory = folder;
			SetFactory(new EditingModelFactory(name));
			SaveGame();
		}

		/// <summary>
		/// Copies the folder recursively. It creates each destination folder and overwrites any
		/// file that already exists there. A missing source folder makes Directory.GetFiles throw.
		/// </summary>
		public static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string folder in Directory.GetDirectories(from))
				CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
		}

		/// <summary>
		/// Opens a saved Game.dat; its folder holds the game's materials.
		/// </summary>
		public void OpenGame(string file)
		{
			Game game = new BinaryMapper().LoadGame(file);
			// A null game from the mapper leaves the open game and the current folder as they
			// were.
			if (game == null)
				return;
			// The folder holding Game.dat becomes the current folder, so the materials and the
			// next SaveGame resolve there.
			Folders.CurrentDirectory = Path.GetDirectoryName(Path.GetFullPath(file));
			SetFactory(new EditingModelFactory(game));
		}

		public void SaveGame()
		{
			// Writes to Game.dat in the current folder whatever the opened file was named, and
			// expects a factory to be set.
			new BinaryMapper().SaveGame(Path.Combine(Folders.CurrentDirectory, "Game.dat"), this.factory.CurrentGame);
		}

		private void SetFactory(EditingModelFactory factory)
		{
			// The list is copied first, because closing editors can remove entries from
			// editedEntities while it is being walked.
			foreach (EditedEntity edited in editedEntities.ToArray())
				edited.CloseAll();
			editedEntities.Clear();
			this.factory = factory;
			// A fresh Dispatcher drops the previous game's commands and history.
			this.dispatcher = new Dispatcher();
			UpdateView();
		}

		#endregion

		#region 一覧

		/// <summary>
		/// Fills the explorer and the lists from the game.
		/// </summary>
		private void UpdateView()
		{
			bool hasGame = this.factory != null;
			this.explorerTabs.Enabled = hasGame;
			// Only drop-down items with a null Tag follow hasGame. The tagged items stay usable
			// with no game open: New, Open, Exit and the Window menu's entries.
			foreach (ToolStripMenuItem menu in ((MenuStrip)this.MainMenuStrip).Items)
				foreach (ToolStripItem item in menu.DropDownItems)
					if (item.Tag == null)
						item.Enabled = hasGame;
			// Every page is cleared even when no game is set, so no rows or nodes of an earlier
			// game remain.
			this.mapTree.Nodes.Clear();
			this.explorerTree.Nodes.Clear();
			foreach (ListView list in new ListView[] { characterList, itemList, magicList, equipmentPointList })
				list.Items.Clear();
			UpdateUndoMenus();
			if (!hasGame)
			{
				this.Text = "Zalletix";
				return;
			}

			Game game = this.factory.CurrentGame;
			this.Text = "Zalletix - " + game.Name;
			foreach (Map map in game.Maps)
				CommonEditHelper.MapToTreeView(this.mapTree, this.mapTree.Nodes, map);

			// EntityCreateCommand adds a new chip set under the node keyed by its localized name.
			TreeNode root = this.explorerTree.Nodes.Add(game.Name);
			string chipSets = StringResources.GetString("MapchipSet");
			TreeNode chipSetNode = root.Nodes.Add(chipSets, chipSets);
			// Each chip-set node carries its set in Tag. DeleteEntity relies on that Tag to tell
			// set nodes from the root and group nodes, which have no Tag.
			foreach (MapchipSet set in game.MapchipSets)
				chipSetNode.Nodes.Add(set.Name).Tag = set;
			root.ExpandAll();

			CharacterEditHelper.SetListViewHeader(this.characterList, game.GlossaryList);
			ShowNewCharacters();
			ItemEditHelper.SetListViewHeader(this.itemList, game.GlossaryList);
			foreach (Item item in game.Items)
				ItemEditHelper.SetInfoToListView(CommonListViewDesigner.AddItem(this.itemList, item.Name, item, ImageIndexes.Item), item);
			foreach (Magic magic in game.Magics)
				MagicEditHelper.SetInfoToListView(CommonListViewDesigner.AddItem(this.magicList, magic.Name, magic, ImageIndexes.Magic), magic);
			foreach (EquipmentPoint point in game.EquipmentPoints)
				CommonListViewDesigner.AddItem(this.equipmentPointList, point.Name, point, ImageIndexes.EquipmentPoint);
		}

		/// <summary>
		/// Adds a row for each character the list does not show yet; the rows there stay, since
		/// the commands in the history hold them.
		/// </summary>
		private void ShowNewCharacters()
		{
			// GetItem finds a row by its entity, so a repeat call adds only the characters added
			// since, such as imported ones.
			foreach (Character chara in this.factory.CurrentGame.Characters)
				if (CommonListViewDesigner.GetItem(this.characterList, chara) == null)
					CharacterEditHelper.SetStatusToListView(CommonListViewDesigner.AddItem(this.characterList, chara.Name, chara, ImageIndexes.Character), chara);
		}

		/// <summary>
		/// Shows the entity's name again in its explorer node and list rows, and a character's
		/// level and status in its row as the list is filled.
		/// </summary>
		private void ShowName(BaseEntity entity, TreeNode node)
		{
			// The node is null when the editor was opened from a list row.
			if (node != null)
				node.Text = entity.Name;
			// The entity's kind is not known here, so each list is searched, and a list with no
			// row for the entity is skipped.
			foreach (ListView list in new ListView[] { characterList, itemList, magicList, equipmentPointList })
			{
				ListViewItem row = CommonListViewDesigner.GetItem(list, entity);
				if (row == null)
					continue;
				row.Text = entity.Name;
				if (entity is Character)
					CharacterEditHelper.SetStatusToListView(row, (Character)entity);
			}
		}

		private void UpdateUndoMenus()
		{
			// Called after every send, undo, redo and view rebuild, so the two menu items follow
			// the current history.
			this.undoMenu.Enabled = this.dispatcher.HasUndoCommand();
			this.redoMenu.Enabled = this.dispatcher.HasRedoCommand();
		}

		#endregion

		#region コマンド

		public void Send(Command command)
		{
			// ProcessCommands is called straight after SendCommand, and the menus are refreshed
			// only after both calls.
			this.dispatcher.SendCommand(command);
			this.dispatcher.ProcessCommands();
			UpdateUndoMenus();
		}

		public void Undo()
		{
			this.dispatcher.Undo();
			UpdateUndoMenus();
		}

		public void Redo()
		{
			this.dispatcher.Redo();
			UpdateUndoMenus();
		}

		/// <summary>
		/// Creates an entity of the kind on the explorer's current page.
		/// </summary>
		public void CreateEntity()
		{
			// AddPage gives each tab page exactly one control, so Controls[0] identifies which
			// explorer page is showing.
			Control page = this.explorerTabs.SelectedTab.Controls[0];
			if (page == this.mapTree)
			{
				TreeNode selected = this.mapTree.SelectedNode;
				Game game = this.factory.CurrentGame;
				// With nothing selected, the new map joins the game's top-level list. Otherwise it
				// joins the selected map's ChildMaps, and the cast expects that node's Tag to be a
				// Map.
				Send(new MapCreateCommand(this.factory, this.mapTree, selected, selected == null ? game.Maps : ((Map)selected.Tag).ChildMaps));
			}
			else if (page == this.explorerTree)
				Send(new EntityCreateCommand("MapchipSet", this.factory, this.explorerTree));
			else if (page == this.characterList)
				Send(new CharacterCreateCommand(this.factory, this.characterList));
			else if (page == this.itemList)
				Send(new ItemCreateCommand(this.factory, this.itemList));
			else if (page == this.magicList)
				Send(new MagicCreateCommand(this.factory, this.magicList));
			else if (page == this.equipmentPointList)
				Send(new EquipmentPointCreateCommand(this.factory, this.equipmentPointList));
		}

		/// <summary>
		/// Deletes the selected entity of the explorer's current page.
		/// </summary>
		public void DeleteEntity()
		{
			Control page = this.explorerTabs.SelectedTab.Controls[0];
			// The tree pages need a selected node to delete. The list pages pass the list itself
			// and leave the selected row to the command.
			if (page == this.mapTree && this.mapTree.SelectedNode != null)
			{
				// A child map leaves its parent map; a top level map leaves the game.
				if (this.mapTree.SelectedNode.Parent != null)
					Send(new MapDeleteCommand(this.factory.CurrentGame, this.mapTree, this.mapTree.SelectedNode));
				else
					Send(new EntityDeleteCommand(this.factory, this.mapTree.SelectedNode));
			}
			else if (page == this.explorerTree && this.explorerTree.SelectedNode != null && this.explorerTree.SelectedNode.Tag is MapchipSet)
				Send(new EntityDeleteCommand(this.factory, this.explorerTree.SelectedNode));
			else if (page == this.characterList)
				Send(new CharacterDeleteCommand(this.factory, this.characterList));
			else if (page == this.itemList)
				Send(new ItemDeleteCommand(this.factory, this.itemList));
			else if (page == this.magicList)
				Send(new MagicDeleteCommand(this.factory, this.magicList));
			else if (page == this.equipmentPointList)
				Send(new EquipmentPointDeleteCommand(this.factory, this.equipmentPointList));
		}

		/// <summary>
		/// Moves a map, top level or child, under another map (dragging it onto that map), but not
		/// under itself or a map that lies under it.
		/// </summary>
		public void MoveMap(TreeNode source, TreeNode target)
		{
			// Walks up from the target to the root. Dropping map A onto its grandchild C reaches A
			// through C's parents and returns without moving, and dropping A onto itself returns
			// at the first step.
			for (TreeNode node = target; node != null; node = node.Parent)
				if (node == source)
					return;
			Send(new MapMoveCommand(this.factory.CurrentGame, this.mapTree, source, target));
		}

		#endregion

		#region エディタ

		/// <summary>
		/// Opens the entity's editor as a document, or brings it forward when it is open.
		/// </summary>
		public Form OpenEditor(BaseEntity entity, TreeNode node)
		{
			// An entity that already has an editor gets that editor activated and returned instead
			// of a second one.
			foreach (EditedEntity open in this.editedEntities)
				if (open.Editable == entity && open.Editor != null)
				{
					open.Editor.Activate();
					return open.Editor;
				}
			// Editor starts null and is set once LoadEditor has made the form.
			EditedEntity edited = new EditedEntity(this.editedEntities, entity, null, node);
			Form editor = new ExploreHelper().LoadEditor(edited, this.factory, this.dispatcher);
			edited.Editor = editor;
			this.editedEntities.Add(edited);
			// On close the entry leaves the list, and the possibly renamed entity's name is
			// written back to its node and rows.
			editor.FormClosed += delegate
			{
				this.editedEntities.Remove(edited);
				ShowName(entity, node);
			};
			// A DockContent opens as a document in the panel. Any other form runs modally, so
			// OpenEditor returns only after that form closes.
			DockContent content = editor as DockContent;
			if (content != null)
				DockTheme.ShowDocument(content, this.dockPanel);
			else
				editor.ShowDialog(this);
			return editor;
		}

		private void OpenSelectedEntity(object sender, EventArgs e)
		{
			TreeView tree = sender as TreeView;
			// Only a node whose Tag is a BaseEntity opens an editor, so a double-click on the root
			// or a group node does nothing.
			if (tree != null && tree.SelectedNode != null && tree.SelectedNode.Tag is BaseEntity)
				OpenEditor((BaseEntity)tree.SelectedNode.Tag, tree.SelectedNode);
			ListView list = sender as ListView;
			if (list != null && list.SelectedItems.Count > 0)
				OpenEditor((BaseEntity)list.SelectedItems[0].Tag, null);
		}

		public TestPlayWindow TestPlay()
		{
			// Test play receives the game as it is being edited; nothing is saved first.
			TestPlayWindow window = new TestPlayWindow(this.factory.CurrentGame);
			window.Show(this.dockPanel, DockState.Document);
			return window;
		}

		#endregion

		#region メニュー

		private void newGameMenu_Click(object sender, EventArgs e)
		{
			ConfigGameNameDialog dialog = new ConfigGameNameDialog();
			dialog.ShowDialog(this);
			// An empty GameName creates no game.
			if (dialog.GameName != "")
				NewGame(dialog.GameName);
			dialog.Dispose();
		}

		private void openGameMenu_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Zalletix Game (Game.dat)|Game.dat";
			dialog.InitialDirectory = Folders.ApplicationDirectory;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				OpenGame(dialog.FileName);
			dialog.Dispose();
		}

		/// <summary>
		/// Shows a game dialog; the explorer is not rebuilt, since the commands in the history hold
		/// its nodes and rows.
		/// </summary>
		private void ShowDialog(Form dialog)
		{
			// The dialog edits the game in place. Afterwards the title picks up a renamed game,
			// and characters added meanwhile get rows.
			dialog.ShowDialog(this);
			dialog.Dispose();
			this.Text = "Zalletix - " + this.factory.CurrentGame.Name;
			ShowNewCharacters();
		}

		/// <summary>
		/// Returns the menu so that the Window menu can be filled later, each time it opens.
		/// </summary>
		private ToolStripMenuItem AddMenu(MenuStrip menuStrip, string text, params ToolStripItem[] items)
		{
			ToolStripMenuItem menu = new ToolStripMenuItem(text);
			menu.DropDownItems.AddRange(items);
			menuStrip.Items.Add(menu);
			return menu;
		}

		private static ToolStripMenuItem MenuItem(string text, Keys keys, EventHandler click)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
			item.ShortcutKeys = keys;
			return item;
		}

		#endregion

		private ListView CreateList()
		{
			ListView list = new ListView();
			list.View = View.Details;
			list.FullRowSelect = true;
			list.MultiSelect = false;
			list.HideSelection = false;
			list.Columns.Add("", 200);
			// All four lists open the selected row's editor on a double-click.
			list.DoubleClick += new EventHandler(OpenSelectedEntity);
			return list;
		}

		private void AddPage(string text, Control control)
		{
			TabPage page = new TabPage(text);
			// The control fills its page and is the page's only control, which CreateEntity and
			// DeleteEntity rely on.
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
			this.explorerTabs.TabPages.Add(page);
		}

		/// <summary>
		/// The filling dock panel is added before the docked explorer tabs and menu, so those claim
		/// their edges first. A drop on the map tree's empty area moves nothing. The Window menu is
		/// rebuilt each time it opens, with tagged entries. Closing the window releases the
		/// rendering module that the constructor set up.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.dockPanel = new DockPanel();
			this.dockPanel.Dock = DockStyle.Fill;
			this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
			this.dockPanel.Theme = new DockTheme();

			this.mapTree = new TreeView();
			this.mapTree.HideSelection = false;
			this.mapTree.AllowDrop = true;
			this.mapTree.DoubleClick += new EventHandler(OpenSelectedEntity);
			// A click on the tree's empty area clears the selection, so that 作成 makes a top level map.
			this.mapTree.MouseDown += delegate(object sender, MouseEventArgs e) { if (this.mapTree.GetNodeAt(e.Location) == null) this.mapTree.SelectedNode = null; };
			this.mapTree.ItemDrag += delegate(object sender, ItemDragEventArgs e) { this.mapTree.DoDragDrop(e.Item, DragDropEffects.Move); };
			this.mapTree.DragEnter += delegate(object sender, DragEventArgs e) { e.Effect = DragDropEffects.Move; };
			this.mapTree.DragDrop += delegate(object sender, DragEventArgs e)
			{
				TreeNode target = this.mapTree.GetNodeAt(this.mapTree.PointToClient(new Point(e.X, e.Y)));
				if (target != null)
					MoveMap((TreeNode)e.Data.GetData(typeof(TreeNode)), target);
			};
			this.explorerTree = new TreeView();
			this.explorerTree.HideSelection = false;
			this.explorerTree.DoubleClick += new EventHandler(OpenSelectedEntity);
			this.characterList = CreateList();
			this.itemList = CreateList();
			this.magicList = CreateList();
			this.equipmentPointList = CreateList();

			this.explorerTabs = new TabControl();
			this.explorerTabs.Dock = DockStyle.Left;
			this.explorerTabs.Width = 280;
			AddPage(StringResources.GetString("Map"), this.mapTree);
			AddPage(StringResources.GetString("MapchipSet"), this.explorerTree);
			AddPage(StringResources.GetString("Character"), this.characterList);
			AddPage(StringResources.GetString("Item"), this.itemList);
			AddPage(StringResources.GetString("Magic"), this.magicList);
			AddPage(StringResources.GetString("EquipmentPoint"), this.equipmentPointList);

			MenuStrip menuStrip = new MenuStrip();
			this.MainMenuStrip = menuStrip;
			ToolStripMenuItem newGame = MenuItem("新しいゲーム(&N)...", Keys.Control | Keys.N, newGameMenu_Click);
			ToolStripMenuItem openGame = MenuItem("ゲームを開く(&O)...", Keys.Control | Keys.O, openGameMenu_Click);
			ToolStripMenuItem exit = MenuItem("終了(&X)", Keys.None, delegate { this.Close(); });
			// Tagged items stay enabled while no game is open.
			newGame.Tag = openGame.Tag = exit.Tag = true;
			AddMenu(menuStrip, "ファイル(&F)", newGame, openGame,
				MenuItem("ゲームを保存(&S)", Keys.Control | Keys.S, delegate { SaveGame(); }),
				new ToolStripSeparator(), exit);
			this.undoMenu = MenuItem("元に戻す(&U)", Keys.Control | Keys.Z, delegate { Undo(); });
			this.redoMenu = MenuItem("やり直し(&R)", Keys.Control | Keys.Y, delegate { Redo(); });
			AddMenu(menuStrip, "編集(&E)", this.undoMenu, this.redoMenu, new ToolStripSeparator(),
				MenuItem("作成(&C)", Keys.Control | Keys.Insert, delegate { CreateEntity(); }),
				MenuItem("削除(&D)", Keys.Control | Keys.Delete, delegate { DeleteEntity(); }));
			AddMenu(menuStrip, "ゲーム(&G)",
				MenuItem("ゲームの設定(&C)...", Keys.None, delegate { ShowDialog(new GameConfigurationWindow(this.factory)); }),
				MenuItem("キャラクターのインポート(&I)...", Keys.None, delegate { ShowDialog(new ImportDialog(this.factory)); }),
				MenuItem("装備と習得(&E)...", Keys.None, delegate { ShowDialog(new EquipLearningEditor()); }),
				new ToolStripSeparator(),
				MenuItem("テストプレイ(&T)", Keys.F5, delegate { TestPlay(); }));
			AddMenu(menuStrip, "ツール(&T)",
				MenuItem("Zalletix Labo(&L)", Keys.None, delegate { new ZalletixLaboDialog().Show(this.dockPanel); }));
			// The dock panel draws no document tabs here, so the open documents are chosen here.
			ToolStripMenuItem windowMenu = AddMenu(menuStrip, "ウィンドウ(&W)");
			windowMenu.DropDownOpening += delegate
			{
				windowMenu.DropDownItems.Clear();
				foreach (IDockContent document in this.dockPanel.Documents)
				{
					DockContent content = (DockContent)document;
					windowMenu.DropDownItems.Add(content.TabText, null, delegate { content.Activate(); }).Tag = true;
				}
			};

			this.ClientSize = new Size(1100, 720);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.explorerTabs);
			this.Controls.Add(menuStrip);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormClosed += delegate { GameRenderingInitializer.GetInstance().Release(); };
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
