using System.Drawing;
using System.Collections;
using System.Text.RegularExpressions;

namespace Zalletix.Rendering.APIWrapper
{
	using Microsoft.DirectX.Direct3D;
	using Microsoft.DirectX;

	/// <summary>
	/// D3DTextWrapper の概要の説明です。
	/// </summary>
	public class D3DTextWrapper
	{
		/// <summary>
		/// Holds a font, a sprite and the laid-out texts for one layer. Visibility is tracked
		/// through the device's two text tables.
		/// </summary>
		private D3DDeviceWrapper device;
		private Font font;
		private Sprite sprite;
		private Hashtable texts;
		private int layerIndex;
		private bool visible = true;
		private bool textClearMode;
		private bool isDependCamera = true;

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
		/// 文字列の幅
		/// </summary>
		public int FontWidth
		{
			get { return font.Description.Width; }
		}
		/// <summary>
		/// 文字列の高さ
		/// </summary>
		public int FontHeight
		{
			get { return font.Description.Height; }
		}
		/// <summary>
		/// 表示状態
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set 
			{
				// The object moves between the visible and hidden tables only when the value
				// really changes, so setting the same value twice never adds a duplicate key.
				if (!visible && value)
				{
					device.TextHash.Add(this, this);
					device.TextHashInvisible.Remove(this);
				}
				if (visible && !value)
				{
					device.TextHashInvisible.Add(this, this);
					device.TextHash.Remove(this);
				}
				visible = value; 
			}
		}
		/// <summary>
		/// テキストを取り払ったときに表示が別の内容になるモード
		/// </summary>
		public bool TextClearMode
		{
			get { return textClearMode; }
			set { textClearMode = value; }
		}
		/// <summary>
		/// カメラに依存するかどうか
		/// </summary>
		public bool IsDependCamera
		{
			get { return isDependCamera; }
			set { isDependCamera = value; }
		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public D3DTextWrapper()
		{
			texts = new Hashtable();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="device">デバイスラッパー</param>
		/// <param name="fontParameter">フォントパラメータ</param>
		internal void Initialize(D3DDeviceWrapper device, FontParameter fontParameter)
		{
			this.device = device;
			if (font != null)
			{
				font.Dispose();
				font = null;
			}
			if (sprite != null)
			{
				sprite.Dispose();
				sprite = null;
			}
			// The old font and sprite are disposed before the new ones are made. Width 0 leaves
			// the character width to the font.
			font = new Font(device.D3DDevice, fontParameter.Height, 0, FontWeight.Normal, 1, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.DefaultPitch, fontParameter.FontName);
			sprite = new Sprite(device.D3DDevice);
		}
		/// <summary>
		/// 片付け
		/// </summary>
		internal void CleanUp()
		{
			if (font != null)
			{
				font.Dispose();
				font = null;
			}
			if (sprite != null)
			{
				sprite.Dispose();
				sprite = null;
			}
			device = null;
		}

		/// <summary>
		/// フォントを再設定する
		/// </summary>
		/// <param name="fontParameter">フォントパラメータ</param>
		public void SetFont(FontParameter fontParameter)
		{
			// Keeps the current device, so Initialize must have run first.
			Initialize(device, fontParameter);
		}

		/// <summary>
		/// 描画可能な文節数を返す
		/// </summary>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <param name="width">幅</param>
		/// <param name="height">高さ</param>
		/// <param name="text">テキスト</param>
		/// <param name="color">色</param>
		/// <returns>描画可能文節数</returns>
		public int DrawableTextLineCount(int x, int y, int width, int height, string text, int color)
		{
			// 文節ごとに区切る。
			MatchCollection linesMatch = new Regex(".*?\n").Matches(text + "\n");
			// Adding "\n" lets the last line match as well. Each match keeps its own newline, and
			// empty text gives one match.
			// The height of the rows already laid out, which the box height takes in turn.
			int top = 0;
			for (int line = 0; line < linesMatch.Count; line++)
			{
				string str = "";
				// 文字ごとに描画する。
				int length = linesMatch[line].Length;
				string linestr = linesMatch[line].Value;
				Rectangle rect = Rectangle.Empty;
				for (int pos = 0; pos < length; pos++)
				{
					str += linestr[pos];
					// Measures the growing line. When it reaches the width, the row is full and the
					// line restarts from the current character on the next row. The result counts
					// source lines, not wrapped lines.
					rect = font.MeasureString(sprite, str, 0, color);
					if (rect.Width >= width)
					{
						top += rect.Height;
						str = linestr[pos].ToString();
					}
					if (top + rect.Height >= height)
					{
						return line + 1;
					}
				}
				top += rect.Height;
			}
			return linesMatch.Count;
		}
		/// <summary>
		/// テキストを割り付ける
		/// </summary>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <param name="width">幅</param>
		/// <param name="height">高さ</param>
		/// <param name="text">テキスト</param>
		/// <param name="color">色</param>
		public D3DTextData DrawText(int x, int y, int width, int height, string text, int color)
		{
			string addedText = "";


			// 文節ごとに区切る。
			MatchCollection linesMatch = new Regex(".*?\n").Matches(text + "\n");
			for (int line = 0; line < linesMatch.Count; line++)
			{
				string prevStr = "";
				string str = "";
				// 文字ごとに描画する。
				int length = linesMatch[line].Length;
				string linestr = linesMatch[line].Value;
				for (int pos = 0; pos < length; pos++)
				{
					str += linestr[pos];
					Rectangle rect = font.MeasureString(sprite, str, 0, color);
					// Wraps the line. For example, if "abc" fits and "abcd" reaches the width,
					// "abc\n" is emitted and "d" starts the next line.
					if (rect.Width >= width)
					{
						addedText += prevStr + '\n';
						str = linestr[pos].ToString();
					}
					prevStr = str;
				}
				addedText += str;
			}
			D3DTextData textData = new D3DTextData(x, y, width, height, addedText, color);
			// The data object is its own key, so the returned object is the handle for ClearText.
			texts.Add(textData, textData);
			return textData;
		}

		/// <summary>
		/// 描画する
		/// </summary>
		internal void Render()
		{
			Matrix invCamera = this.device.InverseCamera;

			foreach (DictionaryEntry entry in texts)
			{
				D3DTextData text = (D3DTextData)entry.Value;

				// Each text gets its own Begin/End pair.
				sprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortTexture);
				if (isDependCamera)
				{
					font.DrawText(sprite, text.Text, new Rectangle(text.X, text.Y, text.X + text.Width, text.Y + text.Height), DrawTextFormat.None, text.Color);
				}
				else
				{
					font.DrawText(sprite, text.Text, new Rectangle((int)(text.X + invCamera.M41), (int)(text.Y + invCamera.M42), (int)(text.X + invCamera.M41 + text.Width), (int)(text.Y + invCamera.M42 + text.Height)), DrawTextFormat.None, text.Color);
				}
				sprite.End();
			}
		}

		/// <summary>
		/// すべてのテキストを消去する
		/// </summary>
		public void ClearTexts()
		{
			texts.Clear();
		}

		/// <summary>
		/// 特定のテキストを消去する
		/// </summary>
		public void ClearText(D3DTextData textData)
		{
			texts.Remove(textData);
		}
	}
}
