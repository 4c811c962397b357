using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Zalletix.Model;
using Zalletix.Model.Engine;

namespace Zalletix.DataMapping.Binary
{
    public class BinaryMapper : Mapper
    {
        public BinaryMapper() { }

        private void SaveEntity(string filename, object entity)
        {
            Stream stream = File.Create(filename);
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Serialize(stream, entity);
            stream.Close();
            GC.Collect();
        }

        private object LoadEntity(string filename)
        {
            object entity = null;
            if (File.Exists(filename))
            {
                Stream stream = File.Open(filename, FileMode.Open);
                BinaryFormatter bFormatter = new BinaryFormatter();
                entity = bFormatter.Deserialize(stream);
                stream.Close();
            }
            GC.Collect();
            return entity;
        }

        public override void SaveGame(string filename, Game game)
        {
            SaveEntity(filename, game);
        }

        public override Game LoadGame(string filename)
        {
            return (Game)LoadEntity(filename);
        }

        public override void SavePlaying(string filename, PlayingGame game)
        {
            SaveEntity(filename, game);
        }

        public override PlayingGame LoadPlaying(string filename)
        {
            return (PlayingGame)LoadEntity(filename);
        }
    }
}
