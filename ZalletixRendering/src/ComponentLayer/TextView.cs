/*
 * A render view that passes layer, font, visibility, camera and text calls through to one
 * D3DTextWrapper. Initialize must supply the wrapper; LayerIndex and SetFont accept a missing
 * wrapper, while the other members call it directly. Finalize deletes the wrapper through the
 * device, clears the reference and then runs the base cleanup. Render adds nothing to the base
 * behaviour, and SetVisible changes only the wrapper's visibility.
 */
namespace Zalletix.Rendering.ComponentLayer
{
	using Microsoft.DirectX.Direct3D;

	using Zalletix.Rendering.APIWrapper;

	//************************************************************
	public class TextView : RenderView
	//************************************************************
	{
		//************************************************************
		//パブリック変数定義部

		//変数定数名
		private D3DTextWrapper			textWrapper;
		public override int				LayerIndex
		{
			set
			{
				if (textWrapper != null)
				{
					textWrapper.LayerIndex	= value;
				}
			}
			get
			{
				// With no wrapper the view reports layer -1, and setting the layer does nothing.
				if (textWrapper != null)
				{
					return textWrapper.LayerIndex;
				}

				return -1;
			}
		}

		// 文字の高さ
		public int	FontHeight
		{
			get
			{
				return textWrapper.FontHeight;
			}
		}
		// 文字の幅
		public int	FontWidth
		{
			get
			{
				return textWrapper.FontWidth;
			}
		}
		public bool	IsDependCamera
		{
			get
			{
				return textWrapper.IsDependCamera;
			}
			set
			{
				textWrapper.IsDependCamera	= value;
			}
		}

		//************************************************************
		//各種メソッド定義部

		public TextView() : base()
		{
		}


		internal void Initialize(D3DTextWrapper textWrapper)
		{
			this.textWrapper	= textWrapper;
		}

		internal override void	Finalize(D3DDeviceWrapper device)
		{
			if (textWrapper != null)
			{
				// The device deletes the wrapper, so the view drops its reference before the base
				// cleanup runs.
				device.DeleteTextWrapper(textWrapper);
			}
			textWrapper = null;
			base.Finalize(device);
		}

		// フォントの書式の設定
		public void SetFont(FontParameter fontParameter)
		{
			if (textWrapper != null)
			{
				textWrapper.SetFont(fontParameter);
			}
		}

		// テキストの描く行数の計算をする
		public int DrawableTextLineCount(int x, int y, int width, int height, string text, int color)
		{
			// The same position, size, text and color arguments go straight to the wrapper's
			// DrawText counterpart.
			return textWrapper.DrawableTextLineCount(x, y, width, height, text, color);
		}

		// テキストの描く
		public D3DTextData DrawText(int x, int y, int width, int height, string text, int color)
		{
			// The returned data is what ClearText accepts later to remove this one text.
			return textWrapper.DrawText(x, y, width, height, text, color);
		}

		// テキストの削除
		public void ClearTexts()
		{
			textWrapper.ClearTexts();
		}
		public void ClearText(D3DTextData textData)
		{
			textWrapper.ClearText(textData);
		}

		internal override void	Render(D3DDeviceWrapper device)
		{
			base.Render(device);
		}

		internal override void	SetVisible(bool visible)
		{
			// Only the wrapper's flag changes here; no table of views is touched.
			textWrapper.Visible	= visible;
		}

	}
}
