/*
 * Forwards camera and clear-color access to a D3DDeviceWrapper and keeps two tables of render
 * views, one for visible views and one for hidden views. Initialize must supply the device before
 * the camera, clear color, Clear or Render are used. The SetCamera and GetCamera overloads also
 * tolerate a null device, either before Initialize or after CleanUp. Render draws every view in
 * the visible table first and then lets the device render. GetZFromRectLayerIndex turns a layer
 * index and a rectangle's bottom edge into a depth value.
 */
namespace Zalletix.Rendering.ComponentLayer
{
	using System.Drawing;
	using Microsoft.DirectX;
	using System.Collections;

	using Zalletix.Rendering.APIWrapper;
	//************************************************************
	public class ComponentManager
	//************************************************************
	{
		//************************************************************
		//Public変数定義部

		//変数定数名
		private D3DDeviceWrapper				device;
		/// <summary>
		/// Null until Initialize runs, and null again after CleanUp.
		/// </summary>
		public D3DDeviceWrapper					Device
		{
			get
			{
				return device;
			}
		}
		public Matrix							Camera
		{
			set
			{
				device.Camera	= value;
			}
			get
			{
				return device.Camera;
			}
		}
		public Color							ClearColor
		{
			set
			{
				device.ClearColor	= value;
			}
			get
			{
				return device.ClearColor;
			}
		}
		/// <summary>
		/// Views keyed by themselves; only this table is walked by Render.
		/// </summary>
		private Hashtable	renderViewHash;
		public Hashtable	RenderViewHash
		{
			get
			{
				return renderViewHash;
			}
		}

		/// <summary>
		/// Hidden views; DeleteRenderView clears a view from this table as well.
		/// </summary>
		private Hashtable	renderViewHashInvisible;
		public Hashtable	RenderViewHashInvisible
		{
			get
			{
				return renderViewHashInvisible;
			}
		}

		//************************************************************
		//各種メソッド定義部

		public ComponentManager()
		{
			renderViewHash			= new Hashtable();
			renderViewHashInvisible	= new Hashtable();
		}

		public void Initialize(D3DDeviceWrapper device)
		{
			this.device			= device;
		}

		public void CleanUp()
		{
			// Only the reference is dropped; the device itself is not released here.
			device				= null;
		}

		public void SetCamera(float x, float y)
		{
			if (device == null)
			{
				return;
			}
			device.SetCamera(x, y);
		}
		public void SetCamera(Vector2 v)
		{
			if (device == null)
			{
				return;
			}
			device.SetCamera(v);
		}
		public Vector2 GetCamera()
		{
			if (device == null)
			{
				// Without a device the camera reads as the zero vector.
				return new Vector2();
			}
			return device.GetCamera();
		}

		public static float GetZFromRectLayerIndex(int layerIndex, Rectangle rectangle)
		{
			//y軸の範囲が[-1.0f, 1.0f]の場合	//Bottom border
			float		z	= 1.0f - ((layerIndex + rectangle.Bottom / 4096.0f + 1.0f + 102) / 1025.0f);
			return z;
		}

		public void DeleteRenderView(RenderView renderView)
		{
			// The view frees its device resources first, then it is removed from both tables;
			// removing a missing key from a Hashtable does nothing.
			renderView.Finalize(device);
			renderViewHash.Remove(renderView);
					renderViewHashInvisible.Remove(renderView);
		}

		public void Clear()
		{
			device.Clear();
		}

		public void Render()
		{
			foreach (DictionaryEntry d in renderViewHash)
			{
				RenderView	renderView	= (RenderView)d.Value;
				// Views draw before device.Render, so their requests are queued before the device
				// draws them.
				renderView.Render(device);
			}

			device.Render();
		}
	}
}
