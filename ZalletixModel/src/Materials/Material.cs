/*
 * Names a file in its type's material folder. The full path is the folder from
 * Folders.GetMaterialFolder followed by the file name, and ImageData loads the picture from that
 * path. The type and file name are fixed at construction; only the top-left transparency flag can
 * change.
 */
using System;
using System.Drawing;
using System.IO;
using Zalletix.Model.Enums;

namespace Zalletix.Model.Materials
{
    /// <summary>
    /// 素材です。素材の種類毎のフォルダにあるファイルを名前で指します。
    /// </summary>
    [Serializable]
    public class Material
    {
        MaterialTypes materialType;
        string filename;
        bool isTransparencyByTopLeftPixel;

        public MaterialTypes MaterialType { get { return this.materialType; } }
        public string Filename { get { return this.filename; } }
        public bool IsTransparencyByTopLeftPixel { get { return this.isTransparencyByTopLeftPixel; } set { this.isTransparencyByTopLeftPixel = value; } }

        /// <summary>
        /// The picture in the file, read anew on each call; null when the file is missing or is
        /// not a picture.
        /// </summary>
        public Image ImageData
        {
            get
            {
                try
                {
                    // The file is opened read-only and closed by the using block. The picture is
                    // copied into a new Bitmap because an image read from a stream needs that
                    // stream to stay open.
                    using (FileStream stream = new FileStream(GetFullName(), FileMode.Open, FileAccess.Read))
                    {
                        return new Bitmap(Image.FromStream(stream));
                    }
                }
                catch (Exception)
                {
                    // A missing file, a locked file or data that is not a picture all give null
                    // instead of an exception.
                    return null;
                }
            }
        }

        public Material(MaterialTypes materialType, string filename)
        {
            this.materialType = materialType;
            this.filename = filename;
        }

        public string GetFullName()
        {
            // The parts are joined by plain concatenation, so the folder string must end with a
            // separator for this to be a valid path.
            return Folders.GetMaterialFolder(this.materialType) + this.filename;
        }

        public override string ToString()
        {
            return this.filename;
        }
    }
}
