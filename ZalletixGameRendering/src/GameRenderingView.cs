
/*
 * Base for every game view wrapper, holding the layer it sits on, its manager and two visibility
 * flags. A view is listed in its layer's RenderingViewHash only while Visible and LayerVisible are
 * both true; otherwise it waits in RenderingViewHashInvisible. The two setters move it between
 * those tables on each real change and call SetVisible so the subclass updates its component
 * views. AddLayer and RemoveLayer attach and detach the view. Deletion runs BeforeFinalize, which
 * detaches and unregisters it, before the subclass's Finalize frees its components.
 */
namespace Zalletix.GameRendering
{
    /// <summary>
    /// ゲームレンダリングビューの基底クラス
    /// </summary>
    abstract public class GameRenderingView
    {
        private LayerView layer = null;
        private bool layerVisible = true;
        private bool visible = true;
        private bool drawed = false;
        private GameRenderingManager manager;
        
        /// <summary>
        /// Subclasses map this onto their component views, and -1 is the value used for a view on
        /// no layer.
        /// </summary>
        abstract internal int LayerIndex
        {
            get;
            set;
        }

        /// <summary>
        /// ViewVisible を変更する
        /// </summary>
        /// <param name="visible">表示するか</param>
        abstract internal void SetVisible(bool visible);

        /// <summary>
        /// 初期化
        /// </summary>
        public GameRenderingView()
        {
        }

        /// <summary>
        /// GameRenderingManager
        /// </summary>
        internal GameRenderingManager Manager
        {
            get
            {
                return manager;
            }
            set
            {
                manager = value;
            }
        }

        /// <summary>
        /// 表示されているか
        /// </summary>
        public bool LayerVisible
        {
            get
            {
                return layerVisible;
            }
            set
            {
                // Only a real change acts. Turning the flag on moves the view into the visible
                // table and calls SetVisible(true) only if it was off and Visible is true; if
                // Visible is false, only the flag is stored. Hashtable.Add throws on a duplicate,
                // so these guards keep the view from being added to a table twice.
                if (value)
                {
                    if ((!layerVisible) && visible)
                    {
                        if (layer != null)
                        {
                            layer.RenderingViewHash.Add(this, this);
                            layer.RenderingViewHashInvisible.Remove(this);
                        }
                        SetVisible(true);
                    }
                }
                else
                {
                    if (layerVisible && (visible))
                    {
                        if (layer != null)
                        {
                            layer.RenderingViewHashInvisible.Add(this, this);
                            layer.RenderingViewHash.Remove(this);
                        }
                        SetVisible(false);
                    }
                }
                // The flag is stored in every case, so a later change to Visible sees the new
                // value.
                layerVisible = value;
            }
        }

        /// <summary>
        /// 表示されているか
        /// </summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // Mirrors LayerVisible with the roles swapped. For example, with LayerVisible
                // false, setting Visible to false and then true changes only the field and never
                // calls SetVisible.
                if (value)
                {
                    if ((!visible) && (layerVisible))
                    {
                        if (layer != null)
                        {
                            layer.RenderingViewHash.Add(this, this);
                            layer.RenderingViewHashInvisible.Remove(this);
                        }
                        SetVisible(true);
                    }
                }
                else
                {
                    if (visible && (layerVisible))
                    {
                        if (layer != null)
                        {
                            layer.RenderingViewHashInvisible.Add(this, this);
                            layer.RenderingViewHash.Remove(this);
                        }
                        SetVisible(false);
                    }
                }
                visible = value;
            }
        }

        internal bool Drawed
        {
            get
            {
                return drawed;
            }
            set
            {
                drawed = value;
            }
        }

        public LayerView Layer
        {
            get
            {
                return layer;
            }
            set
            {
                layer = value;
            }
        }

        public LayerView GetLayer()
        {
            return layer;
        }

        /// <summary>
        /// Touches only the visible table, and does nothing when there is no layer.
        /// </summary>
        internal virtual void AddRenderView()
        {
            if (layer != null)
            {
                layer.RenderingViewHash.Add(this, this);
            }
        }

        internal virtual void RemoveRenderView()
        {
            if (layer != null)
            {
                layer.RenderingViewHash.Remove(this);
            }
        }

        /// <summary>
        /// Layer に追加される
        /// </summary>
        /// <param name="layer">レイヤ</param>
        internal virtual void AddLayer(LayerView layer)
        {
            // The layer must be assigned first so AddRenderView can use it, and a hidden view goes
            // straight into the invisible table.
            Layer = layer;
            if (LayerVisible && Visible)
            {
                AddRenderView();
            }
            else
            {
                layer.RenderingViewHashInvisible.Add(this, this);
            }
        }

        /// <summary>
        /// Layer から削除される
        /// </summary>
        /// <param name="layer">レイヤ</param>
        internal virtual void RemoveLayer(LayerView layer)
        {
            // The view is removed from both tables, since it may be in either, then left on no
            // layer with LayerIndex -1.
            RemoveRenderView();
            layer.RenderingViewHashInvisible.Remove(this);
            Layer = null;
            LayerIndex = -1;
        }

        /// <summary>
        /// 削除前の処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal virtual void Finalize(GameRenderingManager manager)
        {
        }

        /// <summary>
        /// 通常の削除処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal virtual void BeforeFinalize(GameRenderingManager manager)
        {
            // Same detachment as RemoveLayer but through the stored Layer, which may be null. It
            // also removes the view from the manager's registry, so DeleteAllRenderView will not
            // meet it again.
            RemoveRenderView();
            if (Layer != null)
            {
                Layer.RenderingViewHashInvisible.Remove(this);
            }
            Layer = null;
            LayerIndex = -1;
            manager.GameRenderingViews.Remove(this);
            manager = null;
        }

        /// <summary>
        /// レンダリング
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal virtual void Render(GameRenderingManager manager)
        {
        }
    }
}
