/*
 * Hosts a docked editor for one game map: it draws the map and a chip palette through two renderer
 * objects and writes the chosen chip onto the selected layer with a pen or a flood fill. Events
 * are placed, opened or removed by double clicks in event mode. The constructor takes the map from
 * the edited entity, builds both renderers on the designer's panels, and tags the toolbar buttons
 * with enum values so each shared click handler reads its choice from Tag. Mode, pen type, chip
 * cursor, chip set and layer are fields that all handlers share. Map edits become PsetCommand
 * objects that a private Dispatcher sends and processes at once.
 */
namespace Zalletix.GUI.Editor.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;
    using Zalletix.Model;
    using Zalletix.Model.Enums;
    using Zalletix.Model.Maps;
    using Zalletix.Model.Events;
    using Zalletix.GameRendering;
    using Zalletix.GUI.Editor.Dialogs.Dialogs;
    using Zalletix.GUI.Helpers;
    using Zalletix.Framework.Commands;
    using Zalletix.API.Realizations.UI.Renderers;
    using Zalletix.GUI.Commands.MapEditor;
    using Zalletix.Framework.Logging;

    /// <summary>
    /// マップ編集ダイアログクラス。
    /// </summary>
    public class MapEditor : DockContent
    {
        #region Constructor

        /// <summary>
        /// マップ エディタのインスタンスを初期化し、指定した
        /// 編集対象データを内部で保持します。
        /// </summary>
        /// <param name="editedEntity">編集対象オブジェクト</param>
        /// <param name="editingModelFactory">編集コマンドを生成するファクトリオブジェクト</param>
        /// <param name="dispatcher">ディスパッチャオブジェクト</param>
        public MapEditor(Model.EditedEntity editedEntity, EditingModelFactory editingModelFactory, Dispatcher dispatcher)
        {
            // Every control field is created here, so this must run before any line below touches
            // a control.
            InitializeComponent();
            // Under Mono, a tool strip in a side panel lays out horizontally, and text turned on
            // its side is measured as if it were level: the strip stacks its items, text level.
            this.mapEditTool.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            foreach (ToolStripItem item in this.mapEditTool.Items)
                item.TextDirection = ToolStripTextDirection.Horizontal;
            try
            {
                // The factory and manager come from one shared initializer, so the render and
                // scene views of any earlier editor are deleted before this editor creates its
                // own.
                GameRenderingInitializer initializer =
                    GameRenderingInitializer.GetInstance();
                this.gameRenderingFactory = initializer.Factory;
                this.gameRenderingManager = initializer.Manager;

                this.gameRenderingManager.DeleteAllRenderView();
                this.gameRenderingManager.DeleteAllSceneView();
                // Forces a collection right after the old views are dropped, before new renderers
                // are allocated.
                GC.Collect();

                // Edits go through this editor's own dispatcher. Each command is sent and then
                // processed straight away.
                this.mapDispatcher = new Dispatcher();
                this.game = editingModelFactory.CurrentGame;
                this.editingModelFactory = editingModelFactory;
                // If Editable is not a Map, map is null and the next line throws; the catch logs
                // that and rethrows it.
                this.map = editedEntity.Editable as Map;

                // Layer 1 is the starting layer, matching the list row selected at the end of the
                // constructor, so the map needs at least two layers.
                this.currentLayer = this.map.Layers[1];

                // Finds the game's chip set whose ID equals the map's first set. If none matches,
                // mapchip is left unset, but clicking chip button 1 below assigns it from that
                // button's Tag anyway.
                foreach (MapchipSet mapchip in this.game.MapchipSets)
                {
                    if (mapchip.ID == this.map.MapchipSets[0].ID)
                    {
                        this.mapchip = mapchip;
                        break;
                    }
                }

                // GUI部品と関連付けます。

                this.mapRenderer = new FieldRenderer(this.game, this.map, mapPanel, miniMapPanel);
                // The palette renderer is bound to mapchipPanel here. SetChipSet is called later,
                // when a chip button is clicked.
                this.mapchipSetRenderer = new MapchipRenderer(this.game);
                this.mapchipSetRenderer.SetTarget(this.mapchipPanel);

                // ここにタグの設定を書く
                mapModeButton.Tag = MapEditModeTypes.Map;
                eventModeButton.Tag = MapEditModeTypes.Event;
                linkModeButton.Tag = MapEditModeTypes.Link;
                collisionModeButton.Tag = MapEditModeTypes.Collision;
                rideModeButton.Tag = MapEditModeTypes.Ride;
                encountModeButton.Tag = MapEditModeTypes.Encount;

                penToolButton.Tag = MapEditorPenToolTypes.Pen;
                fillToolButton.Tag = MapEditorPenToolTypes.Fill;
                rectToolButton.Tag = MapEditorPenToolTypes.Rect;
                circleToolButton.Tag = MapEditorPenToolTypes.Circle;
                regionToolButton.Tag = MapEditorPenToolTypes.Region;

                // Requires map.MapchipSets to hold at least five sets; with fewer, the indexing
                // throws and the constructor's catch rethrows.
                SetChipButtonTags();

                // The palette sheet is 32 rows of 32 px, so 1024 px tall. The scroll range covers
                // what lies below the panel: a 352 px panel gives a maximum of 672.
                this.mapchipScrollBar.Maximum = 1024 - this.mapchipPanel.Height;

                // Also sets the field renderer's position and draws it, so the field renderer must
                // exist before this call.
                ResizeMapScrollBar();

                // Simulates a click on chip 1: it checks that button alone and loads its set into
                // the palette. The handler never reads e, so null is fine.
                selectChipButton_Click(this.selectChip1Button, null);
                CommonListViewDesigner.AddAllItems(layerList, this.map.Layers, -1);
                // Clearing before adding index 1 leaves exactly one layer row selected, the same
                // layer assigned to currentLayer above.
                this.layerList.SelectedIndices.Clear();
                this.layerList.SelectedIndices.Add(1);
            }
            catch (Exception exce)
            {
                // A failure during setup is logged and passed on, so that no editor opens with
                // some fields still null.
                Logger.Fatal(exce);
                // A bare throw rethrows with the original stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// True under Mono, whose Windows Forms lays out the rows and the chip strip unlike .NET's.
        /// </summary>
        private static readonly bool onMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// When the form scales for its font, .NET's TableLayoutPanel scales its absolute rows with
        /// the controls in them, and Mono's keeps them: under Mono the rows are scaled here, or
        /// the layer list is cut by the editor's bottom edge.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Base scaling runs first. The extra step then multiplies only the Absolute rows: a
            // factor of 1.25 turns the 130 px row into 162.5 and the 40 px row into 50, while the
            // Percent row takes the rest.
            base.ScaleControl(factor, specified);
            if (onMono)
                foreach (RowStyle row in this.layoutEditorPanel.RowStyles)
                    if (row.SizeType == SizeType.Absolute)
                        row.Height *= factor.Height;
        }

        /// <summary>
        /// Under Mono the chip strip's text is wider than its 42 px チップ１ and than the strip, and
        /// buttons that its ▼ list placed while the strip was narrower keep those bounds. チップ１
        /// takes its text's width, which lays the strip out again: each button is on it or in ▼.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The Load event is raised first; switching AutoSize on afterwards makes the strip lay
            // out again at the measured text width.
            base.OnLoad(e);
            if (onMono)
                this.selectChip1Button.AutoSize = true;
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// パレットにマップチップセットをセットし、描画します。
        /// </summary>
        /// <param name="mapchip">セットするマップチップセット</param>
        private void SetMapchip(MapchipSet mapchip)
        {
            // The set is loaded before rendering; rendering alone would still show the previous
            // set.
            this.mapchipSetRenderer.SetChipSet(mapchip);
            this.mapchipSetRenderer.Render(this.mapchipPanel);
        }

        /// <summary>
        /// Ties chip buttons 1 to 5 to map.MapchipSets[0] to [4], so a click on a button loads the
        /// set at the same index. It runs again after the config dialog because the map's sets may
        /// change there.
        /// </summary>
        private void SetChipButtonTags()
        {
            selectChip1Button.Tag = this.map.MapchipSets[0];
            selectChip2Button.Tag = this.map.MapchipSets[1];
            selectChip3Button.Tag = this.map.MapchipSets[2];
            selectChip4Button.Tag = this.map.MapchipSets[3];
            selectChip5Button.Tag = this.map.MapchipSets[4];
        }

        /// <summary>
        /// パレットのマップチップを変更します。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void selectChipButton_Click(object sender, EventArgs e)
        {
            // A sender that is not a ToolStripButton is ignored. Unchecking all five buttons and
            // then checking the sender makes them act as radio buttons.
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                this.selectChip1Button.Checked = false;
                this.selectChip2Button.Checked = false;
                this.selectChip3Button.Checked = false;
                this.selectChip4Button.Checked = false;
                this.selectChip5Button.Checked = false;
                button.Checked = true;
                // A button whose Tag is not a MapchipSet still becomes checked, but the palette
                // and the current set stay unchanged.
                if (button.Tag is MapchipSet)
                {
                    this.mapchip = (MapchipSet)button.Tag;
                    this.SetMapchip(this.mapchip);
                }
            }
        }

        /// <summary>
        /// 操作モードをペンへ変更します。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void penToolButton_Click(object sender, EventArgs e)
        {
            // Shared by all five pen buttons. Rect, Circle and Region are disabled in the
            // designer, so only Pen and Fill can be chosen by clicking.
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                this.penToolButton.Checked = false;
                this.fillToolButton.Checked = false;
                this.rectToolButton.Checked = false;
                this.circleToolButton.Checked = false;
                this.regionToolButton.Checked = false;
                button.Checked = true;
                if (button.Tag is MapEditorPenToolTypes)
                {
                    this.penType = (MapEditorPenToolTypes)button.Tag;
                }
            }
        }

        /// <summary>
        /// 操作モードを変更します。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapModeButton_Click(object sender, EventArgs e)
        {
            // Shared by all six mode buttons; link and ride are disabled in the designer.
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                this.mapModeButton.Checked = false;
                this.eventModeButton.Checked = false;
                this.linkModeButton.Checked = false;
                this.collisionModeButton.Checked = false;
                this.rideModeButton.Checked = false;
                this.encountModeButton.Checked = false;
                button.Checked = true;
                
                if (button.Tag is MapEditModeTypes)
                {
                    this.editMode = (MapEditModeTypes)button.Tag;
                    // The field renderer is told the mode before both views are redrawn, so the
                    // map shows the layer that belongs to the chosen mode.
                    this.mapRenderer.AttributeType = this.editMode;
                    this.mapRenderer.Render();
                    this.mapchipSetRenderer.Render(this.mapchipPanel);
                }
            }
        }

        /// <summary>
        /// ダイアログを閉じます。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // OK and Cancel both just close the form. Cancel also carries DialogResult.Cancel and
            // is the form's CancelButton, so Esc reaches it.
            this.Close();
        }

        /// <summary>
        /// キャンセルします。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// ダイアログが描画されるときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MapEditor_Paint(object sender, PaintEventArgs e)
        {
            // Any error while painting is logged and swallowed, so a failing renderer does not
            // break the paint loop.
            try
            {
                this.mapRenderer.Render();
                this.mapchipSetRenderer.Render(this.mapchipPanel);
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// マップ設定ボタンがクリックされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void configChipButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Modal: the code below runs only after the dialog closes, and the dialog is
                // disposed right after.
                MapConfigDialog mapconfig = new MapConfigDialog(this.map, this.game.MapchipSets);
                mapconfig.ShowDialog();
                mapconfig.Dispose();
                mapconfig = null;
                // The dialog may change the map size and chip sets. Both renderers are therefore
                // rebuilt against the resized map, the field renderer takes the current layer and
                // mode as the one it replaces had them, and the scroll bars are recomputed. The chip
                // buttons take the map's sets, and chip set 1 is selected again because the new
                // palette renderer starts empty.
                this.map.UpdateSize();
                // The old field renderer is cleaned up before its replacement is bound to the same
                // two panels.
                this.mapRenderer.CleanUp();

                this.mapRenderer = new FieldRenderer(this.game, this.map, mapPanel, miniMapPanel);
                this.mapRenderer.SetLayer(this.currentLayer);
                this.mapRenderer.AttributeType = this.editMode;
                ResizeMapScrollBar();

                this.mapchipSetRenderer.CleanUp();
                this.mapchipSetRenderer = new MapchipRenderer(this.game);
                this.mapchipSetRenderer.SetTarget(this.mapchipPanel);
                // The new palette shows the part that the scroll bar stands at.
                this.mapchipSetRenderer.SetPosition(0, this.mapchipScrollBar.Value);
                SetChipButtonTags();
                this.selectChipButton_Click(this.selectChip1Button, new EventArgs());
                // Invalidate raises MapEditor_Paint, which draws the rebuilt map and palette.
                this.Invalidate();
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// マップチップパレットが描画されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapchipPalettePanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Draws again at the renderer's current scroll position and cursor.
                this.mapchipSetRenderer.Render(this.mapchipPanel);
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// ミニマップパネルが描画されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void miniMapPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The minimap is drawn separately from the main map view.
                this.mapRenderer.RenderMiniMap(this.miniMapPanel);
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// マッププレビューパネルが描画されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Redraws only the main map view.
                this.mapRenderer.RenderMap(this.mapPanel);
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// マップチップパレットがクリックされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapchipPalettePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Also wired to MouseMove, so dragging with the left button moves the cursor across
            // chips. Chips are picked only in Map mode.
            try
            {
                if (this.editMode == MapEditModeTypes.Map)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Panel pixels become palette cells, and the scroll offset is added to Y.
                        // For example, a press at (100, 50) with the scroll bar at 64 gives x = 3
                        // and y = 114 / 32 = 3.
                        int x = e.X / 32;
                        int y = (e.Y + this.mapchipScrollBar.Value) / 32;
                        // Clamped to the 8 by 32 chip sheet. Integer division truncates toward
                        // zero, so small negative offsets already give 0 and the Max call handles
                        // the rest.
                        x = Math.Max(0, x);
                        x = Math.Min(7, x);
                        y = Math.Max(0, y);
                        y = Math.Min(31, y);
                        // The cell is stored for the pen and fill commands, while the renderer
                        // gets the cursor in sheet pixels: cell (3, 3) becomes (96, 96).
                        this.chipCursorPosition = new Point(x, y);
                        this.mapchipSetRenderer.SetCursor(new Point(x * 32, y * 32));
                        this.mapchipSetRenderer.Render(this.mapchipPanel);
                    }
                }
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// マップチップパレットのスクロールバーがスクロールされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapchipScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // The new offset comes from e.NewValue, because during Scroll the bar's Value
                // still holds the old position.
                this.mapchipSetRenderer.SetPosition(0, e.NewValue);
                this.mapchipScrollBar.Maximum = 1024 - this.mapchipPanel.Height;
                this.mapchipSetRenderer.Render(this.mapchipPanel);
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// Holds the cell where a rectangle drag began, or null while there is none. Releasing the
        /// left button on the map clears it.
        /// </summary>
        private Nullable<Point> oldPoint = new Point(0, 0);
        /// <summary>
        /// Holds the last minimap mouse point during a drag. (0, 0) stands for "no drag", so a
        /// press exactly at the panel's origin starts none.
        /// </summary>
        private Point oldMinimapPoint = new Point(0, 0);

        /// <summary>
        /// マッププレビューパネルがクリックされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Also wired to MouseMove, so holding the left button paints cell after cell. Pixels
            // plus the scroll offset give the cell: X = 70 with the bar at 96 gives 166 / 32 = 5.
            int grid_x = (e.X + this.mapHScrollBar.Value) / 32;
            int grid_y = (e.Y + this.mapVScrollBar.Value) / 32;

            this.Text = "マップエディタ" + this.map.Name + "(" + grid_x + ", " + grid_y + ")";

            if (this.editMode == MapEditModeTypes.Map)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Captured once, so the whole command targets the layer that was selected at
                    // the moment of the press.
                    Maplayer changableLayer = this.currentLayer;
                    if (this.penType == MapEditorPenToolTypes.Pen)
                    {
                        // Cells outside the map are skipped, for example past the map's edge or at
                        // a negative offset.
                        if (this.map.Contains(new Point(grid_x, grid_y)))
                        {
                            // The chip set is stored as its index in the map's list. A set that is
                            // not in the list gives -1.
                            int mapchipsetId = this.map.MapchipSets.IndexOf(this.mapchip);
                            this.mapDispatcher.SendCommand(
                                new PsetCommand(this.mapRenderer, this.map, grid_x, grid_y,
                                new MapchipPosition(mapchipsetId, this.chipCursorPosition.X, this.chipCursorPosition.Y, -1), changableLayer));
                            // Processing right after sending makes the change show before the next
                            // mouse event arrives.
                            this.mapDispatcher.ProcessCommands();
                        }
                    }
                    else if (this.penType == MapEditorPenToolTypes.Fill)
                    {
                        if (this.map.Contains(new Point(grid_x, grid_y)))
                        {
                            int mapchipsetId = this.map.MapchipSets.IndexOf(this.mapchip);
                            MapchipPosition position = new MapchipPosition(mapchipsetId, this.chipCursorPosition.X, this.chipCursorPosition.Y, -1);

                            // Breadth-first fill over the four neighbours of each cell. A
                            // neighbour joins when it lies inside the map, holds a chip equal to
                            // the clicked one (by MapchipPosition.Equals) and is not yet listed.
                            // Clicking (1,0) in a row A A B adds (0,0) and skips (2,0). Filling
                            // with the chip already there still walks the whole region and sends a
                            // command.
                            Queue<Point> queue = new Queue<Point>();
                            List<Point> list = new List<Point>();
                            // This maps every filled cell to the new chip. The command receives the
                            // cells and their target chips together as one undoable step.
                            Dictionary<Point, MapchipPosition> positions = new Dictionary<Point, MapchipPosition>();
                            
                            // The clicked cell's chip is read before anything changes, so every
                            // neighbour is compared against the original content.
                            MapchipPosition clickedChip = changableLayer[grid_x, grid_y];
                            Point point = new Point(grid_x, grid_y);

                            // The start cell is listed before the loop. The list check then keeps
                            // each cell from being queued twice, and positions.Add never meets a
                            // duplicate key, which would throw.
                            list.Add(point);
                            positions.Add(point, position);
                            queue.Enqueue(point);

                            while (queue.Count > 0)
                            {
                                point = queue.Dequeue();
                                Point next = point;
                                
                                // The right, left, lower and upper neighbours follow in that
                                // order. Each has the same test, so a change to one must be made
                                // to all four.
                                next = new Point(point.X + 1, point.Y);

                                if (this.map.Contains(next))
                                {
                                    MapchipPosition nextChip = changableLayer[next.X, next.Y];

                                    if (nextChip.Equals(clickedChip) && !list.Contains(next))
                                    {
                                        list.Add(next);
                                        positions.Add(next, position);
                                        queue.Enqueue(next);
                                    }
                                }

                                next = new Point(point.X - 1, point.Y);

                                if (this.map.Contains(next))
                                {
                                    MapchipPosition nextChip = changableLayer[next.X, next.Y];

                                    if (nextChip.Equals(clickedChip) && !list.Contains(next))
                                    {
                                        list.Add(next);
                                        positions.Add(next, position);
                                        queue.Enqueue(next);
                                    }
                                }

                                next = new Point(point.X, point.Y + 1);

                                if (this.map.Contains(next))
                                {
                                    MapchipPosition nextChip = changableLayer[next.X, next.Y];

                                    if (nextChip.Equals(clickedChip) && !list.Contains(next))
                                    {
                                        list.Add(next);
                                        positions.Add(next, position);
                                        queue.Enqueue(next);
                                    }
                                }

                                next = new Point(point.X, point.Y - 1);

                                if (this.map.Contains(next))
                                {
                                    MapchipPosition nextChip = changableLayer[next.X, next.Y];

                                    if (nextChip.Equals(clickedChip) && !list.Contains(next))
                                    {
                                        list.Add(next);
                                        positions.Add(next, position);
                                        queue.Enqueue(next);
                                    }
                                }
                            }
                            
                            // The whole region goes to the layer as one command rather than one
                            // command per cell.
                            this.mapDispatcher.SendCommand(
                                new PsetCommand(this.mapRenderer, this.map, list, positions, changableLayer));
                            this.mapDispatcher.ProcessCommands();
                        }
                    }
                    else if (this.penType == MapEditorPenToolTypes.Rect)
                    {
                        // Because MouseMove also calls this handler, the HasValue check keeps the
                        // first cell of the drag. Nothing is drawn in this branch.
                        if (this.map.Contains(new Point(grid_x, grid_y)) && !this.oldPoint.HasValue)
                        {
                            this.oldPoint = new Point(grid_x, grid_y);
                        }
                    }
                    else if (this.penType == MapEditorPenToolTypes.Circle)
                    {
                    }
                    else if (this.penType == MapEditorPenToolTypes.Region)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// プレビューパネルのマウスボタンが離されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only the left button ends a rectangle drag; other buttons leave oldPoint as it
                // is.
                this.oldPoint = null;
            }
        }

        /// <summary>
        /// マッププレビューパネルの水平スクロールバーが移動されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapHScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The moved axis takes e.NewValue, because Value has not been updated yet during
            // Scroll; the other axis takes the bar's current Value.
            this.mapRenderer.Position = new Point(e.NewValue, this.mapVScrollBar.Value);
            this.mapRenderer.Render();
        }

        /// <summary>
        /// マッププレビューパネルの垂直スクロールバーが移動されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapVScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.mapRenderer.Position = new Point(this.mapHScrollBar.Value, e.NewValue);
            this.mapRenderer.Render();
        }

        /// <summary>
        /// ダイアログのサイズが変更されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MapEditor_SizeChanged(object sender, EventArgs e)
        {
            // Both the map scroll ranges and the palette scroll range depend on control sizes, so
            // both are recomputed on every resize.
            ResizeMapScrollBar();
            this.mapchipScrollBar.Maximum = 1024 - this.mapchipPanel.Height;
        }

        /// <summary>
        /// スクロールバーのサイズを再計算します。
        /// </summary>
        private void ResizeMapScrollBar()
        {
            try
            {
                // Compares the map's pixel size with the scroll bar's length. A 10-cell map gives
                // 320 - 1 - 446 < 0, which disables the bar. A 20-cell map gives 193 and an
                // enabled bar with Maximum 640, LargeChange 446 and SmallChange 44.
                int width = this.map.Width * 32 - 1 - this.mapHScrollBar.Width;
                int height = this.map.Height * 32 - 1 - this.mapVScrollBar.Height;

                if (height <= 0)
                {
                    // When the map fits, the offset returns to 0 so the map draws from its edge.
                    this.mapVScrollBar.Value = 0;
                    this.mapVScrollBar.Enabled = false;
                }
                else
                {
                    this.mapVScrollBar.Enabled = true;
                    // Since LargeChange equals the bar's length, Windows Forms lets a user reach
                    // at most Maximum - LargeChange + 1, which is 195 for the 640 px example.
                    this.mapVScrollBar.Maximum = this.map.Height * 32;
                    this.mapVScrollBar.LargeChange = this.mapVScrollBar.Height;
                    this.mapVScrollBar.SmallChange = this.mapVScrollBar.LargeChange / 10;
                }

                if (width <= 0)
                {
                    this.mapHScrollBar.Value = 0;
                    this.mapHScrollBar.Enabled = false;
                }
                else
                {
                    this.mapHScrollBar.Enabled = true;
                    this.mapHScrollBar.Maximum = this.map.Width * 32;
                    this.mapHScrollBar.LargeChange = this.mapHScrollBar.Width;
                    this.mapHScrollBar.SmallChange = this.mapHScrollBar.LargeChange / 10;
                }
                
                // Reads the bar values after any reset above, so the view matches the bars.
                this.mapRenderer.Position = new Point(this.mapHScrollBar.Value, this.mapVScrollBar.Value);
                this.mapRenderer.Render();
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// マップエディタダイアログが閉じられたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">閉じる方法</param>
        private void MapEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The renderer is cleaned up and released when the form closes, and a collection
                // follows.
                this.mapRenderer.CleanUp();
                this.mapRenderer = null;
                GC.Collect();
            }
            catch (Exception exce)
            {
                Logger.Fatal(exce);
            }
        }

        /// <summary>
        /// ミニマップがクリックされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">マウスイベント引数</param>
        private void miniMapPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Records the press point as the start of a minimap drag.
                this.oldMinimapPoint = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// ミニマップがドラッグされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">マウスイベント引数</param>
        private void miniMapPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A drag starts only after a left press; the (0, 0) value set on release blocks
                // motion alone.
                if (this.oldMinimapPoint.X != 0 || this.oldMinimapPoint.Y != 0)
                {
                    // Scale is minimap pixels per map pixel, taking the smaller axis. With a 140
                    // by 140 panel and a 640 by 320 px map, width = 0.21875 and height = 0.4375,
                    // so min = 0.21875. A 7 px mouse move then becomes 32 map pixels, one cell.
                    float width = (float)this.miniMapPanel.Width / (float)(this.map.Width * 32);
                    float height = (float)this.miniMapPanel.Height / (float)(this.map.Height * 32);

                    float min = Math.Min(width, height);

                    float mini_x = e.X - this.oldMinimapPoint.X;
                    float mini_y = e.Y - this.oldMinimapPoint.Y;

                    mini_x /= min;
                    mini_y /= min;

                    // Caps a single step at the map's size in pixels. Negative steps are limited
                    // by the clamp further down.
                    mini_x = Math.Min(mini_x, this.map.Width * 32);
                    mini_y = Math.Min(mini_y, this.map.Height * 32);

                    int mapscroll_x = this.mapHScrollBar.Value + (int)mini_x;
                    int mapscroll_y = this.mapVScrollBar.Value + (int)mini_y;

                    // Keeps the new offsets within 0 and Maximum - LargeChange. Setting Value
                    // outside the bar's range would throw.
                    mapscroll_x = Math.Max(mapscroll_x, 0);
                    mapscroll_x = Math.Min(mapscroll_x, this.mapHScrollBar.Maximum - this.mapHScrollBar.LargeChange);
                    mapscroll_y = Math.Max(mapscroll_y, 0);
                    mapscroll_y = Math.Min(mapscroll_y, this.mapVScrollBar.Maximum - this.mapVScrollBar.LargeChange);

                    this.mapHScrollBar.Value = mapscroll_x;
                    this.mapVScrollBar.Value = mapscroll_y;

                    this.mapRenderer.Position = new Point(this.mapHScrollBar.Value, this.mapVScrollBar.Value);
                    this.mapRenderer.Render();

                    // The reference point moves with the mouse, so each move adds only the change
                    // since the last event.
                    this.oldMinimapPoint = new Point(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// ミニマップでマウスが離されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">マウスイベント引数</param>
        private void miniMapPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Restores the "no drag" value.
                this.oldMinimapPoint = new Point(0, 0);
            }
        }

        #endregion

        private void mapEditTool_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// プレビューパネルがダブルクリックされたときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void mapPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only event mode reacts to double clicks. The MouseDown events that come first do
            // nothing in this mode except update the title.
            if (this.editMode == MapEditModeTypes.Event)
            {
                Point grid = new Point((e.X + this.mapHScrollBar.Value) / 32, (e.Y + this.mapVScrollBar.Value) / 32);
                if (e.Button == MouseButtons.Left)
                {
                    if (this.map.Contains(grid))
                    {
                        // A double click on an empty cell creates an event there, adds it to the
                        // layer and marks it on the renderer before the editor opens, so the new
                        // event is kept even if the editor changes nothing.
                        Event @event = this.currentLayer.GetEvent(grid);
                        if (@event == null)
                        {
                            @event = this.editingModelFactory.CreateEvent(grid);
                            this.currentLayer.Events.Add(@event);
                            this.mapRenderer.PutEvent(grid);
                            this.mapRenderer.Render();
                        }
                        EventEditor eventEditor = new EventEditor(this.editingModelFactory, @event);
                        // Modal: the event editor works on the event object itself, and is
                        // disposed once it closes.
                        eventEditor.ShowDialog();
                        eventEditor.Dispose();
                        eventEditor = null;
                        return;
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    if (this.map.Contains(grid))
                    {
                        // A right double click removes the cell's event from the layer and from
                        // the renderer. An empty cell is ignored.
                        Event @event = this.currentLayer.GetEvent(grid);
                        if (@event != null)
                        {
                            this.currentLayer.Events.Remove(@event);
                            this.mapRenderer.PickEvent(grid);
                            this.mapRenderer.Render();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// レイヤーが変更したときのイベントハンドラ
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void layerList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Deselecting raises this handler too, with no selected rows; that case is
                // skipped, so currentLayer keeps its last layer.
                if (this.layerList.SelectedIndices.Count > 0)
                {
                    // The row index is used directly as the index into map.Layers, so the list
                    // rows must stay in layer order.
                    int i = this.layerList.SelectedIndices[0];
                    this.currentLayer = this.map.Layers[i];
                    this.mapRenderer.SetLayer(this.currentLayer);
                    this.mapRenderer.Render();
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
            }
        }

        #region GraphicsDevice

        /// <summary>
        /// Both are set from the shared initializer in the constructor, which clears the manager's
        /// views there.
        /// </summary>
        private GameRenderingFactory gameRenderingFactory;
        private GameRenderingManager gameRenderingManager;

        #endregion GraphicsDevice

        #region 編集用のフィールド

        /// <summary>
        /// フィールドレンダラ
        /// </summary>
        private FieldRenderer mapRenderer;

        /// <summary>
        /// マップチップレンダラ
        /// </summary>
        private MapchipRenderer mapchipSetRenderer;

        /// <summary>
        /// 編集作業のためのディスパッチャ
        /// </summary>
        private Dispatcher mapDispatcher;

        /// <summary>
        /// 現在を保持するゲーム
        /// </summary>
        private Game game;

        /// <summary>
        /// 編集モデルファクトリ
        /// </summary>
        private EditingModelFactory editingModelFactory;

        /// <summary>
        /// マップエディタのマウスの挙動モードの種類を取得または設定します
        /// </summary>
        private MapEditModeTypes editMode;

        /// <summary>
        /// マップエディタのペンの挙動モードの種類を取得または設定します
        /// </summary>
        private MapEditorPenToolTypes penType;

        /// <summary>
        /// マップチップカーソルの位置を取得または設定します
        /// </summary>
        private Point chipCursorPosition = new Point(0, 0);

        /// <summary>
        /// 編集対象のマップオブジェクト
        /// </summary>
        private Map map;

        /// <summary>
        /// 編集対象のマップチップセット
        /// </summary>
        private MapchipSet mapchip;

        /// <summary>
        /// 編集対象のマップレイヤー
        /// </summary>
        private Maplayer currentLayer;

        #endregion

        #region Cleanup

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 使用しているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 <strong>true</strong>、破棄されない場合は <strong>false</strong>。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the controls are released only by
            // base.Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MapEditor));
            this.mapChipPalette = new ToolStripContainer();
            this.mapchipScrollBar = new VScrollBar();
            this.mapchipPanel = new Panel();
            this.selectMapchipTool = new ToolStrip();
            this.selectChip1Button = new ToolStripButton();
            this.selectChip2Button = new ToolStripButton();
            this.selectChip3Button = new ToolStripButton();
            this.selectChip4Button = new ToolStripButton();
            this.selectChip5Button = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.configButton = new ToolStripButton();
            this.layoutEditorPanel = new TableLayoutPanel();
            this.mapEditContainer = new ToolStripContainer();
            this.mapHScrollBar = new HScrollBar();
            this.mapVScrollBar = new VScrollBar();
            this.mapPanel = new Panel();
            this.mapEditTool = new ToolStrip();
            this.penToolButton = new ToolStripButton();
            this.fillToolButton = new ToolStripButton();
            this.rectToolButton = new ToolStripButton();
            this.circleToolButton = new ToolStripButton();
            this.regionToolButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.mapModeButton = new ToolStripButton();
            this.eventModeButton = new ToolStripButton();
            this.linkModeButton = new ToolStripButton();
            this.encountModeButton = new ToolStripButton();
            this.rideModeButton = new ToolStripButton();
            this.collisionModeButton = new ToolStripButton();
            this.exitButtonsLayout = new FlowLayoutPanel();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.detailGroup = new GroupBox();
            this.transparencyText = new TextBox();
            this.transparencyLabel = new Label();
            this.layersLabel = new Label();
            this.layerList = new ListView();
            this.miniMapPanel = new Panel();
            this.mapChipPalette.ContentPanel.SuspendLayout();
            this.mapChipPalette.TopToolStripPanel.SuspendLayout();
            this.mapChipPalette.SuspendLayout();
            this.selectMapchipTool.SuspendLayout();
            this.layoutEditorPanel.SuspendLayout();
            this.mapEditContainer.ContentPanel.SuspendLayout();
            this.mapEditContainer.LeftToolStripPanel.SuspendLayout();
            this.mapEditContainer.SuspendLayout();
            this.mapEditTool.SuspendLayout();
            this.exitButtonsLayout.SuspendLayout();
            this.detailGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mapChipPalette
            // 
            this.mapChipPalette.BottomToolStripPanelVisible = false;
            // 
            // mapChipPalette.ContentPanel
            // 
            this.mapChipPalette.ContentPanel.Controls.Add(this.mapchipScrollBar);
            this.mapChipPalette.ContentPanel.Controls.Add(this.mapchipPanel);
            this.mapChipPalette.ContentPanel.Size = new Size(294, 362);
            this.mapChipPalette.Dock = DockStyle.Fill;
            this.mapChipPalette.LeftToolStripPanelVisible = false;
            this.mapChipPalette.Location = new Point(3, 3);
            this.mapChipPalette.Name = "mapChipPalette";
            this.mapChipPalette.RightToolStripPanelVisible = false;
            this.mapChipPalette.Size = new Size(294, 397);
            this.mapChipPalette.TabIndex = 0;
            this.mapChipPalette.Text = "toolStripContainer1";
            // 
            // mapChipPalette.TopToolStripPanel
            // 
            this.mapChipPalette.TopToolStripPanel.Controls.Add(this.selectMapchipTool);
            // 
            // mapchipScrollBar
            // 
            this.mapchipScrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom| AnchorStyles.Left;
            this.mapchipScrollBar.Location = new Point(265, 5);
            this.mapchipScrollBar.Maximum = 1024;
            this.mapchipScrollBar.Name = "mapchipScrollBar";
            this.mapchipScrollBar.Size = new Size(21, 353);
            this.mapchipScrollBar.TabIndex = 1;
            this.mapchipScrollBar.Scroll += new ScrollEventHandler(this.mapchipScrollBar_Scroll);
            // 
            // mapchipPanel
            // 
            this.mapchipPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

                        this.mapchipPanel.BackColor = Color.Black;
            this.mapchipPanel.Location = new Point(6, 6);
            this.mapchipPanel.Name = "mapchipPanel";
            this.mapchipPanel.Size = new Size(256, 352);
            this.mapchipPanel.TabIndex = 0;
            this.mapchipPanel.MouseDown += new MouseEventHandler(this.mapchipPalettePanel_MouseDown);
            this.mapchipPanel.MouseMove += new MouseEventHandler(this.mapchipPalettePanel_MouseDown);
            this.mapchipPanel.Paint += new PaintEventHandler(this.mapchipPalettePanel_Paint);
            // 
            // selectMapchipTool
            // 
            this.selectMapchipTool.Dock = DockStyle.None;
            this.selectMapchipTool.GripStyle = ToolStripGripStyle.Hidden;
            this.selectMapchipTool.Items.AddRange(new ToolStripItem[] {
            this.selectChip1Button,
            this.selectChip2Button,
            this.selectChip3Button,
            this.selectChip4Button,
            this.selectChip5Button,
            this.toolStripSeparator2,
            this.configButton});
            this.selectMapchipTool.Location = new Point(0, 0);
            this.selectMapchipTool.Name = "selectMapchipTool";
            this.selectMapchipTool.Size = new Size(294, 35);
            this.selectMapchipTool.Stretch = true;
            this.selectMapchipTool.TabIndex = 0;
            // 
            // selectChip1Button
            // 
            this.selectChip1Button.AutoSize = false;
            this.selectChip1Button.Checked = true;
            this.selectChip1Button.CheckState = CheckState.Checked;
            this.selectChip1Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.selectChip1Button.Image = (Image)resources.GetObject("selectChip1Button.Image");
            this.selectChip1Button.ImageTransparentColor = Color.Magenta;
            this.selectChip1Button.Name = "selectChip1Button";
            this.selectChip1Button.Size = new Size(42, 32);
            this.selectChip1Button.Text = "チップ１";
            this.selectChip1Button.Click += new EventHandler(this.selectChipButton_Click);
            // 
            // selectChip2Button
            // 
            this.selectChip2Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.selectChip2Button.ImageTransparentColor = Color.Magenta;
            this.selectChip2Button.Name = "selectChip2Button";
            this.selectChip2Button.Size = new Size(42, 32);
            this.selectChip2Button.Text = "チップ２";
            this.selectChip2Button.Click += new EventHandler(this.selectChipButton_Click);
            // 
            // selectChip3Button
            // 
            this.selectChip3Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.selectChip3Button.Image = (Image)resources.GetObject("selectChip3Button.Image");
            this.selectChip3Button.ImageTransparentColor = Color.Magenta;
            this.selectChip3Button.Name = "selectChip3Button";
            this.selectChip3Button.Size = new Size(42, 32);
            this.selectChip3Button.Text = "チップ３";
            this.selectChip3Button.Click += new EventHandler(this.selectChipButton_Click);
            // 
            // selectChip4Button
            // 
            this.selectChip4Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.selectChip4Button.Image = (Image)resources.GetObject("selectChip4Button.Image");
            this.selectChip4Button.ImageTransparentColor = Color.Magenta;
            this.selectChip4Button.Name = "selectChip4Button";
            this.selectChip4Button.Size = new Size(42, 32);
            this.selectChip4Button.Text = "チップ４";
            this.selectChip4Button.Click += new EventHandler(this.selectChipButton_Click);
            // 
            // selectChip5Button
            // 
            this.selectChip5Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.selectChip5Button.Image = (Image)resources.GetObject("selectChip5Button.Image");
            this.selectChip5Button.ImageTransparentColor = Color.Magenta;
            this.selectChip5Button.Name = "selectChip5Button";
            this.selectChip5Button.Size = new Size(42, 32);
            this.selectChip5Button.Text = "チップ５";
            this.selectChip5Button.Click += new EventHandler(this.selectChipButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 35);
            // 
            // configButton
            // 
            this.configButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.configButton.Image = (Image)resources.GetObject("configButton.Image");
            this.configButton.ImageTransparentColor = Color.Magenta;
            this.configButton.Name = "configButton";
            this.configButton.Size = new Size(33, 32);
            this.configButton.Text = "設定";
            this.configButton.Click += new EventHandler(this.configChipButton_Click);
            // 
            // layoutEditorPanel
            // 
            this.layoutEditorPanel.ColumnCount = 2;
            this.layoutEditorPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            this.layoutEditorPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutEditorPanel.Controls.Add(this.mapEditContainer, 1, 0);
            this.layoutEditorPanel.Controls.Add(this.mapChipPalette, 0, 0);
            this.layoutEditorPanel.Controls.Add(this.exitButtonsLayout, 1, 2);
            this.layoutEditorPanel.Controls.Add(this.detailGroup, 0, 1);
            this.layoutEditorPanel.Dock = DockStyle.Fill;
            this.layoutEditorPanel.Location = new Point(0, 0);
            this.layoutEditorPanel.Name = "layoutEditorPanel";
            this.layoutEditorPanel.RowCount = 3;
            this.layoutEditorPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.layoutEditorPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 130F));
            this.layoutEditorPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.layoutEditorPanel.Size = new Size(792, 573);
            this.layoutEditorPanel.TabIndex = 1;
            // 
            // mapEditContainer
            // 
            this.mapEditContainer.BottomToolStripPanelVisible = false;
            // 
            // mapEditContainer.ContentPanel
            // 
            // No AutoScroll on the content panel: under Mono it throws while a dock pane first sizes
            // the editor, and the map scrolls by its own scroll bars.
            this.mapEditContainer.ContentPanel.Controls.Add(this.mapHScrollBar);
            this.mapEditContainer.ContentPanel.Controls.Add(this.mapVScrollBar);
            this.mapEditContainer.ContentPanel.Controls.Add(this.mapPanel);
            this.mapEditContainer.ContentPanel.Size = new Size(462, 527);
            this.mapEditContainer.Dock = DockStyle.Fill;
            // 
            // mapEditContainer.LeftToolStripPanel
            // 
            this.mapEditContainer.LeftToolStripPanel.Controls.Add(this.mapEditTool);
            this.mapEditContainer.Location = new Point(303, 3);
            this.mapEditContainer.Name = "mapEditContainer";
            this.mapEditContainer.RightToolStripPanelVisible = false;
            this.layoutEditorPanel.SetRowSpan(this.mapEditContainer, 2);
            this.mapEditContainer.Size = new Size(486, 527);
            this.mapEditContainer.TabIndex = 0;
            this.mapEditContainer.Text = "toolStripContainer1";
            this.mapEditContainer.TopToolStripPanelVisible = false;
            // 
            // mapHScrollBar
            // 
            this.mapHScrollBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mapHScrollBar.Location = new Point(0, 511);
            this.mapHScrollBar.Name = "mapHScrollBar";
            this.mapHScrollBar.Size = new Size(446, 16);
            this.mapHScrollBar.TabIndex = 2;
            this.mapHScrollBar.Scroll += new ScrollEventHandler(this.mapHScrollBar_Scroll);
            // 
            // mapVScrollBar
            // 
            this.mapVScrollBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.mapVScrollBar.Location = new Point(446, 3);
            this.mapVScrollBar.Name = "mapVScrollBar";
            this.mapVScrollBar.Size = new Size(16, 508);
            this.mapVScrollBar.TabIndex = 1;
            this.mapVScrollBar.Scroll += new ScrollEventHandler(this.mapVScrollBar_Scroll);
            // 
            // mapPanel
            // 
            this.mapPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mapPanel.BackColor = Color.Black;
            this.mapPanel.Location = new Point(3, 3);
            this.mapPanel.Name = "mapPanel";
            this.mapPanel.Size = new Size(440, 505);
            this.mapPanel.TabIndex = 0;
            this.mapPanel.MouseDown += new MouseEventHandler(this.mapPanel_MouseDown);
            this.mapPanel.MouseMove += new MouseEventHandler(this.mapPanel_MouseDown);
            this.mapPanel.MouseDoubleClick += new MouseEventHandler(this.mapPanel_MouseDoubleClick);
            this.mapPanel.Paint += new PaintEventHandler(this.mapPanel_Paint);
			this.mapPanel.MouseUp += new MouseEventHandler(this.mapPanel_MouseUp);
            // 
            // mapEditTool
            // 
            this.mapEditTool.Dock = DockStyle.None;
            this.mapEditTool.GripStyle = ToolStripGripStyle.Hidden;
            this.mapEditTool.Items.AddRange(new ToolStripItem[] {
            this.penToolButton,
            this.fillToolButton,
            this.rectToolButton,
            this.circleToolButton,
            this.regionToolButton,
            this.toolStripSeparator1,
            this.mapModeButton,
            this.eventModeButton,
            this.linkModeButton,
            this.encountModeButton,
            this.rideModeButton,
            this.collisionModeButton});
            this.mapEditTool.Location = new Point(0, 0);
            this.mapEditTool.Name = "mapEditTool";
            this.mapEditTool.Size = new Size(24, 527);
            this.mapEditTool.Stretch = true;
            this.mapEditTool.TabIndex = 0;
            this.mapEditTool.Click += new EventHandler(this.mapEditTool_Click);
            // 
            // penToolButton
            // 
            this.penToolButton.Checked = true;
            this.penToolButton.CheckState = CheckState.Checked;
            this.penToolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.penToolButton.Image = (Image)resources.GetObject("penToolButton.Image");
            this.penToolButton.ImageTransparentColor = Color.Magenta;
            this.penToolButton.Name = "penToolButton";
            this.penToolButton.Size = new Size(22, 28);
            this.penToolButton.Text = "ペン";
            this.penToolButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.penToolButton.Click += new EventHandler(this.penToolButton_Click);
            // 
            // fillToolButton
            // 
            this.fillToolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.fillToolButton.Image = (Image)resources.GetObject("fillToolButton.Image");
            this.fillToolButton.ImageTransparentColor = Color.Magenta;
            this.fillToolButton.Name = "fillToolButton";
            this.fillToolButton.Size = new Size(22, 57);
            this.fillToolButton.Text = "塗りつぶし";
            this.fillToolButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.fillToolButton.Click += new EventHandler(this.penToolButton_Click);
            // 
            // rectToolButton
            // 
            this.rectToolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.rectToolButton.Enabled = false;
            this.rectToolButton.Image = (Image)resources.GetObject("rectToolButton.Image");
            this.rectToolButton.ImageTransparentColor = Color.Magenta;
            this.rectToolButton.Name = "rectToolButton";
            this.rectToolButton.Size = new Size(22, 45);
            this.rectToolButton.Text = "四角形";
            this.rectToolButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.rectToolButton.Click += new EventHandler(this.penToolButton_Click);
            // 
            // circleToolButton
            // 
            this.circleToolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.circleToolButton.Enabled = false;
            this.circleToolButton.Image = (Image)resources.GetObject("circleToolButton.Image");
            this.circleToolButton.ImageTransparentColor = Color.Magenta;
            this.circleToolButton.Name = "circleToolButton";
            this.circleToolButton.Size = new Size(22, 33);
            this.circleToolButton.Text = "円形";
            this.circleToolButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.circleToolButton.Click += new EventHandler(this.penToolButton_Click);
            // 
            // regionToolButton
            // 
            this.regionToolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.regionToolButton.Enabled = false;
            this.regionToolButton.Image = (Image)resources.GetObject("regionToolButton.Image");
            this.regionToolButton.ImageTransparentColor = Color.Magenta;
            this.regionToolButton.Name = "regionToolButton";
            this.regionToolButton.Size = new Size(22, 57);
            this.regionToolButton.Text = "範囲選択";
            this.regionToolButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.regionToolButton.Click += new EventHandler(this.penToolButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(22, 6);
            // 
            // mapModeButton
            // 
            this.mapModeButton.Checked = true;
            this.mapModeButton.CheckState = CheckState.Checked;
            this.mapModeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.mapModeButton.Image = (Image)resources.GetObject("mapModeButton.Image");
            this.mapModeButton.ImageTransparentColor = Color.Magenta;
            this.mapModeButton.Name = "mapModeButton";
            this.mapModeButton.Size = new Size(22, 33);
            this.mapModeButton.Text = "通常";
            this.mapModeButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.mapModeButton.Click += new EventHandler(this.mapModeButton_Click);
            // 
            // eventModeButton
            // 
            this.eventModeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.eventModeButton.Image = (Image)resources.GetObject("eventModeButton.Image");
            this.eventModeButton.ImageTransparentColor = Color.Magenta;
            this.eventModeButton.Name = "eventModeButton";
            this.eventModeButton.Size = new Size(22, 45);
            this.eventModeButton.Text = "イベント";
            this.eventModeButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.eventModeButton.Click += new EventHandler(this.mapModeButton_Click);
            // 
            // linkModeButton
            // 
            this.linkModeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.linkModeButton.Enabled = false;
            this.linkModeButton.Image = (Image)resources.GetObject("linkModeButton.Image");
            this.linkModeButton.ImageTransparentColor = Color.Magenta;
            this.linkModeButton.Name = "linkModeButton";
            this.linkModeButton.Size = new Size(22, 33);
            this.linkModeButton.Text = "リンク";
            this.linkModeButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.linkModeButton.Click += new EventHandler(this.mapModeButton_Click);
            // 
            // encountModeButton
            // 
            this.encountModeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.encountModeButton.Image = (Image)resources.GetObject("encountModeButton.Image");
            this.encountModeButton.ImageTransparentColor = Color.Magenta;
            this.encountModeButton.Name = "encountModeButton";
            this.encountModeButton.Size = new Size(22, 62);
            this.encountModeButton.Text = "エンカウント";
            this.encountModeButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.encountModeButton.Click += new EventHandler(this.mapModeButton_Click);
            // 
            // rideModeButton
            // 
            this.rideModeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.rideModeButton.Enabled = false;
            this.rideModeButton.Image = (Image)resources.GetObject("rideModeButton.Image");
            this.rideModeButton.ImageTransparentColor = Color.Magenta;
            this.rideModeButton.Name = "rideModeButton";
            this.rideModeButton.Size = new Size(22, 41);
            this.rideModeButton.Text = "乗り物";
            this.rideModeButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.rideModeButton.Click += new EventHandler(this.mapModeButton_Click);
            // 
            // collisionModeButton
            // 
            this.collisionModeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.collisionModeButton.Image = (Image)resources.GetObject("collisionModeButton.Image");
            this.collisionModeButton.ImageTransparentColor = Color.Magenta;
            this.collisionModeButton.Name = "collisionModeButton";
            this.collisionModeButton.Size = new Size(22, 33);
            this.collisionModeButton.Text = "通行";
            this.collisionModeButton.TextDirection = ToolStripTextDirection.Vertical270;
            this.collisionModeButton.Click += new EventHandler(this.mapModeButton_Click);
            // 
            // exitButtonsLayout
            // 
            this.exitButtonsLayout.Controls.Add(this.cancelButton);
            this.exitButtonsLayout.Controls.Add(this.okButton);
            this.exitButtonsLayout.Dock = DockStyle.Fill;
            this.exitButtonsLayout.FlowDirection = FlowDirection.RightToLeft;
            this.exitButtonsLayout.Location = new Point(303, 536);
            this.exitButtonsLayout.Name = "exitButtonsLayout";
            this.exitButtonsLayout.Size = new Size(486, 34);
            this.exitButtonsLayout.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(408, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 31);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new Point(230, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(172, 31);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // detailGroup
            // 
            this.detailGroup.Controls.Add(this.transparencyText);
            this.detailGroup.Controls.Add(this.transparencyLabel);
            this.detailGroup.Controls.Add(this.layersLabel);
            this.detailGroup.Controls.Add(this.layerList);
            this.detailGroup.Controls.Add(this.miniMapPanel);
            this.detailGroup.Dock = DockStyle.Fill;
            this.detailGroup.Location = new Point(3, 406);
            this.detailGroup.Name = "detailGroup";
            this.layoutEditorPanel.SetRowSpan(this.detailGroup, 2);
            this.detailGroup.Size = new Size(294, 164);
            this.detailGroup.TabIndex = 1;
            this.detailGroup.TabStop = false;
            this.detailGroup.Text = "詳細情報";
            // 
            // transparencyText
            // 
            this.transparencyText.Location = new Point(247, 45);
            this.transparencyText.Name = "transparencyText";
            this.transparencyText.Size = new Size(41, 19);
            this.transparencyText.TabIndex = 4;
            this.transparencyText.Text = "255";
            this.transparencyText.Visible = false;
            // 
            // transparencyLabel
            // 
            this.transparencyLabel.AutoSize = true;
            this.transparencyLabel.Location = new Point(247, 30);
            this.transparencyLabel.Name = "transparencyLabel";
            this.transparencyLabel.Size = new Size(41, 12);
            this.transparencyLabel.TabIndex = 3;
            this.transparencyLabel.Text = "透明度";
            this.transparencyLabel.Visible = false;
            // 
            // layersLabel
            // 
            this.layersLabel.AutoSize = true;
            this.layersLabel.Location = new Point(152, 15);
            this.layersLabel.Name = "layersLabel";
            this.layersLabel.Size = new Size(57, 12);
            this.layersLabel.TabIndex = 2;
            this.layersLabel.Text = "レイヤ一覧";
            // 
            // layerList
            // 
            this.layerList.HideSelection = false;
            this.layerList.Location = new Point(152, 30);
            this.layerList.Name = "layerList";
            this.layerList.Size = new Size(89, 125);
            this.layerList.TabIndex = 1;
            this.layerList.UseCompatibleStateImageBehavior = false;
            this.layerList.SelectedIndexChanged += new EventHandler(this.layerList_SelectedIndexChanged);
            // 
            // miniMapPanel
            // 
            this.miniMapPanel.BackColor = Color.Black;
            this.miniMapPanel.Location = new Point(6, 18);
            this.miniMapPanel.Name = "miniMapPanel";
            this.miniMapPanel.Size = new Size(140, 140);
            this.miniMapPanel.TabIndex = 0;
            this.miniMapPanel.MouseDown += new MouseEventHandler(this.miniMapPanel_MouseDown);
            this.miniMapPanel.MouseMove += new MouseEventHandler(this.miniMapPanel_MouseMove);
            this.miniMapPanel.Paint += new PaintEventHandler(this.miniMapPanel_Paint);
            this.miniMapPanel.MouseUp += new MouseEventHandler(this.miniMapPanel_MouseUp);
            // 
            // MapEditor
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(792, 573);
            this.Controls.Add(this.layoutEditorPanel);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(800, 600);
            this.Name = "MapEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TabText = "マップエディタ - ";
            this.Text =  "マップエディタ - ";
            this.FormClosed += new FormClosedEventHandler(this.MapEditor_FormClosed);
            this.Paint += new PaintEventHandler(this.MapEditor_Paint);
            this.SizeChanged += new EventHandler(this.MapEditor_SizeChanged);
            this.mapChipPalette.ContentPanel.ResumeLayout(false);
            this.mapChipPalette.TopToolStripPanel.ResumeLayout(false);
            this.mapChipPalette.TopToolStripPanel.PerformLayout();
            this.mapChipPalette.ResumeLayout(false);
            this.mapChipPalette.PerformLayout();
            this.selectMapchipTool.ResumeLayout(false);
            this.selectMapchipTool.PerformLayout();
            this.layoutEditorPanel.ResumeLayout(false);
            this.mapEditContainer.ContentPanel.ResumeLayout(false);
            this.mapEditContainer.LeftToolStripPanel.ResumeLayout(false);
            this.mapEditContainer.LeftToolStripPanel.PerformLayout();
            this.mapEditContainer.ResumeLayout(false);
            this.mapEditContainer.PerformLayout();
            this.mapEditTool.ResumeLayout(false);
            this.mapEditTool.PerformLayout();
            this.exitButtonsLayout.ResumeLayout(false);
            this.detailGroup.ResumeLayout(false);
            this.detailGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The constructor and handlers use these instances, which InitializeComponent creates and
        /// wires to their events.
        /// </summary>
        private ToolStripContainer mapChipPalette;
        private ToolStrip selectMapchipTool;
        /// <summary>
        /// Chip buttons 1 to 5 carry map.MapchipSets[0] to [4] in their Tag.
        /// </summary>
        private ToolStripButton selectChip1Button;
        private ToolStripButton selectChip2Button;
        private ToolStripButton selectChip3Button;
        private ToolStripButton selectChip4Button;
        private ToolStripButton selectChip5Button;
        private ToolStripContainer mapEditContainer;
        private TableLayoutPanel layoutEditorPanel;
        private GroupBox detailGroup;
        private Panel miniMapPanel;
        /// <summary>
        /// The palette view is 256 px wide, which is 8 chips of 32 px; its height sets the palette
        /// scroll range.
        /// </summary>
        private Panel mapchipPanel;
        /// <summary>
        /// Its value is the palette's vertical pixel offset and is added to Y when a chip is
        /// picked.
        /// </summary>
        private VScrollBar mapchipScrollBar;
        /// <summary>
        /// Both values are pixel offsets into the map. They set the renderer's position and are
        /// added to mouse coordinates to find cells.
        /// </summary>
        private HScrollBar mapHScrollBar;
        private VScrollBar mapVScrollBar;
        /// <summary>
        /// MouseMove is wired to mapPanel_MouseDown, so a held left button keeps painting.
        /// </summary>
        private Panel mapPanel;
        private ToolStrip mapEditTool;
        /// <summary>
        /// Tagged with MapEditorPenToolTypes values in the constructor. Pen starts checked,
        /// matching penType's default.
        /// </summary>
        private ToolStripButton penToolButton;
        private ToolStripButton fillToolButton;
        private ToolStripButton rectToolButton;
        private ToolStripButton regionToolButton;
        private ToolStripButton circleToolButton;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Tagged with MapEditModeTypes values in the constructor; the Map mode button starts
        /// checked.
        /// </summary>
        private ToolStripButton mapModeButton;
        private ToolStripButton collisionModeButton;
        private ToolStripButton encountModeButton;
        private ToolStripButton linkModeButton;
        private ToolStripButton rideModeButton;
        private ToolStripButton eventModeButton;
        private FlowLayoutPanel exitButtonsLayout;
        /// <summary>
        /// OK is the form's AcceptButton and Cancel its CancelButton; both handlers just close the
        /// form.
        /// </summary>
        private Button okButton;
        private Button cancelButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton configButton;
        /// <summary>
        /// Rows come from map.Layers, and a selection change switches currentLayer.
        /// </summary>
        private ListView layerList;
        private Label layersLabel;
        /// <summary>
        /// Hidden in the designer, and no code here reads its text.
        /// </summary>
        private TextBox transparencyText;
        private Label transparencyLabel;
        #endregion
    }
}
