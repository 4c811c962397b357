/*
 * Holds what is known about one image file: its name, whether its top-left pixel marks
 * transparency, its pixel size, a reference count, and the collections that tie meshes to it. The
 * class keeps no rules of its own, and every field has a plain getter and setter.
 */
using System.Collections;

namespace Zalletix.Rendering.APIWrapper
{
	/// <summary>
	/// ImageFileInfo の概要の説明です。
	/// </summary>
	public class ImageFileInfo
	{
		private string fileName;
		private bool leftTopTransparent;
		private int imageWidth;
		private int imageHeight;
		/// <summary>
		/// These four list-of-lists fields are separate ArrayLists, and nothing in this class keeps
		/// their lengths in step.
		/// </summary>
		private ArrayList meshListList;
		private ArrayList meshSizeListList;
		private ArrayList meshCountListList;
		private ArrayList meshLockListList;
		private int refCount;
		/// <summary>
		/// Visible and hidden divided texture meshes are kept in two separate tables.
		/// </summary>
		private Hashtable dividedTextureMeshHash;
		private Hashtable dividedTextureMeshHashInvisible;

		#region publicなプロパティ

		/// <summary>
		/// 画像ファイル名
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		/// <summary>
		/// 画像の左上の点が透明かどうか
		/// </summary>
		public bool LeftTopTransparent
		{
			get { return leftTopTransparent; }
			set { leftTopTransparent = value; }
		}
		/// <summary>
		/// 画像の横の長さ
		/// </summary>
		public int ImageWidth
		{
			get { return imageWidth; }
			set { imageWidth = value; }
		}
		/// <summary>
		/// 画像の縦の長さ
		/// </summary>
		public int ImageHeight
		{
			get { return imageHeight; }
			set { imageHeight = value; }
		}
		/// <summary>
		/// 参照カウント
		/// </summary>
		public int RefCount
		{
			// Only stored here; nothing in this class changes the count or acts when it reaches
			// zero.
			get { return refCount; }
			set { refCount = value; }
		}

		/// <summary>
		/// メッシュのリストのリスト
		/// </summary>
		internal ArrayList MeshListList
		{
			get { return meshListList; }
			set { meshListList = value; }
		}
		/// <summary>
		/// 分割テクスチャメッシュのハッシュ
		/// </summary>
		internal Hashtable DividedTextureMeshHash
		{
			get { return dividedTextureMeshHash; }
			set { dividedTextureMeshHash = value; }
		}
		/// <summary>
		/// 非表示の分割テクスチャメッシュのハッシュ
		/// </summary>
		internal Hashtable DividedTextureMeshHashInvisible
		{
			get { return dividedTextureMeshHashInvisible; }
			set { dividedTextureMeshHashInvisible = value; }
		}
		/// <summary>
		/// メッシュのリストのリストのサイズ
		/// </summary>
		internal ArrayList MeshSizeListList
		{
			get { return meshSizeListList; }
			set { meshSizeListList = value; }
		}

		/// <summary>
		/// メッシュのリストのリストのカウント
		/// </summary>
		internal ArrayList MeshCountListList
		{
			get { return meshCountListList; }
			set { meshCountListList = value; }
		}

		/// <summary>
		/// メッシュのロック実行リストのリスト
		/// </summary>
		internal ArrayList MeshLockListList
		{
			get { return meshLockListList; }
			set { meshLockListList = value; }
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ImageFileInfo()
		{
			// Every collection is created empty, so a fresh instance never returns null from them;
			// ImageWidth, ImageHeight and RefCount start at 0.
			fileName = "";
			leftTopTransparent = false;

			meshListList = new ArrayList();
			meshSizeListList = new ArrayList();
			meshCountListList = new ArrayList();
			meshLockListList = new ArrayList();
			dividedTextureMeshHash = new Hashtable();
			dividedTextureMeshHashInvisible = new Hashtable();
		}
	}
}
