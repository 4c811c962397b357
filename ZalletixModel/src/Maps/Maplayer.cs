using System;
using System.Collections.Generic;
using System.Drawing;
using Zalletix.Model.Events;

namespace Zalletix.Model.Maps
{
    /// <summary>
    /// マップの1層です。マス毎のマップチップの位置と、層に置かれたイベントを持ちます。
    /// </summary>
    [Serializable]
    public class Maplayer : BaseEntity
    {
        int index;
        MapchipPosition[,] positions;
        List<Event> events;

        /// <summary>
        /// The place of this layer in its map's Layers.
        /// </summary>
        public int Index { get { return this.index; } }
        public List<Event> Events { get { return this.events; } }

        public MapchipPosition this[int x, int y]
        {
            get { return this.positions[x, y]; }
            set { this.positions[x, y] = value; }
        }

        public Maplayer(long id, int index, int width, int height)
            : base(id)
        {
            this.index = index;
            this.Name = "レイヤー" + index;
            this.positions = new MapchipPosition[width, height];
            this.events = new List<Event>();
        }

        /// <summary>
        /// Returns the first event placed on the cell, or null.
        /// </summary>
        public Event GetEvent(Point cell)
        {
            return this.events.Find(delegate(Event e) { return e.Position == cell; });
        }

        /// <summary>
        /// Keeps the chips and the events of the cells that the new size still holds.
        /// </summary>
        public void SetSize(int width, int height)
        {
            MapchipPosition[,] newPositions = new MapchipPosition[width, height];
            for (int x = 0; x < Math.Min(width, this.positions.GetLength(0)); x++)
                for (int y = 0; y < Math.Min(height, this.positions.GetLength(1)); y++)
                    newPositions[x, y] = this.positions[x, y];
            this.positions = newPositions;
            this.events.RemoveAll(delegate(Event e) { return e.Position.X >= width || e.Position.Y >= height; });
        }
    }
}
