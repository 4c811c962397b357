using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;
using Zalletix.Model.Enums;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalletix.Tests
{
    /// <summary>
    /// A new empty folder that Folders points at while a test runs.
    /// </summary>
    public class GameFolder : IDisposable
    {
        public readonly string Path;

        public GameFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zalletix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Folders.CurrentDirectory = Path;
            Folders.ApplicationDirectory = Path;
        }

        /// <summary>
        /// Blank pictures under the names the engine and the editor read, and one face and walking
        /// image, so that a game begun here has what play needs.
        /// </summary>
        public GameFolder WithMaterials()
        {
            AddPicture(MaterialTypes.SystemImage, "Splash.bmp", "SelectFrame.bmp", "System.bmp", "SystemYellow.bmp");
            AddPicture(MaterialTypes.MapchipImage, "ChipCursor.png", "Empty.png", "collisionArrow.png", "event.png");
            AddPicture(MaterialTypes.FaceImage, "Face.bmp");
            AddPicture(MaterialTypes.CharacterWalkingImage, "Walk.bmp");
            return this;
        }

        public void AddPicture(MaterialTypes type, params string[] names)
        {
            Directory.CreateDirectory(Folders.GetMaterialFolder(type));
            foreach (string name in names)
                using (Bitmap bitmap = new Bitmap(32, 32))
                using (FileStream stream = new FileStream(Folders.GetMaterialFolder(type) + name, FileMode.Create))
                    bitmap.Save(stream, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Bmp);
        }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
