/*
 * Keeps one layer's spatial grid and the views that render on it. The world is cut into cells of 8
 * by 8 chips, which is 256 by 256 pixels with the default 32-pixel chips, giving an 80 by 60 table
 * for the default 20480 by 15360 size. Each cell holds a Hashtable of the views that overlap it.
 * Render walks the cells under the camera and marks each view found there as LayerVisible and
 * Drawed, then gives every view in renderingViewHash this layer's index and renders it.
 * SetLayerMinus1 clears those marks on the same cells, and grid coordinates wrap around the table
 * in both directions.
 */
namespace Zalletix.GameRendering {
    using Zalletix.Rendering.ComponentLayer;
    using System.Collections;
    using System.Drawing;
    
    public class LayerView {
        /// <summary>
        /// Default sizes; SetSize, called from the constructor, recomputes the cell and table
        /// fields from them.
        /// </summary>
        private int width = 20480;
        
        private int height = 15360;
        
        private int chipWidth = 32;
        
        private int chipHeight = 32;
        
        private int tableWidth = 80;
        
        private int tableHeight = 60;
        
        private int tablePieceWidth = 256;
        
        private int tablePieceHeight = 256;
        
        /// <summary>
        /// Views that Render gives the layer index and renders each frame. Views in
        /// renderingViewHashInvisible are only detached or deleted along with the rest.
        /// </summary>
        private Hashtable renderingViewHash;

        private Hashtable renderingViewHashInvisible;
        
        /// <summary>
        /// Rows of cells indexed [y][x]: an ArrayList of tableHeight ArrayLists, each holding
        /// tableWidth Hashtables keyed and valued by the view.
        /// </summary>
        private ArrayList tableMap;
        
        private int layerIndex;
        
        internal int Width {
            get {
                return this.width;
            }
        }
        
        internal int Height {
            get {
                return this.height;
            }
        }
        
        internal int ChipWidth {
            get {
                return this.chipWidth;
            }
        }
        
        internal int ChipHeight {
            get {
                return this.chipHeight;
            }
        }
        
        internal int TableWidth {
            get {
                return this.tableWidth;
            }
        }
        
        internal int TableHeight {
            get {
                return this.tableHeight;
            }
        }
        
        internal int TablePieceWidth {
            get {
                return this.tablePieceWidth;
            }
        }
        
        internal int TablePieceHeight {
            get {
                return this.tablePieceHeight;
            }
        }
        
        internal Hashtable RenderingViewHash {
            get {
                return this.renderingViewHash;
            }
        }
        
        internal Hashtable RenderingViewHashInvisible {
            get {
                return this.renderingViewHashInvisible;
            }
        }
        
        internal ArrayList TableMap {
            get {
                return this.tableMap;
            }
        }
        
        internal int LayerIndex {
            get {
                return this.layerIndex;
            }
            set {
                this.layerIndex = value;
            }
        }
        
        public LayerView() {
            this.renderingViewHash = new Hashtable();
            this.renderingViewHashInvisible = new Hashtable();
            this.SetSize(this.width, this.height, this.chipWidth, this.chipHeight);
        }
        
        /// <summary>
        /// Always returns true. Integer division drops partial cells, so a width of 1000 with
        /// 32-pixel chips gives 3 cells of 256, covering 768 pixels. Width and height must each be
        /// at least one cell; otherwise the table has no columns or rows and the modulo in Render
        /// divides by zero.
        /// </summary>
        internal bool SetSize(int width, int height, int chipWidth, int chipHeight) {
            // 大きさを更新
            this.width = width;
            this.height = height;
            this.chipWidth = chipWidth;
            this.chipHeight = chipHeight;
            this.tablePieceWidth = (chipWidth * 8);
            this.tablePieceHeight = (chipHeight * 8);
            this.tableWidth = (width / this.tablePieceWidth);
            this.tableHeight = (height / this.tablePieceHeight);
            // テーブル初期化
            int y = this.tableHeight;
            int x = this.tableWidth;
            // A new table replaces the old one, so views registered in the previous cells are no
            // longer found.
            this.tableMap = new ArrayList();
            for (int tableY = 0; (tableY < y); tableY = (tableY + 1)) {
                this.tableMap.Add(new ArrayList());
                for (int tableX = 0; (tableX < x); tableX = (tableX + 1)) {
                    ((ArrayList)(this.tableMap[tableY])).Add(new Hashtable());
                }
            }
            return true;
        }
        
