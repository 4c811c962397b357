/*
 * Base class for components drawn through a ComponentManager. Its two visibility flags decide
 * whether the view sits in the manager's visible or invisible table and when subclasses receive
 * SetVisible.
 */
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer {
	/// <summary>
	/// RenderViewクラスの概要の説明です。
	/// </summary>
	public abstract class RenderView {
		private bool visible = true;
		private bool viewVisible = true;
		private ComponentManager componentManager;

		public abstract int LayerIndex {
			get;
			set;
		}

		public bool Visible {
			get {
				return visible;
			}
			set {
				// A view counts as shown only while both Visible and ViewVisible are true, and the
				// tables change only when that combined state flips. For example, setting Visible
				// to true while ViewVisible is false just stores the flag. Manager must be set
				// before either flag changes.
				if(value && !visible && viewVisible) {
					componentManager.RenderViewHash.Add(this, this);
					componentManager.RenderViewHashInvisible.Remove(this);
					SetVisible(true);
				}
				if(!value && visible && viewVisible) {
					componentManager.RenderViewHashInvisible.Add(this, this);
					componentManager.RenderViewHash.Remove(this);
					SetVisible(false);
				}
				visible = value;
			}
		}

		public bool ViewVisible {
			get {
				return viewVisible;
			}
			set {
				if(value && !viewVisible && visible) {
					componentManager.RenderViewHash.Add(this, this);
					componentManager.RenderViewHashInvisible.Remove(this);
					SetVisible(true);
				}
				if(!value && viewVisible && visible) {
					componentManager.RenderViewHashInvisible.Add(this, this);
					componentManager.RenderViewHash.Remove(this);
					SetVisible(false);
				}
				viewVisible = value;
			}
		}

		internal ComponentManager Manager {
			get {
				return componentManager;
			}
			set {
				componentManager = value;
			}
		}

		/// <summary>
		/// Empty defaults for subclasses to override: releasing resources, issuing draw requests,
		/// and passing visibility on to owned resources.
		/// </summary>
		internal virtual void Finalize(D3DDeviceWrapper device) {}
		internal virtual void Render(D3DDeviceWrapper device) {}
		internal virtual void SetVisible(bool visible) {}
	}
}
