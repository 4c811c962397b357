/*
 * Groups several AnimationView objects that share one position, transform and layer into a single
 * character, of which only the one at activeIndex is shown each frame. Most properties write a
 * value to every animation and read it back from the first, so reads need at least one animation
 * supplied by Initialize. While the character is in a layer, it is registered in the TableMap grid
 * cells covered by its transformed bounds. GetTableMapRect computes those cells, AddRenderView and
 * RemoveRenderView fill and empty them, and the DestinationPoint setter moves the character
 * between them.
 */
namespace Zalletix.GameRendering {
    using Microsoft.DirectX;
    using Zalletix.Model.Enums;
    using Zalletix.Rendering.ComponentLayer;
    using System.Collections;
    using System.Drawing;
    using Zalletix.Model.Events;
    using Zalletix.Model.Materials;
    
    public class CharacterView : GameRenderingView {
        /// <summary>
        /// AnimationView items in order. The setters keep them in step, so switching activeIndex
        /// shows another animation at the same place with the same transform.
        /// </summary>
        private ArrayList animations;
        
        /// <summary>
        /// Index of the animation that Render shows; GetInverseDirection also reads it as a
        /// direction number from 0 to 3.
        /// </summary>
        private int activeIndex;
        
        /// <summary>
        /// When this holds an Event, ActiveIndex copies each new value into its Direction.
        /// </summary>
        private object model;
        
        private Point position = new Point(0, 0);
        
        public object Model {
            get {
                return this.model;
            }
            set {
                this.model = value;
            }
        }
        
        public Point Position {
            get {
                return this.position;
            }
            set {
                this.position = value;
            }
        }
        
        internal override int LayerIndex {
            get {
                AnimationView animation;
                animation = ((AnimationView)(this.animations[0]));
                return animation.LayerIndex;
            }
            set {
                int count;
                AnimationView animation;
                int i;
                count = this.animations.Count;
                i = 0;
                for (; (i < count); i = (i + 1)) {
                    animation = ((AnimationView)(this.animations[i]));
                    animation.LayerIndex = value;
                }
            }
        }
        
        public Point DestinationPoint {
            get {
                AnimationView animation;
                animation = ((AnimationView)(this.animations[0]));
                return animation.DestinationPoint;
            }
            set {
                int count;
                int i;
                AnimationView animation;
                // A character in a layer leaves the cells of the position it is at, which
                // RemoveRenderView reads, before it moves, and enters those of its new position.
                if ((this.Layer != null)) {
                    this.RemoveRenderView();
                }
                count = this.animations.Count;
                i = 0;
                for (; (i < count); i = (i + 1)) {
                    animation = ((AnimationView)(this.animations[i]));
                    animation.DestinationPoint = value;
                }
                if ((this.Layer != null)) {
                    this.AddRenderView();
                }
            }
        }
        
        public int AnimationIndex {
            get {
                AnimationView animation;
                animation = ((AnimationView)(this.animations[0]));
                return animation.AnimationIndex;
            }
            set {
                int count;
                AnimationView animation;
                int i;
                count = this.animations.Count;
                i = 0;
                for (; (i < count); i = (i + 1)) {
                    animation = ((AnimationView)(this.animations[i]));
                    animation.AnimationIndex = value;
                }
            }
        }
        
        public int AnimationSpeed {
            get {
                AnimationView animation;
                animation = ((AnimationView)(this.animations[0]));
                return animation.AnimationSpeed;
            }
            set {
                AnimationView animation;
                int count;
                int i;
                count = this.animations.Count;
                i = 0;
                for (; (i < count); i = (i + 1)) {
                    animation = ((AnimationView)(this.animations[i]));
                    animation.AnimationSpeed = value;
                }
            }
        }
        
        public int RectColor {
            get {
                AnimationView animation;
                animation = ((AnimationView)(this.animations[0]));
                return animation.RectColor;
            }
            set {
                AnimationView animation;
                int count;
                int i;
                count = this.animations.Count;
                i = 0;
                for (; (i < count); i = (i + 1)) {
                    animation = ((AnimationView)(this.animations[i]));
                    animation.RectColor = value;
                }
            }
        }
        
        public Matrix Transform {
            get {
                AnimationView animation;
                animation = ((AnimationView)(this.animations[0]));
                return animation.Transform;
            }
            set {
                AnimationView animation;
                int count;
                int i;
                count = this.animations.Count;
                i = 0;
                for (; (i < count); i = (i + 1)) {
                    animation = ((AnimationView)(this.animations[i]));
                    animation.Transform = value;
                }
            }
        }
		
