namespace Zalletix.Rendering.APIWrapper
{
	/// <summary>
	/// FontParameter の概要の説明です。
	/// </summary>
	public class FontParameter
	{
		private string fontName;
		private int height;

		#region publicなプロパティ

		/// <summary>
		/// フォント名
		/// </summary>
		public string FontName
		{
			get { return fontName; }
			set { fontName = value; }
		}
		/// <summary>
		/// 高さ
		/// </summary>
		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FontParameter()
		{
			// These defaults apply until FontName and Height are set.
			fontName = "ＭＳ ゴシック";
			height = 20;
		}
	}
}
