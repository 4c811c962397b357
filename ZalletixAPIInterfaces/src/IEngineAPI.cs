/*
 * Exposes the engine: its window and game state, closing the game, setting the current map or a
 * map location by layer and coordinates, and running script text or files as processors.
 */
using Zalletix.API.Interfaces.Extensions;
using Zalletix.API.Interfaces.Model;
using Zalletix.API.Interfaces.UI;

namespace Zalletix.API.Interfaces
{
    public interface IEngineAPI
    {
        IEngineWindow EngineWindow { get; }
        IGame Game { get; }

        void CloseGame();

        void SetCurrentMap(IMap map);
        void SetCurrentLocation(IMap map, int layerIndex, int x, int y);

        IProcessor DoScript(string script);
        IProcessor DoScriptFile(string filename);
    }
}