		/// <summary>
		/// The setter does not touch the animations; the change shows when Render next runs.
		/// </summary>
		public int ActiveIndex {
			get {
				return this.activeIndex;
			}
			set {
				this.activeIndex = value;
				Event e = this.Model as Event;
				if (e != null) {
					e.Direction = this.activeIndex;
				}
			}
		}
		
		/// <summary>
		/// Pairs 0 with 3 and 1 with 2, so activeIndex 1 gives 2; any value outside 0 to 3 gives 0.
		/// </summary>
		public int GetInverseDirection() {
			if (this.activeIndex == 0) {
				return 3;
			}
			if (this.activeIndex == 1) {
				return 2;
			}
			if (this.activeIndex == 2) {
				return 1;
			}
			if (this.activeIndex == 3) {
				return 0;
			}
			return 0;
		}
        
        /// <summary>
        /// Every animation gets the same texture file and transparency flag.
        /// </summary>
        public void SetTexture(string fileName, bool leftTopTransparent) {
			{
				AnimationView animation;
				IEnumerator animations = this.animations.GetEnumerator();
				while (animations.MoveNext()) {
					animation = ((AnimationView)(animations.Current));
					animation.SetTexture(fileName, leftTopTransparent);
				}
			}
        }
        
        public void SetTexture(Material material) {
			// The file path is the folder for the material's type joined directly to its file
			// name, and the transparency flag comes from the material.
			string filename = (Folders.GetMaterialFolder(material.MaterialType) + material.Filename);
			{
				AnimationView animation;
				IEnumerator animations = this.animations.GetEnumerator();
				while (animations.MoveNext()) {
					animation = ((AnimationView)(animations.Current));
					animation.SetTexture(filename, material.IsTransparencyByTopLeftPixel);
				}
			}
        }
        
