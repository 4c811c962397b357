/*
 * Holds one piece of a queued draw request: a source rectangle, a destination point, a depth and a
 * packed color. The values are written once through Initialize and are read-only afterwards, so
 * DividedTextureMesh builds a new instance for each piece.
 */
using System.Drawing;


namespace Zalletix.Rendering.APIWrapper
{
	public class DrawParameter
	{
		private Rectangle	sourceRectangle;
		private Point		destinationPoint;
		private float		z;
		private int			rectColor;

		public Rectangle SourceRectangle
		{
			get
			{
				return sourceRectangle;
			}
		}
		public Point DestinationPoint
		{
			get
			{
				return destinationPoint;
			}
		}
		public float Z
		{
			get
			{
				return z;
			}
		}
		public int RectColor
		{
			get
			{
				return rectColor;
			}
		}

		public DrawParameter()
		{
		}

		public void Initialize(Rectangle sourceRectangle, Point destinationPoint, float z, int rectColor)
		{
			this.sourceRectangle	= sourceRectangle;
			this.destinationPoint	= destinationPoint;
			this.z					= z;
			this.rectColor			= rectColor;
		}
	}
}
