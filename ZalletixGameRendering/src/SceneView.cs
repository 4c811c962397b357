/*
 * Holds a scene's layers in order and drives them each frame. Render gives each layer an index of
 * four times its position (0, 4, 8 and so on) and renders it, while SetLayerMinus1 runs each
 * layer's reset. RemoveLayer and ClearLayer only detach views from their layers, whereas DeleteAll
 * has the manager delete them.
 */
namespace Zalletix.GameRendering {
    using Zalletix.Rendering.ComponentLayer;
    using System;
    using System.Collections;
    
    public class SceneView {
        private GameRenderingManager manager;
        
        private ArrayList layers;
        
        public ArrayList Layers {
            get {
                return this.layers;
            }
        }
        
        public SceneView(GameRenderingManager manager) {
            this.layers = new ArrayList();
            this.manager = manager;
        }
        
        /// <summary>
        /// Appends, so the newest layer gets the highest index on the next Render.
        /// </summary>
        public LayerView AddLayer() {
            LayerView layer = new LayerView();
            this.layers.Add(layer);
            return layer;
        }
        
        public LayerView InsertLayer(int index) {
            LayerView layer = new LayerView();
            this.layers.Insert(index, layer);
            return layer;
        }
        
        public int LayerIndex(LayerView layer) {
            return this.layers.IndexOf(layer);
        }
        
        public LayerView GetLayer(int index) {
            return ((LayerView)(this.layers[index]));
        }
        
        /// <summary>
        /// The index counts positions after removal: with [A, B, C], moving A to 2 gives [B, C, A].
        /// A layer not yet in the list is simply inserted, and an index past the end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void MoveLayer(int index, LayerView layer) {
            this.layers.Remove(layer);
            this.layers.Insert(index, layer);
        }
        
        public void RemoveLayer(LayerView layer) {
            layer.ClearGameRenderingView();
            this.layers.Remove(layer);
        }
        
        public void ClearLayer() {
            LayerView layer;
            IEnumerator layerIt = this.layers.GetEnumerator();
            while (layerIt.MoveNext()) {
                layer = ((LayerView)(layerIt.Current));
                layer.ClearGameRenderingView();
            }
            this.layers.Clear();
        }
        
        public void DeleteAll() {
            LayerView layer;
            IEnumerator layerIt = this.layers.GetEnumerator();
            while (layerIt.MoveNext()) {
                layer = ((LayerView)(layerIt.Current));
                layer.DeleteGameRenderingView(this.manager);
            }
            this.layers.Clear();
        }
        
        internal void Render() {
            LayerView layer;
            int layerIndex = 0;
            IEnumerator layerIt = this.layers.GetEnumerator();
            while (layerIt.MoveNext()) {
                layer = ((LayerView)(layerIt.Current));
                // The step of 4 keeps offsets of up to +3, such as the +1 and +2 that
                // CharacterStatusView adds to its parts, from reaching the next layer's index.
                layer.LayerIndex = (layerIndex * 4);
                layer.Render(this.manager);
                layerIndex = (layerIndex + 1);
            }
        }
        
        internal void SetLayerMinus1() {
            LayerView layer;
            IEnumerator layerIt = this.layers.GetEnumerator();
            while (layerIt.MoveNext()) {
                layer = ((LayerView)(layerIt.Current));
                layer.SetLayerMinus1(this.manager);
            }
        }
    }
}
