/*
 * Maps each material type to its folder path relative to CurrentDirectory and builds full folder
 * paths from that table. CurrentDirectory starts empty and must be set before use; otherwise the
 * paths start with a bare backslash.
 */
using System.Collections;

namespace Zalletix.Model.Enums
{
    public class Folders
    {
        private static Hashtable folders;

        //	カレントディレクトリ
        public static string CurrentDirectory;

        //	実行ファイルのあるディレクトリ
        public static string ApplicationDirectory;

        static Folders()
        {
            folders = null;
            CurrentDirectory = "";
            ApplicationDirectory = "";
            folders = new Hashtable();

            // Every MaterialTypes value except UnKnown gets an entry here.
            folders.Add(MaterialTypes.CharacterWalkingImage, @"Graphics\Character\");
            folders.Add(MaterialTypes.CharacterBattleImage, @"Graphics\CharacterBattle\");
            folders.Add(MaterialTypes.FaceImage, @"Graphics\Face\");
            folders.Add(MaterialTypes.MapchipImage, @"Graphics\Mapchip\");
            folders.Add(MaterialTypes.ItemImage, @"Graphics\Item\");
            folders.Add(MaterialTypes.MagicImage, @"Graphics\Magic\");
            folders.Add(MaterialTypes.Anime, @"Graphics\Anime\");
            folders.Add(MaterialTypes.BattleBG, @"Graphics\BattleBG\");
            folders.Add(MaterialTypes.Image, @"Graphics\Image\");
            folders.Add(MaterialTypes.SystemImage, @"Graphics\System\");

            folders.Add(MaterialTypes.Sounds, @"Sounds\");

            folders.Add(MaterialTypes.Scripts, @"Scripts\");
        }

        /// <summary>
        /// Builds the same path as the Scripts table entry, without the lookup.
        /// </summary>
        public static string GetScriptFolder()
        {
            return CurrentDirectory + @"\Scripts\";
        }

        /// <summary>
        /// Joins CurrentDirectory, a backslash and the type's relative folder, so with
        /// CurrentDirectory Proj, FaceImage gives Proj\Graphics\Face\. UnKnown has no entry, so the
        /// lookup returns null and ToString throws NullReferenceException.
        /// </summary>
        public static string GetMaterialFolder(MaterialTypes materialType)
        {
            string directory = CurrentDirectory + @"\";
            directory += folders[materialType].ToString();
            return directory;
        }
    }
}
