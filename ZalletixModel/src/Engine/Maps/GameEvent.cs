/*
 * Runtime wrapper that puts an edited event on the map as a field object and keeps its event ID;
 * only eventid survives serialization, so EventChar is null on a deserialized instance.
 */
using System;

namespace Zalletix.Model.Engine.Maps
{
    [Serializable]
    public class GameEvent : FieldObject
    {
        [NonSerialized]
        Zalletix.Model.Events.Event eventChar;
        public Zalletix.Model.Events.Event EventChar { get { return this.eventChar; } }
        long eventid = -1;

        public GameEvent(long id, Zalletix.Model.Events.Event eventChar) : base(id)
        {
            this.eventChar = eventChar;
            this.eventid = eventChar.ID;
        }
    }
}
