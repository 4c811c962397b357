// DividedTextureMesh

namespace Zalletix.Rendering.APIWrapper
{
	using System.Drawing;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;

	//************************************************************
	public class DividedTextureMesh
	//************************************************************
	{
		//************************************************************
		//Const Variable定義部

		private const int	whiteColor		= -1;

		//************************************************************
		//パブリック変数定義部

		//変数定数名
		private string	fileName			= "";
		/// <summary>
		/// Part of the key for the shared image and its tile textures, together with the file name.
		/// </summary>
		private bool	leftTopTransparent	= false;
		/// <summary>
		/// Number of tile columns the image is split into; divideHeight counts the rows.
		/// </summary>
		private int		divideWidth			= 0;
		private int		divideHeight		= 0;

		private int		imageWidth			= 0;
		private int		imageHeight			= 0;
		/// <summary>
		/// Edge length in pixels of every square tile texture, used for both axes.
		/// </summary>
		private int		textureWidth		= 256;

		//D3D
		private D3DDeviceWrapper		device									= null;
		/// <summary>
		/// One list per tile in row-major order, holding the DrawParameters queued by
		/// AddDrawRequest until Render turns them into vertices.
		/// </summary>
		private System.Collections.ArrayList	 drawParameterListList			= null;
		private Matrix									transform				= Matrix.RotationY(0.0f);
		/// <summary>
		/// When true, Render applies the device's inverse camera after the transform.
		/// </summary>
		private bool									isDependCamera			= true;
		private bool									visible					= true;
		/// <summary>
		/// A negative index makes CountNeedVertex and Render return without drawing.
		/// </summary>
		private int										layerIndex				= -1;
		/// <summary>
		/// The layer this mesh was registered in before the latest change, used to take it out of
		/// that layer's table.
		/// </summary>
		private int										pastLayerIndex			= -1;
		/// <summary>
		/// Image data and per-layer mesh lists, shared by every mesh with the same file name and
		/// flag, and reference counted.
		/// </summary>
		private ImageFileInfo							imageFileInfo			= null;

		public string FileName
		{
			get
			{
				return fileName;
			}
		}
		public bool LeftTopTransparent
		{
			get
			{
				return leftTopTransparent;
			}
		}
		public bool IsDependCamera
		{
			get
			{
				return isDependCamera;
			}
			set
			{
				isDependCamera	= value;
			}
		}

		public int LayerIndex
		{
			get
			{
				return layerIndex;
			}
			set
			{
				// Device layers are created up to the requested index; for example, with 2 layers
				// and a value of 4, tables 2, 3 and 4 are added.
				for (int i = device.Layers.Count; i < (value + 1); ++i)
				{
					device.Layers.Add(new System.Collections.Hashtable());
				}

				if (layerIndex >= 0)
				{
					pastLayerIndex	= layerIndex;
				}

				layerIndex	= value;

				if (layerIndex >= 0)
				{
					// The mesh moves between layer tables only when the index really changes, so a
					// table never gets a duplicate Hashtable key.
					if (layerIndex != pastLayerIndex)
					{
						System.Collections.Hashtable	layer	= (System.Collections.Hashtable)device.Layers[layerIndex];
						layer.Add(this, this);

						if (pastLayerIndex >= 0)
						{
							System.Collections.Hashtable	pastLayer	= (System.Collections.Hashtable)device.Layers[pastLayerIndex];
							pastLayer.Remove(this);
						}
					}
				}

				// The shared per-layer lists grow so that the new index exists; with only layer 0
				// present and a value of 2, layers 1 and 2 are appended.
				if (imageFileInfo != null && imageFileInfo.MeshListList.Count <= value)
				{
					//MeshListListの増設
					if (imageFileInfo.MeshListList.Count <= value)
					{
						System.Collections.ArrayList	firstLayerMeshList	= (System.Collections.ArrayList)imageFileInfo.MeshListList[0];

						for (int i = (imageFileInfo.MeshListList.Count); i <= value; ++i)
						{
							imageFileInfo.MeshListList.Add(new System.Collections.ArrayList(firstLayerMeshList.Count));
							int			firstLayerMeshListCount	= firstLayerMeshList.Count;
							System.Collections.ArrayList	newLayerMeshList		= (System.Collections.ArrayList)imageFileInfo.MeshListList[i];

							for (int j = 0; j < firstLayerMeshListCount; j++)
							{
								D3DMeshWrapper		mw		= (D3DMeshWrapper)firstLayerMeshList[j];
								// Each new layer gets fresh mesh wrappers that reuse layer 0's
								// tile textures; each texture also lists the new mesh, and the
								// mesh is tagged with its layer.
								D3DMeshWrapper		newMw	= device.CreateMeshWrapper();
								newLayerMeshList.Add(newMw);
								D3DMeshWrapper	meshWrapper	= (D3DMeshWrapper)newLayerMeshList[j];
								meshWrapper.TextureWrapper	= mw.TextureWrapper;
								meshWrapper.TextureWrapper.MeshList.Add(newMw);
								meshWrapper.LayerIndex		= i;
							}
						}
					}
					//MeshSizeListListの増設
					if (imageFileInfo.MeshSizeListList.Count <= value)
					{
						System.Collections.ArrayList	firstLayerMeshList	= (System.Collections.ArrayList)imageFileInfo.MeshSizeListList[0];

						for (int i = imageFileInfo.MeshSizeListList.Count; i <= value; ++i)
						{
							imageFileInfo.MeshSizeListList.Add(new System.Collections.ArrayList(firstLayerMeshList.Count));
							int		firstLayerMeshListCount	= firstLayerMeshList.Count;
							System.Collections.ArrayList	newLayerMeshList		= (System.Collections.ArrayList)imageFileInfo.MeshSizeListList[i];

							for (int j = 0; j < firstLayerMeshListCount; j++)
							{
								// New layers start with a size of zero and a count of zero for
								// each tile.
								newLayerMeshList.Add(0);
							}
						}
					}
					//MeshCountListListの増設
					if (imageFileInfo.MeshCountListList.Count <= value)
					{
						System.Collections.ArrayList	firstLayerMeshList	= (System.Collections.ArrayList)imageFileInfo.MeshCountListList[0];

						for (int i = imageFileInfo.MeshCountListList.Count; i <= value; ++i)
						{
							imageFileInfo.MeshCountListList.Add(new System.Collections.ArrayList(firstLayerMeshList.Count));
							int		firstLayerMeshListCount	= firstLayerMeshList.Count;
							System.Collections.ArrayList	newLayerMeshList		= (System.Collections.ArrayList)imageFileInfo.MeshCountListList[i];

							for (int j = 0; j < firstLayerMeshListCount; j++)
							{
								newLayerMeshList.Add(0);
							}
						}
					}
					//MeshLockListListの増設
					if (imageFileInfo.MeshLockListList.Count <= value)
					{
						System.Collections.ArrayList	firstLayerMeshList	= (System.Collections.ArrayList)imageFileInfo.MeshLockListList[0];

						for (int i = imageFileInfo.MeshLockListList.Count; i <= value; ++i)
						{
							imageFileInfo.MeshLockListList.Add(new System.Collections.ArrayList(firstLayerMeshList.Count));
							int		firstLayerMeshListCount	= firstLayerMeshList.Count;
							System.Collections.ArrayList	newLayerMeshList		= (System.Collections.ArrayList)imageFileInfo.MeshLockListList[i];

							for (int j = 0; j < firstLayerMeshListCount; j++)
							{
								// Render casts these entries to vertex arrays, so each one must be
								// replaced before a tile with requests is rendered.
								newLayerMeshList.Add(null);
							}
						}
					}
				}
			}
		}

		public Matrix Transform
		{
			get
			{
				return transform;
			}
			set
			{
				transform = value;
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}

			set
			{
				// The shared hashes change only when the value flips, which avoids adding the same
				// key twice.
				if (visible == true)
				{
					if (value == false)
					{
						imageFileInfo.DividedTextureMeshHash.Remove(this);
						imageFileInfo.DividedTextureMeshHashInvisible.Add(this, this);
					}
				}
				else
				{
					if (value == true)
					{
						imageFileInfo.DividedTextureMeshHash.Add(this, this);
						imageFileInfo.DividedTextureMeshHashInvisible.Remove(this);
					}
				}

				visible	= value;
			}
		}
		//Bitmap size
		public int ImageWidth
		{
			get
			{
				return imageWidth;
			}
		}
		public int ImageHeight
		{
			get
			{
				return imageHeight;
			}
		}

		//************************************************************
		//各種メソッド定義部

		public DividedTextureMesh()
		{
			drawParameterListList	= new System.Collections.ArrayList();
			textureWidth	= 256;
			transform		= Matrix.RotationY(0);
		}

		internal void Initialize(D3DDeviceWrapper device, string fileName, bool leftTopTransparent)
		{
			this.device				= device;
			this.fileName			= fileName;
			this.leftTopTransparent	= leftTopTransparent;

			// The key matches the one CleanUp builds, so a file loaded with each flag gets its own
			// shared entry.
			string		fileImageIndex	= fileName + "_" + leftTopTransparent.ToString();
			// When the mesh is re-initialized, it leaves its old image first and drops one
			// reference from it.
			if (imageFileInfo != null)
			{
				imageFileInfo.DividedTextureMeshHash.Remove(this);
				imageFileInfo.DividedTextureMeshHashInvisible.Remove(this);
				--imageFileInfo.RefCount;
			}
			imageFileInfo		= (ImageFileInfo)device.ImageFileInfoHash[fileImageIndex];
			
			//同じ画像が存在しているかのチェック

			//無い場合
			if (imageFileInfo == null)
			{
				//イメージの用意
				Bitmap	bitmap	= null;
				// If the file cannot be opened, a fully transparent 32 by 32 bitmap is used
				// instead.
				try
				{
					// 画像ファイルを開きＤｉｂデータを作る
					bitmap	= new Bitmap(fileName);
				}
				catch
				{
					bitmap	= new Bitmap(32, 32);
					for (int y = 0; y < bitmap.Height; ++y)
					{
						for (int x = 0; x < bitmap.Width; ++x)
						{
							bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(0, 0, 0, 0));
						}
					}
				}

				//デバイスに情報を登録
				imageWidth		= bitmap.Width;
				imageHeight		= bitmap.Height;

				imageFileInfo					= new ImageFileInfo();
				imageFileInfo.FileName			= fileName;
				imageFileInfo.LeftTopTransparent= leftTopTransparent;
				imageFileInfo.ImageWidth		= imageWidth;
				imageFileInfo.ImageHeight		= imageHeight;
				// The first user owns one reference; later users of the same key only increment
				// it.
				imageFileInfo.RefCount			= 1;
				device.ImageFileInfoHash.Add(fileImageIndex, imageFileInfo);

				//テクスチャ用意
				//パフォーマンスが上がるように、テクスチャを分割する
				divideWidth		= (imageWidth + textureWidth - 1) / textureWidth;
				divideHeight	= (imageHeight + textureWidth - 1) / textureWidth;

				// Tile counts round up: for a 600 by 300 image, (600 + 255) / 256 = 3 columns and
				// 2 rows, so num is 6.
				int		num	= divideWidth * divideHeight;

				// This runs once; only layer 0 is built here, and the LayerIndex setter adds the
				// other layers.
				for (int layer = 0; layer < 1; ++layer)
				{
					imageFileInfo.MeshListList.Add(new System.Collections.ArrayList());
					imageFileInfo.MeshSizeListList.Add(new System.Collections.ArrayList());
					imageFileInfo.MeshCountListList.Add(new System.Collections.ArrayList());
					imageFileInfo.MeshLockListList.Add(new System.Collections.ArrayList());
					for (int	i = 0; i < num; ++i)
					{
						D3DMeshWrapper		mw	= device.CreateMeshWrapper();
						((System.Collections.ArrayList)imageFileInfo.MeshListList[layer]).Add(mw);
						((System.Collections.ArrayList)imageFileInfo.MeshSizeListList[layer]).Add(0);
						((System.Collections.ArrayList)imageFileInfo.MeshCountListList[layer]).Add(0);
						((System.Collections.ArrayList)imageFileInfo.MeshLockListList[layer]).Add(0);
					}
				}

				//DrawParameterListListのイニシャライズ
				drawParameterListList.Clear();
				for (int i = 0; i < num; ++i)
				{
					drawParameterListList.Add(new System.Collections.ArrayList());
				}

				//set textures to mesh
				for (int	j = 0; j < divideHeight; ++j)
				{
					for (int	k = 0; k < divideWidth; ++k)
					{
						//set mesh
						D3DMeshWrapper		mw		= (D3DMeshWrapper)((System.Collections.ArrayList)imageFileInfo.MeshListList[0])[(j * divideWidth + k)];

						//set texture
						string	textureName	= "*" + fileName + j.ToString() + "_" + k.ToString() + "_" + leftTopTransparent.ToString();
						D3DTextureWrapper	textureWrapper;
						// Tile textures are named by file, row, column and flag, so an existing
						// texture is reused instead of being copied from the bitmap again.
						if (device.isThereTextureWrapper(textureName) == false)
						{
							textureWrapper = device.GetTextureWrapper(textureName, textureWidth, textureWidth);
							// Each tile copies a full 256 by 256 block starting at its own pixel
							// offset in the bitmap.
							textureWrapper.CopyFromBitmap(bitmap, new Rectangle(k * textureWidth, j * textureWidth, textureWidth, textureWidth), leftTopTransparent);
						}
						else
						{
							textureWrapper	= device.GetTextureWrapper(textureName);
						}
						mw.TextureWrapper		= textureWrapper;
						textureWrapper.MeshList.Add(mw);
						mw.LayerIndex			= 0;
					}
				}
				// イメージを解放
				bitmap.Dispose();
			}
				//有る場合
			else
			{
				//デバイスより、情報を提供して貰う
				imageWidth	= imageFileInfo.ImageWidth;
				// A cached image supplies its size, so the file is not read again.
				imageHeight	= imageFileInfo.ImageHeight;

				divideWidth	= (imageWidth + textureWidth - 1) / textureWidth;
				divideHeight	= (imageHeight + textureWidth - 1) / textureWidth;

				//DrawParameterListListのイニシャライズ
				drawParameterListList.Clear();
				int	num = divideWidth * divideHeight;
				for (int i = 0; i < num; ++i)
				{
					drawParameterListList.Add(new System.Collections.ArrayList());
				}
				// Here the mesh only adds a reference; the shared meshes and textures already
				// exist.
				++imageFileInfo.RefCount;
			}

			if (visible == true)
			{
				imageFileInfo.DividedTextureMeshHash.Add(this, this);
			}
			else
			{
				imageFileInfo.DividedTextureMeshHashInvisible.Add(this, this);
			}
		}

