/*
 * A sequentially laid-out value type that holds one tile's texture index, chip type, position,
 * rectangle color, text and text color.
 */
namespace Zalletix.Rendering.ComponentLayer
{
	using System.Runtime.InteropServices;
	using System.Drawing;

	using Zalletix.Rendering.APIWrapper;

	//************************************************************
	[StructLayout(LayoutKind.Sequential)]
	public struct TileChip
	//************************************************************
	{
		public int		textureIndex;
		public int		chipType;

		public Point	p;

		public int		rectColor;

		public string	text;
		public int		textColor;

	}
}
