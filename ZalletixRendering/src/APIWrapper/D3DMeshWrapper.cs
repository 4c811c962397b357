/*
 * Owns one Direct3D vertex buffer and a reference-counted texture wrapper, and records which of
 * the device wrapper's two mesh tables holds it. Initialize binds the device and has to come
 * before CreateVertexBuffer, the texture counting in the TextureWrapper setter, and Visible
 * changes, since each of these goes through the device wrapper. Callers fill the buffer between
 * Lock and Unlock. CleanUp returns the texture reference and disposes the buffer.
 */
using System;
using Microsoft.DirectX.Direct3D;

namespace Zalletix.Rendering.APIWrapper
{
	/// <summary>
	/// D3DMesh の概要の説明です。
	/// </summary>
	public class D3DMeshWrapper
	{
		private D3DDeviceWrapper device;
		private D3DTextureWrapper texture;
		private VertexBuffer vertexBuffer;
		private int primitiveSize;
		private int startVertex;
		private VertexFormats vertexFormat = VertexFormats.Diffuse | VertexFormats.Texture1 | VertexFormats.Transformed;
		private int layerIndex;
		private bool visible = true;

		#region privateなDirectXの型で定義されているプロパティ

		/// <summary>
		/// バーテックスバッファー
		/// </summary>
		internal VertexBuffer D3DVertexBuffer
		{
			get { return vertexBuffer; }
		}

		#endregion

		#region publicなプロパティ

		/// <summary>
		/// テクスチャラッパー
		/// </summary>
		public D3DTextureWrapper TextureWrapper
		{
			get { return texture; }
			set 
			{
				// The old texture's reference is released before the new one is counted, so
				// assigning the same wrapper again leaves its count unchanged; with no device
				// bound, only the field changes.
				if ((device != null) && (texture != null))
				{
					device.ReleaseTextureWrapper(texture);
				}
				texture = value; 
				if ((device != null) && (texture != null))
				{
					device.AddRefTextureWrapper(texture);
				}
			}
		}
		/// <summary>
		/// メッシュのサイズ
		/// </summary>
		internal int PrimitiveSize
		{
			get { return primitiveSize; }
			set { primitiveSize = value; }
		}
		/// <summary>
		/// 頂点の合計数
		/// </summary>
		internal int StartVertex
		{
			get { return startVertex; }
			set { startVertex = value; }
		}

		/// <summary>
		/// 頂点の保持するデータのタイプ
		/// </summary>
		internal VertexFormats VertexFormat
		{
			get { return vertexFormat; }
		}

		/// <summary>
		/// レイヤー番号
		/// </summary>
		public int LayerIndex
		{
			get { return layerIndex; }
			set { layerIndex = value; }
		}

		/// <summary>
		/// 表示状態
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set 
			{
				// Acts only when the state changes, so the mesh moves between the visible and
				// invisible tables once; repeating the same value would otherwise make
				// Hashtable.Add throw on the duplicate key.
				if (value && !visible)
				{
					device.MeshHash.Add(this, this);
					device.MeshHashInvisible.Remove(this);
				}
				if (!value && visible)
				{
					device.MeshHashInvisible.Add(this, this);
					device.MeshHash.Remove(this);
				}
				visible = value; 
			}
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public D3DMeshWrapper()
		{
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="device">デバイスラッパ</param>
		internal void Initialize(D3DDeviceWrapper device)
		{
			// Runs CleanUp first, so a texture and vertex buffer tied to an earlier device are
			// released before the new device is stored.
			CleanUp();
			this.device = device;
		}
		/// <summary>
		/// 片付け
		/// </summary>
		internal void CleanUp()
		{
			if (device != null)
			{
				if (texture != null)
				{
					// The mesh is also taken out of the texture's mesh list, so the texture no
					// longer refers to it.
					texture.MeshList.Remove(this);
					device.ReleaseTextureWrapper(texture);
					texture = null;
				}
				DeleteVertexBuffer();
				device = null;
			}
		}
		/// <summary>
		/// 頂点バッファを作成する
		/// </summary>
		/// <param name="type">型</param>
		/// <param name="numVerticies">頂点の数</param>
		/// <param name="usage">使用目的</param>
		/// <param name="vertexFormat">頂点の形式</param>
		/// <param name="pool">エリア</param>
		public void CreateVertexBuffer(Type type, int numVerticies, Usage usage, VertexFormats vertexFormat, Microsoft.DirectX.Direct3D.Pool pool)
		{
			// Any existing buffer is disposed first; with a count of zero or less the mesh ends up
			// with no buffer, while the old format and PrimitiveSize stay as they were.
			DeleteVertexBuffer();

			if (numVerticies > 0)
			{
				vertexBuffer = new VertexBuffer(type, numVerticies, device.D3DDevice, usage, vertexFormat, pool);
				this.vertexFormat = vertexFormat;
				// Integer division: 6 vertices give 2, and 7 vertices also give 2.
				primitiveSize = numVerticies / 3;
			}
		}
		/// <summary>
		/// 頂点バッファを作成する
		/// </summary>
		/// <param name="numVerticies">頂点の数</param>
		public void CreateVertexBuffer(int numVerticies)
		{
			CreateVertexBuffer(typeof(CustomVertex.TransformedColoredTextured), numVerticies, Usage.None, VertexFormats.Diffuse | VertexFormats.Texture1 | VertexFormats.Transformed, Microsoft.DirectX.Direct3D.Pool.SystemMemory);
		}

		/// <summary>
		/// 頂点バッファを削除する
		/// </summary>
		public void DeleteVertexBuffer()
		{
			if (vertexBuffer != null)
			{
				vertexBuffer.Dispose();
				vertexBuffer = null;
			}
		}


		/// <summary>
		/// 頂点バッファをロックする
		/// </summary>
		/// <returns>頂点バッファ</returns>
		public System.Array Lock()
		{
			if (vertexBuffer != null)
			{
				// Offset 0 locks the whole buffer and returns an array of the buffer's vertex
				// type; Unlock must follow before the buffer is drawn.
				return vertexBuffer.Lock(0, LockFlags.None);
			}
			return null;
		}
		
		/// <summary>
		/// 頂点バッファをアンロックする
		/// </summary>
		public void Unlock()
		{
			if (vertexBuffer != null)
			{
				vertexBuffer.Unlock();
			}		
		}
	}
}
