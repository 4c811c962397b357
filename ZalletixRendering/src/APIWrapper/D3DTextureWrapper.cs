/*
 * Wraps one Direct3D texture, either loaded from a file or created blank, and copies pixels into
 * it from a GDI+ Bitmap. Initialize must run before the other members, because they read the
 * device and texture it stores. The stored device doubles as a live flag: CleanUp clears it, and
 * CopyFromBitmap then does nothing. Lock and Unlock bracket direct access to mip level 0 as a
 * uint[,] indexed [row, column] in A8R8G8B8 packing. Both CopyFromBitmap overloads call Lock and
 * Unlock themselves. RefCount and MeshList are exposed for other code; nothing in this class
 * changes them.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.DirectX.Direct3D;
using D3D = Microsoft.DirectX.Direct3D;

namespace Zalletix.Rendering.APIWrapper
{
	public class D3DTextureWrapper
	{
		/// <summary>
		/// Only read and written through RefCount; this class never changes it.
		/// </summary>
		int refCount;
		D3DDeviceWrapper device;
		D3D.Texture texture;
		string textureName;
		/// <summary>
		/// Only exposed through MeshList; this class never adds to it.
		/// </summary>
		ArrayList meshList = new ArrayList();

		//
		//	Getプロパティ
		//	これらのプロパティはGetプロパティのみです。値を変更することはできません。
		//
		internal D3D.Texture D3DTexture { get { return (texture); } }
		public string TextureName { get { return (textureName); } }
		internal ArrayList MeshList { get { return (meshList); } }
		/// <summary>
		/// Width and Height query the level-0 surface on each call, so they need Initialize to have
		/// set texture first.
		/// </summary>
		public int Width { get { return (texture.GetSurfaceLevel(0).Description.Width); } }
		public int Height { get { return (texture.GetSurfaceLevel(0).Description.Height); } }

		//
		//	Setter/Getプロパティ
		//	これらのプロパティはSetter/Getプロパティです。GetおよびSetter関数を呼び出すのと等価です。
		//
		internal int RefCount { get { return (refCount); } set { refCount = value; } }

		public D3DTextureWrapper()
		{
		}

		//
		//	初期化関連メソッド
		//	これらはDirect3Dの初期化やシャットダウンで呼び出されます。ユーザーが呼び出すことは、影響を及ぼすことになるでしょう。
		//
		internal void Initialize(D3DDeviceWrapper device, string fileName)
		{
			this.device = device;
			this.textureName = fileName;
			// The file name also becomes TextureName.
			texture = TextureLoader.FromFile(device.D3DDevice, textureName);
		}

		internal void Initialize(D3DDeviceWrapper device, string name, int width, int height)
		{
			this.device = device;
			this.textureName = name;
			// A level count of 0 asks Direct3D for a full mipmap chain, but only level 0 is filled
			// below.
			texture = new D3D.Texture(device.D3DDevice, width, height, 0, 0, Format.A8R8G8B8, Pool.Managed);
			SurfaceDescription desc = texture.GetLevelDescription(0);
			uint[,] data = (uint[,])texture.LockRectangle(typeof(uint), 0, 0, new int[] {desc.Width, desc.Height});
			for (uint y = 0; y < desc.Height; y++) {
				for (uint x = 0; x < desc.Width; x++) {
					// Every texel gets the same A8R8G8B8 value: alpha ff (opaque), red ff, green
					// 00, blue ff.
					data[y, x] = 0xffff00ff;
				}
			}
			texture.UnlockRectangle(0);
		}

		internal void CleanUp()
		{
			// Because device is cleared, a second CleanUp call, or one before Initialize, does
			// nothing.
			if (device != null) {
				texture.Dispose();
				device = null;
			}
		}

		//
		//	アクセス関連メソッド
		//
		public uint[,] Lock()
		{
			// Returns null before Initialize; after a non-null result, the caller must call
			// Unlock.
			if (texture == null) {
				return (null);
			}
			SurfaceDescription desc = texture.GetLevelDescription(0);
			return ((uint[,])texture.LockRectangle(typeof(uint), 0, 0, new int[] {desc.Width, desc.Height}));
		}

		public void Unlock()
		{
			texture.UnlockRectangle(0);
		}

		public void CopyFromBitmap(Bitmap bitmap, Rectangle rectangle)
		{
			// Returns silently if Initialize never ran or CleanUp has run.
			if (device == null) {
				return;
			}
			if (texture == null) {
				return;
			}

			int desWidth = Width;
			int desHeight = Height;

			int top = rectangle.Top;
			int right;
			int left = rectangle.Left;
			int bottom = rectangle.Bottom;
			right = rectangle.Right;
			// Inverted rectangles are rejected, but an empty one passes; it copies nothing and
			// still locks and unlocks.
			if ((right - left) < 0) {
				return;
			}
			if ((bottom - top) < 0) {
				return;
			}
			// Clamping example: rectangle Left -5, Top 10, Right 35, Bottom 40 on a 32x32 bitmap
			// and a 16x16 texture. left becomes 0 and right becomes 32 (right += Width - right
			// just sets right = Width), while bottom becomes 32. Then right becomes 16 and bottom
			// becomes 26. So bitmap x 0..15, y 10..25 lands in texels [0..15, 0..15].
			if (left < 0) {
				left = 0;
			}
			if (top < 0) {
				top = 0;
			}
			if (right > bitmap.Width) {
				right += bitmap.Width - right;
			}
			if (bottom > bitmap.Height) {
				bottom += bitmap.Height - bottom;
			}
			// Destination indexes start at zero whatever left and top were, so the region also stops
			// at the texture's own size.
			if (right - left > desWidth) {
				right = left + desWidth;
			}
			if (bottom - top > desHeight) {
				bottom = top + desHeight;
			}

			uint[,] data = Lock();
			// Only 32bpp ARGB bitmaps keep their per-pixel alpha; other formats are forced opaque.
			// Texels outside the copied block are left as they were, unlike the other overload.
			if (bitmap.PixelFormat == PixelFormat.Format32bppArgb) {
				for (int y = top, exCountY = 0; y < bottom; y++, exCountY++) {
					for (int x = left, exCountX = 0; x < right; x++, exCountX++) {
						Color color = bitmap.GetPixel(x, y);
						data[exCountY, exCountX] = (((uint)color.A) << 24) + (((uint)color.R) << 16) + (((uint)color.G) << 8) + ((uint)color.B);
					}
				}
			}
			else {
				for (int y = top, exCountY = 0; y < bottom; y++, exCountY++) {
					for (int x = left, exCountX = 0; x < right; x++, exCountX++) {
						Color color = bitmap.GetPixel(x, y);
						data[exCountY, exCountX] = 0xff000000 + (((uint)color.R) << 16) + (((uint)color.G) << 8) + ((uint)color.B);
					}
				}
			}
			Unlock();
		}
		
		/// <summary>
		/// Same clamping as the overload above, but every texel of level 0 is written. Texels
		/// outside the copied block become 0, fully transparent black. With leftTopTransparent, the
		/// bitmap's pixel (0,0) acts as a color key, and matching pixels get alpha 0. That pixel is
		/// always (0,0) of the whole bitmap, not the corner of the rectangle. The method is unsafe
		/// because it reads bitmap memory through a LockBits pointer.
		/// </summary>
		public unsafe void CopyFromBitmap(Bitmap bitmap, Rectangle rectangle, bool leftTopTransparent)
		{
			if (device == null) {
				return;
			}
			if (texture == null) {
				return;
			}
			int width = Width;
			int height = Height;

			int top = rectangle.Top;
			int right;
			int left = rectangle.Left;
			int bottom = rectangle.Bottom;
			right = rectangle.Right;
			if ((right - left) < 0) {
				return;
			}
			if ((bottom - top) < 0) {
				return;
			}
			if (left < 0) {
				left = 0;
			}
			if (top < 0) {
				top = 0;
			}
			if (right > bitmap.Width) {
				right += bitmap.Width - right;
			}
			if (bottom > bitmap.Height) {
				bottom += bitmap.Height - bottom;
			}
			// The region also stops at the texture's own size.
			if (right - left > width) {
				right = left + width;
			}
			if (bottom - top > height) {
				bottom = top + height;
			}

		// y and x walk the bitmap; i and j are the destination row and column, both starting at 0.
		int i, j, x, y;
		uint[,] data = Lock();

		if(leftTopTransparent) {
			if(bitmap.PixelFormat == PixelFormat.Format32bppArgb) {
				Color color = bitmap.GetPixel(0, 0);
				// GDI+ stores Format32bppArgb pixels as bytes B, G, R, A, so index, index+1,
				// index+2 and index+3 are blue, green, red and alpha. Rows are Stride bytes apart.
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				byte* ptr = (byte*)bits.Scan0.ToPointer();
				for (y = top, i = 0; y < bottom; y++, i++) {
					for (x = left, j = 0; x < right; x++, j++) {
						int index = y * bits.Stride + x * 4;
						// Only RGB is compared with the key, so the key pixel's alpha is ignored.
						if (ptr[index + 2] == color.R && ptr[index + 1] == color.G && ptr[index] == color.B) {
							// Alpha is left at 0, making key-colored pixels fully transparent.
							data[i, j] = (((uint)ptr[index + 2]) << 16) + (((uint)ptr[index + 1]) << 8) + (ptr[index]);
						}
						else {
							data[i, j] = (((uint)ptr[index + 3]) << 24) + (((uint)ptr[index + 2]) << 16) + (((uint)ptr[index + 1]) << 8) + (ptr[index]);
						}
					}
					// Pads the rest of the row out to the texture width.
					for (; j < width; j++) {
						data[i, j] = 0;
					}
				}
				// Zeroes the rows below the copied block so no old texel survives.
				for (; i < height; i++) {
					for (j = 0; j < width; j++) {
						data[i, j] = 0;
					}
				}
				bitmap.UnlockBits(bits);
			}
			else if (bitmap.PixelFormat == PixelFormat.Format24bppRgb) {
				Color color = bitmap.GetPixel(0, 0);
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
				byte* ptr = (byte*)bits.Scan0.ToPointer();
				for (y = top, i = 0; y < bottom; y++, i++) {
					for (x = left, j = 0; x < right; x++, j++) {
						// 24bpp pixels are 3 bytes, B, G, R, with no alpha, so non-key pixels get
						// alpha ff.
						int index = y * bits.Stride + x * 3;
						if (ptr[index + 2] == color.R && ptr[index + 1] == color.G && ptr[index] == color.B) {
							data[i, j] = (((uint)ptr[index + 2]) << 16) + (((uint)ptr[index + 1]) << 8) + (ptr[index]);
						}
						else {
							data[i, j] = 0xff000000 + (((uint)ptr[index + 2]) << 16) + (((uint)ptr[index + 1]) << 8) + (ptr[index]);
						}
					}
					for (; j < width; j++) {
						data[i, j] = 0;
					}
				}
				for (; i < height; i++) {
					for (j = 0; j < width; j++) {
						data[i, j] = 0;
					}
				}
				bitmap.UnlockBits(bits);
			}
			else {
				// Other formats go through GetPixel. Here the key test compares whole Color
				// values, so alpha must match too, unlike the pointer paths.
				Color color = bitmap.GetPixel(0, 0);
				for (y = top, i = 0; y < bottom; y++, i++) {
					for (x = left, j = 0; x < right; x++, j++) {
						Color col = bitmap.GetPixel(x, y);
						if (col == color) {
							data[i, j] = (((uint)col.R) << 16) + (((uint)col.G) << 8) + ((uint)col.B);
						}
						else {
							data[i, j] = (((uint)col.A) << 24) + (((uint)col.R) << 16) + (((uint)col.G) << 8) + ((uint)col.B);
						}
					}
					for (; j < width; j++) {
						data[i, j] = 0;
					}
				}
				for (; i < height; i++) {
					for (j = 0; j < width; j++) {
						data[i, j] = 0;
					}
				}
			}
		}
		else {
			// Without the color key, each format path copies pixels unchanged. Only 24bpp gets
			// alpha ff, and padding still zeroes everything outside the block.
			if (bitmap.PixelFormat == PixelFormat.Format32bppArgb) {
				Color color = bitmap.GetPixel(0, 0);
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				byte* ptr = (byte*)bits.Scan0.ToPointer();
				for (y = top, i = 0; y < bottom; y++, i++) {
					for (x = left, j = 0; x < right; x++, j++) {
						int index = y * bits.Stride + x * 4;
						data[i, j] = (((uint)ptr[index + 3]) << 24) + (((uint)ptr[index + 2]) << 16) + (((uint)ptr[index + 1]) << 8) + (ptr[index]);
					}
					for (; j < width; j++) {
						data[i, j] = 0;
					}
				}
				for (; i < height; i++) {
					for (j = 0; j < width; j++) {
						data[i, j] = 0;
					}
				}
				bitmap.UnlockBits(bits);
			}
			else if (bitmap.PixelFormat == PixelFormat.Format24bppRgb) {
				Color color = bitmap.GetPixel(0, 0);
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
				byte* ptr = (byte*)bits.Scan0.ToPointer();
				for (y = top, i = 0; y < bottom; y++, i++) {
					for (x = left, j = 0; x < right; x++, j++) {
						int index = y * bits.Stride + x * 3;
						data[i, j] = 0xff000000 + (((uint)ptr[index + 2]) << 16) + (((uint)ptr[index + 1]) << 8) + (ptr[index]);
					}
					for (; j < width; j++) {
						data[i, j] = 0;
					}
				}
				for (; i < height; i++) {
					for (j = 0; j < width; j++) {
						data[i, j] = 0;
					}
				}
				bitmap.UnlockBits(bits);
			}
			else {
				Color color = bitmap.GetPixel(0, 0);
				for (y = top, i = 0; y < bottom; y++, i++) {
					for (x = left, j = 0; x < right; x++, j++) {
						Color col = bitmap.GetPixel(x, y);
						data[i, j] = (((uint)col.A) << 24) + (((uint)col.R) << 16) + (((uint)col.G) << 8) + ((uint)col.B);
					}
					for (; j < width; j++) {
						data[i, j] = 0;
					}
				}
				for (; i < height; i++) {
					for (j = 0; j < width; j++) {
						data[i, j] = 0;
					}
				}
			}
		}
		// Unlock is reached on every path once Lock has run.
		Unlock();
		}
	}
}
