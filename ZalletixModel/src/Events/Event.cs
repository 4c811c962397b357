/*
 * Holds a map event: its position, its direction and an ordered list of actions, which PlayingGame
 * scans front to back to pick the first usable one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zalletix.Model.Events
{
    [Serializable]
    public class Event : BaseEntity
    {
        private List<Action> actions;

        /// <summary>
        /// Left out of serialization, so a loaded event has direction 0 until it is set again.
        /// </summary>
        [NonSerialized]
        private int direction;

        private Point position = new Point(0, 0);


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

        public List<Action> Actions
        {
            get { return actions; }
        }

        public Event(long id) :
            base(id)
        {
            actions = new List<Action>();
        }
    }
}