		internal void CleanUp()
		{
			// The key is built the same way as in Initialize.
			string	imageFileIndex	= fileName + "_" + leftTopTransparent.ToString();
			if (imageFileInfo == null)
			{
				return;
			}
			
			imageFileInfo.DividedTextureMeshHash.Remove(this);
			imageFileInfo.DividedTextureMeshHashInvisible.Remove(this);

			--imageFileInfo.RefCount;
			// The last user removes the shared entry from the device and deletes the mesh wrappers
			// of every layer.
			if (imageFileInfo.RefCount <= 0)
			{
				device.ImageFileInfoHash.Remove(imageFileIndex);
				foreach (System.Collections.ArrayList list in imageFileInfo.MeshListList)
				{
					foreach (D3DMeshWrapper mesh in list)
					{
						device.DeleteMeshWrapper(mesh);
					}
				}
				imageFileInfo.MeshListList.Clear();
				drawParameterListList.Clear();
			}
			// Even while others still share the image, this mesh gives up its link, so Render
			// returns early afterwards.
			imageFileInfo	= null;
		}

		public void SetTexture(string fileName, bool leftTopTransparent)
		{
			// The current device is reused; only the file and the flag change.
			Initialize(device, fileName, leftTopTransparent);
			// A new image holds layer 0's lists only; the layer index set again gives it this
			// mesh's layer too.
			LayerIndex = layerIndex;
		}

