/*
 * Wraps one LineView from the component layer as a GameRenderingView, sending layer index,
 * visibility and deletion straight to it. Initialize must supply the LineView before any other
 * member is used.
 */
namespace Zalletix.GameRendering {
    using Zalletix.Rendering.ComponentLayer;
    using System.Drawing;
    
    public class LineViewWrapper : GameRenderingView {
        private LineView lineView;
        
        internal LineView GetLineView() {
            return this.lineView;
        }
        
        internal override int LayerIndex {
            get {
                return this.lineView.LayerIndex;
            }
            set {
                this.lineView.LayerIndex = value;
            }
        }
        
        public LineViewWrapper() {
        }
        
        internal void Initialize(LineView lineView) {
            this.lineView = lineView;
        }
        
        internal override void Finalize(GameRenderingManager manager) {
            manager.Manager.DeleteRenderView(this.lineView);
        }
        
        /// <summary>
        /// Nothing happens per frame here. Drawing is done in DrawLine and shown through
        /// ViewVisible.
        /// </summary>
        internal override void Render(GameRenderingManager manager) {
        }
        
        internal override void SetVisible(bool visible) {
            this.lineView.ViewVisible = visible;
        }
        
        /// <summary>
        /// Draws on the wrapped LineView right away rather than during Render.
        /// </summary>
        public void DrawLine(Point p0, Point p1, int color) {
            this.lineView.DrawLine(p0, p1, color);
        }
    }
}
