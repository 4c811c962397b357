/*
 * Owns one Direct3D device and registries of the wrappers created through it. Meshes, text, lines
 * and divided-texture meshes sit in Hashtables keyed by the wrapper itself, and textures are keyed
 * by name. Callers run Initialize first and then, each frame, Clear, Render and Present. CleanUp
 * releases the wrappers in every resource table and empties them. Render works layer by layer: for
 * each layer it resets, sizes, locks, fills and unlocks the vertex buffers tracked in
 * ImageFileInfo entries, then draws textured meshes, untextured meshes, lines and text. The camera
 * matrix is stored together with a cached inverse.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Zalletix.Framework.Logging;

namespace Zalletix.Rendering.APIWrapper {
	/// <summary>
	/// D3DDeviceWrapperクラスの概要の説明です。
	/// </summary>
	public class D3DDeviceWrapper {
		/// <summary>
		/// Null until Initialize creates the device; CleanUp sets it back to null only in windowed
		/// mode.
		/// </summary>
		private Device device;
		/// <summary>
		/// Visible mesh wrappers, each stored with itself as both key and value, so Remove needs
		/// only the object reference.
		/// </summary>
		private Hashtable meshHash;
		/// <summary>
		/// The Delete methods and CleanUp search this table as well as the visible one, so a
		/// wrapper is released whichever table holds it.
		/// </summary>
		private Hashtable meshHashInvisible;
		/// <summary>
		/// Keyed by file name or given name, so repeated requests for one name share a single
		/// wrapper.
		/// </summary>
		private Hashtable textureHash;
		private Hashtable textHash;
		private Hashtable textHashInvisible;
		private Hashtable dividedTextureMeshHash;
		private Hashtable dividedTextureMeshHashInvisible;
		private Hashtable lineHash;
		/// <summary>
		/// ImageFileInfo values whose per-layer lists (MeshListList, MeshSizeListList,
		/// MeshCountListList, MeshLockListList) Render indexes by layer number.
		/// </summary>
		private Hashtable imageFileInfoHash;
		/// <summary>
		/// One Hashtable of DividedTextureMesh per layer index; Render appends empty tables until
		/// there is one for each layer in use.
		/// </summary>
		private ArrayList layers;
		/// <summary>
		/// Drawn without a texture during Render and emptied at the end of every Render call.
		/// </summary>
		private ArrayList noTextureMeshList;
		private Matrix camera;
		/// <summary>
		/// Kept in step with camera by the Camera setter and by both SetCamera overloads.
		/// </summary>
		private Matrix inverseCamera;
		private Color clearColor;
		private Panel hiddenPanel;
		/// <summary>
		/// Read by CleanUp to decide whether the device is disposed.
		/// </summary>
		private bool windowed = true;

		internal Device D3DDevice {
			get {
				return device;
			}
		}

		public D3DDeviceWrapper() {
			meshHash = new Hashtable();
			textureHash = new Hashtable();
			textHash = new Hashtable();
			dividedTextureMeshHash = new Hashtable();
			meshHashInvisible = new Hashtable();
			textHashInvisible = new Hashtable();
			dividedTextureMeshHashInvisible = new Hashtable();
			imageFileInfoHash = new Hashtable();
			lineHash = new Hashtable();
			layers = new ArrayList();
			noTextureMeshList = new ArrayList();
			// Assigning through the property rather than the field also fills inverseCamera; the
			// zero translation gives the identity matrix.
			Camera = Matrix.Translation(0, 0, 0);
			clearColor = Color.Black;
		}

		public int Width {
			get {
				return device.Viewport.Width;
			}
			set {
				// Viewport is a value type, so the modified copy has to be written back to reach
				// the device; the device must already exist.
				Viewport tmp = device.Viewport;
				tmp.Width = value;
				device.Viewport = tmp;
			}
		}

		public int Height {
			get {
				return device.Viewport.Height;
			}
			set {
				Viewport tmp = device.Viewport;
				tmp.Height = value;
				device.Viewport = tmp;
			}
		}

		public Matrix Camera {
			get {
				return camera;
			}
			set {
				camera = value;
				// SetCamera, which writes M41 and M42 directly, updates the inverse too.
				inverseCamera = Matrix.Invert(camera);
			}
		}

		public Matrix InverseCamera {
			get {
				return inverseCamera;
			}
		}

		public Color ClearColor {
			get {
				return clearColor;
			}
			set {
				clearColor = value;
			}
		}

		internal Hashtable MeshHash {
			get {
				return meshHash;
			}
		}

		internal Hashtable MeshHashInvisible {
			get {
				return meshHashInvisible;
			}
		}

		internal Hashtable DividedTextureMeshHash {
			get {
				return dividedTextureMeshHash;
			}
		}

		internal Hashtable DividedTextureMeshHashInvisible {
			get {
				return dividedTextureMeshHashInvisible;
			}
		}

		internal Hashtable LineHash {
			get {
				return lineHash;
			}
		}

		internal Hashtable TextHash {
			get {
				return textHash;
			}
		}

		internal Hashtable TextHashInvisible {
			get {
				return textHashInvisible;
			}
		}

		internal Hashtable ImageFileInfoHash {
			get {
				return imageFileInfoHash;
			}
		}

		internal ArrayList Layers {
			get {
				return layers;
			}
		}

		/// <summary>
		/// controlがnullだったらパネルを生成
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public bool Initialize(Control control, bool isWindowMode) {
			// With a null control, the back buffer takes the size of the first screen and a new
			// hidden Panel supplies the window handle; otherwise the control's size and handle are
			// used. Both paths use adapter 0, a hardware device with software vertex processing,
			// one back buffer in the current display format and a D24S8 depth-stencil. Exceptions
			// are logged as Fatal, and the result is true only when a device exists.
			try {
				windowed = isWindowMode;
				if (control == null) {
					Screen[] screens = Screen.AllScreens;
					PresentParameters pp = new PresentParameters();
					pp.Windowed = isWindowMode;
					pp.SwapEffect = SwapEffect.Discard;
					pp.BackBufferCount = 1;
					pp.BackBufferFormat = Manager.Adapters[0].CurrentDisplayMode.Format;
					pp.BackBufferWidth = screens[0].Bounds.Width;
					pp.BackBufferHeight = screens[0].Bounds.Height;
					pp.EnableAutoDepthStencil = true;
					pp.AutoDepthStencilFormat = DepthFormat.D24S8;
					hiddenPanel = new Panel();
					device = new Device(0, DeviceType.Hardware, hiddenPanel.Handle, CreateFlags.SoftwareVertexProcessing, new PresentParameters[] { pp });
				}
				else {
					PresentParameters pp = new PresentParameters();
					pp.Windowed = isWindowMode;
					pp.SwapEffect = SwapEffect.Discard;
					pp.BackBufferCount = 1;
					pp.BackBufferFormat = Manager.Adapters[0].CurrentDisplayMode.Format;
					pp.BackBufferWidth = control.Width;
					pp.BackBufferHeight = control.Height;
					pp.EnableAutoDepthStencil = true;
					pp.AutoDepthStencilFormat = DepthFormat.D24S8;
					device = new Device(0, DeviceType.Hardware, control.Handle, CreateFlags.SoftwareVertexProcessing, new PresentParameters[] { pp });
				}
				if (device == null) {
					Logger.Log(LogLevels.Error, "cannot initialize Device");
				}
			}
			catch(Exception e) {
				Logger.Log(LogLevels.Fatal, e.ToString());
			}
			return device != null;
		}

		public void CleanUp() {
			// Each wrapper's own CleanUp runs before its table is cleared, so no released wrapper
			// stays reachable from the tables.
			foreach(DictionaryEntry pair in dividedTextureMeshHash) {
				DividedTextureMesh dtm = (DividedTextureMesh)pair.Value;
				dtm.CleanUp();
			}
			dividedTextureMeshHash.Clear();
			foreach(DictionaryEntry pair in dividedTextureMeshHashInvisible) {
				DividedTextureMesh dtm = (DividedTextureMesh)pair.Value;
				dtm.CleanUp();
			}
			dividedTextureMeshHashInvisible.Clear();
			foreach(DictionaryEntry pair in meshHash) {
				D3DMeshWrapper mw = (D3DMeshWrapper)pair.Value;
				mw.CleanUp();
			}
			meshHash.Clear();
			foreach(DictionaryEntry pair in meshHashInvisible) {
				D3DMeshWrapper mw = (D3DMeshWrapper)pair.Value;
				mw.CleanUp();
			}
			meshHashInvisible.Clear();
			foreach(DictionaryEntry pair in meshHashInvisible) {
				D3DMeshWrapper mw = (D3DMeshWrapper)pair.Value;
				mw.CleanUp();
			}
			meshHashInvisible.Clear();
			foreach(DictionaryEntry pair in textureHash) {
				D3DTextureWrapper tw = (D3DTextureWrapper)pair.Value;
				tw.CleanUp();
			}
			textureHash.Clear();
			foreach(DictionaryEntry pair in textHash) {
				D3DTextWrapper tw = (D3DTextWrapper)pair.Value;
				tw.CleanUp();
			}
			textHash.Clear();
			foreach(DictionaryEntry pair in textHashInvisible) {
				D3DTextWrapper tw = (D3DTextWrapper)pair.Value;
				tw.CleanUp();
			}
			textHashInvisible.Clear();
			foreach(DictionaryEntry pair in lineHash) {
				D3DLineWrapper lw = (D3DLineWrapper)pair.Value;
				lw.CleanUp();
			}
			lineHash.Clear();
			// In full-screen mode the device is neither disposed nor cleared here.
			if(windowed && device != null) {
				device.Dispose();
				device = null;
			}
		}
		/// <summary>
		/// (x, y) =>
		///
		/// [ 1   0   0  x ]
		/// [ 0   1   0  y ]
		/// [ 0   0   1  0 ]
		/// [ 0   0   0  1 ]
		///
		/// という設定を行う
		/// カメラが(x, y)上にある状態にしたければ、(-x, -y)を設定する
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void SetCamera(float x, float y) {
			// Only the translation terms change. Scale in M11 and M22 is kept, and InverseCamera
			// follows the moved camera.
			camera.M41 = x;
			camera.M42 = y;
			inverseCamera = Matrix.Invert(camera);
		}

		public void SetCamera(Vector2 v) {
			camera.M41 = v.X;
			camera.M42 = v.Y;
			inverseCamera = Matrix.Invert(camera);
		}

		/// <summary>
		/// Returns only the translation terms; any scale in M11 and M22 is left out.
		/// </summary>
		public Vector2 GetCamera() {
			return new Vector2(camera.M41, camera.M42);
		}

		public D3DMeshWrapper CreateMeshWrapper() {
			D3DMeshWrapper meshWrapper = new D3DMeshWrapper();
			meshWrapper.Initialize(this);
			// New wrappers start in the visible table.
			meshHash.Add(meshWrapper, meshWrapper);
			return meshWrapper;
		}

		public void DeleteMeshWrapper(D3DMeshWrapper meshWrapper) {
			// Both tables are tried so the caller need not know which one holds the wrapper;
			// removing an absent key leaves a Hashtable unchanged.
			meshHash.Remove(meshWrapper);
			meshHashInvisible.Remove(meshWrapper);
			meshWrapper.CleanUp();
		}

		public D3DTextureWrapper GetTextureWrapper(string fileName) {
			// A name already present returns the cached wrapper; this method does not change
			// RefCount.
			if(textureHash.ContainsKey(fileName))
				return (D3DTextureWrapper)textureHash[fileName];
			D3DTextureWrapper textureWrapper = new D3DTextureWrapper();
			textureWrapper.Initialize(this, fileName);
			textureHash.Add(fileName, textureWrapper);
			return textureWrapper;
		}

		public D3DTextureWrapper GetTextureWrapper(string Name, int width, int height) {
			// When the name exists, width and height are ignored and the cached wrapper is
			// returned.
			if (textureHash.ContainsKey(Name))
				return (D3DTextureWrapper)textureHash[Name];
			D3DTextureWrapper textureWrapper = new D3DTextureWrapper();
			textureWrapper.Initialize(this, Name, width, height);
			textureHash.Add(Name, textureWrapper);
			return textureWrapper;
		}

		public bool isThereTextureWrapper(string Name) {
			// The Hashtable indexer yields null for a missing key, so this tests whether the name
			// is registered.
			if (textureHash[Name] != null)
				return true;
			return false;
		}

		internal void DeleteTextureWrapper(D3DTextureWrapper textureWrapper) {
			// Removes the entry stored under the wrapper's TextureName and then releases the
			// wrapper.
			textureHash.Remove(textureWrapper.TextureName);
			textureWrapper.CleanUp();
		}

		public int ReleaseTextureWrapper(D3DTextureWrapper textureWrapper) {
			// Example: RefCount 2 returns 1 and keeps the wrapper; RefCount 1 drops to 0, the
			// wrapper is deleted and 0 is returned.
			textureWrapper.RefCount--;
			if( textureWrapper.RefCount <= 0)
				DeleteTextureWrapper(textureWrapper);
			return textureWrapper.RefCount;
		}

		public int AddRefTextureWrapper(D3DTextureWrapper textureWrapper) {
			textureWrapper.RefCount++;
			return textureWrapper.RefCount;
		}

		public D3DTextWrapper CreateTextWrapper(FontParameter fontParameter) {
			D3DTextWrapper textWrapper = new D3DTextWrapper();
			textWrapper.Initialize(this, fontParameter);
			// Text wrappers follow the same self-keyed pattern as meshes and start in the visible
			// table.
			textHash.Add(textWrapper, textWrapper);
			return textWrapper;
		}

		public void DeleteTextWrapper(D3DTextWrapper textWrapper) {
			textHash.Remove(textWrapper);
			textHashInvisible.Remove(textWrapper);
			textWrapper.CleanUp();
		}

		public D3DLineWrapper CreateLineWrapper() {
			D3DLineWrapper lineWrapper = new D3DLineWrapper();
			lineWrapper.Initialize(this);
			lineHash.Add(lineWrapper, lineWrapper);
			return lineWrapper;
		}

		public void DeleteLineWrapper(D3DLineWrapper lineWrapper) {
			// Lines have no invisible table, so one removal is enough.
			lineHash.Remove(lineWrapper);
			lineWrapper.CleanUp();
		}
		// メモ
		// メッシュは作成しない可能性もあるので、マップ管理する

		public DividedTextureMesh CreateDividedTextureMesh(string fileName, bool leftTopTransparent) {
			DividedTextureMesh dividedTextureMesh = new DividedTextureMesh();
			// Any exception from Initialize yields null, and the failed mesh is never registered.
			try {
				dividedTextureMesh.Initialize(this, fileName, leftTopTransparent);
			}
			catch {
				return null;
			}
			dividedTextureMeshHash.Add(dividedTextureMesh, dividedTextureMesh);
			return dividedTextureMesh;
		}

		public void DeleteDividedTextureMesh(DividedTextureMesh dividedTextureMesh) {
			dividedTextureMeshHash.Remove(dividedTextureMesh);
			dividedTextureMeshHashInvisible.Remove(dividedTextureMesh);
			dividedTextureMesh.CleanUp();
		}

		public void Clear() {
			// Target is filled with clearColor, depth is reset to 1.0 and stencil to 0; Initialize
			// must have succeeded first.
			device.Clear(ClearFlags.Target | ClearFlags.ZBuffer | ClearFlags.Stencil, clearColor, 1.0f, 0);
		}

		public void Render() {
			// Without a device nothing is drawn, and noTextureMeshList is not emptied.
			if (device == null)
				return;
			{
				//レイヤーの最高値を見つける
				int numLayer = 0;
				// numLayer ends as one more than the highest LayerIndex among visible meshes and
				// lines; for example, visible meshes on layers 0 and 2 give 3. Text wrappers are
				// not counted, so text on a higher layer is not reached by the layer loop.
				foreach(DictionaryEntry pair in meshHash) {
					D3DMeshWrapper mesh = (D3DMeshWrapper)pair.Value;
					if(mesh.Visible && numLayer <= mesh.LayerIndex)
						numLayer = mesh.LayerIndex + 1;
				}
				foreach(DictionaryEntry pair in lineHash) {
					D3DLineWrapper mesh = (D3DLineWrapper)pair.Value;
					if(mesh.Visible && numLayer <= mesh.LayerIndex)
						numLayer = mesh.LayerIndex + 1;
				}
				// 足りないレイヤーを作れ
				for(int i = layers.Count; i < numLayer; i++)
					layers.Add(new Hashtable());

				// 描画開始
				device.BeginScene();

				// Set once per Render: source-alpha blending, an alpha test that keeps only pixels
				// whose alpha is greater than the reference, and texture stage 0 multiplying
				// diffuse by texture for both colour and alpha.
				device.SetRenderState(RenderStates.AlphaBlendEnable, true);
				device.SetRenderState(RenderStates.BlendOperationAlpha, (int)BlendOperation.Add);
				device.SetRenderState(RenderStates.SourceBlend, (int)Blend.SourceAlpha);
				device.SetRenderState(RenderStates.DestinationBlend, (int)Blend.InvSourceAlpha);
				device.SetRenderState(RenderStates.AlphaTestEnable, true);
				device.SetRenderState(RenderStates.AlphaFunction, (int)Compare.Greater);
				device.SetRenderState(RenderStates.ReferenceAlpha, 0x19);
				device.SetRenderState(RenderStates.BlendOperation, (int)BlendOperation.Add);
				device.SetTextureStageState(0, TextureStageStates.AlphaOperation, (int)TextureOperation.Modulate);
				device.SetTextureStageState(0, TextureStageStates.AlphaArgument1, (int)TextureArgument.Diffuse);
				device.SetTextureStageState(0, TextureStageStates.AlphaArgument2, (int)TextureArgument.TextureColor);
				device.SetTextureStageState(0, TextureStageStates.ColorOperation, (int)TextureOperation.Modulate);
				device.SetTextureStageState(0, TextureStageStates.ColorArgument1, (int)TextureArgument.Diffuse);
				device.SetTextureStageState(0, TextureStageStates.ColorArgument2, (int)TextureArgument.TextureColor);

				//レイヤー別
				{
					// The steps inside each layer must keep their order: counts are reset,
					// CountNeedVertex runs, buffers are sized, locked, filled by dtm.Render and
					// unlocked, and only then does any DrawPrimitives use them.
					for(int li = 0; li < numLayer; li++) {
						Hashtable layer = (Hashtable)layers[li];
						// とりあえずクリアー
						foreach(DictionaryEntry pair in imageFileInfoHash) {
							ImageFileInfo imageFileInfo = (ImageFileInfo)pair.Value;
							// Images whose lists stop before this layer are skipped; the rest
							// start the layer with every size and count at zero.
							if(imageFileInfo.MeshSizeListList.Count > li) {
								ArrayList meshSizeList = (ArrayList)imageFileInfo.MeshSizeListList[li];
								ArrayList meshCountList = (ArrayList)imageFileInfo.MeshCountListList[li];
								int count2 = meshSizeList.Count;
								for(int j = 0; j < count2; j++) {
									meshSizeList[j] = 0;
									meshCountList[j] = 0;
								}
							}
						}
						// DividedTextureMesh新規描画 テクスチャーごとに1つずつ割り当てられる
						foreach(DictionaryEntry pair in layer) {
							DividedTextureMesh dtm = (DividedTextureMesh)pair.Value;
							dtm.CountNeedVertex();
						}
						// D3DMeshWrapperを作製
						foreach(DictionaryEntry pair in imageFileInfoHash) {
							ImageFileInfo imageFileInfo = (ImageFileInfo)pair.Value;
							if(imageFileInfo.MeshListList.Count > li) {
								ArrayList meshList = (ArrayList)imageFileInfo.MeshListList[li];
								ArrayList meshSizeList = (ArrayList)imageFileInfo.MeshSizeListList[li];
								int count2 = meshSizeList.Count;
								for(int j = 0; j < count2; j++) {
									D3DMeshWrapper meshWrapper  = (D3DMeshWrapper)meshList[j];
									// Each size unit gets 3 × 2 = 6 vertices, i.e. two triangles;
									// a size of 10 asks for 60 vertices, and a size of 0 deletes
									// the buffer instead.
									if((int)meshSizeList[j] > 0)
										meshWrapper.CreateVertexBuffer((int)meshSizeList[j] * 3 * 2);
									else
										meshWrapper.DeleteVertexBuffer();
								}
							}
						}
						// Lockする
						foreach(DictionaryEntry pair in imageFileInfoHash) {
							ImageFileInfo imageFileInfo = (ImageFileInfo)pair.Value;
							if(imageFileInfo.MeshListList.Count > li) {
								ArrayList meshList = (ArrayList)imageFileInfo.MeshListList[li];
								ArrayList meshLockList = (ArrayList)imageFileInfo.MeshLockListList[li];
								int count2 = meshList.Count;
								for(int j = 0; j < count2; j++) {
									D3DMeshWrapper meshWrapper = (D3DMeshWrapper)meshList[j];
									// The lock result is stored at the same index as its mesh,
									// where the DividedTextureMesh writes during dtm.Render.
									meshLockList[j] = meshWrapper.Lock();
								}
							}
						}
						// DividedTextureMeshは何も考えずに書き込む
						foreach(DictionaryEntry pair in layer) {
							DividedTextureMesh dtm = (DividedTextureMesh)pair.Value;
							dtm.Render();
						}
						// Unlock
						foreach(DictionaryEntry pair in imageFileInfoHash) {
							ImageFileInfo imageFileInfo = (ImageFileInfo)pair.Value;
							if(imageFileInfo.MeshListList.Count > li) {
								ArrayList meshList = (ArrayList)imageFileInfo.MeshListList[li];
								ArrayList meshLockList = (ArrayList)imageFileInfo.MeshLockListList[li];
								int count2 = meshList.Count;
								for(int j = 0; j < count2; j++) {
									D3DMeshWrapper meshWrapper = (D3DMeshWrapper)meshList[j];
									meshWrapper.Unlock();
									// Clearing the entry leaves no lock result from an unlocked
									// buffer in the list.
									meshLockList[j] = null;
								}
							}
						}
						// Meshes are grouped by texture, so SetTexture runs once for each texture
						// that has meshes rather than once per mesh.
						foreach(DictionaryEntry pair in textureHash) {
							D3DTextureWrapper textureWrapper = (D3DTextureWrapper)pair.Value;

							if(textureWrapper.MeshList.Count > 0) {
								device.SetTexture(0, textureWrapper.D3DTexture);
								foreach(D3DMeshWrapper meshWrapper in textureWrapper.MeshList) {
									// Only visible meshes on the current layer that have a vertex
									// buffer are drawn.
									if(meshWrapper.Visible && meshWrapper.LayerIndex == li && meshWrapper.D3DVertexBuffer != null) {
										device.VertexFormat = meshWrapper.VertexFormat;
										device.SetStreamSource(0, meshWrapper.D3DVertexBuffer, 0);
										device.DrawPrimitives(PrimitiveType.TriangleList, meshWrapper.StartVertex, meshWrapper.PrimitiveSize);
									}
								}
							}
						}
						// テクスチャーを貼らないメッシュ
						device.SetTexture(0, null);
						foreach(D3DMeshWrapper meshWrapper in noTextureMeshList) {
							if(meshWrapper.Visible && meshWrapper.LayerIndex == li && meshWrapper.D3DVertexBuffer != null) {
								device.SetStreamSource(0, meshWrapper.D3DVertexBuffer, 0);
								device.VertexFormat = meshWrapper.VertexFormat;
								device.DrawPrimitives(PrimitiveType.TriangleList, meshWrapper.StartVertex, meshWrapper.PrimitiveSize);
							}
						}
						// 線描画
						foreach(DictionaryEntry pair in lineHash) {
							D3DLineWrapper lineWrapper = (D3DLineWrapper)pair.Value;
							if(lineWrapper.Visible && lineWrapper.LayerIndex == li) {
								lineWrapper.Render();
							}
						}
						// Depth testing is turned off for text so earlier geometry in the layer
						// cannot hide it, and it is turned back on before the next layer.
						device.SetRenderState(RenderStates.ZEnable, false);
						// 文字描画
						foreach(DictionaryEntry pair in textHash) {
							D3DTextWrapper textWrapper = (D3DTextWrapper)pair.Value;
							if(textWrapper.Visible && textWrapper.LayerIndex == li) {
								textWrapper.Render();
							}
						}
						device.SetRenderState(RenderStates.ZEnable, true);
					}
				}

				// 描画終了
				device.EndScene();

				// テキストの消去
				foreach(DictionaryEntry pair in textHash) {
					// Runs after EndScene; text wrappers in TextClearMode lose their texts and
					// must be given them again every frame.
					D3DTextWrapper textWrapper = (D3DTextWrapper)pair.Value;
					if(textWrapper.TextClearMode)
						textWrapper.ClearTexts();
				}
				noTextureMeshList.Clear();
			}
		}

		public void Present(Control control) {
			// With a control, the frame is presented into its client rectangle; otherwise it goes
			// to the device's own window.
			if(control != null)
				device.Present(control.ClientRectangle, control, true);
			else
				device.Present();
		}
	}
}
