/*
 * Value type for one map cell: chipset index, chip X and Y, enemy area, and two reserve integers.
 */
using System;

namespace Zalletix.Model.Maps
{
    [Serializable]
    public struct MapchipPosition
    {
        public int Chipset;
        public int X;
        public int Y;
        public int EnemyArea;
        public int Reserve1;
        public int Reserve2;

        public MapchipPosition (int Chipset, int X, int Y, int EnemyArea)
        {
            this.Chipset = Chipset;
            this.X = X;
            this.Y = Y;
            this.EnemyArea = EnemyArea;
            // A struct constructor must assign every field, so the reserve fields are set to zero.
            this.Reserve1 = 0;
            this.Reserve2 = 0;
        }
    }
}