        /// <summary>
        /// Returns, in grid cells, the box around the first frame of the first animation after
        /// Transform is applied; it needs Layer to be set. Each of the four corners (x, y), (x + w,
        /// y), (x + w, y + h) and (x, y + h) is mapped with the 2D part of the matrix in row-vector
        /// form, x' = x*M11 + y*M21 + M41, and widened by half a pixel. Width and height are cell
        /// differences, so Right and Bottom are the last covered cells and callers loop up to them
        /// inclusively.
        /// </summary>
        internal Rectangle GetTableMapRect() {
            Rectangle rect;
            AnimationView animation;
            animation = ((AnimationView)(this.animations[0]));
            Rectangle source = ((Rectangle)(animation.FrameList[0]));
            Size size;
            Point position = this.DestinationPoint;
            Matrix transform;
            // The start values are the extremes, so the first corner always sets both corners of
            // the box.
            Point leftTop = new Point(int.MaxValue, int.MaxValue);
            Point rightBottom = new Point(int.MinValue, int.MinValue);
            size = source.Size;
			transform = this.Transform;
            float x = ((position.X * transform.M11) 
                        + ((position.Y * transform.M21) + transform.M41));
            float y = ((position.X * transform.M12) 
                        + ((position.Y * transform.M22) + transform.M42));
            if ((leftTop.X > (x - 0.5f))) {
                leftTop.X = ((int)((x - 0.5f)));
            }
            if ((leftTop.Y > (y - 0.5f))) {
                leftTop.Y = ((int)((y - 0.5f)));
            }
            if ((rightBottom.X < (x + 0.5f))) {
                rightBottom.X = ((int)((x + 0.5f)));
            }
            if ((rightBottom.Y < (y + 0.5f))) {
                rightBottom.Y = ((int)((y + 0.5f)));
            }
			x = ((position.X + size.Width) 
						* transform.M11 
						+ ((position.Y * transform.M21) + transform.M41));
			y = ((position.X + size.Width) 
						* transform.M12 
						+ ((position.Y * transform.M22) + transform.M42));
			if ((leftTop.X > (x - 0.5f))) {
                leftTop.X = ((int)((x - 0.5f)));
			}
			if ((leftTop.Y > (y - 0.5f))) {
                leftTop.Y = ((int)((y - 0.5f)));
			}
			if ((rightBottom.X < (x + 0.5f))) {
                rightBottom.X = ((int)((x + 0.5f)));
			}
			if ((rightBottom.Y < (y + 0.5f))) {
                rightBottom.Y = ((int)((y + 0.5f)));
            }
            x = (((position.X + size.Width) * transform.M11) 
                        + (((position.Y + size.Height) 
                        * transform.M21) + transform.M41));
            y = (((position.X + size.Width) 
                        * transform.M12) 
                        + (((position.Y + size.Height) 
                        * transform.M22) + transform.M42));
            if ((leftTop.X > (x - 0.5f))) {
                leftTop.X = ((int)((x - 0.5f)));
            }
            if ((leftTop.Y > (y - 0.5f))) {
                leftTop.Y = ((int)((y - 0.5f)));
            }
            if ((rightBottom.X < (x + 0.5f))) {
                rightBottom.X = ((int)((x + 0.5f)));
            }
            if ((rightBottom.Y < (y + 0.5f))) {
                rightBottom.Y = ((int)((y + 0.5f)));
            }
            x = (((position.X) * transform.M11) 
                        + (((position.Y + size.Height) 
                        * transform.M21) + transform.M41));
            y = (((position.X) * transform.M12) 
                        + (((position.Y + size.Height) 
                        * transform.M22) + transform.M42));
            if ((leftTop.X > (x - 0.5f))) {
                leftTop.X = ((int)((x - 0.5f)));
            }
            if ((leftTop.Y > (y - 0.5f))) {
                leftTop.Y = ((int)((y - 0.5f)));
            }
            if ((rightBottom.X < (x + 0.5f))) {
                rightBottom.X = ((int)((x + 0.5f)));
            }
            if ((rightBottom.Y < (y + 0.5f))) {
                rightBottom.Y = ((int)((y + 0.5f)));
            }
            // Rounded down, so a corner left of or above the origin falls in cell -1.
            leftTop.X = (int)System.Math.Floor((double)leftTop.X / this.Layer.TablePieceWidth);
            leftTop.Y = (int)System.Math.Floor((double)leftTop.Y / this.Layer.TablePieceHeight);
            rightBottom.X = (int)System.Math.Floor((double)rightBottom.X / this.Layer.TablePieceWidth);
            rightBottom.Y = (int)System.Math.Floor((double)rightBottom.Y / this.Layer.TablePieceHeight);
            // With an identity transform, position (250, 10) and a 32 by 32 frame, the pixel box
            // is 249..282 by 9..42. With 256-pixel cells that gives cells 0..1 by 0..0 and the
            // rectangle (0, 0, 1, 0).
            rect = new Rectangle(leftTop.X, leftTop.Y, (rightBottom.X - leftTop.X), (rightBottom.Y - leftTop.Y));
            return rect;
        }
        
        /// <summary>
        /// Does nothing without animations. Otherwise it adds this view to every grid cell its box
        /// covers, wrapping coordinates around the table so the grid repeats.
        /// </summary>
        internal override void AddRenderView() {
            if ((this.animations.Count <= 0)) {
                return;
            }
            Rectangle rect;
            int tableX;
            int right;
            int tableY;
            int bottom;
            rect = this.GetTableMapRect();
            right = rect.Right;
            bottom = rect.Bottom;
            // The view stays hidden until the next LayerView.Render finds it in a cell under the
            // camera and sets LayerVisible again.
            this.LayerVisible = false;
            int coordinateX;
            int coordinateY;
            for (tableY = rect.Top; (tableY <= bottom); tableY = (tableY + 1)) {
                // The C# % operator keeps the sign of the left operand, so a negative row is
                // shifted up; row -1 in a 60-row table becomes 59.
                coordinateY = (tableY % this.Layer.TableHeight);
                if ((coordinateY < 0)) {
                    coordinateY = (coordinateY + this.Layer.TableHeight);
                }
                ArrayList tableMapY = ((ArrayList)(this.Layer.TableMap[coordinateY]));
                for (tableX = rect.Left; (tableX <= right); tableX = (tableX + 1)) {
                    coordinateX = (tableX % this.Layer.TableWidth);
                    if ((coordinateX < 0)) {
                        coordinateX = (coordinateX + this.Layer.TableWidth);
                    }
                    Hashtable tableMapXY = ((Hashtable)(tableMapY[coordinateX]));
                    // Hashtable.Add throws if this view is already in the cell, so each add must
                    // follow a matching removal or a freshly built table.
                    tableMapXY.Add(this, this);
                }
            }
        }
        