		public static void SetRectCopyVertices(CustomVertex.TransformedColoredTextured[] v, int rectIndex, Microsoft.DirectX.Matrix t, Rectangle s, Point d, float z, float pixelUWidth, float pixelVWidth, int color)
		{
			// Each rectangle takes six consecutive vertices, two triangles: top-left,
			// bottom-right, bottom-left, then top-left, top-right, bottom-right. For example,
			// rectIndex 3 fills slots 18 to 23.
			int			rectIdx	= rectIndex * 6;
			int			idx;
			float		left		= d.X;
			float		top		= d.Y;
			float		right	= d.X + s.Width;
			float		bottom	= d.Y + s.Height;

			//*********************************************
			//左上
			idx				= rectIdx + 0;
			// Only the 2D part of t is applied, x times the first column plus y times the second
			// plus the translation row; Rhw of 1 marks the vertex as already in screen space.
			v[idx].X		= left		* t.M11 + top		* t.M21 + t.M41;
			v[idx].Y		= left		* t.M12 + top		* t.M22 + t.M42;
			v[idx].Z		= z;
			v[idx].Rhw		= 1.0F;
			v[idx].Color	= color;
			// Texture coordinates are source pixels scaled by the per-pixel step, for example
			// pixel 128 times 1/256 gives 0.5.
			v[idx].Tu		= s.Left	* pixelUWidth;
			v[idx].Tv		= s.Top		* pixelVWidth;

			//右下
			idx				= rectIdx + 1;
			v[idx].X		= right	* t.M11 + bottom	* t.M21 + t.M41;
			v[idx].Y		= right	* t.M12 + bottom	* t.M22 + t.M42;
			v[idx].Z		= z;
			v[idx].Rhw		= 1.0F;
			v[idx].Color	= color;
			v[idx].Tu		= s.Right	* pixelUWidth;
			v[idx].Tv		= s.Bottom	* pixelVWidth;

			//左下
			idx				= rectIdx + 2;
			v[idx].X		= left		* t.M11 + bottom	* t.M21 + t.M41;
			v[idx].Y		= left		* t.M12 + bottom	* t.M22 + t.M42;
			v[idx].Z		= z;
			v[idx].Rhw		= 1.0F;
			v[idx].Color	= color;
			v[idx].Tu		= s.Left	* pixelUWidth;
			v[idx].Tv		= s.Bottom	* pixelVWidth;

			//左上(コピー)
			idx	= rectIdx + 3;
			// The shared corners are copied whole rather than recomputed.
			v[idx]	= v[rectIdx + 0];

			//右上
			idx				= rectIdx + 4;
			v[idx].X		= right	* t.M11 + top	* t.M21 + t.M41;
			v[idx].Y		= right	* t.M12 + top	* t.M22 + t.M42;
			v[idx].Z		= z;
			v[idx].Rhw		= 1.0F;
			v[idx].Color	= color;
			v[idx].Tu		= s.Right	* pixelUWidth;
			v[idx].Tv		= s.Top		* pixelVWidth;

			//右下(コピー)
			idx	= rectIdx + 5;
			v[idx]	= v[rectIdx + 1];
		}

