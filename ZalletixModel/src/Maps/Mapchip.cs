/*
 * Describes one map tile: an encounter level clamped to 0..7, a terrain type and four blocking
 * flags, one per side. Assign and Clone each give the target its own copy of the flag array, so
 * two tiles do not share it.
 */
using System;
using Zalletix.Model.Enums;

namespace Zalletix.Model.Maps
{
    [Serializable]
    public class Mapchip : BaseEntity
    {
        public const int MinEncount = 0;
        public const int MaxEncount = 7;

        private int encount;

        public int Encount
        {
            // Stores first and then clamps, so -3 becomes 0 and 9 becomes 7.
            set
            {
                encount = value;
                if (encount < MinEncount)
                    encount = MinEncount;
                if (encount > MaxEncount)
                    encount = MaxEncount;
            }
            get { return encount; }
        }


        private MapchipTypes mapchipType;

        /// <summary>
        /// 主に地形：海、空
        /// 将来的にゲーム側にのみ認識させれば
        /// 歩行タイルが足りるかも知れないので、
        /// 取り合えず、このままにしておく
        /// </summary>
        public MapchipTypes MapchipType
        {
            get { return mapchipType; }
            set { mapchipType = value; }
        }

        //		０：上
        //		１：右
        //		２：下
        //		３：左
        private bool[] collision;

        /// <summary>
        /// The direction must be 0 to 3; any other value throws IndexOutOfRangeException.
        /// </summary>
        public bool GetCollision(int direction)
        {
            return collision[direction];
        }

        public void SetCollision(bool value, int direction)
        {
            collision[direction] = value;
        }

        /// <summary>
        /// Toggles the flag for one side.
        /// </summary>
        public void FlipCollision(int direction)
        {
            if (collision[direction])
                collision[direction] = false;
            else
                collision[direction] = true;
        }

        private Mapchip()
            : base(-1)
        {
            Name = "Load Only";
        }

        public Mapchip(long id)
            : base(id)
        {
            // New tiles start at encounter level 2 and are blocked on all four sides.
            this.encount = 2;
            collision = new bool[] { true, true, true, true };
        }

        /// <summary>
        /// Copies the base fields, then copies the source chip's four flags into a new array. The
        /// entity must be a Mapchip, or the cast throws InvalidCastException.
        /// </summary>
        public override void Assign(BaseEntity entity)
        {
            base.Assign(entity);

            this.collision = new bool[4];
            for (int i = 0; i < 4; i++)
            {
                this.collision[i] = ((Mapchip)entity).collision[i];
            }
        }

        /// <summary>
        /// Gives the clone a new array holding this chip's flags, so later SetCollision calls on
        /// either chip do not reach the other.
        /// </summary>
        public override object Clone()
        {
            Mapchip mapchip = (Mapchip)base.Clone();

            mapchip.collision = new bool[4];
            for (int i = 0; i < 4; i++)
            {
                mapchip.collision[i] = collision[i];
            }

            return mapchip;
        }
    }
}
