// LineParameter (line draw parameter containor)

namespace Zalletix.Rendering.APIWrapper
{
	using System.Drawing;

	//************************************************************
	internal class LineParameter
	//************************************************************
	{
		//************************************************************
		//Public変数定義部
		//変数定数名
		private Point		p0;
		/// <summary>
		/// One end point of the line; P1 is the other end, and neither is checked or changed here.
		/// </summary>
		public Point		P0
		{
			get
			{
				return p0;
			}
			set
			{
				p0	= value;
			}
		}
		private Point		p1;
		public Point		P1
		{
			get
			{
				return p1;
			}
			set
			{
				p1	= value;
			}
		}
		private int			color;
		/// <summary>
		/// Line color as a packed int, the same form the vertex Color fields and DrawParameter's
		/// color take.
		/// </summary>
		public int			Color
		{
			get
			{
				return color;
			}
			set
			{
				color	= value;
			}
		}

		//************************************************************
		//各種メソッド定義部

		public LineParameter()
		{
		}
	}
}
