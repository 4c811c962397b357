/*
 * Holds one piece of text to draw together with its position, size and color. It is a plain data
 * holder with no behavior: the parameterless constructor leaves the text null and every number
 * zero.
 */
using System;

namespace Zalletix.Rendering.APIWrapper
{
	/**
	 * テキストを描画するためのデータを格納するクラス
	 */
	public class D3DTextData
	{
		string text;
		int x;
		int y;
		int width;
		int height;
		int color;

		//
		//	Setter/Getプロパティ
		//	これらのプロパティはSetter/Getプロパティです。GetおよびSetter関数を呼び出すのと等価です。
		//
		public String Text { get { return (text); } set { text = value; } }
		public int X { get { return (x); } set { x = value; } }
		public int Y { get { return (y); } set { y = value; } }
		public int Width { get { return (width); } set { width = value; } }
		public int Height { get { return (height); } set { height = value; } }
		public int Color { get { return (color); } set { color = value; } }


		public D3DTextData()
		{

		}

		/// <summary>
		/// The parameters come in a different order from the properties: position and size first,
		/// then the text, then the color.
		/// </summary>
		public D3DTextData(int x, int y, int width, int height, String text, int color)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.text = text;
			this.color = color;
		}
	}
}
