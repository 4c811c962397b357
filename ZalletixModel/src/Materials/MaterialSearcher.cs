/*
 * Registers material files found on disk. For each of the twelve material types other than
 * UnKnown, it lists the files in that type's folder. It then asks the factory to create a material
 * for each file the manager does not already hold.
 */
using System.IO;
using Zalletix.Model.Enums;

namespace Zalletix.Model.Materials
{
    public class MaterialSearcher
    {
        private EditingModelFactory factory;

        public MaterialSearcher(EditingModelFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Lists only files directly in the folder, not in subfolders, and a missing folder makes
        /// Directory.GetFiles throw DirectoryNotFoundException. The manager is checked by full
        /// path, while the factory receives only the file name.
        /// </summary>
        private void MaterialSearch(MaterialManager manager, MaterialTypes materialType)
        {
            string directory = Folders.GetMaterialFolder(materialType);
            string[] fullpaths = Directory.GetFiles(directory);
            foreach (string fullpath in fullpaths)
            {
                if (!manager.ContainsMaterial(materialType, fullpath))
                {
                    FileInfo info = new FileInfo(fullpath);
                    string filename = info.Name;
                    factory.CreateMaterial(materialType, filename);
                }
            }
        }

        /// <summary>
        /// Searches each type in turn, so an exception from one folder stops the folders after it.
        /// </summary>
        public void MaterialSearch(MaterialManager manager)
        {
            MaterialSearch(manager, MaterialTypes.Anime);
            MaterialSearch(manager, MaterialTypes.BattleBG);
            MaterialSearch(manager, MaterialTypes.CharacterBattleImage);
            MaterialSearch(manager, MaterialTypes.CharacterWalkingImage);
            MaterialSearch(manager, MaterialTypes.FaceImage);
            MaterialSearch(manager, MaterialTypes.Image);
            MaterialSearch(manager, MaterialTypes.ItemImage);
            MaterialSearch(manager, MaterialTypes.MagicImage);
            MaterialSearch(manager, MaterialTypes.MapchipImage);
            MaterialSearch(manager, MaterialTypes.SystemImage);
            MaterialSearch(manager, MaterialTypes.Sounds);
            MaterialSearch(manager, MaterialTypes.Scripts);
        }
    }
}
