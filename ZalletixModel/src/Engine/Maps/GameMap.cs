/*
 * Builds the runtime form of an edited map: one GameLayer per map layer, and within each layer one
 * GameEvent per event, every one given a fresh ID from the shared IDGenerator. The source map is
 * not serialized; only its ID is.
 */
using System;
using System.Collections.Generic;

using Zalletix.Model.Events;
using MapModel = Zalletix.Model.Maps.Map;
using MapLayerModel = Zalletix.Model.Maps.Maplayer;

namespace Zalletix.Model.Engine.Maps
{
    [Serializable]
    public class GameMap : BaseEntity
    {
        [NonSerialized]
        MapModel map;
        long mapid = -1;

        List<GameLayer> layers;
        public List<GameLayer> Layers { get { return this.layers; } }

        public GameMap(long id, MapModel map, IDGenerator idGenerator) : base(id)
        {
            this.mapid = map.ID;
            this.map = map;
            this.layers = new List<GameLayer>();

            foreach (MapLayerModel layer in map.Layers)
            {
                // The layer's ID is drawn before its events' IDs, so IDs are handed out depth
                // first: layer, its events, then the next layer.
                GameLayer gameLayer = new GameLayer(idGenerator.CreateNewID(), layer, idGenerator);
                this.layers.Add(gameLayer);
            }
        }
    }

    [Serializable]
    public class GameLayer : BaseEntity
    {
        List<GameEvent> events;
        public List<GameEvent> Events { get { return this.events; } }

        public GameLayer(long id, MapLayerModel layer, IDGenerator idGenerator) : base(id)
        {
            this.events = new List<GameEvent>();

            foreach (Event myEvent in layer.Events)
            {
                GameEvent gameEvent = new GameEvent(idGenerator.CreateNewID(), myEvent);
                this.events.Add(gameEvent);
            }
        }
    }
}
