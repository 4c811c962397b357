/*
 * Records where the party stands: a pixel position, a direction, a layer index and the running
 * map. The map can only be set through SetMap, which wraps an editor map in a new GameMap.
 */
using Zalletix.Model.Engine.Maps;
using System.Drawing;
using System;
namespace Zalletix.Model.Engine
{
    [Serializable]
    public class Location : BaseEntity
    {
        private int layerIndex = 1;
        private Point position;
        private GameMap gameMap;
        private int direction;

        public int Direction
        {
            get { return direction; }
            set { direction = value; }
        }


        public Point Position
        {
            get { return position; }
            set { position = value; }
        }

        public int LayerIndex
        {
            get { return layerIndex; }
            set { layerIndex = value; }
        }

        public GameMap GameMap
        {
            get { return gameMap; }
        }

        public Location(long id) :
            base(id)
        {
            // Starts 16 pixels left of the origin, the same -16 x offset that PlayingGame applies
            // when it converts a start tile.
            position = new Point(-16, 0);
        }

        /// <summary>
        /// Each call takes a fresh id from the shared generator and replaces any earlier GameMap,
        /// so every map change produces a new running map object.
        /// </summary>
        public void SetMap(Zalletix.Model.Maps.Map map, IDGenerator idGenerator)
        {
            GameMap gameMap = new GameMap(idGenerator.CreateNewID(), map, idGenerator);
            this.gameMap = gameMap;
        }
    }
}