		public void AddDrawRequest(Rectangle sourceRectangle, Point destinationPoint, float z, int rectColor)
		{
			int		restWidth, restHeight;
			int		beginMeshIndexWidth;
			int		beginMeshIndexHeight;
			int		meshIndex;

			// Empty or inverted rectangles queue nothing.
			if (sourceRectangle.Left >= sourceRectangle.Right)
			{
				return;
			}
			if (sourceRectangle.Top >= sourceRectangle.Bottom)
			{
				return;
			}
		
			// A rectangle that starts left of or above the image loses the part outside it, so it
			// starts at 0 and keeps its right and bottom edges.
			if (sourceRectangle.Left < 0)
			{
				sourceRectangle.Width	+= sourceRectangle.Left;
				sourceRectangle.X		-= sourceRectangle.Left;
			}
			if (sourceRectangle.Top < 0)
			{
				sourceRectangle.Height	+= sourceRectangle.Top;
				sourceRectangle.Y		-= sourceRectangle.Top;
			}
		
			// The right and bottom edges are pulled back to the image size; for example, in a
			// 600-pixel-wide image, X 500 with width 200 becomes width 100.
			if (sourceRectangle.Right >= imageFileInfo.ImageWidth)
			{
				sourceRectangle.Width	-= sourceRectangle.Right - imageFileInfo.ImageWidth;
			}
			if (sourceRectangle.Bottom >= imageFileInfo.ImageHeight)
			{
				sourceRectangle.Height	-= sourceRectangle.Bottom - imageFileInfo.ImageHeight;
			}

			// A rectangle that lies wholly outside the image is empty after clipping and is
			// dropped.
			if (sourceRectangle.Left >= sourceRectangle.Right)
			{
				return;
			}
			if (sourceRectangle.Top >= sourceRectangle.Bottom)
			{
				return;
			}

			//位置補正
			// The first tile is taken from the clipped rectangle, whose Left and Top are not negative.
			beginMeshIndexWidth		= sourceRectangle.Left / textureWidth;
			beginMeshIndexHeight	= sourceRectangle.Top / textureWidth;

			// This counts the extra tile columns crossed; for example, Left 200 and Right 600 give
			// 0 to 599 / 256 = 2, so there are 3 columns.
			restWidth	= (sourceRectangle.Right - 1) / textureWidth - beginMeshIndexWidth;
			restHeight	= (sourceRectangle.Bottom - 1) / textureWidth - beginMeshIndexHeight;

			//矩形の描く
			Rectangle	tempRect			= sourceRectangle;
			Point		tempDesPoint		= destinationPoint;

			//テクスチャの分割するポイント
			int[]		textureDivisionArrX	= new int[restWidth + 2];
			int[]		textureDivisionArrY	= new int[restHeight + 2];

			textureDivisionArrX[0]					= tempRect.Left;
			for (int i = 0; i < restWidth; ++i)
			{
				textureDivisionArrX[i + 1]	= (i + 1 + beginMeshIndexWidth) * textureWidth;
			}
			textureDivisionArrX[restWidth + 1]		= tempRect.Right;

			textureDivisionArrY[0]					= tempRect.Top;
			for (int i = 0; i < restHeight; ++i)
			{
				textureDivisionArrY[i + 1]	= (i + 1 + beginMeshIndexHeight) * textureWidth;
			}
			textureDivisionArrY[restHeight + 1]		= tempRect.Bottom;

			//height
			for (int	h = 0; h <= restHeight; h++)
			{
				tempRect.Y					= textureDivisionArrY[h] - h * textureWidth;
				tempRect.Height				= textureDivisionArrY[h + 1] - textureDivisionArrY[h];
				// Each row of pieces starts again at the caller's X.
				tempDesPoint.X				= destinationPoint.X;

				//width
				for (int	w = 0; w <= restWidth; w++)
				{
					// In the example, the pieces are X 200 width 56, X 0 width 256 and X 0 width
					// 88, and the mesh index rebuilds tiles 0, 1 and 2.
					tempRect.X				= textureDivisionArrX[w] - w * textureWidth;
					tempRect.Width			= textureDivisionArrX[w + 1] - textureDivisionArrX[w];

					DrawParameter	dp			= new DrawParameter();

					// The tile index is recovered from the local coordinate plus h or w tile
					// widths, in row-major order over divideWidth.
					meshIndex	=
						((tempRect.Top + h * textureWidth) / textureWidth) * divideWidth
						+
						(tempRect.Left + w * textureWidth) / textureWidth;

					dp.Initialize(tempRect, tempDesPoint, z, rectColor);
					((System.Collections.ArrayList)drawParameterListList[meshIndex]).Add(dp);
					// Destinations advance by each piece's width and height, so the pieces join
					// into the requested rectangle.
					tempDesPoint.X			= tempDesPoint.X + tempRect.Width;
				}
				tempDesPoint.Y				= tempDesPoint.Y + tempRect.Height;
			}
		}

