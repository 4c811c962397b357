/*
 * Declares save and load, by file name, for Game and PlayingGame objects, which each storage
 * format implements.
 */
using Zalletix.Model.Engine;
namespace Zalletix.DataMapping
{

    public abstract class Mapper
    {

        public abstract void SaveGame(string filename, Model.Game game);
        public abstract Model.Game LoadGame(string filename);
        public abstract void SavePlaying(string filename, PlayingGame game);
        public abstract PlayingGame LoadPlaying(string filename);
    }
}
