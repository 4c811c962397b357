/*
 * Creates view components. For each kind, it asks the device wrapper for the backing resource (a
 * divided texture mesh, or a text or line wrapper), initializes a new view with it, and registers
 * the view with the manager. Initialize must be called before any Create method, because device
 * and manager are used without checks. CleanUp drops both references. AddToManager files each view
 * in either the visible or the invisible table, with the view itself as both key and value, and
 * points the view back at the manager.
 */
using System;
using System.Collections;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer
{
	public class ComponentFactory
	{
		D3DDeviceWrapper device;
		ComponentManager manager;

		//
		//	Getプロパティ
		//	これらのプロパティはGetプロパティのみです。値を変更することはできません。
		//
		public D3DDeviceWrapper Device { get { return (device); } }

		public ComponentFactory()
		{

		}

		//
		//	初期化関連メソッド
		//	これらはDirect3Dの初期化やシャットダウンで呼び出されます。ユーザーが呼び出すことは、影響を及ぼすことになるでしょう。
		//
		public void Initialize(D3DDeviceWrapper device, ComponentManager manager)
		{
			this.device = device;
			this.manager = manager;
		}

		public void CleanUp()
		{
			manager = null;
			device = null;
		}

		//
		//	ファクトリメソッド
		//	P:ImageViewの生成_ C:ImageView ImageViewをファクトリ経由で生成する_ A:文字列:fileName 画像ファイルの名前_FLG 透明色フラグ:leftTopTransparent＝trueのとき、透明色を画像ファイルの左上から計る_ R:ImageView 生成した画像のインスタンス_
		//
		internal void AddToManager(RenderView renderView)
		{
			// A view goes into the visible table only when both Visible and ViewVisible are true;
			// otherwise it goes into the invisible one.
			if (renderView.Visible && renderView.ViewVisible) {
				manager.RenderViewHash.Add(renderView, renderView);
			}
			else {
				manager.RenderViewHashInvisible.Add(renderView, renderView);
			}
			renderView.Manager = manager;
		}

		public ImageView CreateImageView(String fileName, Boolean leftTopTransparent)
		{
			ImageView comp = new ImageView();
			DividedTextureMesh mesh = device.CreateDividedTextureMesh(fileName, leftTopTransparent);
			comp.Initialize(mesh);
			AddToManager(comp);
			return (comp);
		}

		public AnimationView CreateAnimationView(String fileName, Boolean leftTopTransparent)
		{
			AnimationView comp = new AnimationView();
			DividedTextureMesh mesh = device.CreateDividedTextureMesh(fileName, leftTopTransparent);
			comp.Initialize(mesh);
			AddToManager(comp);
			return (comp);
		}

		/// <summary>
		/// The two lists are paired by index, so fileNames[i] uses leftTopTransparents[i]. A length
		/// mismatch returns null before anything is created.
		/// </summary>
		public TileView CreateTileView(ArrayList fileNames, ArrayList leftTopTransparents)
		{
			ArrayList arrayList = new ArrayList();
			int size = fileNames.Count;
			if (fileNames.Count != leftTopTransparents.Count) {
				return null;
			}
			for (int i = 0; i < size; i++) {
				DividedTextureMesh mesh = device.CreateDividedTextureMesh((String)fileNames[i], (Boolean)leftTopTransparents[i]);
				// If any mesh fails, the meshes already made are deleted and null is returned, so
				// no partial TileView is registered.
				if (mesh == null) {
					foreach(DividedTextureMesh mesh2 in arrayList) {
						Device.DeleteDividedTextureMesh(mesh2);
					}
					return null;
				}
				arrayList.Add(mesh);
			}
			TileView comp = new TileView();
			comp.Initialize(arrayList);
			AddToManager(comp);
			return (comp);
		}

		public TextView CreateTextView(FontParameter fontParameter)
		{
			TextView comp = new TextView();
			D3DTextWrapper wrapper = device.CreateTextWrapper(fontParameter);
			comp.Initialize(wrapper);
			AddToManager(comp);
			return (comp);
		}

		public LineView CreateLineView()
		{
			LineView comp = new LineView();
			D3DLineWrapper wrapper = device.CreateLineWrapper();
			comp.Initialize(wrapper);
			AddToManager(comp);
			return (comp);
		}

		public WindowView CreateWindow(string fileName, bool leftTopTransparent)
		{
			WindowView comp = new WindowView();
			DividedTextureMesh mesh = device.CreateDividedTextureMesh(fileName, leftTopTransparent);
			comp.Initialize(mesh);
			AddToManager(comp);
			return (comp);
		}
	}

}
