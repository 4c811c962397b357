/*
 * Defines equipment slots and parties. A slot keeps a list of other slots it may not be used
 * together with. Adding and removing both go both ways, so each pair stays listed on both sides.
 * The slot's allowed count is clamped between 1 and MaxEquipTogetherNumber. A party only holds an
 * ordered list of characters.
 */
using System;
using System.Collections.Generic;

namespace Zalletix.Model.Casts
{
    [Serializable]
    public class EquipmentPoint : BaseEntity
    {
        public const int MaxEquipTogetherNumber = 10;

        private List<EquipmentPoint> cannotEquipTogether;

        public List<EquipmentPoint> CannotEquipTogether
        {
            get { return cannotEquipTogether; }
        }

        /// <summary>
        /// Skips the pair when this slot already lists it, so calling twice, or calling from the
        /// other side, adds no duplicate. Otherwise each slot is added to the other's list.
        /// </summary>
        public void AddCannotEquipTogether(EquipmentPoint point)
        {
            if (!cannotEquipTogether.Contains(point))
            {
                cannotEquipTogether.Add(point);
                point.CannotEquipTogether.Add(this);
            }
        }

        /// <summary>
        /// Removes the pair from both lists, but only when this slot's own list holds it.
        /// </summary>
        public void RemoveCannotEquipTogether(EquipmentPoint point)
        {
            if (cannotEquipTogether.Contains(point))
            {
                cannotEquipTogether.Remove(point);
                point.CannotEquipTogether.Remove(this);
            }
        }

        private int canEquipNumber;

        public int CanEquipNumber
        {
            get { return canEquipNumber; }
            // Clamps to the range 1 to MaxEquipTogetherNumber: 0 becomes 1, 15 becomes 10, and 4
            // stays 4.
            set
            {
                if (value < 1)
                    canEquipNumber = 1;
                else if (value > MaxEquipTogetherNumber)
                    canEquipNumber = MaxEquipTogetherNumber;
                else
                    canEquipNumber = value;

            }
        }

        /// <summary>
        /// Parameterless form with id -1 and the same defaults as the public constructor.
        /// </summary>
        private EquipmentPoint() :
            base(-1)
        {
            cannotEquipTogether = new List<EquipmentPoint>();
            Name = "装備";
            canEquipNumber = 1;
        }

        public EquipmentPoint(long id)
            : base(id)
        {
            cannotEquipTogether = new List<EquipmentPoint>();
            Name = "装備";
            canEquipNumber = 1;
        }
    }

    [Serializable]
    public class Party : BaseEntity
    {
        private List<Character> member;

        public List<Character> Member
        {
            get { return member; }
        }

        private Party()
            : base(-1)
        {
            this.member = new List<Character>();
        }
        public Party(long id)
            : base(id)
        {
            this.member = new List<Character>();
        }
    }
}