        /// <summary>
        /// Recomputes the cells from the current DestinationPoint, Transform and first frame, so it
        /// must run before any of these change; otherwise it empties different cells than
        /// AddRenderView filled. Hashtable.Remove ignores cells that do not hold this view.
        /// </summary>
        internal override void RemoveRenderView() {
            if ((this.animations.Count <= 0)) {
                return;
            }
            Rectangle rect;
            int tableX;
            int right;
            int tableY;
            int bottom;
            rect = this.GetTableMapRect();
            right = rect.Right;
            bottom = rect.Bottom;
            int coordinateX;
            int coordinateY;
            for (tableY = rect.Top; (tableY <= bottom); tableY = (tableY + 1)) {
                coordinateY = (tableY % this.Layer.TableHeight);
                if ((coordinateY < 0)) {
                    coordinateY = (coordinateY + this.Layer.TableHeight);
                }
                ArrayList tableMapY = ((ArrayList)(this.Layer.TableMap[coordinateY]));
                for (tableX = rect.Left; (tableX <= right); tableX = (tableX + 1)) {
                    coordinateX = (tableX % this.Layer.TableWidth);
                    if ((coordinateX < 0)) {
                        coordinateX = (coordinateX + this.Layer.TableWidth);
                    }
                    Hashtable tableMapXY = ((Hashtable)(tableMapY[coordinateX]));
                    tableMapXY.Remove(this);
                }
            }
        }
        
        /// <summary>
        /// Starts with no animations; Initialize must run before any property is read.
        /// </summary>
        public CharacterView() {
            this.animations = new ArrayList();
        }
        
        /// <summary>
        /// Copies the item references into this view's own list, replacing any earlier animations;
        /// it does not register them in a layer.
        /// </summary>
        internal void Initialize(ArrayList animations) {
            this.animations.Clear();
			int count, i;
            count = animations.Count;
            i = 0;
            for (; (i < count); i = (i + 1)) {
                this.animations.Add(animations[i]);
            }
        }
        
        /// <summary>
        /// Afterwards the list is empty, so AddRenderView and RemoveRenderView return at once and
        /// the first-item reads throw.
        /// </summary>
        internal override void Finalize(GameRenderingManager manager) {
            AnimationView animation;
            int count;
            int i;
            count = this.animations.Count;
            i = 0;
            for (; (i < count); i = (i + 1)) {
                animation = ((AnimationView)(this.animations[i]));
                manager.Manager.DeleteRenderView(animation);
            }
            this.animations.Clear();
        }
        
        /// <summary>
        /// An index outside the list is ignored without error.
        /// </summary>
        public void AddFrameRectangle(int index, Rectangle source) {
            if ((index < 0)) {
                return;
            }
            if ((index >= this.animations.Count)) {
                return;
            }
            AnimationView animation = ((AnimationView)(this.animations[index]));
            animation.AddFrameRectangle(source);
        }
        
        public void ClearFrameRectangle(int index) {
            if ((index < 0)) {
                return;
            }
            if ((index >= this.animations.Count)) {
                return;
            }
            AnimationView animation = ((AnimationView)(this.animations[index]));
            animation.ClearFrameRectangle();
        }
        
        /// <summary>
        /// Decides visibility for this frame. With four animations, activeIndex 2, and both Visible
        /// and LayerVisible true, only the third animation is shown; if either flag is false or
        /// activeIndex is out of range, none is shown.
        /// </summary>
        internal override void Render(GameRenderingManager manager) {
            AnimationView animation;
            int count;
            int i;
            count = this.animations.Count;
            i = 0;
            for (; (i < count); i = (i + 1)) {
                animation = ((AnimationView)(this.animations[i]));
                if ((i != this.activeIndex)) {
                    animation.Visible = false;
                }
                else if ((this.Visible && this.LayerVisible)) {
                    animation.Visible = true;
                }
                else {
                    animation.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// Writes ViewVisible on every animation; this is a separate flag from the Visible that
        /// Render sets each frame.
        /// </summary>
        internal override void SetVisible(bool visible) {
            AnimationView animation;
            int count;
            int i;
            count = this.animations.Count;
            i = 0;
            for (; (i < count); i = (i + 1)) {
                animation = ((AnimationView)(this.animations[i]));
                animation.ViewVisible = visible;
            }
        }
    }
}
