/*
 * Stores a Game or a PlayingGame as one binary-serialized object graph in a file and reads it
 * back. Each public method passes through SaveEntity or LoadEntity. Only loading sets a
 * GameBinder, which checks every type the file names before it is made. Every call ends by forcing
 * a garbage collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Zalletix.Model;
using Zalletix.Model.Engine;

namespace Zalletix.DataMapping.Binary
{
    public class BinaryMapper : Mapper
    {
        public BinaryMapper() { }

        /// <summary>
        /// A save file names the type of each object that it holds. Only the model's own types and
        /// the plain types that their fields hold are made from it, so that a file from another
        /// party can't have any other type made. An interface, which nothing can be made of, may
        /// type a list's items.
        /// </summary>
        private class GameBinder : SerializationBinder
        {
            private static readonly Type[] plainTypes = { typeof(string), typeof(ArrayList), typeof(Hashtable), typeof(List<>), typeof(Point), typeof(Rectangle) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The name is resolved as type plus assembly. If nothing matches, GetType gives
                // null and the load stops with an exception rather than falling back to default
                // binding.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsGameType(type))
                    throw new SerializationException("A game file can't hold " + typeName + ".");
                return type;
            }

            private static bool IsGameType(Type type)
            {
                // An array passes when its element type does, so Point[] is allowed, and nested
                // arrays recurse down.
                if (type.IsArray)
                    return IsGameType(type.GetElementType());
                if (type.IsGenericType)
                    return Array.IndexOf(plainTypes, type.GetGenericTypeDefinition()) >= 0 && Array.TrueForAll(type.GetGenericArguments(), IsGameType);
                return type.Assembly == typeof(Game).Assembly || type.IsPrimitive || type.IsInterface || Array.IndexOf(plainTypes, type) >= 0;
            }
        }

        private void SaveEntity(string filename, object entity)
        {
            using (Stream stream = File.Create(filename))
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(stream, entity);
            }
            GC.Collect();
        }

        private object LoadEntity(string filename)
        {
            object entity = null;
            // A missing file isn't an error: entity stays null and the callers' casts pass that
            // null on.
            if (File.Exists(filename))
            {
                using (Stream stream = File.Open(filename, FileMode.Open))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    bFormatter.Binder = new GameBinder();
                    entity = bFormatter.Deserialize(stream);
                }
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
            // A root object that isn't a Game makes this cast throw InvalidCastException.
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
