/*
 * Six ability values with arithmetic. The + operator adds field by field, and * multiplies every
 * field by an integer. Each returns a new Status and leaves its operands unchanged. HP and MaxHP
 * read and write the same field, as do MP and MaxMP. Clone copies all six ints, so the copy is
 * independent.
 */
using System;
using Zalletix.API.Interfaces.Model;

namespace Zalletix.Model.Casts
{
    /// <summary>
    /// 能力値です。HPとMPは、それぞれ MaxHP と MaxMP と同じ値です。
    /// </summary>
    [Serializable]
    public class Status : IStatus, ICloneable
    {
        int hp;
        int mp;
        int strength;
        int defence;
        int intellect;
        int speed;

        public int HP { get { return this.hp; } set { this.hp = value; } }
        public int MP { get { return this.mp; } set { this.mp = value; } }
        /// <summary>
        /// Setting MaxHP also sets HP, since both use hp.
        /// </summary>
        public int MaxHP { get { return this.hp; } set { this.hp = value; } }
        public int MaxMP { get { return this.mp; } set { this.mp = value; } }
        public int Strength { get { return this.strength; } set { this.strength = value; } }
        public int Defence { get { return this.defence; } set { this.defence = value; } }
        public int Intellect { get { return this.intellect; } set { this.intellect = value; } }
        public int Speed { get { return this.speed; } set { this.speed = value; } }

        /// <summary>
        /// All six values start at zero.
        /// </summary>
        public Status()
        {
        }

        public Status(int hp, int mp, int strength, int defence, int intellect, int speed)
        {
            this.hp = hp;
            this.mp = mp;
            this.strength = strength;
            this.defence = defence;
            this.intellect = intellect;
            this.speed = speed;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Neither operand may be null. For example, (25,10,10,10,10,10) + (5,2,2,2,2,2) gives
        /// (30,12,12,12,12,12). Sums wrap around on overflow unless checked arithmetic is on.
        /// </summary>
        public static Status operator +(Status a, Status b)
        {
            return new Status(a.hp + b.hp, a.mp + b.mp, a.strength + b.strength,
                a.defence + b.defence, a.intellect + b.intellect, a.speed + b.speed);
        }

        /// <summary>
        /// For example, (5,2,2,2,2,2) * 3 gives (15,6,6,6,6,6), and a negative n turns every value
        /// negative.
        /// </summary>
        public static Status operator *(Status a, int n)
        {
            return new Status(a.hp * n, a.mp * n, a.strength * n,
                a.defence * n, a.intellect * n, a.speed * n);
        }
    }
}
