using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Editor.Main;
using Zalletix.Model.Enums;

namespace Zalletix.Editor
{
    /// <summary>
    /// The editor, ZalletixEditor.exe. Games are made in folders under the working folder.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Logger.StartLog("Zalletix Editor");
            Folders.ApplicationDirectory = Environment.CurrentDirectory;
            Folders.CurrentDirectory = Folders.ApplicationDirectory;
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }
    }
}
