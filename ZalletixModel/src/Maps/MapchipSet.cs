using System;
using Zalletix.Model.Materials;

namespace Zalletix.Model.Maps
{
    /// <summary>
    /// マップチップセットです。1枚の画像を 8 x 32 のマップチップに分けて持ちます。
    /// </summary>
    [Serializable]
    public class MapchipSet : BaseEntity
    {
        public const int Width = 8;
        public const int Height = 32;

        Material chipImage;
        Mapchip[,] mapchips;

        public Material ChipImage { get { return this.chipImage; } set { this.chipImage = value; } }

        public Mapchip this[int x, int y] { get { return this.mapchips[x, y]; } }

        public MapchipSet(long id)
            : base(id)
        {
            this.Name = "マップチップセット" + id;
            this.mapchips = new Mapchip[Width, Height];
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    this.mapchips[x, y] = new Mapchip(id);
        }

        /// <summary>
        /// The chips are cloned too, so editing the clone's chips leaves this set as it is.
        /// </summary>
        public override object Clone()
        {
            MapchipSet set = (MapchipSet)base.Clone();
            set.mapchips = new Mapchip[Width, Height];
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    set.mapchips[x, y] = (Mapchip)this.mapchips[x, y].Clone();
            return set;
        }

        /// <summary>
        /// Keeps this set's own chips and assigns the other set's chips to them.
        /// </summary>
        public override void Assign(BaseEntity entity)
        {
            Mapchip[,] mapchipsbck = this.mapchips;
            base.Assign(entity);
            this.mapchips = mapchipsbck;
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    this.mapchips[x, y].Assign(((MapchipSet)entity).mapchips[x, y]);
        }
    }
}
