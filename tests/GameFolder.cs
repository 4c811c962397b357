using System;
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
        /// The default materials that the editor ships and gives a new game.
        /// </summary>
        public GameFolder WithMaterials()
        {
            Zalletix.GUI.Editor.Main.MainWindow.CopyFolder(Zalletix.GUI.Editor.Main.MainWindow.DefaultMaterialsFolder, Folders.CurrentDirectory);
            return this;
        }

        /// <summary>
        /// A private field of an object, for what the program keeps to itself.
        /// </summary>
        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// A press of the left mouse button on the control, as a click begins.
        /// </summary>
        public static void MouseDown(System.Windows.Forms.Control control, int x, int y)
        {
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Does what the user does in the next modal form, once it is up.
        /// </summary>
        public static void WhenModal(Action<System.Windows.Forms.Form> act)
        {
            EventHandler press = null;
            press = delegate
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form.Modal)
                    {
                        System.Windows.Forms.Application.Idle -= press;
                        act(form);
                        return;
                    }
            };
            System.Windows.Forms.Application.Idle += press;
        }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