        internal void CleanUp() {
        }
        
        /// <summary>
        /// The view itself decides how to join the layer through its AddLayer override.
        /// </summary>
        public void AddGameRenderingView(GameRenderingView gameRenderingView) {
            gameRenderingView.AddLayer(this);
        }
        
        public void RemoveGameRenderingView(GameRenderingView gameRenderingView) {
            gameRenderingView.RemoveLayer(this);
        }
        
        /// <summary>
        /// Detaches every view, visible or not, by clearing its Layer and setting LayerIndex to -1,
        /// then empties both hashes; the views themselves are not deleted.
        /// </summary>
        public void ClearGameRenderingView() {
            {
				GameRenderingView renderingView;
                foreach (DictionaryEntry entry in this.renderingViewHash) {
                    renderingView = ((GameRenderingView)(entry.Value));
                    renderingView.Layer = null;
                    renderingView.LayerIndex = -1;
                }
            }
			{
				GameRenderingView renderingView;
                foreach (DictionaryEntry entry in this.renderingViewHashInvisible) {
                    renderingView = ((GameRenderingView)(entry.Value));
                    renderingView.Layer = null;
                    renderingView.LayerIndex = -1;
                }
            }
            this.renderingViewHash.Clear();
            this.renderingViewHashInvisible.Clear();
        }
        
        public void DeleteGameRenderingView(GameRenderingManager manager) {
            // Views are first copied into a list, so the manager's deletions run outside the
            // Hashtable enumerations, whose enumerators throw if their table changes.
            ArrayList list = new ArrayList();
			{
				GameRenderingView renderingView;
                foreach (DictionaryEntry entry in this.renderingViewHash) {
					renderingView = ((GameRenderingView)(entry.Value));
                    list.Add(renderingView);
                }
            }
			{
				GameRenderingView renderingView;
                foreach (DictionaryEntry entry in this.renderingViewHashInvisible) {
                    renderingView = ((GameRenderingView)(entry.Value));
                    list.Add(renderingView);
                }
            }
			{
                foreach (GameRenderingView renderingView in list) {
                    manager.DeleteRenderingView(renderingView);
                }
            }
            this.renderingViewHash.Clear();
            this.renderingViewHashInvisible.Clear();
        }
        
