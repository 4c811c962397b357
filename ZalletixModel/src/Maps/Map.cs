/*
 * Editable map model with a width and height kept between MinMapsize and MaxMapsize by the
 * setters, plus layers, links to other maps, child maps forming a tree, and the chip sets it uses.
 * Clone and Assign give the copy its own child map and chip set lists holding the same elements as
 * the source. Remove deletes a map at any depth of the tree, Contains checks a cell against the
 * map bounds, GetTileFiles lists chip image file names by slot, and UpdateSize pushes the current
 * size to every layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Zalletix.API.Interfaces.Model;

namespace Zalletix.Model.Maps
{
    /// <summary>
    /// マップ用のクラスに対応します。
    /// ディレクトリ構造を表せるようにしています。
    /// マップの大きさ、関連付けられたマップチップセットを保持、
    /// 異なるマップへのリンクを設置可能、子供のマップを保持しています。
    /// </summary>
    [Serializable]
    public class Map : BaseEntity, IMap
    {
        public const int MinMapsize = 16;
        public const int MaxMapsize = 1024;

        /// <summary>
        /// The public constructor writes width and height directly, so sizes passed there skip the
        /// 16..1024 bounds the setters apply.
        /// </summary>
        int width = 32, height = 32;
        bool isWarpMagic = true;
        bool isBoxMap = true;
        
        List<Maplayer> layers;
        List<Maplink> links;
        List<Map> childMaps;
        List<MapchipSet> mapchipSets;
        bool isDungeon;

        public bool IsBoxMap { get { return this.isBoxMap; } set { this.isBoxMap = value; } }
        public int Width { get { return width; } set { width = BoundaryChecker(value, MaxMapsize, MinMapsize); } }
        public int Height { get { return height; } set { height = BoundaryChecker(value, MaxMapsize, MinMapsize); } }
        public bool IsDungeon { get { return this.isDungeon; } set { this.isDungeon = value; } }
        public bool IsWarpMagic { get { return this.isWarpMagic; } set { this.isWarpMagic = value; } }
        public List<Maplink> Links { get { return this.links; } }
        public List<Maplayer> Layers { get { return this.layers; } }
        public List<Map> ChildMaps { get { return childMaps; } }
        public List<MapchipSet> MapchipSets { get { return mapchipSets; } }

        // テキストルーチン用
        private Map() : base(-1)
        {
            // Leaves every list null; Clone, Assign, Remove and UpdateSize would throw
            // NullReferenceException on such an instance.
            this.Name = "Load Only";
            this.layers = null;
            this.childMaps = null;
            this.links = null;
            this.mapchipSets = null;
        }

        public Map(long id, int width, int height, List<MapchipSet> mapchipSets) : base(id)
        {
            this.Name = "マップ(" + DateTime.Now + ")";
            this.width = width;
            this.height = height;
            // Stores the caller's list itself, not a copy, so later changes to that list show up
            // in this map.
            this.mapchipSets = mapchipSets;
            this.layers = new List<Maplayer>();
            this.links = new List<Maplink>();
            this.childMaps = new List<Map>();
        }

        #region IEntity Members

        public override object Clone()
        {
            Map map = (Map)base.Clone();
            
            // A new list holding the same Map objects, so the copy can gain or lose children
            // without touching this map's list, while the children themselves are shared. Layers
            // and links are not rebuilt here and stay as base.Clone leaves them.
            map.childMaps = new List<Map>();
            for(int i = 0; i < this.childMaps.Count; i++)
            {
                map.childMaps.Add(this.childMaps[i]);
            }

            // マップチップセットのコピーを作る。
            map.mapchipSets = new List<MapchipSet>();
            for (int i = 0; i < this.mapchipSets.Count; i++)
            {
                map.mapchipSets.Add(this.mapchipSets[i]);
            }
            
            return map;
        }

        public override void Assign(BaseEntity entity)
        {
            // Keeps this map's own list instances so that objects already holding them stay in
            // step after the assignment.
            List<Map> childmapbck = this.childMaps;
            List<MapchipSet> mapchipsetsbck = this.mapchipSets;

            base.Assign(entity);

            this.childMaps = childmapbck;
            // Clearing after the restore empties only this map's lists; they are then refilled
            // with the source's elements in the same order.
            this.childMaps.Clear();
            for (int i = 0; i < ((Map)entity).childMaps.Count; i++)
                this.childMaps.Add(((Map)entity).childMaps[i]);

            this.mapchipSets = mapchipsetsbck;
            this.mapchipSets.Clear();
            for (int i = 0; i < ((Map)entity).mapchipSets.Count; i++)
                this.mapchipSets.Add(((Map)entity).mapchipSets[i]);
        }

        #endregion

        /// <summary>
        /// Removes the first occurrence from the direct children, then recurses into each remaining
        /// child, so a map is removed at any depth. For example, with A holding B and B holding C,
        /// A.Remove(C) finds nothing in A's list and removes C from B's.
        /// </summary>
        public void Remove(Map map)
        {
            this.childMaps.Remove(map);
            for (int i = 0; i < this.childMaps.Count; i++ )
                this.childMaps[i].Remove(map);
        }

        public bool Contains(System.Drawing.Point point)
        {
            // -1 < X means X >= 0, so for a width of 32 the X values 0 through 31 are inside.
            if (-1 < point.X && point.X < this.Width && -1 < point.Y && point.Y < this.Height)
                return true;
            return false;
        }

        public ArrayList GetTileFiles()
        {
            ArrayList ret = new ArrayList();

            // Reads exactly MapchipSetsOfMap slots, so MapchipSets needs at least that many
            // entries or indexing throws ArgumentOutOfRangeException.
            for(int i = 0; i < EditingModelFactory.MapchipSetsOfMap; i ++)
            {
                MapchipSet mset = this.MapchipSets[i];
                // A null is added for a set without an image, so entry i always belongs to chip
                // set slot i.
                if(mset.ChipImage != null)
                    ret.Add(mset.ChipImage.GetFullName());
                else
                    ret.Add(null);
            }
            return ret;
        }

        public void UpdateSize()
        {
            // The Width and Height setters do not resize layers; this must be called after
            // changing them for the layers to match.
            foreach(Maplayer layer in this.Layers)
            {
                layer.SetSize(this.Width, this.Height);
            }
        }
    }
}
