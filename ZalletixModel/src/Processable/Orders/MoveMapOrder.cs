/*
 * Holds the destination for a map move as a serializable order: a target map, a position that
 * defaults to (10, 8) and a layer index that defaults to 1. Each value has a plain get/set
 * property, and GetDescription builds a one-line summary from them.
 */
using System;
using System.Drawing;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders {
    [Order("マップの移動")]
    [EventOrder]
    [MagicEffect]
    [ItemEffect]
    [Serializable]
    public class MoveMapOrder : Order {
        private Point point = new Point(10, 8);
        private Map map;
        private int layerIndex = 1;
        
        public int LayerIndex {
            get { return layerIndex; }
            set { layerIndex = value; }
        }
        
        public Map TargetMap {
            get { return this.map; }
            set { this.map = value; }
        }

        public Point Position {
            get { return point; }
            set { point = value; }
        }

        public MoveMapOrder(long id):base(id) {}

        public override string GetDescription() {
            // A null map gives an empty name, so the result is the label, two spaces and Point's
            // own text, such as {X=10,Y=8}; the layer index is left out.
            return "マップの移動: " + (this.map != null ? this.map.Name : "") + " " + this.Position.ToString();
        }
    }
}