		/// <summary>
		/// Adds this mesh's pending requests per tile to its layer's size list; since the list
		/// belongs to the shared image, the totals sum every mesh that uses this image on this
		/// layer.
		/// </summary>
		internal void CountNeedVertex()
		{
			if (layerIndex < 0)
			{
				return;
			}

			if (imageFileInfo == null)
			{
				return;
			}

			// Like Render, this relies on the setter having made the list for this layer.
			System.Collections.ArrayList		meshSizeList			= (System.Collections.ArrayList)imageFileInfo.MeshSizeListList[layerIndex];

			int		count	= drawParameterListList.Count;

			for (int i = 0; i < count; ++i)
			{
				System.Collections.ArrayList		drawParameterList	= (System.Collections.ArrayList)drawParameterListList[i];

				int			needNum				= drawParameterList.Count;
				if (needNum > 0)
				{
					//必用な容量だけオブジェクトを作る
					int			capacity		= (int)meshSizeList[i];
					meshSizeList[i]				= capacity + needNum;
				}
			}
		}

		public void Render()
		{
			if (layerIndex < 0)
			{
				return;
			}

			if (imageFileInfo == null)
			{
				return;
			}

			// The size of one texel in texture coordinates, 1/256 for the 256-pixel tiles.
			float	pixelUWidth				= 1.0f / textureWidth;
			float	pixelVWidth				= 1.0f / textureWidth;
			Microsoft.DirectX.Matrix	total;
			if (isDependCamera == true)
			{
				// The mesh transform is applied first and the inverse camera second, so the mesh
				// moves with the camera.
				total	= Microsoft.DirectX.Matrix.Multiply(transform, device.InverseCamera);
			}
			else
			{
				total	= transform;
			}


			System.Collections.ArrayList		meshList				= (System.Collections.ArrayList)imageFileInfo.MeshListList[layerIndex];
			System.Collections.ArrayList		meshCountList			= (System.Collections.ArrayList)imageFileInfo.MeshCountListList[layerIndex];
			System.Collections.ArrayList		meshLockList			= (System.Collections.ArrayList)imageFileInfo.MeshLockListList[layerIndex];


			int		count	= drawParameterListList.Count;

			for (int i = 0; i < count; ++i)
			{
				System.Collections.ArrayList		drawParameterList	= (System.Collections.ArrayList)drawParameterListList[i];

				int		needNum			= drawParameterList.Count;
				if (needNum > 0)
				{
					//前回の所から再開する
					int			meshCount				= (int)meshCountList[i];
	
					CustomVertex.TransformedColoredTextured[]		v				= (CustomVertex.TransformedColoredTextured[])meshLockList[i];
					
									
					for (int j = 0; j < needNum; j++)
					{
						DrawParameter	dp		= ((DrawParameter)drawParameterList[j]);
						SetRectCopyVertices(
							v,
							meshCount + j,
							total,
							dp.SourceRectangle,
							dp.DestinationPoint,
							dp.Z,
							pixelUWidth,
							pixelVWidth,
							dp.RectColor);
					}
					// The write position moves past this mesh's rectangles, and clearing the queue
					// means each request is drawn only once.
					meshCountList[i]	= meshCount + needNum;

					drawParameterList.Clear();
				} // needNum > 0
			}
		}
	}
}
