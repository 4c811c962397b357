using System.Drawing;
using System.Collections;
using Microsoft.DirectX.Direct3D;

namespace Zalletix.Rendering.APIWrapper
{
	/// <summary>
	/// D3DLineWrapper の概要の説明です。
	/// </summary>
	public class D3DLineWrapper
	{
		/// <summary>
		/// Collects line requests and draws them in one batch at Render, then clears them.
		/// </summary>
		private D3DDeviceWrapper device;
		private ArrayList lines;
		private int layerIndex;
		private float z;
		private bool visible = true;

		#region publicなプロパティ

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
			set { visible = value; }
		}
		/// <summary>
		/// Z値
		/// </summary>
		public float Z
		{
			get { return z; }
			set { z = value; }
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public D3DLineWrapper()
		{
			lines = new ArrayList();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal void Initialize(D3DDeviceWrapper device)
		{
			this.device = device;
		}
		/// <summary>
		/// 片付け
		/// </summary>
		internal void CleanUp()
		{
			if (device != null)
			{
				device = null;
			}
		}

		/// <summary>
		/// ライン描画命令を加える
		/// </summary>
		/// <param name="p0">始点</param>
		/// <param name="p1">終点</param>
		/// <param name="color">色</param>
		public void Draw(Point p0, Point p1, int color)
		{
			LineParameter line = new LineParameter();
			line.P0 = p0;
			line.P1 = p1;
			line.Color = color;
			lines.Add(line);
		}

		/// <summary>
		/// 描画する
		/// </summary>
		internal void Render()
		{
			// A frame with no lines makes no vertex buffer, since Direct3D can't make an empty one.
			if (device != null && lines.Count > 0)
			{
				// Two vertices per line: line i uses vertices 2i and 2i+1.
				VertexBuffer vertexBuffer = new VertexBuffer(typeof(CustomVertex.TransformedColoredTextured), lines.Count * 2, device.D3DDevice, Usage.None, VertexFormats.Diffuse | VertexFormats.Texture1 | VertexFormats.Transformed, Pool.SystemMemory);
				CustomVertex.TransformedColoredTextured[] vertices = (CustomVertex.TransformedColoredTextured[])vertexBuffer.Lock(0, LockFlags.None);
				int count = lines.Count;
				for (int i = 0; i < count; i++)
				{
					LineParameter line = (LineParameter)lines[i];
					int start = i * 2;
					int end = start + 1;
					// 始点
					vertices[start].X = line.P0.X;
					vertices[start].Y = line.P0.Y;
					// All lines in the batch share the depth set through Z.
					vertices[start].Z = z;
					vertices[start].Color = line.Color;
					// 終点
					vertices[end].X = line.P1.X;
					vertices[end].Y = line.P1.Y;
					vertices[end].Z = z;
					vertices[end].Color = line.Color;
				}
				vertexBuffer.Unlock();

				device.D3DDevice.VertexFormat = VertexFormats.Diffuse | VertexFormats.Texture1 | VertexFormats.Transformed;
				device.D3DDevice.SetStreamSource(0, vertexBuffer, 0);
				// For LineList, the primitive count equals the number of lines.
				device.D3DDevice.DrawPrimitives(PrimitiveType.LineList, 0, lines.Count);
				vertexBuffer.Dispose();
				vertexBuffer = null;
			}
			// The queue is cleared even when there is no device, so requests made without a device
			// are dropped.
			lines.Clear();
		}
	}
}
