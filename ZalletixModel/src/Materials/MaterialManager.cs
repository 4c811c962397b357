using System;
using System.Collections;
using System.IO;
using Zalletix.Model.Enums;

namespace Zalletix.Model.Materials
{
    /// <summary>
    /// ゲームで使う素材を、種類毎に管理します。
    /// </summary>
    [Serializable]
    public class MaterialManager
    {
        public const string SystemImage = "System.bmp";
        public const string SystemImageYellow = "SystemYellow.bmp";

        ArrayList materials = new ArrayList();

        public void AddMaterial(Material material)
        {
            this.materials.Add(material);
        }

        /// <summary>
        /// Compares by file name, since a material keeps only the name of its file.
        /// </summary>
        public bool ContainsMaterial(MaterialTypes type, string fullPath)
        {
            return GetMaterialByFileName(type, new FileInfo(fullPath).Name) != null;
        }

        /// <summary>
        /// Returns null when no material of the type has that file name.
        /// </summary>
        public Material GetMaterialByFileName(MaterialTypes type, string fileName)
        {
            foreach (Material material in this.materials)
                if (material.MaterialType == type && material.Filename == fileName)
                    return material;
            return null;
        }

        /// <summary>
        /// The window frame image that the game's windows are drawn with.
        /// </summary>
        public Material GetSystemImage()
        {
            return GetMaterialByFileName(MaterialTypes.SystemImage, SystemImage);
        }

        /// <summary>
        /// The frame drawn around the selected entry.
        /// </summary>
        public Material GetSystemImageYellow()
        {
            return GetMaterialByFileName(MaterialTypes.SystemImage, SystemImageYellow);
        }

        public ArrayList GetMaterials(MaterialTypes type)
        {
            ArrayList ret = new ArrayList();
            foreach (Material material in this.materials)
                if (material.MaterialType == type)
                    ret.Add(material);
            return ret;
        }
    }
}
