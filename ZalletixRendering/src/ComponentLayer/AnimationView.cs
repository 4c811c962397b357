using System.Drawing;
using System.Collections;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Rendering.ComponentLayer
{
	/// <summary>
	/// アニメーションビューの概要の説明です。
	/// </summary>
	public class AnimationView : ImageView
	{
		/// <summary>
		/// Cycles SourceRectangle through the frame list, moving on one frame every animationSpeed
		/// renders.
		/// </summary>
		private ArrayList frameList;
		private int animationIndex;
		private int animationSpeed;
		private int animationCount;

		#region publicなプロパティ

		/// <summary>
		/// 表示部分のデータのリスト
		/// </summary>
		public ArrayList FrameList
		{
			get { return frameList; }
		}

		/// <summary>
		/// 表示中のコマのインデックス
		/// </summary>
		public int AnimationIndex
		{
			get { return animationIndex; }
			set 
			{
				animationIndex = value;
				// Resets the counter so the chosen frame is shown for a full period.
				animationCount = 0;
			}
		}

		/// <summary>
		/// アニメーションの速さ
		/// </summary>
		public int AnimationSpeed
		{
			get { return animationSpeed; }
			set { animationSpeed = value; }
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AnimationView()
		{
			frameList = new ArrayList();
			animationIndex = 0;
			animationSpeed = 1;
			animationCount = 0;
		}

		/// <summary>
		/// 表示部分のデータを取得する
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>表示部分</returns>
		public Rectangle GetFrameRectangle(int index)
		{
			return (Rectangle)frameList[index];
		}
		/// <summary>
		/// 表示部分のデータを加える
		/// </summary>
		/// <param name="source">表示部分</param>
		public void AddFrameRectangle(Rectangle source)
		{
			frameList.Add(source);
		}
		/// <summary>
		/// 表示部分のデータをクリアする
		/// </summary>
		public void ClearFrameRectangle()
		{
			frameList.Clear();
		}


		/// <summary>
		/// 元に戻す
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Finalize(D3DDeviceWrapper device)
		{
			// Clears the frames and the counters before base.Finalize, so the view can be used
			// again from frame 0.
			animationCount = 0;
			animationIndex = 0;
			frameList.Clear();
			base.Finalize(device);
		}

		/// <summary>
		/// 描く
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		internal override void Render(D3DDeviceWrapper device)
		{
			// A view with no frame rectangle yet has nothing to show.
			if (frameList.Count == 0)
			{
				return;
			}
			// Wraps back to the first frame.
			if (animationIndex >= frameList.Count)
			{
				animationIndex = 0;
			}

			SourceRectangle = (Rectangle)frameList[animationIndex];
			base.Render(device);

			// With speed 3, each frame is drawn for 3 renders. A speed of 1 or less moves on every
			// render.
			animationCount++;
			if (animationCount >= animationSpeed)
			{
				animationCount = 0;
				animationIndex++;
			}
		}
	}
}
