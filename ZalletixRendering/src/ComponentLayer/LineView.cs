using System.Drawing;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer
{
	/// <summary>
	/// LineView の概要の説明です。
	/// </summary>
	public class LineView : RenderView
	{
		/// <summary>
		/// Forwards line requests to a D3DLineWrapper and sets its depth each frame.
		/// </summary>
		private D3DLineWrapper lineWrapper;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LineView()
		{
		}

		/// <summary>
		/// レイヤー番号
		/// </summary>
		public override int LayerIndex
		{
			get
			{
				if (lineWrapper != null)
				{
					return lineWrapper.LayerIndex;
				}
				return -1;
			}
			set
			{
				if (lineWrapper != null)
				{
					lineWrapper.LayerIndex = value;
				}
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="lineWrapper">ライン</param>
		internal void Initialize(D3DLineWrapper lineWrapper)
		{
			this.lineWrapper = lineWrapper;
		}
		/// <summary>
		/// ラインを元に戻す
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Finalize(D3DDeviceWrapper device)
		{
			if (lineWrapper != null)
			{
				// The wrapper goes back to the device before the reference is cleared.
				device.DeleteLineWrapper(lineWrapper);
			}
			lineWrapper = null;
			base.Finalize(device);
		}

		/// <summary>
		/// ライン描画命令
		/// </summary>
		/// <param name="p0">始点</param>
		/// <param name="p1">終点</param>
		/// <param name="color">色</param>
		public void DrawLine(Point p0, Point p1, int color)
		{
			// Without a wrapper, requests are dropped.
			if (lineWrapper != null)
			{
				lineWrapper.Draw(p0, p1, color);
			}
		}

		/// <summary>
		/// 描く
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Render(D3DDeviceWrapper device)
		{
			if (lineWrapper != null)
			{
				// Lines have no bounding rect, so depth comes from a fixed 2048 by 2048 rect.
				lineWrapper.Z = ComponentManager.GetZFromRectLayerIndex(LayerIndex, new Rectangle(0, 0, 2048, 2048));
			}
			base.Render(device);
		}

		/// <summary>
		/// 表示状態を変更する
		/// </summary>
		internal override void SetVisible(bool visible)
		{
			// Needs a wrapper; this throws after Finalize.
			lineWrapper.Visible = visible;
		}
	}
}
