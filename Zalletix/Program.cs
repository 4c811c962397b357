using System;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Engine;

namespace Zalletix.Player
{
    /// <summary>
    /// The player, Zalletix.exe: it plays the game in Default\Game.dat under the working folder.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Logger.StartLog("Zalletix");
            Application.EnableVisualStyles();
            Application.Run(new EngineWindow(null));
        }
    }
}