        /// <summary>
        /// A view that spans several cells is marked only at the first of them, because Drawed is
        /// set there; SetLayerMinus1 clears both flags again.
        /// </summary>
        internal void Render(GameRenderingManager manager) {
            int x;
            int y;
            int tableX;
            int tableY;
            
            // 範囲を求める
			Point cameraPosition = manager.CameraPosition;
			// Far corner is the camera position plus the viewport size. Both corners become cell
			// units, rounded down so that a camera just left of the origin starts in cell -1, and
			// the loops include both ends to cover partly visible cells, e.g. camera x 300 with
			// width 640 gives cells 1..3.
			Point rightBottom = new Point((cameraPosition.X + manager.Width), (cameraPosition.Y + manager.Height));
            cameraPosition.X = (int)System.Math.Floor((double)cameraPosition.X / this.TablePieceWidth);
            cameraPosition.Y = (int)System.Math.Floor((double)cameraPosition.Y / this.TablePieceHeight);
            rightBottom.X = (int)System.Math.Floor((double)rightBottom.X / this.TablePieceWidth);
            rightBottom.Y = (int)System.Math.Floor((double)rightBottom.Y / this.TablePieceHeight);
            // 範囲内のタイルを表示フラグオン
            for (y = cameraPosition.Y; (y <= rightBottom.Y); y = (y + 1)) {
                // Wraps the cell row into the table; with 60 rows, row -1 maps to 59 and row 60
                // maps to 0.
                tableY = (y % this.TableHeight);
                if ((tableY < 0)) {
                    tableY = (tableY + this.TableHeight);
                }
                ArrayList tableMapY = ((ArrayList)(this.TableMap[tableY]));
                for (x = cameraPosition.X; (x <= rightBottom.X); x = (x + 1)) {
                    tableX = (x % this.TableWidth);
                    if ((tableX < 0)) {
                        tableX = (tableX + this.TableWidth);
                    }
                    Hashtable tableMapXY = ((Hashtable)(tableMapY[tableX]));
                    {
						GameRenderingView renderingView;
                        foreach (DictionaryEntry entry in tableMapXY) {
                            renderingView = ((GameRenderingView)(entry.Value));
                            if (!renderingView.Drawed) {
                                renderingView.LayerVisible = true;
                                renderingView.Drawed = true;
                            }
                        }
                    }
                }
            }
			{
				GameRenderingView renderingView;
                // Every view in renderingViewHash is rendered, whether or not it was found in a
                // cell. LayerVisible is what tells a view such as CharacterView whether it lay in
                // the camera cells.
                foreach (DictionaryEntry entry in this.renderingViewHash) {
                    renderingView = ((GameRenderingView)(entry.Value));
                    // The layer's index, set by SceneView just before this call, overwrites each
                    // view's own index every frame.
                    renderingView.LayerIndex = this.layerIndex;
                    renderingView.Render(manager);
                }
            }
        }
        
        /// <summary>
        /// Sets LayerIndex to -2 on every view in renderingViewHash, then clears LayerVisible and
        /// Drawed and sets -2 on the views in the cells under the camera. It reads the current
        /// camera, so it clears exactly what Render marked only if the camera has not moved since
        /// then.
        /// </summary>
        internal void SetLayerMinus1(GameRenderingManager manager) {
			GameRenderingView renderingView;
            foreach (DictionaryEntry entry in this.renderingViewHash) {
                renderingView = ((GameRenderingView)(entry.Value));
                renderingView.LayerIndex = -2;
            }
            {
                int x;
                int y;
                int tableX;
                int tableY;
				Point cameraPosition = manager.CameraPosition;
				Point rightBottom = new Point((cameraPosition.X + manager.Width), (cameraPosition.Y + manager.Height));
                // Rounded down, as Render does, so both visit the same cells.
                cameraPosition.X = (int)System.Math.Floor((double)cameraPosition.X / this.TablePieceWidth);
                cameraPosition.Y = (int)System.Math.Floor((double)cameraPosition.Y / this.TablePieceHeight);
                rightBottom.X = (int)System.Math.Floor((double)rightBottom.X / this.TablePieceWidth);
                rightBottom.Y = (int)System.Math.Floor((double)rightBottom.Y / this.TablePieceHeight);
                // 範囲内のタイルを表示フラグオフ
                for (y = cameraPosition.Y; (y <= rightBottom.Y); y = (y + 1)) {
                    tableY = (y % this.TableHeight);
                    if ((tableY < 0)) {
                        tableY = (tableY + this.TableHeight);
                    }
                    ArrayList tableMapY = ((ArrayList)(this.TableMap[tableY]));
                    for (x = cameraPosition.X; (x <= rightBottom.X); x = (x + 1)) {
                        tableX = (x % this.TableWidth);
                        if ((tableX < 0)) {
                            tableX = (tableX + this.TableWidth);
                        }
                        Hashtable tableMapXY = ((Hashtable)(tableMapY[tableX]));
                        {
							GameRenderingView view;
                            foreach (DictionaryEntry entry in tableMapXY) {
                                view = ((GameRenderingView)(entry.Value));
                                view.LayerVisible = false;
                                view.Drawed = false;
								view.LayerIndex = -2;
                            }
                        }
                    }
                }
            }
        }
    }
}
